/*
 * Sends Google Analytics Measurement Protocol hits (screen views, events and purchase
 * transactions) as GET requests to the collect endpoint. Each logging method builds a query string
 * from app, screen and language data, the tracking ID held by a settings asset loaded from
 * Resources, and a client ID persisted in PlayerPrefs. The request runs as a coroutine on the
 * persistent GoogleAnalyticsThread object, so the caller is not blocked and a scene change does
 * not cut it off. When the request ends, a callback writes the URL and response to the Unity log,
 * as an error if it failed; nothing is retried or queued.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace JALNEDOR
{
    /// <summary>
    /// Googleアナリティクス
    /// </summary>
    public class GoogleAnalytics : ScriptableObject
    {
        /// <summary>
        /// 端末ごとに一意固有のIDをとるキー
        /// </summary>
        private const string DeviceUniqueIdentifierKey = "JALNEDOR.GoogleAnalytics.DeviceUniqueIdentifier";

        /// <summary>
        /// インスタンスの実態
        /// </summary>
        private static GoogleAnalytics _instance = null;

        /// <summary>
        /// インスタンス
        /// </summary>
        private static GoogleAnalytics Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The asset named GoogleAnalytics is loaded from a Resources folder and cached
                    // for the rest of the run. If no such asset exists the result stays null, and
                    // reading _trackingId then throws, so the asset must exist before any Log
                    // method is called.
                    _instance = Resources.Load<GoogleAnalytics>("GoogleAnalytics");
                }
                return _instance;
            }
        }

        /// <summary>
        /// Holds the per-environment tracking IDs set in the inspector on the asset; the Log
        /// methods read it only through Environment.Id.
        /// </summary>
        [SerializeField]
        private Environment _trackingId;

        /// <summary>
        /// 端末毎に一意のID
        /// SystemInfo.deviceUniqueIdentifierを取得して保存しておく
        /// </summary>
        public static string DeviceUniqueIdentifier
        {
            get
            {
                //今保存してある固有ID
                var id = PlayerPrefs.GetString(DeviceUniqueIdentifierKey, null);

                //まだ保存されていない場合は新規に取得する
                if (string.IsNullOrEmpty(id))
                {
                    // Uses its own PlayerPrefs key, separate from DeviceIdentifierCustom's, so the
                    // two classes store separate copies of the same system value.
                    id = SystemInfo.deviceUniqueIdentifier;//端末の固有IDを取得する
                    PlayerPrefs.SetString(DeviceUniqueIdentifierKey, id);//取得したIDは、そのまま保存しておく
                    PlayerPrefs.Save();
                }
                return id;
            }
        }

        /// <summary>
        /// スクリーン送信
        /// </summary>
        /// <param name="screenName">スクリーン名</param>
        public static void LogScreen(string screenName)
        {
            var url = "https://www.google-analytics.com/collect" +
                "?v=" + "1" +
                "&ul=" + WWW.EscapeURL(Application.systemLanguage.ToString()) +

                "&t=" + "appview" +
                "&sr=" + Screen.width + "x" + Screen.height +
                "&an=" + WWW.EscapeURL(Application.productName) +
                "&a=" + "448166238" +
                "&tid=" + Instance._trackingId.Id +
                "&aid=" + Application.identifier +
                "&cid=" + WWW.EscapeURL(DeviceUniqueIdentifier) +

                "&_u=" + ".sB" +
                "&av=" + Application.version +
                "&_v=" + "ma1b3" +
                "&qt=" + "2500" +//same qt&z for all the hits of the same session
                "&z=" + "185" +
                "&cd=" + WWW.EscapeURL(screenName);

            Action<WWW> logScreen = delegate (WWW www)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(Joint("url", url, "www.text", www.text, "title", screenName));
                }
                else
                {
                    Debug.LogError(Joint("url", url, "www.text", www.text, "www.error", www.error, "title", screenName));
                }
            };

            // Reading GoogleAnalyticsThread.Instance creates its host object on first use, so this
            // works even when no scene placed one.
            GoogleAnalyticsThread.Instance.StartCoroutine(Thread(url, logScreen));
        }

        /// <summary>
        /// イベント送信
        /// </summary>
        /// <param name="eventName">イベント名</param>
        /// <param name="description">イベントの説明</param>
        public static void LogEvent(string eventName, string description)
        {
            // Same base parameters as LogScreen but with hit type event; eventName becomes the
            // category and description the action, both escaped.
            var url = "https://www.google-analytics.com/collect" +
                "?v=" + "1" +
                "&ul=" + WWW.EscapeURL(Application.systemLanguage.ToString()) +

                "&t=" + "event" +
                "&sr=" + Screen.width + "x" + Screen.height +
                "&an=" + WWW.EscapeURL(Application.productName) +
                "&a=" + "448166238" +
                "&tid=" + Instance._trackingId.Id +
                "&aid=" + Application.identifier +
                "&cid=" + WWW.EscapeURL(DeviceUniqueIdentifier) +

                "&_u=" + ".sB" +
                "&av=" + Application.version +
                "&_v=" + "ma1b3" +
                "&qt=" + "2500" +//same qt&z for all the hits of the same session
                "&z=" + "185" +
                "&ec=" + WWW.EscapeURL(eventName) +
                "&ea=" + WWW.EscapeURL(description);

            Action<WWW> logEvent = delegate (WWW www)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(Joint("url", url, "www.text", www.text, "eventName", eventName, "description", description));
                }
                else
                {
                    Debug.LogError(Joint("url", url, "www.text", www.text, "www.error", www.error, "eventName", eventName, "description", description));
                }
            };

            GoogleAnalyticsThread.Instance.StartCoroutine(Thread(url, logEvent));
        }

        /// <summary>
        /// 購入記録
        /// </summary>
        public static void LogPurchase(int productIndex, string productId, string itemName, string sku, string price, string itemNum, string transactionId, string cu = null)
        {
            // Product fields are prefixed with the index; for example productIndex 1 yields
            // &pr1id=, &pr1nm=, &pr1pr= and &pr1qt=.
            var prefix = "&pr" + productIndex;
            // cu is added only when it is non-empty, and the same price string fills both the
            // product price and the transaction revenue. productId appears only in the log lines,
            // not in the request.
            var url = "https://www.google-analytics.com/collect" +
                "?v=" + "1" +
                "&ul=" + WWW.EscapeURL(Application.systemLanguage.ToString()) +

                "&t=" + "transaction" +
                "&sr=" + Screen.width + "x" + Screen.height +
                "&an=" + WWW.EscapeURL(Application.productName) +
                "&a=" + "448166238" +
                "&tid=" + Instance._trackingId.Id +
                "&aid=" + Application.identifier +
                "&cid=" + WWW.EscapeURL(DeviceUniqueIdentifier) +

                "&_u=" + ".sB" +
                "&av=" + Application.version +
                "&_v=" + "ma1b3" +
                "&pa=" + "purchase" +//決済

                (string.IsNullOrEmpty(cu) ? string.Empty : "&cu=" + cu) +//通貨コード

                prefix + "id=" + WWW.EscapeURL(sku) +//選択した商品のID(SKU or SKU.OS)
                prefix + "nm=" + WWW.EscapeURL(itemName) +//選択した商品の名前
                prefix + "pr=" + WWW.EscapeURL(price) +//商品の単価
                prefix + "qt=" + WWW.EscapeURL(itemNum) +//商品の個数

                "&ta=" + "Google%20Store" +
                "&ti=" + WWW.EscapeURL(transactionId) +//TransactionID
                "&tr=" + WWW.EscapeURL(price) +//商品の単価
                "&qt=" + "2500" +//same qt&z for all the hits of the same session
                "&z=" + "185";

            // Logging every argument lets a purchase hit be matched to its log entry; a null cu
            // shows as an empty value because values are appended as objects.
            Action<WWW> logPurchase = delegate (WWW www)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(Joint("url", url, "www.text", www.text, "productIndex", productIndex, "productId", productId, "itemName", itemName, "sku", sku, "price", price, "itemNum", itemNum, "transactionId", transactionId, "cu", cu));
                }
                else
                {
                    Debug.LogError(Joint("url", url, "www.text", www.text, "www.error", www.error, "productIndex", productIndex, "productId", productId, "itemName", itemName, "sku", sku, "price", price, "itemNum", itemNum, "transactionId", transactionId, "cu", cu));
                }
            };

            GoogleAnalyticsThread.Instance.StartCoroutine(Thread(url, logPurchase));
        }

        /// <summary>
        /// 非同期処理
        /// </summary>
        /// <param name="url">送信先</param>
        /// <param name="result">終了後に実行</param>
        private static IEnumerator Thread(string url, System.Action<WWW> result)
        {
            using (var www = new WWW(url))
            {
                while (www.isDone == false)
                {
                    // Yielding null resumes once per frame until the request finishes; there is no
                    // timeout, so a request that never completes keeps the coroutine running.
                    yield return null;
                }
                if (result != null)
                {
                    result(www);
                }
            }
        }

        /// <summary>
        /// ログ用の文字列を作る
        /// </summary>
        private static string Joint(params object[] keyPair)
        {
            var sb = new StringBuilder();
            Func<object, string> f = (s) => s == null ? "null" : s.ToString();
            // Walks the arguments as key/value pairs, starting at the first value. With an odd
            // count the last key is dropped; for example Joint("a", 1, "b") returns "a:1" followed
            // by a newline.
            for (int i = 1, max = keyPair.Length; i < max; i += 2)
            {
                // Keys pass through f, so a null key prints as null, while values use
                // StringBuilder.Append(object), which appends nothing for null.
                sb.Append(f(keyPair[i - 1])).Append(':').Append(keyPair[i]).Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>
        /// 環境
        /// </summary>
        [Serializable]
        public class Environment
        {
            /// <summary>
            /// Unity Editor 環境
            /// </summary>
            public string editor;

            /// <summary>
            /// Android 実機環境
            /// </summary>
            public string android;

            /// <summary>
            /// iOS 実機環境
            /// </summary>
            public string ios;

            /// <summary>
            /// トラッキングID
            /// </summary>
            public string Id
            {
                get
                {
                    // Id returns the android entry on every platform; the editor and ios entries
                    // are serialized but not read by this getter.
                    return android;
                }
            }
        }
    }
}
