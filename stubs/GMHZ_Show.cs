// Stand-in for the GMHZ ad service: prints the ads it "shows". It always has an ad ready, and a
// rewarded ad is always watched to the end.
using System;
using UnityEngine;

public class GMHZ_Show
{
    public static readonly GMHZ_Show Instance = new GMHZ_Show();
    public static bool IncentivizedAvailable = true;
    public static event Action IncentivizedComplited;

    /// <summary>The interstitial ad.</summary>
    public void ShowNow()
    {
        Debug.Log("ad: interstitial shown");
    }

    /// <summary>The rewarded ad: raises IncentivizedComplited as a finished view does.</summary>
    public void ShowIncentivized()
    {
        Debug.Log("ad: rewarded video shown");
        if (IncentivizedComplited != null) IncentivizedComplited();
    }
}
