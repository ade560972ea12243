// Unity エンジンの代役 (stand-in for the Unity engine): GameObject
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { objectName = name; }

        public Transform transform { get; internal set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active; } }
        public string tag { get; set; } = "Untagged";
        public void SetActive(bool value) { active = value; }
        public T GetComponent<T>() { return default(T); }
        public T AddComponent<T>() where T : Component { return null; }
    }
}
