/*
 * Turns a UI Button into a scene switch: on enable it wires the click to Change, which loads the
 * serialized scene with a fade and retries with a canvas-group fade if that throws.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class SceneChangeButton : MonoBehaviour
{
    private Button button;
    /// <summary>
    /// ロードシーン
    /// </summary>
    [SerializeField] private SceneName sceneName = SceneName.Title;
    private SceneName oldSceneName = SceneName.Title;
    void OnEnable()
    {
        ButtonSetting();
    }
    /// <summary>
    /// ボタンセット
    /// </summary>
    private void ButtonSetting()
    {
        if (button == null)
        {
            button = GetComponent<Button>();
        }
        // Wiring happens only when the Inspector set no persistent onClick listeners;
        // RemoveAllListeners clears runtime listeners only, so repeated OnEnable calls leave
        // exactly one Change listener.
        if (button != null && button.onClick.GetPersistentEventCount() == 0)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            Change()
            );
            oldSceneName = sceneName;
        }
    }
    /// <summary>
    /// シーン切り替え
    /// </summary>
    public void Change()
    {
        // Any exception from the FadeInOut path, such as a missing prefab, triggers a second
        // attempt with FadeCanvasGroup for the same scene.
        try
        {
            SceneChange.FadeInOut(sceneName.ToString());
        }
        catch
        {
            SceneChange.FadeCanvasGroup(sceneName.ToString());
        }
    }
}
