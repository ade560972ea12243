/*
 * Fills the purchase success dialog with one or two reward icons and counts, sets its title from
 * Localization.GetText("49") formatted with the item name, and shows the dialog.
 */
using JALNEDOR.GameData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 課金
/// </summary>
public class PurchaseSuccessDialog : MonoBehaviour
{
    [SerializeField]
    Image itemImage = null;
    [SerializeField]
    Text numText = null;

    [SerializeField]
    GameObject reward2Parent;
    [SerializeField]
    Image itemImage2 = null;
    [SerializeField]
    Text numText2 = null;

    [SerializeField]
    Text nameText = null;

    public void Initialize(Sprite sprite, string itemName, int getNum)
    {
        itemImage.sprite = sprite;
        numText.text = getNum.ToString();
        nameText.text = string.Format(Localization.GetText("49"), itemName);
        // The single-reward form hides the second reward slot when one is assigned.
        if (reward2Parent != null) {
            reward2Parent.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
    }

    public void InitializeRewardDouble(Sprite sprite, int getNum, Sprite sprite2, int getNum2, string itemName)
    {
        // Without a second reward slot the method returns before touching any field, so the dialog
        // stays as it was.
        if (reward2Parent == null) {
            return;
        }
        itemImage.sprite = sprite;
        numText.text = getNum.ToString();

        itemImage2.sprite = sprite2;
        numText2.text = getNum2.ToString();

        nameText.text = string.Format(Localization.GetText("49"), itemName);
        reward2Parent.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }
}
