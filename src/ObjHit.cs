/*
 * Plays deathA when an object named PLAYER enters the trigger; the hit flag blocks repeats until
 * PLAYER leaves.
 */
using UnityEngine;

public class ObjHit : MonoBehaviour
{
    public AudioClip deathA;
    bool hit;
    void Start()
    {
        hit = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!hit && other.name == "PLAYER")
        {
            GetComponent<AudioSource>().PlayOneShot(deathA);
            hit = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "PLAYER")
        {
            hit = false;
        }
    }
}
