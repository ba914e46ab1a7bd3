/*
 * Activates the stats panel and fills it with the player's level, health, energy, satiety and the
 * current mission's name. Start calls Show once, and calling it again refreshes the values.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticBox : MonoBehaviour {

    public Text level;
    public Text health;
    public Text energy;
    public Text hunger;
    public Text mission;

	// Use this for initialization
	void Start () {
		Show ();

	}


    public void Show()
    {
        gameObject.SetActive(true);

        level.text = PlayerData.playerLevel.ToString();

        health.text = Control.Health.ToString();
        energy.text = Control.Energy.ToString();
        hunger.text = Control.Satiety.ToString();

        // special_names is indexed by the mission level, so it needs an entry for every level the
        // player can be on.
        mission.text = MainConroller.Instance.taskController.special_names[PlayerData.missionLevel];
        
    }

}
