/// <summary>
/// フリーバトルの試合時間ごとのマスターデータ (GameTime の並び順)
/// </summary>
public class FreeBattleMst
{
    //1ゲームの点数
    public int pointCount;
    //ゲーム数
    public int gameCount;
    //金メダル、銀メダルになる相手の合計得点の上限
    public int goldMedal;
    public int silverMedal;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FreeBattleMst(int pointCount, int gameCount, int goldMedal, int silverMedal)
    {
        this.pointCount = pointCount;
        this.gameCount = gameCount;
        this.goldMedal = goldMedal;
        this.silverMedal = silverMedal;
    }
}
