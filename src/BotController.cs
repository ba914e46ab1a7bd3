/*
 * Init puts a bot at each spawn point, popped from the pool by the name of the point's BotType, on
 * and at full health; a bot that dies goes back to the pool.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
    /// <summary>
    /// spawnPoints and botTypes are parallel arrays: botTypes[i] spawns at spawnPoints[i].
    /// </summary>
    public Transform[] spawnPoints;
    public BotType[] botTypes;

    public void Init()
    {
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            ManAI bot = MainConroller.Instance.pull.Pop(botTypes[i].ToString()).GetComponent<ManAI>();
            bot.transform.position = spawnPoints[i].position;
            bot.transform.rotation = spawnPoints[i].rotation;
            bot.healthCurrent = bot.healthMax;
            bot.isOn = true;
            bot.OnDeath += ReturnToPull;
        }
    }

    void ReturnToPull(IInterractible bot)
    {
        bot.OnDeath -= ReturnToPull;
        bot.ReturnGameObject().SetActive(false);
    }
}
