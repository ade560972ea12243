// Unity エンジンの代役 (stand-in for the Unity engine): Component, Behaviour
namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public partial class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }
}
