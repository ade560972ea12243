/*
 * Static entry point for ads. Initialize fills the ad information with one default parameter for
 * spot 0 and marks the status Loaded without waiting on any network. It also creates the
 * persistent ad object from the Resources prefab named "AdManager". Judge then maps a spot number
 * to its parameter.
 */
using UnityEngine;

namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告の管理
    /// 広告情報から各スポットの広告を決め、広告を出すオブジェクトを用意する
    /// </summary>
    public static class AdManager
    {
        /// <summary>
        /// 広告情報
        /// </summary>
        static AdInformation _adInformation = null;

        /// <summary>
        /// 広告情報の状態
        /// </summary>
        public static AdStatus AdStatus { get; private set; }

        /// <summary>
        /// 初期化
        /// 広告情報を用意し、シーンをまたいで残る広告オブジェクトを作る
        /// </summary>
        public static void Initialize()
        {
            // 広告スポット0 : ランチャーの1番目の広告ビュー
            _adInformation = new AdInformation(new AdParameter[] { new AdParameter() });
            // Every further Initialize call creates another persistent ad object.
            AdStatus = AdStatus.Loaded;

            // 広告オブジェクト (IronSourceManagerと、広告ビュー・ランチャー・広告イベントを持つ子) はシーンをまたいで残す
            Object.DontDestroyOnLoad(Object.Instantiate(Resources.Load<GameObject>("AdManager")));
        }

        /// <summary>
        /// スポットに出す広告のパラメータを返します。広告情報にないスポットはnull
        /// </summary>
        public static AdParameter Judge(int spot)
        {
            // Judge needs Initialize to run first, because _adInformation starts null. With one
            // entry, spot 0 returns it, spot 1 returns null, and a negative spot throws.
            if (spot >= _adInformation.adList.Length) {
                return null;
            }
            return _adInformation.adList[spot];
        }
    }
}
