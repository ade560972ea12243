/*
 * Manages the bonus sale panel: three single bonus items and a bundle, each given this manager and
 * a product id. BonusSaleBuyCheck marks bought items as sold out and hides the bundle once any of
 * them is owned. It runs again after a successful purchase through SaleBuyEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleManager : MonoBehaviour
{
    [SerializeField] ShopManager shopManager;

    [SerializeField] PurchaseShopManager purchaseShopManager;
    
    [SerializeField] SetSaleNode bonusSetSale;
    [SerializeField] SaleNode[] bonusSaleNodes;

    [SerializeField] DialogOpenClose bonusSaleNotBuyConfirmDialog;

    SaleNode selectSaleNode;

    /// <summary>
    /// True once any single bonus item is owned. Only Initialize resets it.
    /// </summary>
    bool setSaleBuy = false;

    public void Initialize()
    {
        setSaleBuy = false;

        BonusSaleBuyCheck();
    }

    void BonusSaleBuyCheck()
    {
        // Fixed slots 0 to 2 map to the three bonus products, so bonusSaleNodes needs at least
        // three entries.
        bonusSaleNodes[0].SetBuyItem(this, purchaseShopManager, PurchaseShopManager.BillingProductId.double_coin);
        if (SaveData.ResultCoinTwiceBuy == 1)
        {
            setSaleBuy = true;
            bonusSaleNodes[0].SoldOutSet();
        }

        bonusSaleNodes[1].SetBuyItem(this, purchaseShopManager, PurchaseShopManager.BillingProductId.double_loginbonus);
        if (SaveData.LoginBonusTwiceBuy == 1)
        {
            setSaleBuy = true;
            bonusSaleNodes[1].SoldOutSet();
        }

        bonusSaleNodes[2].SetBuyItem(this, purchaseShopManager, PurchaseShopManager.BillingProductId.threefold_rings);
        if (SaveData.DiamondRingPercentUpBuy == 1)
        {
            setSaleBuy = true;
            bonusSaleNodes[2].SoldOutSet();
        }

        //セール
        if (setSaleBuy)
        {
            bonusSetSale.gameObject.SetActive(false);
        }
        else
        {
            bonusSetSale.SetBuyItem(this, purchaseShopManager, PurchaseShopManager.BillingProductId.bundle_set_1);
        }
    }

    public void BuySaleSelect(SaleNode selectSale)
    {
        selectSaleNode = selectSale;

        // While no bonus item is owned, a confirmation dialog opens first; otherwise the purchase
        // starts at once.
        if (!setSaleBuy)
        {
            bonusSaleNotBuyConfirmDialog.gameObject.SetActive(true);
        }
        else
        {
            BuyButton();
        }
    }

    public void BuyButton()
    {
        if (selectSaleNode == null) return;

        // The success callback is a shared static field, so it is set just before each purchase.
        PurchaseShopManager.PurchaseSuccessEnd = SaleBuyEnd;
        purchaseShopManager.Purchase(selectSaleNode.GetBillingProductId);
    }

    //***セール購入終了
    public void SaleBuyEnd()
    {
        BonusSaleBuyCheck();
        bonusSaleNotBuyConfirmDialog.gameObject.SetActive(false);
    }
}
