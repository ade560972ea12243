namespace JALNEDOR.GameData
{
    /// <summary>
    /// PurchaseShopManagerとPurchaseSuccessDialogがusingしている名前空間
    /// 両方ともこの名前空間の型を使っていないので、名前空間を置くためだけの空のクラス
    /// </summary>
    static class GameDataNamespace
    {
    }
}
