/*
 * Fades the screen by a CanvasGroup's alpha during a scene change. FadeOut raises alpha from 0 to
 * 1 and FadeIn lowers it from 1 to 0. The timing loop comes from SceneLoader.Fade, which
 * SceneLoader runs on this object's coroutine.
 */
using System.Collections;
using UnityEngine;

namespace SceneChangeEffect
{
    /// <summary>
    /// キャンバスグループの濃さでフェードする
    /// </summary>
    public class FadeCanvasGroup : MonoBehaviour, ISceneLoadEvent
    {
        [SerializeField]
        private CanvasGroup canvasGroup;

        [SerializeField]
        private float fadeTime = 0.3f;

        public IEnumerator FadeOut()
        {
            return Fade(0f, 1f);
        }

        public IEnumerator FadeIn()
        {
            return Fade(1f, 0f);
        }

        private IEnumerator Fade(float from, float to)
        {
            // Every frame's value is written straight to the group's alpha.
            return SceneLoader.Fade(from, to, fadeTime, alpha => canvasGroup.alpha = alpha);
        }
    }
}
