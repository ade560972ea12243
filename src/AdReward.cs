using System;
using JALNEDOR.Ad;

/// <summary>
/// 動画リワード広告
/// 動画を流し、見終えたら報酬を渡す
/// </summary>
public class AdReward : AdEventBase
{
    public static AdReward Instance = null;

    AdLauncher adLauncher;

    Action onReward = null;
    Action onStart = null;
    Action onClose = null;

    /// <summary>
    /// ロードが済んだら表示する
    /// </summary>
    bool showWait = false;

    void Awake()
    {
        Instance = this;
        adLauncher = GetComponent<AdLauncher>();
    }

    /// <summary>
    /// 動画を流す
    /// onStart: 再生開始時、onReward: 報酬獲得時、onClose: 閉じた時
    /// </summary>
    public void RewardStart(Action onReward, Action onStart, Action onClose)
    {
        this.onReward = onReward;
        this.onStart = onStart;
        this.onClose = onClose;
        showWait = true;
        adLauncher.LoadAd(this);
    }

    public override void OnAdLoaded(params object[] args)
    {
        if (!showWait) return;
        showWait = false;
        adLauncher.ShowAd();
    }

    /// <summary>
    /// 読み込めなかった時は報酬なしで閉じる
    /// </summary>
    public override void OnAdFailedToLoad(params object[] args)
    {
        if (!showWait) return;
        showWait = false;
        OnAdClosed();
    }

    public override void OnAdOpening(params object[] args)
    {
        if (onStart != null)
        {
            onStart();
        }
    }

    public override void OnAdClosed(params object[] args)
    {
        Action close = onClose;
        onReward = null;
        onStart = null;
        onClose = null;
        if (close != null)
        {
            close();
        }
    }

    public override void OnAdLeavingApplication(params object[] args)
    {
    }

    public override void OnAdRewarded(params object[] args)
    {
        if (onReward != null)
        {
            onReward();
        }
    }
}
