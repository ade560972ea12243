// Firebase SDK の代役 (stand-in for Firebase and Firebase.Analytics): 依存関係はいつも揃っていて、
// アナリティクスへの送信は記録して表示するだけ。
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
    }

    public class FirebaseApp
    {
        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }

        public static Task<DependencyStatus> FixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";
        public const string EventLogin = "login";

        /// <summary>
        /// 送られた内容 (テストが読む)
        /// </summary>
        public static readonly List<string> Logged = new List<string>();

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Record("SetAnalyticsCollectionEnabled " + enabled);
        }

        public static void SetUserProperty(string name, string property)
        {
            Record("SetUserProperty " + name + " " + property);
        }

        public static void SetUserId(string userId)
        {
            Record("SetUserId " + userId);
        }

        public static void LogEvent(string name)
        {
            Record("LogEvent " + name);
        }

        static void Record(string line)
        {
            Logged.Add(line);
            Debug.Log("Firebase: " + line);
        }
    }
}
