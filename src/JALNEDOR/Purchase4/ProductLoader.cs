/*
 * Connects to the store only to check that initialization works, reporting success or failure with
 * this object. No purchase is made, so the purchase callbacks do nothing.
 */
using System;

using UnityEngine.Purchasing;

namespace JALNEDOR.Purchase4
{
    /// <summary>
    /// ストアに接続して商品を確認する
    /// </summary>
    public class ProductLoader : IPurchase
    {
        Action<IPurchase> _onSuccess;
        Action<IPurchase> _onFail;

        /// <summary>
        /// コンストラクタ。確認を始める
        /// </summary>
        /// <param name="generateId">購入するユーザーのID</param>
        public ProductLoader(string generateId, Action<IPurchase> onSuccess, Action<IPurchase> onFail)
        {
            _onSuccess = onSuccess;
            _onFail = onFail;
            UnityPurchasing.Initialize(this);
        }

        /// <summary>
        /// The controller is not kept, so products cannot be looked up through this object.
        /// </summary>
        public void OnInitialized(IStoreController controller)
        {
            _onSuccess(this);
        }

        public void OnInitializeFailed(string error)
        {
            _onFail(this);
        }

        /// <summary>
        /// 確認だけなので購入の返事は来ない
        /// </summary>
        public void ProcessPurchase(Product product)
        {
        }

        public void OnPurchaseFailed(Product product, string reason)
        {
        }
    }
}
