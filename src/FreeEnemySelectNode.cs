/*
 * One CPU cell. NodeSet stores the CPU row and its list position, shows the earned medals and the
 * id as the level. SelectCheck swaps the frame sprite and text color between index 0 for
 * unselected and 1 for selected, and a tap calls the manager, which repaints every cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeEnemySelectNode : MonoBehaviour
{

    [SerializeField] FreeBattleManager freeBattleManager;
    CpuMst cpuMst;
    int cpuNum;
    int nodeNumber;
    [SerializeField] Image frame; //フレーム
    [SerializeField] Sprite[] frameSprite; //フレームのスプライト

    [SerializeField] Image[] medals; //メダルイメージ
    [SerializeField] Text levelText;//レベルテキスト
    [SerializeField] Color[] levelTextColor;//レベルテキストと選択カーソルの色変え
   
    public void NodeSet(CpuMst cpuMst, int nodeNumber,int selectCpuNum)
    {
        this.cpuMst = cpuMst;
        this.nodeNumber = nodeNumber;
        cpuNum = MstData.CpuMstNumberFromId(cpuMst.id);
        SelectCheck(selectCpuNum);
        //--------
        //メダル表示
        int medal = SaveData.GetFreeBattleMedal(cpuMst.id);
        // Shows the first medal images up to the count earned: 2 turns on the first two.
        for (int i = 0; i < medals.Length; i++) { medals[i].gameObject.SetActive((i + 1) <= medal); }
        //----------
        levelText.text = cpuMst.id.ToString();
    }
    public void SelectCheck(int selectCpuNum)
    {
        int stateIndex = (cpuNum == selectCpuNum) ? 1 : 0;
        frame.sprite = frameSprite[stateIndex];
        levelText.color = levelTextColor[stateIndex];
    }
    public void CpuSelect()
    {
        freeBattleManager.CpuSelect(cpuNum);
    }
}
