// Unity エンジンの代役 (stand-in for the Unity engine): Resources
// <実行ファイルのフォルダ>/Resources/<path>.json を読む。ScriptableObject は JsonUtility で埋め、
// GameObject のプレハブは {"name": "...", "active": true, "components": ["型名", ...], "fields": {...}, "children": [ ... ]}。
// Sprite・AudioClip・Texture などはファイルがなくても、その名前の空のものを返す。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Resources フォルダのアセット
    /// </summary>
    public static partial class Resources
    {
        /// <summary> 読んだアセット (同じパスと型には同じものを返す) </summary>
        internal static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        static Object Load(string path, Type type)
        {
            if (!loaded.TryGetValue((path, type), out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                string assetName = Path.GetFileName(path);
                if (type == typeof(GameObject))
                {
                    asset = File.Exists(file) ? Prefab(JObject.Parse(File.ReadAllText(file))) : null;
                }
                else if (typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    if (File.Exists(file))
                    {
                        asset = (Object)Activator.CreateInstance(type, true);
                        JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
                    }
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                }
                if (asset != null)
                {
                    asset.name = assetName;
                }
                loaded[(path, type)] = asset;
            }
            return asset;
        }

        /// <summary>
        /// プレハブを組み立てる (シーンの外の非アクティブなひな形。参照のフィールドはシーンと同じく埋める)
        /// </summary>
        static GameObject Prefab(JObject json)
        {
            List<Component> own = new List<Component>();
            GameObject root = Build(json, own);
            foreach (Component c in own)
            {
                Engine.Fill(c, own, true);
            }
            return root;
        }

        static GameObject Build(JObject json, List<Component> own)
        {
            GameObject go = new GameObject((string)json["name"] ?? "GameObject");
            go.prefab = true;
            go.active = (bool?)json["active"] ?? true;
            List<Component> added = new List<Component>();
            foreach (JToken typeName in json["components"] ?? new JArray())
            {
                added.Add(go.AddComponent(Engine.FindType((string)typeName)));
            }
            own.AddRange(added);
            // プレハブファイルが持つリストの参照: {"フィールド名": ["この GameObject の部品の型名", ...]}
            if (json["fields"] is JObject fields)
            {
                foreach (JProperty field in fields.Properties())
                {
                    foreach (Component c in added)
                    {
                        foreach (FieldInfo f in Engine.Fields(c.GetType()))
                        {
                            if (f.Name == field.Name)
                            {
                                IList list = (IList)Activator.CreateInstance(f.FieldType);
                                foreach (JToken typeName in field.Value)
                                {
                                    list.Add(added.Find(a => a.GetType() == Engine.FindType((string)typeName)));
                                }
                                f.SetValue(c, list);
                            }
                        }
                    }
                }
            }
            foreach (JToken child in json["children"] ?? new JArray())
            {
                GameObject c = Build((JObject)child, own);
                c.transform.SetParent(go.transform, false);
                c.prefab = false;
            }
            return go;
        }
    }
}
