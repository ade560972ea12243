/// <summary>
/// 対戦ボードのギミック
/// </summary>
public static class Gimmick
{
    /// <summary>
    /// ギミックの種類 (BoardMst.gimmickNum の値)
    /// </summary>
    public enum GimmickList
    {
        //シャトルのスピードが変わる
        SpeedChange,
        //ターゲットに当てるとボーナス点
        TargetBonus
    }

    private static string[] namesJp = { "スピードチェンジ", "ターゲットボーナス" };
    private static string[] namesEn = { "Speed Change", "Target Bonus" };

    /// <summary>
    /// ギミック名を現在の言語で取得
    /// </summary>
    public static string GetGimmickName(int gimmickNum)
    {
        if (Language.NowLanguage == Language.LANGUAGE.English)
        {
            return namesEn[gimmickNum];
        }
        return namesJp[gimmickNum];
    }
}
