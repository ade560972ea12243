using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// 対戦ボード、チュートリアル、ボーナスモード
/// </summary>
public class BoardTests
{
    /// <summary>
    /// タイトルから対戦ボードの画面へ行き、ボードが並ぶまで進める
    /// </summary>
    private static void OpenBoardScreen()
    {
        Object.FindObjectsOfType<SceneChangeButton>()[1].Change();
        GameFixture.RunUntilScene(SceneName.BattleBoard);
        GameFixture.Run(0.4f);
    }

    [Fact]
    public void BoardBattleAppliesItsMissionAndAWinPaysExperienceAndALevel()
    {
        GameFixture.Start();
        // 並んでいるボードは2番 (ミッション: CPUが2点リードから始まる) だけ
        SaveData.BoardPlayList = "2";
        SaveData.BoardUpdateTime = DateTime.Now.ToString();
        SaveData.BattleBoardPlayerExp = 80;
        OpenBoardScreen();
        GameFixture.Click<BattleBoardSelectManager>("BattleStart");
        GameController gameController = BattleTests.EnterGame();
        int coinBefore = SaveData.Coin;

        BoardMst board = MstData.GetBoardMstFromId(2);
        Assert.Equal(2, BoardManager.BoardId);
        Assert.Equal(MstData.GetBoardMissionMstFromId(board.boardMissionId).clearCount, GameFixture.Find<ScoreManager>().GetPlayer2Score);

        gameController.ForcedWin();
        GameFixture.Run(8f);
        Assert.Equal(80 + board.rewardExp, SaveData.BattleBoardPlayerExp);
        Assert.Equal(2, SaveData.BattleBoardPlayerLevel);
        Assert.Equal(coinBefore + board.rewardVolume, SaveData.Coin);
        Assert.Equal("0", GameFixture.Server.Stored("GameHistory/InsertBattleBoard").Last()["result"]);
        Assert.Empty(Engine.Exceptions);
        // アプリを閉じると、今日の対戦ボードの回数が日次データで届く
        GameFixture.Start(clearSave: false);
        Assert.Equal("1", GameFixture.Server.Stored("GameHistory/DailyUserData").Last()["board_battle"]);
    }

    [Fact]
    public void BoardRefreshIsPaidWithDiamondsAndRefusedWithoutEnough()
    {
        GameFixture.Start();
        OpenBoardScreen();
        string boards = SaveData.BoardPlayList;

        SaveData.Diamond = 0;
        GameFixture.Click<BattleBoardSelectManager>("ForceUpdateDialogOn");
        GameFixture.Click<BattleBoardSelectManager>("BoardUpdateUseDia");
        GameFixture.Run(0.5f);
        Assert.Equal(boards, SaveData.BoardPlayList);
        Assert.Equal(0, SaveData.Diamond);

        // 入れ替えまで残り1時間弱: 始まった1分ごとに ServerSave.BoardUseDiamoneMinute 個
        SaveData.Diamond = 1000;
        GameFixture.Click<BattleBoardSelectManager>("ForceUpdateDialogOn");
        GameFixture.Click<BattleBoardSelectManager>("BoardUpdateUseDia");
        GameFixture.Run(0.5f);
        int cost = ServerSave.BoardUseDiamoneMinute * (ServerSave.BoardChangeTime / 60);
        Assert.Equal(1000 - cost, SaveData.Diamond);
        Assert.NotEqual(boards, SaveData.BoardPlayList);
        Assert.Equal(cost.ToString(), GameFixture.Server.Stored("GameHistory/InsertDiamondUse").Last()["use_num"]);

        // レベルのボードが表示中の3つしかなくても、入れ替えでその3つがまた並ぶ (マスターは次の Start で戻る)
        string[] shown = SaveData.BoardPlayList.Split('_');
        MstData.BoardMsts = MstData.BoardMsts.Where(mst => mst.boardLevel != 1 || shown.Contains(mst.id.ToString())).ToArray();
        GameFixture.Click<BattleBoardSelectManager>("ForceUpdateDialogOn");
        GameFixture.Click<BattleBoardSelectManager>("BoardUpdateUseDia");
        GameFixture.Run(0.5f);
        Assert.Equal(shown.OrderBy(id => id), SaveData.BoardPlayList.Split('_').OrderBy(id => id));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TutorialLessonStartedFromTheSettingsEndsAfterItsPoints()
    {
        GameFixture.Start();
        GameFixture.Click<SettingManager>("TutorialSelect", (int)TutorialManager.TutorialType.Serve);
        GameController gameController = BattleTests.EnterGame();
        Assert.Equal(TutorialManager.TutorialType.Serve, GameFixture.Find<TutorialManager>().NowTutorialType);

        for (int frame = 0; frame < 60 * 600 && SceneManager.GetActiveScene().name == SceneName.Game.ToString(); frame++)
            BattleTests.StepPressingWhereTheCpuShotComes(gameController);
        GameFixture.RunUntilScene(SceneName.Title);
        Assert.Equal(1, SaveData.TutorialEnd);
        Assert.Equal(100, SaveData.TutorialStatusNum);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BonusRoundEndsOnTimeAndShowsItsScore()
    {
        GameFixture.Start();
        GameFixture.Click<TitleManager>("BonusModeStart");
        GameController gameController = BattleTests.EnterGame();

        for (int frame = 0; frame < 60 * 90 && !gameController.battleEnd; frame++)
            BattleTests.StepPressingWhereTheCpuShotComes(gameController);
        GameFixture.Run(0.5f);
        Assert.True(gameController.GetPlayTime >= 40f);
        BonusResult bonusResult = GameFixture.Find<BonusResult>();
        Assert.True(((GameObject)GameFixture.Field(bonusResult, "resultDialog")).activeSelf);
        int score = GameFixture.Find<BonusModePlayManager>().nowScore;
        Assert.True(score > 0);
        Assert.Contains(Object.FindObjectsOfType<Text>(), text => text.text == score.ToString());
        Assert.Empty(Engine.Exceptions);
    }
}
