/*
 * Sets up an exit dialog's optional link button from server settings in ServerSave each time the
 * dialog is enabled, and quits the app on request. Titles, English titles and URLs arrive as
 * parallel lists joined by one split character. One random index picks the matching entry from all
 * three lists. The button shows only when its use value is 1 and the lists are consistent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ExitDialog : MonoBehaviour
{
    [SerializeField]
    private Text buttonText;

    [SerializeField]
    private GameObject urlButton;

    [SerializeField]
    private Image leftButton;
    [SerializeField]
    private Image rightButton;

    public static int ServerUrlButtonUse = 0;
    public static string ServerButtonTitleString = string.Empty;
    public static string ServerButtonTitleStringEN = string.Empty;
    public static string ServerButtonUrlString = string.Empty;

    private void OnEnable()
    {
        bool isFormatError = false;

        // Copied into the statics on every enable, so values applied by the server later are
        // picked up.
        ServerUrlButtonUse = ServerSave.ServerUrlButtonUse2;
        ServerButtonUrlString = ServerSave.ServerButtonUrlString2;
        string[] titleList = new string[0];
        string[] titleListEN = new string[0];
        string[] urlList = new string[0];

        char splitChar = '●';

        if (!string.IsNullOrEmpty(ServerSave.ServerButtonTitleString2))
        {
            titleList = ServerSave.ServerButtonTitleString2.Split(splitChar);
        }

        if (!string.IsNullOrEmpty(ServerSave.ServerButtonTitleStringEN2))
        {
            titleListEN = ServerSave.ServerButtonTitleStringEN2.Split(splitChar);
        }

        if (!string.IsNullOrEmpty(ServerSave.ServerButtonUrlString2))
        {
            urlList = ServerSave.ServerButtonUrlString2.Split(splitChar);
        }

        // All three lists must have the same non-zero length. For example, 2 titles, 2 English
        // titles and 1 URL count as a format error, and the button stays hidden.
        if (titleList.Length != titleListEN.Length
            || titleList.Length != urlList.Length
            || titleList.Length == 0)
        {
            isFormatError = true;
        }
        else
        {
            int randIndex = Random.Range(0, titleList.Length);
            // A literal backslash-n in the title text becomes a real line break.
            ServerButtonTitleString = titleList[randIndex].Replace("\\n", "\n");
            ServerButtonTitleStringEN = titleListEN[randIndex].Replace("\\n", "\n");
            // Literal and real CRLF sequences and literal "\n" are removed from the URL.
            ServerButtonUrlString = urlList[randIndex].Replace("\\r\\n", string.Empty)
                                                        .Replace("\r\n", string.Empty)
                                                        .Replace("\\n", string.Empty);
        }

        // An empty Japanese title also hides the button.
        if (string.IsNullOrEmpty(ServerButtonTitleString))
        {
            isFormatError = true;
        }

        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            buttonText.text = ServerButtonTitleString;
        }
        else
        {
            buttonText.text = ServerButtonTitleStringEN;
        }

        if (ServerUrlButtonUse == 1 && !isFormatError)
        {
            urlButton.gameObject.SetActive(true);
        }
        else
        {
            urlButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// URLページを開く
    /// </summary>
    public void UrlButtonOpen()
    {
        if (!string.IsNullOrEmpty(ServerButtonUrlString))
        {
         Application.OpenURL(ServerButtonUrlString);
        }
    }

    public void GameEscape()
    {
        StartCoroutine(EscapeAction());
    }

    private IEnumerator EscapeAction()
    {
        // Waits one frame before quitting, so the current frame finishes first.
        yield return null;
        Application.Quit();
    }
}
