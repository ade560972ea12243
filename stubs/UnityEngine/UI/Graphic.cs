// Unity エンジンの代役 (stand-in for the Unity engine): UI の Graphic, VertexHelper, Text, Image
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// UI に描かれる部品の基底
    /// </summary>
    public abstract partial class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary> 描く頂点を作る (代役では描かないので呼ばれない) </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }

    /// <summary>
    /// Graphic が作る頂点の入れ物
    /// </summary>
    public partial class VertexHelper
    {
        public void Clear() { }
    }

    /// <summary>
    /// 文字
    /// </summary>
    public partial class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    /// <summary>
    /// 画像
    /// </summary>
    public partial class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        float fill = 1f;

        /// <summary> 塗る割合 (0〜1) </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}
