using System.Collections;
using UnityEngine;

namespace SceneChangeEffect
{
    /// <summary>
    /// シーン切り替えの演出。SceneLoader が FadeOut、シーン読み込み、FadeIn の順に動かす
    /// </summary>
    public interface ISceneLoadEvent
    {
        /// <summary>
        /// 演出のオブジェクト (読み込みの間も残す)
        /// </summary>
        GameObject gameObject { get; }

        Coroutine StartCoroutine(IEnumerator routine);

        /// <summary>
        /// 読み込みの前に画面を隠す
        /// </summary>
        IEnumerator FadeOut();

        /// <summary>
        /// 読み込みの後に画面を出す
        /// </summary>
        IEnumerator FadeIn();
    }
}
