/*
 * Runs one rally-based match scene between a player racket and a CPU racket: it sets the rules and
 * stage for the selected battle type, then drives each rally and ends the match. Each frame,
 * Update moves the rackets and shuttle and passes the right to hit back and forth. When
 * ShuttleFallCheck sees the shuttle stop, it works out who scored and sends the point to that
 * mode's rally-end handler. That handler updates the score, and it either starts the Result
 * coroutine or calls ServeSet, whose coroutine reopens the rally. The flags rallyEnd, pause,
 * battleEnd, hitCheck and reachCheck are shared between these steps and decide which per-frame
 * work runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene reloads; Awake reads it to show or hide the debug
    /// objects.
    /// </summary>
    public static bool IsDebug;

    public enum BattleType 
    {
        None,
        FreeBattle,
        Tutorial,
        BonusMode,
        Board
    }
    /// <summary>
    /// Static and chosen before this scene loads; Initialize and every rally-end path switch on it.
    /// </summary>
    public static BattleType BattleTypeSet;

    /// <summary>
    /// Initialize overwrites this for every battle type except Board and None. For example,
    /// Tutorial and BonusMode both set 21.
    /// </summary>
    public int pointCount = 3;                                         //1ゲームの何点先取か
    public int maxGameCount = 3;                                       //何ゲーム先取の何ゲーム制か
    private bool online;                                               //オンラインか
    [SerializeField] private Racket player1;                           //プレイヤーラケットの設定
    [SerializeField] private Racket player2;                           //CPUラケットの設定
    [SerializeField] private Transform player1ServePos;                //プレイヤーのサーブ位置
    [SerializeField] private Transform player2ServePos;                //CPUのサーブ位置
    [SerializeField] private Shuttle shuttle;                          //シャトルの設定
    [SerializeField] private ShuttleTrajectoryPrediction trajectoryPrediction;
    [SerializeField] private CameraMove cameraMove;                    //カメラの動きの設定
    [SerializeField] private ScoreManager scoreManager;                //スコアマネージャーの設定
    [SerializeField] private GameObject normalStage;                   //通常ステージの設定
    [SerializeField] private GameObject targetStage;                   //円形の的バトルステージの設定
    [SerializeField] private Result result;                            //リザルト画面を設定
    [SerializeField] private BonusResult bonusResult;                  //リザルト画面を設定
    [SerializeField] private StageEffect stageEffect;                  //ステージ演出の設定
    [SerializeField] private PlayEffect playEffect;                    //プレイ中の演出の設定
    [SerializeField] private Transform prpeChair;                      //チェアー1
    [SerializeField] private Transform chair;                          //チェアー2
    [SerializeField] private TutorialManager tutorialManager;          //チュートリアル時のマネージャー
    [SerializeField] private BonusModePlayManager bonusModeManager;    //ボーナスモード時のマネージャー
    [SerializeField] private BoardManager boardManager;                //戦闘盤時のマネージャー

    [SerializeField] private ReviewManager reviewManager;              //レビューマネージャー
    [SerializeField] private DialogOpenClose diamondRingAdDialog;      //ダイアモンドリング広告ダイアログ
    [SerializeField] private DiamondRing diamondRingOriginal;          //ダイアモンドの大量発生を起こすリングのオリジナル


    /// <summary>
    /// Counts completed serve setups; ServeSetAction increments it only when it runs to the end.
    /// </summary>
    public int nowTurn;                                                //何回目のサーブか
    public bool hitIsPlayer1;                                          //打つ番は誰か
    /// <summary>
    /// Set only through HitChange: true once a serve is ready or after the shuttle crosses the net,
    /// and false right after a racket hits.
    /// </summary>
    public bool hitCheck;                                              //ラケットを持っている方がラケットの面をシャトルに向けているか
    /// <summary>
    /// Set only through ReachCheckChange, which HitPlayerCheck calls when the active racket's
    /// ReachCheck result flips.
    /// </summary>
    public bool reachCheck;                                            //打ったラケットがヒット可能範囲内なら
    public bool serveHit;                                              //サーブを打ったか
    public bool rallyEnd;                                              //ラリーが終了したか
    public bool pause;                                                 //ポーズ中か
    public bool battleEnd;                                             //決着したかどうか

    /// <summary>
    /// Decides whether diamond rings run their hit checks in Update. Only the player's shots are
    /// tested against rings.
    /// </summary>
    public bool nowHitIsPlayer1;                                       //現在のシャトルを打ったのはプレイヤーか
    private float playTime;                                            //現在までのプレイ時間
    private float maxPlayTime;                                         //最大プレイ時間
    private int rallyCount;                                            //ラリーが行われた数

    public float GetPlayTime => playTime;                              //プレイ時間取得
    public int GetRallyCount => rallyCount;                            //ラリーをしたカウント取得
    public float GetSideMaxPos => sideMaxPos;                          //左右の最大位置を取得
    public float GetBackMaxPos => backMaxPos;                          //奥の最大位置を取得
    public Vector3 GetFallAreaCenter => fallAreaCenter;                //落下エリアの中心を取得

    /// <summary>
    /// Write-only: each assignment adds to the diamond total, which SendHistory reports and then
    /// clears.
    /// </summary>
    public int GetDiamondAdd
    {
        set => getDiamond += value;
    }

    //相手ラケットのシャトル通過位置を取得
    public Vector3 GetShuttlePassingPoint(bool isPlayer1)
    {
        // Returns the other side's racket point, so passing true gives player2's value.
        if (isPlayer1)
            return player2.GetShuttlePassingPoint;
        return player1.GetShuttlePassingPoint;
    }

    private Shuttle GetShuttle()
    {
        return shuttle;
    }

    private bool serveIsRight;                                         //サーブが右か
    [SerializeField] private GameObject pauseDialog;                   //ポーズ時ダイアログ
    [NonSerialized] public IEnumerator serveSetAction;                 //サーブ時の動作コルーチン
    private int getDiamond;                                            //取得したダイアモンドの数を記録
    private int oldStageMedalSend;                                     //記録送信用の変数
    private int oldCoin;                                               //記録送信用の変数

    [Header("Debug")]
    [SerializeField] private GameObject trajectoryParent;
    [SerializeField] private GameObject subCamera;
    [SerializeField] private GameObject debugParent;
    [SerializeField] private GameObject debugUis;
    [SerializeField] private Toggle subCameraToggle;
    [SerializeField] private Toggle trajectoryParentToggle;
    [SerializeField] private GameObject defaultSizeShuttle;
    [SerializeField] private Toggle defaultSizeShuttleToggle;
    private bool defaultSizeShuttleActive = false;

    private static bool trajectoryActiveOn = false;
    private static bool subCameraActiveOn = false;
    private static bool debugUiActive = false;
    /// <summary>
    /// Static; Initialize sets it per battle type and copies it into serverIsPlayer1 for the
    /// opening serve.
    /// </summary>
    public static bool FirstServerIsPlayer1 = true;                   //最初のサーブがプレイヤーか
    public bool serverIsPlayer1 = true;                               //サーブするのがプレイヤーか

    private void Awake() 
    {
        // Runs before Start, so the debug parent's visibility is settled before Initialize touches
        // any debug objects.
        debugParent.SetActive(IsDebug);
    }

    private void Start()
    {
        // When the title screen flags it, fullscreen resolution drops to 75% of the stored size.
        // For example, 1920x1080 becomes 1440x810.
        if (TitleManager.ScreenFix)
            Screen.SetResolution(
                (int)(TitleManager.ScreenWidth * 0.75f), 
                (int)(TitleManager.ScreenHeight * 0.75f), true);

        Initialize();
    }

    //各外部テキストデータから情報を読み取る
    //各シーンに合わせて設定
    private void Initialize()
    {
        // Coins are captured at the start so SendHistory can report how many coins this battle
        // earned.
        oldCoin = SaveData.Coin;

        // True makes the first ServeSet skip the 1.5 s hidden-shuttle wait. Tutorial and BonusMode
        // clear it so their opening serve also waits.
        bool skipServeWait = true;

        switch (BattleTypeSet) 
        {
            case BattleType.FreeBattle:
                SoundManager.PlayBgm(SoundName.Bgm.BGM_BattleFree);
                // The free battle master is indexed by the last selected game length, and it
                // supplies both the points per game and the number of games.
                FreeBattleMst freeBattleMst = MstData.FreeBattleMsts[SaveData.FreeLastSelectGameTime];
                pointCount = freeBattleMst.pointCount;
                maxGameCount = freeBattleMst.gameCount;
                player2.cpuId = MstData.CpuIdFromMstNumber(SaveData.FreeLastSelectNumber);
                oldStageMedalSend = SaveData.GetFreeBattleMedal(player2.cpuId);
                FirstServerIsPlayer1 = true;
                // If the diamond-ring reward is available, the game stays paused behind the ad
                // dialog. RingVideoCancel or RingVideoReward later unpauses it and plays the CPU
                // intro.
                if (ServerSave.IsDiamondRingParcentRewardUse) 
                {
                    pause = true;
                    diamondRingAdDialog.Open();
                }
                else
                    CpuCheckEffect();
                break;
            case BattleType.Tutorial:
                pointCount = 21;
                maxGameCount = 3;
                player2.cpuId = MstData.CpuIdFromMstNumber(0);
                FirstServerIsPlayer1 = false;
                //サーブチュートリアルだったら
                if (TutorialManager.StartTutorialType == TutorialManager.TutorialType.Serve)
                    FirstServerIsPlayer1 = true;
                // The tutorial manager gets a callback that returns to the title when the tutorial
                // finishes.
                tutorialManager.TutorialStart(() => TitleMove());

                skipServeWait = false;
                break;
            case BattleType.BonusMode:
                pointCount = 21;
                maxGameCount = 3;
                player2.cpuId = MstData.CpuIdFromMstNumber(0);
                FirstServerIsPlayer1 = false;
                skipServeWait = false;
                // Bonus mode ends on time instead of score. BonusStageRalyEnd compares playTime
                // with this 40 s limit after each rally.
                maxPlayTime = 40f;

                bonusModeManager.BonusModeStartSet();
                normalStage.gameObject.SetActive(false);
                targetStage.gameObject.SetActive(true);
                break;
            case BattleType.Board:
                // The board manager chooses the CPU and writes its id straight into player2
                // through the out parameter.
                boardManager.Initialize(shuttle.TrajectoryPrediction, out player2.cpuId);
                SoundManager.PlayBgm(SoundName.Bgm.BGM_BattleFree);
                FirstServerIsPlayer1 = true;
                if(ServerSave.IsDiamondRingParcentRewardUse)
                {
                    pause = true;
                    diamondRingAdDialog.Open();
                }
                else
                    CpuCheckEffect();
                break;
        }

        Time.timeScale = 1f;
        battleEnd = false;
        // Starting with rallyEnd true keeps rackets and shuttle still until ServeSetAction opens
        // the first rally.
        rallyEnd = true;
        scoreManager.Initialize(pointCount, maxGameCount);
        // The inspector values are copied into the defaults here, before ServeSet reads them to
        // place the server. With the shown initial values, the back default becomes 5.94, not 6.1.
        defaultSideMaxPos = sideMaxPos;
        defaultBackMaxPos = backMaxPos;
        shuttle.Initialize();
        player1.Initialize();
        player2.Initialize();

        DebugInitialize();

        serverIsPlayer1 = FirstServerIsPlayer1;
        // The first server also holds the first hit right.
        hitIsPlayer1 = serverIsPlayer1;
        //プレイヤーをサーブ側に設定
        ServeSet(serverIsPlayer1, false, skipServeWait);
        SoundManager.PlayMe(SoundName.Se.ME_GameStart, 0.2f);

        // The board check runs after the serve is set up, so it sees the initial positions.
        if (BattleTypeSet == BattleType.Board)
            boardManager.StartCheck();

        // The original ring stays inactive and is only used as a template for DiamondRingIns
        // clones.
        diamondRingOriginal.gameObject.SetActive(false);
    }

    private void CpuCheckEffect() 
    {
        // Shows the CPU id as its level, together with the match format text built from pointCount
        // and maxGameCount.
        string cpuSentence = "CPU LV." + player2.cpuId.ToString();
        string pointSentence = string.Format(Localization.GetText("60"), pointCount, maxGameCount);
        playEffect.GameStartEffe(cpuSentence, pointSentence);
    }

    private void Update()
    {
        // While paused or after the match ends, nothing runs in this frame, including the
        // play-time clock that bonus mode and history use.
        if (pause || battleEnd) return;

        playTime += Time.deltaTime;

        switch (BattleTypeSet)
        {
            case BattleType.BonusMode:
                break;
            case BattleType.Board:
                boardManager.BoardUpdate();
                break;
        }

        // The fall check and camera run even between rallies. Rackets, shuttle movement and rings
        // run only while a rally is live.
        ShuttleFallCheck();
        cameraMove.CameraUpdate();

        if (rallyEnd) return;

        HitPlayerCheck();

        bool mouseClick = false;
        if (Input.GetMouseButton(0))
            mouseClick = true;

        Vector3 mousePos = Input.mousePosition;
        player1.RacketUpdate(mousePos, mouseClick);
        player2.RacketUpdate(mousePos, mouseClick);
            
        // HitPlayerCheck or racket updates in the same frame can end the rally, so this is checked
        // again before the shuttle moves.
        if (!rallyEnd) 
            shuttle.ShuttleUpdate();

        //リングの更新
        for (int i = diamondRings.Count - 1; i >= 0; i--) 
        {
            // The loop walks backwards so RemoveAt does not skip the next ring. Destroyed rings
            // compare equal to null under Unity's equality and are dropped from the list.
            if (diamondRings[i] == null) 
                diamondRings.RemoveAt(i);
            else if (nowHitIsPlayer1) 
                diamondRings[i].HitCheckUpdate();
        }
    }

    //サーブ後のシャトルの動き終了チェック
    private void ShuttleFallCheck()
    {
        // This check fires once per rally, because rallyEnd is set at once and stays set until the
        // next ServeSetAction.
        if (!rallyEnd && shuttle.ShuttleMoveCheck())
        {
            rallyEnd = true;
            shuttle.ShadowPosSet();
            //シャトルを落とした方が負け、相手のポイント
            bool pointIsPlayer1 = !hitIsPlayer1;
            
            bool netCheck = false;
            // A net result is recorded only when nobody holds the hit right. It also stops an out
            // landing from flipping the point below.
            if(!hitCheck && shuttle.NetCheck)
                netCheck = true;

            //ネット位置より＋のとこなら
            if (shuttle.transform.position.z < 0)
                pointIsPlayer1 = false;
            else if (shuttle.transform.position.z > 0)
                pointIsPlayer1 = true;

            Vector3 dropPos = shuttle.transform.position;
            //落とした位置がOUTなら相手の点
            bool outCheck =
                OutCheck(dropPos);

            //OUTだったら、ポイント加算側反転
            if (outCheck && !netCheck)
            {
                // An out landing goes against the side that hit it. For example, a shot at z = 8
                // that is out starts as the player's point and flips to the CPU.
                pointIsPlayer1 = !pointIsPlayer1;

                if (!pointIsPlayer1)
                    SaveData.PlayDataOutCount++;
            }

            // Scoring is handed to a coroutine so the point effect and any serve-change pause can
            // play first.
            StartCoroutine(RallyEndWait(outCheck, netCheck, pointIsPlayer1));
        }
    }

    //シャトルとラケットの当たり位置と当たる角度をチェック
    private void HitPlayerCheck()
    {
        //ネットを超えた場合
        if (!hitCheck && !shuttle.NetCheck)
        {
            //シャトルがマイナスより
            if (shuttle.transform.position.z < 0 && !hitIsPlayer1)
            {
                hitIsPlayer1 = true;
                HitChange(true);
            }
            else if (shuttle.transform.position.z > 0 && hitIsPlayer1)
            {
                hitIsPlayer1 = false;
                HitChange(true);
            }
        }

        bool reachResult = false;
        // Only the racket whose turn it is gets checked for reach.
        if (hitIsPlayer1)
            reachResult = player1.ReachCheck();
        else
            reachResult = player2.ReachCheck();

        //打ち返せない位置にシャトルがいた場合
        if (reachCheck && !reachResult)
        {
            ReachCheckChange(false);
        }
        //打ち返せる位置にシャトルがいたら
        else if (!reachCheck && reachResult)
        {
            ReachCheckChange(true);
        }
    }

    private IEnumerator RallyEndWait(bool outCheck, bool netCheck, bool pointIsPlayer1) 
    {
        // Waits one frame so the shuttle's final state settles before effects and scoring.
        yield return null;

        if (BattleTypeSet != BattleType.BonusMode) 
        {
            stageEffect.PointAddeEffect(!outCheck, netCheck, pointIsPlayer1);
            //サーブ権が変わるなら
            if (serverIsPlayer1 != pointIsPlayer1 &&
                BattleTypeSet != BattleType.Tutorial &&
                BattleTypeSet != BattleType.BonusMode)
                yield return new WaitForSeconds(1f);
        }

        RallyEnd(pointIsPlayer1);
    }

    //ラリー終了
    private void RallyEnd(bool pointIsPlayer1)
    {
        //一番長いラリーを更新
        if (SaveData.RallyCountMax < rallyCount)
            SaveData.RallyCountMax = rallyCount;

        if (BattleTypeSet != BattleType.Tutorial && 
            BattleTypeSet != BattleType.BonusMode) 
        {
            // Stored as a running sum; together with PlayDataRallyCheckCount it gives an average
            // length.
            SaveData.PlayDataRallyAverageCount += rallyCount;
            ++SaveData.PlayDataRallyCheckCount;
            ServiceGetPointCheck(pointIsPlayer1);
        }


        switch (BattleTypeSet)
        {
            case BattleType.None:
                GameRallyEnd(pointIsPlayer1);
                break;
            case BattleType.FreeBattle:
                GameRallyEnd(pointIsPlayer1);
                break;
            case BattleType.Tutorial:
                TutorialRalyEnd(pointIsPlayer1);
                break;
            case BattleType.BonusMode:
                BonusStageRalyEnd();
                break;
            case BattleType.Board:
                BoardRallyEnd(pointIsPlayer1);
                break;
        }
    }

    //通常ゲーム時のラリー終了
    private void GameRallyEnd(bool pointIsPlayer1) 
    {
        // The score is updated first, so GameGetCheck and GameEndNumber see this point.
        scoreManager.AddScoreCheck(pointIsPlayer1, 1);

        //勝利してるかどうか
        int nowWinPlayer = 2;
        bool gameChange = scoreManager.GameGetCheck();

        if (gameChange) 
        {
            //試合が終わる時
            nowWinPlayer = scoreManager.GameEndNumber();
        }

        //マッチポイントだった場合、1なら後攻側の勝利。0なら先攻
        if (nowWinPlayer != 2)
        {
            battleEnd = true;
            // A match win ends the method before any serve is set up. Both rackets are moved into
            // their end state.
            StartCoroutine(Result(nowWinPlayer));
            player1.GameEndSet();
            player2.GameEndSet();
            return;
        }

        if (pointIsPlayer1)
        {
            playEffect.UserPointEffe();
            SoundManager.PlaySe(SoundName.Se.SE_PlayerPoint);
            if (BattleTypeSet == BattleType.FreeBattle)
                if (ServerSave.IsDiamondRingParcentPointUse)
                    DiamondRingIns();
        }
        else
            SoundManager.PlaySe(SoundName.Se.SE_EnemyPoint);

        // The side that won the point serves next, and gameChange decides whether ServeSetAction
        // plays the game-won effect.
        ServeSet(pointIsPlayer1, gameChange);
        player1.RallyEndAction();
        player2.RallyEndAction();
    }

    //チュートリアル時のラリー終了
    private void TutorialRalyEnd(bool pointIsPlayer1)
    {
        //終了だったらtrue
        bool _;
        // The out value is not used here; the tutorial manager decides on its own when the
        // tutorial ends.
        tutorialManager.TutorialCount(pointIsPlayer1, out _);

        bool firstServeIsPlayer1 = false;
        if (tutorialManager.NowTutorialType == TutorialManager.TutorialType.Serve)
            firstServeIsPlayer1 = true;

        // The scorer is ignored: the player always serves in the serve tutorial, and the CPU
        // serves in every other tutorial.
        ServeSet(firstServeIsPlayer1, false);
    }

    // ボーナスモードのラリー終了
    private void BonusStageRalyEnd()
    {
        bool winIsPlayer1 = false;
        // Checked only between rallies, so a rally running past 40 s finishes before the bonus
        // result appears.
        if (playTime >= maxPlayTime)
        {
            battleEnd = true;

            StartCoroutine(BonusResult());
            return;
        }

        // In bonus mode the CPU always serves.
        ServeSet(winIsPlayer1, false);
    }

    //戦闘盤でのラリー終了
    private void BoardRallyEnd(bool pointIsPlayer1)
    {
        scoreManager.AddScoreCheck(pointIsPlayer1, 1);

        //勝利してるかどうか
        int nowWinPlayer = 2;
        bool gameChange = scoreManager.GameGetCheck();

        if (gameChange)
        {
            //試合が終わる時
            nowWinPlayer = scoreManager.GameEndNumber();
        }

        //マッチポイントだった場合、1なら後攻側の勝利。0なら先攻
        if (nowWinPlayer != 2)
        {
            battleEnd = true;
            StartCoroutine(Result(nowWinPlayer));
            player1.GameEndSet();
            player2.GameEndSet();
            return;
        }

        if (pointIsPlayer1)
        {
            playEffect.UserPointEffe();
            SoundManager.PlaySe(SoundName.Se.SE_PlayerPoint);
            if (BattleTypeSet == BattleType.FreeBattle)
                if (ServerSave.IsDiamondRingParcentPointUse)
                    DiamondRingIns();
        }
        else
            SoundManager.PlaySe(SoundName.Se.SE_EnemyPoint);

        // When the board mission has failed, no new serve is started and the board manager takes
        // over from here.
        if (boardManager.MissionFailureCheck())
            return;

        ServeSet(pointIsPlayer1, gameChange);
        player1.RallyEndAction();
        player2.RallyEndAction();
    }

    private void ServiceGetPointCheck(bool pointIsPlayer1) 
    {
        // take-pointed / serve = returned point
        if (serverIsPlayer1) 
        {
            ++SaveData.PlayDataServeCout;
            if (pointIsPlayer1) 
                ++SaveData.PlayDataGetPointCoutIsServe;
        }
    }

    public bool PointEffectCheck() 
    {
        bool isEfftecOn = false;
        int player1Score = scoreManager.GetPlayer1Score;
        int player2Score = scoreManager.GetPlayer2Score;

        // Deuce means level scores at or past one point short of a game. With pointCount 21, 20-20
        // and 22-22 both qualify.
        if (player1Score == player2Score && pointCount - 1 <= player1Score) 
        {
            playEffect.DeuceEffe();
            isEfftecOn = true;
        }
        else if(player1Score >= pointCount - 1 && player1Score > player2Score ||
            player2Score >= pointCount - 1 && player2Score > player1Score) 
        {
            int player1GameCount = scoreManager.GetPlayerGameCount(true);
            int player2GameCount = scoreManager.GetPlayerGameCount(false);
            int nowGame = scoreManager.GetNowGame;
            // Integer division: with 3 games this is 1, so a leader who already has 1 game is at
            // match point instead of game point.
            int gameMinCount = maxGameCount / 2;

            if (player1GameCount == gameMinCount && player1Score > player2Score ||
                player2GameCount == gameMinCount && player2Score > player1Score)
                playEffect.MatchPointEffe();
            else
                playEffect.GamePointEffe();

            isEfftecOn = true;
        }

        return isEfftecOn;
    }

    public bool CourtChange(bool pointIsPlayer1)
    {
        // シングスルールならコートチェンジなし
        if (pointCount <= 3)
            return false;

        // 最終ゲーム時の1かで入れ替え
        if (scoreManager.GetNowGame == maxGameCount - 1) 
        {
            int player1Score = scoreManager.GetPlayer1Score;
            int player2Score = scoreManager.GetPlayer2Score;

            // In the final game, ends switch when the scorer leads and reaches pointCount / 2 + 1.
            // With 21 points that is 11, for example 11-7.
            if (pointIsPlayer1 && player1Score > player2Score &&
                player1Score == pointCount / 2 + 1 ||
                !pointIsPlayer1 && player2Score > player1Score &&
                player2Score == pointCount / 2 + 1) 
            {
                playEffect.ChangeEndEffe();
                return true;
            }
        }
        return false;
    }

    //サーブの準備をする
    public void ServeSet(bool nextServeIsPlayer1, bool gameChange, bool waitSkip = false)
    {
        //サーブ側変更チェック
        shuttle.MoveCheck = false;
        if (serverIsPlayer1 != nextServeIsPlayer1) 
        {
            playEffect.ServeChangeEffe();
        }
        //サーブするのがプレイヤーかどうか
        serverIsPlayer1 = nextServeIsPlayer1;
        hitIsPlayer1 = serverIsPlayer1;

        //サーブ位置からラケットを移動させる位置を指定
        Vector3 servePos = player1ServePos.position;
        if (!hitIsPlayer1)
            servePos = player2ServePos.position;

        //レフトかライトを見る
        serveIsRight = false;
        // The player serves from +x on an even score, and the CPU from +x on an odd score.
        // serveIsRight is set only for the server's own right side, as seen from its end.
        if (hitIsPlayer1 && scoreManager.GetPlayer1Score % 2 == 0 ||
            !hitIsPlayer1 && scoreManager.GetPlayer2Score % 2 != 0)
        {
            // The offset is half the full-court side width. With 2.6 the server stands 1.3 to the
            // side of its serve point.
            servePos.x += defaultSideMaxPos / 2f;
            if (hitIsPlayer1)
                serveIsRight = true;
        }
        else
        {
            servePos.x -= defaultSideMaxPos / 2f;
            if (!hitIsPlayer1)
                serveIsRight = true;
        }

        // Any serve setup still running is stopped, so only the latest ServeSet can open the
        // rally.
        if (serveSetAction != null) 
            StopCoroutine(serveSetAction);
        serveSetAction = ServeSetAction(nextServeIsPlayer1,
            servePos, serveIsRight, gameChange, waitSkip);
        StartCoroutine(serveSetAction);
    }

    private IEnumerator ServeSetAction(bool nextServeIsPlayer1, Vector3 servePos,
        bool serveIsRight, bool gameChange, bool waitSkip = false)
    {
        // Holds the rally closed during the waits, even if this started from somewhere other than
        // RallyEnd.
        rallyEnd = true;

        if (!waitSkip)
        {
            // The shuttle is hidden during the 1.5 s pause so it doesn't sit at the old landing
            // spot.
            shuttle.ModelParent.gameObject.SetActive(false);
            yield return new WaitForSeconds(1.5f);
        }

        bool pointEffectOn = PointEffectCheck();

        if (BattleTypeSet != BattleType.BonusMode)
            stageEffect.ServeEffect(serveIsRight, serverIsPlayer1);

        bool courtChange = false;
        if (gameChange)
        {
            string winPlayerName = "";
            // gameChange comes from the point just won, and ServeSet has made its winner the
            // server. So the server is the game's winner here.
            if (serverIsPlayer1)
                winPlayerName = "You";
            else
                winPlayerName = "CPU";

            playEffect.GameWonByEffe(winPlayerName);
        }
        else
        {
            // serverIsPlayer1 is the latest scorer here, so it is passed to CourtChange as the
            // side that took the point.
            courtChange = CourtChange(serverIsPlayer1);
        }

        //試合終了か、コートチェンジだった場合、チェアーを左右入れ替え
        if (gameChange || courtChange)
        {
            Vector3 newPos = prpeChair.position;
            // Ends are swapped by mirroring each chair across x = 0 and turning it 180 degrees.
            newPos.x = -newPos.x;
            prpeChair.transform.position = newPos;

            newPos = prpeChair.transform.localEulerAngles;
            newPos.y += 180f;
            prpeChair.localEulerAngles = newPos;


            newPos = chair.position;
            newPos.x = -newPos.x;
            chair.transform.position = newPos;

            newPos = chair.transform.localEulerAngles;
            newPos.y += 180f;
            chair.localEulerAngles = newPos;
        }

        shuttle.ModelParent.gameObject.SetActive(true);

        shuttle.ServeSet(servePos);
        player1.ServeSet();
        player2.ServeSet();

        //カメラをサーブ位置に移動
        Vector3 cameraMovePos = new Vector3(servePos.x, 0, servePos.z - 2);
        // Behind the player, the camera follows the serve position 2 units back. For the CPU it
        // moves to the mirrored x at z = -7, and bonus mode keeps it centred.
        if (!serverIsPlayer1)
        {
            cameraMovePos = new Vector3(-servePos.x, 0, -7);

            if (BattleTypeSet == BattleType.BonusMode)
                cameraMovePos.x = 0;
        }
        CameraMove(cameraMovePos, false);

        //演出とかの待ち時間を調整
        float waitTime = 0;
        // The waits add up. For example, a point effect plus a game change waits 4 s, and a plain
        // CPU serve waits 1 s.
        if (pointEffectOn || courtChange)
            waitTime += 1.5f;
        if (gameChange)
            waitTime += 2.5f;
        else if (!nextServeIsPlayer1 && !online)
            waitTime++;
        else
            waitTime += 0.5f;

        yield return new WaitForSeconds(waitTime);

        //コルーチンがまだ動いていたら
        if (serveSetAction == null)
            yield break;
		
        serverIsPlayer1 = nextServeIsPlayer1;
        // rallyCount is reset before HitChange(true), so ShuttleHitCheck keeps the hit mark off
        // for the serve itself.
        rallyCount = 0;
        rallyEnd = false;
        serveHit = false;
        HitChange(true);

        nowTurn++;

        serveSetAction = null;
    }

    //シャトルを打つ動作
    public void HitAction(bool isPlayer1)
    {
        // Taking the hit right away at once stops the same racket hitting twice before the shuttle
        // crosses the net.
        HitChange(false);

        playEffect.RacketHitEffe(isPlayer1);
        //打つ番のプレイヤーが交代する
        if (isPlayer1)
        {
            // The opponent racket is sent toward where the hitter aimed, so it can move to return
            // the shot.
            player2.MoveCheck(player1.GetAimPos, true);
            // Hit statistics count only the player's shots, and only outside tutorial and bonus
            // mode.
            if(BattleTypeSet != BattleType.Tutorial && 
               BattleTypeSet != BattleType.BonusMode)
            {
                ++SaveData.ShuttleHitCount;
                ++SaveData.PlayDataHitCount;
            }
            shuttle.ShuttleHitTypeCheck();
        }
        else
        { 
            player1.MoveCheck(player2.GetAimPos, true);
        }

        // The argument is true only for the first hit of the rally, which is the serve.
        shuttle.MoveStart(!serveHit);

        rallyCount++;
        if (!serveHit) 
        {
            serveHit = true;
            stageEffect.SetServeHit = true;
        }

        nowHitIsPlayer1 = isPlayer1;
    }

    public void AreaCheck()
    {
        // This margin widens the back bound past the line, and only half of it is used for the
        // service box.
        float addAdjustment = 0.76f;

        if (!serveHit)
        {
            // Before the serve is hit, the landing area is the service box diagonally opposite the
            // server. With side 2.6 and back 5.94, the box has half-width 1.3 and half-depth 2.36
            // and is centred at (±1.3, 0, ±4.34).
            float backHalf = defaultBackMaxPos / 3f;
            addAdjustment /= 2f;

            sideMaxPos = defaultSideMaxPos / 2f;
            backMaxPos = backHalf + addAdjustment;
            fallAreaCenter = new Vector3(sideMaxPos, 0f, backHalf * 2f + addAdjustment);

            // When the CPU serves, the box goes to the player's half at negative z.
            if (!hitIsPlayer1)
                fallAreaCenter.z = -fallAreaCenter.z;

            // Uses the same parity rule as ServeSet, but negates x, so the target box is diagonal
            // to the server's position.
            if (hitIsPlayer1 && scoreManager.GetPlayer1Score % 2 == 0 ||
                !hitIsPlayer1 && scoreManager.GetPlayer2Score % 2 != 0)
                fallAreaCenter.x = -fallAreaCenter.x;
        }
        else
        {
            // After the serve, the whole court around the origin counts. With the defaults that is
            // ±2.6 across and ±6.7 deep.
            fallAreaCenter = Vector3.zero;
            sideMaxPos = defaultSideMaxPos;
            backMaxPos = defaultBackMaxPos + addAdjustment;
        }
    }
    /// <summary>
    /// Initialize overwrites both defaults with the serialized values, so these initial numbers are
    /// replaced as soon as the scene starts.
    /// </summary>
    private float defaultSideMaxPos = 2.6f;
    private float defaultBackMaxPos = 6.1f;
    /// <summary>
    /// These are the live bounds that OutCheck and the Fix methods read. AreaCheck replaces them
    /// for every serve and for every rally after the serve.
    /// </summary>
    [SerializeField] private float sideMaxPos = 2.6f;                  //横当たり場所のマックスを設定
    [SerializeField] private float backMaxPos = 5.94f;                 //奥当たり場所のマックスを設定
    [SerializeField] private Vector3 fallAreaCenter = Vector3.zero;
    private Vector3 fallAreaSize = Vector3.zero;

    //シャトルを打つ権利を持ってるかのチェンジ
    private void HitChange(bool hit)
    {
        hitCheck = hit;
        ShuttleHitCheck();
    }

    //シャトルが到達範囲内か変更
    private void ReachCheckChange(bool reachCheck)
    {
        this.reachCheck = reachCheck;
        ShuttleHitCheck();
    }

    private void ShuttleHitCheck()
    {
        bool hitShuttleMark = true;

        // The hit mark shows only when the player has the hit right, is in reach, and at least one
        // hit has already been made in this rally.
        if (!hitCheck || !reachCheck || !hitIsPlayer1 || rallyCount <= 0)
            hitShuttleMark = false;

        shuttle.HitCheckActive(hitShuttleMark);
    }

    //カメラの移動位置を設定
    public void CameraMove(Vector3 toMovePos, bool centerBack)
    {
        cameraMove.MoveStart(toMovePos, centerBack);
    }

    //落とした場所がOUTかチェック
    public bool OutCheck(Vector3 checkPos)
    {
        bool outCheckReslt = false;
        // A landing is out when it lies outside the rectangle around fallAreaCenter. With
        // full-court bounds, x = 2.7 is out because it is beyond 2.6.
        if (sideMaxPos + fallAreaCenter.x < checkPos.x ||  
            -sideMaxPos + fallAreaCenter.x > checkPos.x ||
            backMaxPos + fallAreaCenter.z < checkPos.z ||  
            -backMaxPos + fallAreaCenter.z > checkPos.z)
            outCheckReslt = true;

        return outCheckReslt;
    }

    //左右の範囲内に戻す
    public float HorizontalPlusFix(float aimPosX)
    {
        float result = 0;

        // Returns a negative shift that pulls an aim point past the right edge back to 0.3 inside
        // it. With side 2.6 and centre 0, an aim at 3.0 returns -0.7.
        float sideMaxLine = sideMaxPos - 0.3f + fallAreaCenter.x;
        if (sideMaxLine >= aimPosX)
            return 0;
        else
        {
            result = sideMaxLine - aimPosX;
        }

        return result;
    }

    public float HorizontalMinusFix(float aimPosX)
    {
        float result = 0;

        // The mirror of the right-edge fix returns a positive shift. With side 2.6, an aim at -3.0
        // returns 0.7.
        float sideMaxLine = -(sideMaxPos - 0.3f) + fallAreaCenter.x;
        if (sideMaxLine <= aimPosX)
            return 0;
        else
            result = sideMaxLine - aimPosX;

        return result;
    }

    //上下の範囲内に戻す
    public float VerticalPlusFix(float aimPosZ)
    {
        float result = 0;

        // The depth fix uses a 0.5 margin. With back 6.7 and centre 0, an aim at 7.0 returns -0.8.
        float backMaxLine = backMaxPos - 0.5f + fallAreaCenter.z;
        if (backMaxLine >= aimPosZ)
            return 0;
        else
        {
            result = backMaxLine - aimPosZ;
        }

        return result;
    }

    public float VerticalMinusFix(float aimPosZ)
    {
        float result = 0;

        // The mirror of the far-edge fix: an aim at -7.0 with back 6.7 returns 0.8.
        float backMaxLine = -(backMaxPos - 0.5f) + fallAreaCenter.z;
        if (backMaxLine <= aimPosZ)
            return 0;
        else
            result = backMaxLine - aimPosZ;

        return result;
    }

    //落下位置からどの端が近いか検索
    public float GetNearOutDifference(Vector3 dropPos)
    {
        float sideLength = 0;   //集計結果の横ライン距離
        float sideMaxLine = 0; //落下位置から一番近い横ライン

        // Which side and back lines are used depends on the drop point's sign around the origin,
        // not around fallAreaCenter.
        if (dropPos.x >= 0)
            sideMaxLine = sideMaxPos + fallAreaCenter.x;
        else
            sideMaxLine = -sideMaxPos + fallAreaCenter.x;

        float backLength = 0; //集計結果の奥ライン距離

        float backMaxLine = 0; //落下位置から一番近い奥ライン

        if (dropPos.z >= 0)
            backMaxLine = backMaxPos + fallAreaCenter.z;
        else
            backMaxLine = -backMaxPos + fallAreaCenter.z;

        // Both distances are absolute, and the smaller of the two is returned.
        sideLength = Mathf.Abs(sideMaxLine - dropPos.x);
        backLength = Mathf.Abs(backMaxLine - dropPos.z);

        // For a drop at (2.4, 0, 1.0) on the full court, the side gap 0.2 beats the back gap 5.7,
        // so 0.2 is returned.
        if(sideLength < backLength)
        {
            return sideLength;
        }

        return backLength;
    }

    //バトル終了
    public IEnumerator Result(int winNumber)
    {
        // Both flags are set so Update stops at once. The debug forced win and loss paths also
        // come in here.
        rallyEnd = true;
        battleEnd = true;
        //リザルト画面表示ー
        string winPlayerName = string.Empty;
        if(winNumber == 0)
        {
            winPlayerName = "You";
            SoundManager.PlayMe(SoundName.Se.ME_ResultWin, 0.2f);
        }
        else
        {
            winPlayerName = "CPU";
            SoundManager.PlayMe(SoundName.Se.ME_ResultLose, 0.2f);
        }

        playEffect.MatchWonByEffe(winPlayerName);
        if(BattleTypeSet == BattleType.Board)
        {
            // On a board win, the win result waits an extra 2 s after the board result.
            boardManager.Result();
            if (winNumber == 0)
            {
                yield return new WaitForSeconds(2f);
                boardManager.WinResult();
            }
        }
        //勝敗演出の終了まで待機
        yield return new WaitForAnimation(playEffect.GetMatchWonBy, 0);

        // History and the rating prompt are sent only when the result screen calls back, with 0 or
        // 1 as the result code.
        result.ResultSet(winNumber, maxGameCount, player2.cpuId, () => 
        {
            SendHistory(winNumber);
            reviewManager.RateCheck(winNumber);
        });

        // The win count is updated right after the result screen is set up and does not wait for
        // its callback.
        if(0 == winNumber)
            ++SaveData.PlayDataWinCount;
    }

    private IEnumerator BonusResult() 
    {
        // Waits one frame before showing the bonus score.
        yield return null;
        bonusResult.ResultSet(bonusModeManager.nowScore);
    }

    //ポーズ
    public void PauseAction(bool pause)
    {
        // Setting this flag alone stops Update, and the dialog is shown or hidden to match it.
        this.pause = pause;
        pauseDialog.gameObject.SetActive(pause);
    }

    //もう一度バトル
    public void PauseFreeMove()
    {
        // Every pause and result button shows an interstitial ad first and runs its scene change
        // in the ad's callback. The pause exits record result code 2 before leaving.
        AdInterstitial.Instance.Show(() => 
        {
            SendHistory(2);
            if (BattleTypeSet == BattleType.Board)
                BattleBoardMove();
            else
                FreeSelectMove();
        });
    }

    //リトライ
    public void PauseReset()
    {
        AdInterstitial.Instance.Show(()=>
        {
            SendHistory(2);
            SceneReset();
        });
    }
    //タイトル画面に戻る
    public void PauseTitle()
    {
        AdInterstitial.Instance.Show(()=>
        {
            SendHistory(2);
            TitleMove();
        });
    }

    //リザルト時にレベルアップ
    public void NextLevel()
    {
        AdInterstitial.Instance.Show(()=>
        {
            switch (BattleTypeSet)
            {
                case BattleType.FreeBattle:
                    // Moves to the next CPU level, clamped to the last master entry, so it stays
                    // put at the highest level.
                    int nextLevel = SaveData.FreeLastSelectNumber + 1;
                    nextLevel = Mathf.Clamp(nextLevel, 0, MstData.CpuMsts.Length - 1);
                    SaveData.FreeLastSelectNumber = nextLevel;
                    break;
            }
            SceneReset();
        });
    }

    //対戦後にバトル画面に戻る
    public void BackButton()
    {
        AdInterstitial.Instance.Show(()=>
        {
            if (BattleTypeSet == BattleType.Board)
                SceneChange.FadeInOut(SceneName.BattleBoard);
            else
                SceneChange.FadeInOut(SceneName.FreeBattle);
        });
    }

    //もう一度バトル
    public void RetryButton()
    {
        AdInterstitial.Instance.Show(()=>
        {
            SceneReset();
        });
    }

    //タイトルに戻る
    public void TitleButton()
    {
        AdInterstitial.Instance.Show(()=>
        {
            SceneChange.FadeInOut(SceneName.Title);
        });
    }

    //バトルをし直す
    public void SceneReset()
    {
        switch (BattleTypeSet)
        {
            case BattleType.FreeBattle:
                // Battle counters go up before the scene is reloaded, so each retry counts as a
                // new battle.
                SaveData.FreeBattleCount++;
                SaveData.DailyFreeBattleCount++;
                break;
        }

        ++SaveData.BattleAllCount;
        ++SaveData.PlayDataBattleCount;
        SceneChange.FadeInOut(SceneName.Game.ToString());
    }

    //タイトル画面に戻る
    public void TitleMove()
    {
        // Time scale is restored before leaving, so a scene loaded after a slowed or frozen one
        // starts at normal speed.
        Time.timeScale = 1f;
        SceneChange.FadeInOut(SceneName.Title.ToString());
    }

    //フリーバトルに戻る
    public void FreeSelectMove()
    {
        Time.timeScale = 1f;
        SceneChange.FadeInOut(SceneName.FreeBattle.ToString());
    }

    //戦闘盤のステージに戻る
    public void BattleBoardMove()
    {
        Time.timeScale = 1f;
        SceneChange.FadeInOut(SceneName.BattleBoard.ToString());
    }

    private void SendHistory(int resultSend) 
    {
        int cpuId = 0;     // CPU id
        int racketId = MstData.RacketIdFromMstNumber(SaveData.SelectRacketNumber);
        // racketId_racketLevel_skillLevel
        string indexString = racketId + "_" + SaveData.GetRacketLevel(racketId) + "_" + SaveData.GetRacketSkillLevel(racketId);
        int getMedal = 0;
        int currentCoin = SaveData.Coin;
        switch (BattleTypeSet)
        {
            case BattleType.None:
                break;
            case BattleType.FreeBattle:
                // FreeBattle choosed stage(CPU level).
                cpuId = player2.cpuId;
                // Medals gained this battle are the current count minus the count at Initialize,
                // kept between 0 and 3.
                getMedal = Mathf.Clamp(SaveData.GetFreeBattleMedal(cpuId) - oldStageMedalSend, 0, 3);
                int allMedalCountSend = AllMedalCount();
                // Coin gain is the difference from the coin total captured in Initialize.
                JALNEDOR.GameHistory.InsertBattleFree(cpuId, resultSend, (int)playTime, SaveData.FreeLastSelectGameTime, 
                    oldStageMedalSend, getMedal, allMedalCountSend, currentCoin - oldCoin, currentCoin, indexString);
                break;
            case BattleType.Board:
                JALNEDOR.GameHistory.InsertBattleBoard(BoardManager.BoardId, resultSend, (int)playTime, SaveData.BattleBoardPlayerLevel, 
                    currentCoin - oldCoin, currentCoin, indexString);
                break;
        }

        // Diamonds are reported once and then reset, so a second SendHistory call does not report
        // them again.
        if(getDiamond != 0)
        {
            JALNEDOR.GameHistory.InsertDiamondGet("ダイアモンドリング", 6, getDiamond, SaveData.Diamond, 0, string.Empty);
            getDiamond = 0;
        }
    }

    private int AllMedalCount() 
    {
        int allCountResult = 0;
        CpuMst[] cpuMsts = MstData.CpuMsts;
        foreach (CpuMst cpuMst in cpuMsts)
            allCountResult += SaveData.GetFreeBattleMedal(cpuMst.id);
        return allCountResult;
    }

    private List<DiamondRing> diamondRings = new List<DiamondRing>();

    private void DiamondRingIns() 
    {
        // Each clone gets the original's parent, scale and local position, so it lines up with the
        // template.
        DiamondRing insRing = Instantiate(diamondRingOriginal);
        insRing.transform.SetParent(diamondRingOriginal.transform.parent);
        insRing.transform.localScale = diamondRingOriginal.transform.localScale;
        Vector3 ringPos = diamondRingOriginal.transform.localPosition;
        // x is random in [-2, 2]. The integer Range(0, 2) returns 0 or 1, so half of the rings are
        // raised to y = 2.5.
        ringPos.x = UnityEngine.Random.Range(-2f, 2f);
        int yPosadd = UnityEngine.Random.Range(0, 2);
        if (yPosadd == 1)
            ringPos.y = 2.5f;
        insRing.transform.localPosition = ringPos;
        insRing.Initialize();
        diamondRings.Add(insRing);
        // The clone is activated here because the original was deactivated in Initialize.
        insRing.gameObject.SetActive(true);
    }

    public void RingVideoShow() 
    {
        // Sound is muted when the video starts and restored from the saved settings when it
        // closes. The reward callback spawns the rings.
        AdReward.Instance.RewardStart(
            RingVideoReward,
            SoundMuteSet,
            VideoCloseAction);
    }

    public void RingVideoCancel() 
    {
        diamondRingAdDialog.Close();
        // Cancelling the ad lifts the pause that Initialize set and plays the CPU intro that was
        // held back.
        pause = false;
        CpuCheckEffect();
    }

    public void RingVideoReward() 
    {
        // The rings are spawned before the pause is lifted, so they are in place when play starts.
        RingVideoAction();
        diamondRingAdDialog.Close();
        pause = false;
        CpuCheckEffect();

        // Any exception from the video history call is discarded, so the reward has already been
        // applied either way.
        try
        {
            var type = JALNEDOR.GameHistory.VideoType.DiamondRingGenerate;
            JALNEDOR.GameHistory.InsertVideo(
                JALNEDOR.GameHistory.VideoTitleArray[(int)type - 1],
                (int)type, 1, 1, 0, 0, 0, string.Empty);
        }
        catch
        {
        }
    }

    public void RingVideoAction() 
    {
        // Spawns as many rings as the server count says; zero or less spawns none.
        int insCountMax = ServerSave.DiamondRingVideoInsCount;
        for (int i = 0; i < insCountMax; i++)
            DiamondRingIns();
    }

    private void VideoCloseAction()
    {
        SoundMuteRelease();
    }

    private void SoundMuteSet()
    {
        SoundManager.Mute.Bgm = true;
        SoundManager.Mute.Se = true;
    }

    private void SoundMuteRelease()
    {
        // Restores mute state from the saved sound settings instead of simply unmuting.
        SoundManager.ConfigSet();
    }

    // ここから下はデバッグ
    private void DebugInitialize()
    {
        if (IsDebug)
        {
            //フラグ取って使いまわし
            debugUis.gameObject.SetActive(debugUiActive);
            subCamera.gameObject.SetActive(subCameraActiveOn);
            subCameraToggle.isOn = subCamera.gameObject.activeSelf;
            trajectoryParent.gameObject.SetActive(trajectoryActiveOn);
            trajectoryParentToggle.isOn = trajectoryParent.gameObject.activeSelf;
            // These handlers read the toggles back into the statics, so flags, toggles and objects
            // end up agreeing.
            SubCameraActiveChange();
            TrajectoryParentActiveChange();

            //ボールの大きさ
            defaultSizeShuttle.gameObject.SetActive(defaultSizeShuttleActive);
            defaultSizeShuttleToggle.isOn = defaultSizeShuttle.gameObject.activeSelf;
        }
        else
        {
            subCamera.gameObject.SetActive(false);
            trajectoryParent.gameObject.SetActive(false);
            defaultSizeShuttle.gameObject.SetActive(false);
        }
    }

    public void SubCameraActiveChange()
    {
        subCameraActiveOn = subCameraToggle.isOn;
        subCamera.gameObject.SetActive(subCameraActiveOn);
    }

    public void TrajectoryParentActiveChange()
    {
        trajectoryActiveOn = trajectoryParentToggle.isOn;
        trajectoryParent.gameObject.SetActive(trajectoryActiveOn);
    }

    public void DefaultSizeShuttleCheck() 
    {
        defaultSizeShuttle.gameObject.SetActive(defaultSizeShuttleToggle.isOn);
    }

    public void ForcedWin()
    {
        rallyEnd = true;
        // The score manager is forced into a finished state before Result shows the player as
        // winner.
        scoreManager.ForcedWin();
        StartCoroutine(Result(0));
    }

    public void ForcedLose()
    {
        rallyEnd = true;
        scoreManager.ForcedLose();
        StartCoroutine(Result(1));
    }

    public void Player1PointAdd()
    {
        // A debug point goes through the normal rally end, with the same statistics, score and
        // serve handling.
        RallyEnd(true);
    }

    public void Player2PointAdd()
    {
        RallyEnd(false);
    }

    public void DebugUiActiveChange()
    {
        debugUiActive = !debugUiActive;
        debugUis.gameObject.SetActive(debugUiActive);
    }

    public void TutorialEnd()
    {
        // The tutorial status and end flag are written only the first time. Later calls just
        // return to the title.
        if (0 == SaveData.TutorialEnd) 
        {  
            SaveData.TutorialStatusNum = 100;
            SaveData.TutorialEnd = 1;
        }
        SceneChange.FadeInOut(SceneName.Title);
    }
}
