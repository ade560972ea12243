using UnityEngine.Purchasing;

namespace JALNEDOR.Purchase4
{
    /// <summary>
    /// 課金処理の一段 (商品の確認、購入)
    /// ストアからの返事を受け取り、終わると成功か失敗のコールバックに自分を渡す
    /// </summary>
    public interface IPurchase : IStoreListener
    {
    }
}
