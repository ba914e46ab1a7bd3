/*
 * A bot that can be hit. ObjectPhysics lowers healthCurrent; once it is at 0 or below while the bot
 * is on, Update turns it off, counts its itemType with the task controller, raises OnDeath and hides
 * it. The check waits for Update so the hit that kills still sees the bot on and pays the kill.
 */
using System;
using UnityEngine;

public class ManAI : MonoBehaviour, IInterractible
{
    public int healthMax = 10;
    public int healthCurrent;
    public bool isOn;
    public ItemType itemType = ItemType.Dog;
    public int scoresForKilling = 100;

    public event Action<IInterractible> OnDeath;

    void Update()
    {
        if (isOn && healthCurrent <= 0)
        {
            isOn = false;
            MainConroller.Instance.taskController.IncrementItem(itemType);
            if (OnDeath != null)
                OnDeath(this);
            gameObject.SetActive(false);
        }
    }

    public GameObject ReturnGameObject()
    {
        return gameObject;
    }
}
