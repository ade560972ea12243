// Unity エンジンの代役 (stand-in for the Unity engine): Input (ポインタは host やテストが SetPointer で決める)
namespace UnityEngine
{
    /// <summary>
    /// 入力 (マウス/タッチ一つ)
    /// </summary>
    public static partial class Input
    {
        static bool pressed;

        /// <summary> 前のフレームの終わりに押されていたか </summary>
        static bool wasPressed;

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

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed && !wasPressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !pressed && wasPressed;
        }

        /// <summary>
        /// フレームの終わりに押していたかを覚える
        /// </summary>
        internal static void EndFrame()
        {
            wasPressed = pressed;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            pressed = false;
            wasPressed = false;
        }
    }
}
