/*
 * Holds a FollowTarget component and an Animator for a score-plus effect, and exposes both through
 * read-only properties so other code can position and play it.
 */
using UnityEngine;

/// <summary>
/// 得点プラスエフェクト
/// </summary>
public class PointEffect : MonoBehaviour
{
    [SerializeField]
    private UnityStandardAssets.Utility.FollowTarget followTarget;
    [SerializeField]
    private Animator pointAnimator;

    /// <summary>カメラを見るコンポーネント</summary>
    public UnityStandardAssets.Utility.FollowTarget GetFollowTarget
    {
        get
        {
            return followTarget;
        }
    }

    /// <summary>得点が増えるプラスエフェクトのアニメーション</summary>
    public Animator GetPointAnimator
    {
        get
        {
            return pointAnimator;
        }
    }
}
