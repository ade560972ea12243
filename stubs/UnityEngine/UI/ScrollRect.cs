// Unity エンジンの代役 (stand-in for the Unity engine): UI の ScrollRect
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// 中身をずらして見せる枠 (代役では描かないので、位置の値を持つだけ)
    /// </summary>
    public partial class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// 中身が端を越えたときの動き
        /// </summary>
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped,
        }

        RectTransform contentRect;
        RectTransform viewportRect;

        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }

        /// <summary> 動かす中身 (シーンで結ばれていなければ子に作る) </summary>
        public RectTransform content
        {
            get { return contentRect != null ? contentRect : contentRect = (RectTransform)NewChild("Content").transform; }
            set { contentRect = value; }
        }

        /// <summary> 見える範囲 (シーンで結ばれていなければ子に作る) </summary>
        public RectTransform viewport
        {
            get { return viewportRect != null ? viewportRect : viewportRect = (RectTransform)NewChild("Viewport").transform; }
            set { viewportRect = value; }
        }
    }
}
