/*
 * Holds the inspector references for one login bonus cell; it has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusIcon : MonoBehaviour
{
    public GameObject objectNext;//「・・・」テキストが含まれているパネル

    public GameObject objectToday;//「今日」テキストが含まれているパネル

    public GameObject objectReceived;//「受け取り済み」パネルが含まれているパネル

    public GameObject coinParent;

    public Text numText;

    public Image giftImage;
}
