/*
 * Wraps the IronSource interstitial unit in the AdViewBase load and show calls. LoadAd sets up the
 * SDK once per instance, then requests a load. SDK events then move AdStatus through Loaded, Show
 * and None and call the matching base notifications. The app key comes from
 * IronSourceManager.GetAppKey, which gives an empty string until the manager's Start has run.
 */
using UnityEngine;

namespace JALNEDOR.Ad
{
    public class IronSourceInterstitialView : AdViewBase {
        private bool isInitialized = false;
        public IronSourceInterstitialView() {}

        /// <summary>
        /// isInitialized limits init and the subscriptions to the static IronSourceEvents to the
        /// first LoadAd; subscribing again would run each handler twice per event.
        /// </summary>
        private void Initialize() {
            if (this.isInitialized) return;
            this.isInitialized = true;

            Log("Initialize");
            IronSource.Agent.init(IronSourceManager.GetAppKey(), IronSourceAdUnits.INTERSTITIAL);

            IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
            IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
            IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
            IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
            IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
        }

        public override void LoadAd(IAdEvent[] iAdEventArray)
        {
            Log("LoadAd");
            AdStatus = AdStatus.Loading;
            base.LoadAd(iAdEventArray);

            // Called before loadInterstitial so the handlers are attached before the SDK can
            // report the load result.
            this.Initialize();

            IronSource.Agent.loadInterstitial();
            // An ad that is already ready is reported at once; otherwise the ready or load-failed
            // event reports later.
            if (IronSource.Agent.isInterstitialReady()) { 
                AdStatus = AdStatus.Loaded;
                OnAdLoaded();
            }
        }

        public override void ShowAd(IAdEvent[] iAdEventArray)
        {
            // With nothing ready the call does nothing, so base.ShowAd and the status change are
            // both skipped.
            if (IronSource.Agent.isInterstitialReady() == false) return;

            Log("ShowAd");
            base.ShowAd(iAdEventArray);

            AdStatus = AdStatus.Show;
            IronSource.Agent.showInterstitial();
        }

        void InterstitialAdLoadFailedEvent(IronSourceError error) {
            AdStatus = AdStatus.FailedToLoad;
            OnAdFailedToLoad();
        }

        /// <summary>
        /// The opened event raises OnAdOpening; this one only keeps the status at Show until the
        /// close event.
        /// </summary>
        void InterstitialAdShowSucceededEvent ()
        {
            AdStatus = AdStatus.Show;
        }

        void InterstitialAdShowFailedEvent (IronSourceError error)
        {
            
        }

        void InterstitialAdClickedEvent ()
        {
            
        }

        void InterstitialAdClosedEvent ()
        {
            AdStatus = AdStatus.None;
            OnAdClosed();
        }

        void InterstitialAdReadyEvent() {
            AdStatus = AdStatus.Loaded;
            OnAdLoaded();
        }

        void InterstitialAdOpenedEvent ()
        {
            AdStatus = AdStatus.Show;
            OnAdOpening();
        }

        private void Log(string log) {
            Debug.Log($"unity-script: IronSourceInterstitialView.{log}");
        }
    }
}
