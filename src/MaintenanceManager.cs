/*
 * Shows the maintenance message on enable, but only when the static MessageString is set. English
 * uses MessageStringEN, and the label is left untouched when no message exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メンテナンス情報の表示
/// </summary>
public class MaintenanceManager : MonoBehaviour
{
    [SerializeField]
    private Text serverText;

    public static string MessageString = null;
    public static string MessageStringEN;

    private void OnEnable()
    {
        if (!string.IsNullOrEmpty(MessageString))
        {
            serverText.text = MessageString;

            // Languages other than Japanese and English keep the Japanese text assigned just
            // above.
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                serverText.text = MessageString;
            }
            else if (Language.NowLanguage == Language.LANGUAGE.English)
            {
                serverText.text = MessageStringEN;
            }

            serverText.gameObject.SetActive(true);
        }
    }
}
