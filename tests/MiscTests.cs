/*
 * Drives the game through GameFixture and checks four features outside match play: the record
 * screen's counters and their reset, notification scheduling on pause with its setting switch, the
 * support mail URL built from the contact form, and the screen size that QualityChange picks for
 * each scene and quality. Each test restarts with GameFixture.Start, sets SaveData or fake
 * platform state (AndroidNotificationCenter.Scheduled, Application.OpenedUrls, Screen), then reads
 * UI fields by name through GameFixture.Field.
 */
using System;
using System.Linq;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiscTests
{
    /// <summary>
    /// 記録の画面の欄に出ている文字
    /// </summary>
    private static string Shown(RecordManager record, string field)
    {
        return ((Text)GameFixture.Field(record, field)).text;
    }

    [Fact]
    public void RecordScreenShowsTheCountersAndResetsThem()
    {
        GameFixture.Start();
        // The expected strings below follow from these counters: 1 win of 3 battles is 33.33%, a
        // rally total of 10 over 3 checks is 3.33..., and 2 smashes of 8 hits is 25%.
        SaveData.PlayDataBattleCount = 3;
        SaveData.PlayDataWinCount = 1;
        SaveData.PlayDataRallyAverageCount = 10;
        SaveData.PlayDataRallyCheckCount = 3;
        SaveData.PlayDataHitCount = 8;
        SaveData.PlaydataSmashCount = 2;
        GameFixture.Click<RecordManager>("TitleMove");
        GameFixture.Run(2f);
        RecordManager record = GameFixture.Find<RecordManager>();

        Assert.Equal("3", Shown(record, "battleCountText"));
        Assert.Equal("1", Shown(record, "winCountText"));
        Assert.Equal("33.33%", Shown(record, "winPercentText"));
        Assert.StartsWith("3.33", Shown(record, "rallyAverageText"));
        Assert.Equal("25%", Shown(record, "smashPercentText"));
        // The fresh save counts one racket as owned, shown against the length of
        // MstData.RacketMsts.
        Assert.Equal("1/" + MstData.RacketMsts.Length, Shown(record, "racketCountText"));

        // The reset clears both SaveData and the shown text, and with no battles the win
        // percentage reads 0%.
        record.PlayDataReset();
        Assert.Equal(0, SaveData.PlayDataBattleCount);
        Assert.Equal("0", Shown(record, "battleCountText"));
        Assert.Equal("0%", Shown(record, "winPercentText"));
    }

    [Fact]
    public void NotificationsAreScheduledOnPauseOnlyWhenSwitchedOn()
    {
        GameFixture.Start();
        // Scheduled is cleared first, so only notifications queued by the pause below are counted.
        AndroidNotificationCenter.Scheduled.Clear();

        Engine.Pause(true);
        Assert.NotEmpty(AndroidNotificationCenter.Scheduled);
        Engine.Pause(false);
        Assert.Empty(AndroidNotificationCenter.Scheduled);

        // 設定で通知を切ると、裏に回っても予約しない
        GameFixture.Click<SettingManager>("NotificationChange");
        Engine.Pause(true);
        Assert.Empty(AndroidNotificationCenter.Scheduled);
    }

    [Fact]
    public void SupportMailIsBuiltFromTheForm()
    {
        GameFixture.Start();
        ContactManager contact = GameFixture.Find<ContactManager>();
        InputField gmail = contact.GetComponentInChildren<InputField>();

        // 入力がなければ開かない
        contact.OpenMailer();
        Assert.Empty(Application.OpenedUrls);

        gmail.text = "player.one@example.com";
        contact.OpenMailer();
        string url = Application.OpenedUrls.Single();
        Assert.StartsWith("mailto:support@mail.example?subject=", url);
        string subject = Uri.UnescapeDataString(url.Substring(0, url.IndexOf("&body=")).Split("subject=")[1]);
        string body = Uri.UnescapeDataString(url.Substring(url.IndexOf("&body=") + "&body=".Length));
        Assert.StartsWith(Application.productName + " 【", subject);
        Assert.Contains("Gmail    : player.one@gmail.com", body);
        Assert.Contains("UserID   : " + SaveData.GenerateId, body);
    }

    [Fact]
    public void QualityChangeLowersTheResolutionOnlyInTheGameSceneBelowHigh()
    {
        GameFixture.Start();
        // 端末の大きさはタイトルで覚える
        QualityManager.QualityChange();
        int width = Screen.width;
        int height = Screen.height;
        QualityManager.NowQuality = Quality.Normal;
        GameFixture.Click<SceneChangeButton>("Change");
        GameFixture.RunUntilScene(SceneName.FreeBattle);
        GameFixture.Click<FreeBattleManager>("BattleStart");
        BattleTests.EnterGame();

        // 試合では縦横比を保って縦 1024 まで下げ、High なら元の大きさ
        QualityManager.QualityChange();
        // Height is set to 1024 and width keeps the ratio with integer division, e.g. 1920x1080
        // gives 1920*1024/1080 = 1820.
        Assert.Equal((width * 1024 / height, 1024), (Screen.width, Screen.height));
        QualityManager.NowQuality = Quality.High;
        QualityManager.QualityChange();
        Assert.Equal((width, height), (Screen.width, Screen.height));

        // ほかの画面では Low でも元の大きさに戻す
        QualityManager.NowQuality = Quality.Low;
        QualityManager.QualityChange();
        // The scene changes while Low is set, so the new scene starts at height 1024 until
        // QualityChange runs there and restores the remembered size.
        SceneChange.FadeInOut(SceneName.RacketSelect);
        GameFixture.RunUntilScene(SceneName.RacketSelect);
        Assert.Equal(1024, Screen.height);
        QualityManager.QualityChange();
        Assert.Equal((width, height), (Screen.width, Screen.height));
    }
}
