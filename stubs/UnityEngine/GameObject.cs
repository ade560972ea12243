// Unity エンジンの代役 (stand-in for the Unity engine): GameObject
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// シーンに置くもの。Transform と部品を持ち、アクティブかどうかを子に伝える。
    /// </summary>
    public sealed partial class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true;

        /// <summary> シーンを読み込んでも残るか (一番上の GameObject に付く) </summary>
        [NonSerialized] internal bool dontDestroy;

        /// <summary> Resources のプレハブ (どのシーンにも属さず、いつも非アクティブ) </summary>
        [NonSerialized] internal bool prefab;

        /// <summary> 組み立て中 (シーンの読み込みや複製の途中で、まだ Awake を送らない) </summary>
        [NonSerialized] internal bool held;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            objectName = name;
            // 代役ではどの GameObject も RectTransform を持つ (UI でも 3D でも同じに扱う)
            Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        /// <summary> GameObject 自身 (Component と同じ書き方ができる) </summary>
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string can be assigned as a tag here with no check, unlike Unity, which throws when
        /// the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && (parent == null ? !prefab && !held : parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// アクティブを切り替え、子を含めて Awake/OnEnable か OnDisable を送る
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, before);
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            if (component is Transform t)
            {
                transform = t;
            }
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// 部品を付ける。アクティブなら Awake と OnEnable がすぐ届く。
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return transform;
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            if (component is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (activeInHierarchy)
                {
                    mb.Wake();
                }
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// 自分と子孫 (深さ優先) のうちアクティブなものから部品を探す
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = activeInHierarchy ? GetComponent<T>() : default(T);
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// タグの合うアクティブな GameObject をすべて探す
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws for it.
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
