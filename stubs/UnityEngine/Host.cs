// Stand-in for the engine's host program: the one class that the example and the tests drive. It
// keeps the scene, runs frames (Start, InvokeRepeating, coroutines, trigger messages, Update, then
// the end-of-frame destroys and scene load), and takes input. Scenes are not written: whoever runs
// the host builds the objects a scene needs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Repeat
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float next, rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Repeat> invokes = new List<Repeat>();
        internal static string levelToLoad;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static List<GameObject> building;

        /// <summary>The last address given to Application.OpenURL.</summary>
        public static string openedURL;
        /// <summary>Set once Application.Quit has been called.</summary>
        public static bool quitRequested;

        /// <summary>Drops every object, prefab and timer and starts the named scene at time zero.</summary>
        public static void Reset(string level)
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            Input.held.Clear();
            Input.wasHeld.Clear();
            Input.axes.Clear();
            Input.touches = new Touch[0];
            Input.mousePosition = Vector3.zero;
            Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
            levelToLoad = null;
            openedURL = null;
            quitRequested = false;
            Application.loadedLevelName = level;
        }

        /// <summary>
        /// Builds scene objects as a scene load does: Awake runs once the whole build is done, so
        /// the fields set in it are there when Awake reads them.
        /// </summary>
        public static void Build(Action build)
        {
            building = new List<GameObject>();
            try { build(); }
            finally
            {
                List<GameObject> built = building;
                building = null;
                foreach (GameObject go in built) Awaken(go);
            }
        }

        /// <summary>Makes the object a prefab: kept out of the scene, never found, updated or unloaded.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void Hold(string buttonOrKey, bool down)
        {
            if (down) Input.held.Add(buttonOrKey);
            else Input.held.Remove(buttonOrKey);
        }

        public static void Hold(KeyCode key, bool down) { Hold(key.ToString(), down); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void MoveMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        /// <summary>Runs one frame of the given length in unscaled seconds.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            List<MonoBehaviour> behaviours = SceneBehaviours();
            foreach (MonoBehaviour mb in behaviours)
                if (Live(mb) && mb.enabled && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }

            foreach (Repeat r in invokes.ToArray())
                while (!r.owner.destroyed && Time.time >= r.next)
                {
                    r.next += r.rate;
                    Send(r.owner, r.method);
                }
            invokes.RemoveAll(r => r.owner.destroyed);

            foreach (Coroutine c in coroutines.ToArray())
                if (!Live(c.owner) || (Time.time >= c.resumeTime && !c.Step()))
                    coroutines.Remove(c);

            Triggers();

            foreach (MonoBehaviour mb in behaviours)
                if (Live(mb) && mb.enabled && mb.started) Send(mb, "Update");

            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Input.wasHeld = new HashSet<string>(Input.held);
            if (levelToLoad != null) LoadNow();
        }

        /// <summary>Runs frames of the given length until the given time has passed.</summary>
        public static void Run(float seconds, float frame)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frame) Frame(frame);
        }

        static void LoadNow()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.prefab && !go.kept) DestroyNow(go);
            Application.loadedLevelName = levelToLoad;
            levelToLoad = null;
            Time.timeSinceLevelLoad = 0;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy && InScene(mb.gameObject); }

        static bool InScene(GameObject go) { return !go.destroyed && !go.transform.root.gameObject.prefab; }

        internal static List<GameObject> SceneObjects()
        {
            return objects.FindAll(go => InScene(go) && go.activeInHierarchy);
        }

        /// <summary>The components of the given type on active scene objects.</summary>
        internal static List<Component> SceneComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            return found;
        }

        static List<MonoBehaviour> SceneBehaviours()
        {
            return SceneComponents(typeof(MonoBehaviour)).ConvertAll(c => (MonoBehaviour)c).FindAll(mb => mb.awoken);
        }

        // Enter on a new overlap of a trigger with another collider, one of the two with a Rigidbody
        // on its object or a parent, Stay while it lasts, Exit after unless one left the scene.
        static void Triggers()
        {
            List<Collider> all = Physics.Colliders(~0);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Physics.Overlap(all[i], all[j]) && (HasBody(all[i]) || HasBody(all[j])))
                        now.Add((all[i], all[j]));
            foreach ((Collider a, Collider b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                SendAll(a.gameObject, message, b);
                SendAll(b.gameObject, message, a);
            }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && all.Contains(a) && all.Contains(b))
                {
                    SendAll(a.gameObject, "OnTriggerExit", b);
                    SendAll(b.gameObject, "OnTriggerExit", a);
                }
            touching = now;
        }

        static bool HasBody(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent(typeof(Rigidbody)) != null) return true;
            return false;
        }

        static void SendAll(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Send((MonoBehaviour)c, message, other);
        }

        // Messages are found by name, public or not, as the engine finds them.
        static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        // Awake for every behaviour of an active scene object that has not had it yet.
        internal static void Awaken(GameObject go)
        {
            if (building != null) { building.Add(go); return; }
            if (!InScene(go) || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                o.destroyed = true;
                if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Copies the whole hierarchy with every component's fields; references into the copied
        /// hierarchy point to the copies. The copy is named "name(Clone)".
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(copy.transform);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(cc);
                    map[c] = cc;
                }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null) return map.ContainsKey(o) ? map[o] : o;
            Array a = value as Array;
            if (a == null) return value;
            Array b = (Array)a.Clone();
            for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
            return b;
        }
    }
}
