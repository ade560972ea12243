/*
 * Fills a racket detail window. The base class loads level, skill level and stats from save data.
 * This class then shows the window, picks the Japanese or English name and skill guide by the
 * current language, and writes the name, skill level out of 10, icon and the four status texts.
 * Close only hides the window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ラケット詳細表示
/// </summary>
public class RacketDetails : RacketSetBase  {
    [SerializeField]
    private Text racketNameText = null;
    [SerializeField]
    private Text skillLevelText = null;
    [SerializeField]
    private Text skillGuideText = null;
    [SerializeField]
    private Text powerStatusText = null;
    [SerializeField]
    private Text speedStatusText = null;
    [SerializeField]
    private Text staminaStatusText = null;
    [SerializeField]
    private Text controlStatusText = null;
    
    /// <summary>
    /// ラケットの名前を言語対応して表示する
    /// </summary>
    public override void RacketDataSet(RacketMst racketMst) {
        base.RacketDataSet(racketMst);
        base.gameObject.SetActive(true);

        string racketName = racketMst.nameJp;
        // The skill record is found by converting the racket's skillId to an array position, not
        // by indexing with the id directly.
        SkillMst skillMst = MstData.SkillMsts[MstData.SkillMstNumberFromId(racketMst.skillId)];
        string guide = skillMst.skillGuideJp;

        // Any language other than English keeps the Japanese text.
        if (Language.NowLanguage == Language.LANGUAGE.English) {
            racketName = racketMst.nameEn;
            guide = skillMst.skillGuideEn;
        }
        
        this.racketNameText.text = racketName;
        // The base DataUpdate has already raised skillLevel to at least 1, so a racket with no
        // saved skill level reads 1/10.
        this.skillLevelText.text = skillLevel + "/10";
        this.skillGuideText.text = guide;
        this.racketIcon.sprite = ModelInfomation.Instance.GetRacketSprite(racketMst.id);
        this.racketIcon.preserveAspect = true;
        GaugeAction.StatusText(this.power, this.speed, this.stamina, this.control,
            this.powerStatusText, this.speedStatusText, this.staminaStatusText, this.controlStatusText);
    }

    /// <summary>
    /// 経験値が貯まったらステータスを更新する
    /// </summary>
    public override void DataUpdate () {
        base.DataUpdate();
    }

    /// <summary>
    /// 詳細ウィンドウを閉じる
    /// </summary>
    public void Close () {
        base.gameObject.SetActive (false);
    }
}
