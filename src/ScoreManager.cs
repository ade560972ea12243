/*
 * Tracks a match scored by points: the live points of the current game, one stored score per game
 * and the ordered list of game winners, all mirrored to texts and animators. Initialize must run
 * before any scoring. It appends one zero per game to each list, so a second call makes the lists
 * longer. AddScoreCheck adds points and writes them into the slot of the current game.
 * GameGetCheck then decides whether that game ended, and if so moves nowGame forward and loads the
 * next game's stored starting score, which may hold a handicap. GameEndNumber reads the winner
 * list to decide the match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    [SerializeField]
    GameController gameController = null;
    /// <summary>
    /// Live points of the current game. After AddScoreCheck, the list entry at nowGame matches
    /// them.
    /// </summary>
    int player1Score = 0;
    int player2Score = 0;

    [SerializeField]
    Text player1ScoreText = null;
    [SerializeField]
    Text player2ScoreText = null;

    [SerializeField]
    Text player1GameText = null;
    [SerializeField]
    Text player2GameText = null;

    [SerializeField]
    Text player1OldScoreText = null;
    [SerializeField]
    Text player2OldScoreText = null;
    [SerializeField]
    Text player1OldGameText = null;
    [SerializeField]
    Text player2OldGameText = null;

    [SerializeField]
    Animator score = null;
    [SerializeField]
    Animator leftScoreAnimator = null;
    [SerializeField]
    Animator rightScoreAnimator = null;
    [SerializeField]
    Animator leftGameAnimator = null;
    [SerializeField]
    Animator rightGameAnimator = null;

    [SerializeField]
    int gamePoint = 21;
    [SerializeField]
    int maxGame = 3;
    int nowGame = 0;

    List<int> player1GameScores = new List<int>();
    List<int> player2GameScores = new List<int>();
    /// <summary>
    /// One entry per finished game, in order: true when player 1 won that game.
    /// </summary>
    List<bool> gameGetIsPlayer1 = new List<bool>();

    public int GetPlayer1Score { get { return player1Score; } }
    public int GetPlayer2Score { get { return player2Score; } }

    public List<int> Player1GameScores { get { return player1GameScores; } }
    public List<int> Player2GameScores { get { return player2GameScores; } }

    public int GetNowGame { get { return nowGame; } }

    IEnumerator scoreActiveControl = null;

    private void OnEnable()
    {
        // The score popup starts hidden each time the object is enabled.
        score.gameObject.SetActive(false);
    }

    public void Initialize(int gamePoint, int maxGame)
    {
        this.gamePoint = gamePoint;
        this.maxGame = maxGame;
        for (int i = 0; i < maxGame; i++)
        {
            player1GameScores.Add(0);
            player2GameScores.Add(0);
        }
        nowGame = 0;
        player1Score = player1GameScores[nowGame];
        player2Score = player2GameScores[nowGame];

        leftScoreAnimator.enabled = false;
        rightScoreAnimator.enabled = false;
        leftGameAnimator.enabled = false;
        rightGameAnimator.enabled = false;

        player1ScoreText.text = player1Score.ToString();
        player2ScoreText.text = player2Score.ToString();
        player1GameText.text = "0";
        player2GameText.text = "0";

        AllCountCheck();
    }

    public void ScoreHandicapSet(bool player1Handicap, int pointHandicap)
    {
        // Gives the opponent a head start in every game. For example, player1Handicap true with 5
        // sets each of player 2's slots and live score to 5. This method must follow Initialize,
        // since it overwrites existing slots. It does not refresh the texts.
        int handicapCount = player2GameScores.Count;
        if (!player1Handicap)
        {
            handicapCount = Player1GameScores.Count;
        }
        for (int i = 0; i < handicapCount; i++)
        {
            if (player1Handicap)
            {
                player2GameScores[i] = pointHandicap;
            }
            else
            {
                Player1GameScores[i] = pointHandicap;
            }
        }

        if (player1Handicap)
        {
            player2Score = pointHandicap;
        }
        else
        {
            player1Score = pointHandicap;
        }
    }

    public void AddScoreCheck(bool pointIsPlayer1, int addPoint = 1)
    {
        // A zero amount is ignored, with no popup or animation. Negative amounts still pass
        // through.
        if (addPoint == 0)
        {
            return;
        }
        if (pointIsPlayer1)
        {
            player1Score += addPoint;
            player1GameScores[nowGame] = player1Score;
            ScoreCountCheck();
            leftScoreAnimator.enabled = true;
        }
        else
        {
            player2Score += addPoint;
            player2GameScores[nowGame] = player2Score;
            ScoreCountCheck();
            rightScoreAnimator.enabled = true;
        }

        // The running popup coroutine is stopped so its 3-second hide timer cannot cut short the
        // new popup.
        if (scoreActiveControl != null)
        {
            StopCoroutine(scoreActiveControl);
            score.gameObject.SetActive(false);
        }
        scoreActiveControl = ScoreActiveControl();
        StartCoroutine(scoreActiveControl);
    }

    public bool GameGetCheck()
    {
        bool gameEnd = false;
        // A game is won at gamePoint with a lead of at least 2, or at 30 whatever the lead. With
        // gamePoint 21, 21–19 wins, 21–20 continues and 30–29 wins. Player 1 is checked first.
        if ((player1Score >= gamePoint && player1Score - player2Score >= 2) || player1Score >= 30)
        {
            gameGetIsPlayer1.Add(true);
            gameEnd = true;
            leftGameAnimator.enabled = true;
        }
        else if ((player2Score >= gamePoint && player2Score - player1Score >= 2) || player2Score >= 30)
        {
            gameGetIsPlayer1.Add(false);
            gameEnd = true;
            rightGameAnimator.enabled = true;
        }

        if (gameEnd)
        {
            // On the last game nowGame does not advance, so the live scores keep the final game's
            // points.
            if (nowGame < maxGame - 1)
            {
                nowGame++;
                player1Score = player1GameScores[nowGame];
                player2Score = player2GameScores[nowGame];
            }

            AllCountCheck();
        }
        return gameEnd;
    }
    public int GameEndNumber()
    {
        int player1GetCount = 0;
        int player2GetCount = 0;
        for (int i = 0; i < gameGetIsPlayer1.Count; i++)
        {
            if (gameGetIsPlayer1[i])
            {
                player1GetCount++;
            }
            else
            {
                player2GetCount++;
            }
        }

        // A majority of games wins the match: maxGame 3 needs 2 and maxGame 5 needs 3. The method
        // returns 0 for a player 1 win, 1 for a player 2 win and 2 while the match is undecided.
        int winLine = maxGame / 2 + 1;
        if (player1GetCount >= winLine)
        {
            return 0;
        }
        else if (player2GetCount >= winLine)
        {
            return 1;
        }
        else
        {
            return 2;
        }

    }

    public void GameCountCheck()
    {
        // The previous texts are copied into the Old fields before they are overwritten.
        player1OldGameText.text = player1GameText.text;
        player2OldGameText.text = player2GameText.text;

        int player1GameCount = GetPlayerGameCount(true);
        int player2GameCount = GetPlayerGameCount(false);
        player1GameText.text = player1GameCount.ToString();
        player2GameText.text = player2GameCount.ToString();
    }

    public int GetPlayerGameCount(bool player1)
    {
        int gameCount = 0;
        for (int i = 0; i < gameGetIsPlayer1.Count; i++)
        {
            if (gameGetIsPlayer1[i] == player1)
            {
                gameCount++;
            }
        }
        return gameCount;
    }

    public int GetGameCount
    {
        get
        {
            return gameGetIsPlayer1.Count;
        }
    }

    public void ScoreCountCheck()
    {
        player1OldScoreText.text = player1ScoreText.text;
        player2OldScoreText.text = player2ScoreText.text;

        player1ScoreText.text = player1Score.ToString();
        player2ScoreText.text = player2Score.ToString();

    }

    /// <summary>
    /// After 3 seconds, hides the popup and disables all four animators, including the game
    /// animators that GameGetCheck enabled.
    /// </summary>
    IEnumerator ScoreActiveControl()
    {
        score.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        score.gameObject.SetActive(false);
        leftScoreAnimator.enabled = false;
        rightScoreAnimator.enabled = false;
        leftGameAnimator.enabled = false;
        rightGameAnimator.enabled = false;
    }

    public void AllCountCheck()
    {
        ScoreCountCheck();
        GameCountCheck();
    }

    /// <summary>
    /// Sums every game slot, including unplayed ones, which may hold handicap points. Result uses
    /// this total for coins and Player2AllPoint for medals.
    /// </summary>
    public int Player1AllPoint()
    {
        int result = 0;
        for (int i = 0; i < player1GameScores.Count; i++)
        {
            result += player1GameScores[i];
        }
        return result;
    }
    public int Player2AllPoint()
    {
        int result = 0;
        for (int i = 0; i < player2GameScores.Count; i++)
        {
            result += player2GameScores[i];
        }
        return result;
    }
    //デバック用の強制勝利
    public void ForcedWin()
    {
        ForcedGameEnd(true);
    }
    public void ForcedLose()
    {
        ForcedGameEnd(false);
    }
    void ForcedGameEnd(bool win)
    {
        // Replaces the winner list with maxGame wins for one side and sets every slot to gamePoint
        // against 0. nowGame is left unchanged.
        gameGetIsPlayer1 = new List<bool>();
        for (int i = 0; i < maxGame; i++)
        {
            if (win)
            {
                player1Score = gamePoint;
                player2Score = 0;
                player1GameScores[i] = gamePoint;
                player2GameScores[i] = 0;
            }
            else
            {
                player1Score = 0;
                player2Score = gamePoint;
                player1GameScores[i] = 0;
                player2GameScores[i] = gamePoint;
            }
            gameGetIsPlayer1.Add(win);
        }
        AllCountCheck();
    }

}
