/*
 * Opens the purchase result dialog showing only the icons whose indexes are listed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPurchaseSuccessDialog : MonoBehaviour
{
    [SerializeField] Image[] itemIcon;

    public void Initialize(int[] activeNumbers)
    {
        for (int i = 0; i < itemIcon.Length; i++)
        {
            itemIcon[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < activeNumbers.Length; i++)
        {
            // Indexes outside the icon array are skipped instead of throwing.
            if (activeNumbers[i] < 0 || itemIcon.Length <= activeNumbers[i]) continue;

            itemIcon[activeNumbers[i]].gameObject.SetActive(true);
        }

        gameObject.SetActive(true);
    }
}
