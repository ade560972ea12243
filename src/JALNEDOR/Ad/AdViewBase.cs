/*
 * Base for ad views that wrap an ad SDK. Subclasses do the SDK work and call the protected On
 * methods, which pass each event to every registered listener. LoadAd replaces the listener list
 * and ShowAd adds to it, so listeners from the load still hear events at show time. Overrides need
 * to call these base methods to keep the list up to date.
 */
using System.Collections.Generic;

using UnityEngine;

namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告ビューの基底クラス
    /// 広告SDKの処理を包み、広告イベントを登録されたイベントへ伝える
    /// </summary>
    public abstract class AdViewBase : MonoBehaviour
    {
        /// <summary>
        /// 広告イベントの通知先
        /// </summary>
        List<IAdEvent> _adEventList = new List<IAdEvent>();

        /// <summary>
        /// 広告の状態
        /// </summary>
        public AdStatus AdStatus { get; protected set; }

        /// <summary>
        /// 広告を読み込む。通知先をこのロードのものに入れ替える
        /// </summary>
        public virtual void LoadAd(IAdEvent[] iAdEventArray)
        {
            // Copies the array, so later changes to the caller's array do not change the
            // listeners.
            _adEventList = new List<IAdEvent>(iAdEventArray);
        }

        /// <summary>
        /// 広告を表示する。ロード時の通知先に、まだないものを加える
        /// </summary>
        public virtual void ShowAd(IAdEvent[] iAdEventArray)
        {
            foreach (var iAdEvent in iAdEventArray) {
                // Contains uses Equals, so the same listener is never added twice. Loading with
                // [A] and then showing with [A, B] leaves [A, B].
                if (!_adEventList.Contains(iAdEvent)) {
                    _adEventList.Add(iAdEvent);
                }
            }
        }

        /// <summary>
        /// 広告を閉じる (全画面広告は自分で閉じるので何もしない)
        /// </summary>
        public virtual void CloseAd(IAdEvent[] iAdEventArray)
        {
        }

        /// <summary>
        /// The arguments pass unchanged from the SDK callback to each listener.
        /// </summary>
        protected void OnAdLoaded(params object[] args)
        {
            ExecuteEvent(iAdEvent => iAdEvent.OnAdLoaded(args));
        }

        protected void OnAdFailedToLoad(params object[] args)
        {
            ExecuteEvent(iAdEvent => iAdEvent.OnAdFailedToLoad(args));
        }

        protected void OnAdOpening(params object[] args)
        {
            ExecuteEvent(iAdEvent => iAdEvent.OnAdOpening(args));
        }

        protected void OnAdClosed(params object[] args)
        {
            ExecuteEvent(iAdEvent => iAdEvent.OnAdClosed(args));
        }

        protected void OnAdRewarded(params object[] args)
        {
            ExecuteEvent(iAdEvent => iAdEvent.OnAdRewarded(args));
        }

        void ExecuteEvent(System.Action<IAdEvent> action)
        {
            // 通知中に通知先が入れ替わっても最後まで回せるように写しを使う
            foreach (var iAdEvent in _adEventList.ToArray()) {
                // The ToArray copy lets a listener call LoadAd or ShowAd while it is being
                // notified, without the loop throwing for a changed list.
                action(iAdEvent);
            }
        }
    }
}
