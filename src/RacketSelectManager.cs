/*
 * Drives the racket selection screen. On start it clones a template node for each racket master
 * record, scrolls to the saved racket and marks the frames. Tapping a node changes selectNumber,
 * RacketSet saves that node's racket as the equipped one, and the strengthen dialog opens for the
 * highlighted node. A reward video can add five levels once per hour: the last watch time is kept
 * in save data and checked against network time, and Update counts down the remaining seconds
 * while countStart is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 選択中のラケットとメインメニューで作戦選択に表示されるラケットを管理する
/// </summary>
public class RacketSelectManager : MonoBehaviour {
    /// <summary>
    /// Static, so its value outlives scene loads. BackMove fades to this scene.
    /// </summary>
    public static SceneName backSceneName = SceneName.Title;
    private List<RacketSelectNode> selectNodes = new List<RacketSelectNode>();
    /// <summary>
    /// Holds the equipped racket's number as stored in save data, compared with each node's racket
    /// number.
    /// </summary>
    private int setNumber;
    /// <summary>
    /// Index into selectNodes of the highlighted node.
    /// </summary>
    private int selectNumber;
    /// <summary>
    /// Seconds left before another reward video. It only decreases while countStart is true, and it
    /// is set from the saved watch time or to 3600 after a reward.
    /// </summary>
    public float timeCount = 999999f;
    /// <summary>
    /// Network time captured just before an ad is shown, and saved as the watch time when the
    /// reward is granted.
    /// </summary>
    private string videoLookTime = string.Empty;
    [SerializeField]
    private RacketSelectNode selectNodeOriginal = null;
    [SerializeField]
    private ScrollRect selectNodeScroll = null;
    [SerializeField]
    private StrengthenDialog strengthenDialog = null;
    [SerializeField]
    private Button levelUpVideoImage = null;
    [SerializeField]
    private Image videoCoolTimeImage = null;
    [SerializeField]
    private Text videoTimeCountText = null;
    [SerializeField]
    private GameObject racketLevelUpVideoConfirm = null;
    private bool countStart = false;
    [SerializeField]
    private GameObject debugParent = null;
    
    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {
        this.Initialize();
        this.debugParent.gameObject.SetActive(GameController.IsDebug);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Initialize() {
        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title);
        setNumber = SaveData.SelectRacketNumber;
        selectNumber = setNumber;
        // The template is activated so its clones start active. Each clone's RacketDataSet then
        // hides it if the racket's level is 0 or less, and the template itself is hidden after the
        // loop.
        selectNodeOriginal.gameObject.SetActive(true);

        var racketMsts = MstData.RacketMsts;
        for (int i = 0; i < racketMsts.Length; i++) {
            RacketSelectNode racketNode = Instantiate(selectNodeOriginal);
            // SetParent keeps the world transform by default, so scale and local position are
            // reset right after.
            racketNode.transform.SetParent(selectNodeOriginal.transform.parent);
            racketNode.transform.localScale = Vector3.one;
            racketNode.transform.localPosition = Vector3.zero;
            racketNode.RacketDataSet(racketMsts[i]);
            // The node number equals the node's index in selectNodes, and the node hands it back
            // through SelectRacketChange.
            racketNode.SetNodeNumber = i;
            this.selectNodes.Add(racketNode);
        }

        selectNodeOriginal.gameObject.SetActive(false);
        // The initial highlight uses the saved racket number as a node index, so it must be within
        // the range of selectNodes.
        StartCoroutine(AdjustScroll(this.selectNodeScroll, this.selectNodes[this.selectNumber].gameObject));
        NodeFrameSet();
    }

    /// <summary>
    /// カウント処理
    /// </summary>
    private void Update () {
        if (!countStart) {
            return;
        }

        // Unscaled time keeps the countdown running even when Time.timeScale is changed.
        timeCount -= Time.unscaledDeltaTime;
        this.videoTimeCountText.text = TimeCheck.TimeStringCheck((int)timeCount, true);

        // At zero the button is enabled again and countStart turns off, so counting stops.
        if (timeCount <= 0) {
            LevelUpVidoActivesSet(true);
        }
    }

    /// <summary>
    /// 選択したラケットをセットする
    /// </summary>
    public void RacketSet() {
        // The node's racket number, not its node index, is what gets saved and later compared by
        // the set frame.
        setNumber = selectNodes[selectNumber].GetRacketNumber;
        SaveData.SelectRacketNumber = setNumber;
        NodeFrameSet();
    }

    /// <summary>
    /// 各ノードのデータを更新する
    /// </summary>
    private void RacketDataUpdate () {
        for (int i = 0; i < selectNodes.Count; i++) {
            selectNodes[i].DataUpdate();
        }
    }

    /// <summary>
    /// ラケットを選択し直す
    /// </summary>
    public void SelectRacketChange(int nodeNumber) {
        this.selectNumber = nodeNumber;
        NodeFrameSet();
    }

    /// <summary>
    /// 枠表示を切り替える
    /// </summary>
    private void NodeFrameSet () {
        for (int i = 0; i < selectNodes.Count; i++) {
            selectNodes[i].SelectRacketFrame(selectNumber, setNumber);
        }
    }

    /// <summary>
    /// ラケット強化ダイアログを表示する
    /// </summary>
    public void RacketStrengthen () {
        // Opens the dialog with the highlighted node's master data and max status, then decides
        // whether the video level-up button is usable.
        strengthenDialog.Initialize(selectNodes[selectNumber].GetRacketData, selectNodes[selectNumber].GetMaxStatus);
        LevelUpVideoCheck();
    }

    /// <summary>
    /// ラケット強化ダイアログを閉じる
    /// </summary>
    public void CloseRacketStrengthen () {
        // The nodes re-read their levels from save data, so the list reflects any strengthening
        // done in the dialog.
        RacketDataUpdate();
        strengthenDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// スクロールを調整する
    /// </summary>
    private IEnumerator AdjustScroll (ScrollRect scrollRect, GameObject item) {
        // Waits one frame so layout has placed the nodes before their positions are read.
        yield return null;

        // スナップ無効化
        ScrollRect.MovementType savedMovementType = scrollRect.movementType;
        // Unrestricted movement keeps the elastic or clamped behaviour from pulling the content
        // back while it is repositioned.
        scrollRect.movementType = ScrollRect.MovementType.Unrestricted;

        // 対象オブジェクトをスクロール範囲内の中央に移動
        Vector2 pos = scrollRect.content.anchoredPosition;
        // For example, a viewport width of 800 and an item local x of 1000 give content x = 400 −
        // 1000 = −600.
        pos.x = scrollRect.viewport.rect.width / 2 - item.transform.localPosition.x;
        scrollRect.content.anchoredPosition = pos;

        // 移動後にスクロール範囲を超えていないか検証
        if (scrollRect.horizontalNormalizedPosition < 0) scrollRect.horizontalNormalizedPosition = 0;
        else if (scrollRect.horizontalNormalizedPosition > 1) scrollRect.horizontalNormalizedPosition = 1;

        // One more frame passes with the clamped position applied before the original movement
        // type returns.
        yield return null;

        // スナップ無効化前の状態に戻す
        scrollRect.movementType = savedMovementType;
    }

    /// <summary>
    /// 戦績に戻る
    /// </summary>
    public void BackMove() {
        SceneChange.FadeInOut(backSceneName);
    }

    /// <summary>
    /// コインが足りない場合のシーン移動
    /// </summary>
    public void NotEnoughCoinMove(int usePrice) {
        // Static fields on ShopManager carry the coin-shop flag and the needed price into the Shop
        // scene.
        ShopManager.InitializeCoinShop = true;
        ShopManager.UsePrice = usePrice;
        SceneChange.FadeInOut(SceneName.Shop);
    }

    /// <summary>
    /// 動画でレベルアップが可能かの判定を行う
    /// </summary>
    private void LevelUpVideoCheck () {
        // ラケットのレベルが上限なので何もせず終了
        if (SaveData.GetRacketLevel(selectNodes[selectNumber].GetRacketData.id) >= 100) {
            // A level of 100 or more is the cap, so the video button is hidden and no time check
            // is made.
            levelUpVideoImage.gameObject.SetActive(false);
            return;
        }

        levelUpVideoImage.gameObject.SetActive(true);

        // 初期値は端末の時間　通信出来たらこの値は上書きされる
        DateTime checkTime = DateTime.Now;
        bool networkOn = false;

        // Network time is fetched and passed through a string. Without it the button is hidden and
        // the method stops, so the device time is never used here.
        string nowTimeStr = MainManager.Instance.GetNowDateTime(out networkOn).ToString();

        if (networkOn) {
            checkTime = DateTime.Parse(nowTimeStr);
            this.levelUpVideoImage.gameObject.SetActive(true);
        }
        else {
            // 通信出来ないなら動画LV上げを閉じる
            this.levelUpVideoImage.gameObject.SetActive(false);
            return;
        }

        // An empty saved time means no video was recorded or it was reset, so the button is
        // enabled at once.
        string saveTimeStr = SaveData.RacketLevelUpVideoTime;
        if (string.IsNullOrEmpty(saveTimeStr)) {
            LevelUpVidoActivesSet(true);
            return;
        }

        // The cooldown ends one hour after the saved watch time. For example, saved 10:00 and
        // network time 10:20 give timeCount 2400, and the button stays disabled.
        DateTime saveTime = DateTime.Parse(saveTimeStr) + new TimeSpan(0, 1, 0, 0);
        bool videoReady = checkTime > saveTime;

        if (!videoReady) {
            timeCount = (float)(saveTime - checkTime).TotalSeconds;
            this.videoTimeCountText.text = TimeCheck.TimeStringCheck((int)timeCount, true);
        }

        // Disabling the button starts the Update countdown from timeCount, and enabling it stops
        // the countdown.
        LevelUpVidoActivesSet(videoReady);
    }

    /// <summary>
    /// 動画再生のアクティブを設定する
    /// </summary>
    /// <param name="videoOn">アクティブにするかどうか</param>
    private void LevelUpVidoActivesSet (bool videoOn) {
        // Only the Button component is toggled. The cool-time image is shown exactly while the
        // button is disabled and the countdown runs.
        levelUpVideoImage.enabled = videoOn;
        videoCoolTimeImage.gameObject.SetActive(!videoOn);
        this.countStart = !videoOn;
    }

    /// <summary>
    /// 動画見るを選択したら、確認ダイアログを開く
    /// </summary>
    public void LevelUpVideoConfirm() {
        this.racketLevelUpVideoConfirm.gameObject.SetActive(true);
    }

    /// <summary>
    /// 動画再生処理
    /// </summary>
    public void LevelUpVideoShow () {
        // 動画を視聴した時刻を取得する
        bool networkOn = false;
        // The watch time comes from the network before the ad. Without network no ad is started.
        string nowTimeStr = MainManager.Instance.GetNowDateTime(out networkOn).ToString();

        if (networkOn) {
            this.videoLookTime = nowTimeStr;
        }
        else {
            Debug.Log("通信失敗");
            return;
        }

        Debug.Log("動画再生判定");
        // LevelUpVideoReward, SoundMuteSet and VideoCloseAction are handed to the ad as callbacks.
        AdReward.Instance.RewardStart(LevelUpVideoReward, SoundMuteSet, VideoCloseAction);
    }

    /// <summary>
    /// 報酬処理
    /// </summary>
    public void LevelUpVideoReward() {
        // Falls back to device time if no network time was captured.
        if (string.IsNullOrEmpty(this.videoLookTime)) {
            this.videoLookTime = DateTime.Now.ToString();
        }
        SaveData.RacketLevelUpVideoTime = this.videoLookTime;
        // Grants five levels through the strengthen dialog, then starts a fresh 3600-second
        // countdown matching the one-hour cooldown.
        strengthenDialog.LevelAdd(5);
        levelUpVideoImage.gameObject.SetActive(true);
        timeCount = 3600;
        LevelUpVidoActivesSet(false);
        racketLevelUpVideoConfirm.gameObject.SetActive(false);

        try {
            var type = JALNEDOR.GameHistory.VideoType.RacketLevelUp;
            // The video type's numeric value minus one indexes the title array. Any exception from
            // logging is swallowed, so it cannot interrupt the reward already applied.
            JALNEDOR.GameHistory.InsertVideo(JALNEDOR.GameHistory.VideoTitleArray[(int)type - 1], (int)type, 1, 1, 0, 0, 0, string.Empty, null, null);
        }
        catch {
            // ログ蓄積失敗は無視
        }
    }

    /// <summary>
    /// 動画を閉じた時の処理
    /// </summary>
    private void VideoCloseAction() {
        SoundMuteRelease();
    }

    /// <summary>
    /// サウンドを消音に出来る状態にする
    /// </summary>
    private void SoundMuteSet () {
        // Both BGM and sound effects are muted while the ad plays.
        SoundManager.Mute.Bgm = true;
        SoundManager.Mute.Se = true;
    }
    
    /// <summary>
    /// サウンドの再生を可能にする
    /// </summary>
    private void SoundMuteRelease () {
        // Sound state is restored from SoundManager's configuration rather than by clearing the
        // two mute flags directly.
        SoundManager.ConfigSet();
    }
    
    /// <summary>
    /// 強制的にラケットスキルレベルをお試しで1つ上げる
    /// </summary>
    public void ForceSkillLevelUp() {
        int racketId = selectNodes[selectNumber].GetRacketData.id;
        int skillLevel = SaveData.GetRacketSkillLevel(racketId);
        // Only levels 1 through 9 are raised. Level 0 and levels of 10 or more are written back
        // unchanged.
        if (0 < skillLevel && skillLevel < 10) {
            skillLevel++;
        }
        SaveData.SetRacketSkillLevel(racketId, skillLevel);
        RacketDataUpdate();
    }

    /// <summary>
    /// 動画でレベルアップするのを禁止して1時間待ちにするかんじに戻す、古い表示だと、動画見てすれば、１時間待たないでできるから
    /// </summary>
    public void RacketLevelUpVideoReset() {
        // Clearing the saved time makes LevelUpVideoCheck enable the button at once, provided
        // network time is available and the level is under 100.
        SaveData.RacketLevelUpVideoTime = string.Empty;
        LevelUpVideoCheck();
    }
}
