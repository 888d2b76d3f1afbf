// Stand-in for the Unity engine's player loop, scenes and messages. Host-side only: play/ and the
// tests register scene builders, load scenes and run frames through this class; the game never
// calls it. A frame, 60 a second: key edges, Start, FixedUpdate and the physics step (when time
// runs), Update, due coroutines and Invokes, LateUpdate, OnGUI (once per key pressed, then
// Repaint), due Destroys and a requested scene load, then time advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Where Debug.Log, print, scene loads and exceptions go, with the game time.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions thrown by the game's scripts, as Unity's console would list them.</summary>
        public static readonly List<string> Exceptions = new List<string>();
        /// <summary>What OnGUI drew in the last frame's Repaint pass, one line a control.</summary>
        public static List<string> LastGui = new List<string>();
        public static bool HasQuit { get; internal set; }

        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        static readonly List<Tuple<Object, double>> destroys = new List<Tuple<Object, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static long serials;
        static int pendingLoad = -1;
        internal static double time;
        internal static long frame;

        public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

        /// <summary>Back to a fresh start: no objects, time 0, default input, screen and settings,
        /// PlayerPrefs kept in the given file.</summary>
        public static void Reset(string playerPrefsFile)
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); Exceptions.Clear(); LastGui = new List<string>();
            time = 0; frame = 0; pendingLoad = -1; HasQuit = false;
            Time.timeScale = 1;
            Application.loadedLevel = 0; Application.loadedLevelName = "";
            Physics.Reset(); Input.Reset(); GUI.Reset(); Screen.Reset(); QualitySettings.Reset(); Random.Reset();
            AudioListener.volume = 1;
            PlayerPrefs.Open(playerPrefsFile);
        }

        internal static void Print(string message) { Output(string.Format("[{0,7:0.00}] {1}", time, message)); }

        internal static long Register(GameObject go) { objects.Add(go); return ++serials; }
        internal static List<GameObject> SceneObjects() { return objects; }

        /// <summary>Takes an object (and its children) out of the scene: a prefab, never found or updated.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go)) { g.isPrefab = true; objects.Remove(g); }
            return go;
        }

        /// <summary>Any scene object by name, active or not.</summary>
        public static GameObject FindAny(string name) { return objects.FirstOrDefault(g => g.name == name && !g.destroyed); }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
        }

        internal static bool Live(GameObject go)
        {
            return go != null && !go.isPrefab && !go.markedForDestroy && go.activeInHierarchy;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToList())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour) yield return (MonoBehaviour)c;
        }

        // ---------------- messages ----------------

        static MethodInfo Method(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && (args < 0 || x.GetParameters().Length == args));
            return methods[key] = m;
        }

        /// <summary>Calls a message on a component by name, any visibility; an exception is logged
        /// as Unity's console would and the frame goes on. Returns what the method returned.</summary>
        public static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            return m == null ? null : Invoke(c, m, args);
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static void LogException(Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" at ")) ?? "";
            string line = e.GetType().Name + ": " + e.Message + " " + where.Trim();
            Exceptions.Add(line);
            Print(line);
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            if (Live(go))
                foreach (Component c in go.components.ToList())
                {
                    MethodInfo m = Method(c.GetType(), name, -1);
                    if (m == null || m.GetParameters().Length > 1) continue;
                    received = true;
                    ParameterInfo[] ps = m.GetParameters();
                    object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(value, ps[0].ParameterType) };
                    IEnumerator routine = Invoke(c, m, args) as IEnumerator;
                    if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Print("SendMessage " + name + " has no receiver!");
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && (type.IsPrimitive || type.IsEnum)) return System.Convert.ChangeType(value, type);
            return value;
        }

        /// <summary>A behaviour enabled while the others get the message gets it from the next frame.</summary>
        static void Broadcast(string name)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled).ToList())
                if (b.enabled && b.started && Live(b.gameObject) && !b.destroyed) Call(b, name);
        }

        // ---------------- objects: creation, activation, destruction ----------------

        internal static void Added(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !building && Live(c.gameObject)) Awake(b);
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        static void AwakeAll(IEnumerable<GameObject> gos)
        {
            foreach (GameObject go in gos.ToList())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour && Live(go) && !go.isPrefab) Awake((MonoBehaviour)c);
        }

        internal static void Activated(GameObject go)
        {
            if (!building && !go.isPrefab) AwakeAll(Hierarchy(go).Where(g => g.activeInHierarchy));
        }

        internal static void Deactivated(GameObject go)
        {
            coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t <= 0)
            {
                obj.markedForDestroy = true;
                GameObject go = obj as GameObject;
                if (go != null) foreach (GameObject g in Hierarchy(go)) g.markedForDestroy = true;
            }
            destroys.Add(Tuple.Create(obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                foreach (GameObject g in Hierarchy(go).ToList())
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (comp != null && !(comp is Transform))
            {
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        /// <summary>Instantiate: the object and its children copied; components made anew with their
        /// public fields copied, references into the original's hierarchy pointing into the copy's.</summary>
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<GameObject> made = new List<GameObject>();
            GameObject root = CloneTree(source, null, map, made);
            root.name = source.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            AwakeAll(made);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
        {
            GameObject copy = new GameObject(source.name);
            made.Add(copy);
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(n);
                    map[c] = n;
                }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map, made);
            if (!source.activeSelf) copy.SetActive(false);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Only public, non-readonly instance fields not marked NonSerialized are copied.
            // Unity's Instantiate also copies private fields marked SerializeField.
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value.GetType().IsSerializable && !(value is Type))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        // ---------------- coroutines and Invoke ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { LogException(e); co.done = true; return; }
            object current = co.routine.Current;
            co.waitFor = current as Coroutine;
            WaitForSeconds wait = current as WaitForSeconds;
            // Any yielded value other than a Coroutine or WaitForSeconds resumes on the next frame
            // after Update, so WaitForEndOfFrame and WaitForFixedUpdate act like null here. Unity
            // resumes them at the end of the frame or after FixedUpdate.
            co.resumeTime = wait != null ? time + wait.seconds : 0;
            co.resumeFrame = frame + 1;
        }

        internal static void QueueInvoke(MonoBehaviour owner, string name, float t) { invokes.Add(Tuple.Create(owner, name, time + t)); }

        static void RunCoroutinesAndInvokes()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || co.owner.markedForDestroy || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (frame < co.resumeFrame || time < co.resumeTime - 1e-6 || (co.waitFor != null && !co.waitFor.done)) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Tuple<MonoBehaviour, string, double> inv in invokes.ToList())
            {
                if (time < inv.Item3 - 1e-6) continue;
                invokes.Remove(inv);
                if (!inv.Item1.destroyed && !inv.Item1.gameObject.markedForDestroy) Call(inv.Item1, inv.Item2);
            }
        }

        // ---------------- scenes ----------------

        internal static void RequestLoad(int index) { pendingLoad = index; }
        internal static int SceneIndex(string name)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes) if (s.Value.Key == name) return s.Key;
            return -1;
        }

        /// <summary>Loads a scene at once, as the editor opens one: every object not kept on load
        /// goes, the builder makes the scene's objects, Awake runs for them in creation order, then
        /// OnLevelWasLoaded(index) for every active object.</summary>
        public static void LoadScene(int index)
        {
            if (!scenes.ContainsKey(index)) { Print("Level " + index + " is not in the build"); return; }
            foreach (GameObject go in objects.Where(g => !g.transform.root.gameObject.keepOnLoad).ToList()) DestroyNow(go);
            coroutines.RemoveAll(co => co.owner.destroyed);
            invokes.RemoveAll(inv => inv.Item1.destroyed);
            destroys.RemoveAll(d => d.Item1.destroyed);
            Physics.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            Print("loaded scene " + index + " \"" + scenes[index].Key + "\"");
            int first = objects.Count;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            AwakeAll(objects.Skip(first));
            foreach (GameObject go in objects.ToList())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour && Live(go)) Call(c, "OnLevelWasLoaded", index);
        }

        public static void LoadScene(string name)
        {
            int index;
            LoadScene(int.TryParse(name, out index) ? index : SceneIndex(name));
        }

        // ---------------- the frame ----------------

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !HasQuit; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            Input.BeginFrame();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.awoken && b.enabled && Live(b.gameObject) && !b.destroyed)
                {
                    b.started = true;
                    IEnumerator routine = Call(b, "Start") as IEnumerator;
                    if (routine != null) StartCoroutine(b, routine);
                }
            if (Time.timeScale > 0)
            {
                // This stub runs one FixedUpdate and one physics step per frame, of the frame's
                // deltaTime. Unity runs FixedUpdate on its own fixed timestep, 0.02 s by default,
                // zero or more times per frame.
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Broadcast("Update");
            RunCoroutinesAndInvokes();
            Broadcast("LateUpdate");
            foreach (KeyCode key in Input.KeysDown())
            {
                // Only a KeyDown event per key and then one Repaint reach OnGUI in this stub.
                // Unity also sends mouse events and a Layout event before each event.
                Event.current = new Event { type = EventType.KeyDown, keyCode = key };
                OnGUI();
            }
            Event.current = new Event { type = EventType.Repaint };
            GUI.lines = new List<string>();
            OnGUI();
            LastGui = GUI.lines;
            GUI.lines = null;
            foreach (Tuple<Object, double> d in destroys.ToList())
                if (time >= d.Item2 - 1e-6) { destroys.Remove(d); if (!d.Item1.destroyed) DestroyNow(d.Item1); }
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadScene(index);
            }
            time += Time.deltaTime;
        }

        static void OnGUI()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && b.started && Live(b.gameObject) && !b.destroyed && Method(b.GetType(), "OnGUI", 0) != null)
                {
                    GUI.BeginCall();
                    Call(b, "OnGUI");
                }
        }
    }
}
