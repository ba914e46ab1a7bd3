/*
 * Calls ShowNow on the MIBEVO_Show instance whenever a collider tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class lovushka : MonoBehaviour {

	void OnTriggerEnter(Collider pl)
	{
		if (pl.tag == "Player") 
		{
			MIBEVO_Show.Instance.ShowNow();

		}				
	}
}
