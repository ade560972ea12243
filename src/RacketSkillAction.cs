/*
 * Binds one skill from the skill master table to a racket, then writes that skill's bonus onto the
 * racket or clears it. SkillSet must run first. It stores the racket, the clamped level, the skill
 * kind, the matching master row and that row's array index, and it copies the row's start and end
 * turns onto the racket. SkillOn looks up the value for that index and level and writes it into
 * the one racket field that the skill kind maps to. SkillOff sets that same field back to zero.
 */
using UnityEngine;

public class RacketSkillAction : MonoBehaviour
{
    Racket racket = null;

    [SerializeField]
    RacketSkill skill = RacketSkill.PowerUp;
    [SerializeField]
    SkillMst skillMst = null;

    [SerializeField]
    int skillLevel = 0;
    [SerializeField]
    int skillNum = 0;

    public void SkillSet(Racket racket, int skillId, int skillLevel)
    {
        this.racket = racket;
        // A level of zero or below is raised to 1, so both 0 and -2 become level 1.
        if (skillLevel <= 0)
        {
            skillLevel = 1;
        }
        this.skillLevel = skillLevel;
        SkillMst[] skillMsts = MstData.SkillMsts;
        // Linear search by id, where the first matching row wins. If no row matches, skill,
        // skillMst and skillNum keep the values they had before.
        for (int i = 0; i < skillMsts.Length; i++)
        {
            if (skillMsts[i].id == skillId)
            {
                skill = MstData.SkillMsts[i].racketSkill;
                skillMst = skillMsts[i];
                // skillNum holds the array index, not the id. SkillOn passes this index to
                // MstData.GetSkillValue.
                skillNum = i;
                break;
            }
        }

        //スキルが適用されるターンを設定
        racket.skillStartTurn = skillMst.startTurn;
        racket.skillEndTurn = skillMst.endTurn;
    }

    public void SkillOn()
    {
        float skillValue = MstData.GetSkillValue(skillNum, skillLevel);
        switch (skill)
        {
            case RacketSkill.PowerUp:
                racket.skillAddPower = skillValue;
                break;
            case RacketSkill.SpeedUp:
                racket.skillAddSpeed = skillValue;
                break;
            case RacketSkill.StaminaUp:
                racket.skillAddStamina = skillValue;
                break;
            case RacketSkill.ControlUp:
                racket.skillAddControl = skillValue;
                break;
            case RacketSkill.NetNon:
                // The value is read as a percent and halved: a value of 40 gives 0.5 * (40 / 100)
                // = 0.2.
                racket.skillNetCheckDown = 0.5f * (skillValue / 100);
                break;
            case RacketSkill.StaminaLow:
                // The value is read as a percent: 25 gives 0.25.
                racket.skillStaminaDownPercent = skillValue / 100;
                break;
            case RacketSkill.StaminaRecovery:
                // skillValue is a percent chance, and each SkillOn call rolls again. For example,
                // a value of 30 with a roll of 12.5 grants recovery of subSkillValue / 100 (50
                // gives 0.5). A failed roll resets recovery to 0.
                float roll = Random.Range(0f, 100f);
                if (roll < skillValue)
                {
                    racket.skillStaminaRecovery = skillMst.subSkillValue / 100f;
                }
                else
                {
                    racket.skillStaminaRecovery = 0f;
                }
                break;
            default:
                break;
        }
    }
    
    public void SkillOff()
    {

        // Only the field for the current skill kind is reset. Other skill fields on the racket are
        // left unchanged.
        switch (skill)
        {
            case RacketSkill.PowerUp:
                racket.skillAddPower = 0f;
                break;
            case RacketSkill.SpeedUp:
                racket.skillAddSpeed = 0f;
                break;
            case RacketSkill.StaminaUp:
                racket.skillAddStamina = 0f;
                break;
            case RacketSkill.ControlUp:
                racket.skillAddControl = 0f;
                break;
            case RacketSkill.NetNon:
                racket.skillNetCheckDown = 0f;
                break;
            case RacketSkill.StaminaLow:
                racket.skillStaminaDownPercent = 0f;
                break;
            case RacketSkill.StaminaRecovery:
                racket.skillStaminaRecovery = 0f;
                break;
            default:
                break;
        }
    }
}
