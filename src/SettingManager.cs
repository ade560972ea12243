/*
 * Drives the settings screen: on/off switches for sound effects, background music and
 * notifications, a two-way language toggle and a tutorial picker. Each switch handler reads a 0/1
 * value from SaveData, flips it, writes it back and redraws the switch by moving its knob to plus
 * or minus the stored offset and tinting it with switchChangeColor indexed by the value.
 * Initialize runs from Start, takes the knob offset from the scene layout and applies every saved
 * value. The tutorial dialog's open state is held in a static flag so it is restored the next time
 * the screen loads, and TutorialSelect sets static tutorial options before loading the game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{
    [SerializeField]
    private Color[] switchChangeColor;

    [SerializeField]
    private Image seSwitchCircle;

    [SerializeField]
    private Image bgmSwitchCircle;

    [SerializeField]
    private Image seSwitchChange;

    [SerializeField]
    private Image bgmSwitchChange;

    [SerializeField]
    private Image notificationSwitchCircle;

    [SerializeField]
    private Image notificationSwitchChange;

    [SerializeField]
    private Image languageIcon;

    [SerializeField]
    private Sprite[] languageSprites;

    [SerializeField]
    private Text languageText;

    [SerializeField]
    private DialogOpenClose tutorialDialog;

    /// <summary>
    /// Knob distance from the switch centre; replaced in Initialize by the absolute X of the SE
    /// knob as placed in the scene, and all three switches use that distance.
    /// </summary>
    private float switchCirclePosX = 14f;

    /// <summary>
    /// Static, so whether the tutorial dialog was open outlives this component and Initialize
    /// reopens it on the next load of the screen.
    /// </summary>
    private static bool tutorialSet = false;

    private void Start()
    {
        Initialize();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Initialize()
    {
        // Must come before the UiSet calls below, because they place every knob at plus or minus
        // this value.
        switchCirclePosX = Mathf.Abs(seSwitchCircle.rectTransform.localPosition.x);
        SEUiSet(SaveData.ConfigSE);
        BGMUiSet(SaveData.ConfigBGM);
        NotificationUiSet(SaveData.ConfigNotificatioin);
        LanguageUiSet(Language.NowLanguage);
        tutorialDialog.gameObject.SetActive(tutorialSet);
    }

    /// <summary>
    /// SEのスイッチ表記変更
    /// </summary>
    private void SEUiSet(int configSE)
    {
        // A value of 1 puts the knob at +X; any other value puts it at -X and also indexes the
        // colour array, so switchChangeColor needs entries for both 0 and 1.
        var x = configSE == 1 ? switchCirclePosX : -switchCirclePosX;
        seSwitchCircle.rectTransform.localPosition = new Vector3(x, 0f, 0f);
        seSwitchChange.color = switchChangeColor[configSE];
    }

    /// <summary>
    /// BGMのスイッチ表記変更
    /// </summary>
    private void BGMUiSet(int configBGM)
    {
        var x = configBGM == 1 ? switchCirclePosX : -switchCirclePosX;
        bgmSwitchCircle.rectTransform.localPosition = new Vector3(x, 0f, 0f);
        bgmSwitchChange.color = switchChangeColor[configBGM];
    }

    /// <summary>
    /// SEスイッチ押した時の処理
    /// </summary>
    public void SEChange()
    {
        // Flips the stored value; anything other than 1 becomes 1.
        var newSetting = SaveData.ConfigSE == 1 ? 0 : 1;
        SaveData.ConfigSE = newSetting;
        SEUiSet(newSetting);
        // Called only after the new value is stored in SaveData.
        SoundManager.ConfigSet();
    }

    /// <summary>
    /// BGMスイッチ押した時の処理
    /// </summary>
    public void BGMChange()
    {
        var newSetting = SaveData.ConfigBGM == 1 ? 0 : 1;
        SaveData.ConfigBGM = newSetting;
        BGMUiSet(newSetting);
        SoundManager.ConfigSet();
    }

    /// <summary>
    /// 通知スイッチのUI変更
    /// </summary>
    private void NotificationUiSet(int configNotification)
    {
        var x = configNotification == 1 ? switchCirclePosX : -switchCirclePosX;
        notificationSwitchCircle.rectTransform.localPosition = new Vector3(x, 0f, 0f);
        notificationSwitchChange.color = switchChangeColor[configNotification];
    }

    /// <summary>
    /// 通知のスイッチを押した時の処理
    /// </summary>
    public void NotificationChange()
    {
        // Only the stored value and the switch graphic change here; no sound or other system is
        // notified.
        var newSetting = SaveData.ConfigNotificatioin == 1 ? 0 : 1;
        SaveData.ConfigNotificatioin = newSetting;
        NotificationUiSet(newSetting);
    }

    /// <summary>
    /// 言語変更
    /// </summary>
    private void LanguageUiSet(Language.LANGUAGE nowLanguage)
    {
        if (nowLanguage == Language.LANGUAGE.Japanese)
        {
            languageText.text = "日本語";
        }
        else
        {
            languageText.text = "English";
        }
        // The icon is picked by the enum's integer value, so languageSprites must follow the order
        // of Language.LANGUAGE.
        languageIcon.sprite = languageSprites[(int)nowLanguage];
    }

    /// <summary>
    /// 言語設定を押した時
    /// </summary>
    public void LanguageChange()
    {
        var language = Language.NowLanguage;
        // Swaps Japanese and English; any other value falls to the default case and is stored
        // unchanged.
        switch (language)
        {
            case Language.LANGUAGE.Japanese:
                language = Language.LANGUAGE.English;
                break;
            case Language.LANGUAGE.English:
                language = Language.LANGUAGE.Japanese;
                break;
            default:
                break;
        }
        // The new key is stored before Language.SetLanguage is called, and the label is then
        // redrawn from the local value.
        SaveData.LanguageKey = (int)language;
        Language.SetLanguage();
        LanguageUiSet(language);
    }

    public void TutorialDialogActive(bool active)
    {
        // Mirrors the open state into the static flag so Initialize can restore it later.
        tutorialDialog.gameObject.SetActive(active);
        tutorialSet = active;
    }

    /// <summary>
    /// 選択したチュートリアルを始める
    /// </summary>
    /// <param name="tutorialType"></param>
    public void TutorialSelect(int tutorialType)
    {
        // The button's int is cast straight to TutorialType, so the values wired to the buttons
        // must match that enum's numbering; all options are set before the scene change starts.
        TutorialManager.OnlyTutorial = true;
        TutorialManager.StartTutorialType = (TutorialManager.TutorialType)tutorialType;
        GameController.BattleTypeSet = GameController.BattleType.Tutorial;
        SceneChange.FadeInOut(SceneName.Game);
    }
}
