/*
 * Sells coin packs for diamonds. Initialize clones a hidden button template into six CoinShop
 * buttons and fills each one from the parallel static tables by index. A button's BuyButton calls
 * Buy, which remembers the product and opens a confirmation dialog. ConfirmButton then spends
 * diamonds and adds coins, or shows a failure and points the diamond shop at a matching pack.
 * productId carries the choice between these calls, so Buy must run before ConfirmButton or
 * PurchaseShopOpenButton.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CoinShopManager : MonoBehaviour {
	public enum CoinProductId {
		coin_1,
		coin_2,
		coin_3,
		coin_4,
		coin_5,
		coin_6,
	}
	/// <summary>
	/// These arrays are parallel and indexed by the CoinProductId value, so each must keep six
	/// entries in enum order; for example, coin_2 costs 660 diamonds for 6800 coins plus a bonus
	/// figure of 200.
	/// </summary>
	public static string[] ProductName = new string[] {
		"coin_1",
		"coin_2",
		"coin_3",
		"coin_4",
		"coin_5",
		"coin_6",
	};
	public static string[] ItemName = new string[] {
		"一握りのコイン",
		"コインの袋",
		"コインの箱",
		"コインの樽",
		"コインの荷車",
		"コインの山",
	};
	public static int[] PriceArray = new int[] {
		200,
		660,
		870,
		1300,
		2300,
		4700,
	};
	public static int[] GetArray = new int[] {
		2000,
		6800,
		9000,
		14000,
		25000,
		52000,
	};
	public static int[] BonusArray = new int[] {
			0,
			200,
			300,
			1000,
			2000,
			5000,
	};

	private CoinProductId productId;
	public List<Sprite> spriteList;

	[SerializeField]
	private ShopManager shopManager;

	[SerializeField]
	private CoinShop coinShopButtonOriginal;
	private List<CoinShop> coinShopButtonList;

	[SerializeField]
	private PurchaseShopManager purchaseShopManager;
	[SerializeField]
	private PurchaseSuccessDialog success;
	[SerializeField]
	private GameObject failure;
	[SerializeField]
	private Text failureText;

	[SerializeField]
	private GameObject confirmDialog;
	[SerializeField]
	private Text confirmNameText;
	[SerializeField]
	private Text confirmGetNumText;
	[SerializeField]
	private Text confirmPriceNumText;
	[SerializeField]
	private Image confirmItemImage;

	public void Initialize() {
		if (success != null)
			success.gameObject.SetActive(false);
		if (failure != null)
			failure.gameObject.SetActive(false);
		// Buttons are cloned only while the list is empty; later calls reuse them and just refresh
		// their contents. spriteList needs at least six sprites, one per slot.
		if(coinShopButtonList == null || coinShopButtonList.Count == 0) {
			coinShopButtonList = new List<CoinShop>();
			coinShopButtonOriginal.gameObject.SetActive(false);
			for(int i=0;i<6;i++) {
				CoinShop button = GameObject.Instantiate<CoinShop>(coinShopButtonOriginal);
				button.transform.SetParent(coinShopButtonOriginal.transform.parent);
				button.transform.localScale = coinShopButtonOriginal.transform.localScale;
				button.transform.position = coinShopButtonOriginal.transform.position;
				button.gameObject.SetActive(true);
				coinShopButtonList.Add(button);
			}
		}
		for(int i=0;i<coinShopButtonList.Count;i++) {
			coinShopButtonList[i].Initialize(i, spriteList[i], PriceArray[i], GetArray[i], BonusArray[i], ItemName[i]);
		}
	}

	public void MarkingPrice(int price) {
		for(int i=0;i<GetArray.Length;i++) {
			coinShopButtonList[i].MarkerSet(false);
		}
		// A price of zero only clears every marker.
		if(price == 0)
			return;
		// Marks the smallest pack whose coin amount reaches the price, or the largest pack if none
		// does: a price of 7000 passes 2000 and 6800 and marks the 9000 pack.
		for(int i=0;i<GetArray.Length;i++) {
			if(GetArray.Length == i + 1)
				coinShopButtonList[i].MarkerSet(true);
			else if(GetArray[i] >= price) {
				coinShopButtonList[i].MarkerSet(true);
				break;
			}
		}
	}

	public void Buy(CoinProductId id) {
		productId = id;
		confirmNameText.text = ItemName[(int)productId];
		confirmGetNumText.text = "×" + GetArray[(int)productId].ToString();
		confirmPriceNumText.text = PriceArray[(int)productId].ToString();
		confirmItemImage.sprite = spriteList[(int)productId];
		confirmDialog.gameObject.SetActive(true);
	}

	public void ConfirmButton() {
		// The price is in diamonds, and the spent amount is also added to the day's diamond use.
		if(SaveData.Diamond >= PriceArray[(int)productId]) {
			SaveData.Diamond -= PriceArray[(int)productId];
			SaveData.DailyUseDiamond += PriceArray[(int)productId];
			GetItem();
			confirmDialog.gameObject.SetActive(false);
			int productIndex = (int)productId;
			success.Initialize(spriteList[productIndex], Language.NowLanguage == Language.LANGUAGE.Japanese ? "コイン" : "Coin", GetArray[productIndex]);

			//---ゲーム履歴---//
			JALNEDOR.GameHistory.InsertDiamondUse("コイン購入", 0, PriceArray[(int)productId], SaveData.Diamond, 0, string.Empty, null, null);
		}
		else {
			confirmDialog.gameObject.SetActive(false);
			failure.gameObject.SetActive(true);
			failureText.text = string.Format(Localization.GetText("52"), Language.NowLanguage == Language.LANGUAGE.Japanese ? "ダイヤ" : "Diamond");
			// With too few diamonds, the diamond shop is pointed at the pack that covers this
			// price.
			shopManager.DiamondShopMarking(PriceArray[(int)productId]);
		}
	}

	public void PurchaseShopOpenButton() {
		failure.gameObject.SetActive(false);
		// Marks the diamond pack covering the shortfall: a price of 870 with 500 diamonds passes
		// 370.
		purchaseShopManager.MarkingPrice(PriceArray[(int)productId] - SaveData.Diamond);
	}

	private void GetItem() {
		int coinCount = GetArray[(int)productId];
		// Coins are credited only when MainManager.Instance exists, though the sound, save and
		// marker reset still run.
		if(MainManager.Instance != null)
			SaveData.CoinAdd(coinCount);
		SoundManager.PlaySe(SoundName.Se.SE_PurchaseCoin);
		PlayerPrefs.Save();
		// Clears all coin markers after a purchase.
		MarkingPrice(0);
	}
}
