// Unity エンジンの代役 (stand-in for the Unity engine): 代役だけの入口 Engine。
// シーンの登録と読み込み、フレームを進める (1 フレーム = 1/60 秒 × Time.timeScale、眠らない)、
// Destroy と Instantiate の中身、コールバックの中の例外の扱い。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// エンジンの役をする入口 (host とテストが使う)
    /// </summary>
    public static partial class Engine
    {
        /// <summary>
        /// 登録されたシーン: 名前、番号、一番上に置く部品の型、シーンファイルの持つ値を入れる処理
        /// </summary>
        class SceneEntry
        {
            public string name;
            public int buildIndex;
            public Type[] rootComponents;
            public Action<IReadOnlyList<Component>> setup;
        }

        static readonly List<SceneEntry> scenes = new List<SceneEntry>();

        /// <summary> フレームの終わりに読み込むシーン (非同期なら AsyncOperation 付き) </summary>
        static readonly List<(SceneEntry scene, AsyncOperation op)> loads = new List<(SceneEntry, AsyncOperation)>();

        /// <summary> Destroy されて、壊す時刻を待つもの </summary>
        static readonly List<(Object obj, double time)> doomed = new List<(Object, double)>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static Scene activeScene;

        /// <summary> コールバック (Awake, Update, コルーチン...) の中で投げられた例外。ループは止まらない。 </summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary> Application.Quit か Quit が呼ばれたか </summary>
        public static bool HasQuit { get; private set; }

        /// <summary>
        /// シーンを登録する。読み込むと型ごとに一番上の GameObject (型の名前、アクティブ) を作り、参照のフィールドを埋め、
        /// setup を呼んでから Awake/OnEnable を送る。
        /// </summary>
        public static void RegisterScene(string name, int buildIndex, Type[] rootComponents, Action<IReadOnlyList<Component>> setup = null)
        {
            scenes.Add(new SceneEntry { name = name, buildIndex = buildIndex, rootComponents = rootComponents, setup = setup });
        }

        /// <summary>
        /// 1 フレーム進める: 通信の返事を待ち、時間を進め、物理、Start、Update、コルーチン、LateUpdate、
        /// フレームの終わりの Destroy とシーンの読み込み (フレームの外で LoadScene したシーンも、次の Step の終わりに読み込む)
        /// </summary>
        public static void Step()
        {
            WWW.WaitPending();
            Time.Advance();
            // Physics advances once per frame by the whole Time.deltaTime, unlike Unity, which
            // steps physics in fixed increments of Time.fixedDeltaTime that can run zero, one or
            // several times in a frame.
            Rigidbody.Simulate(Time.deltaTime);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    if (mb.Send("Start") is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.finished && c.Ready)
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.finished);
            SendAll("LateUpdate");
            DestroyDue();
            LoadPending();
            DestroyDue();
        }

        /// <summary>
        /// seconds 秒分 (60 フレーム毎秒) 進める
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.FrameSeconds);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// テスト用: すべての GameObject を壊し、読み込んだシーンを忘れ、時間・入力・PlayerPrefs (メモリ上) を戻す。
        /// 登録したシーンは残す。
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            doomed.Clear();
            loads.Clear();
            Resources.loaded.Clear();
            activeScene = default(Scene);
            Time.Reset();
            Input.Reset();
            Random.Reset();
            Screen.SetResolution(1080, 1920, true);
            PlayerPrefs.ResetMemory();
            Exceptions.Clear();
            HasQuit = false;
        }

        /// <summary>
        /// アプリを終える: OnApplicationQuit を送り、PlayerPrefs を書く
        /// </summary>
        public static void Quit()
        {
            SendAll("OnApplicationQuit");
            PlayerPrefs.Save();
            HasQuit = true;
        }

        /// <summary>
        /// アプリが裏に回る (paused) か戻る: OnApplicationFocus と OnApplicationPause を送る
        /// </summary>
        public static void Pause(bool paused)
        {
            if (paused)
            {
                SendAll("OnApplicationFocus", false);
                SendAll("OnApplicationPause", true);
            }
            else
            {
                SendAll("OnApplicationPause", false);
                SendAll("OnApplicationFocus", true);
            }
        }

        /// <summary>
        /// コールバックの中の例外を Unity のようにログに出して残す
        /// </summary>
        internal static void Report(Exception e)
        {
            Debug.LogException(e);
            Exceptions.Add(e);
        }

        /// <summary>
        /// 有効でアクティブな MonoBehaviour にメッセージを送る (Update などは Start の後から)
        /// </summary>
        static void SendAll(string message, params object[] args)
        {
            bool afterStart = message == "Update" || message == "LateUpdate";
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.live && (mb.started || !afterStart))
                {
                    mb.Send(message, args);
                }
            }
        }

        // ---- アクティブの切り替え ----

        /// <summary>
        /// go のアクティブ (階層で) が before から変わったら、子ごと Awake/OnEnable か OnDisable を送る
        /// </summary>
        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool now = go.activeInHierarchy;
            if (!before && now)
            {
                Activate(go);
            }
            else if (before && !now)
            {
                Deactivate(go);
            }
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    mb.Wake();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>
        /// OnDisable を送り、コルーチンを止める
        /// </summary>
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Sleep();
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
            {
                doomed.Add((obj, Time.timeD + t));
            }
        }

        /// <summary>
        /// 時刻の来たものを壊す (フレームの終わり)
        /// </summary>
        static void DestroyDue()
        {
            Predicate<(Object obj, double time)> isDue = d => d.time <= Time.timeD + 1e-6;
            List<(Object obj, double time)> due;
            while ((due = doomed.FindAll(isDue)).Count > 0)
            {
                doomed.RemoveAll(isDue);
                foreach ((Object obj, double time) d in due)
                {
                    DestroyNow(d.obj);
                }
            }
        }

        /// <summary>
        /// 今すぐ壊す: OnDisable、(Awake 済みなら) OnDestroy を送り、== null になる
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                Kill(go);
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here, whereas Unity refuses it and
                // logs an error.
                if (c is Transform)
                {
                    return;
                }
                Kill(c);
                c.owner.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Kill(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.Sleep();
                mb.StopAllCoroutines();
                if (mb.awoken)
                {
                    mb.Send("OnDestroy");
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- シーン ----

        internal static AsyncOperation RequestLoad(object nameOrIndex, AsyncOperation op)
        {
            SceneEntry scene = scenes.Find(s => nameOrIndex is int i ? s.buildIndex == i : s.name == (string)nameOrIndex);
            if (scene == null)
            {
                Debug.LogError("Scene '" + nameOrIndex + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            loads.Add((scene, op));
            return op;
        }

        /// <summary>
        /// 頼まれたシーンを順に読み込む (読み込み中の Awake などで頼まれたものは次のフレームの終わりに回す)
        /// </summary>
        static void LoadPending()
        {
            (SceneEntry scene, AsyncOperation op)[] pending = loads.ToArray();
            loads.Clear();
            foreach ((SceneEntry scene, AsyncOperation op) in pending)
            {
                Load(scene);
                if (op != null)
                {
                    op.isDone = true;
                }
            }
        }

        /// <summary>
        /// 今のシーンの物を (DontDestroyOnLoad 以外) 壊し、新しいシーンを作って Awake/OnEnable、
        /// (最初のシーンでなければ) OnLevelWasLoaded を送る
        /// </summary>
        static void Load(SceneEntry scene)
        {
            bool first = activeScene.name == null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.dontDestroy && !go.prefab)
                {
                    DestroyNow(go);
                }
            }
            activeScene = new Scene { name = scene.name, buildIndex = scene.buildIndex };
            List<Component> roots = new List<Component>();
            foreach (Type type in scene.rootComponents)
            {
                GameObject go = new GameObject(type.Name);
                go.held = true;
                roots.Add(go.AddComponent(type));
            }
            foreach (Component root in roots)
            {
                Fill(root, roots, false);
            }
            scene.setup?.Invoke(roots);
            foreach (Component root in roots)
            {
                root.gameObject.held = false;
            }
            foreach (Component root in roots)
            {
                if (root.gameObject.activeInHierarchy)
                {
                    Activate(root.gameObject);
                }
            }
            foreach (MonoBehaviour mb in first ? new MonoBehaviour[0] : behaviours.ToArray())
            {
                if (!mb.destroyed && mb.owner.activeInHierarchy)
                {
                    mb.Send("OnLevelWasLoaded", scene.buildIndex);
                }
            }
        }

        // ---- シーンファイルの代わりに参照を埋める ----

        /// <summary>
        /// ゲームの型か (エンジンや .NET の型でない)
        /// </summary>
        static bool IsGameType(Type t)
        {
            string assembly = t.Assembly.GetName().Name;
            return t.Assembly != typeof(Object).Assembly && t.Assembly != typeof(object).Assembly
                && !assembly.StartsWith("System") && !assembly.StartsWith("Newtonsoft");
        }

        /// <summary>
        /// Unity が保存するフィールド (public か [SerializeField]、static・readonly・[NonSerialized] でない)
        /// </summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        /// <summary>
        /// シーンファイルが埋めるはずの参照のうち、まだ null のものを埋める: シーン (やプレハブ) の部品に合う型があればそれ、
        /// なければ子に作る空の代わり (その代わりも同じように埋める)。配列とリストは空のもの、文字列は空文字。
        /// プレハブは外を指せないので、プレハブにないゲームの部品は null のまま。
        /// </summary>
        internal static void Fill(Component component, List<Component> own, bool prefab)
        {
            // Null references to engine objects are filled here with newly made placeholder
            // objects or components, unlike Unity, where a serialized reference left unassigned in
            // a scene stays null. Code that checks such a field for null will therefore find a
            // live object under this stub.
            Fill(component, new Filling { own = own, prefab = prefab, chain = new List<Component> { component } }, component.gameObject, 0);
        }

        /// <summary>
        /// 埋めている途中の情報: シーン (プレハブ) の部品、プレハブか、いま埋めている代わりの連なり (型が巡っても止まるように)
        /// </summary>
        class Filling
        {
            public List<Component> own;
            public bool prefab;
            public List<Component> chain;
        }

        static void Fill(object target, Filling filling, GameObject holder, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!IsGameType(f.DeclaringType) || !IsSerialized(f))
                {
                    continue;
                }
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (t == typeof(string))
                {
                    f.SetValue(target, value ?? string.Empty);
                }
                else if (t.IsArray)
                {
                    f.SetValue(target, value ?? Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(target, value ?? Activator.CreateInstance(t));
                }
                else if (typeof(Object).IsAssignableFrom(t))
                {
                    if (ReferenceEquals(value, null))
                    {
                        f.SetValue(target, Placeholder(t, f.Name, filling, holder));
                    }
                }
                else if (t.IsClass && t.IsSerializable && IsGameType(t) && depth < 4)
                {
                    value = value ?? JsonUtility.Create(t);
                    f.SetValue(target, value);
                    Fill(value, filling, holder, depth + 1);
                }
            }
        }

        /// <summary>
        /// 型 t の参照の代わりを用意する
        /// </summary>
        static Object Placeholder(Type t, string fieldName, Filling filling, GameObject holder)
        {
            if (t == typeof(GameObject))
            {
                return NewChild(fieldName, holder);
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                Component found = filling.chain.FindLast(c => t.IsInstanceOfType(c)) ?? filling.own.Find(c => t.IsInstanceOfType(c) && !(c is Transform));
                if (found != null || t.IsAbstract || filling.prefab && IsGameType(t))
                {
                    return found;
                }
                // 枠の子に置く (transform.parent をいじっても持ち主に響かないように)
                GameObject go = NewChild(fieldName, NewChild(fieldName, holder));
                if (typeof(Transform).IsAssignableFrom(t))
                {
                    return go.transform;
                }
                Component component = go.AddComponent(t);
                if (IsGameType(t))
                {
                    filling.chain.Add(component);
                    Fill(component, filling, go, 0);
                    filling.chain.RemoveAt(filling.chain.Count - 1);
                }
                return component;
            }
            if (t.IsAbstract || t == typeof(Object))
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = fieldName;
            return asset;
        }

        static GameObject NewChild(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// 型の名前 (完全名か短い名前) から部品の型を探す
        /// </summary>
        internal static Type FindType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.FullName == typeName || t.Name == typeName) && typeof(Component).IsAssignableFrom(t))
                    {
                        return t;
                    }
                }
            }
            throw new TypeLoadException("Component type not found: " + typeName);
        }

        // ---- Instantiate ----

        /// <summary>
        /// 複製を作る。GameObject (Component ならその GameObject) を子と部品ごと写し (フィールドは Unity が保存するものを
        /// 浅く写し、写した範囲の中を指す参照は写しに付け替える)、アクティブなら Awake/OnEnable を送る。
        /// </summary>
        internal static Object Copy(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.transform.localPosition = source.transform.position;
            root.held = false;
            if (root.activeInHierarchy)
            {
                Activate(root);
            }
            return map[original];
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.held = true;
            go.active = source.active;
            go.tag = source.tag;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    if (copy is MonoBehaviour mb)
                    {
                        behaviours.Add(mb);
                    }
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject c = CopyTree(child.gameObject, map);
                c.transform.SetParent(go.transform, false);
                c.held = false;
            }
            return go;
        }

        /// <summary>
        /// 部品のフィールドを写す (エンジンの型は [NonSerialized] 以外すべて、ゲームの型は Unity が保存するもの)
        /// </summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                if (f.IsNotSerialized || f.IsInitOnly || IsGameType(f.DeclaringType) && !IsSerialized(f))
                {
                    continue;
                }
                f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
            }
        }

        /// <summary>
        /// 値を写す: 写した範囲の Object は写しに、配列とリストは新しく、[Serializable] のクラスは中身ごと写す
        /// </summary>
        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            Type t = value.GetType();
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (t.IsClass && t.IsSerializable && !(value is string) && !(value is Delegate) && depth < 4)
            {
                object copy = memberwiseClone.Invoke(value, null);
                foreach (FieldInfo f in Fields(t))
                {
                    f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
