// Stand-in for the Unity engine's player loop: it keeps the loaded scene, sends the script
// messages by name (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy),
// runs coroutines and Invoke on scaled time, copies and destroys objects and loads scenes.
// No rendering, physics, navigation or sound. The start (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float resumeAt;
            public int steppedFrame;
        }

        class Delayed
        {
            public MonoBehaviour owner;
            public Object target;
            public string method;
            public float due;
        }

        // The build settings: index, name and the code that builds the scene, as the engine's
        // loading would.
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static string DataPath { get; private set; } = Path.Combine(Path.GetTempPath(), "unity-host");
        public static bool QuitRequested { get; private set; }
        public static Scene ActiveScene { get; private set; }
        public static int FrameCount { get; private set; }

        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static readonly List<Touch> nextTouches = new List<Touch>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Delayed> delayed = new List<Delayed>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static AsyncOperation loading;
        static int pendingScene = -1;
        static bool building, inFrame;

        // Starts afresh: no scene, time 0, and the PlayerPrefs kept under dataPath.
        public static void Reset(string dataPath)
        {
            DataPath = dataPath;
            Directory.CreateDirectory(Path.Combine(dataPath, "Data"));
            objects.Clear();
            routines.Clear();
            delayed.Clear();
            doomed.Clear();
            keys.Clear();
            nextKeys.Clear();
            nextTouches.Clear();
            touches = new Touch[0];
            Log.Clear();
            Errors.Clear();
            loading = null;
            pendingScene = -1;
            QuitRequested = false;
            FrameCount = 0;
            Time.Reset();
            AudioListener.pause = false;
            Application.targetFrameRate = -1;
            GUI.drawn.Clear();
            Gizmos.drawn.Clear();
            SceneManager.ClearHandlers();
            PlayerPrefs.Load();
        }

        //--------------------------------------------------------------------- scene objects
        internal static void Register(GameObject go) => objects.Add(go);

        public static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed).ToList();

        // Takes an object and its children out of the scene: a prefab gets no messages and is
        // not found, but can be copied with Instantiate.
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform)
            {
                MakePrefab(child.gameObject);
            }
            return go;
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in SceneObjects().Where(g => g.activeInHierarchy))
            {
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                found.AddRange(go.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
            }
            return found;
        }

        internal static Component AddComponent(GameObject go, Type type, bool send)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (go.GetComponent(need.m_Type0) == null)
                {
                    AddComponent(go, need.m_Type0, send);
                }
            }
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (send && c is Behaviour b && Live(go) && go.activeInHierarchy)
            {
                Wake(b);
            }
            return c;
        }

        static bool Live(GameObject go) => !building && !go.prefab && !go.destroyed;

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.onEnableSent && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableSent = true;
                Call(b, "OnEnable");
            }
        }

        static void Activate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                Wake(b);
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.onEnableSent)
                {
                    b.onEnableSent = false;
                    Call(b, "OnDisable");
                }
                routines.RemoveAll(r => r.owner == (object)b);
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!Live(go) || was == go.activeInHierarchy)
            {
                return;
            }
            if (was)
            {
                Deactivate(go);
            }
            else
            {
                Activate(go);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!Live(b.gameObject) || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else if (b.onEnableSent)
            {
                b.onEnableSent = false;
                Call(b, "OnDisable");
            }
        }

        internal static void ChildrenChanged(Transform t)
        {
            if (t != null && Live(t.gameObject) && t.gameObject.activeInHierarchy)
            {
                Send(t.gameObject, "OnTransformChildrenChanged");
            }
        }

        //--------------------------------------------------------------------- messages
        static MethodInfo Find(Type type, string name, int count)
        {
            if (!methods.TryGetValue((type, name, count), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
                }
                methods[(type, name, count)] = m;
            }
            return m;
        }

        // Calls a method of a component by name, private too, as the engine calls messages; an
        // exception is logged and play goes on. Returns what the method returned.
        public static object Call(Component target, string name, params object[] args)
        {
            args ??= new object[0];
            MethodInfo m = Find(target.GetType(), name, args.Length) ?? (args.Length > 0 ? Find(target.GetType(), name, 0) : null);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Sends a message to every script of an active object, as the engine does for contacts
        // and editor callbacks.
        public static void Send(GameObject go, string message, params object[] args)
        {
            if (go.activeInHierarchy)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!b.destroyed)
                    {
                        Call(b, message, args);
                    }
                }
            }
        }

        static void SendAll(string message, bool startedOnly = true)
        {
            foreach (GameObject go in SceneObjects())
            {
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                {
                    if (!b.destroyed && b.isActiveAndEnabled && (b.started || !startedOnly))
                    {
                        Call(b, message);
                    }
                }
            }
        }

        //--------------------------------------------------------------------- the frame
        public static void Frames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                Frame();
            }
        }

        // One frame of 1/60 s: Start, Update, Invoke, coroutines, scene loading, LateUpdate,
        // OnGUI, then the destroyed objects go.
        public static void Frame()
        {
            FrameCount++;
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            touches = nextTouches.ToArray();
            nextTouches.Clear();
            Time.Advance();
            GUI.drawn.Clear();
            inFrame = true;
            foreach (GameObject go in SceneObjects())
            {
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                {
                    if (!b.destroyed && !b.started && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
            // No FixedUpdate is sent and physics never steps; Unity calls FixedUpdate on a fixed
            // time step, zero or more times before each Update.
            SendAll("Update");
            foreach (Delayed d in delayed.Where(d => d.due <= Time.time).ToList())
            {
                delayed.Remove(d);
                if (d.owner != null)
                {
                    Call(d.owner, d.method);
                }
                else if (d.target != null)
                {
                    DestroyNow(d.target);
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.steppedFrame < FrameCount && Ready(r))
                {
                    Step(r);
                }
            }
            if (loading != null)
            {
                // Progress climbs by 0.15 a frame, capped at 0.9, and the scene is built once it
                // has reached 0.9 with activation allowed; in Unity progress follows the actual
                // loading work.
                loading.progress = Math.Min(0.9f, loading.progress + 0.15f);
                if (loading.progress >= 0.9f && loading.allowSceneActivation)
                {
                    AsyncOperation done = loading;
                    loading = null;
                    Load(done.scene);
                    done.progress = 1;
                    done.isDone = true;
                }
            }
            SendAll("LateUpdate");
            // OnGUI is sent once a frame; Unity sends it at least twice, for layout and repaint,
            // and again for each input event.
            SendAll("OnGUI");
            inFrame = false;
            Flush();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        // Destroys what Destroy marked during the frame.
        static void Flush()
        {
            foreach (Object o in doomed.ToList())
            {
                DestroyNow(o);
            }
            doomed.Clear();
        }

        //--------------------------------------------------------------------- input
        public static void PressKey(KeyCode key) => nextKeys.Add(key);
        public static void Touch(Touch touch) => nextTouches.Add(touch);

        //--------------------------------------------------------------------- coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static bool Ready(Routine r)
        {
            switch (r.wait)
            {
                case WaitForSeconds w: return Time.time >= r.resumeAt;
                case AsyncOperation op: return op.isDone;
                // Anything else that is yielded, a nested Coroutine included, resumes on the next
                // frame; Unity waits for a yielded Coroutine to finish before resuming.
                default: return true;
            }
        }

        static void Step(Routine r)
        {
            r.steppedFrame = FrameCount;
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || r.owner.destroyed)
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            if (r.wait is WaitForSeconds w)
            {
                r.resumeAt = Time.time + w.seconds;
            }
        }

        // Stops the coroutine running that very enumerator.
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator body) =>
            routines.RemoveAll(r => r.owner == (object)owner && r.body == body);

        internal static void Invoke(MonoBehaviour owner, string method, float time) =>
            delayed.Add(new Delayed { owner = owner, method = method, due = Time.time + time });

        //--------------------------------------------------------------------- copy and destroy
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            building = wasBuilding;
            if (Live(copy) && copy.activeInHierarchy)
            {
                Activate(copy);
            }
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isStatic = source.isStatic };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.SetParent(parent, false);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = AddComponent(copy, c.GetType(), false);
                if (made is Behaviour b)
                {
                    b.enabled = ((Behaviour)c).enabled;
                }
                map[c] = made;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // The engine's own bookkeeping (messages sent, owner, parent) is not copied.
            Type[] engine = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
            for (Type t = from.GetType(); !engine.Contains(t); t = t.BaseType)
            {
                // Every instance field is copied, private and unserialized ones too; Unity's
                // Instantiate copies only serialized fields, and the copy's other fields keep
                // their initial values.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        // Field values of a copy: references into the copied objects point at the copies;
        // arrays, lists and serializable classes are copied, as the engine's serializer does.
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            Type t = value.GetType();
            if (value is Object)
            {
                return value;
            }
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Remap(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Host).Assembly)
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(value, copy, map);
                return copy;
            }
            // Anything else, such as a Dictionary or a HashSet, ends up as the same object in the
            // original and the copy; in Unity a copy does not share such an object with its
            // original.
            return value;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null)
            {
                return;
            }
            if (delay > 0)
            {
                delayed.Add(new Delayed { target = obj, due = Time.time + delay });
            }
            else if (inFrame)
            {
                doomed.Add(obj);
            }
            else
            {
                // Outside a frame the object goes at once; Unity's Destroy always waits until the
                // end of the current frame, and only DestroyImmediate acts at once.
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }
                if (Live(go) && go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                foreach (Component c in go.components.ToList())
                {
                    DestroyNow(c);
                }
                go.destroyed = true;
                Transform parent = go.transform.parentTransform;
                parent?.children.Remove(go.transform);
                ChildrenChanged(parent);
                objects.Remove(go);
                return;
            }
            Component comp = (Component)obj;
            if (comp is Behaviour b && Live(comp.gameObject))
            {
                if (b.onEnableSent)
                {
                    b.onEnableSent = false;
                    Call(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
            }
            routines.RemoveAll(r => r.owner == (object)comp);
            delayed.RemoveAll(d => d.owner == (object)comp);
            comp.destroyed = true;
            if (!(comp is Transform))
            {
                comp.gameObject.components.Remove(comp);
            }
        }

        //--------------------------------------------------------------------- scenes
        internal static int SceneIndex(string name) => Scenes.FindIndex(s => s.name == name);

        // Loads a scene at the end of this frame (at once outside a frame).
        internal static void LoadScene(int index)
        {
            if (inFrame)
            {
                pendingScene = index;
            }
            else
            {
                Load(index);
            }
        }

        internal static AsyncOperation LoadSceneAsync(int index)
        {
            loading = new AsyncOperation { scene = index };
            return loading;
        }

        // The old scene's objects are destroyed, the new one is built and woken, then sceneLoaded.
        public static void Load(int index)
        {
            // Every root object is destroyed, and nothing is kept across the load; Unity keeps
            // objects marked with DontDestroyOnLoad.
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null))
            {
                DestroyNow(go);
            }
            objects.Clear();
            routines.Clear();
            delayed.Clear();
            ActiveScene = new Scene { name = Scenes[index].name, buildIndex = index };
            building = true;
            try
            {
                Scenes[index].build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && g.activeSelf))
            {
                Activate(go);
            }
            SceneManager.Loaded(ActiveScene);
        }

        //--------------------------------------------------------------------- quit
        // OnApplicationQuit, then the scene's objects are destroyed, then the prefs are written.
        internal static void Quit()
        {
            SendAll("OnApplicationQuit", false);
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null))
            {
                DestroyNow(go);
            }
            PlayerPrefs.Save();
            QuitRequested = true;
        }
    }
}
