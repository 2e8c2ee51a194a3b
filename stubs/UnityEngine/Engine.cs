// A plain stand-in for the Unity engine: the player loop, the registry of live objects, Instantiate and Destroy, scenes and
// Resources as the host registers them. Engine is the face the host (host/) and the tests use; the game's code never names it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class PendingInvoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due, rate;
            internal int frame;
        }

        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        /// <summary>The behaviours that are enabled on active objects (their OnEnable ran), in creation order: the ones a frame runs.</summary>
        static readonly List<MonoBehaviour> running = new List<MonoBehaviour>();
        static readonly Comparer<MonoBehaviour> byCreation = Comparer<MonoBehaviour>.Create((a, b) => a.created.CompareTo(b.created));
        static int created;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> resourceBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static List<GameObject> loadingObjects;
        static int assetDepth;
        static string pendingScene;
        static bool inFrame;
        internal static bool inFixedStep;
        static float fixedAccumulator;
        internal static string activeScene = "";

        /// <summary>Run by SceneManager after a scene is built and awake (the network manager listens).</summary>
        internal static event Action<string> SceneLoaded;
        /// <summary>Run at the start of each frame, before the scripts (the network stand-in delivers its messages here).</summary>
        internal static event Action FrameStarted;
        /// <summary>Run by Reset, so that each part of the stand-in clears its own state.</summary>
        internal static event Action Resetting;

        /// <summary>Where Debug.Log lines go; the host writes them to standard output.</summary>
        public static Action<string> LogOutput = Console.WriteLine;
        /// <summary>Every line logged since the last Reset.</summary>
        public static readonly List<string> LogLines = new List<string>();
        /// <summary>The folder PlayerPrefs and Application.dataPath use.</summary>
        public static string DataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void RegisterResource(string path, Func<GameObject> build) { resourceBuilders[path] = build; }

        /// <summary>Builds a prefab: the objects made in build are assets, which never run and are only copied by Instantiate.</summary>
        public static T Asset<T>(Func<T> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        public static IEnumerable<GameObject> LiveObjects() => live.ToArray();

        /// <summary>Safe from other threads, as Unity's log is (a socket or mail callback may log).</summary>
        internal static void Log(string line)
        {
            lock (LogLines)
            {
                LogLines.Add(line);
                LogOutput?.Invoke(line);
            }
        }

        /// <summary>Destroys every object and clears the stand-in's state: a fresh engine, as at process start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in live.ToArray()) if (!g.destroyed) MarkDestroyed(g);
            live.Clear();
            behaviours.Clear();
            running.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            scenes.Clear();
            resourceBuilders.Clear();
            resources.Clear();
            LogLines.Clear();
            pendingScene = null;
            activeScene = "";
            fixedAccumulator = 0f;
            inFrame = false;
            Time.Reset();
            Random.InitState(0);
            Input.Reset();
            PlayerPrefs.Reload();
            Resetting?.Invoke();
        }

        // ---------------------------------------------------------------- the player loop

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            FrameStarted?.Invoke();
            foreach (MonoBehaviour mb in Running())
            {
                if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
            }
            fixedAccumulator += Time.frameDelta;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1E-05f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                inFixedStep = true;
                CallAll("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                inFixedStep = false;
            }
            CallAll("Update");
            RunInvokes();
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) c.done = true;
                else if (c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            CallAll("LateUpdate");
            GUI.BeginFrame();
            CallAll("OnGUI");
            GUI.EndFrame();
            ProcessDestroys();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
            inFrame = false;
            Time.time += Time.frameDelta;
        }

        static MonoBehaviour[] Running() => running.ToArray();

        static void Add(MonoBehaviour mb)
        {
            mb.created = ++created;
            behaviours.Add(mb);
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started && Runs(mb)) Call(mb, message);
            }
        }

        static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                pendingDestroys.Remove(d);
                DestroyNow(d.Key);
            }
            behaviours.RemoveAll(b => b.destroyed);
            running.RemoveAll(b => b.destroyed);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke i in invokes.ToArray())
            {
                if (i.due > Time.time || i.frame >= Time.frameCount) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0f) i.due += i.rate;
                else invokes.Remove(i);
                if (!CallByName(i.owner, i.method, null, false))
                {
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                }
            }
        }

        // ---------------------------------------------------------------- messages by name

        /// <summary>Sends a message to every running script, as the legacy network messages are sent.</summary>
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.awoken && Runs(mb)) Call(mb, message, args);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
                }
            }
            methodCache[key] = found;
            return found;
        }

        internal static bool Call(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        /// <summary>SendMessage and Invoke: a method of that name with no parameter, or with one when a value is given.</summary>
        internal static bool CallByName(MonoBehaviour mb, string method, object value, bool withValue)
        {
            if (withValue && value != null && FindMethod(mb.GetType(), method, 1) != null) return Call(mb, method, value);
            return Call(mb, method);
        }

        // ---------------------------------------------------------------- creation, activation, destruction

        internal static void Created(GameObject g)
        {
            if (assetDepth > 0) { g.isAsset = true; return; }
            live.Add(g);
            loadingObjects?.Add(g);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.go.isAsset || !(c is MonoBehaviour mb)) return;
            Add(mb);
            if (loadingObjects == null && c.go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.enableCalled = true;
                int at = running.BinarySearch(mb, byCreation);
                if (at < 0) running.Insert(~at, mb);
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            int at = running.BinarySearch(mb, byCreation);
            if (at >= 0) running.RemoveAt(at);
            Call(mb, "OnDisable");
        }

        static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
            {
                foreach (GameObject d in Subtree(child.go)) yield return d;
            }
        }

        internal static void ActivationChanged(GameObject g, bool wasActive)
        {
            Physics.Changed();
            if (g.isAsset || loadingObjects != null) return;
            bool now = g.activeInHierarchy;
            if (now == wasActive) return;
            foreach (GameObject d in Subtree(g))
            {
                if (now != d.activeInHierarchy) continue;
                foreach (Component c in d.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (now) Wake(mb);
                    else Disable(mb);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go.isAsset || !mb.awoken || !mb.go.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else Disable(mb);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                if (g.isAsset) return;
                foreach (GameObject d in Subtree(g))
                {
                    foreach (Component c in d.components)
                    {
                        if (c is MonoBehaviour mb && mb.enableCalled && d.activeInHierarchy) Disable(mb);
                    }
                }
                foreach (GameObject d in Subtree(g))
                {
                    foreach (Component c in d.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                    }
                }
                if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
                MarkDestroyed(g);
            }
            else if (obj is Component c && !(c is Transform) && !c.go.isAsset)
            {
                if (c is MonoBehaviour mb)
                {
                    if (c.go.activeInHierarchy) Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.go.components.Remove(c);
                c.destroyed = true;
                Physics.Changed();
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            Physics.Changed();
            foreach (GameObject d in Subtree(g))
            {
                d.destroyed = true;
                foreach (Component c in d.components) c.destroyed = true;
                live.Remove(d);
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g != null) g.transform.root.go.keptOnLoad = true;
        }

        internal static IEnumerable<T> FindActive<T>() where T : Object
        {
            foreach (GameObject g in live.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (g is T self) yield return self;
                foreach (Component c in g.components.ToArray())
                {
                    if (!c.destroyed && c is T found) yield return found;
                }
            }
        }

        // ---------------------------------------------------------------- Instantiate

        /// <summary>
        /// Copies a whole hierarchy as Unity does: new objects whose constructors run, serialized fields (public or
        /// [SerializeField], not [NonSerialized]) copied, and references to objects inside the copy pointed at the copies.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            GameObject copy = CloneObject(source, map, made);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            Transform t = copy.transform;
            t.localPos = source.transform.localPos;
            t.localRot = source.transform.localRot;
            t.localScl = source.transform.localScl;
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (assetDepth == 0 && loadingObjects == null)
            {
                foreach (GameObject g in made)
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
                    }
                }
            }
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<GameObject> made)
        {
            GameObject copy = new GameObject(source.name) { active = source.active, layer = source.layer, tag = source.tag };
            made.Add(copy);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
                if (!copy.isAsset && cc is MonoBehaviour mb) Add(mb);
            }
            foreach (Transform child in source.transform.children)
            {
                if (child.destroyed) continue;
                GameObject childCopy = CloneObject(child.go, map, made);
                Transform ct = childCopy.transform;
                ct.parentTransform = copy.transform;
                copy.transform.children.Add(ct);
                ct.localPos = child.localPos;
                ct.localRot = child.localRot;
                ct.localScl = child.localScl;
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            bool marked = t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
            return t.IsValueType ? t.Assembly == typeof(Engine).Assembly || marked : marked;
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), t.GetElementType(), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, t.GetGenericArguments()[0], map));
                return copy;
            }
            object deep = Activator.CreateInstance(t, true);
            CopyFields(value, deep, map);
            return deep;
        }

        // ---------------------------------------------------------------- scenes and resources

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            pendingScene = name;
        }

        /// <summary>Runs as part of a frame: a Destroy called while the scene wakes takes effect once it is awake.</summary>
        static void LoadSceneNow(string name)
        {
            bool wasInFrame = inFrame;
            inFrame = true;
            foreach (GameObject g in live.ToArray())
            {
                if (!g.destroyed && g.transform.parentTransform == null && !g.keptOnLoad) DestroyNow(g);
            }
            pendingDestroys.RemoveAll(d => d.Key == null);
            activeScene = name;
            List<GameObject> made = new List<GameObject>();
            loadingObjects = made;
            try { scenes[name](); }
            finally { loadingObjects = null; }
            foreach (GameObject g in made)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
                }
            }
            SceneLoaded?.Invoke(name);
            ProcessDestroys();
            inFrame = wasInFrame;
        }

        internal static GameObject LoadResource(string path)
        {
            if (resources.TryGetValue(path, out GameObject found)) return found;
            if (!resourceBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            found = Asset(build);
            resources[path] = found;
            return found;
        }
    }
}
