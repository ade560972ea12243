// Unity エンジンの代役 (stand-in for the Unity engine): Screen
namespace UnityEngine
{
    /// <summary>
    /// 画面の大きさ (縦長のスマートフォンの大きさから始まり、SetResolution で変わる)
    /// </summary>
    public static partial class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            SetResolution(width, height, fullscreen);
        }
    }
}
