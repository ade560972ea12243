/*
 * Drives the star-rating dialog. On Start it fills the title, message and button texts with
 * Japanese strings when the current language is Japanese and with English ones otherwise, choosing
 * the title-screen set when the loaded scene is the Title scene. The three button handlers record
 * the player's answer in SaveData, flush PlayerPrefs and hide the dialog; only the positive one
 * opens the store page. The static display count and active flag live in PlayerPrefs and default
 * to 3 and 1 when never written.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateDialog : MonoBehaviour
{
    //レビューフラグ
    public static bool TitleRateShownFlg = false;
    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text messageText;
    [SerializeField]
    private Text rateButtonText;

    /// <summary>
    /// 表示用テキスト
    /// </summary>
    public static string TitleStringJP = "レビューのお願い";
    public static string TitleStringUS = "Review";
    public static string MessageStringJP = "少しでもよいアプリになるように\n日々改善をおこなっております。\n★５レビューで応援して頂けると\n開発者一同、大変励みになります";
    public static string MessageStringUS = "Are you playing to enjoy? Please give an evaluation if it is good.";
    public static string RateButtonStringJP = "評価";
    public static string RateButtonStringUS = "Rate";

    /// <summary>
    /// 表示用テキスト
    /// </summary>
    public static string TitleTitleStringJP = "レビューのお願い";
    public static string TitleTitleStringUS = "Review";
    public static string TitleMessageStringJP = "少しでもよいアプリになるように\n日々改善をおこなっております。\n★５レビューで応援して頂けると\n開発者一同、大変励みになります";
    public static string TitleMessageStringUS = "Are you playing to enjoy? Please give an evaluation if it is good.";
    public static string TitleRateButtonStringJP = "評価";
    public static string TitleRateButtonStringUS = "Rate";

    /// <summary>
    /// 表示回数保存用キー
    /// </summary>
    private const string TitleRateDialogShowCountSave = "TitleRateDialogShowCountSave";
    /// <summary>
    /// 有効無効保存用キー
    /// </summary>
    private const string TitleRateDialogActiveSave = "TitleRateDialogActiveSave";

    /// <summary>
    /// タイトルの表示回数
    /// </summary>
    public static int TitleRateDialogShowCount
    {
        get
        {
            return PlayerPrefs.GetInt(TitleRateDialogShowCountSave, 3);
        }
        set
        {
            PlayerPrefs.SetInt(TitleRateDialogShowCountSave, value);
        }
    }

    /// <summary>
    /// タイトルでの表示の有効
    /// </summary>
    public static int TitleRateDialogActive
    {
        get
        {
            return PlayerPrefs.GetInt(TitleRateDialogActiveSave, 1);
        }
        set
        {
            PlayerPrefs.SetInt(TitleRateDialogActiveSave, value);
        }
    }
    public bool IsTitle
    {
        get
        {
            var ret = false;
            // Compares the loaded scene's name, so if the Title scene's name stops matching
            // SceneName.Title, every dialog shows the non-title texts.
            if (Application.loadedLevelName == SceneName.Title.ToString())
            {
                ret = true;
            }
            return ret;
        }
    }

    void Start()
    {
        //タイトルでのレビューの場合
        if (IsTitle)
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                titleText.text = TitleTitleStringJP;
                messageText.text = TitleMessageStringJP;
                rateButtonText.text = TitleRateButtonStringJP;
            }
            else
            {
                titleText.text = TitleTitleStringUS;
                messageText.text = TitleMessageStringUS;
                rateButtonText.text = TitleRateButtonStringUS;
            }
        }//タイトル以外でのレビューの場合
        else
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                titleText.text = TitleStringJP;
                messageText.text = MessageStringJP;
                rateButtonText.text = RateButtonStringJP;
            }
            else
            {
                titleText.text = TitleStringUS;
                messageText.text = MessageStringUS;
                rateButtonText.text = RateButtonStringUS;
            }
        }
      
    }
    /// <summary>
    /// Sets both the general flag and the first-time rate flag before leaving for the store. Saving
    /// first means the flags survive even if the app is sent to the background or closed there.
    /// </summary>
    public void RatePositive()
    {
        //ユーザーがレビューにアクセスしたか
        SaveData.AppRateFlg = (int)FlagName.On;

        //ユーザーが1回目のレビューにアクセスしたか
        SaveData.FirstAppRateFlg = (int)FlagName.On;

        PlayerPrefs.Save();
        this.gameObject.SetActive(false);
        Application.OpenURL("market://details?id=com.ssssss.badminton");
    }

    /// <summary>
    /// Marks the prompt as answered but leaves the first-time flag alone, so only RatePositive
    /// records a player who went on to rate.
    /// </summary>
    public void RateNegative()
    {
        //ユーザーがレビューにアクセスしたか
        SaveData.AppRateFlg = (int)FlagName.On;

        PlayerPrefs.Save();
        this.gameObject.SetActive(false);
    }

    public void RateNeutral()
    {
        // Resets the counter that ReviewManager.RateCheck increments on non-title screens, so the
        // count toward RateDialogShowCount starts again from zero.
        SaveData.AppRateCount = 0;
        PlayerPrefs.Save();
        this.gameObject.SetActive(false);
    }
}
