/*
 * Shows and hides a dialog by putting shared open and close controllers onto its frame animator
 * and its backdrop-filter animator. The four static animators must be set before the first Open or
 * Close, because each dialog copies only their runtimeAnimatorController. Close plays the close
 * animation and deactivates the object only after the frame animation has finished.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ダイアログの開閉。開閉のアニメーションは MainManager が渡す共通のものを使う
/// </summary>
public class DialogOpenClose : MonoBehaviour
{
    public static Animator dialogFrameOpenAnim;
    public static Animator dialogFrameCloseAnim;
    public static Animator dialogFilterOpenAnim;
    public static Animator dialogFilterCloseAnim;

    /// <summary>
    /// ダイアログの枠
    /// </summary>
    [SerializeField]
    private Animator frameAnimator;

    /// <summary>
    /// 後ろを暗くするフィルター
    /// </summary>
    [SerializeField]
    private Animator filterAnimator;

    /// <summary>
    /// 開く
    /// </summary>
    public void Open()
    {
        // The controllers are swapped before SetActive so that the object becomes active already
        // driven by the open animations.
        frameAnimator.runtimeAnimatorController = dialogFrameOpenAnim.runtimeAnimatorController;
        filterAnimator.runtimeAnimatorController = dialogFilterOpenAnim.runtimeAnimatorController;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 閉じるアニメーションが終わったら消す
    /// </summary>
    public void Close()
    {
        frameAnimator.runtimeAnimatorController = dialogFrameCloseAnim.runtimeAnimatorController;
        filterAnimator.runtimeAnimatorController = dialogFilterCloseAnim.runtimeAnimatorController;
        // The object must still be active here, because Unity does not start coroutines on an
        // inactive GameObject.
        StartCoroutine(CloseRoutine());
    }

    private IEnumerator CloseRoutine()
    {
        // Waits one frame so that the newly assigned close controller is running before its
        // progress is checked. Only the frame animator is waited on, not the filter.
        yield return null;
        yield return new WaitForAnimation(frameAnimator, 0);
        gameObject.SetActive(false);
    }
}
