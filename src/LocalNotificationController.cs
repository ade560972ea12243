/*
 * Schedules Android local notifications when the app goes to the background or quits, and cancels
 * them when it comes back or starts. SetNotification builds two entries, picks the Japanese or
 * English text by the current language, and skips any entry that is disabled or has a delay of
 * zero or less. Each remaining entry goes to ReserveNotification, which registers the channel on
 * first use and fires the notification after the delay. Update counts down
 * LoginBonusManager.LoginRestTimer in real time, so the first reminder fires when the login bonus
 * is due.
 */
using System;
using Unity.Notifications.Android;
using UnityEngine;

public class LocalNotificationController : MonoBehaviour
{
    private bool check;

    public static string AppTitleJP = "バドミントン3D";
    public static string AppTitleEN = " Badminton3D";

    public static string Title1JP = "報酬回復";
    public static string Title1EN = "Reward recovery";
    public static string Message1JP = "ログインボーナスを受け取ろう！";
    public static string Message1EN = "Get a login bonus!";

    public static string Title2JP = "バドミントンをしませんか？";
    public static string Title2EN = "Do you play badminton?";
    public static string Message2JP = "手強いCPUがあなたの挑戦を待っています！";
    public static string Message2EN = "The tough CPUs are waiting for your challenge!";

    public bool Use1
    {
        get
        {
            return true;
        }
    }

    public int Time1
    {
        get
        {
            if (check)
            {
                return 10;
            }

            // Truncated to whole seconds. Once the timer reaches zero or below, SetNotification
            // skips this reminder.
            return (int)LoginBonusManager.LoginRestTimer;
        }
    }

    public bool Use2
    {
        get
        {
            return true;
        }
    }

    public int Time2
    {
        get
        {
            if (check)
            {
                return 20;
            }

            // 172800 seconds, that is 48 hours after the app leaves the foreground.
            return 172800;
        }
    }


    public class NotificationMaster
    {
        public bool isUse;
        public int timeSeconds;

        public string titleJP = string.Empty;
        public string titleEN = string.Empty;

        public string messageJP = string.Empty;
        public string messageEN = string.Empty;

        public NotificationMaster(bool isUse, int timeSeconds,
            string titleJP, string titleEN, string messageJP, string messageEN)
        {
            this.isUse = isUse;
            this.timeSeconds = timeSeconds;
            this.titleJP = titleJP;
            this.titleEN = titleEN;
            this.messageJP = messageJP;
            this.messageEN = messageEN;
        }
    }

    private void SetNotification()
    {
        // A ConfigNotificatioin value of 0 means the player turned notifications off, so nothing
        // is scheduled.
        if (SaveData.ConfigNotificatioin == 0)
        {
            return;
        }

        NotificationMaster[] masters =
        {
            new NotificationMaster(Use1, Time1, Title1JP, Title1EN, Message1JP, Message1EN),
            new NotificationMaster(Use2, Time2, Title2JP, Title2EN, Message2JP, Message2EN),
        };

        int badge = 0;

        for (int i = 0; i < masters.Length; i++)
        {
            var m = masters[i];
            if (!m.isUse)
            {
                continue;
            }

            if (m.timeSeconds <= 0)
            {
                continue;
            }

            string message = string.Empty;
            string title = string.Empty;
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                title = m.titleJP;
                message = m.messageJP;
            }
            else
            {
                title = m.titleEN;
                message = m.messageEN;
            }

            // The badge count rises only for entries actually scheduled, so it is 1 or 2.
            badge++;
            ReserveNotification(title, message, m.timeSeconds, badge);
        }
    }


    private bool _isInitialized;
    private string ChannelId = "channelId";

    void InitializeIfNeed()
    {
        if (_isInitialized)
        {
            return;
        }

        // Set before registering so the channel is registered at most once per run.
        _isInitialized = true;
        AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel()
        {
            Id = ChannelId,
            Name = "Badminton3D Channel 1",
            Importance = Importance.High,
            Description = "Badminton3D Channel Number 1",
        });

    }

    void ReserveNotification(string title, string body, int afterSec, int badgeCount)
    {
        InitializeIfNeed();

        AndroidNotificationCenter.SendNotification(new AndroidNotification()
        {
            Title = title,
            Text = body,
            SmallIcon = "icon_0",
            LargeIcon = "icon_1",
            FireTime = DateTime.Now.AddSeconds(afterSec),
        }, ChannelId);
    }

    void NotificationAllCancel()
    {
        AndroidNotificationCenter.CancelAllNotifications();
    }

    private void Start()
    {
        if (!GameController.IsDebug)
        {
            // Check is never set true, so the real timers apply.
            check = false;
        }

        // Clears anything left over from a previous session, since the player is now in the app.
        NotificationAllCancel();
    }

    private void Update()
    {
        LoginBonusManager.LoginRestTimer -= Time.unscaledDeltaTime;
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SetNotification();
        }
        else
        {
            // Resuming cancels the reminders scheduled at pause, so they don't fire while the game
            // is open.
            NotificationAllCancel();
        }
    }

    private void OnApplicationFocus(bool focus)
    {
    }

    private void OnApplicationQuit()
    {
        // Quit also schedules, since a pause may not come first; what a pause already scheduled is
        // cancelled first so nothing is scheduled twice.
        NotificationAllCancel();
        SetNotification();
    }
}
