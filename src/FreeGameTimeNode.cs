/*
 * A button for one match length. GameTimeNodeSet stores an index into MstData.FreeBattleMsts and
 * shows its text. GameTimeSelect passes that index and text to FreeBattleManager. SelectFrameCheck
 * shows the frame only when the given index matches.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 試合の長さ(何点何ゲーム)を選ぶボタン
/// </summary>
public class FreeGameTimeNode : MonoBehaviour
{
    [SerializeField] FreeBattleManager freeBattleManager;
    [SerializeField] Text gameTimeText; //試合の長さテキスト
    [SerializeField] GameObject selectFrame; //選択フレーム
    int gameTimeNumber; //FreeBattleMstの番号

    /// <summary>
    /// 番号を設定し、その試合の長さを表示する
    /// </summary>
    public void GameTimeNodeSet(int gameTimeNum)
    {
        // This is an array index, not an id. Until this call it is 0, so the node matches
        // selection 0.
        gameTimeNumber = gameTimeNum;
        FreeBattleMst freeBattleMst = MstData.FreeBattleMsts[gameTimeNum];
        // Index 1 is FreeBattleMst(11, 1, ...), so the Japanese text reads "11点 1ゲームマッチ".
        gameTimeText.text = string.Format(Localization.GetText("60"), freeBattleMst.pointCount, freeBattleMst.gameCount);
    }

    /// <summary>
    /// この試合の長さを選択する
    /// </summary>
    public void GameTimeSelect()
    {
        freeBattleManager.GameTimeSelect(gameTimeNumber, gameTimeText.text);
    }

    /// <summary>
    /// 選択中ならフレームを表示
    /// </summary>
    public void SelectFrameCheck(int selectGameTime)
    {
        selectFrame.SetActive(selectGameTime == gameTimeNumber);
    }
}
