/*
 * Gives a random number of diamonds when the shuttle passes through the ring, then destroys the
 * ring. Initialize records the starting shuttle position. HitCheckUpdate is then called every
 * frame and compares the previous position with the current one.
 */
using UnityEngine;

/// <summary>
/// プレイヤーが打ったシャトルが通り抜けるとダイアモンドを得られるリング
/// </summary>
public class DiamondRing : MonoBehaviour
{
    [SerializeField] GameController gameController;
    [SerializeField] Shuttle shuttle;
    [SerializeField] float radius = 1f; //リングの半径
    Vector3 oldShuttlePos; //前フレームのシャトル位置

    public void Initialize()
    {
        oldShuttlePos = shuttle.transform.position;
    }

    /// <summary>
    /// シャトルがリングの面(z)を横切った時、リングの内側ならダイアモンドを与えて消える
    /// </summary>
    public void HitCheckUpdate()
    {
        Vector3 ringPos = transform.position;
        Vector3 shuttlePos = shuttle.transform.position;
        // 前フレームから大きく離れていたら別の打球なので判定しない
        bool crossed = (oldShuttlePos.z - ringPos.z) * (shuttlePos.z - ringPos.z) <= 0f &&
            (shuttlePos - oldShuttlePos).magnitude < 1f;
        // The position is saved before any early return, so every call moves the previous position
        // forward. In the test above, ring z 0, old z 2 and new z -1 give 2 × -1 = -2 ≤ 0, which
        // counts as a crossing.
        oldShuttlePos = shuttlePos;
        if (!crossed)
            return;

        Vector3 difference = shuttlePos - ringPos;
        // Only x and y count here, and they are taken at the current frame's position rather than
        // at the exact crossing point.
        difference.z = 0f;
        if (difference.magnitude > radius)
            return;

        // Random.Range with ints leaves out the maximum, so the +1 lets the highest value be
        // drawn.
        int getDiamond = Random.Range(ServerSave.DiamondRingMinGetDiamont, ServerSave.DiamondRingMaxGetDiamont + 1);
        SaveData.DiamondAdd(getDiamond);
        gameController.GetDiamondAdd = getDiamond;
        Destroy(gameObject);
    }
}
