/// <summary>
/// 音の名前 (名前がそのままクリップ名)
/// </summary>
public static class SoundName
{
    /// <summary>
    /// BGM
    /// </summary>
    public enum Bgm
    {
        BGM_Title,
        BGM_FreeSelect,
        BGM_BattleFree
    }

    /// <summary>
    /// 効果音 (SE_) とジングル (ME_)
    /// </summary>
    public enum Se
    {
        SE_HitServe,
        SE_HitNormal,
        SE_HitSmash,
        SE_PlayerPoint,
        SE_EnemyPoint,
        SE_MedalGet,
        SE_RacketStrengthen,
        SE_PurchaseCoin,
        SE_PurchaseDia,
        ME_GameStart,
        ME_ResultWin,
        ME_ResultLose,
        ME_Gacha
    }
}
