using UnityEngine;

/// <summary>
/// フリーバトルの試合時間ごとのマスターデータ (GameTime の並び順)
/// </summary>
public class FreeBattleMst {
    /// <summary>
    /// 1ゲームの点数
    /// </summary>
    public int pointCount;
    /// <summary>
    /// ゲーム数
    /// </summary>
    public int gameCount;
    /// <summary>
    /// 金メダル、銀メダルになる相手の合計得点の上限
    /// </summary>
    public int goldMedal;
    public int silverMedal;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FreeBattleMst(int pointCount, int gameCount, int goldMedal, int silverMedal) {
        this.pointCount = pointCount;
        this.gameCount = gameCount;
        this.goldMedal = goldMedal;
        this.silverMedal = silverMedal;
    }
}
