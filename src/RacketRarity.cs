/// <summary>
/// ラケットのレアリティ (RacketMst.rarity の値)
/// </summary>
public enum RacketRarity
{
    C = 0,
    R = 1,
    SR = 2
}
