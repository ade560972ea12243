/*
 * A page button for CPU levels. LevelGroupSet labels the button with the range of CPU ids on its
 * page. GroupSelect sends the group number and label to FreeBattleManager. SelectFrameCheck shows
 * the frame for the matching group.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CPUレベルのページ(グループ)を選ぶボタン
/// </summary>
public class FreeLevelGroupNode : MonoBehaviour
{
    [SerializeField] FreeBattleManager freeBattleManager;
    [SerializeField] Text levelText; //レベル範囲テキスト
    [SerializeField] GameObject selectFrame; //選択フレーム
    int groupNumber; //グループ番号

    /// <summary>
    /// グループ番号と、そのページに並ぶCPUのレベル範囲を設定する
    /// </summary>
    public void LevelGroupSet(int groupIndex, int perPage)
    {
        groupNumber = groupIndex;
        CpuMst[] cpuMsts = MstData.CpuMsts;
        // 最後のページはCPUの数までで区切る
        int first = groupIndex * perPage;
        // With 30 CPUs and perPage 8, group 3 gives first 24 and last min(32, 30) - 1 = 29, so the
        // label is "25~30". groupIndex * perPage must be below the CPU count, or the indexing
        // below throws.
        int last = System.Math.Min(first + perPage, cpuMsts.Length) - 1;
        levelText.text = cpuMsts[first].id + "~" + cpuMsts[last].id;
    }

    /// <summary>
    /// このグループを選択する
    /// </summary>
    public void GroupSelect()
    {
        freeBattleManager.LevelGroupSelect(groupNumber, levelText.text);
    }

    /// <summary>
    /// 選択中のグループならフレームを表示
    /// </summary>
    public void SelectFrameCheck(int selectedGroup)
    {
        selectFrame.SetActive(selectedGroup == groupNumber);
    }
}
