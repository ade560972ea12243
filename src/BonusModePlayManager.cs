using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボーナスモード。制限時間の間、プレイヤーの打球が相手コートの円形の的に落ちるたびに、中心に近いほど高い点を数える
/// </summary>
public class BonusModePlayManager : MonoBehaviour
{
    [SerializeField] GameController gameController;
    [SerializeField] Shuttle shuttle;
    [SerializeField] GameObject bonusUiParent;    //ボーナスモードのUI
    [SerializeField] Text scoreText;              //得点
    [SerializeField] Text restTimeText;           //残り時間
    [SerializeField] Transform target;            //的の中心
    [SerializeField] float ringWidth = 0.5f;      //的の輪の幅
    [SerializeField] int ringCount = 4;           //的の輪の数
    [SerializeField] int centerPoint = 100;       //中心の点。外側の輪は1/2、1/3…になる
    [SerializeField] float playTime = 40f;        //制限時間(GameControllerと同じ)

    public int nowScore;                          //現在の得点
    bool playOn;
    bool oldRallyEnd = true;

    public void BonusModeStartSet()
    {
        nowScore = 0;
        scoreText.text = nowScore.ToString();
        bonusUiParent.SetActive(true);
        playOn = true;
    }

    private void Update()
    {
        if (!playOn || gameController.battleEnd)
            return;

        restTimeText.text = ((int)Mathf.Clamp(playTime - gameController.GetPlayTime, 0f, playTime)).ToString();

        // ラリーが終わった時、プレイヤーの打球が相手コートに落ちていたら的の点を足す
        bool rallyEnd = gameController.rallyEnd;
        if (rallyEnd && !oldRallyEnd && gameController.nowHitIsPlayer1 && shuttle.transform.position.z > 0f)
        {
            Vector3 difference = shuttle.transform.position - target.position;
            difference.y = 0f;
            int ring = (int)(difference.magnitude / ringWidth);
            if (ring < ringCount)
            {
                nowScore += centerPoint / (ring + 1);
                scoreText.text = nowScore.ToString();
            }
        }
        oldRallyEnd = rallyEnd;
    }
}
