/*
 * At Start, on the mission level matching levelNumber, sets the referenced train's speed to 6 and
 * its wagon follow factor to 0.5.
 */
using UnityEngine;

public class SlowDownTrain : MonoBehaviour {

    public int levelNumber;
    public Train train;
	// Use this for initialization
	void Start () {
        if (PlayerData.missionLevel == levelNumber)
        {
            train.speed = 6;
            train.speedVagon = 0.5f;
        }


	}

}
