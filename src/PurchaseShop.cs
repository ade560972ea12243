/*
 * A store button for a money-priced product: it sets the yen prefix and a localized bonus suffix,
 * fills the base display, and forwards a press to PurchaseShopManager.Purchase.
 */
using UnityEngine;

public class PurchaseShop : ItemShopBase {
	//商品ID
	[SerializeField]
	private PurchaseShopManager purchaseShopManager;
	[SerializeField]
	private PurchaseShopManager.BillingProductId billingProductId;

	public override void Initialize(int index, Sprite sprite, int priceNum, int getNum, int bonusNum, string nameString) {
		// The display index doubles as the product id, so slots must follow BillingProductId
		// order.
		this.billingProductId = (PurchaseShopManager.BillingProductId)index;

		if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
			this.priceString = "￥";
			this.bonusString = " 個\nお得!";
		}
		else {
			this.priceString = "￥";
			this.bonusString = " \nBonus!";
		}
		base.Initialize(index, sprite, priceNum, getNum, bonusNum, nameString);
	}

	public override void BuyButton() {
		purchaseShopManager.Purchase(billingProductId);
	}
}
