/*
 * Supplies the MonoBehaviour host that GoogleAnalytics needs to run its request coroutines. The
 * host is created on first access on a new GameObject that is kept across scene loads, so a
 * request in flight is not stopped when a scene unloads.
 */
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// Google Analytics送信用のコルーチンを実行するGameObject
    /// </summary>
    public class GoogleAnalyticsThread : MonoBehaviour
    {
        /// <summary>
        /// インスタンスの実態
        /// </summary>
        private static GoogleAnalyticsThread _instance = null;

        /// <summary>
        /// インスタンス
        /// </summary>
        public static GoogleAnalyticsThread Instance
        {
            get
            {
                // If the host object has been destroyed, Unity reports _instance as null, so a
                // fresh host is created on the next access.
                if (_instance == null)
                {
                    //新規作成
                    GameObject go = new GameObject("___GoogleAnalyticsThread");
                    DontDestroyOnLoad(go);

                    _instance = go.AddComponent<GoogleAnalyticsThread>();
                }
                return _instance;
            }
        }
    }
}
