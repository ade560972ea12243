// Unity エンジンの代役 (stand-in for the Unity engine): ScriptableObject
namespace UnityEngine
{
    /// <summary>
    /// シーンに置かないデータのアセット
    /// </summary>
    public partial class ScriptableObject : Object
    {
    }
}
