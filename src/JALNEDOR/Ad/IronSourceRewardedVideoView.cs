/*
 * Wraps the IronSource rewarded video unit in the AdViewBase load and show calls. LoadAd sets up
 * the SDK for that unit once per instance and subscribes handlers to the static IronSourceEvents.
 * No load request is made; readiness comes from the availability check and the
 * availability-changed event. Rewards are passed on through OnAdRewarded, and the close event
 * returns AdStatus to None. The app key comes from IronSourceManager.GetAppKey.
 */
using UnityEngine;

namespace JALNEDOR.Ad
{
    public class IronSourceRewardedVideoView: AdViewBase
    {
        private bool isInitialized = false;
        public IronSourceRewardedVideoView() {
           
        }

        /// <summary>
        /// isInitialized keeps init and the event subscriptions to the first LoadAd; repeating them
        /// would attach each handler again.
        /// </summary>
        private void Initialize() {
            if (this.isInitialized) return;
            this.isInitialized = true;

            Log("Initialize");
            IronSource.Agent.init(IronSourceManager.GetAppKey(), IronSourceAdUnits.REWARDED_VIDEO);

            IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        }

        public override void LoadAd(IAdEvent[] iAdEventArray)
        {
            Log("LoadAd");
            AdStatus = AdStatus.Loading;
            base.LoadAd(iAdEventArray);

            this.Initialize();
            
            // Availability is checked at once; if it is false, AdStatus stays Loading until the
            // availability-changed event reports.
            if (IronSource.Agent.isRewardedVideoAvailable()) {
                AdStatus = AdStatus.Loaded;
                OnAdLoaded();
            }
        }

        public override void ShowAd(IAdEvent[] iAdEventArray)
        {
            // With no video available the call does nothing: base.ShowAd is skipped and AdStatus
            // is left as it was.
            if (IronSource.Agent.isRewardedVideoAvailable() == false) return;

            Log("ShowAd");
            base.ShowAd(iAdEventArray);
            AdStatus = AdStatus.Show;
            IronSource.Agent.showRewardedVideo();
        }

        void RewardedVideoAdOpenedEvent () {
            Log("RewardedVideoAdOpenedEvent");
            OnAdOpening();
        }

        void RewardedVideoAdClosedEvent () {
            Log("RewardedVideoAdClosedEvent");
            // Resetting to None here also lets a later change to unavailable report a load
            // failure, since that handler ignores it only while the status is Show.
            AdStatus = AdStatus.None;
            OnAdClosed();
        }

        /// <summary>
        /// A change to unavailable is reported as a load failure, except during a showing, which
        /// only the close event ends.
        /// </summary>
        void RewardedVideoAvailabilityChangedEvent (bool available) {
            Log($"RewardedVideoAvailabilityChangedEvent available:{available}");

            if (available) {
                AdStatus = AdStatus.Loaded;
                OnAdLoaded();
            }
            else if (AdStatus != AdStatus.Show) {
                AdStatus = AdStatus.FailedToLoad;
                OnAdFailedToLoad();
            }
        }
        void RewardedVideoAdStartedEvent () {
            
        }

        void RewardedVideoAdEndedEvent () {
            
        }

        void RewardedVideoAdRewardedEvent (IronSourcePlacement placement)
        {
            OnAdRewarded(placement);
        }

        void RewardedVideoAdShowFailedEvent (IronSourceError error)
        {
            
        }

        void Log(string log) {
            Debug.Log($"unity-script: IronSourceRewardedVideoView.{log}");
        }
    }
}
