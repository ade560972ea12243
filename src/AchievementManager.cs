using UnityEngine;

/// <summary>
/// 実績画面
/// </summary>
public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// 戻るボタンで戻るシーン (開いた画面が入れる)
    /// </summary>
    public static SceneName BackScene = SceneName.Title;

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public void BackMove()
    {
        SceneChange.FadeInOut(BackScene);
    }
}
