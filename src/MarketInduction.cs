/*
 * Shows an update prompt driven by server values. DataSet stores those values in statics and runs
 * DialogCheck, which picks the message by language and opens the dialog when showing is enabled,
 * the version check returns 1 and it has not yet been shown this run. A force value of 1 clears
 * the shown flag and hides the close button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// マーケット誘導のためのサンプルコード
/// </summary>
public class MarketInduction : MonoBehaviour
{
    [SerializeField]
    private GameObject dialogObject = null;

    [SerializeField]
    private GameObject closeButton;

    [SerializeField]
    private Text titleSubText;

    [SerializeField]
    private Text yesButtonText;

    public static bool ShowFlg = false;

    private static string ServerAppMessage = "更新があります";
    private static string ServerAppMessageEN = "There is update data on Google Play.";
    private static int ServerAppShow = 0;
    private static int ServerAppForce = 0;
    private static string ServerAppVer = "1.0.0";
    private static int ServerAppVerLower = 0;
    public static bool ShowStart;
    public static int AppVersion = 1;

    public void DataSet(string serverAppVer, string serverAppMessage, string serverAppMessageEN, int serverAppShow, int serverAppForce)
    {
        ServerAppVer = serverAppVer;
        ServerAppMessage = serverAppMessage;
        ServerAppMessageEN = serverAppMessageEN;
        ServerAppShow = serverAppShow;
        ServerAppForce = serverAppForce;
        DialogCheck();
    }

    public void YesButton()
    {
        Application.OpenURL("market://details?id=com.example.app");
    }

    public void NoButton()
    {
        dialogObject.gameObject.SetActive(false);
    }

    private void DialogCheck()
    {
        titleSubText.text = ServerAppMessage;
        if (Language.NowLanguage != Language.LANGUAGE.Japanese)
        {
            titleSubText.text = ServerAppMessageEN;
        }

        // A forced update clears ShowFlg, so every DialogCheck reopens the dialog even if it was
        // shown before.
        if (ServerAppForce == 1)
        {
            ShowFlg = false;
        }

        // Opens only when ServerAppShow is 1 and CompareVersion of the server version against the
        // running version returns 1. ShowFlg then blocks repeats unless forced.
        if (ShowFlg == false && ServerAppShow == 1 && JALNEDOR.ApplicationExtensions.CompareVersion(ServerAppVer, Application.version) == 1)
        {
            dialogObject.gameObject.SetActive(true);
            ShowFlg = true;
            titleSubText.text = ServerAppMessage;
            if (Language.NowLanguage != Language.LANGUAGE.Japanese)
            {
                titleSubText.text = ServerAppMessageEN;
            }

            Debug.Log("【アプリ情報】 更新あり");
        }
        else
        {
            Debug.Log("【アプリ情報】 最新版");
        }

        // Only a force value of 0 shows the close button; any other value hides it.
        if (ServerAppForce == 0)
        {
            closeButton.gameObject.SetActive(true);
        }
        else
        {
            closeButton.gameObject.SetActive(false);
        }
    }
}
