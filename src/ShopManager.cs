/*
 * Sets up and ticks the shop screen's sub-managers: gacha, coin shop, diamond shop, daily sale,
 * bonus sale and first-time sale. Other screens can set the static flags and UsePrice before
 * loading the shop. Start then opens the matching shop, marks the items that cover the price, and
 * clears the flags. The two End actions pass a change from gacha or the daily sale to the other,
 * because both depend on racket skill levels.
 */
using UnityEngine;

/// <summary>
/// ショップ画面の管理
/// ガチャ、コインショップ、ダイヤショップ、デイリーセール、ボーナスセール、初回限定セールを動かす
/// </summary>
public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// 他の画面で設定する: ショップに来た時にコインショップを開いてUsePriceに印をつける
    /// </summary>
    public static bool InitializeCoinShop = false;

    /// <summary>
    /// 他の画面で設定する: ショップに来た時にダイヤショップを開いてUsePriceに印をつける
    /// </summary>
    public static bool InitializeDiaShop = false;

    /// <summary>
    /// 必要な額
    /// </summary>
    public static int UsePrice = 0;

    [SerializeField] GachaManager gachaManager;
    [SerializeField] CoinShopManager coinShopManager;
    [SerializeField] PurchaseShopManager purchaseShopManager;
    [SerializeField] DailySaleManager dailySaleManager;
    [SerializeField] SaleManager saleManager;
    [SerializeField] InstallSaleManager installSaleManager;

    void Start()
    {
        // All sub-managers are initialized before any marking, so the marked shop already has its
        // items.
        gachaManager.Initialize();
        coinShopManager.Initialize();
        purchaseShopManager.Initialize();
        dailySaleManager.DailySaleInitialize();
        saleManager.Initialize();
        installSaleManager.Initialize();

        // 他の画面から足りない分を買いに来た時
        if (InitializeCoinShop)
        {
            // If both flags are set, both shops open with the same price.
            CoinShopMarking(UsePrice);
        }
        if (InitializeDiaShop)
        {
            DiamondShopMarking(UsePrice);
        }
        // The flags and price are cleared so the next visit opens the shop normally.
        InitializeCoinShop = false;
        InitializeDiaShop = false;
        UsePrice = 0;
    }

    void Update()
    {
        // Only these three managers need a per-frame update.
        gachaManager.GachaManagerUpdate();
        dailySaleManager.DailySaleUpdate();
        installSaleManager.SaleUpdate();
    }

    /// <summary>
    /// ダイヤショップを開き、priceに足りる商品に印をつける
    /// </summary>
    public void DiamondShopMarking(int price)
    {
        // The shop is activated before marking so its items are shown.
        purchaseShopManager.gameObject.SetActive(true);
        purchaseShopManager.MarkingPrice(price);
    }

    /// <summary>
    /// コインショップを開き、priceに足りる商品に印をつける
    /// </summary>
    public void CoinShopMarking(int price)
    {
        coinShopManager.gameObject.SetActive(true);
        coinShopManager.MarkingPrice(price);
    }

    /// <summary>
    /// ガチャの後: ラケットのスキルレベルが上がったので、デイリーセールの売り切れを確かめ直す
    /// </summary>
    public void GachaEndAction()
    {
        dailySaleManager.GachaEndCheck();
    }

    /// <summary>
    /// デイリーセールで買った後: ラケットのスキルレベルが上がったので、ガチャの残りを確かめ直す
    /// </summary>
    public void DailyBuyEndAction()
    {
        gachaManager.GachaRemainingCheck();
    }
}
