/*
 * A coin pack button: it drops the currency prefix, picks a localized bonus suffix, fills the base
 * display, and forwards a press to CoinShopManager.Buy.
 */
using UnityEngine;

public class CoinShop : ItemShopBase {
	//商品ID
	[SerializeField]
	private CoinShopManager purchaseShopManager;
	[SerializeField]
	private CoinShopManager.CoinProductId billingProductId;

	public override void Initialize(int index, Sprite sprite, int priceNum, int getNum, int bonusNum, string nameString) {
		// The slot index is cast straight to the product id, so slot order must match
		// CoinProductId.
		this.billingProductId = (CoinShopManager.CoinProductId)index;

		if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
			this.priceString = string.Empty;
			this.bonusString = " 枚\nお得!";
		}
		else {
			this.priceString = string.Empty;
			this.bonusString = " \nBonus!";
		}
		base.Initialize(index, sprite, priceNum, getNum, bonusNum, nameString);
	}

	public override void BuyButton() {
		purchaseShopManager.Buy(billingProductId);
	}
}
