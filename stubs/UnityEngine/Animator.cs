// Unity エンジンの代役 (stand-in for the Unity engine): Animator, RuntimeAnimatorController, AnimatorStateInfo
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// アニメーションを動かす部品。言われたことを記録し、状態はすぐに終わる。
    /// </summary>
    public partial class Animator : Behaviour
    {
        /// <summary> 言われたこと (例: "Play Strengthen Button Animation", "SetTrigger Open") の記録 </summary>
        public readonly List<string> Told = new List<string>();

        string stateName = "";

        public float speed { get; set; } = 1f;

        /// <summary> 動かすアニメーションの一式 </summary>
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string name, int layer = -1, float normalizedTime = 0f)
        {
            stateName = name;
            Told.Add("Play " + name);
        }

        public void SetTrigger(string name) { Told.Add("SetTrigger " + name); }
        public void SetBool(string name, bool value) { Told.Add("SetBool " + name + " " + value); }

        /// <summary> 今の状態 (すぐ終わるので normalizedTime はいつも 1) </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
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
        readonly string name;

        internal AnimatorStateInfo(string name)
        {
            this.name = name;
        }

        /// <summary> 進み具合 (1 以上で終わり) </summary>
        public float normalizedTime { get { return 1f; } }
        public float length { get { return 0f; } }
        public bool IsName(string name) { return this.name == name; }
    }
}
