/*
 * Displays one daily-sale offer and passes taps on to DailySaleManager. NodeSet fills either the
 * racket panel (icon, four stat gauges, status check) or the currency panel (icon and count) from
 * a DailyInfo, then applies the sold-out and free overlays. The manager calls it when it builds or
 * refreshes its nodes, passing the node's index in the lineup.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailySaleNode : MonoBehaviour
{
    [SerializeField]
    private DailySaleManager dailySaleManager;
    [SerializeField]
    private GameObject currencyObjes;
    [SerializeField]
    private GameObject racketObjes;
    [SerializeField]
    private Image currencyIcon;
    [SerializeField]
    private Sprite[] currencySprite;
    [SerializeField]
    private Text currencyGetCount;
    [SerializeField]
    private Image freeIcon;
    [SerializeField]
    private Image racketIcon;
    [SerializeField]
    private Image powerGauge;
    [SerializeField]
    private Image speedGauge;
    [SerializeField]
    private Image staminaGauge;
    [SerializeField]
    private Image controlGauge;
    [SerializeField]
    private Text useDiaText;
    [SerializeField]
    private GameObject[] soldOutObjes;
    [SerializeField]
    private RacketStatusCheck racketStatusCheck;
    private int itemId;
    /// <summary>
    /// Index of this offer in the manager's lineup, sent back by PurchaseCheck.
    /// </summary>
    private int nodeNum;
    public DailyInfo dailyInfo;
    private bool tapDownCheck;
    private float downTimeCount;

    /// <summary>
    /// Read by DailySaleManager.PurchaseCheck to copy the icon into the confirmation dialog.
    /// </summary>
    public Image RacketIcon
    {
        get { return racketIcon; }
    }

    public Image CurrencyIcon
    {
        get { return currencyIcon; }
    }

    public void NodeSet(DailyInfo dailyInfo, int nodeNum)
    {
        itemId = dailyInfo.id;
        this.nodeNum = nodeNum;
        this.dailyInfo = dailyInfo;

        if (dailyInfo.itemType == (int)DailyItemType.Racket)
        {
            currencyObjes.gameObject.SetActive(false);
            racketObjes.gameObject.SetActive(true);
            int racketIndex = MstData.RacketMstNumberFromId(itemId);
            RacketMst mst = MstData.RacketMsts[racketIndex];
            racketIcon.sprite = ModelInfomation.Instance.GetRacketIcon(itemId);
            int racketLevel = SaveData.GetRacketLevel(itemId);
            // Gauges show stats at the owned level: base plus rise times (level - 1), with an
            // unowned racket treated as level 1. For example, level 3 gives power + 2 × risePower,
            // scaled against 100.
            int level = racketLevel - 1;
            if (level < 0)
            {
                level = 0;
            }
            GaugeAction.GaugeFillAmount(mst.power + mst.risePower * level, 100f, powerGauge);
            GaugeAction.GaugeFillAmount(mst.speed + mst.riseSpeed * level, 100f, speedGauge);
            GaugeAction.GaugeFillAmount(mst.stamina + mst.riseStamina * level, 100f, staminaGauge);
            GaugeAction.GaugeFillAmount(mst.control + mst.riseControl * level, 100f, controlGauge);
            racketStatusCheck.Initialize(itemId);
        }
        else
        {
            currencyObjes.gameObject.SetActive(true);
            racketObjes.gameObject.SetActive(false);
            // The sprite array is indexed by itemType, so it needs an entry for each currency type
            // value.
            currencyIcon.sprite = currencySprite[dailyInfo.itemType];
            currencyGetCount.text = dailyInfo.count.ToString();
        }
        useDiaText.text = dailyInfo.price.ToString();
        SoldOutActive(dailyInfo.soldOut == 1);
    }

    private void SoldOutActive(bool soldOut)
    {
        for (int i = 0; i < soldOutObjes.Length; i++)
        {
            soldOutObjes[i].gameObject.SetActive(soldOut);
        }
        // The free badge shows only on unsold offers priced at 0.
        freeIcon.gameObject.SetActive(!soldOut && dailyInfo.price == 0);
    }

    public void RacketStatusCheck()
    {
        racketStatusCheck.RacketStatusCheckAction();
    }

    public void PurchaseCheck()
    {
        dailySaleManager.PurchaseCheck(nodeNum);
    }

    /// <summary>
    /// DownCheckStart and DownCheckEnd only toggle the press flag; ending a press also sets
    /// downTimeCount back to zero.
    /// </summary>
    public void DownCheckStart()
    {
        if (tapDownCheck)
        {
            return;
        }
        tapDownCheck = true;
    }

    public void DownCheckEnd()
    {
        if (!tapDownCheck)
        {
            return;
        }
        tapDownCheck = false;
        downTimeCount = 0;
    }
}
