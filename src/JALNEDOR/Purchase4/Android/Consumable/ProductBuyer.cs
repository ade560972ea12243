/*
 * Buys one consumable product. The constructor starts store initialization with this object as the
 * listener. OnInitialized keeps the controller and starts the purchase, and ProcessPurchase
 * reports success. If initialization or the purchase fails, failed is called. Every callback
 * passes this object.
 */
using System;

using UnityEngine.Purchasing;

namespace JALNEDOR.Purchase4.Android.Consumable
{
    /// <summary>
    /// 消費型の商品を1つ購入する
    /// </summary>
    public class ProductBuyer : IPurchase
    {
        string _generateId;
        string _storeProductId;
        Action<IPurchase> _success;
        Action<IPurchase> _failed;
        IStoreController _controller;

        /// <summary>
        /// コンストラクタ。購入を始める
        /// </summary>
        /// <param name="generateId">購入するユーザーのID (購入に添えてストアへ渡す)</param>
        /// <param name="storeProductId">ストアの商品ID</param>
        public ProductBuyer(string generateId, string storeProductId, Action<IPurchase> success, Action<IPurchase> failed)
        {
            _generateId = generateId;
            _storeProductId = storeProductId;
            _success = success;
            _failed = failed;
            UnityPurchasing.Initialize(this);
        }

        /// <summary>
        /// ストアの商品を返します
        /// </summary>
        public Product GetProduct(string storeProductId)
        {
            // Needs OnInitialized to have run first; until then _controller is null and this
            // throws.
            return _controller.WithID(storeProductId);
        }

        public void OnInitialized(IStoreController controller)
        {
            _controller = controller;
            // generateId goes to the store as the purchase's payload.
            _controller.InitiatePurchase(_storeProductId, _generateId);
        }

        public void OnInitializeFailed(string error)
        {
            _failed(this);
        }

        public void ProcessPurchase(Product product)
        {
            _success(this);
        }

        public void OnPurchaseFailed(Product product, string reason)
        {
            _failed(this);
        }
    }
}
