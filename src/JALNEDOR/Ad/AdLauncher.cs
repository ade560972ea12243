/*
 * Routes ad requests for one spot to one of several ad views and fans the views' callbacks out to
 * Inspector-assigned receivers. AdManager.Judge(_spot) returns a parameter whose type indexes
 * _adViewList, and the chosen view is cached in _adViewBase and reused by show, close and hide.
 * While AdManager reports Loading or FailedToLoad, no view is chosen and each request reports
 * failure to the receivers instead. The launcher passes itself to the view as a receiver, and its
 * handlers forward each callback to _adEventList.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using JALNEDOR.Ad;

namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告のランチャー
    /// 広告の基本的な処理は全て広告ビューをかます
    /// </summary>
    public class AdLauncher : MonoBehaviour, IAdEvent
    {
        /// <summary>
        /// Cached view; once set, the getter returns it without consulting AdManager again.
        /// </summary>
        AdViewBase _adViewBase;

        /// <summary>
        /// Last parameter returned by AdManager.Judge for _spot.
        /// </summary>
        AdParameter _adParameter;

        /// <summary>
        /// 広告スポット番号
        /// </summary>
        [SerializeField]
        private int _spot = 0;

        /// <summary>
        /// 起動時読み込み
        /// </summary>
        [SerializeField]
        private bool _onEnableOpen = false;

        /// <summary>
        /// 終了時閉じる
        /// </summary>
        [SerializeField]
        private bool _onDisableClose = false;

        /// <summary>
        /// 広告ビューのインスタンス
        /// 実行順に生成してください
        /// </summary>
        [SerializeField]
        private List<AdViewBase> _adViewList = new List<AdViewBase>();

        /// <summary>
        /// 広告イベントの配列
        /// </summary>
        [SerializeField]
        private List<AdEventBase> _adEventList = new List<AdEventBase>();

        /// <summary>
        /// 現在実行中の広告ビューを返します。
        /// </summary>
        public AdViewBase CurrentAdView
        {
            get {
                if (_adViewBase == null) {
                    // No view is picked while the shared status is Loading or FailedToLoad, so the
                    // getter returns null and tries again on a later read.
                    if (AdManager.AdStatus == AdStatus.FailedToLoad || AdManager.AdStatus == AdStatus.Loading) {
                        return _adViewBase;
                    }
                    _adParameter = AdManager.Judge(_spot);
                    // A type outside the list leaves no view; with three views, type 1 picks
                    // _adViewList[1] and type 3 picks nothing.
                    if (_adParameter == null || _adParameter.type >= _adViewList.Count) {
                        return _adViewBase;
                    }
                    _adViewBase = _adViewList[_adParameter.type];
                }
                return _adViewBase;
            }
            // Only LoadAd assigns through the setter; the getter fills the same field lazily.
            private set {
                _adViewBase = value;
            }
        }

        void OnEnable()
        {
            if (_onEnableOpen) {
                // Auto-open loads when nothing is loaded yet (no view chosen counts as that) and
                // shows when a load has finished; other states are left alone.
                switch (CurrentAdView != null ? CurrentAdView.AdStatus : AdStatus.None) {
                    case AdStatus.None:
                    case AdStatus.FailedToLoad:
                        LoadAd(_adEventList.ToArray());
                        break;
                    case AdStatus.Loaded:
                        ShowAd(_adEventList.ToArray());
                        break;
                }
            }
        }

        void OnDisable()
        {
            if (_onDisableClose) {
                CloseAd();
            }
        }

        /// <summary>
        /// 実行中のプラットフォーム広告を生成
        /// </summary>
        /// <param name="iAdEventArray"></param>
        public virtual void LoadAd(params IAdEvent[] iAdEventArray)
        {
            // Receiver list handed to the view: the launcher first, then the caller's receivers.
            var iAdEventList = new List<IAdEvent>();
            iAdEventList.Add(this);
            iAdEventList.AddRange(iAdEventArray);

            // Reports failure to _adEventList with no arguments instead of loading; the receivers
            // passed in are not told.
            if (AdManager.AdStatus == AdStatus.FailedToLoad || AdManager.AdStatus == AdStatus.Loading) {
                OnAdFailedToLoad();
                return;
            }
            // Judges afresh on each load, replacing any cached view, unlike the getter, which
            // keeps the first one.
            _adParameter = AdManager.Judge(_spot);
            if (_adParameter == null || _adParameter.type >= _adViewList.Count) {
                return;
            }
            CurrentAdView = _adViewList[_adParameter.type];
            // A null entry in _adViewList leaves the launcher with no view.
            if (CurrentAdView == null) {
                return;
            }
            CurrentAdView.LoadAd(iAdEventList.ToArray());
        }

        /// <summary>
        /// 広告を表示
        /// </summary>
        public virtual void ShowAd(params IAdEvent[] iAdEventArray)
        {
            // Same global gate as LoadAd; with no chosen view nothing happens.
            if (AdManager.AdStatus == AdStatus.FailedToLoad || AdManager.AdStatus == AdStatus.Loading) {
                OnAdFailedToLoad();
                return;
            }
            if (CurrentAdView != null) {
                CurrentAdView.ShowAd(iAdEventArray);
            }
        }

        /// <summary>
        /// 広告を閉じる
        /// </summary>
        public virtual void CloseAd(params IAdEvent[] iAdEventArray)
        {
            // Close is gated like load and show; when blocked it raises a failure event rather
            // than closing.
            if (AdManager.AdStatus == AdStatus.FailedToLoad || AdManager.AdStatus == AdStatus.Loading) {
                OnAdFailedToLoad();
                return;
            }
            if (CurrentAdView != null) {
                CurrentAdView.CloseAd(iAdEventArray);
            }
        }

        /// <summary>
        ///　バナー広告を非表示ない場合は、Load時に自動的に削除されるようになっているため、
        /// イベント間で広告が残らないように使用して下さい。
        /// </summary>
        public void HideAd()
        {
            // Only a banner view can be hidden; other view types are left as they are.
            var bannerView = CurrentAdView as AdMobMediationBannerView;
            if (bannerView != null) {
                bannerView.HideAd();
            }
        }

        /// <summary>
        /// 表示するデータを取得した時のイベント
        /// </summary>
        /// <param name="args"></param>
        public virtual void OnAdLoaded(params object[] args)
        {
            // With auto-open on, a finished load is shown at once, before the receivers hear
            // OnAdLoaded.
            if (_onEnableOpen) {
                ShowAd();
            }
            // Each launcher callback forwards the same args to the Inspector receivers through
            // ExecuteEvent.
            ExecuteEvent(_adEventList, action => {
                action.OnAdLoaded(args);
            });
        }

        /// <summary>
        /// データを取得できなかった時のイベント
        /// </summary>
        /// <param name="args"></param>
        public virtual void OnAdFailedToLoad(params object[] args)
        {
            ExecuteEvent(_adEventList, action => {
                action.OnAdFailedToLoad(args);
            });
        }

        /// <summary>
        /// 広告を開いた時のイベント
        /// </summary>
        /// <param name="args"></param>
        public virtual void OnAdOpening(params object[] args)
        {
            ExecuteEvent(_adEventList, action => {
                action.OnAdOpening(args);
            });
        }

        /// <summary>
        /// 広告を閉じた時のイベント
        /// </summary>
        /// <param name="args"></param>
        public virtual void OnAdClosed(params object[] args)
        {
            ExecuteEvent(_adEventList, action => {
                action.OnAdClosed(args);
            });
        }

        /// <summary>
        /// 外部に出るイベント(インターステストは除く)
        /// </summary>
        /// <param name="args"></param>
        public virtual void OnAdLeavingApplication(params object[] args)
        {
            ExecuteEvent(_adEventList, action => {
                action.OnAdLeavingApplication(args);
            });
        }

        /// <summary>
        /// リワードを獲得した時のイベント
        /// </summary>
        /// <param name="args"></param>
        public virtual void OnAdRewarded(params object[] args)
        {
            ExecuteEvent(_adEventList, action => {
                action.OnAdRewarded(args);
            });
        }

        /// <summary>
        /// 引数から実行するイベントを指定して実行
        /// </summary>
        /// <param name="iAdEventList"></param>
        /// <param name="action"></param>
        protected virtual void ExecuteEvent(List<AdEventBase> iAdEventList, Action<IAdEvent> action)
        {
            if (iAdEventList == null) {
                return;
            }
            // Walks backward so that removing an entry does not shift the ones still to visit;
            // receivers are therefore called last-to-first.
            for (int i = iAdEventList.Count - 1; i >= 0; i--) {
                // Unity's == treats destroyed components as null, so destroyed receivers are
                // dropped from the list for good.
                if (iAdEventList[i] == null) {
                    iAdEventList.RemoveAt(i);
                    continue;
                }
                // An exception from one receiver is swallowed so the rest are still called.
                try {
                    action(iAdEventList[i]);
                } catch {
                    continue;
                }
            }
        }
    }
}
