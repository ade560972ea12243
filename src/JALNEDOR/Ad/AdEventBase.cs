/*
 * Abstract MonoBehaviour that leaves every IAdEvent callback abstract, so a scene component that
 * handles ad events can be listed in AdLauncher's Inspector event list, which is typed as
 * AdEventBase.
 */
using UnityEngine;

using JALNEDOR.Ad;

namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告システムのイベント処理の基底クラス
    /// </summary>
    public abstract class AdEventBase : MonoBehaviour, IAdEvent
    {
        public abstract void OnAdLoaded(params object[] args);
        public abstract void OnAdFailedToLoad(params object[] args);
        public abstract void OnAdOpening(params object[] args);
        public abstract void OnAdClosed(params object[] args);
        public abstract void OnAdLeavingApplication(params object[] args);
        public abstract void OnAdRewarded(params object[] args);
    }
}
