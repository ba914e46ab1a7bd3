/*
 * Component with empty Start and Update methods; it has no effect.
 */
using UnityEngine;

public class OptiClass : MonoBehaviour {

	void Start(){
	}
	
	
	void Update () {
	}
}
