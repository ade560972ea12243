/*
 * Covers the racket screens and free battle setup end to end: strengthening a racket with coins,
 * equipping a racket and finding it in the match, and choosing a level page, a CPU and a match
 * length before a won match awards medals. Tests move between scenes with SceneChange.FadeInOut or
 * button clicks, let GameFixture.Run advance time so scenes load, and inspect the resulting
 * Racket, GameController and dialog objects through named private fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RacketSelectTests
{
    [Fact]
    public void StrengthenPaysTheLevelUpCostAndIsRefusedWithoutEnoughCoins()
    {
        GameFixture.Start();
        SceneChange.FadeInOut(SceneName.RacketSelect);
        GameFixture.Run(2f);
        // The selected racket's level and the coin balance are captured so the charge can be
        // checked against GetRacketLevelUpCost of the old level.
        RacketMst racket = MstData.RacketMsts[SaveData.SelectRacketNumber];
        int level = SaveData.GetRacketLevel(racket.id);
        int coin = SaveData.Coin;

        GameFixture.Click<RacketSelectManager>("RacketStrengthen");
        GameFixture.Click<StrengthenDialog>("Strengthen");
        GameFixture.Run(2f);

        Assert.Equal(level + 1, SaveData.GetRacketLevel(racket.id));
        Assert.Equal(coin - MstData.GetRacketLevelUpCost(level), SaveData.Coin);

        // 1 コイン足りなければ上がらず、払わず、ショップへ買いに行ける
        int shortCoin = MstData.GetRacketLevelUpCost(level + 1) - 1;
        SaveData.Coin = shortCoin;
        GameFixture.Click<StrengthenDialog>("Strengthen");
        Assert.Equal(level + 1, SaveData.GetRacketLevel(racket.id));
        Assert.Equal(shortCoin, SaveData.Coin);

        GameFixture.Click<StrengthenDialog>("NotEnoughCoinMove");
        GameFixture.Run(2f);
        Assert.Equal(SceneName.Shop.ToString(), SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EquippedRacketIsTheOneTheMatchUses()
    {
        GameFixture.Start();
        // 4 番目のラケット (スタミナの高いもの) を持っている
        RacketMst steel = MstData.RacketMsts[3];
        // With level 3 stored, the match later expects stamina plus riseStamina twice, compared to
        // three decimal places.
        SaveData.SetRacketLevel(steel.id, 3);
        SceneChange.FadeInOut(SceneName.FreeBattle);
        GameFixture.Run(2f);
        GameFixture.Click<FreeBattleManager>("RacketSelectMove");
        GameFixture.Run(2f);

        // Index 3 selects the racket that was given a level, and RacketSet equips it before
        // returning to the free battle screen.
        GameFixture.Click<RacketSelectManager>("SelectRacketChange", 3);
        GameFixture.Click<RacketSelectManager>("RacketSet");
        GameFixture.Click<RacketSelectManager>("BackMove");
        GameFixture.Run(2f);
        Assert.Equal(SceneName.FreeBattle.ToString(), SceneManager.GetActiveScene().name);
        GameFixture.Click<FreeBattleManager>("BattleStart");
        GameFixture.Run(2f);

        // The player's racket is found as the only one whose isPlayer1 field is true; Single fails
        // if none or several match.
        Racket player = Object.FindObjectsOfType<Racket>().Single(r => (bool)GameFixture.Field(r, "isPlayer1"));
        Assert.Equal(steel.stamina + steel.riseStamina * 2, player.DefaultStamina, 3);
        // モデルにはそのラケットのテクスチャが貼られる
        Renderer mesh = ((Transform)GameFixture.Field(player, "racketModel")).GetComponentInChildren<Renderer>();
        Assert.Equal("RacketTexture" + steel.id, ((Dictionary<string, Texture>)GameFixture.Field(mesh.material, "textures"))["_MainTex"].name);
    }

    [Fact]
    public void SecondLevelPageShowsLevels26To30AndTheChosenLevelAndLengthMakeTheMatch()
    {
        GameFixture.Start();
        GameFixture.Click<SceneChangeButton>("Change");
        GameFixture.RunUntilScene(SceneName.FreeBattle);

        // 2 ページ目 (25 件ずつ) には残りの 5 レベルだけが並ぶ
        Object.FindObjectsOfType<FreeLevelGroupNode>()[1].GroupSelect();
        Assert.Equal("26~30", ((Text)GameFixture.Field(GameFixture.Find<FreeBattleManager>(), "levelText")).text);
        FreeEnemySelectNode[] nodes = Object.FindObjectsOfType<FreeEnemySelectNode>();
        // The nodes are compared in the order FindObjectsOfType returns them, so nodes[2] below is
        // the level 28 node.
        Assert.Equal(new[] { "26", "27", "28", "29", "30" }, nodes.Select(n => ((Text)GameFixture.Field(n, "levelText")).text));

        // レベル 28 と 3 番目の試合の長さ (保存の初期値は 2 番目) で試合を始める
        nodes[2].CpuSelect();
        Object.FindObjectsOfType<FreeGameTimeNode>()[2].GameTimeSelect();
        GameFixture.Click<FreeBattleManager>("BattleStart");
        GameController gameController = BattleTests.EnterGame();

        // player2's cpuId equals the chosen level, and pointCount must match the FreeBattleMsts
        // row at the chosen time index.
        Assert.Equal(28, ((Racket)GameFixture.Field(gameController, "player2")).cpuId);
        Assert.Equal(MstData.FreeBattleMsts[2].pointCount, gameController.pointCount);

        // CPU に点を与えずに勝つと金メダル: メダルのダイアログに 3 つ出る
        gameController.ForcedWin();
        // Eight seconds lets the match end and the medal dialog appear before the saved medal and
        // the active medal images are read.
        GameFixture.Run(8f);
        Assert.Equal(3, SaveData.GetFreeBattleMedal(28));
        Assert.Equal(3, ((Image[])GameFixture.Field(GameFixture.Find<MedalDialog>(), "medals")).Count(medal => medal.gameObject.activeSelf));
        Assert.Empty(Engine.Exceptions);
    }
}
