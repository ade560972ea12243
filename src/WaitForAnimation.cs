/*
 * A coroutine wait that polls the layer's current animator state every frame and resumes once its
 * normalized time reaches 1, that is, after one full play-through.
 */
using UnityEngine;

/// <summary>
/// アニメーターの現在のステートが最後まで再生されるまで待つ
/// </summary>
public class WaitForAnimation : CustomYieldInstruction
{
    private Animator animator;
    private int layer;

    public WaitForAnimation(Animator animator, int layer)
    {
        this.animator = animator;
        this.layer = layer;
    }

    /// <summary>
    /// 正規化時間が1に届くまで待ち続ける
    /// </summary>
    public override bool keepWaiting
    {
        get { return animator.GetCurrentAnimatorStateInfo(layer).normalizedTime < 1f; }
    }
}
