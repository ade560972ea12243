// Unity エンジンの代役 (stand-in for the Unity engine): UnityEngine.EventSystems
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// UI 部品の基底
    /// </summary>
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        /// <summary>
        /// シーンで結ばれていない部品の代わりに、子の GameObject を作る
        /// </summary>
        internal GameObject NewChild(string childName)
        {
            GameObject child = new GameObject(childName);
            child.transform.SetParent(transform);
            return child;
        }
    }
}
