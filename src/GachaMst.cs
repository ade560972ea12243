/*
 * Holds one gacha's fixed settings: the cost per draw, the name and guide text in Japanese and
 * English, and the ids of the rackets it can give.
 */
using UnityEngine;

/// <summary>
/// ガチャのマスターデータ
/// </summary>
public class GachaMst {
    public int id;
    /// <summary>
    /// 1回に使うダイヤ (11回は10回分)
    /// </summary>
    public int useDiamond;
    public string gachaNameJp;
    public string gachaNameEn;
    public string gachaGuideJp;
    public string gachaGuideEn;
    /// <summary>
    /// 出るラケットのid
    /// </summary>
    public int[] racketIds;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public GachaMst(int id, int useDiamond, string gachaNameJp, string gachaNameEn,
        string gachaGuideJp, string gachaGuideEn, int[] racketIds) {
        this.id = id;
        this.useDiamond = useDiamond;
        this.gachaNameJp = gachaNameJp;
        this.gachaNameEn = gachaNameEn;
        this.gachaGuideJp = gachaGuideJp;
        this.gachaGuideEn = gachaGuideEn;
        // Keeps the caller's array itself, so later changes to that array show through. Its
        // entries are ids and are turned into array indexes with MstData.RacketMstNumberFromId.
        this.racketIds = racketIds;
    }
}
