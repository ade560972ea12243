/*
 * Applies the chosen board inside the game scene. Initialize loads the board and mission rows from
 * the static BoardId, sets the match's point and game counts, and hands back the CPU id.
 * StartCheck applies the mission rule to a racket or to the score and sets up the mission UI.
 * BoardUpdate and MissionFailureCheck follow time-limit missions against the game clock. WinResult
 * grants experience, clears the saved board list so the select screen draws a new one, and
 * animates the gauge through any level-ups.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class BoardManager : MonoBehaviour
{

    [SerializeField] GameController gameController;
    [SerializeField] ScoreManager scoreManager;
    [SerializeField] Racket player1; //自分
    [SerializeField] Racket player2; //相手

    ShuttleTrajectoryPrediction trajectoryPrediction;
    /// <summary>
    /// Set by BattleBoardSelectManager.BattleStart before the game scene loads.
    /// </summary>
    public static int BoardId = 0;
    BoardMst boardMst;
    BoardMissionMst boardMissionMst;
    bool timeCheck;
    [SerializeField] GameObject battleBoardUiParent;
    [SerializeField] GameObject timerParent;
    [SerializeField] GameObject conditionsParent;
    [SerializeField] Text restTimeCheckText;
    [SerializeField] Text conditionCheckText;
    [SerializeField] GameObject resultExpDialog;
    [SerializeField] Text addText;
    [SerializeField] Text levelText;
    [SerializeField] Image addMeter;
    [SerializeField] Image meter;
    [SerializeField] GameObject levelUpParticle;
    int count; //経験値減算カウント
    /// <summary>
    /// Experience added to the animated gauge each frame.
    /// </summary>
    [SerializeField] float expGaugeSpeed = 1; //経験値ゲージ自動増減の速度

    public void Initialize(ShuttleTrajectoryPrediction useTrajectoryPrediction, out int cpuId)
    {
        boardMst = MstData.GetBoardMstFromId(BoardId);
        boardMissionMst = MstData.GetBoardMissionMstFromId(boardMst.boardMissionId);
        gameController.pointCount = boardMst.pointCount;
        gameController.maxGameCount = boardMst.gameCount;
        cpuId = boardMst.cpuId;
        //--------------
        gameObject.SetActive(true);
    }
    public void BoardUpdate()
    {
        if (timeCheck)
        {
            // Remaining seconds are clearCount minus play time, truncated, and any negative value
            // is shown as -1.
            int restTimeCheck = (int)(boardMissionMst.clearCount - gameController.GetPlayTime);
            if (restTimeCheck < 0) { restTimeCheck = -1; }
            restTimeCheckText.text = TimeCheck.MinutesTimeStringCheck(restTimeCheck);
        }
    }
    public void WinResult()
    {
        //経験値獲得
        int oldExp = SaveData.BattleBoardPlayerExp;
        int oldLevel = SaveData.BattleBoardPlayerLevel;
        // Experience is stored before ExpCheckLevel is called, and the result is saved as the new
        // level.
        SaveData.BattleBoardPlayerExp = oldExp + boardMst.rewardExp;
        int nowLevel = SaveData.ExpCheckLevel();
        SaveData.BattleBoardPlayerLevel = nowLevel;
        //挑戦済みデータ初期化
        SaveData.BoardPlayList = string.Empty;
        SaveData.BoardUpdateTime = string.Empty;
        //----------
        StartCoroutine(ExpGaugeSet(oldExp,SaveData.BattleBoardPlayerExp,oldLevel,nowLevel));
    }
    private IEnumerator ExpGaugeSet(float oldExp,float nowExp,int oldLevel, int nowLevel)
    {
        // addMeter shows the target experience while meter climbs from the old value toward it.
        // Example: thresholds {0, 100, 250}, old 90, new 120 and speed 1: meter fills 90 to 100,
        // the level turns to 2, the range becomes 100 to 250, and the climb goes on to 120.
        int setGaugeLevel = oldLevel;
        resultExpDialog.gameObject.SetActive(true);
        levelText.text = setGaugeLevel.ToString();
        int[] mstExp = MstData.BattleBoardNeedExp;
        int minGaugeExp = mstExp[setGaugeLevel - 1];
        int maxGaugeExp;
        if(setGaugeLevel < mstExp.Length)
        {
            maxGaugeExp = mstExp[setGaugeLevel];
        }
        else { maxGaugeExp = minGaugeExp; }
        int difference = maxGaugeExp - minGaugeExp;
        float checkExpValue = nowExp - minGaugeExp; //経験値の値
        GaugeAction.GaugeFillAmount(checkExpValue, difference, addMeter);
        float checkExp = oldExp;
        checkExpValue = checkExp - minGaugeExp; //経験値の値
        GaugeAction.GaugeFillAmount(checkExpValue, difference, meter);
        yield return new WaitForSeconds(1);
        int count = 0;
        while (checkExp < nowExp)
        {
            // The loop stops after 500 counted steps wherever checkExp has reached.
            if(500 <= count) { break; }
            checkExp += 1 * expGaugeSpeed;
            checkExpValue = checkExp - minGaugeExp; //経験値の値
            GaugeAction.GaugeFillAmount(checkExpValue, difference, meter);
            yield return null;
            if(maxGaugeExp <= checkExp)
            {
                setGaugeLevel++;
                // Past the player's new level the increment is undone and no particle plays;
                // continue also skips count++.
                if(nowLevel < setGaugeLevel)
                {
                    setGaugeLevel = nowLevel;
                    continue;
                }
                else
                {
                    //ゲージが満タンまでいったから演出
                    GameObject cloneParticle = Instantiate(levelUpParticle);
                    cloneParticle.transform.SetParent(levelUpParticle.transform.parent);
                    cloneParticle.transform.localPosition = levelUpParticle.transform.localPosition;
                    cloneParticle.transform.localScale = levelUpParticle.transform.localScale;
                    cloneParticle.gameObject.SetActive(true);
                    // The clone is destroyed 1.5 seconds after this half-second pause.
                    yield return new WaitForSeconds(0.5f);
                    Destroy(cloneParticle, 1.5f);
                    levelText.text = setGaugeLevel.ToString();
                    minGaugeExp = mstExp[setGaugeLevel - 1];
                    if (setGaugeLevel < mstExp.Length)
                    {
                        maxGaugeExp = mstExp[setGaugeLevel];
                    }
                    else { maxGaugeExp = minGaugeExp; }
                    difference = maxGaugeExp - minGaugeExp;
                    // addMeter is redrawn against the new level's range.
                    checkExpValue = nowExp - minGaugeExp; //経験値の値
                    GaugeAction.GaugeFillAmount(checkExpValue, difference, addMeter);
                }
            }
            count++;
        }
        yield return new WaitForSeconds(1.5f);
        resultExpDialog.gameObject.SetActive(false);
    }
    public void StartCheck()
    {
        // Only TimeLimit changes to the timer view; every other mission shows its condition text.
        bool nomalScore = true;
        switch (boardMissionMst.missionType)
        {
            case MissionType.TimeLimit:
                nomalScore = false;
                timeCheck = true;
                restTimeCheckText.text = TimeCheck.MinutesTimeStringCheck(boardMissionMst.clearCount - 1);
                break;
            case MissionType.Handicap:
                scoreManager.ScoreHandicapSet(true, boardMissionMst.clearCount);
                break;
            case MissionType.StaminaDown:
                float defaultStam = player1.DefaultStamina;
                // clearCount is a percentage cut. Example: default 100 and clearCount 30 give 70
                // stamina.
                float downStam = defaultStam * (1f - (boardMissionMst.clearCount / 100f));
                player1.StaminaSet(downStam);
                break;
            case MissionType.SkillSealed:
                // Sealing sets the same four values for either racket: player1 here, player2 under
                // CpuSkillSealed.
                player1.skillStartTurn = 100000;
                player1.skillEndTurn = 100000;
                player1.skillOn = false;
                player1.SkillOff();
                break;
            case MissionType.CpuWeakening:
                player2.DefaultStatusPercentSet(boardMissionMst.clearCount);
                break;
            case MissionType.CpuSkillSealed:
                player2.skillStartTurn = 100000;
                player2.skillEndTurn = 100000;
                player2.skillOn = false;
                player2.SkillOff();
                break;
            default:
                break;
        }
        conditionsParent.gameObject.SetActive(nomalScore);
        timerParent.gameObject.SetActive(!nomalScore);
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            conditionCheckText.text = boardMissionMst.missionTextJp;
        }
        else { conditionCheckText.text = boardMissionMst.missionTextEn; }
        battleBoardUiParent.gameObject.SetActive(true);
    }
    public void Result()
    {
        conditionsParent.gameObject.SetActive(false);
        timerParent.gameObject.SetActive(false);
    }
    public bool MissionFailureCheck()
    {//ミッションを失敗したか
        bool failure = false;
        switch (boardMissionMst.missionType)
        {
            case MissionType.TimeLimit:
                // The battleEnd check means no result starts once the battle has already ended.
                if (boardMissionMst.clearCount - gameController.GetPlayTime <= 0 && !gameController.battleEnd)
                {
                    StartCoroutine(gameController.Result(1));
                    failure = true;
                }
                break;
            default:
                break;
        }
        return failure;
    }
}
