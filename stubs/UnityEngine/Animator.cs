// Unity エンジンの代役 (stand-in for the Unity engine): Animator, RuntimeAnimatorController, AnimatorStateInfo
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// アニメーションを動かす部品 (代役では動かさず、状態はすぐに終わる。フレームを受けるので MonoBehaviour)
    /// </summary>
    public partial class Animator : MonoBehaviour
    {
        /// <summary> 動かすアニメーションの一式 </summary>
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary> 代役だけ: アニメーションの終わりのイベント (シーンの一覧が入れる) </summary>
        public Action endEvent;

        /// <summary>
        /// アクティブになると最初の状態が流れ、次のフレームで終わって endEvent を呼ぶ
        /// </summary>
        void OnEnable()
        {
            if (endEvent != null)
            {
                StartCoroutine(End());
            }
        }

        IEnumerator End()
        {
            yield return null;
            endEvent();
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
        }

        /// <summary> 今の状態 (すぐ終わるので normalizedTime はいつも 1) </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }

    /// <summary>
    /// Animator の動かすアニメーションの一式 (代役では名前だけ)
    /// </summary>
    public partial class RuntimeAnimatorController : Object
    {
    }

    /// <summary>
    /// アニメーションの状態
    /// </summary>
    public partial struct AnimatorStateInfo
    {
        /// <summary> 進み具合 (1 以上で終わり) </summary>
        public float normalizedTime { get { return 1f; } }
    }
}
