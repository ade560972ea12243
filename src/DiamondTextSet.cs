/*
 * Shows the player's coin or diamond count from SaveData in a UI Text, chosen by itemType, and
 * animates the number toward the saved value instead of jumping. OnEnable snaps the shown value to
 * the current count. Each frame, Update then calls CoinCheck, which moves the shown value toward
 * the saved one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondTextSet : MonoBehaviour
{
    public enum ItemType
    {
        Coin,
        Diamond
    }
    public ItemType itemType;

    [SerializeField] private Text uILabel;

    /// <summary>
    /// Float so the eased steps can move by fractions. The label shows it truncated to an int.
    /// </summary>
    private float nowDiamon;


    private void OnValidate()
    {
        if (uILabel == null)
        {
            uILabel = gameObject.GetComponent<Text>();
        }
    }


    private void OnEnable()
    {
        if (uILabel == null)
        {
            uILabel = gameObject.GetComponent<Text>();
        }

        if (uILabel != null)
        {
            uILabel.text = HaveNum().ToString();
        }

        // Syncing here means a change made while the object was disabled appears at once rather
        // than counting up.
        nowDiamon = HaveNum();
    }

    private void Update()
    {
        if (uILabel != null)
        {
            CoinCheck();
        }
    }

    private void CoinCheck()
    {
        if (nowDiamon < HaveNum())
        {
            // The step is 1 plus a tenth of the remaining gap, so big gaps close fast. Example:
            // shown 0, saved 100 gives a step of 1 + 100/10 = 11, so 11; next 1 + 89/10 = 9.9, so
            // 20.9.
            nowDiamon += 1 + Mathf.Abs(Mathf.Abs(HaveNum()) - Mathf.Abs(nowDiamon)) / 10;
            // Clamp so the step never overshoots the saved value.
            if (nowDiamon > HaveNum())
            {
                nowDiamon = HaveNum();
            }
        }

        if (nowDiamon > HaveNum())
        {
            nowDiamon -= 1 + Mathf.Abs(Mathf.Abs(HaveNum()) - Mathf.Abs(nowDiamon)) / 10;
            if (nowDiamon < HaveNum())
            {
                nowDiamon = HaveNum();
            }
        }

        
        uILabel.text = ((int)nowDiamon).ToString();
    }

    private int HaveNum()
    {
        if (itemType == ItemType.Coin)
        {
            return SaveData.Coin;
        }
        else
        {
            return SaveData.Diamond;
        }
    }
}
