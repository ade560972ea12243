// ironSource SDK の代役 (stand-in for the ironSource Unity plugin): 広告はいつでも用意されていて、表示すると
// その場で最後まで再生され、SDK のイベントを順に発行する (インターステイシャル: ロードで ready、表示で
// opened / show succeeded / closed。リワード動画: opened / rewarded / closed)。
using System;
using UnityEngine;

public class IronSource
{
    /// <summary>
    /// SDK の窓口
    /// </summary>
    public static readonly IronSource Agent = new IronSource();

    bool interstitialReady = false;

    public static string unityVersion()
    {
        return "stand-in";
    }

    public void init(string appKey)
    {
        Debug.Log("IronSource: init " + appKey);
    }

    public void init(string appKey, string adUnit)
    {
        Debug.Log("IronSource: init " + appKey + " " + adUnit);
    }

    public string getAdvertiserId()
    {
        return string.Empty;
    }

    public void validateIntegration()
    {
    }

    public void onApplicationPause(bool pause)
    {
    }

    public void loadInterstitial()
    {
        interstitialReady = true;
        IronSourceEvents.InterstitialReady();
    }

    public bool isInterstitialReady()
    {
        return interstitialReady;
    }

    public void showInterstitial()
    {
        Debug.Log("IronSource: showInterstitial");
        interstitialReady = false;
        // Opened, show-succeeded and closed all fire at once inside this call. The real SDK raises
        // them later, as the ad is actually shown and then closed.
        IronSourceEvents.InterstitialPlayed();
    }

    public bool isRewardedVideoAvailable()
    {
        // This always returns true here. The real SDK returns true only while a rewarded video is
        // loaded.
        return true;
    }

    public void showRewardedVideo()
    {
        Debug.Log("IronSource: showRewardedVideo");
        // Rewarded fires here even though nothing plays. The real SDK grants the reward only after
        // the video has been watched.
        IronSourceEvents.RewardedVideoPlayed();
    }
}

public class IronSourceConfig
{
    public static readonly IronSourceConfig Instance = new IronSourceConfig();

    public void setClientSideCallbacks(bool status)
    {
    }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
}

public class IronSourceError
{
}

public class IronSourcePlacement
{
}

// 広告は必ず読み込めて表示できるので、失敗などのイベントは起きない
#pragma warning disable CS0067
public static class IronSourceEvents
{
    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
#pragma warning restore CS0067

    internal static void InterstitialReady()
    {
        onInterstitialAdReadyEvent?.Invoke();
    }

    /// <summary>
    /// 表示した広告はその場で最後まで流れて閉じる
    /// </summary>
    internal static void InterstitialPlayed()
    {
        onInterstitialAdOpenedEvent?.Invoke();
        onInterstitialAdShowSucceededEvent?.Invoke();
        onInterstitialAdClosedEvent?.Invoke();
    }

    internal static void RewardedVideoPlayed()
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement());
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}
