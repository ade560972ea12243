/*
 * One entry in the racket list. On top of the base data, it hides itself for rackets at level 0 or
 * less, sets its icon, status check and rarity effects, and shows a select frame and an equipped
 * frame from numbers the manager passes in. A tap reports its node number to the manager, and a
 * press flag with a timer ends the press after one second of NodeUpdate calls.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレハブを表示する側に持たせる構造体の作成
/// </summary>
public class RacketSelectNode : RacketSetBase {
    /// <summary>
    /// This node's index in the manager's selectNodes list.
    /// </summary>
    private int nodeNumber;
    [SerializeField]
    private RacketSelectManager racketSelectManager = null;
    [SerializeField]
    private Image selectFrame = null;
    [SerializeField]
    private Image setFrame = null;
    [SerializeField]
    private RacketStatusCheck racketStatusCheck = null;
    [SerializeField]
    private GameObject[] rarityEffectBack = null;
    [SerializeField]
    private GameObject[] rarityEffectFront = null;
    /// <summary>
    /// Mirrors whether the node is shown. When it is false, NodeUpdate does nothing.
    /// </summary>
    private bool activeOn;
    private bool tapDownCheck;
    private float downTimeCount;

    /// <summary>
    /// ノードに設定された番号
    /// </summary>
    public int SetNodeNumber {
        set { this.nodeNumber = value; }
    }

    /// <summary>
    /// ラケットのレベル
    /// </summary>
    public int GetLevel {
        get { return level; }
    }

    public int GetSkillLevel {
        get { return skillLevel; }
    }

    /// <summary>
    /// データ設定
    /// </summary>
    public override void RacketDataSet(RacketMst racketMst) {
        // レベルが0以下なら、ノードを殺しておく
        base.RacketDataSet(racketMst);

        // A level of 0 or less hides the node.
        if (level <= 0) {
            activeOn = false;
        } else {
            activeOn = true;
        }

        base.gameObject.SetActive(activeOn);
        this.racketIcon.sprite = ModelInfomation.Instance.GetRacketSprite(racketMst.id);
        this.racketStatusCheck.Initialize(racketMst.id);

        // レアリティエフェクトのONOFFを設定していく
        RarityEffectSet(racketMst.rarity, this.rarityEffectBack);
        RarityEffectSet(racketMst.rarity, this.rarityEffectFront);
    }

    /// <summary>
    /// ラケットレア度エフェクトのアクティブ設定
    /// </summary>
    private void RarityEffectSet (int rarity, GameObject[] effects) {
        if (effects == null) {
            return;
        }

        for (int i = 0; i < effects.Length; i++) {
            if (effects[i] == null) {
                continue;
            }

            // Only the effect whose index equals the rarity is shown; for example, rarity 2 shows
            // element 2. A rarity outside the array leaves every effect hidden.
            effects[i].gameObject.SetActive(i == rarity);
        }
    }

    /// <summary>
    /// 経験値が貯まったらステータスを更新する
    /// </summary>
    public override void DataUpdate () {
        base.DataUpdate();
    }

    /// <summary>
    /// 動作するか確認
    /// タップしている時間を数える
    /// </summary>
    public void NodeUpdate () {
        if (!activeOn) {
            return;
        }

        // 1秒以上押していたら押下判定を終える
        if (tapDownCheck) {
            downTimeCount += Time.deltaTime;
            // The press ends once the summed frame time reaches one second. Time.deltaTime is
            // scaled, so Time.timeScale affects how long this takes.
            if (1 <= downTimeCount) {
                DownCheckEnd();
            }
        }
    }

    /// <summary>
    /// ラケットの状態を確認する
    /// </summary>
    public void RacketStatusCheck () {
        this.racketStatusCheck.RacketStatusCheckAction();
    }

    /// <summary>
    /// フレームを選択状態
    /// </summary>
    public void SelectRacketFrame (int selectRacket, int setRacket) {
        // Hidden nodes leave their frames as they are.
        if (level <= 0) {
            return;
        }

        // The select frame compares node numbers, while the set frame compares racket numbers,
        // matching what RacketSet saves.
        this.selectFrame.gameObject.SetActive(selectRacket == this.nodeNumber);
        this.setFrame.gameObject.SetActive(setRacket == this.racketNumber);
    }

    /// <summary>
    /// ノード選択動作
    /// </summary>
    public void NodeSelect() {
        racketSelectManager.SelectRacketChange(this.nodeNumber);
    }

    /// <summary>
    /// 指を押しているかどうかの開始
    /// </summary>
    public void DownCheckStart () {
        // A repeated start does not restart an ongoing press.
        if (tapDownCheck) {
            return;
        }

        tapDownCheck = true;
    }

    /// <summary>
    /// 指を押しているかどうかのフラグを折る
    /// </summary>
    public void DownCheckEnd () {
        if (!tapDownCheck) {
            return;
        }

        // The timer is reset so the next press counts from zero.
        tapDownCheck = false;
        downTimeCount = 0;
    }
}
