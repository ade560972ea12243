/*
 * Holds one racket's master record: rarity, base values for the four stats, their per-level
 * increases, the id of its skill and its names in two languages. The constructor only copies its
 * arguments.
 */
using UnityEngine;

/// <summary>
/// ラケットのマスターデータ
/// </summary>
public class RacketMst {
    public int id;
    public int rarity;
    public float power;
    public float speed;
    public float stamina;
    public float control;
    /// <summary>
    /// Each rise value is added once per level above 1 in RacketSetBase. For example, power 20 with
    /// risePower 2 at level 6 gives 20 + 2 × 5 = 30.
    /// </summary>
    public float risePower;
    public float riseSpeed;
    public float riseStamina;
    public float riseControl;
    public int skillId;
    public string nameJp;
    public string nameEn;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RacketMst(int id, int rarity, float power, float speed, float stamina, float control, 
        float risePower, float riseSpeed, float riseStamina, float riseControl, int skillId, string nameJp, string nameEn) {
        this.id = id;
        this.rarity = rarity;
        this.power = power;
        this.speed = speed;
        this.stamina = stamina;
        this.control = control;
        this.risePower = risePower;
        this.riseSpeed = riseSpeed;
        this.riseStamina = riseStamina;
        this.riseControl = riseControl;
        this.skillId = skillId;
        this.nameJp = nameJp;
        this.nameEn = nameEn;
    }
}
