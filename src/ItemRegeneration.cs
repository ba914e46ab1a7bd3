/*
 * Puts an item back where it started once it has moved and the player is far enough away. Start
 * records the starting pose and begins a loop that wakes every timeForRegeneration seconds.
 * RegenerateItem removes any Rigidbody, restores the pose and clears ItemInfo.block.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Moves an object to the initial position if it leaves for some time.
/// </summary>
[RequireComponent(typeof(ItemInfo))]
public class ItemRegeneration : MonoBehaviour
{
    public float timeForRegeneration = 240f;
    public float regenerateIfPlayerFarThen = 5f;

    /// <summary>
    /// An object's initial position.
    /// </summary>
    private Vector3 initialPosition;

    /// <summary>
    /// An object's initial rotation.
    /// </summary>
    private Quaternion initialRotation;

    void Start()
    {
        initialPosition = gameObject.transform.position;
        initialRotation = gameObject.transform.rotation;
        StartCoroutine(CheckIfItemBroken());
    }

    IEnumerator CheckIfItemBroken()
    {
        while (true) {
            yield return new WaitForSeconds(timeForRegeneration);
            // Positions are compared exactly, so any drift counts as moved. With the defaults, the
            // check runs every 240 s and needs the player more than 5 units away.
            if (initialPosition != gameObject.transform.position && DistanceToPlayer() > regenerateIfPlayerFarThen) {
                RegenerateItem();
            }
        }
    }

    void RegenerateItem()
    {
        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        if (rb != null) {
            // Without the Rigidbody the restored item stays in place until physics is added again,
            // as ObjectPhysics does when it is hit.
            Destroy(rb);
        }
        gameObject.transform.position = initialPosition;
        gameObject.transform.rotation = initialRotation;
        // Clearing block lets ObjectPhysics.AddScores award this item's points again.
        gameObject.GetComponent<ItemInfo>().block = false;
    }

    float DistanceToPlayer()
    {
        return Vector3.Distance(gameObject.transform.position, MainConroller.Instance.player.transform.position);
    }
}
