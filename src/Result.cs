/*
 * Shows the match result dialog, awards coins, upgrades free-battle medals and offers a rewarded
 * video that pays the same coin amount a second time. ResultSet is the entry point. It shows the
 * ResultScore panel whose index equals win, computes and banks the coins, chooses the footers by
 * battle type, invokes the caller's callback and then sets up the video button. The ad callback
 * GetItem only raises videoShown. Update polls that flag through RewardCheck, which performs the
 * payout. Coins are written to SaveData only when MainManager.Instance exists.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour
{
    [SerializeField]
    GameObject resultDialog = null;

    [SerializeField]
    ResultScore[] resultScores = null;
    [SerializeField]
    ScoreManager scoreManager = null;

    [SerializeField]
    Button nextLevelButton = null;
    [SerializeField]
    GameObject freeBattleFooter = null;
    [SerializeField]
    GameObject battleBoardFooter = null;
    [SerializeField]
    MedalDialog medalDialog = null;

    [SerializeField]
    GameObject tapFilter = null;

    [SerializeField]
    GameObject coinBonusIcon = null;
    [SerializeField]
    Text getCoinText = null;
    [SerializeField]
    Text newHaveCoin = null;
    [SerializeField]
    GameObject getCoinParent = null;

    /// <summary>
    /// Set once in ResultSet. GetCoin, VideoInit and RewardCheck all reuse this amount.
    /// </summary>
    int getCoin = 0;


    [Header("--- RewardVideo ---")]
    [SerializeField]
    GameObject rewardButton = null;
    [SerializeField]
    GameObject hintAdMobDialog = null;
    [SerializeField]
    GameObject rewardGetDialog = null;
    [SerializeField]
    Text rewardGetNumText = null;
    [SerializeField]
    Image rewardVideoIconImage = null;
    [SerializeField]
    Sprite rewardVideoIconSprite = null;
    [SerializeField]
    Image rewardIconImage = null;
    [SerializeField]
    Sprite rewardIconSprite = null;

    bool videoShown = false;

    private void Update()
    {
        RewardCheck();
    }

    public void ResultSet(int win, int maxGameCount, int enemyId, Action resultEndAction)
    {
        resultDialog.gameObject.SetActive(true);
        for (int i = 0; i < resultScores.Length; i++)
        {
            // win selects the panel index. 0 is treated as a player 1 win, because GetCoinCount
            // receives win == 0.
            if (win == i)
            {
                resultScores[i].gameObject.SetActive(true);
                resultScores[i].ScoreSet(scoreManager.Player1GameScores, scoreManager.Player2GameScores, scoreManager.GetGameCount,
                    scoreManager.GetPlayerGameCount(true), scoreManager.GetPlayerGameCount(false), maxGameCount);
            }
            else
            {
                resultScores[i].gameObject.SetActive(false);
            }
        }
        getCoin = GetCoinCount(win == 0, enemyId);
        GetCoin();

        // Compares enemyId with the id of the last CPU master row. At or beyond that id, the
        // next-level button is hidden.
        if (enemyId >= MstData.CpuMsts[MstData.CpuMsts.Length - 1].id)
        {
            nextLevelButton.gameObject.SetActive(false);
        }
        // Medals are evaluated only for a free-battle win. Board battles hide the next-level
        // button and show the board footer. Any other case leaves the footers as they already are.
        if (GameController.BattleTypeSet == GameController.BattleType.FreeBattle &&
            win == 0)
        {
            FreeBattleWin(enemyId);
            freeBattleFooter.gameObject.SetActive(true);
            battleBoardFooter.gameObject.SetActive(false);
        }
        else if (GameController.BattleTypeSet == GameController.BattleType.Board)
        {
            nextLevelButton.gameObject.SetActive(false);
            freeBattleFooter.gameObject.SetActive(false);
            battleBoardFooter.gameObject.SetActive(true);
        }

        // The callback runs after coins and footers are set, and before the video button is
        // prepared.
        resultEndAction();

        VideoInit();
    }

    int GetCoinCount(bool win, int enemyId)
    {
        int result = 0;
        if (GameController.BattleTypeSet != GameController.BattleType.Board)
        {
            // Uses (8 + truncated enemyId * 0.15) times player 1's point total over all games. For
            // example, enemyId 10 gives 8 + 1 = 9, and with 36 points the result is 324 coins.
            result = (8 + (int)(enemyId * 0.15f)) * scoreManager.Player1AllPoint();
        }
        else
        {
            BoardMst boardMst = MstData.GetBoardMstFromId(BoardManager.BoardId);
            // Board battles pay rewardVolume only on a win whose board row has rewardNum 0.
            // Otherwise they pay 0.
            if (win && boardMst.rewardNum == 0)
            {
                result = boardMst.rewardVolume;
            }
        }

        // When the purchase flag equals 1, the amount doubles, for example from 324 to 648.
        if (SaveData.ResultCoinTwiceBuy == 1)
        {
            result *= 2;
        }

        return result;
    }

    void GetCoin()
    {
        if (getCoin > 0)
        {
            // The shown total is computed locally as saved coins plus getCoin, so the text reads
            // the same even when saving is skipped.
            int currentCoin = SaveData.Coin;
            currentCoin += getCoin;
            getCoinText.text = getCoin.ToString();
            newHaveCoin.text = currentCoin.ToString();
            if (MainManager.Instance != null)
            {
                SaveData.CoinAdd(getCoin);
            }

            getCoinParent.gameObject.SetActive(true);
            // The bonus icon appears only when the doubling was applied.
            coinBonusIcon.gameObject.SetActive(SaveData.ResultCoinTwiceBuy == 1);
        }
        else
        {
            getCoinParent.gameObject.SetActive(false);
            coinBonusIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// フリーバトル勝利時のメダル計算
    /// </summary>
    public void FreeBattleWin(int enemyId)
    {
        int player2Point = scoreManager.Player2AllPoint();
        int oldMedal = SaveData.GetFreeBattleMedal(enemyId);
        if (oldMedal <= 3)
        {
            // The row of medal thresholds is selected by the last chosen game-time index.
            FreeBattleMst freeBattleMst = MstData.FreeBattleMsts[SaveData.FreeLastSelectGameTime];
            int nowMedal = 0;
            // A lower opponent total earns a better medal. With goldMedal 10 and silverMedal 20,
            // an opponent total of 15 gives silver (2) and 25 gives bronze (1).
            if (freeBattleMst.goldMedal >= player2Point)
            {
                nowMedal = 3;
            }
            else if (freeBattleMst.silverMedal >= player2Point)
            {
                nowMedal = 2;
            }
            else
            {
                nowMedal = 1;
            }
            // Only an upgrade is saved. The tap filter blocks input for the 2-second wait before
            // the medal dialog opens.
            if (oldMedal < nowMedal)
            {
                SaveData.SetFreeBattleMedal(enemyId, nowMedal);
                PlayerPrefs.Save();
                tapFilter.gameObject.SetActive(true);
                StartCoroutine(MedalGetCheck(nowMedal, oldMedal));
            }
        }
    }

    public IEnumerator MedalGetCheck(int medalNum, int oldMedal)
    {
        yield return new WaitForSeconds(2f);
        tapFilter.gameObject.SetActive(false);
        medalDialog.MedalGetInitialize(medalNum, oldMedal);
    }

    void VideoInit()
    {
        // With no coins earned, the video offer is not shown.
        if (getCoin <= 0)
        {
            rewardButton.gameObject.SetActive(false);
            return;
        }

        // The offer appears only while today's boost count is below the limit and the
        // percent-reward flag is set.
        if (ServerSave.ResultBoostTodayCount < ServerSave.ResultBoostTodayLimit &&
            ServerSave.IsResultBoostParcentRewardUse)
        {
            if (rewardVideoIconImage != null)
            {
                rewardVideoIconImage.sprite = rewardVideoIconSprite;
            }
            rewardButton.gameObject.SetActive(true);
        }
        else
        {
            rewardButton.gameObject.SetActive(false);
        }
    }

    public void VideoShow()
    {
        // Hands three callbacks to AdReward. GetItem only raises a flag, so the reward work
        // happens later in RewardCheck.
        AdReward.Instance.RewardStart(GetItem, SoundMuteSet, VideoCloseAction);
    }

    public void GetItem()
    {
        videoShown = true;
        
    }

    private void RewardCheck()
    {
        if (videoShown)
        {
            // The flag is cleared first so that each reward pays out only once.
            videoShown = false;
            
            if (MainManager.Instance != null)
            {
                // Pays getCoin again, which already includes any doubling. The daily boost count
                // rises even when MainManager.Instance is missing.
                SaveData.CoinAdd(getCoin);
            }
            ServerSave.ResultBoostTodayCount++;

            hintAdMobDialog.gameObject.SetActive(false);
            rewardButton.gameObject.SetActive(false);
            rewardGetDialog.gameObject.SetActive(true);//リワード画面の表示

            if (rewardGetNumText != null)
            {
                rewardGetNumText.text = getCoin.ToString();
            }
            if (rewardIconImage != null)
            {
                rewardIconImage.sprite = rewardIconSprite;
            }

            try
            {
                JALNEDOR.GameHistory.VideoType videoType = JALNEDOR.GameHistory.VideoType.ResultCoinBoost;
                // VideoTitleArray is indexed by the enum value minus one. Any exception from
                // logging is swallowed, so the reward dialog stays as shown.
                JALNEDOR.GameHistory.InsertVideo(
                    JALNEDOR.GameHistory.VideoTitleArray[(int)videoType - 1],
                    (int)videoType,
                    1, 1, 0, 0, 0,
                    string.Empty, null, null
                    ); //ログ追加
            }
            catch
            {
            }
        }

    }

    void VideoCloseAction()
    {
        SoundMuteRelease();
    }

    void SoundMuteSet()
    {
        SoundManager.Mute.Bgm = true;
        SoundManager.Mute.Se = true;
    }

    void SoundMuteRelease()
    {
        // Unmuting is done by reapplying the sound configuration, not by clearing the two mute
        // flags directly.
        SoundManager.ConfigSet();
    }

}
