// Unity エンジンの代役 (stand-in for the Unity engine): スクリプトに付ける属性
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public partial class SerializeField : Attribute
    {
    }
}
