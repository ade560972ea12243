// Unity エンジンの代役 (stand-in for the Unity engine): Animator, RuntimeAnimatorController, AnimatorStateInfo
namespace UnityEngine
{
    /// <summary>
    /// アニメーションを動かす部品 (代役では動かさず、状態はすぐに終わる)
    /// </summary>
    public partial class Animator : Behaviour
    {
        /// <summary> 動かすアニメーションの一式 </summary>
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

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
