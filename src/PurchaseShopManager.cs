using JALNEDOR.DebugEditor;
using JALNEDOR.GameData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System;
using JALNEDOR.Purchase4.Android.Consumable;
using JALNEDOR.Purchase4;

/// <summary>
/// 課金を管理するクラス
/// </summary>
public class PurchaseShopManager : MonoBehaviour
{
    #region ProductId
    public static string[] ProductName =
    {
        "com.obveza.badminton.diamond_1",
        "com.obveza.badminton.diamond_2",
        "com.obveza.badminton.diamond_3",
        "com.obveza.badminton.diamond_4",
        "com.obveza.badminton.diamond_5",
        "com.obveza.badminton.diamond_6",
        "com.obveza.badminton.sale_1",
        "com.obveza.badminton.double_coin",
        "com.obveza.badminton.double_loginbonus",
        "com.obveza.badminton.threefold_rings",
        "com.obveza.badminton.bundle_set_1"
    };

    public enum BillingProductId
    {
        diamond_1,
        diamond_2,
        diamond_3,
        diamond_4,
        diamond_5,
        diamond_6,
        sale_1,
        double_coin,
        double_loginbonus,
        threefold_rings,
        bundle_set_1
    }

    public enum PurchaseGetType
    {
        Diamond,
        SpecialSale,
        ResultCoinTwice,
        LoginBonusTwice,
        DiamondRingPercent,
        BonusSaleSet
    }

    
    //値段の配列
    public static int[] PriceArray =
         {
        240,
        480,
        1080,
        2500,
        4800,
        9800,
        240,
        150,
        150,
        150,
        240
    };

    //贈り物の種類
    public static string[] ItemName =
    {
        "ダイヤ1",
        "ダイヤ2",
        "ダイヤ3",
        "ダイヤ4",
        "ダイヤ5",
        "ダイヤ6",
        "セール1",
        "リザルトコイン2倍",
        "ログインボーナス2倍",
        "ダイアモンドリング3倍",
        "まとめて売り1"
    };
    
    //課金商品の種類の配列
    public static PurchaseShopManager.PurchaseGetType[] GetTypeArray =
         {
        PurchaseShopManager.PurchaseGetType.Diamond,
        PurchaseShopManager.PurchaseGetType.Diamond,
        PurchaseShopManager.PurchaseGetType.Diamond,
        PurchaseShopManager.PurchaseGetType.Diamond,
        PurchaseShopManager.PurchaseGetType.Diamond,
        PurchaseShopManager.PurchaseGetType.Diamond,
        PurchaseShopManager.PurchaseGetType.SpecialSale,
        PurchaseShopManager.PurchaseGetType.ResultCoinTwice,
        PurchaseShopManager.PurchaseGetType.LoginBonusTwice,
        PurchaseShopManager.PurchaseGetType.DiamondRingPercent,
        PurchaseShopManager.PurchaseGetType.BonusSaleSet
    };

    //課金商品の種類の数量の配列
    public static int[][] GetArray =
      {
        new int[]{ 2400,0},
        new int[]{ 4900,0},
        new int[]{ 11500,0},
        new int[]{ 27000,0},
        new int[]{ 52000,0},
        new int[]{ 110000,0},
        new int[]{ 10000,20000},
        new int[2],
        new int[2],
        new int[2],
        new int[2]
    };

    //bonus
    public static int[] BonusArray =
         {
        0,
        100,
        700,
        2000,
        4000,
        12000,
        0,
        0,
        0,
        0,
        0
    };

    #endregion
    public static Action PurchaseSuccessEnd = null;

    BillingProductId productId;
    public List<Sprite> spriteList = null;
    public List<Sprite> saleSpriteList = null;
    [SerializeField]
    ShopManager shopManager = null;
    [SerializeField]
    PurchaseShop purchaseShopButtonOriginal = null; //購入処理を行うボタン(オリジナル)
    List<PurchaseShop> purchaseShopButtonList = null; //購入処理を行うボタン

    //課金成功失敗ダイアログ
    [SerializeField]
    PurchaseSuccessDialog success = null;
    [SerializeField]
    ItemPurchaseSuccessDialog itemSuccess = null;
    [SerializeField]
    GameObject failure = null;

    public void Initialize()
    {
        if (string.IsNullOrEmpty(SaveData.GenerateId)) {
            gameObject.SetActive(false);
        }

        if (success != null) {
            success.gameObject.SetActive(false);
        }

        if (failure != null) {
            failure.gameObject.SetActive(false);
        }

        //購入ボタンを作る
        if (purchaseShopButtonList == null || purchaseShopButtonList.Count == 0) {
            purchaseShopButtonList = new List<PurchaseShop>();
            purchaseShopButtonOriginal.gameObject.SetActive(false);
            for (int i = 0; i < 6; i++) {
                var button = Instantiate(purchaseShopButtonOriginal);
                button.transform.SetParent(purchaseShopButtonOriginal.transform.parent);
                button.transform.localScale = purchaseShopButtonOriginal.transform.localScale;
                button.transform.position = purchaseShopButtonOriginal.transform.position;
                button.gameObject.SetActive(true);
                purchaseShopButtonList.Add(button);
            }
        }

        //初期化
        for (int i = 0; i < purchaseShopButtonList.Count; i++) {
            purchaseShopButtonList[i].Initialize(i, spriteList[i], PriceArray[i], GetArray[i][0], BonusArray[i], ItemName[i]);
        }
    }

    /// <summary>
    /// どのコインがおすすめなのか表示する
    /// </summary>
    /// <param name="price"></param>
    public void MarkingPrice(int price)
    {
        for (int i = 0; i < GetArray.Length; i++) {
            if (i >= purchaseShopButtonList.Count) continue;
            purchaseShopButtonList[i].MarkerSet(false);
        }

        if (price == 0) {
            return;
        }

        for (int i = 0; i < GetArray.Length; i++) {
            if (i >= purchaseShopButtonList.Count) continue;
            if (GetArray.Length == i + 1) {
                purchaseShopButtonList[i].MarkerSet(true);
                continue;
            }
            if (GetArray[i][0] >= price) {
                purchaseShopButtonList[i].MarkerSet(true);
                break;
            }
        }
    }

    /// <summary>
    /// アイテム入手
    /// </summary>
    void GetItem()
    {
        int getDiamondNum = 0;
        int index = (int)productId;
        switch (GetTypeArray[index]) {
            case PurchaseGetType.Diamond:
                getDiamondNum = GetArray[index][0];
                SaveData.DiamondAdd(getDiamondNum);
                break;
            case PurchaseGetType.SpecialSale:
                getDiamondNum = GetArray[index][0];
                SaveData.DiamondAdd(GetArray[index][0]);
                SaveData.CoinAdd(GetArray[index][1]);
                break;
            case PurchaseGetType.ResultCoinTwice:
                SaveData.ResultCoinTwiceBuy = 1;
                break;
            case PurchaseGetType.LoginBonusTwice:
                SaveData.LoginBonusTwiceBuy = 1;
                break;
            case PurchaseGetType.DiamondRingPercent:
                SaveData.DiamondRingPercentUpBuy = 1;
                break;
            case PurchaseGetType.BonusSaleSet:
                SaveData.ResultCoinTwiceBuy = 1;
                SaveData.LoginBonusTwiceBuy = 1;
                SaveData.DiamondRingPercentUpBuy = 1;
                break;
        }

        //ダイヤ購入の音流す
        SoundManager.PlaySe(SoundName.Se.SE_PurchaseDia);
        PlayerPrefs.Save();
        //ショップでのボタン配色の変更
        try
        {
            MarkingPrice(0);
        }
        catch { }

        //ログ追加
        if (getDiamondNum > 0) {
            JALNEDOR.GameHistory.InsertDiamondGet("課金", 0, getDiamondNum, SaveData.Diamond, 0, string.Empty);
        }
    }

    /// <summary>
    /// 購入ボタンが押された時に呼ばれる
    /// </summary>
    /// <param name="bpID"></param>
    public void Purchase(BillingProductId bpID)
    {
#if !UNITY_EDITOR
        if (string.IsNullOrEmpty(SaveData.GenerateId))
        {
            return;
        }
#endif
        MainManager.Loading(true, 30f);

        new ProductLoader(
           SaveData.GenerateId,
           s =>
           {
               Debug.Log("商品確認に成功");
               StartPurchaseConnection(bpID);
           },
           f =>
           {
               Debug.LogError("商品確認に失敗");
               MainManager.Loading(false, 30f);
           }
       );
    }


    ProductBuyer _productBuyer;

    /// <summary>
    /// 決済スタート
    /// </summary>
    /// <param name="bpID"></param>
    void StartPurchaseConnection(BillingProductId bpID)
    {
        if (_productBuyer == null)
        {
            MainManager.Loading(true, 30f);
            productId = bpID;
            _productBuyer = new ProductBuyer(
                SaveData.GenerateId,
                ProductName[(int)productId],
                ProductBuyerSuccess,
                ProductBuyerFailed
            );
        }
        else
        {
            ProductBuyerFailed(null);
        }
    }

    /// <summary>
    /// 購入成功
    /// </summary>
    public void ProductBuyerSuccess(IPurchase purchase)
    {
        _productBuyer = null;
        var buyEnd = purchase as ProductBuyer;
        var product = buyEnd.GetProduct(ProductName[(int)productId]);
        string currencyCode = product.metadata.isoCurrencyCode;
        string transactionID = product.transactionID;

        MainManager.Loading(false, 30f);

        //取得した商品を設置
        int index = (int)productId;
        switch (GetTypeArray[index]) {
            case PurchaseGetType.Diamond:
                success.Initialize(spriteList[index], Language.NowLanguage == Language.LANGUAGE.Japanese ? "ダイヤ" : "Diamond", GetArray[index][0]);
                break;
            case PurchaseGetType.SpecialSale:
                try {
                    success.InitializeRewardDouble(saleSpriteList[0], GetArray[index][0], saleSpriteList[1], GetArray[index][1], Language.NowLanguage == Language.LANGUAGE.Japanese ? "スペシャルセール" : "Special Sale");
                } catch {
                    success.Initialize(spriteList[0], Language.NowLanguage == Language.LANGUAGE.Japanese ? "ダイヤ" : "Diamond", GetArray[0][0]);
                }
                break;
            case PurchaseGetType.ResultCoinTwice:
                itemSuccess.Initialize(new int[] { 0 });
                break;
            case PurchaseGetType.LoginBonusTwice:
                itemSuccess.Initialize(new int[] { 1 });
                break;
            case PurchaseGetType.DiamondRingPercent:
                itemSuccess.Initialize(new int[] { 2 });
                break;
            case PurchaseGetType.BonusSaleSet:
                itemSuccess.Initialize(new int[] { 0, 1, 2 });
                break;
        }

        // 商品を手に入れる
        GetItem();

        Debug.Log("課金成功");

        //課金から帰ってきた時のイベントを登録していれば
        if (PurchaseSuccessEnd != null) {
            PurchaseSuccessEnd();
            PurchaseSuccessEnd = null;
        }

        //アナリテクス（価格が日本円ですので必要になった場合は変更してください） //通貨トラッキン
        try {
            JALNEDOR.GoogleAnalytics.LogPurchase((int)productId, ProductName[(int)productId], ProductName[(int)productId], ProductName[(int)productId], product.metadata.localizedPrice.ToString(), "1", transactionID, product.metadata.isoCurrencyCode);
            JALNEDOR.AppsFlyerManager.Purchase(product.metadata.isoCurrencyCode, product.metadata.localizedPrice.ToString());
        } catch {
            Debug.LogWarning("トラッキングエラー");
        }
    }

    /// <summary>
    /// 購入失敗
    /// </summary>
    public void ProductBuyerFailed(IPurchase purchase)
    {
        _productBuyer = null;
        MainManager.Loading(false, 30f);

        if (failure != null) {
            failure.gameObject.SetActive(true);
        }
        Debug.Log("課金失敗");
    }
}
