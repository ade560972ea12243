/*
 * Each test starts the game with GameFixture, sets SaveData balances directly, enters the shop
 * scene through GoToShop, and drives the UI by clicking named handlers on found components. It
 * then checks SaveData and the requests stored by GameFixture.Server. Time-dependent features are
 * controlled by replacing Server.Clock before a restart with clearSave: false, so the login at
 * startup picks up the shifted time while the save is kept.
 */
using System;
using System.Linq;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// ショップ: ShopManager が動かすガチャ、コインショップ、デイリーセール、ダイヤショップとボーナスセール、インストール限定セール
/// </summary>
public class ShopTests
{
    [Fact]
    public void GachaPaysDiamondsAndRaisesTheDrawnRackets()
    {
        GameFixture.Start();
        GachaMst gacha = MstData.GachaMsts[0];
        int skills = SkillSum(gacha);
        // One diamond short of the price, so the first draw must be refused and nothing may
        // change.
        SaveData.Diamond = gacha.useDiamond - 1;
        GoToShop();

        // ダイヤが足りなければ引けない
        Draw(false);
        Assert.Equal(gacha.useDiamond - 1, SaveData.Diamond);
        Assert.Equal(skills, SkillSum(gacha));

        // 引いたラケットはスキルレベルが 1 上がる (持っていなければレベル 1 で手に入る)
        SaveData.Diamond = gacha.useDiamond * 11;
        // With useDiamond 100 the balance is 1100; a single draw leaves 1000, which is exactly the
        // price of the eleven-draw, so the balance must end at 0.
        Draw(false);
        Assert.Equal(gacha.useDiamond * 10, SaveData.Diamond);
        Assert.Equal(skills + 1, SkillSum(gacha));

        // 11 連は 10 回分のダイヤで 11 本
        Draw(true);
        Assert.Equal(0, SaveData.Diamond);
        // Twelve is one level from the single draw plus eleven from the eleven-draw; GachaAllCount
        // counts both, starting from the fresh save.
        Assert.Equal(skills + 12, SkillSum(gacha));
        Assert.Equal(12, SaveData.GachaAllCount);

        // 11 の枠に引いたラケットが出て、演出が終わると閉じるボタンが押せる
        GameFixture.Run(0.1f);
        ElevenGachaPlayAnimation result = GameFixture.Find<ElevenGachaPlayAnimation>();
        // Each comma-separated entry of the last InsertGacha request starts with a racket id
        // before '_'. The icons must show these rackets in the same order.
        string[] drawn = GameFixture.Server.Stored("GameHistory/InsertGacha").Last()["sub_string"].Split(',');
        Assert.Equal(drawn.Select(d => ModelInfomation.Instance.GetRacketSprite(int.Parse(d.Split('_')[0]))),
            ((Image[])GameFixture.Field(result, "resultRacketIcons")).Select(icon => icon.sprite));
        Assert.True(((Button)GameFixture.Field(result, "closeButton")).enabled);
    }

    [Fact]
    public void CoinShopTradesDiamondsForCoins()
    {
        GameFixture.Start();
        SaveData.Diamond = CoinShopManager.PriceArray[0];
        int coin = SaveData.Coin;
        GoToShop();
        GameFixture.Click<CoinShop>("BuyButton");
        GameFixture.Click<CoinShopManager>("ConfirmButton");
        Assert.Equal(0, SaveData.Diamond);
        Assert.Equal(coin + CoinShopManager.GetArray[0], SaveData.Coin);
    }

    [Fact]
    public void DailySaleItemIsBoughtThenSoldOut()
    {
        GameFixture.Start();
        SaveData.Diamond = 5000;
        // 日替わりの入れ替えまでの残りは、端末の時計ではなくサーバー時間から数える
        DateTime serverNow = DateTime.Now.AddHours(12);
        // Must be set before the restart, because the server time is only received at login.
        GameFixture.Server.Clock = () => serverNow;
        GameFixture.Start(clearSave: false);
        GoToShop();
        // At a server time of 15:00, nine hours remain, which is 32400 s. The range allows a few
        // seconds lost during startup.
        float untilMidnight = (float)(serverNow.Date.AddDays(1) - serverNow).TotalSeconds;
        Assert.InRange((float)GameFixture.Field(GameFixture.Find<DailySaleManager>(), "dailyResetTime"), untilMidnight - 5, untilMidnight + 1);
        int[] item = FirstDailyItem();
        // Field 5 is the sold-out flag, and 0 means the item can still be bought.
        Assert.Equal(0, item[5]);
        int diamond = SaveData.Diamond;
        int coin = SaveData.Coin;

        GameFixture.Click<DailySaleManager>("PurchaseCheck", 0);
        GameFixture.Click<DailySaleManager>("PurchaseDaily");
        // id:種類:個数:値段の種類:値段:売り切れ
        int[] bought = FirstDailyItem();
        Assert.Equal(1, bought[5]);
        // Price type 0 charges diamonds and 1 charges coins. The item's amount is added only to
        // the currency that matches its type.
        Assert.Equal(diamond + (item[1] == (int)DailyItemType.Diamond ? item[2] : 0) - (item[3] == 0 ? item[4] : 0), SaveData.Diamond);
        Assert.Equal(coin + (item[1] == (int)DailyItemType.Coin ? item[2] : 0) - (item[3] == 1 ? item[4] : 0), SaveData.Coin);

        // 同じ日にショップに戻っても売り切れのまま
        SceneChange.FadeInOut(SceneName.Title);
        GameFixture.RunUntilScene(SceneName.Title);
        GoToShop();
        // The whole entry is unchanged, so the lineup is not re-rolled within the same server day.
        Assert.Equal(bought, FirstDailyItem());
    }

    [Fact]
    public void UnpaidStoreGrantsNothing()
    {
        GameFixture.Start();
        int diamond = SaveData.Diamond;
        GoToShop();
        GameFixture.Click<PurchaseShop>("BuyButton");
        // Half a second gives the purchase callback time to run; without StandInStore.Pays, the
        // diamond count must stay as it was.
        GameFixture.Run(0.5f);
        Assert.Equal(diamond, SaveData.Diamond);
    }

    [Fact]
    public void PaidStoreGrantsDiamondsAndBonusSale()
    {
        GameFixture.Start();
        int diamond = SaveData.Diamond;
        GoToShop();
        // The flag is static, so the finally block resets it and later tests see an unpaid store
        // again.
        StandInStore.Pays = true;
        try
        {
            GameFixture.Click<PurchaseShop>("BuyButton");
            GameFixture.Run(0.5f);
            // Index [0][0] is the diamond amount of the first pack.
            Assert.Equal(diamond + PurchaseShopManager.GetArray[0][0], SaveData.Diamond);

            // ボーナスセール (リザルトコイン 2 倍): まとめ売りがある間は確認してから買う
            GameFixture.Click<SaleNode>("ItemBuy");
            GameFixture.Click<SaleManager>("BuyButton");
            GameFixture.Run(0.5f);
            Assert.Equal(1, SaveData.ResultCoinTwiceBuy);
        }
        finally
        {
            StandInStore.Pays = false;
        }
    }

    [Fact]
    public void InstallSaleCountsDownADayFromRegistrationThenHides()
    {
        // 登録から 1 日の 1 分前 (サーバー時間) に起動してショップを開くと、残り 1 分足らずを数える
        GameFixture.Start();
        DateTime registered = DateTime.Parse(SaveData.InstallLimitedSaleStartTime);
        // One minute before a full day has passed since the registration time stored in the save.
        GameFixture.Server.Clock = () => registered.AddDays(1).AddMinutes(-1);
        GameFixture.Start(clearSave: false);
        GoToShop();
        InstallSaleManager sale = GameFixture.Find<InstallSaleManager>();
        // The lower bound allows up to ten seconds to pass between login and the check.
        Assert.InRange(sale.timeCount, 50f, 60f);
        Assert.StartsWith("00:00:", ((Text)GameFixture.Field(sale, "timeCountText")).text);

        // 1 日が過ぎるとセールは隠れ、ショップを開き直しても出ない
        GameFixture.Run(sale.timeCount + 0.1f);
        Assert.False(sale.gameObject.activeSelf);
        SceneChange.FadeInOut(SceneName.Title);
        GameFixture.RunUntilScene(SceneName.Title);
        GoToShop();
        Assert.Null(GameFixture.Find<InstallSaleManager>());
    }

    /// <summary>
    /// The eleven flag goes to GachaStartCheck, and GachaStart then confirms the draw.
    /// </summary>
    private static void Draw(bool eleven)
    {
        GameFixture.Click<GachaNode>("GachaStartCheck", eleven);
        GameFixture.Click<GachaManager>("GachaStart");
    }

    private static int SkillSum(GachaMst gacha)
    {
        return gacha.racketIds.Sum(id => SaveData.GetRacketSkillLevel(id));
    }

    private static int[] FirstDailyItem()
    {
        // Only the first lineup entry is read, and only its first six colon-separated fields are
        // parsed as integers.
        return SaveData.DailySaleLineup.Split(',')[0].Split(':').Take(6).Select(int.Parse).ToArray();
    }

    private static void GoToShop()
    {
        SceneChange.FadeInOut(SceneName.Shop);
        GameFixture.RunUntilScene(SceneName.Shop);
    }
}
