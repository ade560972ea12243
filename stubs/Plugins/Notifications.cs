// Unity Mobile Notifications の代役 (stand-in for Unity.Notifications.Android): 予約中の通知を
// 持って表示するだけ (テストは Scheduled を読む)。
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        High,
    }

    public class AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Importance Importance { get; set; }
        public string Description { get; set; }
    }

    public class AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string SmallIcon { get; set; }
        public string LargeIcon { get; set; }
        public DateTime FireTime { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        public static readonly List<AndroidNotification> Scheduled = new List<AndroidNotification>();

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            Debug.Log("Notification: channel " + channel.Id);
        }

        /// <summary>
        /// channelId is ignored and nothing is ever shown. The real center posts the notification
        /// to that channel at FireTime and returns its id.
        /// </summary>
        public static void SendNotification(AndroidNotification notification, string channelId)
        {
            Scheduled.Add(notification);
            Debug.Log("Notification: scheduled " + notification.FireTime + " " + notification.Title + " / " + notification.Text);
        }

        /// <summary>
        /// 予約済みの通知をすべて取り消す
        /// </summary>
        public static void CancelAllNotifications()
        {
            Scheduled.Clear();
            Debug.Log("Notification: all cancelled");
        }
    }
}
