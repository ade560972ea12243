/*
 * One shop entry for a single gacha master row. It builds the pool of rackets not yet at skill
 * level 10, shows or hides the single and eleven-draw buttons from that pool, and forwards button
 * presses to GachaManager along with its node index. GachaManager calls GachaRemainingCheck after
 * each draw, so the pool and the GetGachaPlay and GetElevenGachaPlay flags it reads match the
 * saved levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaNode : MonoBehaviour
{
    [SerializeField] GachaManager gachaManager;

    [SerializeField] int gachaId = 1;

    [SerializeField] Text gachaGuide;
    [SerializeField] Button gachaButton;
    [SerializeField] Image soldOut;
    [SerializeField] Text useDiamondText;

    [SerializeField] Button gachaButton11;
    [SerializeField] Image soldOut11;
    [SerializeField] Text useDiamondText11;

    [SerializeField] Button helpButton;

    /// <summary>
    /// Scroll threshold for NodeUpdate: at or above this value the node is hidden.
    /// </summary>
    [SerializeField] float activeCheckY = 500;

    GachaMst gachaMst;
    int nodeNum;
    /// <summary>
    /// Tracks the last active state so SetActive runs only when the threshold is crossed.
    /// </summary>
    bool uiActive = true;
    bool gachaPlay;
    bool elevenGachaPlay;

    List<int> getRacketIds = new List<int>();

    public GachaMst GetGachaMst => gachaMst;
    public bool GetGachaPlay => gachaPlay;
    public bool GetElevenGachaPlay => elevenGachaPlay;

    //***初期化
    public void Initialize(int nodeNum)
    {
        this.nodeNum = nodeNum;
        // Resolves the master row from gachaId. Initialize must run before any other method that
        // reads gachaMst.
        gachaMst = MstData.GachaMsts[MstData.GachaMstNumberFromId(this.gachaId)];

        string gachaGuideText = gachaMst.gachaGuideJp;
        if (Language.NowLanguage == Language.LANGUAGE.English)
        {
            gachaGuideText = gachaMst.gachaGuideEn;
        }
        gachaGuide.text = gachaGuideText;

        GachaRemainingCheck();
    }

    //***Update
    public void NodeUpdate(float contentPosY)
    {
        if (contentPosY >= activeCheckY && uiActive)
        {
            uiActive = false;
            gameObject.SetActive(uiActive);
        }
        else if (contentPosY < activeCheckY && !uiActive)
        {
            uiActive = true;
            gameObject.SetActive(uiActive);
        }
    }

    //***ガチャ開始処理
    public void GachaStartCheck(bool elevenOpen)
    {
        gachaManager.GachaConfirmOpen(gachaMst, nodeNum, elevenOpen);
    }

    //***ガチャ残数確認
    public void GachaRemainingCheck()
    {
        GachaRemainingChange();

        gachaButton.gameObject.SetActive(getRacketIds.Count > 0);
        helpButton.gameObject.SetActive(getRacketIds.Count > 0);
        soldOut.gameObject.SetActive(getRacketIds.Count <= 0);
        // An empty pool marks both buttons sold out and clears both play flags.
        if (getRacketIds.Count > 0)
            useDiamondText.text = gachaMst.useDiamond.ToString();
        else
        {
            gachaButton11.gameObject.SetActive(getRacketIds.Count > 0);
            soldOut11.gameObject.SetActive(getRacketIds.Count <= 0);
            gachaPlay = false;
            elevenGachaPlay = false;
            return;
        }

        gachaPlay = (getRacketIds.Count > 0);

        // Sums the draws still possible: 10 for an unowned racket, and 10 minus skill for an owned
        // one below 10. Eleven mode opens once the sum reaches 11; one unowned racket (10) plus
        // one at skill 8 (2) gives 12.
        int remainingDraws = 0;
        bool canDrawEleven = false;
        for (int i = 0; i < getRacketIds.Count; i++)
        {
            if (SaveData.GetRacketLevel(getRacketIds[i]) == 0)
            {
                remainingDraws += 10;
            }
            else if (SaveData.GetRacketSkillLevel(getRacketIds[i]) < 10)
            {
                remainingDraws += 10 - SaveData.GetRacketSkillLevel(getRacketIds[i]);
            }
            if (remainingDraws >= 11)
            {
                canDrawEleven = true;
                break;
            }
        }

        gachaButton11.gameObject.SetActive(canDrawEleven);
        soldOut11.gameObject.SetActive(canDrawEleven == false);
        if (canDrawEleven)
            useDiamondText11.text = (gachaMst.useDiamond * 10).ToString();
        elevenGachaPlay = canDrawEleven;
    }

    public void GachaRemainingChange()
    {
        // Rebuilt from scratch each time, keeping only rackets whose skill level is not 10.
        getRacketIds = new List<int>();
        for (int i = 0; i < gachaMst.racketIds.Length; i++)
        {
            if (SaveData.GetRacketSkillLevel(gachaMst.racketIds[i]) != 10)
            {
                getRacketIds.Add(gachaMst.racketIds[i]);
            }
        }
    }

    public void GachaHelp()
    {
        gachaManager.GachaHelpCheck(getRacketIds);
    }
}
