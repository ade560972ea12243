/*
 * Checks ScoreManager's point, game and match rules in isolation, on a registered scene holding
 * only that component. Load resets the engine, loads that scene, steps once so the component
 * exists, and calls Initialize with the points per game and the maximum games; Points then feeds
 * AddScoreCheck one rally at a time for one side.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// ScoreManager のゲームとマッチの決まり
/// </summary>
public class ScoreRulesTests
{
    static ScoreRulesTests()
    {
        // ScoreManager だけのシーン (参照はエンジンが埋める)
        Engine.RegisterScene("ScoreOnly", 100, new[] { typeof(ScoreManager) });
    }

    static ScoreManager Load(int gamePoint, int maxGame)
    {
        Engine.Reset();
        SceneManager.LoadScene("ScoreOnly");
        Engine.Step();
        ScoreManager score = Object.FindObjectOfType<ScoreManager>();
        score.Initialize(gamePoint, maxGame);
        return score;
    }

    static void Points(ScoreManager score, bool player1, int count)
    {
        for (int i = 0; i < count; i++)
        {
            score.AddScoreCheck(player1);
        }
    }

    [Fact]
    public void GameNeedsTwoClearPointsAndEndsAt30()
    {
        ScoreManager score = Load(21, 3);
        Points(score, true, 20);
        Points(score, false, 20);
        // From 20-20, 21-20 is not yet a game and 22-20 is, so a game needs a two-point lead.
        Points(score, true, 1);
        Assert.False(score.GameGetCheck());
        Points(score, true, 1);
        Assert.True(score.GameGetCheck());
        Assert.Equal(1, score.GetPlayerGameCount(true));
        Assert.Equal(1, score.GetNowGame);

        Points(score, true, 29);
        Points(score, false, 29);
        Assert.False(score.GameGetCheck());
        // From 29-29 the next point ends the game at 29-30 without a two-point lead.
        Points(score, false, 1);
        Assert.True(score.GameGetCheck());
        Assert.Equal(1, score.GetPlayerGameCount(false));
    }

    [Fact]
    public void MatchIsDecidedByGamesWon()
    {
        ScoreManager score = Load(5, 3);
        Points(score, false, 5);
        Assert.True(score.GameGetCheck());
        Assert.Equal(2, score.GameEndNumber());
        Points(score, true, 5);
        Assert.True(score.GameGetCheck());
        Assert.Equal(2, score.GameEndNumber());
        // With 5-point games and at most 3 games, GameEndNumber stays 2 at 0-1 and 1-1 and becomes
        // 0 once player 1 takes a second game; Player1AllPoint adds up 0 + 5 + 5 over the three
        // games.
        Points(score, true, 5);
        Assert.True(score.GameGetCheck());
        Assert.Equal(0, score.GameEndNumber());
        Assert.Equal(10, score.Player1AllPoint());
    }
}
