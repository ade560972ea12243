// Unity エンジンの代役 (stand-in for the Unity engine): Input (ポインタは host やテストが SetPointer で決める)
namespace UnityEngine
{
    /// <summary>
    /// 入力 (マウス/タッチ一つ)
    /// </summary>
    public static partial class Input
    {
        static bool pressed;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// 代役だけの入口: ポインタの位置と押しているかを決める (host の touch X Y / release)
        /// </summary>
        public static void SetPointer(Vector3 position, bool pressed)
        {
            mousePosition = position;
            Input.pressed = pressed;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && pressed;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            pressed = false;
        }
    }
}
