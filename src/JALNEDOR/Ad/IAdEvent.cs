/*
 * Callbacks a listener receives from an ad view. Each one takes the SDK's callback arguments as an
 * untyped array, passed on unchanged.
 */
namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告イベントを受け取るインターフェース
    /// </summary>
    public interface IAdEvent
    {
        void OnAdLoaded(params object[] args);
        void OnAdFailedToLoad(params object[] args);
        void OnAdOpening(params object[] args);
        void OnAdClosed(params object[] args);
        void OnAdLeavingApplication(params object[] args);
        void OnAdRewarded(params object[] args);
    }
}
