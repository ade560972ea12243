/*
 * Runs the title screen. The first title after launch stores the device's screen size in static
 * fields and sets ScreenFix. Later visits put that size back with SetResolution. Either way it
 * then starts the title music, the login bonus, the incentives and the general-settings fetch,
 * whose callback runs the review check. BonusModeStart records the battle type before fading to
 * the game scene.
 */
using UnityEngine;

/// <summary>
/// タイトル画面
/// </summary>
public class TitleManager : MonoBehaviour
{
    /// <summary>
    /// 起動して最初のタイトルか (MainManager が立てる)
    /// </summary>
    public static bool FirstTitleCheck = false;

    /// <summary>
    /// 端末の画面の大きさを覚えたか。覚えた大きさを各シーンが解像度の基にする
    /// </summary>
    public static bool ScreenFix = false;
    public static int ScreenWidth;
    public static int ScreenHeight;

    [SerializeField]
    private LoginBonusManager loginBonusManager;

    [SerializeField]
    private GeneralController generalController;

    [SerializeField]
    private IncentiveManager incentiveManager;

    [SerializeField]
    private ReviewManager reviewManager;

    private void Start()
    {
        if (FirstTitleCheck)
        {
            // どのシーンも解像度を変える前に、端末の大きさを覚える
            FirstTitleCheck = false;
            ScreenWidth = Screen.width;
            ScreenHeight = Screen.height;
            ScreenFix = true;
        }
        else if (ScreenFix)
        {
            // 試合で下げた解像度を戻す
            Screen.SetResolution(ScreenWidth, ScreenHeight, true);
        }

        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title);
        loginBonusManager.Initialize();
        // タイトルのレビュー依頼は汎用設定で決まるので、届いてから判定する
        generalController.GeneralGet(() => reviewManager.RateCheck(0));
        incentiveManager.Initialize();
    }

    /// <summary>
    /// ボーナスモードを始める
    /// </summary>
    public void BonusModeStart()
    {
        // The battle type is set before the fade starts, so it is already in place when the game
        // scene loads.
        GameController.BattleTypeSet = GameController.BattleType.BonusMode;
        SceneChange.FadeInOut(SceneName.Game);
    }
}
