// The loop of the engine stand-in (not Unity API): objects, lifecycle messages, frames, the destroy queue and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        private static readonly Dictionary<string, Action> SceneRecipes = new Dictionary<string, Action>();
        private static readonly List<string> SceneNames = new List<string>();
        private static readonly Dictionary<string, Func<GameObject>> PrefabBuilders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static readonly List<GameObject> AllObjects = new List<GameObject>();
        private static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        private static readonly List<Object> DestroyQueue = new List<Object>();
        private static readonly List<AsyncOperation> SceneLoads = new List<AsyncOperation>();
        internal static readonly List<SceneData> Loaded = new List<SceneData>();
        private static readonly SceneData DontDestroyScene = new SceneData("DontDestroyOnLoad", -1);
        private static SceneData _activeScene = new SceneData("", -1);
        private static List<Component> _held;
        private static SceneData _buildingScene;
        private static bool _buildingAsset;
        private static int _serial;
        internal static int frameCount;

        static Engine()
        {
            Loaded.Add(_activeScene);
        }

        public static bool QuitRequested { get; internal set; }

        // The folder of the asset bundle loaded last, from which the host's recipe for a bundle's scene builds it.
        public static string LastLoadedBundle { get; internal set; }

        public static void RegisterScene(string name, Action build)
        {
            if (!SceneRecipes.ContainsKey(name))
            {
                SceneNames.Add(name);
            }
            SceneRecipes[name] = build;
        }

        public static void RegisterPrefab(string resourcesPath, Func<GameObject> build)
        {
            PrefabBuilders[resourcesPath] = build;
            Prefabs.Remove(resourcesPath);
        }

        public static void Reset()
        {
            foreach (GameObject go in AllObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            AllObjects.Clear();
            Behaviours.Clear();
            DestroyQueue.Clear();
            SceneLoads.Clear();
            Prefabs.Clear();
            Loaded.Clear();
            Coroutine.StopEverything();
            _held = null;
            _buildingScene = null;
            _buildingAsset = false;
            _activeScene = new SceneData("", -1);
            Loaded.Add(_activeScene);
            frameCount = 0;
            Time.time = 0f;
            UnityEngine.Random.InitState(0);
            PlayerPrefs.Forget();
            LastLoadedBundle = null;
            QuitRequested = false;
        }

        public static void Frame()
        {
            frameCount++;
            // A queued load, with or without activation allowed from the start, completes in one
            // step at the start of the next frame here, whereas an asynchronous load in Unity may
            // take several frames.
            while (SceneLoads.Count > 0 && SceneLoads[0].frame < frameCount)
            {
                AsyncOperation load = SceneLoads[0];
                if (!load.allowSceneActivation)
                {
                    break;
                }
                SceneLoads.RemoveAt(0);
                Load(load.sceneName, load.mode);
                load.done = true;
            }
            foreach (Behaviour b in Behaviours.ToArray())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    IEnumerator routine = Send(b, "Start") as IEnumerator;
                    if (routine != null && b is MonoBehaviour)
                    {
                        ((MonoBehaviour)b).StartCoroutine(routine);
                    }
                }
            }
            Contacts();
            SendToStarted("Update");
            Coroutine.Step();
            SendToStarted("LateUpdate");
            while (DestroyQueue.Count > 0)
            {
                Object o = DestroyQueue[0];
                DestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            // Time advances by a fixed deltaTime per frame, so Time.time after frame N is N times
            // deltaTime, for example 0.5 after 30 frames at a deltaTime of 1/60, whereas in Unity
            // it follows elapsed time.
            Time.time = frameCount * Time.deltaTime;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        // An animator controller's state as the clip that Unity's scene data would give it runs: trigger starts the state (null: the default state,
        // entered when the animator is enabled or rebound and when another declared state ends), which lasts length seconds and at eventTime calls
        // the method named animationEvent (null: none) on the components of the animator's object.
        public static void DeclareState(Animator animator, string trigger, float length, string animationEvent, float eventTime)
        {
            animator.Declare(trigger == null ? 0 : Animator.StringToHash(trigger), length, animationEvent, eventTime);
        }

        // A message to each component of the object: an animation event, a trigger contact.
        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour)
                {
                    Send((Behaviour)c, message, args);
                }
            }
        }

        // The plainest 2D physics: when two active colliders, one of them a trigger, begin to overlap, OnTriggerEnter2D goes to the components of each.
        private static void Contacts()
        {
            // Unlike Unity, no Rigidbody2D is needed on either object and the check runs once per
            // frame rather than per fixed step. OnTriggerStay2D, OnTriggerExit2D and collision
            // messages between two non-trigger colliders are not sent here.
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (Behaviour b in Behaviours)
            {
                Collider2D c = b as Collider2D;
                if (c != null && c.isActiveAndEnabled)
                {
                    colliders.Add(c);
                }
                else if (c != null)
                {
                    c.touching.Clear();
                }
            }
            foreach (Collider2D a in colliders)
            {
                foreach (Collider2D b in colliders)
                {
                    if (a == b || !a.isTrigger || !a.isActiveAndEnabled || !b.isActiveAndEnabled)
                    {
                        continue;
                    }
                    if (!a.Overlaps(b))
                    {
                        a.touching.Remove(b);
                        b.touching.Remove(a);
                    }
                    else if (!a.touching.Contains(b) || !b.touching.Contains(a))
                    {
                        a.touching.Add(b);
                        b.touching.Add(a);
                        SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                        SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
        }

        private static void SendToStarted(string message)
        {
            foreach (Behaviour b in Behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        private static object Send(Behaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            Dictionary<string, MethodInfo> methods;
            if (!Messages.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                Messages[type] = methods;
            }
            MethodInfo method;
            if (!methods.TryGetValue(message, out method))
            {
                Type[] parameters = args.Length == 0 ? Type.EmptyTypes : new Type[] { args[0] is int ? typeof(int) : typeof(Collider2D) };
                for (Type t = type; method == null && t != typeof(Behaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
                }
                methods[message] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Register(GameObject go)
        {
            go.serial = ++_serial;
            go.isAsset = _buildingAsset;
            go.scene = _buildingAsset ? null : _buildingScene ?? _activeScene;
            AllObjects.Add(go);
        }

        internal static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in AllObjects.ToArray())
            {
                if (!go.isAsset && !go.destroyed)
                {
                    yield return go;
                }
            }
        }

        // Every object of the loaded scenes in hierarchy order: scenes in load order, then DontDestroyOnLoad.
        internal static IEnumerable<GameObject> Hierarchy()
        {
            List<SceneData> scenes = new List<SceneData>(Loaded);
            scenes.Add(DontDestroyScene);
            foreach (SceneData scene in scenes)
            {
                foreach (GameObject root in Objects())
                {
                    if (root.scene == scene && root.transform.parent == null)
                    {
                        foreach (GameObject go in root.transform.Tree())
                        {
                            yield return go;
                        }
                    }
                }
            }
        }

        // Runs a recipe or prefab builder: what it creates wakes when it returns, after the still-null serialized fields are filled.
        internal static void Build(SceneData scene, bool asset, Action build)
        {
            List<Component> outer = _held;
            SceneData outerScene = _buildingScene;
            bool outerAsset = _buildingAsset;
            List<Component> mine = new List<Component>();
            _held = mine;
            _buildingScene = scene;
            _buildingAsset = asset;
            try
            {
                build();
                for (int i = 0; i < mine.Count; i++)
                {
                    Serialization.Fill(mine[i]);
                }
            }
            finally
            {
                _held = outer;
                _buildingScene = outerScene;
                _buildingAsset = outerAsset;
            }
            foreach (Component c in mine)
            {
                c.held = false;
                if (outer != null)
                {
                    Hold(c);
                }
                else
                {
                    Wake(c);
                }
            }
        }

        private static void Hold(Component c)
        {
            c.held = true;
            _held.Add(c);
        }

        internal static Component AddComponent(GameObject go, Type type, bool fill)
        {
            if (fill && _held == null)
            {
                Component made = null;
                Build(go.scene, go.isAsset, delegate { made = AddComponent(go, type, true); });
                return made;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type required = require.m_Type0;
                if (!required.IsAbstract && FindComponent(go, required) == null)
                {
                    AddComponent(go, required, fill);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (_held != null)
            {
                Hold(c);
            }
            else
            {
                Wake(c);
            }
            return c;
        }

        internal static Component FindComponent(GameObject go, Type type)
        {
            foreach (Component component in go.components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (c is Behaviour)
            {
                Behaviours.Add((Behaviour)c);
            }
        }

        private static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.held || b.destroyed || !b.go.awake)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            RefreshEnabled(b);
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            bool on = b.enabled && b.awoken && !b.dying && !b.destroyed && b.go.awake;
            if (on && !b.onEnableSent)
            {
                b.onEnableSent = true;
                Send(b, "OnEnable");
            }
            else if (!on && b.onEnableSent)
            {
                b.onEnableSent = false;
                Send(b, "OnDisable");
            }
        }

        // Sends Awake/OnEnable or OnDisable after an object's activation changed; coroutines stop with an inactive object.
        internal static void Refresh(GameObject root)
        {
            foreach (GameObject go in root.transform.Tree())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (go.awake)
                    {
                        Wake(c);
                    }
                    else if (c is Behaviour)
                    {
                        RefreshEnabled((Behaviour)c);
                        Coroutine.StopAll(c as MonoBehaviour);
                    }
                }
            }
        }

        internal static void MoveToScene(GameObject root, SceneData scene, bool asset)
        {
            foreach (GameObject go in root.transform.Tree())
            {
                go.scene = asset ? null : scene;
                go.isAsset = asset;
            }
        }

        internal static void DontDestroy(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            MoveToScene(go, DontDestroyScene, false);
        }

        internal static void QueueDestroy(Object o)
        {
            if (o && !DestroyQueue.Contains(o))
            {
                DestroyQueue.Add(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o || o.dying)
            {
                return;
            }
            GameObject root = o as GameObject;
            Component single = o as Component;
            if (single is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            List<Component> parts = new List<Component>();
            List<GameObject> tree = new List<GameObject>();
            if (root != null)
            {
                tree.AddRange(root.transform.Tree());
                foreach (GameObject go in tree)
                {
                    go.dying = true;
                    parts.AddRange(go.components);
                }
            }
            else if (single != null)
            {
                parts.Add(single);
            }
            o.dying = true;
            foreach (Component c in parts)
            {
                if (c is Behaviour)
                {
                    RefreshEnabled((Behaviour)c);
                    Coroutine.StopAll(c as MonoBehaviour);
                }
            }
            foreach (Component c in parts)
            {
                if (c is Behaviour && ((Behaviour)c).awoken)
                {
                    Send((Behaviour)c, "OnDestroy");
                }
            }
            foreach (Component c in parts)
            {
                c.destroyed = true;
                c.go.components.Remove(c);
                if (c is Behaviour)
                {
                    Behaviours.Remove((Behaviour)c);
                }
            }
            foreach (GameObject go in tree)
            {
                go.destroyed = true;
                AllObjects.Remove(go);
            }
            if (root != null && root.transform.parent != null)
            {
                root.transform.parent.children.Remove(root.transform);
            }
            o.destroyed = true;
        }

        internal static Dictionary<Object, Object> CloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> originals = new List<Component>();
            GameObject clone = CloneObject(original, null, map, originals);
            clone.name = original.name + "(Clone)";
            clone.transform.localPosition = original.transform.position;
            clone.transform.localRotation = original.transform.rotation;
            foreach (Component c in originals)
            {
                Serialization.Copy(c, (Component)map[c], map);
            }
            foreach (Component c in originals)
            {
                if (_held != null)
                {
                    Hold((Component)map[c]);
                }
            }
            Refresh(clone);
            return map;
        }

        private static GameObject CloneObject(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> originals)
        {
            GameObject clone = new GameObject(original.name);
            clone.active = original.active;
            clone.layer = original.layer;
            clone.tag = original.tag;
            clone.blank = original.blank;
            clone.fillDepth = original.fillDepth;
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            clone.transform.localScale = original.transform.localScale;
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (Component c in original.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    Attach(clone, copy);
                    if (c is Behaviour)
                    {
                        ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
                    }
                    map[c] = copy;
                    originals.Add(c);
                }
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                CloneObject(child.gameObject, clone.transform, map, originals);
            }
            return clone;
        }

        internal static GameObject LoadPrefab(string path)
        {
            GameObject prefab;
            if (Prefabs.TryGetValue(path, out prefab) && prefab)
            {
                return prefab;
            }
            Func<GameObject> builder;
            if (PrefabBuilders.TryGetValue(path, out builder))
            {
                Build(null, true, delegate { prefab = builder(); });
            }
            else
            {
                prefab = Serialization.BlankObject(path);
            }
            Prefabs[path] = prefab;
            return prefab;
        }

        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode, bool allow)
        {
            if (!SceneRecipes.ContainsKey(name))
            {
                Debug.LogError(string.Format("Scene '{0}' couldn't be loaded because it has not been added to the build settings.", name));
                return null;
            }
            AsyncOperation load = new AsyncOperation();
            load.sceneName = name;
            load.mode = mode;
            load.frame = frameCount;
            load.allowSceneActivation = allow;
            SceneLoads.Add(load);
            return load;
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Objects())
                {
                    if (go.scene != DontDestroyScene && go.transform.parent == null)
                    {
                        DestroyNow(go);
                    }
                }
                Loaded.Clear();
            }
            SceneData scene = new SceneData(name, SceneNames.IndexOf(name));
            Loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                _activeScene = scene;
            }
            Build(scene, false, SceneRecipes[name]);
            foreach (Behaviour b in Behaviours.ToArray())
            {
                if (b.awoken && b.go.awake)
                {
                    Send(b, "OnLevelWasLoaded", scene.index);
                }
            }
        }

        internal static bool Unload(string name)
        {
            SceneData scene = Loaded.FindLast(delegate (SceneData s) { return s.name == name; });
            if (scene == null)
            {
                return false;
            }
            foreach (GameObject go in Objects())
            {
                if (go.scene == scene && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            Loaded.Remove(scene);
            return true;
        }
    }
}
