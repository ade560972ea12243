// AppsFlyer SDK のラッパー。SDK がないので、何にも送らずログに書くだけ。
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// AppsFlyerへの計測送信
    /// </summary>
    public static class AppsFlyerManager
    {
        /// <summary>
        /// 課金を送る
        /// </summary>
        public static void Purchase(string currencyCode, string price)
        {
            Debug.Log("AppsFlyer: purchase " + price + " " + currencyCode);
        }
    }
}
