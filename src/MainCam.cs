/*
 * Follows the object named GOAT and searches for it every frame until found. It copies the
 * target's position exactly, eases 20% of the way toward its rotation each frame, then drops pitch
 * and roll so only the yaw remains.
 */
using UnityEngine;

public class MainCam : MonoBehaviour
{
    public GameObject target;

    void Update()
    {
        if (target == null)
        {
            target = GameObject.Find("GOAT");
            if (target == null)
            {
                return;
            }
        }
        transform.position = target.transform.position;
        transform.rotation = Quaternion.Slerp(transform.rotation, target.transform.rotation, 0.2f);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }
}
