/*
 * Holds one shop entry as six serializable integers; the constructor copies each argument into the
 * field of the same name, in the order id, itemType, count, priceType, price, soldOut.
 */
using UnityEngine;

[System.Serializable]
public class DailyInfo
{
    // ID
    public int id;
    // 商品タイプ
    public int itemType;
    // 商品データ、個数以外
    public int count;
    // 値段の種類
    public int priceType;
    // 値段
    public int price;
    // 売り切れ
    public int soldOut;

    public DailyInfo(int id,int itemType,int count, int priceType, int price, int soldOut)
    {
        this.id = id;
        this.itemType = itemType;
        this.count = count;
        this.priceType = priceType;
        this.price = price;
        this.soldOut = soldOut;
    }
}
