/*
 * Keeps a gimmick type chosen by number and a running bonus that TargetBonusAction raises. On each
 * point, AddScoreCheck adds the current bonus to the extra score of whichever player won the point
 * and returns both players' running totals. ScoreReset zeroes the bonus and both totals, so call
 * it before starting a new tally.
 */
using UnityEngine;
using UnityEngine.UI;

public class GimmickManager : MonoBehaviour
{
    [SerializeField]
    private GameObject gimmickParent;
    [SerializeField]
    private Text gimmickPointText;
    [SerializeField]
    private Shuttle shuttle;

    /// <summary>ギミック種類</summary>
    public Gimmick.GimmickList gimmick;
    /// <summary>
    /// This bonus is added on each point. It only grows through TargetBonusAction and is not
    /// cleared after it is applied, so it counts again on every later point until ScoreReset.
    /// </summary>
    private int scoreBonus;
    private int player1AddScore;
    private int player2AddScore;

    /// <summary>
    /// ギミック初期化
    /// </summary>
    /// <param name="gimmickTypeNum">ギミックの種類</param>
    public void GimmickInitialize(int gimmickTypeNum)
    {
        // The cast accepts any int, including values that match no named enum member.
        gimmick = (Gimmick.GimmickList)gimmickTypeNum;
    }

    /// <summary>
    /// ギミックを設定する
    /// </summary>
    public void GimmickSet()
    {
        switch (gimmick)
        {
            case Gimmick.GimmickList.SpeedChange:
                break;
            case Gimmick.GimmickList.TargetBonus:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ギミック得点リセット
    /// </summary>
    public void ScoreReset()
    {
        scoreBonus = 0;
        player1AddScore = 0;
        player2AddScore = 0;
    }

    /// <summary>
    /// AddScoreCheck
    /// </summary>
    /// <param name="pointIsPlayer1">ポイントを取った選手がPlayer1か</param>
    /// <param name="player1Score">PlayerがPlayer1の場合、Player1に加算する点数</param>
    /// <param name="player2Score">PlayerがPlayer2の場合、Player2に加算する点数</param>
    public void AddScoreCheck(bool pointIsPlayer1, out int player1Score, out int player2Score)
    {
        // Only the point winner's total grows. For example, with a bonus of 3, two points for
        // player 1 give player1Score 6 and player2Score 0. The outputs are cumulative totals, not
        // this point's increment.
        if (pointIsPlayer1)
        {
            player1AddScore += scoreBonus;
        }
        else
        {
            player2AddScore += scoreBonus;
        }
        player1Score = player1AddScore;
        player2Score = player2AddScore;
    }

    /// <summary>
    /// ターゲットボーナス
    /// </summary>
    public void TargetBonusAction(int point)
    {
        scoreBonus += point;
    }
}
