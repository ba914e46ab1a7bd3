/*
 * Keeps each object tagged Men active only while it is within 20 units of the object named PLAYER,
 * and checks this every frame.
 */
using UnityEngine;

public class Hide : MonoBehaviour
{
    public static GameObject[] men;
    float distanceMin;
    GameObject target;

    void Start()
    {
        distanceMin = 20;
        target = GameObject.Find("PLAYER");
        // FindGameObjectsWithTag returns only active objects, so anything inactive when this runs
        // is never tracked. The array is static, so the last Hide instance to start sets it for
        // all.
        men = GameObject.FindGameObjectsWithTag("Men");
    }

    void Update()
    {
        float dist = 0;
        if (target != null)
        {
            for (int i = 0; i < men.Length; i++)
            {
                if (men[i] == null)
                {
                    continue;
                }
                dist = Vector3.Distance(target.transform.position, men[i].transform.position);
                if (dist > distanceMin)
                {
                    men[i].SetActive(false);
                }
                else
                {
                    men[i].SetActive(true);
                }
            }
        }
        else
        {
            // Until a player is found, the search is retried every frame and every tracked object
            // stays inactive.
            target = GameObject.Find("PLAYER");
            for (int i = 0; i < men.Length; i++)
            {
                if (men[i] != null)
                {
                    men[i].SetActive(false);
                }
            }
        }
    }
}
