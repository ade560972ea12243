/*
 * Fades the screen by the alpha of a full-screen Image for a scene change. It uses the same
 * SceneLoader.Fade timing as the CanvasGroup version and only differs in how the alpha is applied.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SceneChangeEffect
{
    /// <summary>
    /// 画面全体の画像の濃さでフェードする
    /// </summary>
    public class FadeInOut : MonoBehaviour, ISceneLoadEvent
    {
        [SerializeField]
        private Image fadeImage;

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
            return SceneLoader.Fade(from, to, fadeTime, SetAlpha);
        }

        private void SetAlpha(float alpha)
        {
            // Color is a struct, so the colour is copied, its alpha changed, and the whole value
            // assigned back.
            Color color = fadeImage.color;
            color.a = alpha;
            fadeImage.color = color;
        }
    }
}
