/*
 * Checks startup and settings. It covers registration on the first start, login with the saved id,
 * taking the server time, the failed-login path, and settings toggles reaching sound and
 * localization. Server request counts are read before starting, so totals left by earlier tests do
 * not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerGetsAnIdAndTheSavedIdLogsInOnTheNextStart()
    {
        // Counted before starting, because the server may already hold registrations from other
        // tests.
        int registered = GameFixture.Server.Stored("User/Register").Count;
        GameFixture.Start();
        string id = SaveData.GenerateId;
        Assert.False(string.IsNullOrEmpty(id));
        Assert.Equal(registered + 1, GameFixture.Server.Stored("User/Register").Count);

        // 再起動: 保存したidでログインし、サーバー時間を受け取る
        DateTime serverTime = new DateTime(2030, 1, 2, 3, 4, 5);
        GameFixture.Server.Clock = () => serverTime;
        GameFixture.Start(clearSave: false);

        Assert.Equal(id, SaveData.GenerateId);
        // An unchanged count shows that the second start logged in instead of registering again.
        Assert.Equal(registered + 1, GameFixture.Server.Stored("User/Register").Count);
        Assert.Equal(id, GameFixture.Server.Stored("User/Login").Last()["generate_id"]);
        bool success;
        DateTime now = MainManager.Instance.GetNowDateTime(out success);
        Assert.True(success);
        // Five seconds of tolerance covers the time that passes after login.
        Assert.InRange(now, serverTime, serverTime.AddSeconds(5));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UnknownIdFailsToLogInAndTheStartStillReachesTitle()
    {
        GameFixture.Start();
        SaveData.GenerateId = "unknown";
        // Saved so the restart reads the changed id instead of the original one.
        PlayerPrefs.Save();
        GameFixture.Start(clearSave: false);

        // サーバーは 404: failure の道を通り、サーバー時間は受け取らない
        Assert.Equal("unknown", SaveData.GenerateId);
        bool success;
        MainManager.Instance.GetNowDateTime(out success);
        Assert.False(success);
        // The failed login must not leave any recorded exception.
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SettingSwitchesReachSoundAndLanguage()
    {
        GameFixture.Start();
        GameFixture.Run(1f);
        // Holds the live list, so later assertions see sounds played after this line.
        List<string> played = AudioSource.Played;
        Assert.Equal("BGM_Title", played.Last());

        // SE を切ると鳴らず、戻すと鳴る
        GameFixture.Click<SettingManager>("SEChange");
        SoundManager.PlaySe(SoundName.Se.SE_MedalGet);
        Assert.DoesNotContain("SE_MedalGet", played);
        GameFixture.Click<SettingManager>("SEChange");
        SoundManager.PlaySe(SoundName.Se.SE_MedalGet);
        Assert.Equal("SE_MedalGet", played.Last());

        // BGM を切ると止まり、戻すとまた鳴る
        GameFixture.Click<SettingManager>("BGMChange");
        Assert.True(SoundManager.Mute.Bgm);
        GameFixture.Click<SettingManager>("BGMChange");
        Assert.False(SoundManager.Mute.Bgm);
        // Turning BGM back on starts the title music again.
        Assert.Equal("BGM_Title", played.Last());

        // 言語を切り替えると Localization の文が変わる
        string before = Localization.GetText("40");
        GameFixture.Click<SettingManager>("LanguageChange");
        Assert.NotEqual(before, Localization.GetText("40"));
        // The saved language key follows the current language.
        Assert.Equal((int)Language.NowLanguage, SaveData.LanguageKey);
        GameFixture.Click<SettingManager>("LanguageChange");
        // Switching a second time restores the original text.
        Assert.Equal(before, Localization.GetText("40"));
    }
}
