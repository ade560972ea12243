/*
 * Moves the camera's transform from where it is at MoveStart to a target over moveTime seconds.
 * MoveStart starts the move, and CameraUpdate, called once per frame, steps it.
 */
using UnityEngine;

/// <summary>
/// 試合中のカメラを指定位置へ滑らかに動かす
/// </summary>
public class CameraMove : MonoBehaviour
{
    [SerializeField] float moveTime = 0.5f; //移動にかける時間
    Vector3 startPos;
    Vector3 toMovePos;
    float nowTime = float.MaxValue; //最初の MoveStart までは動かさない

    /// <summary>
    /// 移動を開始する。centerBackならコート中央(x = 0)へ戻す
    /// </summary>
    public void MoveStart(Vector3 toMovePos, bool centerBack)
    {
        if (centerBack)
            toMovePos.x = 0f;
        startPos = transform.position;
        this.toMovePos = toMovePos;
        nowTime = 0f;
    }

    /// <summary>
    /// 毎フレームの移動
    /// </summary>
    public void CameraUpdate()
    {
        if (nowTime >= moveTime)
            return;
        nowTime += Time.deltaTime;
        // Lerp clamps t. With moveTime 0.5 and 0.2 s frames, t goes 0.4, 0.8, then 1.2, so the
        // last frame lands exactly on the target.
        transform.position = Vector3.Lerp(startPos, toMovePos, nowTime / moveTime);
    }
}
