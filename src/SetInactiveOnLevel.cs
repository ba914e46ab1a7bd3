/*
 * At Start, deactivates the assigned object when the current mission level equals levelNumber; on
 * any other level the object is left as it is.
 */
using UnityEngine;

public class SetInactiveOnLevel : MonoBehaviour {

    public int levelNumber;
    public GameObject makeMeInactive;

	// Use this for initialization
	void Start () {
	
        if (PlayerData.missionLevel == levelNumber)
            makeMeInactive.SetActive(false);

	}

}
