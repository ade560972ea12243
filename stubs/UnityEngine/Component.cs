// Unity エンジンの代役 (stand-in for the Unity engine): Component, Behaviour
using System;

namespace UnityEngine
{
    /// <summary>
    /// GameObject に付く部品
    /// </summary>
    public partial class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        internal override string GetName() { return owner.name; }
        internal override void SetName(string value) { owner.name = value; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
    }

    /// <summary>
    /// 有効・無効を切り替えられる部品
    /// </summary>
    public partial class Behaviour : Component
    {
        internal bool isEnabled = true;

        /// <summary>
        /// 切り替えると、アクティブな GameObject の上なら OnEnable/OnDisable が届く
        /// </summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                // Only a MonoBehaviour gets a callback here. Disabling any other Behaviour just
                // flips the flag, whereas in Unity, disabling an AudioSource also stops its sound.
                if (this is MonoBehaviour mb && owner.activeInHierarchy)
                {
                    if (value)
                    {
                        mb.Wake();
                    }
                    else
                    {
                        mb.Sleep();
                    }
                }
            }
        }
    }
}
