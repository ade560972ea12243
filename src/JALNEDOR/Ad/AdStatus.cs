/*
 * The stages an ad can be in, held by AdManager and AdViewBase.
 */
namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告の状態
    /// </summary>
    public enum AdStatus
    {
        None,
        Loading,
        Loaded,
        FailedToLoad,
        Show,
    }
}
