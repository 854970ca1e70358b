// Stand-in for the Heyzap ads SDK, an ad service that isn't rebuilt here: a fetched tag becomes
// available, and showing it prints the ad, hands "show" then "hide" to the listener and uses it up.
using System.Collections.Generic;
using UnityEngine;

public class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options)
    {
        Debug.Log("Ads: started");
    }
}

public class HZInterstitialAd
{
    public delegate void AdDisplayListener(string adState, string adTag);

    readonly HashSet<string> fetched = new HashSet<string>();
    AdDisplayListener listener;

    static HZInterstitialAd ads { get { return Engine.Service<HZInterstitialAd>(); } }

    public static void fetch(string tag)
    {
        ads.fetched.Add(tag);
        Debug.Log("Ads: interstitial fetched");
    }

    public static bool isAvailable(string tag)
    {
        return ads.fetched.Contains(tag);
    }

    public static void show(string tag)
    {
        if (!ads.fetched.Remove(tag))
            return;
        Debug.Log("Ads: interstitial shown");
        if (ads.listener != null)
        {
            ads.listener("show", tag);
            ads.listener("hide", tag);
        }
    }

    public static void setDisplayListener(AdDisplayListener listener)
    {
        ads.listener = listener;
    }
}

public class HZBannerAd
{
    public const string POSITION_TOP = "top";

    public static void show(string position)
    {
        Debug.Log("Ads: banner shown at the " + position);
    }
}
