/*
 * A sample screen that drives an AdLauncher from UI buttons and writes each ad call and callback
 * into an on-screen log. Load starts a per-frame spinner through _update, and the loaded or failed
 * callback stops it. Every handler prepends a line to the _temp buffer, and Update moves that
 * buffer onto the top of the log once per frame, so the newest entries appear first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JALNEDOR.Ad;

public class AdMainSample : AdEventBase
{
    [SerializeField]
    protected AdLauncher _adLauncher = null;
    [SerializeField]
    protected Image _image = null;
    [SerializeField]
    protected Text _log = null;

    /// <summary>
    /// Per-frame hook run by Update; null means nothing extra runs.
    /// </summary>
    protected Action _update = null;
    /// <summary>
    /// Pending log lines, newest first, waiting for the next Update to flush them.
    /// </summary>
    protected string _temp = string.Empty;

    void Update()
    {
        if (_update != null) {
            _update();
        }

        // The buffer is added as one block above the existing log text, then cleared so each line
        // is written only once.
        if (!string.IsNullOrEmpty(_temp)) {
            _log.text = _temp + "\n" + _log.text;
            _temp = string.Empty;
        }
    }

    void Loading()
    {
        _image.transform.Rotate(0f, 0f, 2f);
    }


    /// <summary>
    /// 広告ロード
    /// </summary>
    public void Load()
    {
        // Set before the load so the image spins until OnAdLoaded or OnAdFailedToLoad clears the
        // hook.
        _update = Loading;
        _adLauncher.LoadAd(this);
        // CurrentAdView can be null when no view is chosen, so GetType() would throw here.
        _temp = _adLauncher.CurrentAdView.GetType().Name + " : LoadAd" + "\n" + _temp;
    }

    /// <summary>
    /// 広告ショー
    /// </summary>
    public void Show()
    {
        _adLauncher.ShowAd();
        _temp = _adLauncher.CurrentAdView.GetType().Name + " : ShowAd" + "\n" + _temp;
    }

    /// <summary>
    /// オブジェクトのアクティブを切り替える
    /// </summary>
    /// <param name="g"></param>
    public void SwitchActive(GameObject g)
    {
        if (g != null) {
            g.SetActive(!g.activeSelf);
        }
    }

    public override void OnAdLoaded(params object[] args)
    {
        Debug.Log("########## OnAdLoaded");
        _update = null;
        _temp = _adLauncher.CurrentAdView.GetType().Name + " : OnAdLoaded" + "\n" + _temp;
    }

    public override void OnAdFailedToLoad(params object[] args)
    {
        Debug.Log("########## OnAdFailedToLoad");
        _update = null;
        _temp = _adLauncher.CurrentAdView.GetType().Name + " : OnAdFailedToLoad" + "\n" + _temp;
    }

    public override void OnAdOpening(params object[] args)
    {
        Debug.Log("########## OnAdOpening");
        _temp = _adLauncher.CurrentAdView.GetType().Name + " : OnAdOpening" + "\n" + _temp;
    }

    public override void OnAdClosed(params object[] args)
    {
        Debug.Log("########## OnAdClosed");
        _temp = _adLauncher.CurrentAdView.GetType().Name + " : OnAdClosed" + "\n" + _temp;
    }

    public override void OnAdLeavingApplication(params object[] args)
    {
        Debug.Log("########## OnAdLeavingApplication");
        _temp = _adLauncher.CurrentAdView.GetType().Name + " : OnAdLeavingApplication" + "\n" + _temp;
    }

    public override void OnAdRewarded(params object[] args)
    {
        Debug.Log("########## OnAdRewarded");
        _temp = _adLauncher.CurrentAdView.GetType().Name + " : OnAdRewarded" + "\n" + _temp;
    }
}
