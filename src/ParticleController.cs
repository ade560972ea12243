/*
 * Each frame, every registered particle object is hidden while any registered dialog object is
 * itself active, and shown again once none is. Objects come from the Inspector lists or are added
 * at runtime through the two Add methods.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダイアログ表示によりパーティクル制御する
/// </summary>
public class ParticleController : MonoBehaviour {
    [SerializeField]
    private List<GameObject> dialogObjectList = new List<GameObject>();
    [SerializeField]
    private List<GameObject> particleObjectList = new List<GameObject>();

    /// <summary>
    /// 登録されているオブジェクトがアクティブなら制御をオフにする
    /// </summary>
    void Update () {
        if (dialogObjectList == null || particleObjectList == null) {
            return;
        }

        bool switchOn = true;
        for (int i = 0; i < this.dialogObjectList.Count; i++) {
            if (this.dialogObjectList[i] != null && this.dialogObjectList[i].activeSelf == true) {
                switchOn = false;
                break;
            }
        }

        for (int i = 0; i < particleObjectList.Count; i++) {
            // SetActive is called only when the state differs, so unchanged particles are not
            // toggled every frame. Null entries in either list are skipped.
            if (particleObjectList[i] != null && particleObjectList[i].activeSelf != switchOn) {
                particleObjectList[i].SetActive(switchOn);
            }
        }
    }

    /// <summary>
    /// 制御チェックの対象を追加する
    /// </summary>
    public void AddDialog (GameObject go) {
        this.dialogObjectList.Add(go);
    }

    /// <summary>
    /// 制御する対象を追加する
    /// </summary>
    public void AddParticle (GameObject go) {
        this.particleObjectList.Add(go);
    }
}
