/*
 * The win panel: Show opens it with the mission's reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinScreen : MonoBehaviour
{
    public Text rewardText;

    public void Show(int reward)
    {
        gameObject.SetActive(true);
        rewardText.text = reward.ToString();
    }
}
