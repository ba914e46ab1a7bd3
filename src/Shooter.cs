/*
 * Fires a projectile from the muzzle, spends one ammo, plays the shot sound and reports a
 * BazookaFire item to the task controller. The block flag allows one shot per second. OnEnable
 * clears the flag because deactivating the object stops the recharge coroutine, which would
 * otherwise leave it set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shooter : MonoBehaviour {

	public GameObject projectile;
	public GameObject gunMuzzle;
	public float power = 10.0f;
	public string soundOnShot;

	private bool block;

	void OnEnable()
	{
		block = false;
	}

	public void Shot () {
	
		if (!block) {
			GameObject cloneProjectile = Instantiate (projectile, gunMuzzle.transform.position, gunMuzzle.transform.rotation) as GameObject;
			// VelocityChange ignores mass, so power 10 gives the projectile 10 units per second
			// along this object's up axis.
			cloneProjectile.GetComponent<Rigidbody> ().AddForce (transform.up * power, ForceMode.VelocityChange);

			Control.AddAmmo (-1);

			AudioM.PlaySound (soundOnShot);

			block = true;
			// A coroutine cannot start on an inactive object, so in that case block stays set
			// until OnEnable runs.
			if(gameObject.activeInHierarchy)
				StartCoroutine (RechargeWeapon ());

			MainConroller.Instance.taskController.IncrementItem(ItemType.BazookaFire);
			
		}
	}

	IEnumerator RechargeWeapon(){

		yield return new WaitForSeconds (1f);

		block = false;

	}



}
