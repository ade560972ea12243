// Unity エンジンの代役 (stand-in for the Unity engine): UnityEngine.Object
// 壊された Object は Unity と同じく == null で null と等しくなる。
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// エンジンが扱うものすべての基底
    /// </summary>
    public partial class Object
    {
        [NonSerialized] internal string objectName = string.Empty;

        /// <summary> Destroy で壊されたか </summary>
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        /// <summary> Component は GameObject の名前を返す </summary>
        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// 複製を作る。GameObject と Component は子と部品ごと写し、写した範囲の中を指す参照は写しに付け替える。
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Copy(original);
        }

        /// <summary>
        /// フレームの終わり (t 秒後ならその時) に壊す
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        /// <summary>
        /// シーンを読み込んでも消えないようにする (一番上の GameObject ごと)
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// アクティブな GameObject の部品から型の合うものを集める
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }
    }
}
