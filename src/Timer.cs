/*
 * Runs a one-second-step countdown in a UI Text for the mission levels listed in levels, taking
 * the duration from time at the same index. When it reaches zero, TimeRunOut fires. OnTimeRunOut
 * then ends the game unless the task controller's MissionCompleted event came first, in which case
 * it deactivates the timer object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour
{



    public event Action TimeRunOut;

    public Text timerText;



    float residualTime;

    /// <summary>
    /// levels and time are parallel arrays: time[i] is the number of seconds for mission level
    /// levels[i].
    /// </summary>
    public int[] levels;
    public float[] time;

    void Start()
    {
        timerText.gameObject.SetActive(false);

        int missionLevel = -1;


        // The loop does not stop at a match, so a level listed twice uses its last index and
        // subscribes OnTimeRunOut twice.
        for (int i = 0; i < levels.Length; i++ )
        {
            if (PlayerData.missionLevel == levels[i])
            {
                missionLevel = i;
                timerText.gameObject.SetActive(true);

                TimeRunOut += OnTimeRunOut;
            }
                
        }

        if(missionLevel != -1)
        {

            
            StartCountDown(time[missionLevel]);
        }

        
        MainConroller.Instance.taskController.MissionCompleted += PlayerCompletedMission;
    }

    bool missionComplete = false;
    void PlayerCompletedMission()
    {
        missionComplete = true;
    }

    void OnTimeRunOut()
    {
        if(!missionComplete)
            Control.control.GameOver();
        else
        {
            
            gameObject.SetActive(false);
        }
    }



    public void StartCountDown(float seconds)
    {
        residualTime = seconds;
        timerText.text = residualTime.ToString();
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        while (residualTime > 0)
        {
            yield return new WaitForSeconds(1.0f);
            // Each tick subtracts a whole second, so a fractional start such as 2.5 goes 1.5, 0.5,
            // -0.5 before the loop exits.
            residualTime--;
            UpdateText();
        }

        TimeRunOut();


    }

    void UpdateText()
    {
        // The display is clamped at 0 so the negative last step of a fractional start never shows.
        timerText.text = Mathf.Max(0f, residualTime).ToString();
    }

    /// <summary>
    /// The loop rereads residualTime, so added time extends a running countdown but has no effect
    /// after TimeRunOut has fired.
    /// </summary>
    public void AddTime(float amountOfTime)
    {
        residualTime += amountOfTime;
    }
}
