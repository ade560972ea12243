/// <summary>
/// 実績報酬の種類
/// </summary>
public enum RewardType
{
    Diamond,
    Coin,
    Racket
}
