// Firebase SDK の代役 (stand-in for Firebase and Firebase.Analytics): 依存関係はいつも揃っていて、
// アナリティクスへの送信は表示するだけ。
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

        /// <summary>
        /// Every Analytics call above only writes a log line through here, whereas the real SDK
        /// sends the data to Firebase Analytics.
        /// </summary>
        static void Record(string line)
        {
            Debug.Log("Firebase: " + line);
        }
    }
}
