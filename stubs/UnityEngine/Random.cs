// Unity エンジンの代役 (stand-in for the Unity engine): UnityEngine.Random
namespace UnityEngine
{
    /// <summary>
    /// 乱数 (実行を繰り返せるよう種は固定)
    /// </summary>
    public static partial class Random
    {
        static System.Random random = new System.Random(0);

        /// <summary> 種を初めに戻す (Engine.Reset) </summary>
        internal static void Reset() { random = new System.Random(0); }

        /// <summary> min 以上 max 未満の整数 </summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        /// <summary> min 以上 max 以下の小数 </summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)random.NextDouble(); }
    }
}
