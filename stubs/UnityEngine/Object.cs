// Unity エンジンの代役 (stand-in for the Unity engine): UnityEngine.Object
namespace UnityEngine
{
    public partial class Object
    {
        internal string objectName;
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return null; }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return null; }
        public static void Destroy(Object obj, float t = 0f) { }
        public static void DontDestroyOnLoad(Object target) { }
    }
}
