/*
 * Counts the player's points in each lesson and moves through the TutorialType lessons in enum
 * order: Serve, then Receive, then Smash. TutorialStart resets to StartTutorialType. TutorialCount
 * then either refreshes the guide, moves to the next lesson, or ends through
 * GameController.TutorialEnd. GuideSet indexes both guide arrays by the lesson's enum value, so
 * the array order must match the enum.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアル。レッスンごとにプレイヤーが取った点を数え、決まった数に届いたら次のレッスンへ進む。
/// 設定画面から選んだ単独のレッスン(OnlyTutorial)か最後のレッスンを終えると GameController.TutorialEnd で終わる
/// </summary>
public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// レッスンの種類。設定画面から番号で選ばれる
    /// </summary>
    public enum TutorialType
    {
        Serve,      //サーブ(プレイヤーがサーブする)
        Receive,    //レシーブ(CPUのサーブを返す)
        Smash       //スマッシュ(スマッシュで点を取る)
    }

    public static TutorialType StartTutorialType;   //最初のレッスン
    public static bool OnlyTutorial;                //選んだレッスンだけ行うか

    [SerializeField] GameController gameController;
    [SerializeField] Shuttle shuttle;
    [SerializeField] GameObject tutorialParent;     //チュートリアルのUI
    [SerializeField] Text guideText;                //レッスンの説明
    [SerializeField] Text countText;                //取った点の数
    [SerializeField] int clearCount = 3;            //レッスンを終えるのに必要な点

    private static readonly string[] GuideJp = { "サーブを打って点を取ろう", "CPUのサーブを打ち返して点を取ろう", "高いシャトルをスマッシュして点を取ろう" };
    private static readonly string[] GuideEn = { "Serve and win points", "Return the CPU's serve and win points", "Smash a high shuttle to win points" };

    TutorialType nowTutorialType;
    int count;

    public TutorialType NowTutorialType { get { return nowTutorialType; } }

    /// <summary>
    /// チュートリアル開始。終了は TutorialEnd がタイトルへ戻すので、呼び出し側の終了処理(onEnd)は使わない
    /// </summary>
    public void TutorialStart(Action onEnd)
    {
        nowTutorialType = StartTutorialType;
        count = 0;
        tutorialParent.SetActive(true);
        GuideSet();
    }

    /// <summary>
    /// ラリー終了時に点を数える。スマッシュのレッスンはプレイヤーのスマッシュで取った点だけ数える
    /// </summary>
    public void TutorialCount(bool pointIsPlayer1, out bool isEnd)
    {
        isEnd = false;
        // Outside the Smash lesson, every point Player 1 wins counts. In the Smash lesson a Player
        // 1 point counts only when nowHitIsPlayer1 and shuttle.SmashHit are both true, so a point
        // won by a clear shot leaves count unchanged.
        if (pointIsPlayer1 &&
            (nowTutorialType != TutorialType.Smash || gameController.nowHitIsPlayer1 && shuttle.SmashHit))
            count++;

        // With clearCount 3, the first two counted points only update the text to 1/3 and 2/3. The
        // third point reaches 3 and falls through to ending or advancing.
        if (count < clearCount)
        {
            GuideSet();
            return;
        }

        //単独のレッスンか最後のレッスンなら終了、それ以外は次のレッスン
        if (OnlyTutorial || nowTutorialType == TutorialType.Smash)
        {
            isEnd = true;
            gameController.TutorialEnd();
            return;
        }
        // This relies on enum order: Serve becomes Receive and Receive becomes Smash. Smash never
        // reaches this line, because the check above ends the tutorial first.
        nowTutorialType++;
        count = 0;
        GuideSet();
    }

    private void GuideSet()
    {
        string[] guides = Language.NowLanguage == Language.LANGUAGE.Japanese ? GuideJp : GuideEn;
        guideText.text = guides[(int)nowTutorialType];
        countText.text = count + "/" + clearCount;
    }
}
