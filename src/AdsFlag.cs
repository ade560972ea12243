/// <summary>
/// 初回限定セールの購入状態 (1 は購入済み)
/// </summary>
public enum AdsFlag
{
    //未購入
    Ads = 0,
    //購入済み
    NoAds = 1
}
