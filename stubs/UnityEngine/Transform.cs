// Unity エンジンの代役 (stand-in for the Unity engine): Transform, RectTransform
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get { return parentTransform; } set { } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void SetParent(Transform p) { }
        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }

    public partial class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }
}
