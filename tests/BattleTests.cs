using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// フリーバトル: 選択画面から試合の結果まで、プレイヤーのラケットの返球、ラリーの決まり
/// </summary>
public class BattleTests
{
    /// <summary>
    /// タイトルからフリーバトル画面へ行き、最初のCPUレベルと gameTime 番目の試合の長さを選んで試合を始める
    /// </summary>
    private static GameController StartFreeBattle(int gameTime)
    {
        GameFixture.Start();
        GameFixture.Click<SceneChangeButton>("Change");
        GameFixture.RunUntilScene(SceneName.FreeBattle);
        GameFixture.Click<FreeEnemySelectNode>("CpuSelect");
        Object.FindObjectsOfType<FreeGameTimeNode>()[gameTime].GameTimeSelect();
        GameFixture.Click<FreeBattleManager>("BattleStart");
        return EnterGame();
    }

    /// <summary>
    /// 試合の画面に入るまで進め、試合前のダイアモンドリング動画の誘いが出ていたら断る
    /// </summary>
    internal static GameController EnterGame()
    {
        GameFixture.RunUntilScene(SceneName.Game);
        GameController gameController = GameFixture.Find<GameController>();
        if (gameController.pause)
            gameController.RingVideoCancel();
        return gameController;
    }

    /// <summary>
    /// 1フレーム進める。CPUの打球が飛んでいる間は、それが下りてくる位置を押す
    /// (Racket の決まり: 画面の横幅がコートの幅 ±2.6、画面の下半分が自分のコートで下端がバックライン -6.86)
    /// </summary>
    internal static void StepPressingWhereTheCpuShotComes(GameController gameController)
    {
        bool cpuShot = !gameController.rallyEnd && gameController.serveHit && !gameController.nowHitIsPlayer1;
        Vector3 court = gameController.GetShuttlePassingPoint(false);
        Vector3 screen = new Vector3((court.x / 2.6f + 1f) / 2f * Screen.width, (1f + court.z / 6.86f) * Screen.height / 2f, 0f);
        Input.SetPointer(cpuShot ? screen : Input.mousePosition, cpuShot);
        Engine.Step();
    }

    [Fact]
    public void CpuWinsTheMatchWhenThePlayerNeverTouchesAndResultPays()
    {
        GameController gameController = StartFreeBattle(0);
        int coinBefore = SaveData.Coin;
        int sent = GameFixture.Server.Stored("GameHistory/InsertBattleFree").Count;
        for (int second = 0; second < 300 && GameFixture.Server.Stored("GameHistory/InsertBattleFree").Count == sent; second++)
            GameFixture.Run(1f);
        Dictionary<string, string> row = GameFixture.Server.Stored("GameHistory/InsertBattleFree").Skip(sent).Single();

        ScoreManager score = GameFixture.Find<ScoreManager>();
        Assert.True(gameController.battleEnd);
        Assert.Equal(1, score.GameEndNumber());
        Assert.Equal("1", row["result"]);
        // 取った点ごとに (8 + CPUレベル * 0.15) のコイン
        int coin = (8 + (int)(MstData.CpuIdFromMstNumber(0) * 0.15f)) * score.Player1AllPoint();
        Assert.Equal(coinBefore + coin, SaveData.Coin);
        Assert.Equal(coin.ToString(), row["get_coin"]);
        // 負けの結果の行にゲームごとの点が出る
        Text[] cpuScores = (Text[])GameFixture.Field(GameFixture.Find<ResultScore>(), "player2ScoreTexts");
        Assert.Equal(score.Player2GameScores[0].ToString(), cpuScores[0].text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EveryPointOfAMatchFollowsTheRallyRules()
    {
        GameController gameController = StartFreeBattle(2);
        ScoreManager score = GameFixture.Find<ScoreManager>();
        Shuttle shuttle = GameFixture.Find<Shuttle>();
        bool rallyOpen = false;
        int outOrNet = 0;
        bool returned = false;
        for (int frame = 0; frame < 60 * 900 && !gameController.battleEnd; frame++)
        {
            StepPressingWhereTheCpuShotComes(gameController);
            // CPUの打球が下りてくる位置を押すと、プレイヤーのラケットが打ち返す
            returned |= gameController.nowHitIsPlayer1 && gameController.GetRallyCount >= 2;
            if (!rallyOpen && !gameController.rallyEnd)
            {
                // サーブは自分の点が偶数なら自分の右(プレイヤーは +x、CPUは -x)から
                rallyOpen = true;
                int serverScore = gameController.serverIsPlayer1 ? score.GetPlayer1Score : score.GetPlayer2Score;
                Assert.Equal(serverScore % 2 == 0 == gameController.serverIsPlayer1, shuttle.transform.position.x > 0f);
            }
            else if (rallyOpen && gameController.rallyEnd)
            {
                // ネットならネットに掛けた側の相手、それ以外は落ちた側の相手の点で、アウトなら逆
                rallyOpen = false;
                Vector3 drop = shuttle.transform.position;
                bool net = shuttle.NetCheck;
                bool outCheck = gameController.OutCheck(drop);
                bool pointIsPlayer1 = net ? !gameController.nowHitIsPlayer1 : drop.z > 0f != outCheck;
                if (net || outCheck)
                    outOrNet++;
                int player1Before = score.Player1AllPoint();
                int player2Before = score.Player2AllPoint();
                GameFixture.Run(1.2f);
                Assert.Equal(player1Before + (pointIsPlayer1 ? 1 : 0), score.Player1AllPoint());
                Assert.Equal(player2Before + (pointIsPlayer1 ? 0 : 1), score.Player2AllPoint());
            }
        }
        Assert.True(gameController.battleEnd);
        Assert.True(outOrNet > 0);
        Assert.True(returned);
        Assert.Empty(Engine.Exceptions);
    }
}
