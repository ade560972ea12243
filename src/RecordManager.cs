/*
 * Shows the player's stored play statistics on a records screen and lets the player reset them.
 * Start fills every label once through TextSet, which reads counters from SaveData and master
 * lengths from MstData and turns them into "owned/total", floored percentage or floored average
 * strings. Update rewrites only the play-time label each frame. PlayDataReset zeroes the stored
 * counters, saves PlayerPrefs, redraws through TextSet and hides the reset dialog, while TitleMove
 * fades back to the title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordManager : MonoBehaviour
{
    [SerializeField]
    private Text playTimeText;

    [SerializeField]
    private Text battleCountText;

    [SerializeField]
    private Text winCountText;

    [SerializeField]
    private Text winPercentText;

    [SerializeField]
    private Text racketCountText;

    [SerializeField]
    private Text medalCountText;

    [SerializeField]
    private Text rallyAverageText;

    [SerializeField]
    private Text outPercentText;

    [SerializeField]
    private Text crossPercentText;

    [SerializeField]
    private Text smashPercentText;

    [SerializeField]
    private Text serviceGetPointPercentText;

    [SerializeField]
    private GameObject resetDialog;

    void Start()
    {
        TextSet();
    }

    private void Update()
    {
        // Play time keeps growing while the screen is open, so it is the only label rewritten
        // every frame; the others change only when TextSet runs.
        playTimeText.text = TimeCheck.TimeStringCheck(MainManager.Instance.PlayTime, false);
    }

    private void TextSet()
    {
        playTimeText.text = TimeCheck.TimeStringCheck(MainManager.Instance.PlayTime, false);
        var battleCount = SaveData.PlayDataBattleCount;
        battleCountText.text = battleCount.ToString();
        var wincount = SaveData.PlayDataWinCount;
        winCountText.text = wincount.ToString();
        winPercentText.text = GetPercent(wincount, battleCount);
        racketCountText.text = GetRacketHaveCount();
        // The medal total is three times the number of CPU master entries, so 10 entries give
        // "x/30".
        medalCountText.text = SaveData.AllMedalCount().ToString() + "/" + (MstData.CpuMsts.Length * 3);
        rallyAverageText.text = GetAverage(SaveData.PlayDataRallyAverageCount,SaveData.PlayDataRallyCheckCount);
        var hitCount = SaveData.PlayDataHitCount;
        // The out, cross and smash rates all use the stored hit count as their denominator.
        outPercentText.text = GetPercent(SaveData.PlayDataOutCount, hitCount);
        crossPercentText.text = GetPercent(SaveData.PlayDataCrossCount, hitCount);
        smashPercentText.text = GetPercent(SaveData.PlaydataSmashCount, hitCount);
        serviceGetPointPercentText.text = GetPercent(SaveData.PlayDataGetPointCoutIsServe, SaveData.PlayDataServeCout);
    }

    /// <summary>
    /// Counts rackets whose saved level is not 0, treating level 0 as not owned, and formats the
    /// result as "owned/total", e.g. 3 of 12 rackets gives "3/12".
    /// </summary>
    private string GetRacketHaveCount()
    {
        int haveCout = 0;
        var racketMsts = MstData.RacketMsts;
        for (int i = 0; i < racketMsts.Length; i++)
        {
            var level = SaveData.GetRacketLevel(racketMsts[i].id);
            if (level != 0) haveCout++;
        }
        return haveCout.ToString() + "/" + racketMsts.Length;
    }

    private string GetPercent(float valueCount ,float maxCount)
    {
        string failedString = "0%";
        // A zero count or zero total returns "0%" at once, which also keeps the division below
        // from dividing by zero.
        if (valueCount == 0f || maxCount == 0f)
        {

            return failedString;
        }
        float ratio = (valueCount / maxCount);
        // Floors to two decimal places: 7/9 = 0.7777…, times 10000 is 7777.7, floored to 7777,
        // divided by 100 gives "77.77%"; 1/2 prints as "50%" because float.ToString drops trailing
        // zeros.
        float flooredPercent = Mathf.Floor(ratio * 10000);
        flooredPercent /= 100;
        return flooredPercent.ToString() + "%";
    }

    private string GetAverage(float totalCount, float checkCount)
    {
        // Japanese counter suffix by default, swapped for "count" only when the language is
        // English.
        string countString = "回";
        if(Language.NowLanguage == Language.LANGUAGE.English)
        {
            countString = "count";
        }
        string failedString = 0 + countString;
        if (totalCount == 0f || checkCount == 0f)
        {

            return failedString;
        }
        float average = (totalCount / checkCount);
        // Floors the average to two decimals: 10 rallies over 3 checks is 3.333…, times 100
        // floored is 333, so "3.33" plus the suffix.
        float flooredAverage = Mathf.Floor(average * 100);
        flooredAverage /= 100;
        return flooredAverage.ToString() + countString;
    }

    // 遊んだデータの初期化
    public void PlayDataReset()
    {
        SaveData.PlayDataBattleCount = 0;
        SaveData.PlayDataWinCount = 0;
        SaveData.PlayDataRallyAverageCount = 0;
        SaveData.PlayDataRallyCheckCount = 0;
        SaveData.PlayDataHitCount = 0;
        SaveData.PlayDataOutCount = 0;
        SaveData.PlayDataCrossCount = 0;
        SaveData.PlaydataSmashCount = 0;
        SaveData.PlayDataServeCout = 0;
        SaveData.PlayDataGetPointCoutIsServe = 0;
        // Writes the zeroed counters before TextSet redraws the labels from them.
        PlayerPrefs.Save();
        TextSet();
        resetDialog.gameObject.SetActive(false);
    }

    public void TitleMove()
    {
        SceneChange.FadeInOut(SceneName.Title);
    }
}
