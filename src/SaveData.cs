using UnityEngine;

public class SaveData
{
    static public int PlatformID
    {
        get
        {
#if UNITY_EDITOR
            return (int)PlatformName.Test;
#elif UNITY_ANDROID
            return (int)PlatformName.Googleplay;
#else
            return (int)PlatformName.Googleplay;
#endif
        }
    }
    /// <summary>
    /// ストア用
    /// </summary>
    public const string MarketURL = "market://details?id=com.quanetro.badminton";

    //セーブキー
    private const string GenerateIdKeySave = "CF.User.GenerateId.Key";

    static public string GenerateId
    {
        get { return PlayerPrefs.GetString(GenerateIdKeySave); }
        set { PlayerPrefs.SetString(GenerateIdKeySave, value); }
    }

    //セーブキー
    static public string LanguageKeySave = "LanguageKeySave";

    static public int LanguageKey
    {
        get { return PlayerPrefs.GetInt(LanguageKeySave, -1); }
        set { PlayerPrefs.SetInt(LanguageKeySave, value); }
    }
    //セーブキー
    public const string UserNameSave = "UserNameSave";

    static public string UserName
    {
        get { return PlayerPrefs.GetString(UserNameSave, string.Empty); }
        set { PlayerPrefs.SetString(UserNameSave, value); }
    }

    //セーブキー
    private const string DiamondSave = "DiamondSave";

    static public int Diamond
    {
        get { return PlayerPrefs.GetInt(DiamondSave, 0); }
        set { PlayerPrefs.SetInt(DiamondSave, value); }
    }

    static public void DiamondAdd(int getDiamond)
    {
        Diamond += getDiamond;
        DailyGetDiamond += getDiamond;
    }

    //セーブキー
    private const string CoinSave = "CoinSave";

    static public int Coin
    {
        get { return PlayerPrefs.GetInt(CoinSave, 1000); }
        set { PlayerPrefs.SetInt(CoinSave, value); }
    }
    static public void CoinAdd(int getCoin)
    {
        Coin += getCoin;
        DailyGetCoin += getCoin;
        GetCoinAllCount += getCoin;
    }

    //セーブキー
    private const string ConfigBGMSave = "ConfigBGMSave";
    static public int ConfigBGM
    {
        get { return PlayerPrefs.GetInt(ConfigBGMSave, (int)SwitchName.On); }
        set { PlayerPrefs.SetInt(ConfigBGMSave, value); }
    }
    //セーブキー
    private const string ConfigSESave = "ConfigSESave";
    static public int ConfigSE
    {
        get { return PlayerPrefs.GetInt(ConfigSESave, (int)SwitchName.On); }
        set { PlayerPrefs.SetInt(ConfigSESave, value); }
    }
    //セーブキー
    private const string ConfigQualitySave = "ConfigQualitySave";
    static public int ConfigQuality
    {
        get { return PlayerPrefs.GetInt(ConfigQualitySave, (int)QualityName.High); }
        set { PlayerPrefs.SetInt(ConfigQualitySave, value); }
    }
    //セーブキー
    private const string ConfigNotificatioinSave = "ConfigNotificatioinSave";
    static public int ConfigNotificatioin
    {
        get { return PlayerPrefs.GetInt(ConfigNotificatioinSave, (int)SwitchName.On); }
        set { PlayerPrefs.SetInt(ConfigNotificatioinSave, value); }
    }
    //セーブキー
    private const string GameFirstStartUpSave = "GameFirstStartUpSave";
    static public int GameFirstStartUp
    {
        get { return PlayerPrefs.GetInt(GameFirstStartUpSave, (int)StartUpName.FirstTime); }
        set { PlayerPrefs.SetInt(GameFirstStartUpSave, value); }
    }
    //セーブキー
    private const string TutorialEndSave = "TutorialEndSave";
    static public int TutorialEnd
    {
        get { return PlayerPrefs.GetInt(TutorialEndSave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(TutorialEndSave, value); }
    }
    //セーブキー
    private const string TutorialStatusNumSave = "TutorialStatusNumSave";
    static public int TutorialStatusNum
    {
        get { return PlayerPrefs.GetInt(TutorialStatusNumSave, 0); }
        set { PlayerPrefs.SetInt(TutorialStatusNumSave, value); }
    }
    //セーブキー
    private const string TutorialEndHistorySendSave = "TutorialEndHistorySendSave";
    static public int TutorialEndHistorySend
    {
        get { return PlayerPrefs.GetInt(TutorialEndHistorySendSave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(TutorialEndHistorySendSave, value); }
    }
    //セーブキー
    private const string InjusticeCheckSave = "InjusticeCheckSave";
    static public int InjusticeCheck
    {
        get { return PlayerPrefs.GetInt(InjusticeCheckSave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(InjusticeCheckSave, value); }
    }
    //セーブキー
    private const string InterstitialCountSave = "InterstitialCountSave";
    static public int InterstitialCount
    {
        get { return PlayerPrefs.GetInt(InterstitialCountSave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(InterstitialCountSave, value); }
    }
    static public bool SendHistoryCheck()
    {
        if (InjusticeCheck > 1 || string.IsNullOrEmpty(GenerateId))
        {
            return true;
        }
        return false;
    }

    //セーブキー
    private const string SelectRacketNumberSave = "SelectRacketNumberSave";
    static public int SelectRacketNumber
    {
        get { return PlayerPrefs.GetInt(SelectRacketNumberSave); }
        set { PlayerPrefs.SetInt(SelectRacketNumberSave, value); }
    }
    //セーブキー
    private const string RacketLevelSave = "RacketLevelSave";
    static public int GetRacketLevel(int racketId)
    {
        return PlayerPrefs.GetInt(RacketLevelSave + racketId, 0);
    }
    static public void SetRacketLevel(int racketId, int value)
    {
        PlayerPrefs.SetInt(RacketLevelSave + racketId, value);
    }
    //セーブキー
    private const string RacketSkillLevelSave = "RacketSkillLevelSave";
    static public int GetRacketSkillLevel(int racketId)
    {
        return PlayerPrefs.GetInt(RacketSkillLevelSave + racketId, 0);
    }
    static public void SetRacketSkillLevel(int racketId, int value)
    {
        PlayerPrefs.SetInt(RacketSkillLevelSave + racketId, value);
    }

    //セーブキー
    private const string FreeBattleMedalSave = "FreeBattleMedalSave";
    static public int GetFreeBattleMedal(int enemyId)
    {
        return PlayerPrefs.GetInt(FreeBattleMedalSave + enemyId, 0);
    }
    static public void SetFreeBattleMedal(int enemyId, int value)
    {
        PlayerPrefs.SetInt(FreeBattleMedalSave + enemyId, value);
    }

    //セーブキー
    private const string FreeLastSelectNumberSave = "FreeLastSelectNumberSave";

    static public int FreeLastSelectNumber
    {
        get { return PlayerPrefs.GetInt(FreeLastSelectNumberSave, 0); }
        set { PlayerPrefs.SetInt(FreeLastSelectNumberSave, value); }
    }
    //セーブキー
    private const string FreeLastSelectGameTimeSave = "FreeLastSelectGameTimeSave";

    static public int FreeLastSelectGameTime
    {
        get { return PlayerPrefs.GetInt(FreeLastSelectGameTimeSave, (int)(GameTime.m3)); }
        set { PlayerPrefs.SetInt(FreeLastSelectGameTimeSave, value); }
    }
    //セーブキー
    private const string FreeBattleCountSave = "FreeBattleCountSave";

    static public int FreeBattleCount
    {
        get { return PlayerPrefs.GetInt(FreeBattleCountSave, 0); }
        set { PlayerPrefs.SetInt(FreeBattleCountSave, value); }
    }
    static public int AllMedalCount()
    {
        int cout = 0;
        CpuMst[] CpuMsts = MstData.CpuMsts;
        for (int i = 0; i < CpuMsts.Length; i++)
        {
            cout += GetFreeBattleMedal(CpuMsts[i].id);
        }
        return cout;
    }
    //セーブキー
    private const string BattleBoardPlayerExpSave = "BattleBoardPlayerExpSave";

    static public int BattleBoardPlayerExp
    {
        get { return PlayerPrefs.GetInt(BattleBoardPlayerExpSave, 0); }
        set { PlayerPrefs.SetInt(BattleBoardPlayerExpSave, value); }
    }

    static public int ExpCheckLevel()
    {
        int level = 0;
        int[] needExp = MstData.BattleBoardNeedExp;
        for (int i = 0; i < needExp.Length; i++)
        {
            level = i;
            if (BattleBoardPlayerExp < needExp[i])
            {
                break;
            }
        }
        if (level >= needExp.Length - 1 && BattleBoardPlayerExp >= needExp[needExp.Length - 1])
        {
            level = needExp.Length;
        }
        return level;
    }
    //セーブキー
    private const string BattleBoardPlayerLevelSave = "BattleBoardPlayerLevelSave";

    static public int BattleBoardPlayerLevel
    {
        get { return PlayerPrefs.GetInt(BattleBoardPlayerLevelSave, 1); }
        set { PlayerPrefs.SetInt(BattleBoardPlayerLevelSave, value); }
    }
    //セーブキー
    private const string BoardUpdateTimeSave = "BoardUpdateTimeSave";

    static public string BoardUpdateTime
    {
        get { return PlayerPrefs.GetString(BoardUpdateTimeSave, string.Empty); }
        set { PlayerPrefs.SetString(BoardUpdateTimeSave, value); }
    }
    //セーブキー
    private const string BoardPlayListSave = "BoardPlayListSave";

    static public string BoardPlayList
    {
        get { return PlayerPrefs.GetString(BoardPlayListSave, string.Empty); }
        set { PlayerPrefs.SetString(BoardPlayListSave, value); }
    }

    //セーブキー
    private const string AchievementStateSave = "AchievementStateSave";
    static public int GetAchievementState(int achiveId)
    {
        return PlayerPrefs.GetInt(AchievementStateSave + achiveId, (int)AchievementState.NG);
    }
    static public void SetAchievementState(int achiveId, int value)
    {
        PlayerPrefs.SetInt(AchievementStateSave + achiveId, value);
    }
    //セーブキー
    private const string PlayTimeSave = "PlayTimeSave";

    static public float PlayTime
    {
        get { return PlayerPrefs.GetFloat(PlayTimeSave, 0); }
        set { PlayerPrefs.SetFloat(PlayTimeSave, value); }
    }
    //セーブキー
    private const string BattleAllCountSave = "BattleAllCountSave";

    static public int BattleAllCount
    {
        get { return PlayerPrefs.GetInt(BattleAllCountSave, 0); }
        set { PlayerPrefs.SetInt(BattleAllCountSave, value); }
    }

    //セーブキー
    private const string RallyCountMaxSave = "RallyCountMaxSave";

    static public int RallyCountMax
    {
        get { return PlayerPrefs.GetInt(RallyCountMaxSave, 0); }
        set { PlayerPrefs.SetInt(RallyCountMaxSave, value); }
    }
    //セーブキー
    private const string ShuttleHitCountSave = "ShuttleHitCountSave";

    static public int ShuttleHitCount
    {
        get { return PlayerPrefs.GetInt(ShuttleHitCountSave, 0); }
        set { PlayerPrefs.SetInt(ShuttleHitCountSave, value); }
    }
    //セーブキー
    private const string GetCoinAllCountSave = "GetCoinAllCountSave";

    static public int GetCoinAllCount
    {
        get { return PlayerPrefs.GetInt(GetCoinAllCountSave, 0); }
        set { PlayerPrefs.SetInt(GetCoinAllCountSave, value); }
    }
    //セーブキー
    private const string GachaAllCountSave = "GachaAllCountSave";

    static public int GachaAllCount
    {
        get { return PlayerPrefs.GetInt(GachaAllCountSave, 0); }
        set { PlayerPrefs.SetInt(GachaAllCountSave, value); }
    }

    //セーブキー
    private const string GachaEachCountSave = "GachaEachCountSave";

    static public int GetGachaEachCount(int gachaId)
    {
        return PlayerPrefs.GetInt(GachaEachCountSave + gachaId, 0);
    }
    static public void SetGachaEachCount(int gachaId, int value)
    {
        PlayerPrefs.SetInt(GachaEachCountSave + gachaId, value);
    }

    //セーブキー
    private const string NewPlayDailySave = "NewPlayDailySave";

    static public string NewPlayDaily
    {
        get { return PlayerPrefs.GetString(NewPlayDailySave, string.Empty); }
        set { PlayerPrefs.SetString(NewPlayDailySave, value); }
    }

    //セーブキー
    private const string DailyFreeBattleCountSave = "DailyFreeBattleCountSave";

    static public int DailyFreeBattleCount
    {
        get { return PlayerPrefs.GetInt(DailyFreeBattleCountSave, 0); }
        set { PlayerPrefs.SetInt(DailyFreeBattleCountSave, value); }
    }
    //セーブキー
    private const string DailyBattleBoardCountSave = "DailyBattleBoardCountSave";

    static public int DailyBattleBoardCount
    {
        get { return PlayerPrefs.GetInt(DailyBattleBoardCountSave, 0); }
        set { PlayerPrefs.SetInt(DailyBattleBoardCountSave, value); }
    }
    //セーブキー
    private const string DailyRacketLevelUpCountSave = "DailyRacketLevelUpCountSave";

    static public int DailyRacketLevelUpCount
    {
        get { return PlayerPrefs.GetInt(DailyRacketLevelUpCountSave, 0); }
        set { PlayerPrefs.SetInt(DailyRacketLevelUpCountSave, value); }
    }

    //セーブキー
    private const string DailyGachaCountSave = "DailyGachaCountSave";

    static public int DailyGachaCount
    {
        get { return PlayerPrefs.GetInt(DailyGachaCountSave, 0); }
        set { PlayerPrefs.SetInt(DailyGachaCountSave, value); }
    }
    //セーブキー
    private const string DailyGetDiamondSave = "DailyGetDiamondSave";

    static public int DailyGetDiamond
    {
        get { return PlayerPrefs.GetInt(DailyGetDiamondSave, 0); }
        set { PlayerPrefs.SetInt(DailyGetDiamondSave, value); }
    }
    //セーブキー
    private const string DailyUseDiamondSave = "DailyUseDiamondSave";

    static public int DailyUseDiamond
    {
        get { return PlayerPrefs.GetInt(DailyUseDiamondSave, 0); }
        set { PlayerPrefs.SetInt(DailyUseDiamondSave, value); }
    }
    //セーブキー
    private const string DailyGetCoinSave = "DailyGetCoinSave";

    static public int DailyGetCoin
    {
        get { return PlayerPrefs.GetInt(DailyGetCoinSave, 0); }
        set { PlayerPrefs.SetInt(DailyGetCoinSave, value); }
    }
    //セーブキー
    private const string DailyUseCoinSave = "DailyUseCoinSave";

    static public int DailyUseCoin
    {
        get { return PlayerPrefs.GetInt(DailyUseCoinSave, 0); }
        set { PlayerPrefs.SetInt(DailyUseCoinSave, value); }
    }
    //セーブキー
    private const string DailyUpdateTimeSave = "DailyUpdateTimeSave";

    static public string DailyUpdateTime
    {
        get { return PlayerPrefs.GetString(DailyUpdateTimeSave, string.Empty); }
        set { PlayerPrefs.SetString(DailyUpdateTimeSave, value); }
    }
    //セーブキー
    private const string DailySaleLineupSave = "DailySaleLineupSave";

    static public string DailySaleLineup
    {
        get { return PlayerPrefs.GetString(DailySaleLineupSave, string.Empty); }
        set { PlayerPrefs.SetString(DailySaleLineupSave, value); }
    }


    //セーブキー
    private const string LoginBonusGetCheckSave = "LoginBonusGetCheckSave";

    static public int LoginBonusGetCheck
    {
        get { return PlayerPrefs.GetInt(LoginBonusGetCheckSave, 0); }
        set { PlayerPrefs.SetInt(LoginBonusGetCheckSave, value); }
    }

    //セーブキー
    private const string ContinuousLoginSave = "ContinuousLoginSave";

    static public int ContinuousLogin
    {
        get { return PlayerPrefs.GetInt(ContinuousLoginSave); }
        set { PlayerPrefs.SetInt(ContinuousLoginSave, value); }
    }
    private const string TotalLoginSave = "TotalLoginSave";

    static public int TotalLogin
    {
        get { return PlayerPrefs.GetInt(TotalLoginSave); }
        set { PlayerPrefs.SetInt(TotalLoginSave, value); }
    }
    private const string FirstLoginActionSave = "FirstLoginActionSave";

    static public int FirstLoginAction
    {
        get { return PlayerPrefs.GetInt(FirstLoginActionSave); }
        set { PlayerPrefs.SetInt(FirstLoginActionSave, value); }
    }
    //セーブキー
    private const string ContinuousLoginSubSave = "ContinuousLoginSubSave";

    static public int ContinuousLoginSub
    {
        get { return PlayerPrefs.GetInt(ContinuousLoginSubSave); }
        set { PlayerPrefs.SetInt(ContinuousLoginSubSave, value); }
    }
    //セーブキー
    private const string InstallLimitedSaleStartTimeSave = "InstallLimitedSaleStartTimeSave";

    static public string InstallLimitedSaleStartTime
    {
        get { return PlayerPrefs.GetString(InstallLimitedSaleStartTimeSave, string.Empty); }
        set { PlayerPrefs.SetString(InstallLimitedSaleStartTimeSave, value); }
    }
    //セーブキー
    private const string InstallLimitedSaleBuySave = "InstallLimitedSaleBuySave";

    static public int InstallLimitedSaleBuy
    {
        get { return PlayerPrefs.GetInt(InstallLimitedSaleBuySave, (int)AdsFlag.Ads); }
        set { PlayerPrefs.SetInt(InstallLimitedSaleBuySave, value); }
    }

    //セーブキー
    private const string ResultCoinTwiceBuySave = "ResultCoinTwiceBuySave";

    static public int ResultCoinTwiceBuy
    {
        get { return PlayerPrefs.GetInt(ResultCoinTwiceBuySave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(ResultCoinTwiceBuySave, value); }
    }
    //セーブキー
    private const string LoginBonusTwiceBuySave = "LoginBonusTwiceBuySave";

    static public int LoginBonusTwiceBuy
    {
        get { return PlayerPrefs.GetInt(LoginBonusTwiceBuySave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(LoginBonusTwiceBuySave, value); }
    }
    //セーブキー
    private const string DiamondRingPercentUpBuySave = "DiamondRingPercentUpBuySave";

    static public int DiamondRingPercentUpBuy
    {
        get { return PlayerPrefs.GetInt(DiamondRingPercentUpBuySave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(DiamondRingPercentUpBuySave, value); }
    }
    //セーブキー
    private const string RacketLevelUpVideoTimeSave = "RacketLevelUpVideoTimeSave";

    static public string RacketLevelUpVideoTime
    {
        get { return PlayerPrefs.GetString(RacketLevelUpVideoTimeSave, string.Empty); }
        set { PlayerPrefs.SetString(RacketLevelUpVideoTimeSave, value); }
    }
    //セーブキー
    private const string BonusModeTimeSave = "BonusModeTimeSave";

    static public string BonusModeTime
    {
        get { return PlayerPrefs.GetString(BonusModeTimeSave, string.Empty); }
        set { PlayerPrefs.SetString(BonusModeTimeSave, value); }
    }
    //セーブキー
    private const string BonusModeTimeVideoCheckSave = "BonusModeTimeVideoCheckSave";

    static public int BonusModeTimeVideoCheck
    {
        get { return PlayerPrefs.GetInt(BonusModeTimeVideoCheckSave, (int)BonusModeFlag.Full); }
        set { PlayerPrefs.SetInt(BonusModeTimeVideoCheckSave, value); }
    }

    //セーブキー
    private const string PlayDataBattleCountSave = "PlayDataBattleCountSave";

    static public int PlayDataBattleCount
    {
        get { return PlayerPrefs.GetInt(PlayDataBattleCountSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataBattleCountSave, value); }
    }
    //セーブキー
    private const string PlayDataWinCountSave = "PlayDataWinCountSave";

    static public int PlayDataWinCount
    {
        get { return PlayerPrefs.GetInt(PlayDataWinCountSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataWinCountSave, value); }
    }
    //セーブキー
    private const string PlayDataRallyAverageCountSave = "PlayDataRallyAverageCountSave";

    static public int PlayDataRallyAverageCount
    {
        get { return PlayerPrefs.GetInt(PlayDataRallyAverageCountSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataRallyAverageCountSave, value); }
    }
    //セーブキー
    private const string PlayDataRallyCheckCountSave = "PlayDataRallyCheckCountSave";

    static public int PlayDataRallyCheckCount
    {
        get { return PlayerPrefs.GetInt(PlayDataRallyCheckCountSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataRallyCheckCountSave, value); }
    }
    //セーブキー
    private const string PlayDataHitCountSave = "PlayDataHitCountSave";

    static public int PlayDataHitCount
    {
        get { return PlayerPrefs.GetInt(PlayDataHitCountSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataHitCountSave, value); }
    }
    //セーブキー
    private const string PlayDataOutCountSave = "PlayDataOutCountSave";

    static public int PlayDataOutCount
    {
        get { return PlayerPrefs.GetInt(PlayDataOutCountSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataOutCountSave, value); }
    }
    //セーブキー
    private const string PlayDataCrossCountSave = "PlayDataCrossCountSave";

    static public int PlayDataCrossCount
    {
        get { return PlayerPrefs.GetInt(PlayDataCrossCountSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataCrossCountSave, value); }
    }
    //セーブキー
    private const string PlaydataSmashCountSave = "PlaydataSmashCountSave";

    static public int PlaydataSmashCount
    {
        get { return PlayerPrefs.GetInt(PlaydataSmashCountSave, 0); }
        set { PlayerPrefs.SetInt(PlaydataSmashCountSave, value); }
    }
    //セーブキー
    private const string PlayDataServeCoutSave = "PlayDataServeCoutSave";

    static public int PlayDataServeCout
    {
        get { return PlayerPrefs.GetInt(PlayDataServeCoutSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataServeCoutSave, value); }
    }
    //セーブキー
    private const string PlayDataGetPointCoutIsServeSave = "PlayDataGetPointCoutIsServeSave";

    static public int PlayDataGetPointCoutIsServe
    {
        get { return PlayerPrefs.GetInt(PlayDataGetPointCoutIsServeSave, 0); }
        set { PlayerPrefs.SetInt(PlayDataGetPointCoutIsServeSave, value); }
    }
    //セーブキー
    public const string AppRateFlgSave = "AppRateFlgSave";
    static public int AppRateFlg
    {
        get { return PlayerPrefs.GetInt(AppRateFlgSave); }
        set { PlayerPrefs.SetInt(AppRateFlgSave, value); }
    }
    //セーブキー
    public const string AppRateCountSave = "AppRateCountSave";
    static public int AppRateCount
    {
        get { return PlayerPrefs.GetInt(AppRateCountSave); }
        set { PlayerPrefs.SetInt(AppRateCountSave, value); }
    }
    //セーブキー
    public const string FirstAppRateFlgSave = "FirstAppRateFlgSave";
    static public int FirstAppRateFlg
    {
        get { return PlayerPrefs.GetInt(FirstAppRateFlgSave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(FirstAppRateFlgSave, value); }
    }
    //セーブキー
    public const string SecondAppRateFlgSave = "SecondAppRateFlgSave";
    static public int SecondAppRateFlg
    {
        get { return PlayerPrefs.GetInt(SecondAppRateFlgSave, (int)FlagName.Off); }
        set { PlayerPrefs.SetInt(SecondAppRateFlgSave, value); }
    }
    //セーブキー
    public const string SecondAppRateCountSave = "SecondAppRateCountSave";
    static public int SecondAppRateCount
    {
        get { return PlayerPrefs.GetInt(SecondAppRateCountSave); }
        set { PlayerPrefs.SetInt(SecondAppRateCountSave, value); }
    }
    //セーブキー
    public const string TitleAppRateCountSave = "TitleAppRateCountSave";
    static public int TitleAppRateCount
    {
        get { return PlayerPrefs.GetInt(TitleAppRateCountSave); }
        set { PlayerPrefs.SetInt(TitleAppRateCountSave, value); }
    }
}
