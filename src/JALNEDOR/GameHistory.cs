/*
 * Records gameplay and economy events on the game server. Each static method posts one record
 * through JsonController to an endpoint named after the action, built by Url.GameHistory. Every
 * record carries the player's SaveData.GenerateId, a debug flag, the app version and the platform
 * ID. Most methods first ask SaveData.SendHistoryCheck and send nothing when it returns true;
 * InsertVideo and the SendHstTutorial overload that takes a step number send without that check.
 * The optional success and failure callbacks are handed to JsonController, and the methods keep no
 * reference to it and return nothing.
 */
using UnityEngine;
using System;
using JALNEDOR.Json;
namespace JALNEDOR
{
    /// <summary>
    /// VideoTitleArray holds four labels in the same order as VideoType, whose values start at 1,
    /// so the label for a type sits at index (int)type - 1; for example RacketLevelUp (4) maps to
    /// index 3.
    /// </summary>
    public class GameHistory
    {
        /// <summary>
        /// ビデオの名称
        /// </summary>
        static public string[] VideoTitleArray = { "ログインボーナスおかわり", "リザルトコインおかわり", "ダイア付与リングの生成", "ラケットレベルアップ" };
        /// <summary>
        /// ビデオタイプ
        /// </summary>
        public enum VideoType
        {
            /// <summary>
            /// ボーナスブースト
            /// </summary>
            LoginBonusBoost = 1,
            /// <summary>
            /// リザルトブースト
            /// </summary>
            ResultCoinBoost = 2,
            /// <summary>
            /// ダイヤ獲得リング
            /// </summary>
            DiamondRingGenerate = 3,
            /// <summary>
            /// ラケットレベルアップ
            /// </summary>
            RacketLevelUp = 4,
        }
        /// <summary>
        /// フリー戦
        /// </summary>
        static public void InsertBattleFree(int enemy_id, int result, int play_time, int game_select_time, int old_medal, int get_medal, int all_medal, int get_coin, int all_coin, string user_racket_data, Action<JsonBase> success = null, Action failure = null)
        {
            // A true result means skip: history is sent only when SendHistoryCheck returns false.
            //履歴送信をしない場合返す
            if (SaveData.SendHistoryCheck())
            {

                // Returning here also skips the callbacks, so neither success nor failure runs
                // when sending is turned off; a caller waiting on one of them would wait forever.
                return;
            }
            // Arguments after the callbacks alternate field name and value. The free battle record
            // also carries the current language, and fills sub_int with 0 and sub_string with an
            // empty string because this method has no such parameters.
            new JsonController<JsonBase>(Url.GameHistory("InsertBattleFree"), success, failure, "generate_id", SaveData.GenerateId, "enemy_id", enemy_id, "result", result, "play_time", play_time, "game_select_time", game_select_time, "old_medal", old_medal, "get_medal", get_medal, "all_medal", all_medal, "get_coin", get_coin, "all_coin", all_coin, "user_racket_data", user_racket_data, "language", Language.NowLanguage.ToString(), "sub_int", 0, "sub_string", string.Empty, "debug", GameController.IsDebug ? 1 : 0, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }
        /// <summary>
        /// 掲示板バトル
        /// </summary>
        static public void InsertBattleBoard(int board_id, int result, int play_time, int player_level, int get_coin, int all_coin, string user_racket_data, Action<JsonBase> success = null, Action failure = null)
        {
            //履歴送信をしない場合返す
            if (SaveData.SendHistoryCheck())
            {

                return;
            }
            // Same layout as the free battle record, but it is identified by board_id and carries
            // the player's level instead of enemy and medal figures; the sub fields are again
            // fixed at 0 and empty.
            new JsonController<JsonBase>(Url.GameHistory("InsertBattleBoard"), success, failure, "generate_id", SaveData.GenerateId, "board_id", board_id, "result", result, "play_time", play_time, "player_level", player_level, "get_coin", get_coin, "all_coin", all_coin, "user_racket_data", user_racket_data, "language", Language.NowLanguage.ToString(), "sub_int", 0, "sub_string", string.Empty, "debug", GameController.IsDebug ? 1 : 0, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }

        /// <summary>
        /// ダイヤ得物
        /// </summary>
        static public void InsertDiamondGet(string type_name, int type_id, int get_num, int rest_num, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            //履歴送信をしない場合返す
            if (SaveData.SendHistoryCheck())
            {
                
                return;
            }
            // Diamond records leave out the language field that battle records carry, and pass the
            // caller's sub_int and sub_string through unchanged.
            new JsonController<JsonBase>(Url.GameHistory("InsertDiamondGet"), success, failure, "generate_id", SaveData.GenerateId, "type_id", type_id, "type_name", type_name, "get_num", get_num, "rest_num", rest_num, "debug", GameController.IsDebug ? 1 : 0, "sub_int", sub_int, "sub_string", sub_string, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }

        /// <summary>
        /// ダイヤ消費
        /// </summary>
        static public void InsertDiamondUse(string type_name, int type_id, int use_num, int rest_num, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            //履歴送信をしない場合返す
            if (SaveData.SendHistoryCheck())
            {
                
                return;
            }
            // Mirrors InsertDiamondGet with use_num in place of get_num, so a gain and a spend are
            // told apart by the endpoint they reach.
            new JsonController<JsonBase>(Url.GameHistory("InsertDiamondUse"), success, failure, "generate_id", SaveData.GenerateId, "type_name", type_name, "type_id", type_id, "use_num", use_num, "rest_num", rest_num, "debug", GameController.IsDebug ? 1 : 0, "sub_int", sub_int, "sub_string", sub_string, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }
		
		  /// <summary>
		  /// 動画再生
		  /// </summary>
		  static public void InsertVideo(string type_name, int type_id, int get_type, int get_num, int play_level, int play_count, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            // There is no SendHistoryCheck gate here, so video records are posted even when the
            // other history methods return early.
            new JsonController<JsonBase>(Url.GameHistory("InsertVideo"), success, failure, "generate_id", SaveData.GenerateId, "type_name", type_name, "type_id", type_id, "get_type", get_type, "get_num", get_num, "play_level", play_level, "play_count", play_count, "debug", GameController.IsDebug ? 1 : 0, "sub_int", sub_int, "sub_string", sub_string, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }

        /// <summary>
        /// ガチャ
        /// </summary>
        static public void InsertGacha(int gacha_id, int racket_id, int racket_skill_level, int gacha_count, int use_num, int rest_num, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            //履歴送信をしない場合返す
            if (SaveData.SendHistoryCheck())
            {
                
                return;
            }
            // gacha_id, racket_id and racket_skill_level describe the pull, while gacha_count,
            // use_num and rest_num are forwarded exactly as the caller supplies them, with no
            // checks.
            new JsonController<JsonBase>(Url.GameHistory("InsertGacha"), success, failure, "generate_id", SaveData.GenerateId, "gacha_id", gacha_id, "racket_id", racket_id, "racket_skill_level", racket_skill_level, "gacha_count", gacha_count, "use_num", use_num, "rest_num", rest_num, "sub_int", sub_int, "sub_string", sub_string, "debug", GameController.IsDebug ? 1 : 0, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }

        /// <summary>
        /// サーバーに送る日次データ
        /// </summary>
        static public void DailyUserData(Action<JsonBase> success = null, Action failure = null)
        {
            //履歴送信をしない場合返す
            if (SaveData.SendHistoryCheck())
            {
                
                return;
            }

            // Unlike the per-event methods, every value here is read from SaveData at call time.
            // That covers the daily counters for battles, racket upgrades, gacha, and coin and
            // diamond flow, plus insert_date from SaveData.NewPlayDaily. If those counters are
            // reset before this call, the record carries the reset values.
            new JsonController<JsonBase>(Url.GameHistory("DailyUserData"), success, failure, "generate_id", SaveData.GenerateId, "free_battle", SaveData.DailyFreeBattleCount, "board_battle", SaveData.DailyBattleBoardCount, "racket_strengthen", SaveData.DailyRacketLevelUpCount, "gacha_count", SaveData.DailyGachaCount, "get_diamond", SaveData.DailyGetDiamond, "use_diamond", SaveData.DailyUseDiamond, "get_coin", SaveData.DailyGetCoin, "use_coin", SaveData.DailyUseCoin, "sub_int", 0, "sub_string", string.Empty, "debug", GameController.IsDebug ? 1 : 0, "app_ver", Application.version, "platform", SaveData.PlatformID, "insert_date", SaveData.NewPlayDaily);
        }


        /// <summary>
        /// チュートリアルBtn毎
        /// </summary>
        public static void SendHstTutorial(int tutorial_number, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            // This overload posts to the same SendHstTutorial endpoint as the parameterless one.
            // It takes the step number and sub fields from the caller and skips the
            // SendHistoryCheck gate.
            new JsonController<JsonBase>(Url.GameHistory("SendHstTutorial"), success, failure, "generate_id", SaveData.GenerateId, "tutorial_number", tutorial_number, "sub_int", sub_int, "sub_string", sub_string, "debug", GameController.IsDebug ? 1 : 0, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }

        /// <summary>
        /// 広告DLセール
        /// </summary>
        static public void InsertDailySale(int get_type, int get_id, int count, int use_type, int use_num , int rest_num, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            //履歴送信をしない場合返す
            if (SaveData.SendHistoryCheck())
            {

                return;
            }
            // Posts the caller's six figures plus sub_int and sub_string unchanged; only the
            // identity, debug, version and platform fields are added here.
            new JsonController<JsonBase>(Url.GameHistory("InsertDailySale"), success, failure, "generate_id", SaveData.GenerateId, "get_type", get_type, "get_id", get_id, "count", count, "use_type", use_type, "use_num", use_num, "rest_num", rest_num, "sub_int", sub_int, "sub_string", sub_string, "debug", GameController.IsDebug ? 1 : 0, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }

        /// <summary>
        /// チュートリアル進行状況
        /// </summary>
        public static void SendHstTutorial(Action<JsonBase> success = null, Action failure = null)
        {
            //履歴送信をしない場合返す
            if (SaveData.SendHistoryCheck())
            {
                return;
            }
            // Reads the step from SaveData.TutorialStatusNum at call time, so it reports whatever
            // progress is saved at that moment; the sub fields are fixed at 0 and empty.
            new JsonController<JsonBase>(Url.GameHistory("SendHstTutorial"), success, failure, "generate_id", SaveData.GenerateId, "tutorial_number", SaveData.TutorialStatusNum, "sub_int", 0, "sub_string", string.Empty, "debug", GameController.IsDebug ? 1 : 0, "app_ver", Application.version, "platform", SaveData.PlatformID);
        }
    }
}
