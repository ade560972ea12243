/// <summary>
/// 選択画面に表示する装備中ラケットのカード
/// </summary>
public class RacketSet : RacketSetBase
{
    /// <summary>
    /// ラケットのデータとアイコンを設定する
    /// </summary>
    public override void RacketDataSet(RacketMst racketMst)
    {
        // The base class fills in the shared card data first, then this sets the icon sprite by
        // racket id.
        base.RacketDataSet(racketMst);
        this.racketIcon.sprite = ModelInfomation.Instance.GetRacketSprite(racketMst.id);
    }
}
