/*
 * Remembers a racket id. When its action runs, it looks up that racket's master row and passes it
 * to the details dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class RacketStatusCheck : MonoBehaviour
{
    [SerializeField] RacketDetails racketDetailsDialog;
    int racketId;

    public void Initialize(int racketId)
    {
        this.racketId = racketId;
    }

    public void RacketStatusCheckAction()
    {
        RacketMst racketMst = MstData.RacketMsts[MstData.RacketMstNumberFromId(racketId)];
        racketDetailsDialog.RacketDataSet(racketMst);
    }
}
