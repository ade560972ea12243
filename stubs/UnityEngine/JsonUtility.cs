// Unity エンジンの代役 (stand-in for the Unity engine): JsonUtility (Newtonsoft.Json に任せる)
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// JSON との変換。Unity の決まりどおり、public か [SerializeField] のフィールドだけを扱い (プロパティ、static、
    /// readonly、[NonSerialized] は扱わない)、入れ子の型は [Serializable] のものだけ。引数なしのコンストラクタが
    /// ない型は、コンストラクタを呼ばずに作る。
    /// </summary>
    public static partial class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
        };

        /// <summary>
        /// Newtonsoft also accepts a top-level JSON array or primitive for T, unlike Unity's
        /// FromJson, which requires the JSON to represent an object type.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }

        /// <summary>
        /// 型 type のものを作る (引数なしのコンストラクタがなければ、コンストラクタを呼ばずに)
        /// </summary>
        internal static object Create(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// Unity の決まりでフィールドを選ぶ
        /// </summary>
        class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                foreach (FieldInfo f in Engine.Fields(objectType))
                {
                    if (Engine.IsSerialized(f) && IsSerializableType(f.FieldType))
                    {
                        members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType)
                {
                    contract.DefaultCreator = () => Create(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }

            /// <summary>
            /// Unity が JSON にする型か (基本の型、文字列、列挙、[Serializable] の型と、その配列や List)
            /// </summary>
            static bool IsSerializableType(Type type)
            {
                if (type.IsArray)
                {
                    // Through this recursion, jagged arrays and lists of lists are accepted,
                    // unlike Unity's serializer, which skips nested collections.
                    return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    return type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(type.GetGenericArguments()[0]);
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string))
                {
                    return true;
                }
                return !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);
            }
        }
    }
}
