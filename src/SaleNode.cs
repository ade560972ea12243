/*
 * One buyable bonus item. SetBuyItem binds it to its manager and product and shows the price.
 * ItemBuy hands the node back to SaleManager, which chooses between confirming and buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleNode : MonoBehaviour
{
    [SerializeField] Button buyButton;
    [SerializeField] GameObject soldOutObje;
    [SerializeField] Text priceText;

    SaleManager saleManager;
    PurchaseShopManager purchaseShopManager;
    PurchaseShopManager.BillingProductId billingProductId = PurchaseShopManager.BillingProductId.sale_1;

    public PurchaseShopManager.BillingProductId GetBillingProductId => billingProductId;

    public void SetBuyItem(SaleManager saleManager, PurchaseShopManager purchaseShopManager, 
        PurchaseShopManager.BillingProductId billingProductId)
    {
        this.saleManager = saleManager;
        this.purchaseShopManager = purchaseShopManager;
        this.billingProductId = billingProductId;
        // The price table is indexed by the product enum's integer value.
        priceText.text = "￥" + PurchaseShopManager.PriceArray[(int)billingProductId].ToString();
    }

    public void SoldOutSet()
    {
        // Only the Button component is disabled; the node stays visible with its sold-out mark.
        buyButton.enabled = false;
        soldOutObje.gameObject.SetActive(true);
    }

    public void ItemBuy()
    {
        saleManager.BuySaleSelect(this);
    }
}
