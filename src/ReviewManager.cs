/*
 * Decides when to start the review flow and moves the player through its dialogs. RateCheck
 * applies, in order, a once-per-run limit on the title screen, a one-time saved flag, a server
 * on/off switch and show count for each screen type, and a tutorial-finished check. Initialize
 * then shows dialog1 only when win is 0. From dialog1, yes opens the rate dialog and no opens the
 * feedback form (dialog2), whose send posts the text through FeedBackManager and shows dialog3.
 */
using JALNEDOR.FeedBack;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// レビュー表示管理
/// </summary>
public class ReviewManager : MonoBehaviour
{
    /// <summary>
    /// 2回目以降の表示テキスト
    /// </summary>
    public static string secondRateMeesageString = "ボウリングを\n楽しんで頂けてますか？";
    public static string secondRateButtonYString = "はい";
    public static string secondRateButtonNoString = "あんまり";
    public static string secondRateMeesageStringEN = "Do you enjoy bowling?";
    public static string secondRateButtonYStringEN = "Yes";
    public static string secondRateButtonNoStringEN = "No";

    //レビューフラグ
    public static bool TitleRateShownFlg = false;

    [SerializeField]
    private GameObject dialog1;

    [SerializeField]
    private GameObject dialog2;

    [SerializeField]
    private GameObject dialog3;

    [SerializeField]
    private GameObject rateDialog;

    [SerializeField]
    private InputField inputField;


    [SerializeField]
    private Text secondRateMeesageText;
    [SerializeField]
    private Text secondRateButtonYText;
    [SerializeField]
    private Text secondRateButtonNoText;


    /// <summary>
    /// 起動時にタイトルだったか
    /// </summary>
    private bool IsTitle
    {
        get
        {
            var ret = false;
            if (Application.loadedLevelName == SceneName.Title.ToString())
            {
                ret = true;
            }
            return ret;
        }
    }


    /// <summary>
    /// レビュー条件を満たしているかチェック
    /// </summary>
    public bool RateCheck(int win)
    {
        //タイトルでの表示条件
        if (IsTitle)
        {
            //タイトルで１度でも出てたら終わり
            if (TitleRateShownFlg)
            {
                // TitleRateShownFlg is static and is set before the later checks, so only the
                // first title check of a run can pass, even when that first check fails further
                // down; the flag clears on the next launch.
                return false;
            }
            //タイトルで１度でも出てたら終わり
            TitleRateShownFlg = true;
        }

        //二回目のレビューの起動終わり
        if (SaveData.SecondAppRateFlg == (int)FlagName.On)
        {
            return false;
        }
        if (IsTitle == false)
        {
            //リザルト画面に出す表示ON/OFF
            if (ServerSave.RateDialogUse == 0)
            {
                return false;
            }
            //リザルト画面に出す表示カウントを増やす
            SaveData.AppRateCount++;


            // The counter goes up before the tutorial and win checks, so every call counts even if
            // it fails later. With RateDialogShowCount 3, the first two calls return false and the
            // third and later ones may continue.
            if (SaveData.AppRateCount < ServerSave.RateDialogShowCount)
            {
                return false;
            }
        }
        else
        {
            //タイトルに出す表示ON/OFF
            if (ServerSave.TitleRateDialogUse == 0)
            {
                return false;
            }


            //タイトル画面に出す表示カウントを増やす
            SaveData.TitleAppRateCount++;
            // Same counting for the title screen, with its own saved counter and its own server
            // threshold.
            if (SaveData.TitleAppRateCount < ServerSave.TitleRateDialogShowCount)
            {
                return false;
            }
        }

        if (SaveData.TutorialEnd == (int)FlagName.Off)
        {
            return false;
        }

        return Initialize(win);
    }

    /// <summary>
    /// レビュー初期化
    /// </summary>
    private bool Initialize(int win)
    {
        // Only a win value of 0 goes on; any other value ends the check after the counters have
        // already moved.
        if (win != 0)
        {
            return false;
        }

        //2回目の督促が起動しているか
        if (SaveData.SecondAppRateFlg == (int)FlagName.On)
        {
            return false;
        }

        // Setting the saved flag before showing dialog1 makes the flow start at most once per save
        // data, because RateCheck returns false whenever this flag is on.
        SaveData.SecondAppRateFlg = (int)FlagName.On;

        LanguageSet();
        dialog1.gameObject.SetActive(true);
        return true;
    }

    private void LanguageSet()
    {
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            secondRateMeesageText.text = secondRateMeesageString;
            secondRateButtonYText.text = secondRateButtonYString;
            secondRateButtonNoText.text = secondRateButtonNoString;
        }
        else
        {
            secondRateMeesageText.text = secondRateMeesageStringEN;
            secondRateButtonYText.text = secondRateButtonYStringEN;
            secondRateButtonNoText.text = secondRateButtonNoStringEN;
        }
    }


    /// <summary>
    /// ポジティブボタンだった場合(1回目)
    /// </summary>
    public void DialogPositive1()
    {
        //レビュー１回目終了
        dialog1.gameObject.SetActive(false);
        //レビュー２回目開始
        rateDialog.gameObject.SetActive(true);
    }

    /// <summary>
    /// ネガティブボタンだった場合(1回目)
    /// </summary>
    public void Dialognegative1()
    {
        //レビュー１回目終了
        dialog1.gameObject.SetActive(false);
        //フィードバック１回開始
        dialog2.gameObject.SetActive(true);
    }

    /// <summary>
    /// ポジティブボタンだった場合(2回目)
    /// </summary>
    public void DialogPositive2()
    {
        // An empty feedback field keeps dialog2 open and sends nothing.
        if (string.IsNullOrEmpty(inputField.text))
        {
            return;
        }
        //フィードバック１回終了
        dialog2.gameObject.SetActive(false);
        //フィードバック２回目開始
        dialog3.gameObject.SetActive(true);
        // The feedback is sent after the switch to dialog3, and both callbacks are null, so
        // dialog3 shows whether or not the send succeeds.
        FeedBackManager.Send(SaveData.GenerateId, 1, inputField.text, Application.version, null, null);


    }

    /// <summary>
    /// ネガティブボタンだった場合(2回目)
    /// </summary>
    public void Dialognegative2()
    {
        //フィードバックキャンセル
        dialog2.gameObject.SetActive(false);
    }



    /// <summary>
    /// ポジティブボタンだった場合(3回目)
    /// </summary>
    public void DialogPositive3()
    {
        //フィードバック終了
        dialog3.gameObject.SetActive(false);
    }
    

    public void DialogDebugButton()
    {
        // Opens dialog1 directly, skipping every RateCheck condition and leaving the counters and
        // flags unchanged.
        dialog1.gameObject.SetActive(true);
    }
}
