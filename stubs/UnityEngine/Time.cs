// Unity エンジンの代役 (stand-in for the Unity engine): Time
// 1 フレームは決まった 1/60 秒 (眠らない)。Engine.Step が進める。
namespace UnityEngine
{
    /// <summary>
    /// フレームの時間
    /// </summary>
    public static partial class Time
    {
        /// <summary> 1 フレームの実時間 </summary>
        internal const float FrameSeconds = 1f / 60f;

        /// <summary> ゲーム時間 (誤差をためないよう double で持つ) </summary>
        internal static double timeD;

        internal static int frameCount;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// 1 フレーム進める
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = FrameSeconds;
            deltaTime = FrameSeconds * timeScale;
            timeD += deltaTime;
        }

        internal static void Reset()
        {
            timeD = 0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
        }
    }
}
