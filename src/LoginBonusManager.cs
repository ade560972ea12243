/*
 * Grants a seven-day cycle of diamond login bonuses and a rewarded-video repeat of the last grant.
 * Initialize hides the dialog and, once the tutorial is done and an id exists, asks the server
 * through LoginBonusJudge. A positive reply calls LoginBonusGet, which fills the static bonus
 * table, clones one icon per day and runs Login to pay out and mark icons. Update switches today's
 * icon a frame later and polls a flag set by the video callback, so the repeat reward is paid on
 * the main loop.
 */
using UnityEngine;
using System.Collections.Generic;
using JALNEDOR;
using UnityEngine.UI;

public class LoginBonusManager : MonoBehaviour {
	/// <summary>
	/// プレゼント種別
	/// </summary>
	public enum GiftType {
		Diamond1 = 0,
	}

	/// <summary>
	/// ログインボーナスの情報型
	/// </summary>
	public class DLB{
		///<summary>プレゼント種別</summary>
		public GiftType giftType;
		///<summary>プレゼント数(初期値1)</summary>
		public int giftNum = 1;
		/// <summary>
		/// The doubling is applied when the entry is built, reading the purchase flag at that
		/// moment: with the flag at 1, a 500 entry stores 1000.
		/// </summary>
		public DLB(GiftType giftType, int giftNum) {
			this.giftType = giftType;
			if (SaveData.LoginBonusTwiceBuy == 1)
				giftNum *= 2;
			this.giftNum = giftNum;
		}
	}

	/// <summary>
	/// ログボ受け取りフラグ
	/// </summary>
	public static bool ReceiveFlg = false;
	/// <summary>
	/// ログボ受け取り終了するまでの時間
	/// </summary>
	public static float LoginRestTimer = 999999.0f;

	/// <summary>
	/// ログボ種類(日本語)
	/// </summary>
	public static string[] jpItemNameString = new string[] {
		"ダイヤ",
	};
	/// <summary>
	/// ログボ種類(英語)
	/// </summary>
	public static string[] usItemNameString = new string[] {
		"Diamond",
	};
	/// <summary>
	/// ログインボーナスリスト
	/// </summary>
	public static List<DLB> LoginBonusList = new List<DLB>();

	[SerializeField]
	private GameObject loginBonusDialog;
	[SerializeField]
	private LoginBonusIcon loginBonusIconOriginal;
	[SerializeField]
	private GameObject loginBonusTwiceIcon;
	private List<LoginBonusIcon> loginBonusIconArray;
	private LoginBonusIcon nowIcon;
	private int continiousKeep;
	private float effectTimer;
	private const float EffectTime = 0.0f;
	private bool loginFlg;
	private int lastGetDiamondNum;

	[SerializeField]
	private GameObject hintAdMobDialog;
	[SerializeField]
	private GameObject rewardGetDialog;
	[SerializeField]
	private Text rewardGetNumText;
	[SerializeField]
	private Image rewardVideoIconImage;
	[SerializeField]
	private Sprite rewardVideoIconSprite;
	[SerializeField]
	private Image rewardIconImage;
	[SerializeField]
	private Sprite rewardIconSprite;

	//---内部管理挙動変数---//
	private bool videoShown;

	public void Initialize() {
		loginBonusDialog.gameObject.SetActive(false);
		loginBonusTwiceIcon.gameObject.SetActive(SaveData.LoginBonusTwiceBuy == 1);
		VideoInit();
		// Before the tutorial is finished, no server check runs and no bonus is granted.
		if (SaveData.TutorialEnd == 0)
			return;
		LoginBonusJudge();
	}

	public List<Sprite> giftSpriteList = new List<Sprite>();
	
	/// <summary>
	/// Pays today's bonus when isGet is true, then redraws every day icon from the stored streak.
	/// It returns early on an empty table, so LoginBonusGet must fill LoginBonusList first.
	/// </summary>
	private void Login(bool isGet) {
		if (loginBonusDialog.activeSelf)
			loginBonusDialog.SetActive(false);

		if (LoginBonusList == null || LoginBonusList.Count <= 0)
			return;

		if (isGet) {
			ServerSave.ResultBoostTodayCount = 0;
			loginFlg = true;
			effectTimer = EffectTime;
			SaveData.FirstLoginAction = 1;
			SaveData.ContinuousLogin++;
			SaveData.ContinuousLoginSub++;
			// ContinuousLoginSub is the 1-based day within the seven-day cycle: from 7 it becomes
			// 8 and wraps to 1, so the lookup below reads entry 0.
			if (SaveData.ContinuousLoginSub >= 8)
				SaveData.ContinuousLoginSub = 1;
			SaveData.TotalLogin++;

			//---ログボ獲得---//
			DLB receiveLB = LoginBonusList[SaveData.ContinuousLoginSub - 1];
			// The gift type doubles as the index into the name arrays and into giftSpriteList.
			int type = (int)receiveLB.giftType;
			int giftNum = receiveLB.giftNum;

			//Log
			string itemNameString = string.Empty;
			// Kept for RewardCheck, which pays this same amount again after a watched video.
			lastGetDiamondNum = giftNum;
			switch(Language.NowLanguage) {
			case Language.LANGUAGE.Japanese:
				itemNameString = jpItemNameString[type];
				break;
			case Language.LANGUAGE.English:
				itemNameString = usItemNameString[type];
				break;
			default:
				itemNameString = jpItemNameString[type];
				break;
			}

			//---出力部---//
			switch ((GiftType)type) {
			case GiftType.Diamond1:
				SaveData.DiamondAdd(giftNum);
				break;
			}
			
			//---開く---//
			if (!loginBonusDialog.activeSelf)
				loginBonusDialog.SetActive(true);
			
			Debug.Log("<color=#e0ffff>【ログインボーナス】" + itemNameString + "を" + giftNum + "個入手</color>");

			//---ゲーム履歴---//
			GameHistory.InsertDiamondGet("ログインボーナス", 1, giftNum, SaveData.Diamond, 0, string.Empty, null, null);
		}

		// Day within the week taken from the total streak: a streak of 14 gives 6, a streak of 10
		// gives 2.
		if (SaveData.ContinuousLogin % 7 == 0)
			continiousKeep = 6;
		else
			continiousKeep = SaveData.ContinuousLogin % 7 - 1;

		// Icons before today's index show as received; today's and later ones show as upcoming,
		// and Update switches today's icon once the effect timer runs out.
		for(int i = 0, length = loginBonusIconArray.Count; i < length; i++) {
			if (loginBonusIconArray[i] == null)
				continue;
			if (i == SaveData.ContinuousLoginSub - 1)
				nowIcon = loginBonusIconArray[i];

			//今日以降
			if (i >= SaveData.ContinuousLoginSub - 1) {
				nowIcon = loginBonusIconArray[i];
				loginBonusIconArray[i].objectNext.SetActive(true);
				loginBonusIconArray[i].objectToday.SetActive(false);
				loginBonusIconArray[i].objectReceived.SetActive(false);
			}

			//受け取り済み
			if (i < SaveData.ContinuousLoginSub - 1) {
				loginBonusIconArray[i].objectNext.SetActive(false);
				loginBonusIconArray[i].objectToday.SetActive(false);
				loginBonusIconArray[i].objectReceived.SetActive(true);
			}
		}

		PlayerPrefs.Save();
	}

	private void Update() {
		// With EffectTime at zero, the first frame after Login flips today's icon from upcoming to
		// today.
		effectTimer -= Time.deltaTime;

		if (loginFlg && effectTimer < 0.0f) {
			loginFlg = false;
			loginBonusIconArray[SaveData.ContinuousLoginSub - 1].objectNext.SetActive(false);
			loginBonusIconArray[SaveData.ContinuousLoginSub - 1].objectToday.SetActive(true);
			loginBonusIconArray[SaveData.ContinuousLoginSub - 1].objectReceived.SetActive(false);
		}

		RewardCheck();
	}

	/// <summary>
	/// 通信してログインボーナス受け取れるか判定
	/// </summary>
	private void LoginBonusJudge() {
		//---生成済み判定---//
		if (string.IsNullOrEmpty(SaveData.GenerateId))
			return;

		//---実行---//
		UserDataManager.Login(
			(UserDataJson json) => {
				// The seconds left until the server's next midnight are computed below: a server
				// time of 23:30 adds a day, truncates to 00:00 and gives 1800.
				ReceiveFlg = true;
				//LoginRestTimerを再計算
				System.DateTime serverDT = System.DateTime.Parse(json.serverDateTime);	//アクセス時点のサーバー時間
				//---今日の0時---//
				System.DateTime nextMidnight = serverDT + new System.TimeSpan(1, 0, 0, 0);     //サーバー時間の次の日の0時
				nextMidnight = new System.DateTime(nextMidnight.Year, nextMidnight.Month, nextMidnight.Day, 0, 0, 0);  
				LoginRestTimer = (float)(nextMidnight - serverDT).TotalSeconds;

				//---データチェック---//
				if(json.user == null || string.IsNullOrEmpty(json.user.generateId)) {
					//受け取り済みだった
					Debug.Log("ログインボーナス：受け取り済み");
				}
				else {
					//受け取れる
					Debug.Log("ログインボーナス：受け取れる");
					// A reply carrying a user id means the bonus is still unclaimed, so it is paid
					// here.
					LoginBonusGet();
				}
			},
			() => {
				//通信失敗
				Debug.Log("ログインボーナス：通信失敗");
			}
			);
	}

	/// <summary>
	/// Rebuilds the seven-entry table on each call, so the doubling flag is read fresh. Icons are
	/// cloned from the hidden template only the first time, one per entry, and later calls reuse
	/// them.
	/// </summary>
	public void LoginBonusGet() {
		List<DLB> bonusList = new List<DLB>();
		bonusList.Add(new DLB(GiftType.Diamond1,500));
		bonusList.Add(new DLB(GiftType.Diamond1,500));
		bonusList.Add(new DLB(GiftType.Diamond1,500));
		bonusList.Add(new DLB(GiftType.Diamond1,1000));
		bonusList.Add(new DLB(GiftType.Diamond1,500));
		bonusList.Add(new DLB(GiftType.Diamond1,500));
		bonusList.Add(new DLB(GiftType.Diamond1,1500));
		LoginBonusManager.LoginBonusList = bonusList;

		loginBonusIconOriginal.gameObject.SetActive(false);
		if (loginBonusIconArray == null || loginBonusIconArray.Count == 0) {
			loginBonusIconArray = new List<LoginBonusIcon>();
			for (int i = 0, length = LoginBonusList.Count; i < length; i++) {
				LoginBonusIcon icon = Instantiate<LoginBonusIcon>(loginBonusIconOriginal);
				icon.transform.SetParent(loginBonusIconOriginal.transform.parent);
				icon.transform.localScale = loginBonusIconOriginal.transform.localScale;
				icon.transform.position = loginBonusIconOriginal.transform.position;
				loginBonusIconArray.Add(icon);
				loginBonusIconArray[i].numText.text = string.Empty + LoginBonusList[i].giftNum;
				loginBonusIconArray[i].giftImage.sprite = giftSpriteList[(int)LoginBonusList[i].giftType];
				icon.gameObject.SetActive(true);
			}
		}

		// Login pays the bonus and redraws the icons; the server is then told the bonus was taken.
		Login(true);
		JALNEDOR.UserDataManager.LoginGetSend();
	}

	public void DebugLogin() {
		LoginBonusGet();
	}



	/// <summary>
	/// ビデオ広告用初期化
	/// </summary>
	private void VideoInit() {
		if(rewardIconImage != null) {
			rewardIconImage.sprite = rewardIconSprite;
		}
		if(rewardVideoIconImage != null) {
			rewardVideoIconImage.sprite = rewardVideoIconSprite;
		}
	}
	/// <summary>
	/// ビデオ広告３倍報酬の処理
	/// </summary>
	public void VideoShow() {
		// GetItem runs when the video grants its reward, SoundMuteSet silences audio while the
		// video plays, and VideoCloseAction restores sound on close.
		AdReward.Instance.RewardStart(GetItem, SoundMuteSet, VideoCloseAction);
	}
	/// <summary>
	/// CloseActionが呼ばれた時の処理(ビデオ広告視聴完了を確認)
	/// </summary>
	public void GetItem() {
		// Only sets a flag; the payout happens in RewardCheck on the next Update.
		videoShown = true;
	}
	/// <summary>
	/// 内部でやりたい事はここでまとめる
	/// </summary>
	private void RewardCheck() {
		//---報酬処理---//
		if(videoShown) {
			// Clearing the flag first limits the repeat reward to one payout per watched video.
			videoShown = false;
			SaveData.DiamondAdd(lastGetDiamondNum);

			//---ゲーム履歴---//
			GameHistory.InsertDiamondGet("ログインボーナスおかわり", 2, lastGetDiamondNum, SaveData.Diamond, 0, string.Empty, null, null);

			hintAdMobDialog.gameObject.SetActive(false);
			loginBonusDialog.gameObject.SetActive(false);
			rewardGetDialog.gameObject.SetActive(true);
			if(rewardGetNumText != null) {
				rewardGetNumText.text = lastGetDiamondNum.ToString();
			}

			//---オンラインゲーム用トラッキング---//
			try {
				GameHistory.VideoType type = GameHistory.VideoType.LoginBonusBoost;
				// The title array is indexed by the enum value minus one. Any exception from this
				// tracking call is caught and ignored, so it cannot escape Update.
				GameHistory.InsertVideo(GameHistory.VideoTitleArray[(int)type - 1], (int)type, 1, 1, 0, 0, 0, string.Empty, null, null);
			}catch {}
		}
	}
	/// <summary>
	/// iOS向けに直接捻じ込み。視聴完了後のジングル再生を抑制する
	/// </summary>
	private void VideoCloseAction() {
		SoundMuteRelease();
	}

	private void SoundMuteSet() {
		SoundManager.Mute.Bgm = true;
		SoundManager.Mute.Se = true;
	}
	private void SoundMuteRelease() {
		SoundManager.ConfigSet();
	}
}
