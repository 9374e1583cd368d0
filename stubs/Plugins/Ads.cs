// Stand-in for the ad and rate packages: MIBEVO_Show rewarded ads (always available, played to the end at once) and AppAdvisory's rate prompt (logged).
using System;
using UnityEngine;

public class MIBEVO_Show : MonoBehaviour
{
    static MIBEVO_Show instance;

    /// <summary>
    /// Raised when a rewarded ad has been watched to the end.
    /// </summary>
    public static Action IncentivizedComplited;

    public static bool IncentivizedAvailable
    {
        get { return true; }
    }

    /// <summary>
    /// The one in the scene, or a new one kept across scene loads.
    /// </summary>
    public static MIBEVO_Show Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MIBEVO_Show>();
            }
            if (instance == null)
            {
                GameObject go = new GameObject("MIBEVO_Show");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MIBEVO_Show>();
            }
            return instance;
        }
    }

    public void ShowIncentivized()
    {
        Debug.Log("MIBEVO_Show: rewarded ad watched to the end");
        if (IncentivizedComplited != null) IncentivizedComplited();
    }
}

namespace AppAdvisory.VSRATE
{
    public class RateUsManager : MonoBehaviour
    {
        public static void ShowRateUs(bool show)
        {
            if (show) Debug.Log("RateUsManager: rate prompt shown");
        }
    }
}

namespace AppAdvisory.VSAds
{
    internal static class VSAdsPlaceholder
    {
    }
}
