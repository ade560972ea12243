/*
 * Runs the free battle CPU select screen. CPU master rows are shown in pages of nodeMaxCount, with
 * page tabs, game-time choices and a medal total. Initialize restores the last CPU and game-time
 * choices from SaveData. It builds the tabs before the CPU nodes because that step sets
 * cpuGroupNumber, which decides which CPUs fill the fixed pool of nodes. Choosing a page refills
 * or hides the same nodes, and each choice is saved at once so the next visit restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;


public class FreeBattleManager : MonoBehaviour {

    [SerializeField] FreeEnemySelectNode selectNodeOriginal; //Cpu選択オリジナル
    /// <summary>
    /// Page size: the number of CPU nodes built and the number of CPUs per group.
    /// </summary>
    [SerializeField] int nodeMaxCount = 25;//ノードの最大表示数
    [SerializeField] FreeLevelGroupNode groupNodeOriginal; //レベルグループオリジナル
    [SerializeField] Text levelText; //レベルグループテキスト
    
    [SerializeField] FreeGameTimeNode gameTimeNodeOriginal; //試合時間オリジナル
    [SerializeField] Text gameTimeText; //試合時間テキスト

    [SerializeField] RacketSet racketSet; //所持してるラケットのデータ

    int selectCpuNumber; //選択CpuNumber
    int cpuGroupNumber; //CPUグループNumber
    int selectGameTime; //選択した試合時間
    [SerializeField] Text allMedalText; //使用できるメダル数

    [SerializeField] GameObject debugParent;

    List<FreeEnemySelectNode> selectNodes = new List<FreeEnemySelectNode>();
    List<FreeLevelGroupNode> groupNodes = new List<FreeLevelGroupNode>();
    List<FreeGameTimeNode> gameTimeNodes = new List<FreeGameTimeNode>();

    private void Start()
    {
        if (TitleManager.ScreenFix)
        {
            Screen.SetResolution(TitleManager.ScreenWidth, TitleManager.ScreenHeight, true);
        }
        Initialize();
    }
    private void Initialize()
    {
        SoundManager.PlayBgm(SoundName.Bgm.BGM_FreeSelect);
        //--------
        selectCpuNumber = SaveData.FreeLastSelectNumber;
        //----------
        DebugInitialize();
        EnemyGroupLevelIns();
        GameTimeNodeIns();
        EnemySelectIns();
        AllMedalCount();
        //----------
        racketSet.RacketDataSet(MstData.RacketMsts[SaveData.SelectRacketNumber]);
    }
    private void EnemySelectIns()
    {
        selectNodeOriginal.gameObject.SetActive(true);
        for (int i = 0; i < nodeMaxCount; i++)
        {
            FreeEnemySelectNode clone = Instantiate(selectNodeOriginal);
            clone.transform.SetParent(selectNodeOriginal.transform.parent);
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = Vector3.one;
            EnemyNodeUpdate(clone,i);
            selectNodes.Add(clone);
        }
        selectNodeOriginal.gameObject.SetActive(false);
    }
    private void EnemyNodeUpdate(FreeEnemySelectNode node,int nodeNum)
    {
        CpuMst[] mstCpus = MstData.CpuMsts;
        // Index is page times page size plus slot. Example: size 25, group 2 and slot 3 give 53,
        // and a node past the end of the master list is hidden.
        int cpuIndex = nodeMaxCount * cpuGroupNumber + nodeNum;
        if (cpuIndex < mstCpus.Length)
        {
            node.NodeSet(mstCpus[cpuIndex], nodeNum,selectCpuNumber);
            node.gameObject.SetActive(true);
        }
        else { node.gameObject.SetActive(false); }
    }
    public void CpuSelect(int cpuNum)
    {
        selectCpuNumber = cpuNum;
        SaveData.FreeLastSelectNumber = selectCpuNumber;
        for (int i = 0; i < selectNodes.Count; i++)
        {
            selectNodes[i].SelectCheck(selectCpuNumber);
        }
    }
    private void AllMedalCount()
    {
        allMedalText.text = SaveData.AllMedalCount().ToString();
    }
    private void EnemyGroupLevelIns()
    {
        int mstLength = MstData.CpuMsts.Length;
        // Ceiling division: 60 CPUs at 25 per page give 2 with remainder 10, so 3 groups.
        int groupCount = mstLength / nodeMaxCount;
        if ((mstLength % (float)nodeMaxCount) != 0)
        {
            groupCount++;
        }
        groupNodeOriginal.gameObject.SetActive(true);
        for (int i = 0; i < groupCount; i++)
        {
            FreeLevelGroupNode clone = Instantiate(groupNodeOriginal);
            clone.transform.SetParent(groupNodeOriginal.transform.parent);
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;
            clone.LevelGroupSet(i, nodeMaxCount);
            groupNodes.Add(clone);
        }
        groupNodeOriginal.gameObject.SetActive(false);
        // The saved CPU number picks its page, so 53 with page size 25 opens group 2.
        cpuGroupNumber = selectCpuNumber / nodeMaxCount;
        groupNodes[cpuGroupNumber].GroupSelect();
    }
    public void LevelGroupSelect(int groupNum, string levelTextSt)
    {//グループ選択
        cpuGroupNumber = groupNum;
        //--------
        //表示CPUノードを再更新
        levelText.text = levelTextSt;
        // The existing nodes are reused and refilled for the new page; none are created or
        // destroyed.
        for (int i = 0; i < selectNodes.Count; i++)
        {
            EnemyNodeUpdate(selectNodes[i], i);
        }
        //--------
        //見た目だけ予選択フレームをオフ
        for (int i = 0; i < groupNodes.Count; i++)
        {
            groupNodes[i].SelectFrameCheck(cpuGroupNumber);
        }
    }
    private void GameTimeNodeIns()
    {
        selectGameTime = SaveData.FreeLastSelectGameTime;
        gameTimeNodeOriginal.gameObject.SetActive(true);
        for (int i = 0; i < MstData.FreeBattleMsts.Length; i++)
        {
            FreeGameTimeNode clone = Instantiate(gameTimeNodeOriginal);
            clone.transform.SetParent(gameTimeNodeOriginal.transform.parent);
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;
            clone.GameTimeNodeSet(i);
            gameTimeNodes.Add(clone);
        }
        gameTimeNodeOriginal.gameObject.SetActive(false);
        // The saved game-time number is used directly as an index into the created nodes.
        gameTimeNodes[selectGameTime].GameTimeSelect();
    }
    public void GameTimeSelect(int gameTimeNum, string gameTimeTextSt)
    {
        selectGameTime = gameTimeNum;
        SaveData.FreeLastSelectGameTime = selectGameTime;
        gameTimeText.text = gameTimeTextSt;
        for (int i = 0; i < gameTimeNodes.Count; i++)
        {
            gameTimeNodes[i].SelectFrameCheck(selectGameTime);
        }
    }
    public void GameSettingHierarchySet(GameObject setObje)
    {
        setObje.transform.SetSiblingIndex(1);
    }
    public void BattleStart()
    {
        GameController.BattleTypeSet = GameController.BattleType.FreeBattle;
        // Four play counters are bumped before the game scene loads.
        SaveData.FreeBattleCount++;
        SaveData.BattleAllCount++;
        SaveData.DailyFreeBattleCount++;
        SaveData.PlayDataBattleCount++;
        SceneChange.FadeInOut(SceneName.Game);
    }
    public void RacketSelectMove()
    {
        RacketSelectManager.backSceneName = SceneName.FreeBattle;
        SceneChange.FadeInOut(SceneName.RacketSelect);
    }
    public void AchieveMove()
    {
        AchievementManager.BackScene = SceneName.FreeBattle;
        SceneChange.FadeInOut(SceneName.Achievement);
    }
    private void DebugInitialize()
    {
        debugParent.gameObject.SetActive(GameController.IsDebug);
        if (GameController.IsDebug)
        {

        }
    }
}
