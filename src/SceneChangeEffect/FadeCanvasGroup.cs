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
            // シーン切り替えはポーズ中 (timeScale 0) にも起きるので、実時間で進める
            for (float time = 0f; time < fadeTime; time += Time.unscaledDeltaTime)
            {
                canvasGroup.alpha = from + (to - from) * time / fadeTime;
                yield return null;
            }
            canvasGroup.alpha = to;
        }
    }
}
