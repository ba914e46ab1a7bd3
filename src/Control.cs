/*
 * Holds the session's game state and input, and is reached through the static control set in
 * Awake. Static health, satiety, energy, ammo and score go through clamping setters that fire
 * change actions, and those actions update the UI indicators. Health or satiety reaching zero ends
 * the game. Update reads touches for the joystick, jump and toot buttons, runs pause, resume and
 * quit through the UI.button state, and adds energy every second. A coroutine lowers satiety every
 * 5 seconds. The static setters dereference control, so they must not run before Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Control : MonoBehaviour
{
    /// <summary>
    /// The cap the BazookaAmmo setter enforces; it is also shown as the denominator in the ammo
    /// text.
    /// </summary>
    public const int MAX_BAZOOKA_AMMO = 5;
    public AudioClip Butt;
    public AudioClip Toot;
    public Camera GUICam;
    bool Quit;
    public ScreenFader screenFader;
    public GameObject resume;
    public GameObject quit;
    public GameObject joystick1;
    /// <summary>
    /// Clamped joystick values, zeroed in LateUpdate on frames where no touch hit the joystick.
    /// </summary>
    public static float x1;
    public static float y1;
    public float x11;
    public float y11;
    /// <summary>
    /// Set in Update when a touch hits joystick_11 and read in LateUpdate that same frame.
    /// </summary>
    bool in1;
    public TextMesh scoreT;
    public SpriteRenderer textFail;
    public GameObject LevelUp;
    public Text LevelUpText;
    public Text coinsText;
    public GameObject bazookaButton;
    public GameObject bazooka;
    public Text ammoText;
    public GameObject tutorial;
    public bool showJoyst = true;
    public GameObject LoseMenu;
    public GameObject LoseMenu2;

    [Header("Sounds")] public string soundOnHit;
    public string soundOnAttack;
    public string soundOnJump;
    /// <summary>
    /// GameOver shows the lose menu only while this is exactly 0; both lose paths set it back to 0.
    /// </summary>
    public float dalayedGameOver=0;

    [SerializeField] Indicator healthIndicator;

    [SerializeField] Indicator satietyIndicator;

    [SerializeField] Indicator energyIndicator;

    public static Control control;
    public Char_TP char_TP;
    public Action HealthHasChanged;

    public static bool Pause = false;
    public static bool Jump = false;
    public static int score = 0;
    static bool block = true;
    /// <summary>
    /// This copy is taken when the class is first initialized; the setters clamp against PlayerData
    /// values read at call time instead.
    /// </summary>
    public static int MAX_HEALTH = PlayerData.maxHealth;
    static int health = 100;
    public static int MAX_SATIETY = PlayerData.maxHunger;
    static int satiety;
    public Action SatietyHasChanged;

    public static int MAX_ENERGY = PlayerData.maxEnergy;
    static int energy;
    public Action EnergyHasChanged;
    private static int bazookaAmmo;
    public Action AmmoHasChanged;
    float timer;
    public bool jumpNow;

    /// <summary>
    /// For example, with max 100 and health 30, AddHP(-40) gives -10, which stores 0 and calls
    /// GameOver. Values above the max clamp to it, and HealthHasChanged fires in every case.
    /// </summary>
    public static int Health
    {
        get { return health; }
        set
        {
            if (value > PlayerData.maxHealth)
            {
                health = PlayerData.maxHealth;
            }
            else if (value > 0)
            {
                health = value;
            }
            else
            {
                health = 0;
                control.GameOver();
            }

            if (control.HealthHasChanged != null)
            {
                control.HealthHasChanged();
            }
        }
    }

    /// <summary>
    /// The hit sound plays only for damage, after the setter has run, so it follows any game over
    /// the damage caused.
    /// </summary>
    public static void AddHP(int hp)
    {
        Health += hp;

        if (hp < 0)
        {
            AudioM.PlaySound(control.soundOnHit);
        }
    }

    /// <summary>
    /// Uses the same clamping as Health, and reaching 0 also ends the game.
    /// </summary>
    public static int Satiety
    {
        get { return satiety; }
        set
        {
            if (value > PlayerData.maxHunger)
            {
                satiety = PlayerData.maxHunger;
            }
            else if (value > 0)
            {
                satiety = value;
            }
            else
            {
                satiety = 0;
                control.GameOver();
            }

            if (control.SatietyHasChanged != null)
            {
                control.SatietyHasChanged();
            }
        }
    }

    public static void AddSatiety(int s)
    {
        Satiety += s;
    }

    /// <summary>
    /// Clamped to 0..max like the others, but reaching 0 does not end the game.
    /// </summary>
    public static int Energy
    {
        get { return energy; }
        set
        {
            if (value > PlayerData.maxEnergy)
            {
                energy = PlayerData.maxEnergy;
            }
            else if (value > 0)
            {
                energy = value;
            }
            else
            {
                energy = 0;
            }

            if (control.EnergyHasChanged != null)
            {
                control.EnergyHasChanged();
            }
        }
    }

    public static void AddEnergy(int s)
    {
        Energy += s;
    }

    /// <summary>
    /// Clamped to 0..MAX_BAZOOKA_AMMO; for example, 4 plus AddAmmo(3) stores 5.
    /// </summary>
    public static int BazookaAmmo
    {
        get { return bazookaAmmo; }
        set
        {
            if (value > MAX_BAZOOKA_AMMO)
            {
                bazookaAmmo = MAX_BAZOOKA_AMMO;
            }
            else if (value > 0)
            {
                bazookaAmmo = value;
            }
            else
            {
                bazookaAmmo = 0;
            }

            if (control.AmmoHasChanged != null)
            {
                control.AmmoHasChanged();
            }
        }
    }

    public static void AddAmmo(int s)
    {
        BazookaAmmo += s;
    }

    /// <summary>
    /// SetPause sets timeScale to 0, which is why DelayedAd counts unscaled time.
    /// </summary>
    void LoseMessage()
    {
        SetPause(true);
        AudioM.PlaySound("game_over");
        LoseMenu.SetActive(true);
        dalayedGameOver=0f;
		StartCoroutine(DelayedAd());
    }
	
	 /// <summary>
	 /// Waits two real seconds using unscaledDeltaTime, because the game is paused at timeScale 0
	 /// and scaled time would not advance.
	 /// </summary>
	 IEnumerator DelayedAd()
    {
        float timeElapsed = 0;

        while (timeElapsed < 2)
        {
            timeElapsed += Time.unscaledDeltaTime;
            yield return null;
        }
		  Debug.Log ("Ad");
		MIBEVO_Show.Instance.ShowNow ();
    }
	
    public void GameOver()
    {
        if (dalayedGameOver == 0f)
        {
            LoseMessage();
        }
    }
    
		/// <summary>
		/// Shows the second lose menu and does not check dalayedGameOver.
		/// </summary>
		public void  GameOverTime()
    {
        SetPause(true);
        AudioM.PlaySound("game_over");

        LoseMenu2.SetActive(true);
        dalayedGameOver = 0f;
		StartCoroutine (DelayedAd ());
    }

    /// <summary>
    /// control is assigned first because the Satiety setter below dereferences it. Health and
    /// energy are written to their fields directly, skipping the setters. The change actions are
    /// subscribed only after Satiety is set, so only the health indicator is set here. Setting
    /// BazookaAmmo after the subscriptions runs ChangeAmmoText, which hides the bazooka UI.
    /// </summary>
    public void Awake()
    {
        control = this;

        score = PlayerData.scores;
        health = PlayerData.maxHealth;
        Satiety = PlayerData.maxHunger;
        energy = PlayerData.maxEnergy;

        control.healthIndicator.Value = (float) health / PlayerData.maxHealth;
        control.EnergyHasChanged += ChangeEnergyIndicator;
        control.SatietyHasChanged += ChangeSatietyIndicator;
        control.HealthHasChanged += ChangeHealthIndicator;
        control.AmmoHasChanged += ChangeAmmoText;
        BazookaAmmo = 0;

        StartCoroutine(Cr_EnergyConsume());

        CheckTutorialCompletion();
    }

    /// <summary>
    /// The button and the bazooka show only when ammo is above 0; the text reads, for example,
    /// "3/5".
    /// </summary>
    private void ChangeAmmoText()
    {
        if (BazookaAmmo <= 0)
        {
            bazookaButton.SetActive(false);
            bazooka.SetActive(false);
        }
        else
        {
            bazookaButton.SetActive(true);
            bazooka.SetActive(true);            
        }

        ammoText.text = BazookaAmmo + "/" + MAX_BAZOOKA_AMMO;
    }

    /// <summary>
    /// GetInt returns 0 when the key is missing, so the tutorial shows on the first run and 1 is
    /// stored so it does not show again.
    /// </summary>
    private void CheckTutorialCompletion()
    {
        var isCompletedTutorial = PlayerPrefs.GetInt("Help");

        if (isCompletedTutorial == 0)
        {
            tutorial.SetActive(true);
            PlayerPrefs.SetInt("Help",1);   
        }
    }

    private void ChangeHealthIndicator()
    {
        control.healthIndicator.Value = (float) health / PlayerData.maxHealth;
    }

    /// <summary>
    /// Lowers Satiety by one every 5 seconds of scaled time; with maxHunger 100 a full bar empties
    /// in 500 seconds of play. Pause is checked only before each wait, so a wait that began
    /// unpaused still ends in a decrement.
    /// </summary>
    IEnumerator Cr_EnergyConsume()
    {
        while (true)
        {
            if (!Pause)
            {
                yield return new WaitForSeconds(5);
                Satiety--;
            }
            else
            {
                yield return new WaitForSeconds(1);
            }
        }
    }

    private void ChangeSatietyIndicator()
    {
        control.satietyIndicator.Value = (float) Satiety / PlayerData.maxHunger;
    }

    private void ChangeEnergyIndicator()
    {
        control.energyIndicator.Value = (float) Energy / PlayerData.maxEnergy;
    }

    /// <summary>
    /// These flags are static and keep their values across scene loads, so they are reset here.
    /// </summary>
    void Start()
    {
        Pause = false;
        Jump = false;
        Quit = false;
    }

    /// <summary>
    /// Runs after Update, so an in1 that is still false means no touch reached the joystick this
    /// frame; the graphic is then recentred and the values zeroed.
    /// </summary>
    void LateUpdate()
    {          
        UI.ButtonPick(GUICam, 1);
        if (!in1)
        {
            joystick1.transform.localPosition = new Vector3(0, 0, joystick1.transform.localPosition.z);
            x1 = 0f;
            y1 = 0f;
        }
    }

    void Update()
    {
        UI.ButtonPick(GUICam, 0);
        
        coinsText.text = score.ToString();

        if (!Pause)
        {
            showJoyst = true;
            
            in1 = false;

            foreach (var touch in Input.touches)
            {
                // Ended and cancelled touches are skipped. A live touch on the right half of the
                // screen turns off joystick updating for this frame.
                if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                {
                    RaycastHit hit;

                    Ray ray = GUICam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, -100));

                    if (touch.position.x > Screen.width / 2)
                    {
                        showJoyst = false;
                    }

                    if (!Physics.Raycast(ray, out hit))
                    {
                        continue;
                    }

                    if (hit.collider.name == "joystick_11")
                    {
                        // The hit point is shifted by fixed offsets. x1 and y1 are clamped to
                        // ±0.75, while x11 and y11 keep the unclamped values that place the
                        // graphic.
                        x1 = Mathf.Clamp(hit.point.x + 5, -0.75f, 0.75f);
                        y1 = Mathf.Clamp(hit.point.y + 102, -0.75f, 0.75f);
                        x11 = hit.point.x + 5;
                        y11 = hit.point.y + 102;
                        joystick1.transform.localPosition = new Vector3(x11, y11,
                            joystick1.transform.localPosition.z);
                        in1 = true;
                    }
												if (hit.collider.name == "jump_btn")
                    {
                        PlayerJump();
												}
                    if (hit.collider.name=="toot_btn") {
                        showJoyst = false;
                        GetComponent<AudioSource>().PlayOneShot(Toot);
												}
                   }                
               }

            if (UI.button == "pause_btn")
            {
                showJoyst = false;
                // The button state is cleared once it is handled, so one press pauses once. The
                // buttons move to z = -5 and become visible.
                if (UI.butt == 1)
                {
                    GetComponent<AudioSource>().PlayOneShot(Butt);
                    UI.button = null;
                    UI.butt = 0;
                    Pause = true;
                    screenFader.fadeState = ScreenFader.FadeState.Pause;
                    resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y,
                        -5);
                    quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, -5);
                    resume.GetComponent<Renderer>().enabled = true;
                    quit.GetComponent<Renderer>().enabled = true;
                    Time.timeScale = 0;
                }
            }

            // Adds 5 energy per full second of scaled time. The timer resets to 0 and drops any
            // leftover time: with 0.4 s frames it reaches 1.2, and the extra 0.2 is lost.
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                timer = 0;
                AddEnergy(5);
            }
        }
        else
        {
            if (UI.button == "resume_btn")
            {
                showJoyst = false;           
                if (UI.butt == 1)
                {
                    GetComponent<AudioSource>().PlayOneShot(Butt);
                    UI.button = null;
                    UI.butt = 0;
                    Pause = false;
                    Time.timeScale = 1;
                    screenFader.fadeState = ScreenFader.FadeState.Out;

                    resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y,
                        3);
                    quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, 3);
                    resume.GetComponent<Renderer>().enabled = false;
                    quit.GetComponent<Renderer>().enabled = false;
                }
            }
            // Quitting resets timeScale and starts a fade-in; the scene loads only once the fader
            // reports InEnd.
            if (UI.button == "quit_btn")
            {
                showJoyst = false;
                if (UI.butt == 1)
                {
                    GetComponent<AudioSource>().PlayOneShot(Butt);
                    UI.button = null;
                    UI.butt = 0;
                    Quit = true;
                    Time.timeScale = 1;
                    resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y,
                        -1);
                    quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, -1);
                    screenFader.fadeState = ScreenFader.FadeState.In;
                }
            }
        }

        if (screenFader.fadeState == ScreenFader.FadeState.InEnd)
        {
            if (Quit)
            {
                Quit = false;
                SceneManager.LoadScene("suburbScene");
            }
        }

        // JoystickTest reads the mouse, so it is updated only when no right-half touch or button
        // press cleared showJoyst this frame.
        if (showJoyst)
        {
            JoystickTest.joy.UpdateC();
        }
    }

    /// <summary>
    /// Costs a fixed 10 energy and is refused while jumpNow is set. Char_TP consumes the static
    /// Jump flag on its next Update.
    /// </summary>
    public void PlayerJump()
    {
        if (Energy >= 10 && !jumpNow)
        {
            showJoyst = false;
            Jump = true;
            AddEnergy(-10);
        }
    }

    /// <summary>
    /// Works like the pause and resume button handlers, and also mutes or restores the character's
    /// audio.
    /// </summary>
    public void SetPause(bool pause)
    {
        if (pause)
        {
            showJoyst = false;
            Pause = true;
            screenFader.fadeState = ScreenFader.FadeState.Pause;
            resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y, -5);
            quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, -5);
            Time.timeScale = 0;
            char_TP.audioSource.volume=0;
        }
        else
        {
            showJoyst = false;
            Pause = false;
            Time.timeScale = 1;
            screenFader.fadeState = ScreenFader.FadeState.Out;

            resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y, 3);
            quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, 3);
            char_TP.audioSource.volume=1;
        }
    }

    /// <summary>
    /// Saves after every call. Levels change only when missionLevel is 0, and level 0 is promoted
    /// to 1 first. The threshold uses integer division: at level 1 a score of 520 gives 520/500 =
    /// 1, so the level becomes 2. At level 2 a score of 1700 gives 1700/1000 = 1; 1700/500 = 3
    /// lifts the level to 3, then the increment shows 4. Calls with 0 points never level up.
    /// </summary>
    public static void AddScore(int points)
    {
        score += points;

        control.coinsText.text = score.ToString();
        PlayerData.instance.SaveData();

        if (PlayerData.missionLevel == 0)
        {
            if (PlayerData.playerLevel == 0)
            {
                PlayerData.playerLevel++;
                PlayerData.instance.SaveData();
            }

            if (PlayerData.playerLevel != 0 && ((score / (PlayerData.playerLevel * 500)) >= 1) && points != 0)
            {
                control.LevelUp.SetActive(true);
                AudioM.PlaySound("level_up");
				Debug.Log("Ad on level up");
			 control.StartCoroutine(control.DelayedAd());
			
                block = false;

                if (PlayerData.playerLevel < Mathf.RoundToInt((score / 500)))
                {
                    PlayerData.playerLevel = Mathf.RoundToInt((score / 500));
                }

                control.LevelUpText.text = "New Level: " + (PlayerData.playerLevel = PlayerData.playerLevel + 1);
                PlayerData.instance.SaveData();
            }
        }
    }

    /// <summary>
    /// Instance entry point that forwards to AddScore; its parameter hides the static score field.
    /// </summary>
    public void AddScores(int score)
    {
        AddScore(score);
    }
}
