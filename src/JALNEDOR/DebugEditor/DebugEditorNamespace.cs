namespace JALNEDOR.DebugEditor
{
    /// <summary>
    /// PurchaseShopManagerがusingしている名前空間
    /// この名前空間の型を使っていないので、名前空間を置くためだけの空のクラス
    /// </summary>
    static class DebugEditorNamespace
    {
    }
}
