/*
 * Shows court-side visuals in response to calls from the match logic. PointAddeEffect shows the
 * IN, OUT or NET result and who scored, then hides it after judgeShowTime using one coroutine that
 * is restarted on each new point. ServeEffect places and shows the serve target box diagonally
 * across from the server, and SetServeHit hides that box once the serve is hit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// コート上の演出。落下判定(IN/OUT/NET)と得点した側、サーブを入れるエリアを表示する
/// </summary>
public class StageEffect : MonoBehaviour
{
    [SerializeField] GameObject judgeParent;     //判定表示の親
    [SerializeField] Text judgeText;             //IN/OUT/NET
    [SerializeField] Text pointText;             //得点した側
    [SerializeField] float judgeShowTime = 1f;   //判定を表示する時間
    [SerializeField] GameObject serveArea;       //サーブを入れるエリア
    [SerializeField] float serveAreaX = 1.3f;    //サーブエリア中心の横位置(コート幅の半分の半分)
    [SerializeField] float serveAreaZ = 4.45f;   //サーブエリア中心の奥位置
    IEnumerator judgeEnd;

    /// <summary>
    /// サーブが打たれたらサーブエリアを消す
    /// </summary>
    public bool SetServeHit
    {
        set
        {
            // Only true acts. The box stays hidden until the next ServeEffect shows it again.
            if (value)
                serveArea.SetActive(false);
        }
    }

    /// <summary>
    /// 落下判定と得点した側を表示する
    /// </summary>
    public void PointAddeEffect(bool inCheck, bool net, bool pointIsPlayer1)
    {
        // ネットが優先、次にIN/OUT
        if (net)
            judgeText.text = "NET";
        else if (inCheck)
            judgeText.text = "IN";
        else
            judgeText.text = "OUT";
        // The player is labelled You and the other side CPU.
        pointText.text = (pointIsPlayer1 ? "You" : "CPU") + " +1";

        // The running timer is stopped so a new result gets the full show time and is not hidden
        // early.
        if (judgeEnd != null)
            StopCoroutine(judgeEnd);
        judgeParent.SetActive(true);
        judgeEnd = JudgeEnd();
        StartCoroutine(judgeEnd);
    }

    private IEnumerator JudgeEnd()
    {
        yield return new WaitForSeconds(judgeShowTime);
        judgeParent.SetActive(false);
        // The handle is cleared once finished, so there is no stopped coroutine to stop later.
        judgeEnd = null;
    }

    /// <summary>
    /// サーブを入れるエリアを表示する。サーブ位置の対角、レシーブ側のコート
    /// </summary>
    public void ServeEffect(bool serveIsRight, bool serverIsPlayer1)
    {
        // 対角なので右からのサーブは左。プレイヤーは+z向き、CPUは-z向きなので、右の向きが逆になる
        float areaX = serveIsRight == serverIsPlayer1 ? -serveAreaX : serveAreaX;
        float areaZ = serverIsPlayer1 ? serveAreaZ : -serveAreaZ;
        serveArea.transform.position = new Vector3(areaX, 0f, areaZ);
        serveArea.SetActive(true);
    }
}
