namespace JALNEDOR.Ad
{
    /// <summary>
    /// AdMobメディエーションのバナー広告ビュー
    /// このゲームにはAdMobのSDKがないので、表示するバナーはない
    /// </summary>
    public class AdMobMediationBannerView : AdViewBase
    {
        /// <summary>
        /// バナーを非表示にする
        /// </summary>
        public void HideAd()
        {
            AdStatus = AdStatus.None;
        }
    }
}
