/*
 * Exercises features that talk to the fake server behind GameFixture.Server: the daily login
 * bonus, gift claims and history, the update prompt from general settings, review feedback, the
 * server incentive, and gacha history rows. Tests steer the server through its Clock and its JSON
 * Data, relaunch with GameFixture.Start(clearSave: false) to keep SaveData between launches, and
 * read what the client posted through Server.Stored filtered by the current GenerateId. The
 * helpers at the end wrap those lookups and the private dialog fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// サーバーを通る機能: ログインボーナス、ギフトボックス、汎用設定 (アップデートの案内)、フィードバック、インセンティブ、プレイ履歴
/// </summary>
public class ServerFeatureTests
{
    [Fact]
    public void LoginBonusIsPaidOnceADayByTheServerClock()
    {
        GameFixture.Start();
        // TutorialEnd is set on the fresh save, so the relaunches below, which keep the save,
        // reach the title with the tutorial finished.
        SaveData.TutorialEnd = 1;
        DateTime day = new DateTime(2030, 5, 1, 9, 0, 0);
        // Clock is replaced by a lambda before each launch, so every launch sees the server time
        // chosen for that phase.
        GameFixture.Server.Clock = () => day;
        int before = SaveData.Diamond;

        // 1日目: 起動したタイトルで 1日目の分 (500) が入り、受け取りがサーバーに記録される
        GameFixture.Start(clearSave: false);
        GameFixture.Run(0.5f);
        Assert.Equal(before + 500, SaveData.Diamond);
        Assert.Equal(1, BonusClaims());

        // 同じ日の夜にもう一度起動しても入らない
        GameFixture.Server.Clock = () => day.AddHours(14);
        GameFixture.Start(clearSave: false);
        GameFixture.Run(0.5f);
        Assert.Equal(before + 500, SaveData.Diamond);
        Assert.Equal(1, BonusClaims());

        // サーバーの時計で次の日になると 2日目の分が入る
        GameFixture.Server.Clock = () => day.AddDays(1);
        GameFixture.Start(clearSave: false);
        GameFixture.Run(0.5f);
        // Day two adds another 500 for a total of before + 1000, ContinuousLoginSub reaches 2, and
        // two claims are stored for this user.
        Assert.Equal(before + 1000, SaveData.Diamond);
        Assert.Equal(2, BonusClaims());
        Assert.Equal(2, SaveData.ContinuousLoginSub);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GiftIsClaimedOnceThenListedInTheHistory()
    {
        GameFixture.Start();
        GameFixture.Run(0.5f);
        int coin = SaveData.Coin;
        // The present with itemId 2 is taken from the server data; its id finds the matching row
        // and its count is the coin amount expected after claiming.
        JToken coinGift = GameFixture.Server.Data["presents"].First(p => (int)p["itemId"] == 2);

        // ギフトボックスの行の受け取りボタン
        GiftIndex row = Rows().Single(r => r.id == (int)coinGift["id"]);
        row.OnClick();
        GameFixture.Run(0.1f);
        Assert.Equal(coin + (int)coinGift["count"], SaveData.Coin);

        // 受信履歴のタブに出て、受け取りボタンは無い
        GiftWinodw window = GameFixture.Find<GiftWinodw>();
        window.GetHistory();
        GameFixture.Run(0.1f);
        // The history tab holds exactly one row, the claimed present, shown with its description
        // and getFlag set.
        GiftIndex history = Rows().Single();
        Assert.Equal((string)coinGift["description"], history.textLabel.text);
        Assert.True(history.getFlag);

        // ギフトのタブに戻ると、もう並ばない
        window.GetList();
        GameFixture.Run(0.1f);
        Assert.DoesNotContain(Rows(), r => r.id == (int)coinGift["id"]);
        // The list still shows other presents, and the coin total is unchanged, so the claim was
        // not paid twice.
        Assert.NotEmpty(Rows());
        Assert.Equal(coin + (int)coinGift["count"], SaveData.Coin);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NewerVersionInTheRemoteSettingsOpensTheUpdatePrompt()
    {
        // 今のバージョンと同じなら出ない
        GameFixture.Start();
        GameFixture.Run(0.5f);
        Assert.False(UpdateDialog().activeSelf);

        JToken row = GameFixture.Server.Data["general"].First(g => (int)g["id"] == 1);
        string version = (string)row["string1"];
        // Setting string1 of general row 1 to a newer value makes the next launch show the prompt;
        // finally puts the old value back so the edited server data does not outlive this test.
        row["string1"] = "1.0.1";
        try
        {
            GameFixture.Start();
            GameFixture.Run(0.5f);
            Assert.True(UpdateDialog().activeSelf);
            // The expected message is string2 when the language is Japanese and string3 otherwise.
            string message = (string)row[Language.NowLanguage == Language.LANGUAGE.Japanese ? "string2" : "string3"];
            Assert.Equal(message, ((Text)GameFixture.Field(GameFixture.Find<MarketInduction>(), "titleSubText")).text);

            GameFixture.Click<MarketInduction>("YesButton");
            Assert.StartsWith("market://", Application.OpenedUrls.Last());
        }
        finally
        {
            row["string1"] = version;
        }
    }

    [Fact]
    public void ReviewFeedbackReachesTheServer()
    {
        // タイトルの評価の案内は汎用設定の回数目 (3回目) のタイトルで出る
        GameFixture.Start();
        SaveData.TutorialEnd = 1;
        // Each pass runs the title once; the first two passes relaunch with the save kept, so
        // TitleAppRateCount reaches 3 on the third visit.
        for (int visit = 1; visit <= 3; visit++)
        {
            GameFixture.Run(0.5f);
            Assert.Equal(visit, SaveData.TitleAppRateCount);
            if (visit < 3)
            {
                GameFixture.Start(clearSave: false);
            }
        }
        ReviewManager review = GameFixture.Find<ReviewManager>();
        Assert.True(((GameObject)GameFixture.Field(review, "dialog1")).activeSelf);

        // 「あんまり」から意見を書いて送る
        GameFixture.Click<ReviewManager>("Dialognegative1");
        ((InputField)GameFixture.Field(review, "inputField")).text = "もっと強いCPUがほしい";
        GameFixture.Click<ReviewManager>("DialogPositive2");
        GameFixture.Run(0.1f);

        // Last takes the newest FeedBack/Send post, whose generate_id and comment must match this
        // user and the typed text.
        Dictionary<string, string> sent = GameFixture.Server.Stored("FeedBack/Send").Last();
        Assert.Equal(SaveData.GenerateId, sent["generate_id"]);
        Assert.Equal("もっと強いCPUがほしい", sent["comment"]);
        Assert.True(((GameObject)GameFixture.Field(review, "dialog3")).activeSelf);
    }

    [Fact]
    public void IncentiveFromTheServerIsShownAndYesGrantsItsRewardOnce()
    {
        // チュートリアルを終えたタイトルで、サーバーのインセンティブが出る
        GameFixture.Start();
        SaveData.TutorialEnd = 1;
        GameFixture.Start(clearSave: false);
        GameFixture.Run(0.5f);
        JToken incentive = GameFixture.Server.Data["incentive"];
        IncentiveManager manager = GameFixture.Find<IncentiveManager>();
        Assert.True(IncentiveDialog(manager).activeSelf);
        Assert.Equal((string)incentive["message"], ((Text)GameFixture.Field(manager, "messageText")).text);

        // 「はい」で誘導先を開き、報酬 (ダイヤ) が入る
        int diamond = SaveData.Diamond;
        // Yes both opens the incentive url and adds incentiveVolume diamonds; the relaunch below
        // checks that neither the dialog nor the reward comes back.
        GameFixture.Click<IncentiveManager>("Yes");
        Assert.Equal((string)incentive["url"], Application.OpenedUrls.Last());
        Assert.Equal(diamond + (int)incentive["incentiveVolume"], SaveData.Diamond);

        // 次の起動ではもう出ず、報酬も入らない
        GameFixture.Start(clearSave: false);
        GameFixture.Run(0.5f);
        Assert.False(IncentiveDialog(GameFixture.Find<IncentiveManager>()).activeSelf);
        Assert.Equal(diamond + (int)incentive["incentiveVolume"], SaveData.Diamond);
    }

    [Fact]
    public void GachaDrawAndQuitPostTheirHistoryRows()
    {
        GameFixture.Start();
        GachaMst gacha = MstData.GachaMsts[0];
        string used = gacha.useDiamond.ToString();
        // Diamonds are set to the cost plus 7, so rest_num after one draw is exactly 7.
        SaveData.Diamond = gacha.useDiamond + 7;
        SceneChange.FadeInOut(SceneName.Shop);
        GameFixture.RunUntilScene(SceneName.Shop);
        GameFixture.Click<GachaNode>("GachaStartCheck", false);
        GameFixture.Click<GachaManager>("GachaStart");
        GameFixture.Run(0.1f);

        // ガチャ 1 回: ダイヤの消費と引いた結果が、使った数と残りの数で 1 行ずつ届く
        Dictionary<string, string> use = HistoryRow("InsertDiamondUse");
        Assert.Equal(new[] { "ガチャ", "1", used, "7" }, new[] { use["type_name"], use["type_id"], use["use_num"], use["rest_num"] });
        Dictionary<string, string> draw = HistoryRow("InsertGacha");
        Assert.Equal(new[] { gacha.id.ToString(), "1", used, "7" }, new[] { draw["gacha_id"], draw["gacha_count"], draw["use_num"], draw["rest_num"] });
        // The drawn racket varies, so only its membership in the gacha's racketIds is checked.
        Assert.Contains(int.Parse(draw["racket_id"]), gacha.racketIds);

        // アプリを終えると、その日のガチャの回数と使ったダイヤが届く
        GameFixture.Start(clearSave: false);
        Dictionary<string, string> daily = HistoryRow("DailyUserData");
        Assert.Equal(new[] { "1", used }, new[] { daily["gacha_count"], daily["use_diamond"] });
    }

    /// <summary>
    /// この起動のユーザーがログインボーナスを受け取った回数 (サーバーの記録)
    /// </summary>
    private static int BonusClaims()
    {
        // Stored rows are filtered by GenerateId so only claims by the user of this launch are
        // counted.
        return GameFixture.Server.Stored("UserData/LoginGetSend").Count(f => f["generate_id"] == SaveData.GenerateId);
    }

    /// <summary>
    /// ギフトボックスに見えている行 (複製元は隠れている)
    /// </summary>
    private static GiftIndex[] Rows()
    {
        return Object.FindObjectsOfType<GiftIndex>();
    }

    /// <summary>
    /// この起動のユーザーの履歴の行 (GameHistory/endpoint でサーバーが受け取った、ただ 1 行)
    /// </summary>
    private static Dictionary<string, string> HistoryRow(string endpoint)
    {
        // Single throws unless this user posted to the endpoint exactly once, so each call also
        // checks the post was not missing or repeated.
        return GameFixture.Server.Stored("GameHistory/" + endpoint).Single(f => f["generate_id"] == SaveData.GenerateId);
    }

    /// <summary>
    /// Reads the private incentiveDialog object so tests can check whether it is active.
    /// </summary>
    private static GameObject IncentiveDialog(IncentiveManager manager)
    {
        return (GameObject)GameFixture.Field(manager, "incentiveDialog");
    }

    private static GameObject UpdateDialog()
    {
        return (GameObject)GameFixture.Field(GameFixture.Find<MarketInduction>(), "dialogObject");
    }
}
