// Unity エンジンの代役 (stand-in for the Unity engine): Application, SystemLanguage, SystemInfo, QualitySettings
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// アプリの情報と操作
    /// </summary>
    public static partial class Application
    {
        /// <summary> OpenURL で開いたアドレス (順に) </summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>
        /// These are fixed values here, whereas Unity reads them from the project's player
        /// settings.
        /// </summary>
        public static string version { get { return "1.0.0"; } }
        public static string productName { get { return "Game"; } }
        public static string identifier { get { return "com.example.game"; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary> 端末の言語 (OS の言語が日本語なら Japanese、ほかは English) </summary>
        public static SystemLanguage systemLanguage
        {
            // This gives only Japanese or English. Unity reports the OS language from its full set
            // of SystemLanguage values.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
        }

        /// <summary> 今のシーンの名前 </summary>
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }

        /// <summary> アドレスを開く (代役では書き出して記録する) </summary>
        public static void OpenURL(string url)
        {
            // Nothing opens here. Unity hands the address to the operating system, which usually
            // opens it in the browser.
            Console.WriteLine("OpenURL: " + url);
            OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }

    public enum SystemLanguage
    {
        English = 10,
        Japanese = 22,
    }

    /// <summary>
    /// 端末の情報
    /// </summary>
    public static partial class SystemInfo
    {
        /// <summary> 端末の ID (データのフォルダごとに一度作って、フォルダの DeviceId.txt に残す) </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(PlayerPrefs.DataDirectory, "DeviceId.txt");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(PlayerPrefs.DataDirectory);
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }

        public static string deviceModel { get { return "Stand-in Device"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    /// <summary>
    /// 描画の品質の設定 (代役では値を持つだけ)
    /// </summary>
    public static partial class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
    }
}
