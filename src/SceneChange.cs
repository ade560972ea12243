/*
 * Static entry points that pick a transition effect and hand it, with a target scene given by
 * build index or name, to SceneLoader. The FadeIn variants go to SceneLoader.FirstScene, while the
 * FadeInOut and FadeCanvasGroup variants go to ChangeScene or ChangeSceneAsync. Every call builds
 * a fresh effect instance from a Resources prefab, so no effect object is shared between
 * transitions.
 */
using SceneChangeEffect;
using UnityEngine;

public class SceneChange
{
    /// <summary>
    /// フェードイン
    /// </summary>
    /// <param name="sceneBuildIndex"></param>
    public static void FadeIn(int sceneBuildIndex)
    {
        SceneLoader.FirstScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
    }
    /// <summary>
    /// フェードイン
    /// </summary>
    /// <param name="sceneName"></param>
    public static void FadeIn(string sceneName)
    {
        SceneLoader.FirstScene(sceneName, CreateSceneChangeFadeInOut());
    }

    /// <summary>
    /// フェードイン
    /// </summary>
    /// <param name="sceneBuildIndex"></param>
    public static void FadeInAsync(int sceneBuildIndex)
    {
        // FadeInAsync reaches the same SceneLoader.FirstScene call as FadeIn; only the ChangeScene
        // family has a separate async path.
        SceneLoader.FirstScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
    }
    /// <summary>
    /// フェードイン
    /// </summary>
    /// <param name="sceneName"></param>
    public static void FadeInAsync(string sceneName)
    {
        SceneLoader.FirstScene(sceneName, CreateSceneChangeFadeInOut());
    }
    /// <summary>
    /// フェードインフェードアウト
    /// </summary>
    /// <param name="sceneBuildIndex"></param>
    public static void FadeInOut(int sceneBuildIndex)
    {
        SceneLoader.ChangeScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
    }
    /// <summary>
    /// フェードインフェードアウト
    /// </summary>
    /// <param name="sceneName"></param>
    public static void FadeInOut(string sceneName)
    {
        SceneLoader.ChangeScene(sceneName, CreateSceneChangeFadeInOut());
    }
    /// <summary>
    /// フェードインフェードアウト
    /// </summary>
    /// <param name="sceneName"></param>
    public static void FadeInOut(SceneName sceneName)
    {
        // Enum ToString yields the member name, e.g. SceneName.Title becomes "Title", so each enum
        // member must be spelled like a scene that can be loaded by name.
        SceneLoader.ChangeScene(sceneName.ToString(), CreateSceneChangeFadeInOut());
    }
    /// <summary>
    /// フェードインフェードアウト
    /// </summary>
    /// <param name="sceneBuildIndex"></param>
    public static void FadeInOutAsync(int sceneBuildIndex)
    {
        SceneLoader.ChangeSceneAsync(sceneBuildIndex, CreateSceneChangeFadeInOut());
    }
    /// <summary>
    /// フェードインフェードアウト
    /// </summary>
    /// <param name="sceneName"></param>
    public static void FadeInOutAsync(string sceneName)
    {
        SceneLoader.ChangeSceneAsync(sceneName, CreateSceneChangeFadeInOut());
    }

    /// <summary>
    /// Loads the FadeInOut prefab and returns its component from a new, inactive instance.
    /// </summary>
    private static FadeInOut CreateSceneChangeFadeInOut()
    {
        // Resources.Load returns null when no asset exists at this path, and Instantiate then
        // throws; SceneChangeButton.Change relies on exceptions like this to fall back to
        // FadeCanvasGroup.
        Object prefab = Resources.Load("SceneChangeEffect/FadeInOut");
        // The as-cast yields null if the asset is not a GameObject, in which case the next line
        // throws a NullReferenceException.
        GameObject instObject = Object.Instantiate<Object>(prefab) as GameObject;
        // Deactivating the copy before it is returned keeps its Start and Update from running
        // until something activates it again.
        instObject.SetActive(false);
        // GetComponent returns null if the prefab lacks a FadeInOut component, and that null is
        // passed on to SceneLoader.
        return instObject.GetComponent<FadeInOut>();
    }
    /// <summary>
    /// フェードキャンバスグループ
    /// </summary>
    /// <param name="sceneBuildIndex"></param>
    public static void FadeCanvasGroup(int sceneBuildIndex)
    {
        SceneLoader.ChangeScene(sceneBuildIndex, CreateSceneChangeFadeCanvasGroup());
    }
    /// <summary>
    /// フェードキャンバスグループ
    /// </summary>
    /// <param name="sceneName"></param>
    public static void FadeCanvasGroup(string sceneName)
    {
        SceneLoader.ChangeScene(sceneName, CreateSceneChangeFadeCanvasGroup());
    }
    /// <summary>
    /// フェードキャンバスグループ
    /// </summary>
    /// <param name="sceneBuildIndex"></param>
    public static void FadeCanvasGroupAsync(int sceneBuildIndex)
    {
        SceneLoader.ChangeSceneAsync(sceneBuildIndex, CreateSceneChangeFadeCanvasGroup());
    }
    /// <summary>
    /// フェードキャンバスグループ
    /// </summary>
    /// <param name="sceneName"></param>
    public static void FadeCanvasGroupAsync(string sceneName)
    {
        SceneLoader.ChangeSceneAsync(sceneName, CreateSceneChangeFadeCanvasGroup());
    }

    /// <summary>
    /// Same steps as CreateSceneChangeFadeInOut, but with the FadeCanvasGroup prefab and component.
    /// </summary>
    private static FadeCanvasGroup CreateSceneChangeFadeCanvasGroup()
    {
        Object prefab = Resources.Load("SceneChangeEffect/FadeCanvasGroup");
        GameObject instObject = Object.Instantiate<Object>(prefab) as GameObject;
        instObject.SetActive(false);
        return instObject.GetComponent<FadeCanvasGroup>();
    }
}
