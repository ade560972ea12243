using System;
using JALNEDOR.Ad;

/// <summary>
/// インターステイシャル広告
/// 画面を離れる前に、リモート設定の回数ごとに一度広告を出してから先へ進む
/// </summary>
public class AdInterstitial : AdEventBase
{
    public static AdInterstitial Instance = null;

    AdLauncher adLauncher;

    /// <summary>
    /// 広告の後に行う処理
    /// </summary>
    Action onDone = null;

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
    /// 広告を出してからonDoneを行う
    /// 回数がServerSave.AdInterstitialPlayCountに届かない時は広告なしで行う
    /// </summary>
    public void Show(Action onDone)
    {
        SaveData.InterstitialCount++;
        if (SaveData.InterstitialCount < ServerSave.AdInterstitialPlayCount)
        {
            onDone();
            return;
        }
        SaveData.InterstitialCount = 0;

        this.onDone = onDone;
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
    /// 読み込めなかった時も先へ進む
    /// </summary>
    public override void OnAdFailedToLoad(params object[] args)
    {
        showWait = false;
        Done();
    }

    public override void OnAdOpening(params object[] args)
    {
    }

    public override void OnAdClosed(params object[] args)
    {
        Done();
    }

    public override void OnAdLeavingApplication(params object[] args)
    {
    }

    public override void OnAdRewarded(params object[] args)
    {
    }

    void Done()
    {
        Action done = onDone;
        onDone = null;
        if (done != null)
        {
            done();
        }
    }
}
