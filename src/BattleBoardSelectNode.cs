/*
 * One board card in the selection list. The manager calls Initialize on each clone; it looks up
 * the mission and CPU master rows for the board and fills the texts and icons. Tapping sends the
 * card's index back so the manager can move the selection frame on every card.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleBoardSelectNode : MonoBehaviour
{

    /// <summary>
    /// A manager reference serialized outside the template's own hierarchy is kept by Instantiate,
    /// so every clone calls the same manager.
    /// </summary>
    [SerializeField] BattleBoardSelectManager battleBoardSelectManager;
    [SerializeField] Text missionDetailText;
    [SerializeField] GameObject gimmickParent;
    [SerializeField] Text gimmickDetailText;
    [SerializeField] Image gimmickIcon;
    [SerializeField] Sprite[] gimmickSprite;
    [SerializeField] Image racketIcon;
    [SerializeField] Text cpuLevelText;
    [SerializeField] Text gameTimeText;
    [SerializeField] Image rewardIcon;
    [SerializeField] Sprite[] rewardSprites;
    [SerializeField] Text rewardVolumeText;
    [SerializeField] Image selectFrame;
    /// <summary>
    /// List index assigned by the manager, sent back through SelectButton.
    /// </summary>
    int nodeNum;
    BoardMst boardMst;
    BoardMissionMst boardMissionMst;
    CpuMst cpuMst;
    public BoardMst GetBoardMst { get { return boardMst; } }
    public void Initialize(BoardMst boardMst, int nodeNum, bool select)
    {
        this.nodeNum = nodeNum;
        this.boardMst = boardMst;
        this.boardMissionMst = MstData.GetBoardMissionMstFromId(boardMst.boardMissionId);
        this.cpuMst = MstData.GetCpuMstFromId(boardMst.cpuId);
        //-------
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            missionDetailText.text = boardMissionMst.missionTextJp; //クエスト内容
        }
        else
        {
            missionDetailText.text = boardMissionMst.missionTextEn; //クエスト内容
        }
        gimmickDetailText.text = Gimmick.GetGimmickName(boardMst.gimmickNum); //ギミック名
        // gimmickNum serves as both the name key and the sprite index.
        gimmickIcon.sprite = gimmickSprite[boardMst.gimmickNum]; //ギミックアイコン
        racketIcon.sprite = ModelInfomation.Instance.GetRacketSprite(cpuMst.racketId); //ラケットアイコン
        // The CPU's id is what is shown as its level.
        cpuLevelText.text = "Lv." + cpuMst.id.ToString(); //CPUレベル
        gameTimeText.text = string.Format(Localization.GetText("60"),boardMst.pointCount, boardMst.gameCount); //試合時間
        // If the reward index has no sprite, an error is logged and the icon keeps the template's
        // sprite.
        if (boardMst.rewardNum < rewardSprites.Length)
        {
            rewardIcon.sprite = rewardSprites[boardMst.rewardNum]; //報酬アイコン
        }
        else { Debug.LogError("報酬画像が入っていない"); }
        rewardVolumeText.text = boardMst.rewardVolume.ToString(); //報酬数
        SelectFrameSet(select);
    }
    public void NodeUpdate()
    {

    }
    public void SelectFrameSet(bool select)
    {
        selectFrame.gameObject.SetActive(select);
    }
    public void SelectButton()
    {
        battleBoardSelectManager.BoardSelect(nodeNum);
    }
}
