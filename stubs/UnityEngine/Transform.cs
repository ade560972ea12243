// Unity エンジンの代役 (stand-in for the Unity engine): Transform, RectTransform
// 位置だけ親から積む (ワールド位置 = 親のワールド位置 + ローカル位置)。回転と拡大は積まない。
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// 位置・回転・大きさと親子のつながり
    /// </summary>
    public partial class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary> 回転 (親と積まないのでローカルの回転と同じ) </summary>
        public Quaternion rotation { get; set; }

        public Vector3 localEulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return localEulerAngles; }
            set { localEulerAngles = value; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        /// <summary>
        /// worldPosition の方を向く
        /// </summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// 親を付け替える。worldPositionStays ならワールド位置を保つ。アクティブが変われば Awake/OnEnable/OnDisable が届く。
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.ActiveChanged(gameObject, before);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform != null)
            {
                List<Transform> siblings = parentTransform.children;
                siblings.Remove(this);
                siblings.Insert(Math.Min(Math.Max(index, 0), siblings.Count), this);
            }
        }

        /// <summary>
        /// 子を順に回す (foreach (Transform child in transform))
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// UI の四角 (代役では中心を基準にした大きさと位置だけ持つ。どの GameObject もこれを持つ)
    /// </summary>
    public partial class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary> 親の中での位置 (代役では localPosition の x, y) </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary> 自分の座標での四角 (中心が原点) </summary>
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
