/*
 * Shows an incentive dialog at most once per process, only after the tutorial is finished and when
 * the base class's Judge accepts the defaults loaded by Incentive.SetDefaultIncentive. Yes calls
 * the base class's OpenUrl and Last, closes the dialog, and then credits the incentive volume as
 * diamonds or coins by incentive type.
 */
using JALNEDOR;
using UnityEngine;
using UnityEngine.UI;

public class IncentiveManager : IncentiveController
{
    [SerializeField]
    GameObject incentiveDialog;

    [SerializeField]
    Text titleText;

    [SerializeField]
    Text messageText;

    [SerializeField]
    Text yesButtonText;

    /// <summary>
    /// Static, so the once-only guard holds across scene loads for the whole process.
    /// </summary>
    public static bool Shown = false;

    public void Initialize()
    {
        if (SaveData.TutorialEnd == 0)
        {
            return;
        }

        // Set before the request is made, so a second Initialize call during loading cannot start
        // another one.
        if (Shown) { return; }
        Shown = true;
        Incentive.SetDefaultIncentive(DefaultSet, null);
    }

    void DefaultSet(IncentiveJson ij)
    {
        if (Judge())
        {
            ShowDilog(this);
        }
    }

    private void ShowDilog(IncentiveController ic)
    {
        IncentiveDto dto = ic.IncentiveDto;

        titleText.text = dto.title;
        messageText.text = dto.message;
        yesButtonText.text = dto.textOk;

        incentiveDialog.gameObject.SetActive(true);
    }

    public void Yes()
    {
        OpenUrl();
        Last();
        incentiveDialog.gameObject.SetActive(false);
        GiftItem();
    }

    public void No()
    {
        incentiveDialog.gameObject.SetActive(false);
    }

    private void GiftItem()
    {
        if (IncentiveDto == null) { return; }
        string giftName = string.Empty;
        // Type 1 credits diamonds and type 2 coins. Any other type credits nothing and logs an
        // empty gift name.
        switch (IncentiveDto.incentiveType)
        {
            case 1:
                SaveData.Diamond += IncentiveDto.incentiveVolume;
                giftName = "Diamond";
                break;
            case 2:
                SaveData.Coin += IncentiveDto.incentiveVolume;
                giftName = "Coin";
                break;
        }

        Debug.Log("付与:" + giftName + " +" + IncentiveDto.incentiveVolume);
    }
}
