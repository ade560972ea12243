using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace JALNEDOR
{
    /// <summary>
    /// URL定義
    /// </summary>
    public class Url : ScriptableObject
    {
        [SerializeField]
        Environment _default;
        [Serializable]
        public class Environment
        {
            public Platform _android = null;
            public Platform _ios = null;
            public string Url
            {
                get {
                    var platform = _android;
#if UNITY_ANDROID && !UNITY_EDITOR
            platform = _android;
#elif UNITY_IPHONE && !UNITY_EDITOR
                    platform = _ios;
#endif
                    if (platform == null) {
                        Debug.LogError("AAA");
                        if (_android == null) {
                            Debug.LogError("BBB");
                        }
                    }
                    // beta or production
                    if (platform._testMode)
                        return platform._testing;
                    return platform._production;
                }
            }
            [Serializable]
            public class Platform
            {
                public bool _testMode = false;
                [TextArea]
                public string _production = string.Empty;
                [TextArea]
                public string _testing = string.Empty;
            }
        }

        /// <summary>
        /// [Web API]/FeedBack
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string FeedBack(string add) { return Instance._default.Url + "/FeedBack/" + add; }
        /// <summary>
        /// [Web API]/GameHistory
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string GameHistory(string add) { return Instance._default.Url + "/GameHistory/" + add; }
        /// <summary>
        /// [Web API]/UserData
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string UserData(string add) { return Instance._default.Url + "/UserData/" + add; }
        /// <summary>
        /// [Web API]/BadmintonUser
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string BadmintonUser(string add) { return Instance._default.Url + "/BadmintonUser/" + add; }
        /// <summary>
        /// [Web API]/InstallReferrer
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string InstallReferrer(string add) { return Instance._default.Url + "/InstallReferrer/" + add; }

        #region リソースからファイルを読み込む処理
        private static Url _instance = null;
        public static Url Instance
        {
            get {
                if (_instance == null) {
                    _instance = Resources.Load<Url>("Url");
                }
                return _instance;
            }
        }
        #endregion リソースからファイルを読み込む処理

        // 購入情報
        /// <summary>
        /// [Web API]/Account
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string Account(string add) { return Instance._default.Url + "/Account/" + add; }
        /// <summary>
        /// [Web API]/General
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string General(string add) { return Instance._default.Url + "/General/" + add; }
        /// <summary>
        /// [Web API]/Incentive
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string Incentive(string add) { return Instance._default.Url + "/Incentive/" + add; }
        /// <summary>
        /// [Web API]/User
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string User(string add) { return Instance._default.Url + "/User/" + add; }
        /// <summary>
        /// [Web API]/History
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string History(string add) { return Instance._default.Url + "/History/" + add; }
        /// <summary>
        /// [Web API]/Present
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string Present(string add) { return Instance._default.Url + "/Present/" + add; }
        /// <summary>
        /// [Web API]/Takeover
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string Takeover(string add) { return Instance._default.Url + "/Takeover/" + add; }
        /// <summary>
        /// [Web API]/Purchase
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        public static string Purchase(string add) { return Instance._default.Url + "/Purchase/" + add; }

        /// <summary>
        /// [Web API]/AndroidConsumable
        /// </summary>
        public static string AndroidConsumable { get { return Instance._default.Url + "/AndroidConsumable/"; } }
        /// <summary>
        /// [Web API]/AndroidSubscription
        /// </summary>
        public static string AndroidSubscription { get { return Instance._default.Url + "/AndroidSubscription/"; } }
        /// <summary>
        /// [Web API]/iOSConsumable
        /// </summary>
        public static string iOSConsumable { get { return Instance._default.Url + "/iOSConsumable/"; } }
        /// <summary>
        /// [Web API]/iOSSubscription
        /// </summary>
        public static string iOSSubscription { get { return Instance._default.Url + "/iOSSubscription/"; } }
    }
}
