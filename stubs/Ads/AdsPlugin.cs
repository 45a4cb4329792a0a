// Stand-in for the game's ad mediation plug-in (AdsPlugin, MediationSettings) and the MoPub SDK's
// banner calls (MoPubAds): only the members src/ calls. No ad service is reached: a requested ad
// is loaded at once, a rewarded video shown plays to the end at once, and everything is logged
// with Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsPlugin
{
    public static readonly AdsPlugin Instance = new AdsPlugin();

    public event Action onCompleteRewardedVideo;

    // Interstitial ad unit ids loaded and not shown yet, and those shown, oldest first.
    public readonly List<string> loadedInterstitials = new List<string>();
    public readonly List<string> shownInterstitials = new List<string>();

    bool rewardedLoaded;

    public void requestRewardedVideo(string adUnitId)
    {
        rewardedLoaded = true;
        Debug.Log("AdsPlugin rewarded video requested: " + adUnitId);
    }

    public bool rewardedAvailable()
    {
        return rewardedLoaded;
    }

    public void showRewardedVideo()
    {
        if (!rewardedLoaded)
        {
            Debug.Log("AdsPlugin no rewarded video loaded; nothing shown");
            return;
        }
        rewardedLoaded = false;
        Debug.Log("AdsPlugin rewarded video shown and watched to the end");
        if (onCompleteRewardedVideo != null)
        {
            onCompleteRewardedVideo();
        }
    }

    public void requestInterstitialAd(string adUnitId)
    {
        if (!loadedInterstitials.Contains(adUnitId))
        {
            loadedInterstitials.Add(adUnitId);
        }
        Debug.Log("AdsPlugin interstitial requested: " + adUnitId);
    }

    public void showInterstitialAd(string adUnitId)
    {
        if (!loadedInterstitials.Remove(adUnitId))
        {
            Debug.Log("AdsPlugin no interstitial loaded for " + adUnitId + "; nothing shown");
            return;
        }
        shownInterstitials.Add(adUnitId);
        Debug.Log("AdsPlugin interstitial shown: " + adUnitId);
    }

    // For tests: forgets loaded and shown ads, the banner and every subscriber.
    public static void Reset()
    {
        Instance.onCompleteRewardedVideo = null;
        Instance.rewardedLoaded = false;
        Instance.loadedInterstitials.Clear();
        Instance.shownInterstitials.Clear();
        MoPubAds.bannerShown = false;
    }
}

public static class MediationSettings
{
    // Placeholder ad unit ids.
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
