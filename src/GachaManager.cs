/*
 * Runs the racket draw flow for the shop. A node asks for confirmation through GachaConfirmOpen,
 * which stores the chosen master row, node index and single-or-eleven mode in fields that
 * GachaStart, GachaResultCheck and GachaOneMorePlay read later, so GachaConfirmOpen must run
 * before them. GachaStart checks the diamond balance and draws through the GachaAction. It then
 * writes racket levels, counters and the balance to SaveData, saves, reports the draw to the game
 * history, refreshes every node's remaining pool and shows the result animation. GachaHelpCheck
 * separately fills a reusable list of rows giving each remaining racket an equal share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaManager : MonoBehaviour
{
    [SerializeField] ShopManager shopManager;

    [SerializeField] GachaAction gacha;

    [SerializeField] GachaNode[] gachaNodes;

    [SerializeField] GameObject uiParent;
    [SerializeField] ScrollRect scrollRect;
    [SerializeField] DialogOpenClose gachaConfirmDialog;
    [SerializeField] Text confirmTurnCountText;
    [SerializeField] Text confirmGachaNameText;
    [SerializeField] Text confirmUseDiamondText;

    [SerializeField] DialogOpenClose notEnoughDialog;
    [SerializeField] Text notEnoughText;
    [SerializeField] GameObject gachaPlayDialog;
    [SerializeField] GachaPlayAnimation gachaPlayAnimation;
    [SerializeField] ElevenGachaPlayAnimation elevenGachaPlayAnimation;
    [SerializeField] Image getRacketIcon;

    [SerializeField] DialogOpenClose gachaHelpDialog;
    [SerializeField] GachaPercentNode percentNodeOriginal;
    [SerializeField] ScrollRect percentScrollRect;

    /// <summary>
    /// GachaConfirmOpen writes this selection, and GachaStart and GachaOneMorePlay reuse it, so
    /// they need a confirm to have happened first.
    /// </summary>
    GachaMst selectGachaMst = null;
    int selectNodeNum = 0;
    /// <summary>
    /// Pool of rows cloned from percentNodeOriginal. It grows as needed and never shrinks; extra
    /// rows are only hidden.
    /// </summary>
    List<GachaPercentNode> percentNodes = new List<GachaPercentNode>();

    /// <summary>
    /// True when the pending draw is the eleven-draw mode.
    /// </summary>
    bool elevenOpen = false;

    //***初期化
    public void Initialize()
    {
        for (int i = 0; i < gachaNodes.Length; i++)
        {
            gachaNodes[i].Initialize(i);
        }
    }
    public void GachaManagerUpdate()
    {

    }

    /// <summary>
    /// Shows the price for the chosen mode. Eleven mode lists ten times the single cost, so
    /// useDiamond 300 shows 3000.
    /// </summary>
    public void GachaConfirmOpen(GachaMst gachaMst, int nodeNum, bool elevenOpen)
    {
        selectGachaMst = gachaMst;
        selectNodeNum = nodeNum;
        this.elevenOpen = elevenOpen;

        string gachaName = gachaMst.gachaNameJp;
        if (Language.NowLanguage == Language.LANGUAGE.English) gachaName = gachaMst.gachaNameEn;
        confirmGachaNameText.text = gachaName;

        if (elevenOpen)
        {
            confirmUseDiamondText.text = (gachaMst.useDiamond * 10).ToString();
            confirmTurnCountText.text = Localization.GetText("100");
        }
        else
        {
            confirmUseDiamondText.text = gachaMst.useDiamond.ToString();
            confirmTurnCountText.text = Localization.GetText("37");
        }

        gachaConfirmDialog.Open();
    }

    public void GachaStart()
    {
        GachaConfirmClose();

        // The cost check comes before any draw, so a short balance changes no save data. The shop
        // is then pointed at diamonds through DiamondShopMarking with the amount needed.
        int useDiamond = selectGachaMst.useDiamond;
        if (elevenOpen) useDiamond *= 10;
        if (SaveData.Diamond < useDiamond)
        {
            notEnoughDialog.Open();
            string diamondName = "ダイアモンド";
            if (Language.NowLanguage == Language.LANGUAGE.English) diamondName = "Diamond";
            notEnoughText.text = string.Format(Localization.GetText("52"), diamondName);

            shopManager.DiamondShopMarking(useDiamond);

            return;
        }

		SoundManager.PlayMe( SoundName.Se.ME_Gacha , 0.2f );

        //***ガチャ実行
        List<int> getRacketIds = new List<int>();
        // The first result is added to the same list that is passed into the draw. A returned 0
        // counts as a failed draw and ends the method before anything is written.
        getRacketIds.Add(gacha.GachaStart(selectGachaMst, getRacketIds));
		if (getRacketIds[0] == 0)
		{
			Debug.Log(getRacketIds[0]);
			Debug.LogError("ガチャ失敗");
			return;
		}

        // Eleven mode adds ten more draws, each given the ids drawn so far, for eleven rackets at
        // ten times the single cost. A 0 here also returns before any racket, counter or balance
        // is saved.
        if (elevenOpen)
        {
            for (int i = 0; i < 10; i++)
            {
                int getRacketId = gacha.GachaStart(selectGachaMst, getRacketIds);
				if (getRacketId == 0)
				{
					Debug.LogError("ガチャ失敗");
					return;
				}
                getRacketIds.Add(getRacketId);
            }
        }

        //***ラケットのデータ更新
        for (int i = 0; i < getRacketIds.Count; i++)
        {
            // An unowned racket (level 0 or less) starts at level 1 and skill 1; an owned one
            // gains one skill level. The level is read again on each pass, so a racket drawn twice
            // in one batch goes from unowned to skill 2.
            if (SaveData.GetRacketLevel(getRacketIds[i]) <= 0)
            {
                SaveData.SetRacketLevel(getRacketIds[i], 1);
                SaveData.SetRacketSkillLevel(getRacketIds[i], 1);
            }
            else
            {
                SaveData.SetRacketSkillLevel(getRacketIds[i], SaveData.GetRacketSkillLevel(getRacketIds[i]) + 1);
            }
        }
        // Counters advance by the number of rackets drawn, 1 or 11, while the daily diamond total
        // takes the full price.
        SaveData.Diamond -= useDiamond;
        SaveData.DailyUseDiamond += useDiamond;
        SaveData.SetGachaEachCount(selectGachaMst.id, SaveData.GetGachaEachCount(selectGachaMst.id) + getRacketIds.Count);
        SaveData.GachaAllCount += getRacketIds.Count;
        SaveData.DailyGachaCount += getRacketIds.Count;

        // ゲーム履歴送信
        JALNEDOR.GameHistory.InsertDiamondUse("ガチャ", 1, useDiamond, SaveData.Diamond, 0, string.Empty, null, null);

        // Persists the new balance and rackets before the history is sent and the result UI is
        // shown.
        PlayerPrefs.Save();

        // ゲーム履歴送信
        int getRacketId1 = 0;
        int getRacketSkillLevel1 = 0;
        string getRacketIdString = string.Empty;
        // Eleven mode reports every racket as id_skill joined by commas, e.g. 12_3,7_1, and leaves
        // the single-racket fields at 0. Single mode reports one id and its new skill level, with
        // an empty string.
        if(elevenOpen)
        {
            for ( int i = 0; i < getRacketIds.Count; ++i)
            {
                getRacketIdString += getRacketIds[i].ToString() + "_";
                getRacketIdString += SaveData.GetRacketSkillLevel( getRacketIds[i] );
                if ( i != getRacketIds.Count - 1)
                {
                    getRacketIdString += ",";
                }
            }
        }
        else
        {
            getRacketId1 = getRacketIds[0];
            getRacketSkillLevel1 = SaveData.GetRacketSkillLevel( getRacketIds[0] );
        }
        JALNEDOR.GameHistory.InsertGacha(
            selectGachaMst.id, 
            getRacketId1, 
            getRacketSkillLevel1,
            SaveData.GachaAllCount, 
            useDiamond,
            SaveData.Diamond,
            0,
            getRacketIdString,
            null,
            null);

        // Nodes recompute their pools first, so GachaResultCheck reads up-to-date play flags for
        // the one-more button.
        GachaRemainingCheck();
        GachaResultCheck(getRacketIds);

        shopManager.GachaEndAction();
    }

    /// <summary>
    /// Hides both animations. It offers one more draw only when the balance still covers the same
    /// mode and the node still allows that mode.
    /// </summary>
    void GachaResultCheck(List<int> getRacketIds)
    {
        gachaPlayAnimation.gameObject.SetActive(false);
        elevenGachaPlayAnimation.gameObject.SetActive(false);

        bool oneMore = false;
        if (elevenOpen)
        {
            if (selectGachaMst.useDiamond * 10 <= SaveData.Diamond && gachaNodes[selectNodeNum].GetElevenGachaPlay) oneMore = true;

            elevenGachaPlayAnimation.GachaPlaySet(getRacketIds, oneMore);
        }
        else
        {
            if (selectGachaMst.useDiamond <= SaveData.Diamond && gachaNodes[selectNodeNum].GetGachaPlay) oneMore = true;

            gachaPlayAnimation.GachaPlaySet(getRacketIds[0], oneMore);
        }

        gachaPlayDialog.gameObject.SetActive(true);
    }

    public void GachaRemainingCheck()
    {
        for (int i = 0; i < gachaNodes.Length; i++)
        {
            gachaNodes[i].GachaRemainingCheck();
        }
    }

    public void GachaConfirmClose()
    {
        gachaConfirmDialog.Close();
    }

    /// <summary>
    /// Each racket gets an equal share floored to three decimals: 3 rackets give 100/3 =
    /// 33.333...%, shown as 33.333%.
    /// </summary>
    public void GachaHelpCheck(List<int> getRacketIds)
    {
        RacketMst[] racketMsts = MstData.RacketMsts;

        float persent = 100f / getRacketIds.Count;
        persent = Mathf.Floor(persent * 1000) / 1000;
        string persentText = persent.ToString() + "%";
        int nodeNum = 0;
        for (int i = 0; i < getRacketIds.Count; i++)
        {
            // Rows are cloned on demand while the template is briefly active. The template is then
            // hidden again, so only the clones show.
            if (percentNodes.Count <= i)
            {
                percentNodeOriginal.gameObject.SetActive(true);
                GachaPercentNode percentNode = Instantiate(percentNodeOriginal);
                percentNode.transform.SetParent(percentNodeOriginal.transform.parent);
                percentNode.transform.localScale = Vector3.one;
                percentNode.transform.localPosition = Vector3.zero;
                percentNodeOriginal.gameObject.SetActive(false);
                percentNodes.Add(percentNode);
            }

            string racketName = string.Empty;
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                racketName = racketMsts[MstData.RacketMstNumberFromId(getRacketIds[i])].nameJp;
            }
            else
            {
                racketName = racketMsts[MstData.RacketMstNumberFromId(getRacketIds[i])].nameEn;
            }
            percentNodes[i].PercentSet(racketName, persentText);
            percentNodes[i].gameObject.SetActive(true);
            // Remembers the last filled index so the rows after it can be hidden below. With an
            // empty list it stays 0, so rows from index 1 on are hidden and row 0 keeps its
            // previous state.
            nodeNum = i;
        }
        if (nodeNum < percentNodes.Count)
        {
            for (int i = nodeNum + 1; i < percentNodes.Count; i++)
            {
                percentNodes[i].gameObject.SetActive(false);
            }
        }


        gachaHelpDialog.Open();

        // Scrolls the list back to the top each time it opens.
        percentScrollRect.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Reopens the confirmation with the last selection instead of drawing directly.
    /// </summary>
    public void GachaOneMorePlay()
    {
        GachaConfirmOpen(selectGachaMst, selectNodeNum, elevenOpen);
    }
}
