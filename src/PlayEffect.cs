/*
 * Plays one-shot UI animations for match events. Each public method activates its Animator's
 * object, starts EffectEnd as a coroutine and stores that coroutine in its own field. EffectEnd
 * waits for the animation, hides the object and clears the field through a callback. If a method
 * is called while its previous run is still pending, it stops that coroutine and hides the object
 * first, so the effect restarts rather than being cut off by the older run. Both racket-hit
 * animators share one field, so a hit on either side cancels the other side's pending run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayEffect : MonoBehaviour
{
    [SerializeField]
    private Animator userPoint;
    [SerializeField]
    private Animator changeEnd;
    [SerializeField]
    private Animator deuce;
    [SerializeField]
    private Animator gamePoint;
    [SerializeField]
    private Animator matchPoint;
    [SerializeField]
    private Animator gameWonBy;
    /// <summary>Gameを取った選手名</summary>
    [SerializeField]
    private Text winPlayerText;
    [SerializeField]
    private Animator matchWonBy;
    /// <summary>Matchを取った選手名</summary>
    [SerializeField]
    private Text winWatchPlayerText;
    [SerializeField]
    private Animator serveChange;
    [SerializeField]
    private Animator gameStart;
    /// <summary>リザルト獲得コインのボーナスのアイコン</summary>
    [SerializeField]
    private GameObject resultCoinBonusIcon;
    /// <summary>CPUレベル</summary>
    [SerializeField]
    private Text cpuLevelText;
    /// <summary>ゲームの時間帯</summary>
    [SerializeField]
    private Text gameTimeText;
    /// <summary>ラケットヒット時エフェクト</summary>
    [SerializeField]
    private Animator racketHit;
    /// <summary>ラケットヒット時エフェクト</summary>
    [SerializeField]
    private Animator racketHit2;

    /// <summary>
    /// Each field is non-null only while its effect's coroutine is pending. The callback passed to
    /// EffectEnd sets it back to null.
    /// </summary>
    private IEnumerator userPointEffeEnd;
    private IEnumerator changeEndEffeEnd;
    private IEnumerator deuceEffeEnd;
    private IEnumerator gamePointEffeEnd;
    private IEnumerator matchPointEffeEnd;
    private IEnumerator gameWonByEffeEnd;
    private IEnumerator matchWonByEffeEnd;
    private IEnumerator serveChangeEffeEnd;
    private IEnumerator gameStartEffeEnd;
    /// <summary>
    /// Shared by racketHit and racketHit2, whichever side was hit last.
    /// </summary>
    private IEnumerator racketHitEffeEnd;
    /// <summary>MatchWonBayアニメーション</summary>
    public Animator GetMatchWonBy
    {
        get
        {
            return matchWonBy;
        }
    }

    /// <summary>
    /// ユーザーポイントを取ったのエフェクト
    /// </summary>
    public void UserPointEffe()
    {
        if(userPointEffeEnd != null)
        {
            // The older coroutine is stopped so that its delayed hide cannot switch off the object
            // partway through the new run.
            StopCoroutine(userPointEffeEnd);
            // Switching the object off and back on below lets the animator start again from its
            // default state.
            userPoint.gameObject.SetActive(false);
        }
        userPoint.gameObject.SetActive(true);
        // The callback clears the field only when the animation finishes normally, which tells the
        // next call that there is nothing to stop.
        userPointEffeEnd = EffectEnd(userPoint, () => { userPointEffeEnd = null; });
        StartCoroutine(userPointEffeEnd);
    }

    /// <summary>
    /// チェンジエンドのエフェクト
    /// </summary>
    public void ChangeEndEffe()
    {
        if(changeEndEffeEnd != null)
        {
            StopCoroutine(changeEndEffeEnd);
            changeEnd.gameObject.SetActive(false);
        }
        changeEnd.gameObject.SetActive(true);
        changeEndEffeEnd = EffectEnd(changeEnd, () => { changeEndEffeEnd = null; });
        StartCoroutine(changeEndEffeEnd);
    }

    /// <summary>
    /// デュース(お互いのポイントが10-10)のエフェクト
    /// </summary>
    public void DeuceEffe()
    {
        if(deuceEffeEnd != null)
        {
            StopCoroutine(deuceEffeEnd);
            deuce.gameObject.SetActive(false);
        }
        deuce.gameObject.SetActive(true);
        deuceEffeEnd = EffectEnd(deuce, () => { deuceEffeEnd = null; });
        StartCoroutine(deuceEffeEnd);
    }

    /// <summary>
    /// ゲームポイントのエフェクト
    /// </summary>
    public void GamePointEffe()
    {
        if(gamePointEffeEnd != null)
        {
            StopCoroutine(gamePointEffeEnd);
            gamePoint.gameObject.SetActive(false);
        }
        gamePoint.gameObject.SetActive(true);
        gamePointEffeEnd = EffectEnd(gamePoint, () => { gamePointEffeEnd = null;});
        StartCoroutine(gamePointEffeEnd);
    }

    /// <summary>
    /// マッチポイントのエフェクト
    /// </summary>
    public void MatchPointEffe()
    {
        if (matchPointEffeEnd != null)
        {
            StopCoroutine(matchPointEffeEnd);
            matchPoint.gameObject.SetActive(false);
        }
        matchPoint.gameObject.SetActive(true);
        matchPointEffeEnd = EffectEnd(matchPoint, () => { matchPointEffeEnd = null;});
        StartCoroutine(matchPointEffeEnd);
    }

    /// <summary>
    /// ゲームを取ったのエフェクト
    /// </summary>
    public void GameWonByEffe(string winPlayerName)
    {
        if (gameWonByEffeEnd != null)
        {
            StopCoroutine(gameWonByEffeEnd);
            gameWonBy.gameObject.SetActive(false);
        }
        // The name is set before activation, so it is already in place when the animation begins.
        winPlayerText.text = winPlayerName;
        gameWonBy.gameObject.SetActive(true);
        gameWonByEffeEnd = EffectEnd(gameWonBy, () => { gameWonByEffeEnd = null;});
        StartCoroutine(gameWonByEffeEnd);
    }

    /// <summary>
    /// マッチを取ったのエフェクト
    /// </summary>
    public void MatchWonByEffe(string winPlayerName)
    {
        if (matchWonByEffeEnd != null)
        {
            StopCoroutine(matchWonByEffeEnd);
            matchWonBy.gameObject.SetActive(false);
        }
        winWatchPlayerText.text = winPlayerName;
        matchWonBy.gameObject.SetActive(true);
        matchWonByEffeEnd = EffectEnd(matchWonBy, () => { matchWonByEffeEnd = null;});
        StartCoroutine(matchWonByEffeEnd);
    }

    /// <summary>
    /// サーブのチェンジのエフェクト
    /// </summary>
    public void ServeChangeEffe()
    {
        if (serveChangeEffeEnd != null)
        {
            StopCoroutine(serveChangeEffeEnd);
            serveChange.gameObject.SetActive(false);
        }
        serveChange.gameObject.SetActive(true);
        serveChangeEffeEnd = EffectEnd(serveChange, () => { serveChangeEffeEnd = null; });
        StartCoroutine(serveChangeEffeEnd);
    }

    /// <summary>
    /// ゲームが開始するエフェクト
    /// </summary>
    public void GameStartEffe(string cpuLevel, string gameTime)
    {
        // The bonus icon is refreshed on every call, whether or not a start effect is pending. It
        // shows only when the saved flag equals 1.
        resultCoinBonusIcon.gameObject.SetActive(SaveData.ResultCoinTwiceBuy == 1);
        if (gameStartEffeEnd != null)
        {
            StopCoroutine(gameStartEffeEnd);
            gameStart.gameObject.SetActive(false);
        }
        
        cpuLevelText.text = cpuLevel;
        gameTimeText.text = gameTime;
        gameStart.gameObject.SetActive(true);

        gameStartEffeEnd = EffectEnd(gameStart, () => { gameStartEffeEnd = null; });
        StartCoroutine(gameStartEffeEnd);
    }
    
    /// <summary>
    /// ラケットが玉に当たったときエフェクト
    /// </summary>
    /// <param name="hitIsPlayer1">玉に当たったのはプレイヤーか</param>
    public void RacketHitEffe(bool hitIsPlayer1)
    {
        // Player 1 uses racketHit and the other side uses racketHit2. If the chosen animator is
        // null, the call returns without touching any running hit effect.
        var hit = racketHit;
        if(!hitIsPlayer1)
        {
            hit = racketHit2;
        }
        if (hit == null)
        {
            return;
        }

        if (racketHitEffeEnd != null)
        {
            StopCoroutine(racketHitEffeEnd);
            // Both animators are hidden because the stored coroutine may belong to either side.
            // The null checks allow one side to be left unassigned.
            if (racketHit != null) { racketHit.gameObject.SetActive(false); }
            if (racketHit2 != null) { racketHit2.gameObject.SetActive(false); }
        }
        hit.gameObject.SetActive(true);
        racketHitEffeEnd = EffectEnd(hit, () => { racketHitEffeEnd = null; });
        StartCoroutine(racketHitEffeEnd);
    }
    
    /// <summary>
    /// Yields WaitForAnimation with the given animator and 0, then hides the object and runs
    /// endAction to clear the caller's field. A run stopped by StopCoroutine never reaches these
    /// steps.
    /// </summary>
    private IEnumerator EffectEnd(Animator effect, Action endAction)
    {
        yield return new WaitForAnimation(effect, 0);
        effect.gameObject.SetActive(false);
        endAction();
    }
}
