/*
 * Sets the Animator's Attack trigger every frame, so the trigger is always pending for any
 * transition that uses it.
 */
using UnityEngine;

public class Trash : MonoBehaviour {

	Animator anim;

	// Use this for initialization
	void Start () {

		anim = gameObject.GetComponent<Animator> ();

	}
	
	// Update is called once per frame
	void Update () {

		anim.SetTrigger ("Attack");

	}
}
