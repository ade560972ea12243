/*
 * Opens a dialog that shows only the newly earned medal images, then plays the medal sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalDialog : MonoBehaviour
{
    [SerializeField]
    private Image[] medals;
    [SerializeField]
    private Button closeButton;

    /// <summary>
    /// メダルを取った枚数の表示
    /// </summary>
    /// <param name="getMedal">取った回数</param>
    /// <param name="oldMedal">取る前の回数</param>
    public void MedalGetInitialize(int getMedal,int oldMedal)
    {
        for(var i = 0; i < medals.Length;i++)
        {
            // For example, oldMedal 1 and getMedal 3 show only the images at index 1 and 2.
            medals[i].gameObject.SetActive(oldMedal <= i && i < getMedal);
        }
        gameObject.SetActive(true);
        SoundManager.PlaySe(SoundName.Se.SE_MedalGet);
    }
}
