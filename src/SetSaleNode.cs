/*
 * Shows the bundle offer with its description and price and starts its purchase directly.
 * SaleManager.SaleBuyEnd is set as the success callback, so the sale panel refreshes afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSaleNode : MonoBehaviour
{
    [SerializeField] Text setDesText;
    [SerializeField] Text priceText;

    SaleManager saleManager;
    PurchaseShopManager purchaseShopManager;
    PurchaseShopManager.BillingProductId billingProductId = PurchaseShopManager.BillingProductId.sale_1;

    public void SetBuyItem(SaleManager saleManager, PurchaseShopManager purchaseShopManager, 
        PurchaseShopManager.BillingProductId billingProductId)
    {
        this.saleManager = saleManager;
        this.purchaseShopManager = purchaseShopManager;
        this.billingProductId = billingProductId;

        // Only the bundle product fills the description text; for any other product the text keeps
        // its previous content.
        if (billingProductId == PurchaseShopManager.BillingProductId.bundle_set_1)
        {
            setDesText.text = string.Format(Localization.GetText("140"), 450, PurchaseShopManager.PriceArray[(int)billingProductId]);
        }
        // The price is read from the shared table by the product enum's integer value.
        priceText.text = "￥" + PurchaseShopManager.PriceArray[(int)billingProductId].ToString();
    }

    public void ItemBuy()
    {
        PurchaseShopManager.PurchaseSuccessEnd = saleManager.SaleBuyEnd;
        purchaseShopManager.Purchase(this.billingProductId);
    }
}
