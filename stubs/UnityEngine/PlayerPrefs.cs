// Unity エンジンの代役 (stand-in for the Unity engine): PlayerPrefs
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// 端末に残す設定値。環境変数 GAME_DATA_DIR (なければ ~/.game-data) の PlayerPrefs.json に、
    /// Save で書き出す。初めて使うときに読み込む。
    /// </summary>
    public static partial class PlayerPrefs
    {
        /// <summary> 値 (long, double, string のいずれか)。null はまだ読み込んでいない。 </summary>
        static Dictionary<string, object> values;

        internal static string DataDirectory
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return string.IsNullOrEmpty(dir)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data")
                    : dir;
            }
        }

        static string FilePath { get { return Path.Combine(DataDirectory, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(FilePath)))
                        {
                            values[pair.Key] = ((JValue)pair.Value).Value;
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// 読み込んだ値を忘れる (テスト用。Engine.Reset が呼ぶ)。次に使うときファイルから読み直す。
        /// </summary>
        internal static void ResetMemory()
        {
            values = null;
        }

        public static void SetInt(string key, int value) { Values[key] = (long)value; }
        public static void SetFloat(string key, float value) { Values[key] = (double)value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is long l ? (int)l : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object v) && v is double d ? (float)d : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        /// <summary>
        /// 値をファイルに書き出す
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(DataDirectory);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }
}
