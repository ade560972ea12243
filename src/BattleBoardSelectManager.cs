/*
 * Runs the battle board selection screen: it shows the player's board level and experience gauge,
 * lists a few boards for that level, and counts down to the next automatic redraw. Start sets the
 * level before building nodes because InsBoardPlayList filters master boards by nowLevel.
 * BoardSelectNodeIns destroys the old nodes and starts a coroutine. The coroutine takes the server
 * time, or the local clock if that fails, and either reuses the saved list or draws a new one. The
 * saved list is kept in SaveData as underscore-joined ids plus a draw time. Update forces a redraw
 * when the countdown reaches zero, a diamond payment forces the same redraw, and BattleStart
 * passes the chosen board id to BoardManager through its static field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class BattleBoardSelectManager : MonoBehaviour
{

    [SerializeField] private BattleBoardSelectNode selectNodeOriginal;
    [SerializeField] private Text playerLevelText;
    [SerializeField] private Image playerExpImage;
    [SerializeField] private Text restUpdateTimeText;
    [SerializeField] RacketSet racketSet;
    [SerializeField] DialogOpenClose boardUpdateDialog;
    [SerializeField] Text useDiamondText;
    [SerializeField] DialogOpenClose notEnoughDialog;
    [SerializeField] Text notEnoughDesText;
    /// <summary>
    /// Upper bound on boards drawn per refresh; fewer are shown when the level has fewer
    /// candidates.
    /// </summary>
    int boardMaxList = 3;
    /// <summary>
    /// Clamped player level, written by LevelUiSet and read by InsBoardPlayList as the board
    /// filter, so LevelUiSet has to run first.
    /// </summary>
    int nowLevel = 1;
    List<BattleBoardSelectNode> battleBoardSelectNodeList = new List<BattleBoardSelectNode>();
    BoardMst selectBoardMst;
    /// <summary>
    /// Seconds left until the list is redrawn; BoardPlayListSet overwrites it, and
    /// ForceUpdateDialogOn uses it to price a paid refresh.
    /// </summary>
    [SerializeField] float restUpdateTime = 999999;
    /// <summary>
    /// Stays off until a list has been built, and is cleared at zero so only one forced redraw
    /// starts.
    /// </summary>
    bool timeCount;

    /// <summary>
    /// Price fixed when the refresh dialog opens; BoardUpdateUseDia and NotEnoughDiaMove both reuse
    /// this stored value.
    /// </summary>
    int useDiamond;

    [SerializeField] GameObject debugParent;

    void Start()
    {
        debugParent.gameObject.SetActive(GameController.IsDebug);
        //----------
        LevelUiSet();
        BoardSelectNodeIns();
        //----------
        racketSet.RacketDataSet(MstData.RacketMsts[SaveData.SelectRacketNumber]);
    }
    private void Update()
    {
        if (timeCount)
        {
            // Unscaled time keeps the countdown running even while Time.timeScale is 0.
            restUpdateTime -= Time.unscaledDeltaTime;
            restUpdateTimeText.text = TimeCheck.MinutesTimeStringCheck(restUpdateTime);
            if (restUpdateTime <= 0)
            {
                // Cleared before the redraw so later frames do not start more coroutines while the
                // new list is loading; BoardPlayListSet turns it back on.
                timeCount = false;
                BoardSelectNodeIns(true);
            }
        }
    }
    private void LevelUiSet()
    {
        int[] mstNeedExp = MstData.BattleBoardNeedExp;
        //--------
        nowLevel = SaveData.BattleBoardPlayerLevel;
        // The clamp keeps both nowLevel - 1 and nowLevel inside the need-exp table used below.
        nowLevel = Mathf.Clamp(nowLevel, 1, mstNeedExp.Length);
        playerLevelText.text = nowLevel.ToString();
        //--------
        int gaugeMinExp = mstNeedExp[nowLevel - 1];
        int gaugeMaxExp;
        // The gauge spans this level's threshold to the next one, and the top level has a
        // zero-width range. Example: thresholds {0, 100, 250}, level 2 and 160 exp give min 100,
        // max 250, count 150 and amount 60.
        if (nowLevel < mstNeedExp.Length)
        {
            gaugeMaxExp = mstNeedExp[nowLevel];
        }
        else
        {
            gaugeMaxExp = gaugeMinExp;
        }
        int gaugeCount = gaugeMaxExp - gaugeMinExp;
        int gaugeExpAmount = SaveData.BattleBoardPlayerExp - gaugeMinExp;
        //--------
        GaugeAction.GaugeFillAmount(gaugeExpAmount, gaugeCount, playerExpImage);
    }
    public void BoardSelectNodeIns(bool forceChange = false)
    {
        // Old clones are destroyed first so the coroutine's new nodes do not pile up next to them
        // in the list or the layout.
        if (0 < battleBoardSelectNodeList.Count)
        {
            for (int i = 0; i < battleBoardSelectNodeList.Count; i++)
            {
                Destroy(battleBoardSelectNodeList[i].gameObject);
            }
            battleBoardSelectNodeList = new List<BattleBoardSelectNode>();
        }
        StartCoroutine(BoardInsAction(forceChange));
    }
    private IEnumerator BoardInsAction(bool forceChange)
    {
        MainManager.Loading(true,30);

        yield return new WaitForSeconds(0.1f);
        bool getTimeSuccess;
        // The returned time is turned into text and parsed back into a DateTime before use.
        string serverDateTime = MainManager.Instance.GetNowDateTime(out getTimeSuccess).ToString();
        if (getTimeSuccess)
        {
            BoardPlayListSet(DateTime.Parse(serverDateTime), forceChange);
            MainManager.Loading(false,30);
        }
        else
        {
            BoardPlayListSet(DateTime.Now, forceChange);
            MainManager.Loading(false,30);
        }
    }
    private void BoardPlayListSet (DateTime nowTime,bool forceChange)
    {
        List<BoardMst> insBoardMstList;
        string saveDataTimeSt = SaveData.BoardUpdateTime;
        // A new list is drawn when forced, or when the saved time or saved ids are empty;
        // BoardManager.WinResult clears both after a win.
        if (forceChange || string.IsNullOrEmpty(saveDataTimeSt) || string.IsNullOrEmpty(SaveData.BoardPlayList))
        {//【ボードが新規に作成された時 か ボードを強制的に更新する時】
            insBoardMstList = InsBoardPlayList(nowTime);
            restUpdateTime = ServerSave.BoardChangeTime;
        }
        else
        {
            // Expiry is the saved draw time plus BoardChangeTime seconds. Example: drawn at
            // 10:00:00 with 3600 expires at 11:00:00, so at 10:45:00 restUpdateTime becomes 900
            // and the saved ids are reused.
            DateTime saveDataTime = DateTime.Parse(saveDataTimeSt);
            saveDataTime += new TimeSpan(0, 0, 0, ServerSave.BoardChangeTime);
            if (saveDataTime <= nowTime)
            {
                insBoardMstList = InsBoardPlayList(nowTime);
                restUpdateTime = ServerSave.BoardChangeTime;
            }
            else
            {
                TimeSpan restSpan = saveDataTime - nowTime;
                restUpdateTime = (float)restSpan.TotalSeconds;
                insBoardMstList = GetBoardPlayList();
            }
        }
        // The template is enabled only while cloning so the clones start active, and it is hidden
        // again after the loop.
        selectNodeOriginal.gameObject.SetActive(true);
        for (int i = 0; i < insBoardMstList.Count; i++)
        {
            BattleBoardSelectNode clone = Instantiate(selectNodeOriginal);
            clone.transform.SetParent(selectNodeOriginal.transform.parent);
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;
            battleBoardSelectNodeList.Add(clone);
            // Index i becomes the node's number for BoardSelect, and only the first node starts
            // framed, matching selectBoardMst below.
            clone.Initialize(insBoardMstList[i], i, i == 0);
        }
        // This assumes the master data has at least one board for the current level; with none,
        // indexing the first entry throws.
        selectBoardMst = insBoardMstList[0];
        selectNodeOriginal.gameObject.SetActive(false);
        restUpdateTimeText.text = TimeCheck.MinutesTimeStringCheck(restUpdateTime);
        // Starts the countdown in Update only once nodes and text are in place.
        timeCount = true;
    }
    /// <summary>
    /// Draws up to boardMaxList boards at the player's level, skipping any in the current saved
    /// list so a refresh does not repeat the same set, unless the level has no other boards. The
    /// ids and the draw time are saved.
    /// </summary>
    private List<BoardMst> InsBoardPlayList(DateTime insTime)
    {
        // Candidates are gathered into mstBoards, and the final picks into insBoardMsts.
        List<BoardMst> insBoardMsts = new List<BoardMst>();
        List<BoardMst> mstBoards = new List<BoardMst>();
        //----------
        BoardMst[] mstBoardMsts = MstData.BoardMsts;
        List<BoardMst> saveBoardMsts = new List<BoardMst>();
        if (!string.IsNullOrEmpty(SaveData.BoardPlayList))
        {
            saveBoardMsts = GetBoardSaveData();
        }
        for (int i = 0; i < mstBoardMsts.Length; i++)
        {
            bool listEqual = false;
            for(int j = 0; j < saveBoardMsts.Count; j++)
            {
                if(saveBoardMsts[j] == mstBoardMsts[i])
                {
                    listEqual = true;
                    break;
                }
            }
            // Boards in the saved list are skipped before the level test, so a refresh prefers
            // boards not shown last time.
            if (listEqual) { continue; }
            if (nowLevel == mstBoardMsts[i].boardLevel)
            {
                mstBoards.Add(mstBoardMsts[i]);
            }
        }
        // レベルのボードが全て表示中で除くと残らない時は、表示中のものからまた選ぶ
        if (mstBoards.Count == 0)
        {
            mstBoards = new List<BoardMst>(Array.FindAll(mstBoardMsts, mst => nowLevel == mst.boardLevel));
        }
        // Draw without replacement: each pick is removed from mstBoards, so no board appears
        // twice. The counter caps the loop at 500 passes.
        if (boardMaxList < mstBoards.Count)
        {
            int count = 0;
            while (insBoardMsts.Count < boardMaxList)
            {
                count++;
                int insNum = UnityEngine.Random.Range(0, mstBoards.Count);
                insBoardMsts.Add(mstBoards[insNum]);
                mstBoards.RemoveAt(insNum);
                if (500 <= count)
                {
                    break;
                }
            }
        }
        else
        {
            // With boardMaxList or fewer candidates, every candidate is shown in master-data
            // order.
            insBoardMsts = mstBoards;
        }
        // Saving the ids and the draw time here lets later visits within the window reuse this
        // draw instead of rolling again.
        SetBoardSaveData(insBoardMsts);
        SaveData.BoardUpdateTime = insTime.ToString();
        return insBoardMsts;
    }
    private List<BoardMst> GetBoardPlayList()
    {
        return GetBoardSaveData();
    }
    private List<BoardMst> GetBoardSaveData()
    {
        List<int> boardIds = new List<int>();
        // Splits the saved text on underscores, parses each id and looks up its master row,
        // keeping the saved order. Example: "12_7_30" yields three boards.
        string[] boardIdStrings = SaveData.BoardPlayList.Split('_');
        for (int i = 0; i < boardIdStrings.Length; i++)
        {
            boardIds.Add(int.Parse(boardIdStrings[i]));
        }
        List<BoardMst> saveBoardMsts = new List<BoardMst>();
        for(int i = 0; i < boardIds.Count;i++)
        {
            saveBoardMsts.Add(MstData.GetBoardMstFromId(boardIds[i]));
        }
        return saveBoardMsts;
    }
    private void SetBoardSaveData(List<BoardMst> boardPlayList)
    {
        // Example: ids 12, 7 and 30 join to "12_7_30", while an empty list saves an empty string,
        // which BoardPlayListSet treats as no saved list.
        string saveBoardPlayList = string.Empty;
        for (int i = 0; i < boardPlayList.Count; i++)
        {
            saveBoardPlayList += boardPlayList[i].id.ToString();
            if (i != boardPlayList.Count - 1) { saveBoardPlayList += "_"; }
        }
        SaveData.BoardPlayList = saveBoardPlayList;
    }
    public void ForceUpdateDialogOn()
    {
        // Charges per started minute, since the sum is truncated after adding one. Example: 150 s
        // gives (int)(2.5 + 1) = 3 minutes, and 59 s gives 1 minute, each times
        // BoardUseDiamoneMinute.
        useDiamond = ServerSave.BoardUseDiamoneMinute * (int)(restUpdateTime / 60 + 1);
        useDiamondText.text = useDiamond.ToString();
        boardUpdateDialog.gameObject.SetActive(true);
    }
    public void BoardUpdateUseDia()
    {
        // Compares against the price stored when the dialog opened; it is not recomputed while the
        // countdown continues.
        if (SaveData.Diamond < useDiamond)
        {//ダイアモンドが足りない時
            notEnoughDialog.gameObject.SetActive(true);
            string itemCountString = "ダイアモンド";
            if (Language.NowLanguage == Language.LANGUAGE.English) { itemCountString = "Diamond"; }
            notEnoughDesText.text = string.Format(Localization.GetText("52"),itemCountString);
        }
        else
        {//ダイアモンドが足りている時
            // Diamonds are taken before the forced redraw, which resets restUpdateTime to the full
            // BoardChangeTime.
            SaveData.Diamond -= useDiamond;
            SaveData.DailyUseDiamond += useDiamond;
            BoardSelectNodeIns(true);
            boardUpdateDialog.gameObject.SetActive(false);
            JALNEDOR.GameHistory.InsertDiamondUse("対戦ボード", 3, useDiamond, SaveData.Diamond, 0, string.Empty);
        }
    }
    public void NotEnoughDiaMove()
    {
        ShopManager.InitializeDiaShop = true;
        // The shop gets the shortfall between the stored price and the current diamond balance.
        ShopManager.UsePrice = useDiamond - SaveData.Diamond;
        SceneChange.FadeInOut(SceneName.Shop);
    }
    public void BoardSelect(int nodeNum)
    {
        // nodeNum matches the list index because each node was initialized with its loop index i.
        selectBoardMst = battleBoardSelectNodeList[nodeNum].GetBoardMst;
        for (int i = 0; i < battleBoardSelectNodeList.Count; i++)
        {
            battleBoardSelectNodeList[i].SelectFrameSet(i == nodeNum);
        }
    }
    public void TitleMove()
    {
        SceneChange.FadeInOut(SceneName.Title);
    }
    public void RacketSelectMove()
    {
        RacketSelectManager.backSceneName = SceneName.BattleBoard;
        SceneChange.FadeInOut(SceneName.RacketSelect);
    }
    public void AchievementMove()
    {
        AchievementManager.BackScene = SceneName.BattleBoard;
        SceneChange.FadeInOut(SceneName.Achievement);
    }
    public void BattleStart()
    {
        GameController.BattleTypeSet = GameController.BattleType.Board;
        // BoardManager.Initialize reads this static id after the scene change.
        BoardManager.BoardId = selectBoardMst.id;
        SaveData.DailyBattleBoardCount++;
        SceneChange.FadeInOut(SceneName.Game);
    }
}
