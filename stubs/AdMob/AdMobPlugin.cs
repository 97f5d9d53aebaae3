// Stand-in for the AdMob Unity plugin (no ad service here): a request raises its Loaded event at once, and a
// show prints a line; an interstitial is shown once per load.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
    public enum AdSize { SMART_BANNER }

    public static event Action AdClosed, AdFailedToLoad, AdLeftApplication, AdOpened, AdLoaded;
    public static event Action InterstitialClosed, InterstitialFailedToLoad, InterstitialLeftApplication, InterstitialOpened, InterstitialLoaded;

    public void CreateBanner(string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTestDevice)
    {
        Console.WriteLine("ad: AdMob banner created");
    }

    public void RequestAd()
    {
        if (AdLoaded != null) AdLoaded();
    }

    public void ShowBanner() { Console.WriteLine("ad: AdMob banner shown"); }

    private bool interstitialLoaded;

    public void RequestInterstitial()
    {
        interstitialLoaded = true;
        if (InterstitialLoaded != null) InterstitialLoaded();
    }

    public void ShowInterstitial()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Console.WriteLine("ad: AdMob interstitial shown");
    }
}
