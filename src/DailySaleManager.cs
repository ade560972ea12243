/*
 * Runs the shop's daily sale: a lineup of up to maxNodeCount offers, rolled once per day from
 * server time, saved in SaveData as a string and shown through cloned DailySaleNode objects.
 * DailySaleInitialize runs first: LineupUpdateCheck either rolls a new lineup or restores the
 * saved one, then the countdown starts and DailySaleUpdate ticks it down, rolling the lineup again
 * at zero. A purchase takes two steps: a node calls PurchaseCheck with its index, which checks
 * funds and opens a confirmation dialog, then PurchaseDaily grants the item, charges the price and
 * saves the sold-out flag. dailyInfoList and dailySaleNodes are index-aligned for all these steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using JALNEDOR;
using UnityEngine;

public class DailySaleManager : MonoBehaviour
{
    [SerializeField]
    private ShopManager shopManager;
    [SerializeField]
    private List<DailyInfo> dailyInfoList = new List<DailyInfo>();
    [SerializeField]
    private DailySaleNode dailySaleNodeOriginal;
    /// <summary>
    /// Clones made from dailySaleNodeOriginal, one per entry of dailyInfoList and in the same
    /// order, so one index is valid in both lists.
    /// </summary>
    private List<DailySaleNode> dailySaleNodes = new List<DailySaleNode>();
    [SerializeField]
    private GameObject nodesParent;
    [SerializeField]
    private float dailyResetTime = 99999;
    [SerializeField]
    private int maxNodeCount = 3;
    [SerializeField]
    private GameObject communicationFailure;
    [SerializeField]
    private Text dailyResetTimeText;
    [SerializeField]
    private DialogOpenClose dailyPurchaseConfirmDialog;
    [SerializeField]
    private Text confirmGetNumText;
    [SerializeField]
    private Image confirmItemImage;
    [SerializeField]
    private Text confirmTitleText;
    [SerializeField]
    private Text confirmDesText;
    [SerializeField]
    private Text confirmBuyText;
    [SerializeField]
    private DialogOpenClose notEnoughDialog;
    [SerializeField]
    private Text failureText;
    /// <summary>
    /// Index of the offer chosen in PurchaseCheck, read later by PurchaseDaily, so PurchaseCheck
    /// has to run first.
    /// </summary>
    private int purchaseNodeNum;
    /// <summary>
    /// Gates DailySaleUpdate; it is only set through DailyActiveSet.
    /// </summary>
    private bool dailySaleOn;

    public void DailySaleInitialize()
    {
        // The template stays hidden; only its clones are shown.
        dailySaleNodeOriginal.gameObject.SetActive(false);
        LineupUpdateCheck();
        // The countdown is recomputed from the same server time estimate that LineupUpdateCheck
        // used, so the device clock does not move the refresh.
        bool success;
        dailyResetTime = UpdateTimeCheck(MainManager.Instance.GetNowDateTime(out success));
        dailyResetTimeText.text = TimeCheck.TimeStringCheck((int)dailyResetTime, true);
    }

    public void DailySaleUpdate()
    {
        if (!dailySaleOn)
        {
            return;
        }
        // Unscaled frame time is used, so Time.timeScale does not slow the countdown.
        dailyResetTime -= Time.unscaledDeltaTime;
        dailyResetTimeText.text = TimeCheck.TimeStringCheck((int)dailyResetTime, true);
        // At zero the saved refresh time moves forward one day and the countdown restarts at 86400
        // seconds, one full day, without re-reading the clock; a new lineup is then rolled.
        if (dailyResetTime <= 0)
        {
            DateTime updateTime = DateTime.Parse(SaveData.DailyUpdateTime);
            SaveData.DailyUpdateTime = (updateTime + new TimeSpan(1, 0, 0, 0)).ToString();
            dailyResetTime = 86400;
            LineupSet(true);
        }
    }

    private void LineupUpdateCheck()
    {
        // A save with InjusticeCheck above 1 gets no sale: the failure panel is shown and no
        // lineup is built.
        if (SaveData.InjusticeCheck > 1)
        {
            DailyActiveSet(false);
            return;
        }
        bool success;
        // Server time travels as a string here, and the same DateTime.ToString and DateTime.Parse
        // pair is used wherever it is saved and read back.
        string serverTime = MainManager.Instance.GetNowDateTime(out success).ToString();
        if (success)
        {
            Debug.Log(serverTime);
            bool dailyUpdate = false;
            // A new lineup is rolled when no time was saved yet, the saved lineup is empty, or the
            // server date is past the saved one; otherwise the saved lineup is restored.
            if (string.IsNullOrEmpty(SaveData.DailyUpdateTime) ||
                string.IsNullOrEmpty(SaveData.DailySaleLineup) ||
                DateUpdateCheck(serverTime))
            {
                dailyUpdate = true;
            }
            // This overwrite has to come after DateUpdateCheck, which compares the server time
            // against the previously saved time.
            SaveData.DailyUpdateTime = serverTime;
            dailyResetTime = UpdateTimeCheck(DateTime.Parse(serverTime));
            LineupSet(dailyUpdate);
            DailyActiveSet(true);
        }
        else
        {
            // Without server time the sale is switched off and this whole object is deactivated,
            // so no countdown runs.
            Debug.Log("通信失敗");
            DailyActiveSet(false);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true when the saved year, month or day is below the server's; for example, saved day
    /// 15 against server day 16 of the same month and year gives true, while the same day gives
    /// false whatever the hour.
    /// </summary>
    private bool DateUpdateCheck(string serverTime)
    {
        DateTime serverDate = DateTime.Parse(serverTime);
        DateTime savedDate = DateTime.Parse(SaveData.DailyUpdateTime);
        if (savedDate.Year < serverDate.Year ||
            savedDate.Month < serverDate.Month ||
            savedDate.Day < serverDate.Day)
        {
            return true;
        }
        return false;
    }

    public void LineupSet(bool dailyUpdate)
    {
        // Starting from an empty list matters: DailyItemSelect and SellRacketSet read the offers
        // added so far in this loop.
        dailyInfoList = new List<DailyInfo>();
        if (dailyUpdate)
        {
            // Each pass adds at most one offer. A racket pass that finds no eligible racket yields
            // id -1 and is skipped, so the lineup can end up shorter than maxNodeCount.
            for (int i = 0; i < maxNodeCount; i++)
            {
                DailyInfo info = null;
                DailyItemType itemType = DailyItemSelect();
                switch (itemType)
                {
                    case DailyItemType.Diamond:
                        info = new DailyInfo(0, (int)itemType, 500, 0, 0, 0);
                        break;
                    case DailyItemType.Coin:
                        info = new DailyInfo(0, (int)itemType, 2000, 0, 0, 0);
                        break;
                    case DailyItemType.Racket:
                        info = SellRacketSet();
                        break;
                    default:
                        break;
                }
                if (info.id < 0)
                {
                    continue;
                }
                dailyInfoList.Add(info);
            }
            // With nothing to sell, the object is hidden and the saved lineup is cleared, so the
            // next LineupUpdateCheck rolls again; the existing nodes are not rebuilt.
            if (dailyInfoList.Count == 0)
            {
                gameObject.SetActive(false);
                SaveData.DailySaleLineup = string.Empty;
                Debug.Log("売り切れです!!!!!");
                return;
            }
            gameObject.SetActive(true);
            // The list ends up ordered by ascending price, the key of the last sort.
            dailyInfoList.Sort((a, b) => a.priceType - b.priceType);
            dailyInfoList.Sort((a, b) => b.id - a.id);
            dailyInfoList.Sort((a, b) => a.price - b.price);
            SaveData.DailySaleLineup = FromDailyInfo(dailyInfoList);
        }
        else
        {
            // Restores the saved lineup and marks as sold out any racket whose skill level has
            // reached 10, because it can no longer be bought.
            dailyInfoList = ToDailyInfo(SaveData.DailySaleLineup);
            for (int i = 0; i < dailyInfoList.Count; i++)
            {
                if (dailyInfoList[i].itemType == (int)DailyItemType.Racket &&
                    SaveData.GetRacketSkillLevel(dailyInfoList[i].id) >= 10)
                {
                    dailyInfoList[i].soldOut = 1;
                }
            }
        }

        // Old clones are destroyed and new ones are built under the template's parent; each gets
        // its index, so its purchase call maps back into dailyInfoList.
        for (int i = 0; i < dailySaleNodes.Count; i++)
        {
            Destroy(dailySaleNodes[i].gameObject);
        }
        dailySaleNodes.Clear();

        for (int i = 0; i < dailyInfoList.Count; i++)
        {
            DailySaleNode node = Instantiate(dailySaleNodeOriginal);
            node.transform.SetParent(dailySaleNodeOriginal.transform.parent);
            node.transform.localScale = dailySaleNodeOriginal.transform.localScale;
            node.transform.localPosition = Vector3.zero;
            node.NodeSet(dailyInfoList[i], i);
            node.gameObject.SetActive(true);
            dailySaleNodes.Add(node);
        }
    }

    /// <summary>
    /// Currency can only come up while every offer so far is a racket, which includes the first
    /// pass. Range(0, 100) returns 0 to 99, so 0 to 10 (11 in 100) gives Diamond, 11 to 20 (10 in
    /// 100) gives Coin, and the rest give Racket. Once a currency offer exists, every later pick is
    /// Racket, so a lineup holds at most one currency offer.
    /// </summary>
    private DailyItemType DailyItemSelect()
    {
        bool allRacket = true;
        for (int i = 0; i < dailyInfoList.Count; i++)
        {
            if (dailyInfoList[i].itemType != (int)DailyItemType.Racket)
            {
                allRacket = false;
            }
        }
        if (allRacket)
        {
            DailyItemType itemType;
            int random = UnityEngine.Random.Range(0, 100);
            if (random <= 10)
            {
                itemType = DailyItemType.Diamond;
            }
            else if (random <= 20)
            {
                itemType = DailyItemType.Coin;
            }
            else
            {
                itemType = DailyItemType.Racket;
            }
            return itemType;
        }
        return DailyItemType.Racket;
    }

    /// <summary>
    /// Picks uniformly among master rackets that pass BuyPossibleCheck, leaving out ids already in
    /// this lineup; when none remain it returns an id of -1, which LineupSet skips.
    /// </summary>
    private DailyInfo SellRacketSet()
    {
        List<int> possibleIds = new List<int>();
        List<int> alreadyIds = new List<int>();
        for (int i = 0; i < dailyInfoList.Count; i++)
        {
            if (dailyInfoList[i].itemType == (int)DailyItemType.Racket)
            {
                alreadyIds.Add(dailyInfoList[i].id);
            }
        }
        RacketMst[] racketMsts = MstData.RacketMsts;
        for (int i = 0; i < racketMsts.Length; i++)
        {
            if (BuyPossibleCheck(racketMsts[i], alreadyIds))
            {
                possibleIds.Add(racketMsts[i].id);
            }
        }
        if (possibleIds.Count <= 0)
        {
            return new DailyInfo(-1, 0, 0, 0, 0, 0);
        }
        int randomElement = UnityEngine.Random.Range(0, possibleIds.Count);
        int racketId = possibleIds[randomElement];
        return new DailyInfo(racketId, (int)DailyItemType.Racket, 1, 0, 1500, 0);
    }

    /// <summary>
    /// A racket qualifies only if its skill level is below 10, it is not already in the lineup, and
    /// no achievement gives it as a reward.
    /// </summary>
    private bool BuyPossibleCheck(RacketMst racketMst, List<int> alreadyIds)
    {
        if (SaveData.GetRacketSkillLevel(racketMst.id) >= 10)
        {
            return false;
        }
        for (int i = 0; i < alreadyIds.Count; i++)
        {
            if (alreadyIds[i] == racketMst.id)
            {
                return false;
            }
        }
        AchievementMst[] achievementMsts = MstData.AchievementMsts;
        for (int i = 0; i < achievementMsts.Length; i++)
        {
            if (achievementMsts[i].rewardType == RewardType.Racket &&
                achievementMsts[i].rewardValue == racketMst.id)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// When on, shows the countdown and the nodes; when off, shows the communication-failure panel
    /// instead.
    /// </summary>
    private void DailyActiveSet(bool dailySaleOn)
    {
        this.dailySaleOn = dailySaleOn;
        dailyResetTimeText.gameObject.SetActive(dailySaleOn);
        nodesParent.gameObject.SetActive(dailySaleOn);
        communicationFailure.gameObject.SetActive(!dailySaleOn);
    }

    /// <summary>
    /// Returns the seconds from checkTime to the following midnight; for example, 18:30:00 gives
    /// 24:00 minus 18:30, which is 19800 seconds.
    /// </summary>
    private float UpdateTimeCheck(DateTime checkTime)
    {
        DateTime nextTime = checkTime + new TimeSpan(1, 0, 0, 0);
        return (float)(new DateTime(nextTime.Year, nextTime.Month, nextTime.Day) - checkTime).TotalSeconds;
    }

    /// <summary>
    /// Writes each offer as six colon-terminated fields,
    /// id:itemType:count:priceType:price:soldOut:, and joins offers with commas; for example, id
    /// 12, type 2, count 1, price type 0, price 1500, not sold gives 12:2:1:0:1500:0:.
    /// </summary>
    private string FromDailyInfo(List<DailyInfo> dailyInfos)
    {
        string data = string.Empty;
        for (int i = 0; i < dailyInfos.Count; i++)
        {
            data = data + dailyInfos[i].id.ToString() + ":";
            data = data + dailyInfos[i].itemType.ToString() + ":";
            data = data + dailyInfos[i].count.ToString() + ":";
            data = data + dailyInfos[i].priceType.ToString() + ":";
            data = data + dailyInfos[i].price.ToString() + ":";
            data = data + dailyInfos[i].soldOut.ToString() + ":";
            if (i != dailyInfos.Count - 1)
            {
                data += ",";
            }
        }
        return data;
    }

    /// <summary>
    /// Reverses FromDailyInfo: the string splits into records on commas, then each record into
    /// fields on colons. The trailing colon leaves an empty last field, which InfoDataCheck skips.
    /// </summary>
    private List<DailyInfo> ToDailyInfo(string dailyInfoSt)
    {
        List<DailyInfo> infos = new List<DailyInfo>();
        string[] infoStrings = dailyInfoSt.Split(',');
        for (int i = 0; i < infoStrings.Length; i++)
        {
            string[] infoData = infoStrings[i].Split(':');
            infos.Add(InfoDataCheck(infoData));
        }
        return infos;
    }

    /// <summary>
    /// Fields are read by position, 0 to 5; an empty field keeps 0 and any extra positions are
    /// ignored.
    /// </summary>
    private DailyInfo InfoDataCheck(string[] infoData)
    {
        DailyInfo info = new DailyInfo(0, 0, 0, 0, 0, 0);
        for (int i = 0; i < infoData.Length; i++)
        {
            if (infoData[i] == string.Empty)
            {
                continue;
            }
            switch (i)
            {
                case 0:
                    info.id = IntParse(infoData[i]);
                    break;
                case 1:
                    info.itemType = IntParse(infoData[i]);
                    break;
                case 2:
                    info.count = IntParse(infoData[i]);
                    break;
                case 3:
                    info.priceType = IntParse(infoData[i]);
                    break;
                case 4:
                    info.price = IntParse(infoData[i]);
                    break;
                case 5:
                    info.soldOut = IntParse(infoData[i]);
                    break;
                default:
                    break;
            }
        }
        return info;
    }

    /// <summary>
    /// Text that is not a number becomes 0 instead of throwing.
    /// </summary>
    private int IntParse(string data)
    {
        int value;
        if (int.TryParse(data, out value))
        {
            return value;
        }
        return 0;
    }

    public void PurchaseCheck(int nodeNum)
    {
        purchaseNodeNum = nodeNum;
        DailyInfo info = dailyInfoList[nodeNum];
        // A price of 0 skips the funds check. Price type 0 is checked against diamonds and type 1
        // against coins. On a shortage the message names the currency, the shop is told the price
        // needed, and the not-enough dialog opens instead of the confirmation.
        if (info.price != 0)
        {
            bool notEnough = false;
            if (info.priceType == 0 && SaveData.Diamond < info.price)
            {
                failureText.text = string.Format(Localization.GetText("52"), Language.NowLanguage == Language.LANGUAGE.Japanese ? "ダイヤ" : "Diamond");
                notEnough = true;
                shopManager.DiamondShopMarking(info.price);
            }
            else if (info.priceType == 1 && SaveData.Coin < info.price)
            {
                failureText.text = string.Format(Localization.GetText("52"), Language.NowLanguage == Language.LANGUAGE.Japanese ? "コイン" : "Coin");
                notEnough = true;
                shopManager.CoinShopMarking(info.price);
            }
            if (notEnough)
            {
                notEnoughDialog.gameObject.SetActive(true);
                return;
            }
        }

        // A count of 0 hides the quantity text.
        if (dailyInfoList[nodeNum].count == 0)
        {
            confirmGetNumText.text = string.Empty;
            confirmGetNumText.gameObject.SetActive(false);
        }
        else
        {
            confirmGetNumText.text = info.count.ToString();
            confirmGetNumText.gameObject.SetActive(true);
        }

        if (dailyInfoList[nodeNum].itemType == (int)DailyItemType.Racket)
        {
            confirmTitleText.text = Localization.GetText("39");
            confirmDesText.text = Localization.GetText("53");
            confirmBuyText.text = Localization.GetText("40");
        }
        else
        {
            confirmTitleText.text = Localization.GetText("117");
            confirmDesText.text = Localization.GetText("118");
            confirmBuyText.text = Localization.GetText("119");
        }

        // The confirmation icon is copied from the node, which relies on node and offer indexes
        // lining up.
        if (info.itemType != (int)DailyItemType.Racket)
        {
            confirmItemImage.sprite = dailySaleNodes[nodeNum].CurrencyIcon.sprite;
        }
        else
        {
            confirmItemImage.sprite = dailySaleNodes[nodeNum].RacketIcon.sprite;
        }
        dailyPurchaseConfirmDialog.gameObject.SetActive(true);
    }

    public void PurchaseDaily()
    {
        // Acts on the offer stored by PurchaseCheck; funds were checked there, not here.
        DailyInfo info = dailyInfoList[purchaseNodeNum];
        switch ((DailyItemType)info.itemType)
        {
            case DailyItemType.Diamond:
                SaveData.DiamondAdd(info.count);
                GameHistory.InsertDiamondGet("デイリーセール", 4, info.count, SaveData.Diamond, 0, string.Empty, null, null);
                break;
            case DailyItemType.Coin:
                SaveData.CoinAdd(info.count);
                break;
            case DailyItemType.Racket:
                int racketId = info.id;
                // An unowned racket (level 0 or below) is unlocked at level 1 with skill 1; an
                // owned one gains one skill level.
                if (SaveData.GetRacketLevel(racketId) <= 0)
                {
                    SaveData.SetRacketLevel(racketId, 1);
                    SaveData.SetRacketSkillLevel(racketId, 1);
                }
                else
                {
                    SaveData.SetRacketSkillLevel(racketId, SaveData.GetRacketSkillLevel(racketId) + 1);
                }
                break;
            default:
                break;
        }
        // The sold-out state is saved and the nodes are refreshed before payment is taken.
        dailyInfoList[purchaseNodeNum].soldOut = 1;
        SaveData.DailySaleLineup = FromDailyInfo(dailyInfoList);
        DailyInfoDateSet();
        dailyPurchaseConfirmDialog.Close();

        int usePrice = info.price;
        int remainValue = 0;
        // Charges the price: type 0 takes diamonds and adds to the daily diamond spend, and any
        // other type takes coins. remainValue records the balance after the purchase; for a free
        // currency offer it is the new balance of that currency.
        if (info.price != 0)
        {
            if (info.priceType == 0)
            {
                SaveData.Diamond -= info.price;
                SaveData.DailyUseDiamond += info.price;
                remainValue = SaveData.Diamond;
                GameHistory.InsertDiamondUse("デイリーセール", 2, info.price, SaveData.Diamond, 0, string.Empty, null, null);
            }
            else
            {
                SaveData.CoinAdd(-info.price);
                remainValue = SaveData.Coin;
            }
        }
        else if (info.itemType == (int)DailyItemType.Diamond)
        {
            remainValue = SaveData.Diamond;
        }
        else if (info.itemType == (int)DailyItemType.Coin)
        {
            remainValue = SaveData.Coin;
        }
        // Flushes PlayerPrefs before the history record and the shop callback.
        PlayerPrefs.Save();
        GameHistory.InsertDailySale(info.itemType, info.id, info.count, info.priceType, usePrice, remainValue, 0, string.Empty, null, null);
        shopManager.DailyBuyEndAction();
    }

    public void GachaEndCheck()
    {
        // A gacha may have raised skill levels, so any racket offer now at level 10 or more is
        // marked sold out, saved and redrawn.
        for (int i = 0; i < dailyInfoList.Count; i++)
        {
            if (dailyInfoList[i].itemType == (int)DailyItemType.Racket &&
                SaveData.GetRacketSkillLevel(dailyInfoList[i].id) >= 10)
            {
                dailyInfoList[i].soldOut = 1;
            }
        }
        SaveData.DailySaleLineup = FromDailyInfo(dailyInfoList);
        DailyInfoDateSet();
    }

    private void DailyInfoDateSet()
    {
        // Refreshes the existing nodes in place, so dailySaleNodes needs an entry for every offer.
        for (int i = 0; i < dailyInfoList.Count; i++)
        {
            dailySaleNodes[i].NodeSet(dailyInfoList[i], i);
        }
    }

    public void ForceLineupate()
    {
        // Rolls and saves a new lineup at once, whatever the date.
        LineupSet(true);
    }
}
