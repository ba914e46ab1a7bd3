/*
 * The saved progress. Placed first in each scene; the first one's Awake loads it when the game starts, before
 * the other scripts read it, and it is kept across scene loads (a later scene's copy goes), so the fields carry
 * over. SaveData writes every field to PlayerPrefs, taking scores from Control.score; LoadData reads them back,
 * with 1 for the highest level (mission 1 is open), 0 for the other levels and scores and 100 for the max values
 * where nothing is saved. maxEnergy is saved under the key "maxEnegry", as saved games have it.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public static PlayerData instance;

    public static int missionLevel;
    public static int highestLevel;
    public static int playerLevel;
    public static int scores;
    public static int maxHealth = 100;
    public static int maxHunger = 100;
    public static int maxEnergy = 100;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        LoadData();
    }

    public void SaveData()
    {
        scores = Control.score;
        PlayerPrefs.SetInt("missionLevel", missionLevel);
        PlayerPrefs.SetInt("highestLevel", highestLevel);
        PlayerPrefs.SetInt("playerLevel", playerLevel);
        PlayerPrefs.SetInt("scores", scores);
        PlayerPrefs.SetInt("maxHealth", maxHealth);
        PlayerPrefs.SetInt("maxHunger", maxHunger);
        PlayerPrefs.SetInt("maxEnegry", maxEnergy);
        PlayerPrefs.Save();
    }

    public void LoadData()
    {
        missionLevel = PlayerPrefs.GetInt("missionLevel", 0);
        highestLevel = PlayerPrefs.GetInt("highestLevel", 1);
        playerLevel = PlayerPrefs.GetInt("playerLevel", 0);
        scores = PlayerPrefs.GetInt("scores", 0);
        maxHealth = PlayerPrefs.GetInt("maxHealth", 100);
        maxHunger = PlayerPrefs.GetInt("maxHunger", 100);
        maxEnergy = PlayerPrefs.GetInt("maxEnegry", 100);
        // The menu scene has no Control, and its upgrades spend Control.score.
        Control.score = scores;
    }
}
