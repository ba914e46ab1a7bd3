/*
 * Drives the upgrade page: coins buy +10 to max health, energy or hunger, and a completed rewarded
 * ad grants 150 coins. GiveReward is subscribed to the ad completion event only while the page is
 * enabled, and Update enables the Earn button only while an ad is available. Each upgrade costs
 * the current max times 10 plus 100 and stays on offer up to a max of 200. SetGoldsText saves,
 * reloads and redraws prices, coins and fill bars after every purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeBox : MonoBehaviour {


    public Button Earn;
    public GameObject healthGoldButton;
    public GameObject energyGoldButton;
    public GameObject hungerGoldButton;
    public Text healthGold;
    public Text energyGold;
    public Text hungerGold;

    public Text coinText;

    public Image heaSl;
    public Image enSl;
    public Image hunSl;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Pairing this subscription with the removal in OnDisable means only an enabled page receives
    /// rewards, and repeated enabling never adds a second handler.
    /// </summary>
    void OnEnable()
    {
        MIBEVO_Show.IncentivizedComplited += GiveReward;
    }

    void GiveReward()
    {
        Control.score += 150;
        // Saving right away keeps the 150 coins even if the game closes before the next purchase.
        PlayerData.instance.SaveData();

        coinText.text = Control.score.ToString();
    }

    void OnDisable()
    {
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
    }
	
	// Update is called once per frame
	void Update () {

        Earn.interactable = MIBEVO_Show.IncentivizedAvailable;
	

	}

    public void EarnButton()
    {
        MIBEVO_Show.Instance.ShowIncentivized();
    }

    public void SetGoldsText()
    {
        // Saving before loading writes the current values out and reads them back, so the page
        // shows the saved state.
        PlayerData.instance.SaveData();
		PlayerData.instance.LoadData ();

        // The <= 190 test matches the purchase guard: at 190 one more upgrade to 200 is offered,
        // and at 200 the button hides.
        if (PlayerData.maxHealth <= 190)
        {
		    healthGold.text = (PlayerData.maxHealth * 10 + 100).ToString();
            healthGoldButton.gameObject.SetActive(true);
        }
        else
        {
            healthGoldButton.gameObject.SetActive(false);
        }
        if (PlayerData.maxEnergy <= 190)
        {
            energyGold.text = (PlayerData.maxEnergy * 10 + 100).ToString();
            energyGoldButton.gameObject.SetActive(true);
        }
        else
        {
            energyGoldButton.gameObject.SetActive(false);
        }
        if (PlayerData.maxHunger <= 190)
        {
            hungerGold.text = (PlayerData.maxHunger * 10 + 100).ToString();
            hungerGoldButton.gameObject.SetActive(true);
        }
        else
        {
            hungerGoldButton.gameObject.SetActive(false);
        }
        coinText.text = Control.score.ToString();


        // Dividing by 100f keeps the division in floating point, so a max of 150 fills the bar
        // halfway (0.5) and a max of 200 fills it completely.
        heaSl.fillAmount = (PlayerData.maxHealth - 100) / 100f;
        enSl.fillAmount = (PlayerData.maxEnergy - 100) / 100f;
        hunSl.fillAmount = (PlayerData.maxHunger - 100) / 100f;
    }

    public void UpHealth()
    {
        if (PlayerData.maxHealth > 190)
        {
            return;
        }

        // The price comes from the value before the increment. At maxHealth 120 the upgrade costs
        // 1300 and raises the max to 130, and the next one costs 1400.
        if (Control.score >= PlayerData.maxHealth * 10 + 100)
        {
            Control.score -= PlayerData.maxHealth * 10 + 100;
            PlayerData.maxHealth += 10;
            PlayerData.instance.SaveData();
		    SetGoldsText ();
        }
    }


    public void UpHanger()
    {
        if (PlayerData.maxHunger > 190)
        {
            return;
        }

        if (Control.score >= PlayerData.maxHunger * 10 + 100)
        {
            Control.score -= PlayerData.maxHunger * 10 + 100;
            PlayerData.maxHunger += 10;
            PlayerData.instance.SaveData();
		    SetGoldsText ();
        }
    }

    public void UpEnergy()
    {

        if (PlayerData.maxEnergy > 190)
        {
            return;
        }
        if (Control.score >= PlayerData.maxEnergy * 10 + 100)
        {
            Control.score -= PlayerData.maxEnergy * 10 + 100;
            PlayerData.maxEnergy += 10;
            PlayerData.instance.SaveData();
		    SetGoldsText ();
        }
    }


}
