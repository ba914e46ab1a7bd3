/*
 * Plays deathA once when it starts and destroys its GameObject after more than 100 fixed updates,
 * about two seconds at Unity's default fixed step.
 */
using UnityEngine;

public class Del : MonoBehaviour
{
    int t;
    public AudioClip deathA;
    void Start()
    {
        t = 0;
        GetComponent<AudioSource>().PlayOneShot(deathA);
    }

    void FixedUpdate()
    {
        t++;
        if (t > 100)
        {
            Destroy(gameObject);
        }
    }
}
