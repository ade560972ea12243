/*
 * Switches scenes behind a fade effect. Every public entry point goes to Load, which keeps the
 * effect object across the load and runs LoadRoutine on it. The routine fades out (skipped for the
 * first scene), loads, fades in and destroys the effect object. Each effect object therefore
 * serves one change. Sync loads give back null, which waits one frame; async loads give back an
 * AsyncOperation, and the routine waits until it completes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace SceneChangeEffect
{
    /// <summary>
    /// 演出つきのシーン切り替え
    /// </summary>
    public static class SceneLoader
    {
        /// <summary>
        /// 最初のシーン: 隠さずに読み込み、画面を出す
        /// </summary>
        public static void FirstScene(int sceneBuildIndex, ISceneLoadEvent loadEvent)
        {
            // The loader returns null because LoadScene is synchronous; the routine then yields
            // one frame.
            Load(loadEvent, false, () => { SceneManager.LoadScene(sceneBuildIndex); return null; });
        }

        public static void FirstScene(string sceneName, ISceneLoadEvent loadEvent)
        {
            Load(loadEvent, false, () => { SceneManager.LoadScene(sceneName); return null; });
        }

        /// <summary>
        /// 画面を隠して読み込み、画面を出す
        /// </summary>
        public static void ChangeScene(int sceneBuildIndex, ISceneLoadEvent loadEvent)
        {
            Load(loadEvent, true, () => { SceneManager.LoadScene(sceneBuildIndex); return null; });
        }

        public static void ChangeScene(string sceneName, ISceneLoadEvent loadEvent)
        {
            Load(loadEvent, true, () => { SceneManager.LoadScene(sceneName); return null; });
        }

        /// <summary>
        /// 画面を隠して非同期で読み込み、終わったら画面を出す
        /// </summary>
        public static void ChangeSceneAsync(int sceneBuildIndex, ISceneLoadEvent loadEvent)
        {
            // The AsyncOperation is yielded by LoadRoutine, so the fade-in waits until the scene
            // has loaded.
            Load(loadEvent, true, () => SceneManager.LoadSceneAsync(sceneBuildIndex));
        }

        public static void ChangeSceneAsync(string sceneName, ISceneLoadEvent loadEvent)
        {
            Load(loadEvent, true, () => SceneManager.LoadSceneAsync(sceneName));
        }

        /// <summary>
        /// 濃さを fadeTime 秒かけて from から to へ変える (FadeInOut と FadeCanvasGroup の演出)
        /// </summary>
        public static IEnumerator Fade(float from, float to, float fadeTime, Action<float> setAlpha)
        {
            // シーン切り替えはポーズ中 (timeScale 0) にも起きるので、実時間で進める
            for (float time = 0f; time < fadeTime; time += Time.unscaledDeltaTime)
            {
                // Example: fadeTime 0.3 from 0 to 1, at time 0.15, gives 0.5.
                setAlpha(from + (to - from) * time / fadeTime);
                yield return null;
            }
            // The loop stops before time reaches fadeTime, so the final value is set here. A
            // fadeTime of zero or less skips the loop and jumps straight to the target value.
            setAlpha(to);
        }

        private static void Load(ISceneLoadEvent loadEvent, bool fadeOut, Func<AsyncOperation> load)
        {
            // The object is activated so its coroutine can run. Keeping it alive through the load
            // lets the fade-in play in the new scene.
            loadEvent.gameObject.SetActive(true);
            Object.DontDestroyOnLoad(loadEvent.gameObject);
            loadEvent.StartCoroutine(LoadRoutine(loadEvent, fadeOut, load));
        }

        private static IEnumerator LoadRoutine(ISceneLoadEvent loadEvent, bool fadeOut, Func<AsyncOperation> load)
        {
            if (fadeOut)
            {
                yield return loadEvent.FadeOut();
            }
            // 同期の読み込みはフレームの終わりにシーンが替わるので、次のフレームまで待つ
            yield return load();
            yield return loadEvent.FadeIn();
            // The effect object is destroyed after the fade-in, so a new one is needed for the
            // next change.
            Object.Destroy(loadEvent.gameObject);
        }
    }
}
