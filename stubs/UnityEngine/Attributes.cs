// Unity エンジンの代役 (stand-in for the Unity engine): スクリプトに付ける属性 (代役では印だけ)
using System;

namespace UnityEngine
{
    /// <summary> private でもシーンに保存するフィールド </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public partial class SerializeField : Attribute
    {
    }

    /// <summary> インスペクタの見出し </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary> インスペクタで複数行の入力欄にする </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public partial class TextAreaAttribute : Attribute
    {
    }

    /// <summary> エディタでも動かす </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ExecuteInEditMode : Attribute
    {
    }
}
