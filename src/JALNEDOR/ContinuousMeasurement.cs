/*
 * Logs a Firebase Analytics event when the user comes back within a set window after the previous
 * check, then runs an optional action. The time of each check is kept in PlayerPrefs under a key
 * built from the event name, so instances with the same event name share one stored time.
 */
using System;
using System.Globalization;
using Firebase.Analytics;
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// 継続計測: 前回の計測から minHours 時間以上 maxHours 時間未満で戻ってきたら、eventName のイベントを送る
    /// </summary>
    public class ContinuousMeasurement
    {
        private int minHours;
        private int maxHours;
        private string eventName;
        private Action measuredAction;

        public ContinuousMeasurement(int minHours, int maxHours, string eventName, Action measuredAction)
        {
            this.minHours = minHours;
            this.maxHours = maxHours;
            this.eventName = eventName;
            this.measuredAction = measuredAction;
        }

        /// <summary>
        /// 前回からの時間を計り、今回の時刻を保存する
        /// </summary>
        public void Measure()
        {
            string key = "JALNEDOR.ContinuousMeasurement." + eventName;
            DateTime now = DateTime.Now;
            string last = PlayerPrefs.GetString(key, string.Empty);
            if (!string.IsNullOrEmpty(last))
            {
                // The window includes its start but not its end. With min 24 and max 48, a check
                // 30 hours after the last one logs the event, and a check exactly 48 hours after
                // does not.
                double hours = (now - DateTime.Parse(last, CultureInfo.InvariantCulture)).TotalHours;
                if (hours >= minHours && hours < maxHours)
                {
                    FirebaseAnalytics.LogEvent(eventName);
                    if (measuredAction != null)
                    {
                        measuredAction();
                    }
                }
            }
            // The time is saved on every call, including the first call and calls outside the
            // window, so the next check measures from this one. The invariant format matches the
            // parse above.
            PlayerPrefs.SetString(key, now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
        }
    }
}
