/*
 * Holds one racket skill's master record: its skill kind, an array of values plus a separate sub
 * value, a turn range, and names and guide texts in Japanese and English. The constructor only
 * copies its arguments.
 */
using UnityEngine;

/// <summary>
/// ラケットスキルのマスターデータ
/// </summary>
public class SkillMst {
    public int id;
    public RacketSkill racketSkill;
    public float[] skillValues;
    public float subSkillValue;
    /// <summary>
    /// スキルを発動するターン数の開始、終端 0番目で判定
    /// </summary>
    public int startTurn;
    public int endTurn;
    public string nameJp;
    public string nameEn;
    public string skillGuideJp;
    public string skillGuideEn;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SkillMst(int id, RacketSkill racketSkill, float[] skillValues, float subSkillValue, int startTurn, int endTurn, 
        string nameJp, string nameEn, string skillGuideJp, string skillGuideEn) {
        this.id = id;
        this.racketSkill = racketSkill;
        // The array is stored by reference, so later changes to the caller's array show here.
        this.skillValues = skillValues;
        this.subSkillValue = subSkillValue;
        this.startTurn = startTurn;
        this.endTurn = endTurn;
        this.nameJp = nameJp;
        this.nameEn = nameEn;
        this.skillGuideJp = skillGuideJp;
        this.skillGuideEn = skillGuideEn;
    }
}
