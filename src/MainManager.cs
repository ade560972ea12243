/*
 * Keeps a single persistent manager that boots the game. On Awake it prepares first-run save data
 * and starts a server register or login. It then sets language, ads, frame rate and dialog
 * animations without waiting for the server. The login callback stores the server time in
 * LastGetTime and resets LastTimeFixCount, and Update advances that counter in real time, so
 * GetNowDateTime can estimate server time later without a request. Daily counters reset when the
 * server date moves to a new day. When login ends, whether it worked or not, the loading overlay
 * is hidden and the Title scene loads. Pause and quit save play time and send user and tutorial
 * history.
 */
using JALNEDOR;
using CF.Json;
using JALNEDOR.Ad;
using Firebase;
using Firebase.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{
    /// <summary>
    /// Set in Initialize. The static Loading call reaches the object through it.
    /// </summary>
    public static MainManager Instance = null;

    private static User _user = new User();

    public static User User
    {
        get
        {
            return _user;
        }
    }

    /// <summary>
    /// The default value has year 1. GetNowDateTime treats a year above 100 as proof that a server
    /// time was received.
    /// </summary>
    public static DateTime LastGetTime = default(DateTime);
    /// <summary>
    /// Seconds of unscaled time since LastGetTime was set. LoginTimeCheck resets it.
    /// </summary>
    public static float LastTimeFixCount = 0;

    [Serializable]
    public class DialogAnim
    {
        public Animator dialogFrameOpenAnim;
        public Animator dialogFrameCloseAnim;
        public Animator dialogFilterOpenAnim;
        public Animator dialogFilterCloseAnim;
    }
    [SerializeField] private DialogAnim dialogAnim = new DialogAnim();


    public int DataBaseCheckNumber;

    public int DataBaseVersion;

    [SerializeField] private GameObject loadingObject;
    private Coroutine lodaingRoutine;

    [SerializeField] private GameObject iOSManager;

    [SerializeField] private GameObject communicationFailureDialog;

    private float playTime;
    public float PlayTime
    {
        get
        {
            return playTime;
        }
    }

    [SerializeField] private GameObject ingameDebugConsole;



    private void Awake()
    {
        Initialize();
        Application.runInBackground = true;
    }

    private void Initialize()
    {
        TitleManager.FirstTitleCheck = true;
        Instance = this;
        DontDestroyOnLoad(gameObject);


        // First launch only: the starting racket gets level 1 and skill level 1. If a balance is
        // already above 2000 at this point, InjusticeCheck goes up by 2 outside debug builds.
        if (SaveData.GameFirstStartUp == 0)
        {
            SaveData.SetRacketLevel(1, 1);
            SaveData.SetRacketSkillLevel(1, 1);
            SaveData.GameFirstStartUp = 1;

            if (SaveData.Coin > 2000 || SaveData.Diamond > 2000)
            {
                if (!GameController.IsDebug)
                {
                    SaveData.InjusticeCheck += 2;
                }
            }
        }


        // The server calls finish later through callbacks, so the setup below runs before login is
        // done.
        ResisterAndLogin();
        Language.SetLanguage();
        AdManager.Initialize();
        // Unity ignores targetFrameRate while vSync is on, so vSync is turned off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        iOSManager.gameObject.SetActive(false);
        SetDialogAnimationData();
        ContinuousMeasurement measure = new ContinuousMeasurement(8, 24, "Login_8_24", null);
        measure.Measure();

        playTime = SaveData.PlayTime;
        ingameDebugConsole.gameObject.SetActive(GameController.IsDebug);
    }

    // ゲームデータ更新処理
    private void Update()
    {
        // Play time uses scaled time, so it stops when timeScale is 0. The server-time offset uses
        // unscaled time so it keeps tracking real elapsed time.
        playTime += Time.deltaTime;
        LastTimeFixCount += Time.unscaledDeltaTime;
    }

    // サーバー時刻取得
    public DateTime GetNowDateTime(out bool success)
    {
        // Even without a server time, a value is still returned (year 1 plus the offset), so
        // callers must check success. Example: LastGetTime 10:00:00 with an offset of 75.8 gives
        // 10:01:15, since the seconds are truncated.
        if (LastGetTime.Year > 100)
        {
            success = true;
        }
        else
        {
            success = false;
        }

        return LastGetTime + new TimeSpan(0, 0, (int)LastTimeFixCount);
    }

    private void UserCheck(Action<bool> checkEndAction)
    {
        // 初回接続処理
        if (string.IsNullOrEmpty(User.GenerateId))
        {
            User.Register((json) =>
            {
                // 成功処理
                InstallReferrer.Initialize(json.user.generateId);
                // Firebase and the referrer get the id from the response even before checking
                // whether it is empty.
                InitializeFirebase(json.user.generateId);
                if (!string.IsNullOrEmpty(json.user.generateId))
                {
                    SaveData.GenerateId = json.user.generateId;
                    PlayerPrefs.Save();
                    ShowLogGenerateID();

                    if (checkEndAction != null)
                    {
                        checkEndAction(true);
                    }
                }
                else
                {
                    ShowLogGenerateID();
                    if (checkEndAction != null)
                    {
                        checkEndAction(false);
                    }
                }
                // The result callback has already run by this point, so the scene change it starts
                // comes before the server time and the daily reset are stored.
                LoginTimeCheck(json.serverDateTime);
                // On registration the limited sale window always starts at the server time of the
                // first connection.
                SaveData.InstallLimitedSaleStartTime = json.serverDateTime.ToString();
            }, () =>
            {
                if (checkEndAction != null)
                {
                    checkEndAction(false);
                }
            });
        }
        else
        {
            // 二回目以降接続処理
            User.Login((json) =>
            {
                ShowLogGenerateID();
                Debug.Log("【ユーザーログイン】 成功");

                if (checkEndAction != null)
                {
                    checkEndAction(true);
                }
                LoginTimeCheck(json.serverDateTime);
                // A returning user keeps any sale start time already saved, so the window is not
                // restarted on each login.
                if (string.IsNullOrEmpty(SaveData.InstallLimitedSaleStartTime))
                {
                    SaveData.InstallLimitedSaleStartTime = json.serverDateTime.ToString();
                }
            }, () =>
            {
                ShowLogGenerateID();
                Debug.Log("<color=yellow>【ユーザーログイン】 失敗 : 接続環境とtbl_userに該当IDがあるかを確認する</color>");

                if (checkEndAction != null)
                {
                    checkEndAction(false);
                }
            });
            // These run right after the login request is sent, not in its callbacks. They use the
            // id already held locally.
            InstallReferrer.Initialize(User.GenerateId);
            InitializeFirebase(User.GenerateId);
            if (!string.IsNullOrEmpty(User.GenerateId))
            {
                SaveData.GenerateId = User.GenerateId;
            }
        }
    }

    private void ResisterAndLogin()
    {
        UserCheck((success) =>
        {
            // The overlay is hidden and Title loads even when login failed. An empty id is only
            // logged.
            Loading(false, 30f);

            if (string.IsNullOrEmpty(SaveData.GenerateId))
            {
                Debug.LogError("GenerateIDが空");
            }
            SceneChange.FadeInOut(SceneName.Title);
        });
    }

    private void LoginTimeCheck(string nowDate)
    {
        Debug.Log(nowDate);

        try
        {
            // A parse failure jumps to the catch block, so LastGetTime and the offset keep their
            // old values.
            LastGetTime = DateTime.Parse(nowDate);
            LastTimeFixCount = 0;
            if (string.IsNullOrEmpty(SaveData.NewPlayDaily))
            {
                // 初プレイ
                SaveData.NewPlayDaily = nowDate;
            }
            else
            {
                DateTime lastDay = DateTime.Parse(SaveData.NewPlayDaily);
                DateTime newDay = DateTime.Parse(nowDate);
                // Any part of the date being larger counts as a new day. Going from the last day
                // of one month to the first of the next, Day falls but Month rises, so the reset
                // still runs.
                if (lastDay.Year < newDay.Year || lastDay.Month < newDay.Month || lastDay.Day < newDay.Day)
                {
                    SaveData.NewPlayDaily = nowDate;

                    // All daily usage counters start again from zero on a new server day.
                    SaveData.DailyFreeBattleCount = 0;
                    SaveData.DailyBattleBoardCount = 0;

                    SaveData.DailyRacketLevelUpCount = 0;
                    SaveData.DailyGachaCount = 0;
                    SaveData.DailyGetDiamond = 0;
                    SaveData.DailyUseDiamond = 0;

                    SaveData.DailyGetCoin = 0;
                    SaveData.DailyUseCoin = 0;
                }
            }
        }
        catch
        {
            Debug.LogError("日付確認失敗");
        }
    }

    public IEnumerator SaleShopCheck(GameObject activeObje, Action saleOnAction = null)
    {
        // Once the limited sale has been bought, its shop entry stays hidden.
        if (SaveData.InstallLimitedSaleBuy == 1)
        {
            activeObje.gameObject.SetActive(false);
            yield break;
        }

        bool checkWaitEnd = false;
        bool loadSuccess = false;
        DateTime nowTime = DateTime.Now;
        bool getTimeSuccess = false;
        // Uses the estimated server time, not device time. If no server time has been received,
        // the entry is hidden and loadSuccess stays false.
        string serverDateTime = GetNowDateTime(out getTimeSuccess).ToString();

        if (getTimeSuccess)
        {
            nowTime = DateTime.Parse(serverDateTime);
            checkWaitEnd = true;
            loadSuccess = true;
        }
        else
        {
            checkWaitEnd = true;
            activeObje.gameObject.SetActive(false);
        }



        int count = 0;
        while (!checkWaitEnd)
        {
            count++;

            if (count >= 1000 || checkWaitEnd)
            {
                break;
            }
            yield return null;
        }

        if (loadSuccess)
        {
            SaleShopCheckAction(nowTime, activeObje, saleOnAction);
        }
        else
        {
            activeObje.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The sale entry is shown while nowTime is at most one day after InstallLimitedSaleStartTime.
    /// Example: a start of 12:00 keeps it visible until 12:00 the next day, inclusive. With no
    /// start time stored, it is hidden and saleOnAction does not run.
    /// </summary>
    public void SaleShopCheckAction(DateTime nowTime, GameObject activeObje, Action saleOnAction = null)
    {
        bool ac = false;

        if (!string.IsNullOrEmpty(SaveData.InstallLimitedSaleStartTime))
        {
            DateTime endTime = DateTime.Parse(SaveData.InstallLimitedSaleStartTime);
            endTime += new TimeSpan(1, 0, 0, 0);

            if (nowTime <= endTime)
            {
                ac = true;
            }
        }

        activeObje.gameObject.SetActive(ac);

        if (ac)
        {
            if (saleOnAction != null)
            {
                saleOnAction();
            }
        }
    }

    /// <summary>
    /// Sends the user id and a login event to Firebase Analytics. If Firebase dependencies are
    /// missing, it first tries to fix them. In that case initialize runs inside the task
    /// continuation, which is not bound to Unity's main thread. If the fix fails, it only logs an
    /// error.
    /// </summary>
    private void InitializeFirebase(string userId)
    {
        Action initialize = () =>
        {
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

            FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Google");

            FirebaseAnalytics.SetUserId(userId);

            FirebaseAnalytics.LogEvent(
              FirebaseAnalytics.EventLogin);
        };


        DependencyStatus dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus != DependencyStatus.Available)
        {
            FirebaseApp.FixDependenciesAsync().ContinueWith(task => {

                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == DependencyStatus.Available)
                {
                    initialize();
                }
                else
                {
                    Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            initialize();
        }
    }

    void OnLevelWasLoaded()
    {
    }

    /// <summary>
    /// Any exception, such as Instance not being set yet, is caught and logged, so callers never
    /// throw here.
    /// </summary>
    public static void Loading(bool active, float timeOut = 30f)
    {
        try
        {
            Instance.LoadingSet(active, timeOut);
        }
        catch
        {
            Debug.LogError("MainManagerのInstanceが空");

        }
    }

    /// <summary>
    /// Stops any earlier timeout first, so an old timer cannot hide an overlay that was just shown
    /// again. Showing the overlay starts a new timer that hides it after timeOut seconds.
    /// </summary>
    private void LoadingSet(bool active, float timeOut)
    {
        loadingObject.gameObject.SetActive(active);
        if (lodaingRoutine != null)
        {
            StopCoroutine(lodaingRoutine);
            lodaingRoutine = null;
        }

        if (active)
        {
            lodaingRoutine = StartCoroutine(LoadtingRoutine(timeOut));
        }
    }

    private IEnumerator LoadtingRoutine(float timeOut)
    {
        yield return new WaitForSeconds(timeOut);
        loadingObject.gameObject.SetActive(false);
    }


    void SetDialogAnimationData()
    {
        DialogOpenClose.dialogFrameOpenAnim = dialogAnim.dialogFrameOpenAnim;
        DialogOpenClose.dialogFrameCloseAnim = dialogAnim.dialogFrameCloseAnim;
        DialogOpenClose.dialogFilterOpenAnim = dialogAnim.dialogFilterOpenAnim;
        DialogOpenClose.dialogFilterCloseAnim = dialogAnim.dialogFilterCloseAnim;
    }

    public static void ShowLogGenerateID()
    {
        Debug.Log("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Pauses less than 5 seconds of play after the last save skip both the save and the
            // history send.
            if (PlayTime - SaveData.PlayTime >= 5.0f)
            {
                SaveData.PlayTime = playTime;

                HistoryCheck();
            }
        }
    }
    private void OnApplicationQuit()
    {
        // Quitting always saves and sends, with no 5-second threshold.
        SaveData.PlayTime = playTime;

        HistoryCheck();
    }

    public void HistoryCheck()
    {
        // Nothing is sent until a server date has been stored, which needs at least one successful
        // LoginTimeCheck.
        if (string.IsNullOrEmpty(SaveData.NewPlayDaily))
        {
            return;
        }

        int racketId = MstData.RacketIdFromMstNumber(SaveData.SelectRacketNumber);
        // Equipment string is id_level_skill. Example: racket 3 at level 2 with skill 1 gives
        // "3_2_1".
        string equipmentStatus = racketId.ToString() + "_" + SaveData.GetRacketLevel(racketId) + "_" + SaveData.GetRacketSkillLevel(racketId);
        BadmintonUser.UpdateUserData(
            equipmentStatus,
            null,
            null);
        GameHistory.DailyUserData(null, null);

        // Tutorial history is sent once. It needs the tutorial finished and a status above 10. The
        // status is raised to at least 100 first. The sent flag is set only in the success
        // callback, so a failed send is tried again on the next pause or quit.
        if (SaveData.TutorialEndHistorySend == 0)
        {
            if (SaveData.TutorialEnd == 1)
            {
                if (SaveData.TutorialStatusNum > 10)
                {
                    if (SaveData.TutorialStatusNum < 100)
                    {
                        SaveData.TutorialStatusNum = 100;
                    }

                    GameHistory.SendHstTutorial((json) =>
                    {
                        SaveData.TutorialEndHistorySend = 1;
                    }, null);
                }
            }
        }
    }


    /// <summary>
    /// Hides the failure dialog, shows loading with a 30-second timeout, and runs the same register
    /// or login flow as startup.
    /// </summary>
    public void RetryCommunicationButton()
    {
        communicationFailureDialog.gameObject.SetActive(false);
        Loading(true, 30f);
        ResisterAndLogin();
    }

    public void GameEndButton()
    {
        Application.Quit();
    }

    public void PlayTimeReset()
    {
        playTime = 0;
    }
}
