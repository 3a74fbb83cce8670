// Stand-in for the Unity engine (4.x API): the player loop that the host runs. It keeps the scene's
// objects, sends the scripts their messages, clones prefabs, destroys objects, loads scenes and
// reports trigger contacts. Not Unity's code: a plain host written from what the scripts rely on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<long> touching = new HashSet<long>();
        internal static int prefabDepth;
        static bool building;
        static int requestedLoad = -1;
        static float fixedTimeLeft;
        internal static int loadedLevel = -1;
        internal static string loadedLevelName = "";

        internal static void Register(GameObject go)
        {
            if (prefabDepth > 0)
                go.asset = true;
            else
                objects.Add(go);
        }

        internal static void Attach(GameObject go, Component component)
        {
            component.go = go;
            go.components.Add(component);
            if (go.asset)
                return;
            components.Add(component);
            if (component is Collider2D)
                colliders.Add((Collider2D)component);
        }

        /// <summary>Awake for every component under go that is active and never woke, unless a scene is being built.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || go.asset || !go.activeInHierarchy)
                return;
            List<Component> sleeping = new List<Component>();
            CollectSleeping(go, sleeping);
            WakeAll(sleeping);
        }

        static void CollectSleeping(GameObject go, List<Component> sleeping)
        {
            if (!go.activeSelf)
                return;
            foreach (Component c in go.components)
            {
                if (!c.awoken && !c.destroyed)
                    sleeping.Add(c);
            }
            foreach (Transform child in go.transform.children)
                CollectSleeping(child.gameObject, sleeping);
        }

        static void WakeAll(List<Component> sleeping)
        {
            foreach (Component c in sleeping)
            {
                if (c.awoken || c.destroyed || !c.go.activeInHierarchy)
                    continue;
                c.awoken = true;
                if (c is MonoBehaviour)
                {
                    Serializer.Fill(c);
                    // Only Awake is sent here. Unity also sends OnEnable right after Awake to each
                    // enabled script.
                    Send(c, "Awake");
                }
            }
        }

        internal static MethodInfo Message(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            MethodInfo found;
            if (messages.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters)
                        found = m;
                }
            }
            messages[key] = found;
            return found;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Message(c.GetType(), message, args.Length);
            if (m == null)
                return;
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Host.Error(e.InnerException);
            }
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.go.activeInHierarchy;
        }

        static void Dispatch(string message)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.started && Live(mb))
                    Send(mb, message);
            }
        }

        /// <summary>Start before a script's first Update or FixedUpdate, also for scripts that other Starts create.</summary>
        static void RunStarts()
        {
            bool ran = true;
            while (ran)
            {
                ran = false;
                foreach (Component c in components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.started && Live(mb))
                    {
                        mb.started = true;
                        ran = true;
                        Send(mb, "Start");
                    }
                }
            }
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            foreach (Collider2D c in colliders.ToArray())
            {
                if (!c.destroyed && c.enabled && c.go.activeInHierarchy)
                    yield return c;
            }
        }

        static bool ReceivesTriggers(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour && Message(c.GetType(), "OnTriggerEnter2D", 1) != null)
                    return true;
            }
            return false;
        }

        /// <summary>OnTriggerEnter2D to both objects when two colliders, one of them a trigger, start to overlap.</summary>
        static void CheckTriggers()
        {
            List<Collider2D> all = new List<Collider2D>(Colliders());
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            foreach (Collider2D a in all)
            {
                if (!ReceivesTriggers(a.go))
                    continue;
                foreach (Collider2D b in all)
                {
                    // No Rigidbody2D is checked here. Unity sends trigger messages only when at
                    // least one of the two objects has a Rigidbody2D.
                    if (a.go == b.go || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b))
                        continue;
                    long pair = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    if (now.Add(pair) && !touching.Contains(pair))
                        entered.Add(new Collider2D[] { a, b });
                }
            }
            touching = now;
            // Only OnTriggerEnter2D is sent. Unity also sends OnTriggerStay2D while a pair keeps
            // overlapping and OnTriggerExit2D when it separates.
            foreach (Collider2D[] pair in entered)
            {
                SendTrigger(pair[0], pair[1]);
                SendTrigger(pair[1], pair[0]);
            }
        }

        static void SendTrigger(Collider2D receiver, Collider2D other)
        {
            foreach (Component c in receiver.go.components.ToArray())
            {
                if (c is MonoBehaviour && c.awoken && !c.destroyed && !other.destroyed)
                    Send(c, "OnTriggerEnter2D", other);
            }
        }

        internal static List<T> FindObjects<T>() where T : Object
        {
            List<T> found = new List<T>();
            if (typeof(T) == typeof(GameObject))
            {
                foreach (GameObject go in objects)
                {
                    if (!go.destroyed && go.activeInHierarchy)
                        found.Add(go as T);
                }
                return found;
            }
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed && c.go.activeInHierarchy)
                    found.Add(c as T);
            }
            return found;
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPos = position ?? source.transform.position;
            clone.transform.localRot = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    Serializer.Copy((Component)pair.Key, (Component)pair.Value, map);
            }
            Wake(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            t.localPos = source.transform.localPos;
            t.localRot = source.transform.localRot;
            t.localScl = source.transform.localScl;
            if (parent != null)
                t.Attach(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, t, map);
            return copy;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj))
                destroyQueue.Add(obj);
        }

        /// <summary>Destroys at once: OnDestroy for the woken scripts, then the object counts as null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            // Destroying a Transform destroys its whole object here. Unity refuses to destroy a
            // Transform and logs an error instead.
            if (component is Transform)
                go = component.go;
            if (go != null)
            {
                go.transform.Detach();
                DestroyTree(go);
            }
            else if (component != null)
            {
                Kill(component);
                component.go.components.Remove(component);
            }
            else
                obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
                Kill(c);
            go.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c.destroyed)
                return;
            // Only OnDestroy is sent. Unity sends OnDisable first to an enabled script that is
            // being destroyed.
            if (c.awoken && c is MonoBehaviour)
                Send(c, "OnDestroy");
            c.destroyed = true;
        }

        static void ProcessDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queued)
                    DestroyNow(obj);
            }
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(scene => scene.Key == name);
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
            else
                requestedLoad = index;
        }

        /// <summary>
        /// Destroys what is not kept, runs the scene's code, wakes its objects, then sends OnLevelWasLoaded.
        /// </summary>
        internal static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.kept)
                    DestroyNow(go);
            }
            ProcessDestroyQueue();
            loadedLevel = index;
            loadedLevelName = scenes[index].Key;
            Host.Report("scene " + loadedLevelName + " loaded");
            building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            WakeAll(new List<Component>(components));
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && Live(mb))
                    Send(mb, "OnLevelWasLoaded", index);
            }
            ProcessDestroyQueue();
        }

        internal static void Frame()
        {
            Input.BeginFrame();
            Time.frameDelta = Host.frameTime;
            Time.time += Host.frameTime;
            fixedTimeLeft += Host.frameTime;
            // The number of fixed steps a frame can run has no cap here. Unity limits this
            // catch-up with Time.maximumDeltaTime.
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1E-05f)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                RunStarts();
                Time.inFixedStep = true;
                try
                {
                    Dispatch("FixedUpdate");
                    CheckTriggers();
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }
            RunStarts();
            // No LateUpdate follows Update here. Unity sends LateUpdate after every script's
            // Update.
            Dispatch("Update");
            // OnGUI is sent once a frame here. Unity sends it at least twice a frame, once for
            // each GUI event such as layout and repaint.
            Dispatch("OnGUI");
            ProcessDestroyQueue();
            if (requestedLoad >= 0)
            {
                int index = requestedLoad;
                requestedLoad = -1;
                Load(index);
            }
            Input.frameTouches = new Touch[0];
            Input.axes.Clear();
        }

        internal static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
            {
                // Only an exact name matches. Unity's GameObject.Find also accepts a path
                // separated by slashes.
                if (!go.destroyed && go.activeInHierarchy && go.name == name)
                    return go;
            }
            return null;
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                    DestroyNow(go);
            }
            objects.Clear();
            components.Clear();
            colliders.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            touching.Clear();
            requestedLoad = -1;
            loadedLevel = -1;
            loadedLevelName = "";
            fixedTimeLeft = 0;
            Time.time = 0;
        }
    }
}
