// Stand-in for the game's ad mediation plug-in (AdsPlugin, MediationSettings) and the MoPub SDK's
// banner calls (MoPubAds): only the members src/ calls. No ad service is reached: a requested ad
// is loaded at once, a rewarded video shown plays to the end at once; shown ads and the banner
// are logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsPlugin
{
    public static AdsPlugin Instance { get; private set; } = new AdsPlugin();

    public event Action onCompleteRewardedVideo;

    // Interstitial ad unit ids loaded and not shown yet, and those shown, oldest first.
    public readonly List<string> loadedInterstitials = new List<string>();
    public readonly List<string> shownInterstitials = new List<string>();

    bool rewardedLoaded;

    public void requestRewardedVideo(string adUnitId)
    {
        rewardedLoaded = true;
    }

    public bool rewardedAvailable() => rewardedLoaded;

    public void showRewardedVideo()
    {
        if (rewardedLoaded)
        {
            rewardedLoaded = false;
            Debug.Log("AdsPlugin rewarded video watched");
            onCompleteRewardedVideo?.Invoke();
        }
    }

    public void requestInterstitialAd(string adUnitId)
    {
        if (!loadedInterstitials.Contains(adUnitId))
        {
            loadedInterstitials.Add(adUnitId);
        }
    }

    public void showInterstitialAd(string adUnitId)
    {
        if (loadedInterstitials.Remove(adUnitId))
        {
            shownInterstitials.Add(adUnitId);
            Debug.Log("AdsPlugin interstitial shown: " + adUnitId);
        }
    }

    // For tests: a fresh plug-in and no banner.
    public static void Reset()
    {
        Instance = new AdsPlugin();
        MoPubAds.bannerShown = false;
    }
}

public static class MediationSettings
{
    public static string rewardedAdUnitId = "rewarded-ad-unit";
    public static string interOnGpEndAdUnitId = "interstitial-gameplay-end-ad-unit";
    public static string interOnPauseAdUnitId = "interstitial-pause-ad-unit";
}

public static class MoPubAds
{
    public static bool bannerShown;

    public static void hideBanner()
    {
        bannerShown = false;
        Debug.Log("MoPubAds banner hidden");
    }

    public static void showBanner()
    {
        bannerShown = true;
        Debug.Log("MoPubAds banner shown");
    }
}
