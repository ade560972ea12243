/*
 * Reports a configured event name and description to GoogleAnalytics.LogEvent. It does so each
 * time the object becomes active, if _onEnable is ticked, and again on every OnClick call, such as
 * one wired to a UI button in the inspector.
 */
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// Google Analyticsへのイベント送信
    /// </summary>
    public class GoogleAnalyticsEvent : MonoBehaviour
    {
        [SerializeField]
        private bool _onEnable;
        [SerializeField]
        private string _eventName = "Click";
        [SerializeField]
        private string _description = string.Empty;

        /// <summary>
        /// アクティブ時にイベントデータを送る
        /// </summary>
        private void OnEnable()
        {
            if (_onEnable)
            {
                GoogleAnalytics.LogEvent(_eventName, _description);
            }
        }

        /// <summary>
        /// クリック時にイベントデータを送る
        /// </summary>
        public void OnClick()
        {
            GoogleAnalytics.LogEvent(_eventName, _description);
        }
    }
}
