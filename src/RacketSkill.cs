/// <summary>
/// ラケットスキルの種類
/// </summary>
public enum RacketSkill
{
    //パワーアップ
    PowerUp,
    //スピードアップ
    SpeedUp,
    //スタミナアップ
    StaminaUp,
    //コントロールアップ
    ControlUp,
    //ネットにかかりにくい
    NetNon,
    //スタミナが減りにくい
    StaminaLow,
    //確率でスタミナ回復
    StaminaRecovery
}
