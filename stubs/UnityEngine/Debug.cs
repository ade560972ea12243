// Unity エンジンの代役 (stand-in for the Unity engine): Debug (ログは標準出力へ 1 行ずつ)
using System;

namespace UnityEngine
{
    /// <summary>
    /// ログ出力
    /// </summary>
    public static partial class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
        }
    }
}
