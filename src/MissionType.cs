/// <summary>
/// 対戦ボードのミッションの種類 (clearCount の意味は種類ごと)
/// </summary>
public enum MissionType
{
    //clearCount 秒以内に勝つ
    TimeLimit,
    //相手が clearCount 点を持って始まる
    Handicap,
    //自分のスタミナが clearCount % 減る
    StaminaDown,
    //自分のスキル封印
    SkillSealed,
    //相手の能力が clearCount % になる
    CpuWeakening,
    //相手のスキル封印
    CpuSkillSealed
}
