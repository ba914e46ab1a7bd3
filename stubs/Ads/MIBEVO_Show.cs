/*
 * A plain stand-in for the ad service: no ad is shown, each call only prints what it would show.
 * A rewarded ad always counts as watched, so it raises IncentivizedComplited at once.
 */
using System;
using UnityEngine;

public class MIBEVO_Show
{
    public static MIBEVO_Show Instance = new MIBEVO_Show();
    public static event Action IncentivizedComplited;
    public static bool IncentivizedAvailable = true;

    public void ShowNow()
    {
        Debug.Log("[ad] interstitial");
    }

    public void ShowIncentivized()
    {
        Debug.Log("[ad] rewarded");
        if (IncentivizedComplited != null)
            IncentivizedComplited();
    }
}
