/*
 * Keeps this object at a height of 100, directly above its parent's x and z, every frame, using
 * the parent cached in Start.
 */
using UnityEngine;

public class iAmYourMarck : MonoBehaviour {

    public Vector3 rotation;

	Transform pl;
	// Use this for initialization
	void Start () {
	
		pl = transform.parent;

        

	}
	
	// Update is called once per frame
	void Update () {

		transform.position = new Vector3(pl.position.x, 100, pl.position.z);
	}
}
