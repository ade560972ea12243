// Unity エンジンの代役 (stand-in for the Unity engine): Color, Rect
using System;

namespace UnityEngine
{
    /// <summary>
    /// RGBA の色 (各 0〜1)
    /// </summary>
    [Serializable]
    public partial struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    /// <summary>
    /// 位置と大きさを持つ矩形
    /// </summary>
    [Serializable]
    public partial struct Rect
    {
        /// <summary>
        /// These are plain public fields here. In Unity, x, y, width and height are properties over
        /// private fields.
        /// </summary>
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
