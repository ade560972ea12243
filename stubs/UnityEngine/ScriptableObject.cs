// Unity エンジンの代役 (stand-in for the Unity engine): ScriptableObject
using System;

namespace UnityEngine
{
    /// <summary>
    /// シーンに置かないデータのアセット
    /// </summary>
    public partial class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.objectName = type.Name;
            return so;
        }
    }
}
