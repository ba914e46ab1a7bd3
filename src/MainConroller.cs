/*
 * Scene controller that other scripts reach through the static Instance. Awake sets Instance and
 * initializes the pool and bot controller before Start methods run, so those methods can rely on
 * it. Start subscribes the win handler to the task controller's MissionCompleted event. The win
 * handler pauses, advances and saves progress, and shows the win screen. The other public methods
 * toggle play through Time.timeScale and load scenes, most of them saving player data first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Manages the whole game.
/// </summary>
public class MainConroller : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and read by ObjectPhysics, ItemRegeneration and PeopleAI.
    /// </summary>
    public static MainConroller Instance;
    public TaskController taskController;
    public BotController botController;
    public GameObject player;
    public MonoPull pull;
    public WinScreen winMenu;
    /// <summary>
    /// Indicates if the game is paused or unpaused.
    /// </summary>
    public bool pause = false;

    void Awake()
    {
        Instance = this;
        pull.Init();
        botController.Init();
    }

    private void Start()
    {
        MIBEVO_Show.Instance.ShowNow();
        taskController.MissionCompleted += ShowWinMenu;
    }

    void ShowWinMenu()
    {
        StartCoroutine(DelayedAd());
        Control.control.SetPause(true);
        // Unlocks a new level only when the level just finished is the highest unlocked, capped at
        // 30. For example, finishing level 5 with highest 5 makes highest 6, while replaying level
        // 3 unlocks nothing.
        if (PlayerData.missionLevel == PlayerData.highestLevel && PlayerData.missionLevel < 30) {
            PlayerData.highestLevel++;
        }
        // rewards is indexed by missionLevel before NextLevel increments it, so the player is paid
        // for the level just completed.
        Control.AddScore(taskController.rewards[PlayerData.missionLevel]);
        PlayerData.instance.SaveData();
        winMenu.Show(taskController.rewards[PlayerData.missionLevel]);
    }

    private IEnumerator DelayedAd()
    {
        float timeElapsed = 0;
        // Counts unscaled time, so the 2 s wait still elapses while the time scale is 0.
        while (timeElapsed < 2f)
        {
            timeElapsed += Time.unscaledDeltaTime;
            yield return null;
        }
        MIBEVO_Show.Instance.ShowNow();
    }

    public void Pause()
    {
        Time.timeScale = 0f;
        pause = true;
    }

    public void Play()
    {
        Time.timeScale = 1f;
        pause = false;
    }

    public void Restart()
    {
        MIBEVO_Show.Instance.ShowNow();
        PlayerData.instance.SaveData();
        Control.control.SetPause(false);
        // Time.timeScale is global and survives scene loads, so Play resets it to 1 before the new
        // scene starts.
        Play();
        SceneManager.LoadScene("suburbScene");
    }

    public void Menu()
    {
        PlayerData.instance.SaveData();
        Control.control.SetPause(false);
        Play();
        SceneManager.LoadScene("menu");
    }

    public void NextLevel()
    {
        Control.control.SetPause(false);
        Play();
        // missionLevel stops at 30, so NextLevel from level 30 reloads level 30.
        if (PlayerData.missionLevel < 30) {
            PlayerData.missionLevel++;
        }
        PlayerData.instance.SaveData();
        SceneManager.LoadScene("suburbScene");
    }

    /// <summary>
    /// Also available from the component's context menu in the editor; it jumps to the highest
    /// unlocked level without saving.
    /// </summary>
    [ContextMenu("LoadHigest")]
    public void LoadLast()
    {
        PlayerData.missionLevel = PlayerData.highestLevel;
        SceneManager.LoadScene("suburbScene");
    }

    void OnDestroy()
    {
    }
	
    /// <summary>
    /// Pops up an informational message.
    /// </summary>
    /// <param name="message">A message content.</param>
    /// <param name="popupPosition">A message popup position.</param>
    /// <param name="gameObjectTransform">A message source position.</param>
    /// <param name="color">A message color.</param>
    public void PopupMessage(string message, Transform gameObjectTransform, Vector3 popupPosition, Color color)
    {
        // Takes the pooled object registered as Popup and shows it at the source position.
        // Translate then offsets it by popupPosition along the source transform's local axes.
        InGamePopup popup = pull.Pop("Popup").GetComponent<InGamePopup>();
        popup.Show(gameObjectTransform.position, color, message, 0);
        popup.transform.Translate(popupPosition.x, popupPosition.y, popupPosition.z, gameObjectTransform);
    }

    public void OpenGameURL()
    {
        URLsManager.instance.OpenGameURL();
    }

    public void OpenFreeGamesURL()
    {
        URLsManager.instance.OpenFreeGamesURL();
    }
}
