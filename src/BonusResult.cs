using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボーナスモードのリザルト画面
/// </summary>
public class BonusResult : MonoBehaviour
{
    [SerializeField] GameObject resultDialog;
    [SerializeField] Text scoreText;

    /// <summary>
    /// 得点を表示する
    /// </summary>
    public void ResultSet(int score)
    {
        scoreText.text = score.ToString();
        resultDialog.SetActive(true);
    }
}
