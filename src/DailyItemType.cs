/// <summary>
/// デイリーセールの商品の種類 (通貨アイコンの並び順)
/// </summary>
public enum DailyItemType
{
    Diamond,
    Coin,
    Racket
}
