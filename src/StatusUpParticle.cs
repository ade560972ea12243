/*
 * Activates a particle object, moves it in a coroutine from the start to the end position over
 * moveTime seconds, then destroys it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ステータスアップのパーティクル制御
/// </summary>
public class StatusUpParticle : MonoBehaviour {

	/// <summary>
	/// 移動開始
	/// </summary>
	public void MoveStart (Vector3 startPos, Vector3 endPos, float moveTime) {
        this.gameObject.SetActive(true);
        StartCoroutine(Move(startPos, endPos, moveTime));
	}

    /// <summary>
    /// 移動
    /// </summary>
    public IEnumerator Move (Vector3 startPos, Vector3 endPos, float moveTime) {
        float checkTime = 0;

        int count = 0;
        this.transform.localPosition = startPos;
        while (checkTime < moveTime) {
            checkTime += Time.deltaTime;
            count++;
            this.transform.localPosition = Vector3.Lerp(startPos, endPos, checkTime / moveTime);

            // The loop stops after 500 frames even if moveTime has not elapsed, and the position
            // then snaps to endPos.
            if (500 <= count) {
                break;
            }

            yield return null;
        }

        this.transform.localPosition = endPos;

        // Keeps the object alive until about one second after the start; for example, a moveTime
        // of 0.4 waits a further 0.6 seconds.
        if (moveTime < 1) {
            yield return new WaitForSeconds(1 - moveTime);
        }

        Destroy(this.gameObject);
    }

}
