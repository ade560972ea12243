/*
 * One row in the odds list, showing a racket name and the share text that GachaManager gives it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaPercentNode : MonoBehaviour
{
    [SerializeField] Text nameText;
    [SerializeField] Text percentText;

    //***情報を決める
    public void PercentSet(string name, string percent)
    {
        nameText.text = name;
        percentText.text = percent;
    }
}
