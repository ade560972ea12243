/*
 * Holds tuning values received from a server as static fields that start from the defaults here.
 * They drive review prompts, a link button, ad frequency, the coin-boost video, diamond-ring drops
 * and board rotation. The Is... properties roll a fresh random number on every read, so each read
 * is a new draw. The daily boost count alone is saved in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// サーバーから受け取る設定 (GeneralController が設定する。受け取るまでは初期値で動く)
/// </summary>
public static class ServerSave
{
    //リザルトのレビュー表示 (0 で表示しない) と、表示するまでの回数
    public static int RateDialogUse = 1;
    public static int RateDialogShowCount = 3;
    //タイトルのレビュー表示 (0 で表示しない) と、表示するまでの回数
    public static int TitleRateDialogUse = 1;
    public static int TitleRateDialogShowCount = 5;

    //終了ダイアログのリンクボタン (タイトル、英語タイトル、URL は '●' 区切り)
    public static int ServerUrlButtonUse2 = 0;
    /// <summary>
    /// Link button texts stay empty until set.
    /// </summary>
    public static string ServerButtonTitleString2 = string.Empty;
    public static string ServerButtonTitleStringEN2 = string.Empty;
    public static string ServerButtonUrlString2 = string.Empty;

    //インタースティシャル広告を出す画面遷移の回数
    public static int AdInterstitialPlayCount = 3;
    //リザルトのコイン2倍動画を出す確率(%) と、1日の上限回数
    public static int ResultBoostParcentReward = 100;
    public static int ResultBoostTodayLimit = 5;

    //得点時にダイアモンドリングが出る確率(%)
    public static int DiamondRingParcentPoint = 10;
    //試合開始時にダイアモンドリング動画を勧める確率(%)
    public static int DiamondRingParcentReward = 30;
    //ダイアモンドリング1つで手に入るダイヤの最小と最大
    public static int DiamondRingMinGetDiamont = 1;
    public static int DiamondRingMaxGetDiamont = 3;
    //動画を見た時に出すダイアモンドリングの数
    public static int DiamondRingVideoInsCount = 3;

    //対戦ボードが入れ替わる秒数
    public static int BoardChangeTime = 3600;
    //対戦ボードを今すぐ入れ替える時の残り1分あたりのダイヤ
    public static int BoardUseDiamoneMinute = 1;

    /// <summary>
    /// This is the PlayerPrefs key under which the daily boost count is saved.
    /// </summary>
    private const string ResultBoostTodayCountSave = "ResultBoostTodayCountSave";

    /// <summary>
    /// 今日リザルトのコイン2倍動画を見た回数 (ログインボーナス取得時に 0 に戻る)
    /// </summary>
    public static int ResultBoostTodayCount
    {
        // The count is 0 until a value has been saved.
        get { return PlayerPrefs.GetInt(ResultBoostTodayCountSave, 0); }
        set { PlayerPrefs.SetInt(ResultBoostTodayCountSave, value); }
    }

    /// <summary>
    /// コイン2倍動画を出すかの抽選
    /// </summary>
    public static bool IsResultBoostParcentRewardUse
    {
        // Random.Range with ints excludes the max, so the roll is 0..99. A value of 100 always
        // passes and 0 never does.
        get { return Random.Range(0, 100) < ResultBoostParcentReward; }
    }

    /// <summary>
    /// 得点時にダイアモンドリングを出すかの抽選 (リング3倍を購入済みなら確率3倍)
    /// </summary>
    public static bool IsDiamondRingParcentPointUse
    {
        get
        {
            int percent = DiamondRingParcentPoint;
            if (SaveData.DiamondRingPercentUpBuy == (int)FlagName.On)
            {
                // Example: the default 10% becomes 30%. Any base of 34 or more then always passes.
                percent *= 3;
            }
            return Random.Range(0, 100) < percent;
        }
    }

    /// <summary>
    /// 試合開始時にダイアモンドリング動画を勧めるかの抽選
    /// </summary>
    public static bool IsDiamondRingParcentRewardUse
    {
        // The roll works as above: 0 never recommends and 100 always does.
        get { return Random.Range(0, 100) < DiamondRingParcentReward; }
    }
}
