/*
 * Sends the configured title as a screen view each time the object is enabled, unless onEnable is
 * cleared. Because OnEnable runs on every activation, toggling the object sends one hit per
 * toggle.
 */
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    ///　GameObject内でスクリーン送信
    /// </summary>
    public class GoogleAnalyticsScreen : MonoBehaviour
    {
        /// <summary>
        /// 送るデータのタイトル
        /// </summary>
        [SerializeField]
        private string title = "Title";
        /// <summary>
        /// アクティベートを有効にするかどうか
        /// </summary>
        [SerializeField]
        private bool onEnable = true;

        /// <summary>
        /// アクティブになったら送信データを送る
        /// </summary>
        private void OnEnable()
        {
            if (onEnable)
            {
                GoogleAnalytics.LogScreen(title);
            }
        }
    }
}
