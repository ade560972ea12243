/*
 * Builds the shuttle's flight path as a list of points from the hit point to the landing point,
 * plus a travel time per segment. The shuttle follows this list, and a racket reads it to see
 * where the shot comes down. A smash is a straight line. A normal shot falls linearly from the hit
 * height with a parabola added on top, and that parabola is raised as needed to clear the net
 * height at the point where the path crosses z = 0. TrajectorySet replaces the list each time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 打点から狙い位置までのシャトルの飛行経路を点の列で作る。Shuttle はこの点を順に辿る。
/// 通常のショットは打点から山なりに上がって落ち、スマッシュは打点から真っ直ぐ落ちる。
/// </summary>
public class ShuttleTrajectoryPrediction : MonoBehaviour
{
    [SerializeField] int normalPointCount = 20;     //通常ショットの区間数
    [SerializeField] int smashPointCount = 10;      //スマッシュの区間数
    [SerializeField] float netClearHeight = 1.8f;   //ネットの上を通す高さ
    [SerializeField] float netMissHeight = 1.0f;    //ネットに掛かるショットがネット位置を通る高さ
    [SerializeField] float smashNetHeight = 1.6f;   //スマッシュがネット位置を通る最低の高さ

    List<Vector3> movePositonList = new List<Vector3>();
    /// <summary>
    /// Time per segment at speed 1, set alongside the points in TrajectorySet.
    /// </summary>
    float moveTime; //1区間の移動時間(移動速度1の時)

    public List<Vector3> MovePositonList { get { return movePositonList; } }
    public float GetMoveTime { get { return moveTime; } }
    /// <summary>最後の点の番号(区間の数)</summary>
    public int GetMoveLastPoint { get { return movePositonList.Count - 1; } }

    /// <summary>
    /// 落下位置
    /// </summary>
    public Vector3 GetMoveLastPos()
    {
        return movePositonList[movePositonList.Count - 1];
    }

    public void Initialize()
    {
        movePositonList = new List<Vector3>();
        moveTime = 0f;
    }

    /// <summary>
    /// スマッシュの直線がネットの上を通るのに必要な、ネットから落下位置までの距離
    /// </summary>
    public float SmashAimDepth(Vector3 startPos)
    {
        if (startPos.y <= smashNetHeight)
            return float.MaxValue;
        // Similar triangles: a line from height y at distance |z| before the net to the floor at
        // depth d passes the net at height h when d = h * |z| / (y - h). Example: y 2.4, z -2 and
        // h 1.6 give 4.
        return smashNetHeight * Mathf.Abs(startPos.z) / (startPos.y - smashNetHeight);
    }

    /// <summary>
    /// 経路を作る。netMissならネット位置を低く通り、ネットに掛かる
    /// </summary>
    public void TrajectorySet(Vector3 startPos, Vector3 aimPos, bool smash, bool netMiss)
    {
        // Distance is measured on the floor only, so it ignores the hit height.
        aimPos.y = 0f;
        Vector3 horizontal = aimPos - startPos;
        horizontal.y = 0f;
        float distance = horizontal.magnitude;
        List<Vector3> positionList = new List<Vector3>();

        if (smash)
        {
            // 打点から落下位置まで直線で落ちる
            for (int i = 0; i <= smashPointCount; i++)
                positionList.Add(Vector3.Lerp(startPos, aimPos, (float)i / smashPointCount));
            // Example: a smash over 6 units takes (0.35 + 0.24) / 10 = 0.059 per segment.
            moveTime = (0.35f + distance * 0.04f) / smashPointCount;
        }
        else
        {
            // 打点の高さから直線で下がる分に、山なりの高さ(4 * bulge * per * (1 - per))を足す。
            // 距離が長いほど高く上げ、ネット位置では netClearHeight 以上を通す
            float netPer = NetPer(startPos, aimPos);
            float netHeight = netMiss ? netMissHeight : netClearHeight;
            // At netPer the height is startY * (1 - p) + 4 * b * p * (1 - p). This bulge makes
            // that equal netHeight. Example: start height 1.5 at z -3 aiming at z 3 gives p 0.5
            // and a bulge of 1.05. A net miss uses height 1.0 instead, which gives 0.25.
            float netBulge = (netHeight - startPos.y * (1f - netPer)) / (4f * netPer * (1f - netPer));
            // In that example the distance is 6, so the bulge is 3, which exceeds 1.05 and is
            // kept. A net miss always uses the low net bulge.
            float bulge = 1.5f + distance * 0.25f;
            if (netMiss || bulge < netBulge)
                bulge = netBulge;

            for (int i = 0; i <= normalPointCount; i++)
            {
                float per = (float)i / normalPointCount;
                Vector3 pos = Vector3.Lerp(startPos, aimPos, per);
                // The parabola adds exactly bulge at the midpoint and nothing at either end. So
                // the path starts at the hit height and ends on the floor.
                pos.y = startPos.y * (1f - per) + 4f * bulge * per * (1f - per);
                positionList.Add(pos);
            }
            // Example: a normal shot over 6 units takes (0.9 + 0.72) / 20 = 0.081 per segment.
            moveTime = (0.9f + distance * 0.12f) / normalPointCount;
        }

        // A new list is assigned, so a reference taken earlier still holds the old path.
        movePositonList = positionList;
    }

    /// <summary>
    /// 打点から落下位置までのうち、ネット(z = 0)を越える位置の割合
    /// </summary>
    private float NetPer(Vector3 startPos, Vector3 aimPos)
    {
        // ネット際で割合が0や1に寄りすぎないようにする
        return Mathf.Clamp(Mathf.Abs(startPos.z) / (Mathf.Abs(startPos.z) + Mathf.Abs(aimPos.z)), 0.05f, 0.95f);
    }
}
