// Unity エンジンの代役 (stand-in for the Unity engine): UnityEngine.Events
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// 登録された処理をまとめて呼ぶイベント。シーンファイルがないので、シーンで結ばれた (永続の) 処理はない。
    /// </summary>
    [System.Serializable]
    public partial class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        /// <summary> シーンで結ばれた処理の数 (代役ではいつも 0) </summary>
        public int GetPersistentEventCount() { return 0; }
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
