/*
 * Shared racket display. RacketDataSet stores the master record and its number, then DataUpdate
 * reads level and skill level from save data, writes the level and star texts, and recomputes the
 * four stats and meter fills. Subclasses override both and call the base versions.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ラケットのデータ
/// </summary>
public class RacketSetBase : MonoBehaviour {
    [SerializeField]
    protected Text levelText = null;
    [SerializeField]
    protected Text starText = null;
    [SerializeField]
    protected Image racketIcon = null;
    [SerializeField]
    protected Image powerMeter = null;
    [SerializeField]
    protected Image speedMeter = null;
    [SerializeField]
    protected Image staminaMeter = null;
    [SerializeField]
    protected Image controlMeter = null;
    protected float power;
    protected float speed;
    protected float stamina;
    protected float control;
    protected int level;
    protected int statusCheckLevel;
    protected int skillLevel;
    protected RacketMst racketMst;
    protected int racketNumber;
    protected float maxStatus = 100;

    /// <summary>
    /// ラケットのデータ
    /// </summary>
    public RacketMst GetRacketData {
        get { return racketMst; }
    }

    /// <summary>
    /// ラケットの番号を渡す
    /// </summary>
    public int GetRacketNumber {
        get { return racketNumber; }
    }

    /// <summary>
    /// ステータスの最大値
    /// </summary>
    public float GetMaxStatus {
        get { return maxStatus; }
    }

    /// <summary>
    /// ラケットに最新情報を設定する
    /// </summary>
    public virtual void RacketDataSet(RacketMst racketMst) {
        this.racketMst = racketMst;
        this.racketNumber = MstData.RacketMstNumberFromId(racketMst.id);
        DataUpdate();
    }

    /// <summary>
    /// ラケットの値が更新されたら外に出す
    /// </summary>
    public virtual void DataUpdate() {
        this.level = SaveData.GetRacketLevel(this.racketMst.id);
        // The displayed level is raised to at least 1, so an unsaved racket shows Lv.1, while
        // level keeps the raw value used for stats and visibility.
        this.statusCheckLevel = this.level;

        if (this.statusCheckLevel <= 0) {
            this.statusCheckLevel = 1;
        }

        this.levelText.text = "Lv." + this.statusCheckLevel.ToString();
        this.skillLevel = SaveData.GetRacketSkillLevel(this.racketMst.id);

        // Skill level is raised to at least 1 as well; for example, 3 gives ★★★.
        if (this.skillLevel <= 0) {
            this.skillLevel = 1;
        }

        string starString = string.Empty;
        for (int i = 0; i < this.skillLevel; i++) {
            starString += "★";
        }

        this.starText.text = starString;
        // Calls the private parameterless overload, not the virtual one taking a RacketMst.
        RacketDataSet();
    }

    /// <summary>
    /// ラケットのデータを設定し直す
    /// </summary>
    private void RacketDataSet() {
        // レベルが0以下の場合は、レベルによるステータス計算は行わない
        int statusLevel = level - 1;

        // Counts levels above 1. For example, level 5 with base speed 10 and riseSpeed 3 gives 10
        // + 3 × 4 = 22, and level 0 or 1 keeps the base values.
        if (statusLevel < 0) {
            statusLevel = 0;
        }

        this.power = racketMst.power + racketMst.risePower * statusLevel;
        this.speed = racketMst.speed + racketMst.riseSpeed * statusLevel;
        this.stamina = racketMst.stamina + racketMst.riseStamina * statusLevel;
        this.control = racketMst.control +  racketMst.riseControl * statusLevel;

        // Each stat is drawn as a fraction of maxStatus, which starts at 100.
        GaugeAction.GaugeFillAmount(this.power, maxStatus, this.powerMeter);
        GaugeAction.GaugeFillAmount(this.speed, maxStatus, this.speedMeter);
        GaugeAction.GaugeFillAmount(this.stamina, maxStatus, this.staminaMeter);
        GaugeAction.GaugeFillAmount(this.control, maxStatus, this.controlMeter);
    }
}
