// Stand-in for the game engine (UnityEngine): objects and their null rule, game objects, components,
// the transform hierarchy and behaviours. Frames, messages and scene loads are run by Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and converts to false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here, and passing a component throws an
            // InvalidCastException; Unity clones the component's game object and returns the
            // copied component.
            GameObject copy = Host.Clone((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Awaken(copy);
            return copy;
        }

        public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            // Any object in a hierarchy marks its root as kept here, whereas Unity honours
            // DontDestroyOnLoad only for root objects, or components on them, and logs a warning
            // otherwise.
            go.transform.root.gameObject.kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = Host.SceneComponents(type);
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        [NonSerialized] internal bool active = true, prefab, kept;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] Transform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            Attach(ownTransform);
            Host.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
        public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
        public ParticleSystem particleSystem { get { return (ParticleSystem)GetComponent(typeof(ParticleSystem)); } }
        public ParticleEmitter particleEmitter { get { return (ParticleEmitter)GetComponent(typeof(ParticleEmitter)); } }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Host.Awaken(this);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponentInChildren(Type type)
        {
            Component[] all = GetComponentsInChildren(type);
            return all.Length > 0 ? all[0] : null;
        }

        // Depth first, this object before its children; inactive objects are skipped.
        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> found = new List<Component>();
            Collect(type, found);
            return found.ToArray();
        }

        void Collect(Type type, List<Component> found)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in transform.children)
                child.gameObject.Collect(type, found);
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.Awaken(this);
        }

        public static GameObject Find(string name)
        {
            // Names are matched whole, so a '/' path finds nothing here, while Unity treats the
            // slashes as a path through the hierarchy.
            foreach (GameObject go in Host.SceneObjects())
                if (go.name == name) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag, defined or not, gives an array, empty when nothing carries it; Unity throws
            // for a tag that is not defined.
            return Host.SceneObjects().FindAll(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Collider collider { get { return owner.collider; } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // World position and rotation survive reparenting, but localScale is left as it
                // is, so the world scale changes; Unity's parent setter also adjusts the local
                // scale.
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(localRotation) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public void LookAt(Vector3 worldPosition)
        {
            if (Vector3.SqrMagnitude(worldPosition - position) > 1e-12f)
                rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }

        /// <summary>
        /// Only direct children are matched, by whole name; Unity's Transform.Find also accepts a
        /// '/'-separated path to deeper descendants.
        /// </summary>
        public Transform Find(string name) { return children.Find(c => c.gameObject.name == name); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so toggling it calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public static void print(object message) { Console.WriteLine(message); }

        // Runs to the first yield at once; the host resumes it on later frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (c.Step()) Host.coroutines.Add(c);
            return c;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeTime;

        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = wait == null ? Time.time : Time.time + wait.seconds;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
