/*
 * On each scene load it reports the active scene's name as a screen view through
 * JALNEDOR.GoogleAnalytics.LogScreen, except for the Main scene. It reports only while an instance
 * of this component exists when the scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//DontDestrouyOnlordに載せられないため、汎用的に使用出来るように変更。

/// <summary>
/// Google Analyticsマネージャー
/// </summary>
public class GoogleAnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// シーン起動時に判定
    /// </summary>
    /// <param name="level">LevelのIndex</param>
    private void OnLevelWasLoaded(int level)
    {
        var currentActiveSceneName = SceneManager.GetActiveScene().name;

        //Mainを除いたシーンは送信データ
        if(currentActiveSceneName != SceneName.Main.ToString())
        {
            //currentActiveSceneNameを送る
            JALNEDOR.GoogleAnalytics.LogScreen(currentActiveSceneName);
        }
    }
}
