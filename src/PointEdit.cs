/*
 * Data-only component holding a start flag, an index and two GameObject references.
 */
using UnityEngine;

public class PointEdit : MonoBehaviour
{
	public bool start;

	public int currIndex;

	public GameObject point;

	public GameObject pointParent;
}
