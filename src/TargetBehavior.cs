/*
 * When an object tagged Projectile hits the target, spawns the optional explosion prefab at the
 * target's pose and destroys both the projectile and the target.
 */
using UnityEngine;

public class TargetBehavior : MonoBehaviour {

	public GameObject explosionPrefab;

	void OnCollisionEnter(Collision newCollision)
	{
		if (newCollision.gameObject.tag == "Projectile") 
		{
			if(explosionPrefab)
            {
			    Instantiate(explosionPrefab, transform.position, transform.rotation);
            }

			Destroy(newCollision.gameObject);
			Destroy(gameObject);

		}
				
	}
}
