/*
 * Drives a limited sale offered for one day after its start time. Initialize asks MainManager's
 * sale check coroutine to call SaleSet, which takes the current time from MainManager, computes
 * the seconds left and starts the countdown. SaleUpdate advances the countdown each frame until
 * the panel hides. Buying goes through PurchaseShopManager, with InstallSaleBuyEnd set as the
 * shared success callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InstallSaleManager : MonoBehaviour
{
    [SerializeField] GameObject installSaleObje;
    [SerializeField] Text timeCountText;
    [SerializeField] GameObject communicationFailureObje;

    [SerializeField] PurchaseShopManager purchaseShopManager;

    bool countStart = false;
    bool loading = false;

    public float timeCount = 999999;

    public void Initialize()
    {
        // Guards against starting a second check while one is pending. SaleSet clears the flag on
        // both of its paths.
        if (loading) return;
        loading = true;

        StartCoroutine(MainManager.Instance.SaleShopCheck(gameObject, SaleSet));
    }

    public void SaleUpdate()
    {
        if (!countStart) return;

        // Unscaled time keeps the countdown running at real speed when the time scale changes.
        timeCount -= Time.unscaledDeltaTime;
        timeCountText.text = TimeCheck.TimeStringCheck((int)timeCount, true);
        if (timeCount <= 0f)
        {
            countStart = false;
            gameObject.SetActive(false);
        }
    }

    //***時間を決める
    public void SaleSet()
    {
        DateTime today = System.DateTime.Now;
        bool timeSuccess = false;
        string result = MainManager.Instance.GetNowDateTime(out timeSuccess).ToString();
        if (timeSuccess)
        {
            today = System.DateTime.Parse(result);
            installSaleObje.gameObject.SetActive(true);
            communicationFailureObje.gameObject.SetActive(false);
        }
        else
        {
            installSaleObje.gameObject.SetActive(false);
            communicationFailureObje.gameObject.SetActive(true);
            Debug.Log("通信に失敗しました。");
            loading = false;
            return;
        }

		DateTime saleStartTime = System.DateTime.Parse(SaveData.InstallLimitedSaleStartTime);
        // The sale ends one day after its saved start, so a start 6 hours ago leaves 18 hours, or
        // 64800 seconds.
        saleStartTime += new TimeSpan(1, 0, 0, 0);

        timeCount = (float)((saleStartTime - today).TotalSeconds);
        Debug.Log(saleStartTime + " : " + today + " : " + timeCount);
        timeCountText.text = TimeCheck.TimeStringCheck((int)timeCount, true);
        countStart = true;
        loading = false;
    }

    public void BuyButton()
    {
        PurchaseShopManager.PurchaseSuccessEnd = InstallSaleBuyEnd;
        purchaseShopManager.Purchase(PurchaseShopManager.BillingProductId.sale_1);
    }

    //***セール購入
    public void InstallSaleBuyEnd()
    {
        SaveData.InstallLimitedSaleBuy = 1;
        gameObject.SetActive(false);
        PlayerPrefs.Save();
    }

    public void InstallSaleReset()
    {
        gameObject.SetActive(true);
        SaveData.InstallLimitedSaleBuy = 0;
		// Restarts the sale from the device clock's current time and reruns the check.
		SaveData.InstallLimitedSaleStartTime = System.DateTime.Now.ToString();
        Initialize();
    }
}
