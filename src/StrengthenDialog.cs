/*
 * Shows one racket's stats and skill and lets the player raise its level with coins, up to a cap
 * of 100. Initialize fills the fixed details and removes clones left from earlier use, then
 * DateSet reads the saved level, computes each stat as base plus rise times (level − 1) and draws
 * the gauges. Strengthen checks the cap and coin balance, then LevelAdd saves the new level,
 * spawns floating text and particle clones and starts the LevelUpAction coroutine, which grows the
 * gauges over 0.7 seconds and then runs an end action that calls DateSet again. A level-up that
 * arrives while an animation is running stops that coroutine and runs its end action first, so one
 * animation runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class StrengthenDialog : MonoBehaviour
{
    private RacketMst racketMst;

    /// <summary>
    /// Level as last read by DateSet or raised by LevelAdd; never above 100, and shown as 1 when
    /// the saved level is 0 or below.
    /// </summary>
    private int level;

    private int skillLevel;

    // ゲージの満タン数値
    private float maxStatus;

    // レベルアップ前基本値
    private float oldPower;
    /// <summary>
    /// Together with oldPower, the stats at the level DateSet last read; the gauge animation starts
    /// from these.
    /// </summary>
    private float oldSpeed;
    private float oldStamina;
    private float oldControl;

    // レベルアップの際に増える値
    private float newPower;
    /// <summary>
    /// Stats shown while the gauges grow, each moving from the old value toward the old value plus
    /// one level's rise.
    /// </summary>
    private float newSpeed;
    private float newStamina;
    private float newControl;

    // メーターの幅のサイズ
    private float meterWigthSize;

    [SerializeField]
    private RacketSelectManager racketSelectManager;

    // ラケットアイコン
    [SerializeField]
    private Image racketIcon;

    // ラケットの背景エフェクト
    [SerializeField]
    private GameObject[] racketeffectUiBacks;

    // ラケットの前景エフェクト
    [SerializeField]
    private GameObject[] racketeffectUiFronts;

    // レベルテキスト
    [SerializeField]
    private Text levelText;

    // ラケット名テキスト
    [SerializeField]
    private Text racketNameText;

    // スキルスターテキスト
    [SerializeField]
    private Text skillStarText;

    // スキル名テキスト
    [SerializeField]
    private Text skillNameText;

    // スキルレベルテキスト
    [SerializeField]
    private Text skillLevelText;

    // スキル説明テキスト
    [SerializeField]
    private Text skillGuideText;

    // 能力１
    [SerializeField]
    private Image powerMeter;

    // 能力２
    [SerializeField]
    private Image speedMeter;

    // 能力３
    [SerializeField]
    private Image staminaMeter;

    // 能力４
    [SerializeField]
    private Image controlMeter;

    // 能力１のテキスト
    [SerializeField]
    private Text powerStatusText;

    // 能力２のテキスト
    [SerializeField]
    private Text speedStatusText;

    // 能力３のテキスト
    [SerializeField]
    private Text staminaStatusText;

    // 能力４のテキスト
    [SerializeField]
    private Text controlStatusText;

    [SerializeField]
    private Text upPowerStatusText;

    [SerializeField]
    private Text upSpeedStatusText;

    [SerializeField]
    private Text upStaminaStatusText;

    [SerializeField]
    private Text upControlStatusText;

    // 能力アップ文字のアニメーション
    [SerializeField]
    private Animator[] upStatesAnims;

    // レベルアップ時のパーティクル
    [SerializeField]
    private GameObject levelParticle;

    // メーターに設置する能力アップパーティクル
    [SerializeField]
    private StatusUpParticle[] meterParticle;

    // レベルアップボタン親
    [SerializeField]
    private GameObject levelUpButtonParent;

    // レベル最大親
    [SerializeField]
    private GameObject levelMaxParent;

    // レベルアップに使用するコイン
    [SerializeField]
    private Text useCoinText;

    // コインが足りない際に表示するダイアログ
    [SerializeField]
    private GameObject notEnoughDialog;

    // コインが足りない際のテキスト
    [SerializeField]
    private Text needCoinText;

    // 右のボタンアニメーター
    [SerializeField]
    private Animator buttonRightAnim;

    // 実行中のレベルアップアクション
    private IEnumerator levelUpAction;

    // 実行中のレベルアップアクションエンドアクション
    private Action levelUpEndAction;

    // クローンで出したパーティクルを格納するリスト
    private List<GameObject> cloneParticle = new List<GameObject>();

    /// <summary>
    /// Sets up the dialog for one racket; maxStatus is the stat value that fills a gauge
    /// completely, and DateSet at the end draws the level-dependent part.
    /// </summary>
    public void Initialize(RacketMst racketMst, float maxStatus)
    {
        this.racketMst = racketMst;
        this.maxStatus = maxStatus;
        skillLevel = SaveData.GetRacketSkillLevel(racketMst.id);
        // Skill level is shown against a fixed maximum of 10, with one star character per level.
        skillLevelText.text = skillLevel.ToString() + "/10";
        string starText = string.Empty;
        for (int i = 0; i < skillLevel; i++)
        {
            starText += "★";
        }
        skillStarText.text = starText;
        // The skill master is found by converting the racket's skillId into an index into
        // MstData.SkillMsts.
        var skillData = MstData.SkillMsts[MstData.SkillMstNumberFromId(racketMst.skillId)];
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            racketNameText.text = racketMst.nameJp;
            skillNameText.text = skillData.nameJp;
            skillGuideText.text = skillData.skillGuideJp;
        }
        else
        {
            racketNameText.text = racketMst.nameEn;
            skillNameText.text = skillData.nameEn;
            skillGuideText.text = skillData.skillGuideEn;
        }
        racketIcon.sprite = ModelInfomation.Instance.GetRacketSprite(racketMst.id);
        for (int i = 0; i < racketeffectUiBacks.Length; i++)
        {
            // Only the effect whose index equals the rarity is shown; a rarity past the end of the
            // array shows none.
            racketeffectUiBacks[i].gameObject.SetActive(i == racketMst.rarity);
        }
        for (int i = 0; i < racketeffectUiFronts.Length; i++)
        {
            // Front effects may have empty slots for some rarities, and those slots are skipped.
            if (racketeffectUiFronts[i] == null) continue;
            racketeffectUiFronts[i].gameObject.SetActive(i == racketMst.rarity);
        }
        buttonRightAnim.enabled = false;
        // Rise values are shown scaled by ten and truncated, e.g. risePower 1.25 becomes "+12".
        upPowerStatusText.text = "+" + (int)(racketMst.risePower * 10f);
        upSpeedStatusText.text = "+" + (int)(racketMst.riseSpeed * 10f);
        upStaminaStatusText.text = "+" + (int)(racketMst.riseStamina * 10f);
        upControlStatusText.text = "+" + (int)(racketMst.riseControl * 10f);
        levelParticle.gameObject.SetActive(false);
        for (int i = 0; i < meterParticle.Length; i++)
        {
            meterParticle[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < upStatesAnims.Length; i++)
        {
            upStatesAnims[i].enabled = false;
        }
        // Destroys clones left from earlier level-ups before the dialog is reused; clones already
        // removed by their timed Destroy compare equal to null and are skipped.
        for (int i = 0; i < cloneParticle.Count; i++)
        {
            if (cloneParticle[i] != null)
                Destroy(cloneParticle[i]);
        }
        cloneParticle = new List<GameObject>();
        DateSet();
    }

    public void DateSet()
    {
        // An unowned racket (saved level 0 or below) is displayed as level 1.
        level = SaveData.GetRacketLevel(racketMst.id);
        if (level <= 0)
        {
            level = 1;
        }
        int levelUpCount = level - 1;
        if (levelUpCount < 0) levelUpCount = 0;
        levelText.text = "Lv." + level;
        // Base plus one rise per level above 1, e.g. power 20, risePower 1.5 at level 5 gives 20 +
        // 1.5 × 4 = 26.
        oldPower = racketMst.power + (racketMst.risePower * levelUpCount);
        oldSpeed = racketMst.speed + (racketMst.riseSpeed * levelUpCount);
        oldStamina = racketMst.stamina + (racketMst.riseStamina * levelUpCount);
        oldControl = racketMst.control + (racketMst.riseControl * levelUpCount);
        GaugeAction.GaugeFillAmount(oldPower, maxStatus, powerMeter);
        GaugeAction.GaugeFillAmount(oldSpeed, maxStatus, speedMeter);
        GaugeAction.GaugeFillAmount(oldStamina, maxStatus, staminaMeter);
        GaugeAction.GaugeFillAmount(oldControl, maxStatus, controlMeter);
        GaugeAction.StatusText(oldPower, oldSpeed, oldStamina, oldControl, powerStatusText, speedStatusText, staminaStatusText, controlStatusText);
        // The meter width is read here because LevelUpAction and ParticleSet place particles along
        // it.
        meterWigthSize = powerMeter.rectTransform.sizeDelta.x;
        gameObject.SetActive(true);
        LevelMaxCheck();
    }

    public void Strengthen()
    {
        // Level 100 is the cap; at the cap nothing is charged.
        if (level >= 100)
        {
            return;
        }
        int coin = SaveData.Coin;
        int cost = MstData.GetRacketLevelUpCost(level);
        // With too few coins, opens the dialog and fills localized text "52" with the currency
        // word; no coins are taken and the level stays unchanged.
        if (coin < cost)
        {
            notEnoughDialog.gameObject.SetActive(true);
            string coinText = "コイン";
            if (Language.NowLanguage == Language.LANGUAGE.English)
            {
                coinText = "Coin";
            }
            needCoinText.text = string.Format(Localization.GetText("52"), coinText);
            return;
        }
        buttonRightAnim.enabled = true;
        // Restarts the button animation from its first frame on every successful press.
        buttonRightAnim.Play("Strengthen Button Animation", 0, 0f);
        // The cap was checked above, so LevelAdd raises the level here before the cost is deducted
        // and saved.
        LevelAdd(1);
        coin -= cost;
        SaveData.Coin = coin;

        // 毎日の強化記録表
        SaveData.DailyUseCoin += cost;

        // 保存
        PlayerPrefs.Save();

        // 強化サウンド
        SoundManager.PlaySe(SoundName.Se.SE_RacketStrengthen);
    }

    /// <summary>
    /// Raises the level by addLevel, clamped to 100, saves it at once and starts the gauge
    /// animation; it returns early at the cap, so nothing is animated or counted there.
    /// </summary>
    public void LevelAdd(int addLevel)
    {
        if (level >= 100)
        {
            return;
        }
        level += addLevel;
        if (level > 100) level = 100;
        // Saved before any animation so the DateSet run by the end action reads the new level.
        SaveData.SetRacketLevel(racketMst.id, level);
        LevelUpTextAnim();
        LevelMaxCheck();
        // A running animation is stopped and its end action is run at once, which redraws through
        // DateSet from the level saved above before the new animation starts.
        if (levelUpAction != null)
        {
            StopCoroutine(levelUpAction);
            if (levelUpEndAction != null)
            {
                // エンドアクションの実行
                levelUpEndAction();
            }
            levelUpAction = null;
            levelUpEndAction = null;
        }
        // 終了時にレベルテキストとパラメーターを変更
        levelUpEndAction = new Action(() => {
            levelText.text = "Lv." + level;
            newPower = oldPower + racketMst.risePower;
            newSpeed = oldSpeed + racketMst.riseSpeed;
            newStamina = oldStamina + racketMst.riseStamina;
            newControl = oldControl + racketMst.riseControl;
            DateSet();
        });
        levelUpAction = LevelUpAction(levelUpEndAction);
        StartCoroutine(levelUpAction);
        // Adds the requested amount to the day's level-up count.
        SaveData.DailyRacketLevelUpCount += addLevel;
    }

    /// <summary>
    /// 毎秒パラメーター４種が数値分増えていくように見せる
    /// </summary>
    private IEnumerator LevelUpAction(Action endAction)
    {
        // 1フレーム待つ
        yield return null;
        // 増えていく合計時間
        float meterUpTime = 0f;
        // 増えていく最大にかかる時間
        float maxTime = 0.7f;
        // 上がっていくゲージの割合
        float powerPercent = 0f;
        float speedPercent = 0f;
        float staminaPercent = 0f;
        float controlPercent = 0f;
        // パーティクルの初期位置X座標
        float particleStartX = -meterWigthSize / 2f;
        // パーティクルのセット
        ParticleSet(particleStartX, maxTime);
        int count = 0;
        bool levelChange = false;
        // Each frame adds deltaTime and grows every stat linearly, e.g. at 0.35 s the time ratio
        // is 0.5, so a rise of 2 adds 1.
        while (meterUpTime <= maxTime)
        {
            meterUpTime += Time.deltaTime;
            // 上がっている時間の割合
            float timePercent = meterUpTime / maxTime;
            // 最終上がるパラメーターの値
            var risePower = racketMst.risePower * timePercent;
            var riseSpeed = racketMst.riseSpeed * timePercent;
            var riseStamina = racketMst.riseStamina * timePercent;
            var riseControl = racketMst.riseControl * timePercent;
            // 基本値と上がっていく値の合計
            newPower = oldPower + risePower;
            newSpeed = oldSpeed + riseSpeed;
            newStamina = oldStamina + riseStamina;
            newControl = oldControl + riseControl;
            // The fill ratio written back by GaugeAction places each meter particle below.
            GaugeAction.GaugeFillAmount(newPower, maxStatus, powerMeter, out powerPercent);
            GaugeAction.GaugeFillAmount(newSpeed, maxStatus, speedMeter, out speedPercent);
            GaugeAction.GaugeFillAmount(newStamina, maxStatus, staminaMeter, out staminaPercent);
            GaugeAction.GaugeFillAmount(newControl, maxStatus, controlMeter, out controlPercent);
            GaugeAction.StatusText(newPower, newSpeed, newStamina, newControl, powerStatusText, speedStatusText, staminaStatusText, controlStatusText);
            // パーティクルの座標に変換
            meterParticle[0].transform.localPosition = new Vector3(particleStartX + meterWigthSize * powerPercent, 0f, 0f);
            meterParticle[1].transform.localPosition = new Vector3(particleStartX + meterWigthSize * speedPercent, 0f, 0f);
            meterParticle[2].transform.localPosition = new Vector3(particleStartX + meterWigthSize * staminaPercent, 0f, 0f);
            meterParticle[3].transform.localPosition = new Vector3(particleStartX + meterWigthSize * controlPercent, 0f, 0f);
            count++;
            // 上がっている時間の割合が１以上になったら終了
            if (timePercent >= 1f || count >= 500)
            {
                break;
            }
            // The level label changes once, when half the animation time has passed.
            if(!levelChange && timePercent >= 0.5f)
            {
                levelChange = true;
                levelText.text = "Lv." + level;
            }
            yield return null;
        }
        // Holds the final gauges for 0.8 s, then runs the end action and clears both references so
        // LevelAdd sees no animation running.
        yield return new WaitForSeconds(0.8f);
        endAction();
        levelUpEndAction = null;
        levelUpAction = null;
    }

    /// <summary>
    /// レベル最大チェック
    /// </summary>
    private void LevelMaxCheck()
    {
        // At level 100 the level-up button and the four rise labels are hidden and the max marker
        // is shown; below it, the cost of the next level is shown.
        var isMax = level >= 100;
        levelUpButtonParent.gameObject.SetActive(!isMax);
        levelMaxParent.gameObject.SetActive(isMax);
        if (isMax == true)
        {
            upPowerStatusText.gameObject.SetActive(false);
            upSpeedStatusText.gameObject.SetActive(false);
            upStaminaStatusText.gameObject.SetActive(false);
            upControlStatusText.gameObject.SetActive(false);
        }
        else
        {
            useCoinText.text = MstData.GetRacketLevelUpCost(level).ToString();
            upPowerStatusText.gameObject.SetActive(true);
            upSpeedStatusText.gameObject.SetActive(true);
            upStaminaStatusText.gameObject.SetActive(true);
            upControlStatusText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// メーターに設置しているパーティクルを増えていく速度にあわせて移動させる
    /// </summary>
    private void ParticleSet(float particleStartX, float moveTime)
    {
        // The template is enabled just long enough to be cloned, so the clone starts active while
        // the template stays hidden; the clone is destroyed after 1 s.
        levelParticle.gameObject.SetActive(true);
        var clone = Instantiate(levelParticle);
        clone.transform.SetParent(levelParticle.transform.parent);
        clone.transform.localPosition = levelParticle.transform.localPosition;
        clone.transform.localScale = Vector3.one;
        levelParticle.gameObject.SetActive(false);
        Destroy(clone, 1f);
        cloneParticle.Add(clone.gameObject);
        // メーター上のパーティクル
        for (int i = 0; i < meterParticle.Length; i++)
        {
            var clonePara = Instantiate(meterParticle[i]);
            clonePara.transform.SetParent(meterParticle[i].transform.parent);
            clonePara.transform.localPosition = meterParticle[i].transform.localPosition;
            clonePara.transform.localScale = Vector3.one;
            // 上がる前の位置
            float beforeX = 0;
            // 上がった後の位置
            float afterX = 0;
            // Indices 0 to 3 map to power, speed, stamina and control; beforeX and afterX are fill
            // ratios before and after one level's rise.
            switch (i)
            {
                case 0:
                    beforeX = oldPower / maxStatus;
                    afterX = (oldPower + racketMst.risePower) / maxStatus;
                    break;
                case 1:
                    beforeX = oldSpeed / maxStatus;
                    afterX = (oldSpeed + racketMst.riseSpeed) / maxStatus;
                    break;
                case 2:
                    beforeX = oldStamina / maxStatus;
                    afterX = (oldStamina + racketMst.riseStamina) / maxStatus;
                    break;
                case 3:
                    beforeX = oldControl / maxStatus;
                    afterX = (oldControl + racketMst.riseControl) / maxStatus;
                    break;
                default:
                    break;
            }
            // 変更前座標
            var before = new Vector3(particleStartX + (meterWigthSize * beforeX), 0f, 0f);
            // 変更後座標
            var after = new Vector3(particleStartX + (meterWigthSize * afterX), 0f, 0f);
            // Moves the clone from the old fill point to the new one over the same time the gauges
            // take to grow.
            clonePara.MoveStart(before, after, moveTime);
            cloneParticle.Add(clonePara.gameObject);
        }
    }

    /// <summary>
    /// アップ文字のアニメーションをセット
    /// </summary>
    private void LevelUpTextAnim()
    {
        // Each floating "+N" label is cloned with its animator enabled and destroyed after 0.7 s,
        // the same time the gauges take; clones are tracked so Initialize can remove any still
        // alive.
        for (int i = 0; i < upStatesAnims.Length; i++)
        {
            var clone = Instantiate(upStatesAnims[i]);
            clone.transform.SetParent(upStatesAnims[i].transform.parent);
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = upStatesAnims[i].transform.localPosition;
            clone.enabled = true;
            cloneParticle.Add(clone.gameObject);
            Destroy(clone.gameObject, 0.7f);
        }
    }

    /// <summary>
    /// コインが足りないと表示するダイアログを出す
    /// </summary>
    public void NotEnoughCoinMove()
    {
        // Passes on the cost of going up one level from the current level.
        racketSelectManager.NotEnoughCoinMove(MstData.GetRacketLevelUpCost(level));
    }
}
