// Stand-in for Unity's engine: objects, game objects, components, behaviours and transforms, with
// Unity 3's semantics (a game object's own active flag; SetActiveRecursively for its children).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextID = 1;
        private readonly int instanceID = nextID++;
        private string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() { return instanceID; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Unity's Equals compares the way its == operator does, so a destroyed object equals null
        /// there. This stub compares references only, so Equals(null) stays false even after
        /// Destroy.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return instanceID; }
        /// <summary>
        /// Gives the bare name, whereas Unity's ToString adds the object's type in parentheses
        /// after the name.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>Takes the object out at once (Unity waits for the end of the frame).</summary>
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed)
                return;
            // A Transform passed to Destroy on its own matches none of the branches below, so it
            // is left as it is with no message. Unity instead logs an error that a transform
            // cannot be destroyed.
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.Children())
                    Destroy(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    DestroyComponent(c);
                go.transform.parent = null;
                go.destroyed = true;
                Host.objects.Remove(go);
            }
            else if (obj is Component && !(obj is Transform))
                DestroyComponent((Component)obj);
            else if (!(obj is Component))
                obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken && b.enabled && c.gameObject.active)
                Host.Call(b, "OnDisable");
            if (b != null && b.awoken)
                Host.Call(b, "OnDestroy");
            if (!(c is Transform))
                c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        /// <summary>
        /// Copies the object, its children and their components. Fields that point into the copied
        /// hierarchy point into the copy; other references (assets) are shared.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is GameObject)
                    ((GameObject)pair.Value).Wake();
            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.SetLocal(source.transform);
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true), false);
            foreach (Transform child in source.transform.Children())
                CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Scripts keep only their serialized fields, as Unity copies them.
                    if (f.IsInitOnly || (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!(o is null) && map.ContainsKey(o))
                return map[o];
            Array array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isAsset;
        private readonly Transform myTransform;

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when a tag is assigned that is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            myTransform = (Transform)Attach(new Transform(), false);
            Host.objects.Add(this);
        }

        public Transform transform { get { return myTransform; } }

        /// <summary>This object's own flag; its children keep theirs (Unity 3).</summary>
        public bool active
        {
            get { return activeSelf; }
            set
            {
                if (activeSelf == value)
                    return;
                activeSelf = value;
                // Turning an object on only sends Awake to scripts that have never had it. Unlike
                // Unity, no OnEnable message is sent, either here or when a behaviour is enabled
                // again.
                if (value)
                    Wake();
                else if (InScene)
                    foreach (Component c in components.ToArray())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b.awoken && b.enabled)
                            Host.Call(b, "OnDisable");
                    }
            }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.Children())
                child.gameObject.SetActiveRecursively(state);
        }

        /// <summary>In the running scene: not destroyed and not part of a registered asset.</summary>
        internal bool InScene
        {
            get
            {
                if (destroyed)
                    return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.isAsset)
                        return false;
                return true;
            }
        }

        internal void Wake()
        {
            if (!activeSelf || !InScene)
                return;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    Host.Call(b, "Awake");
                }
            }
        }

        internal Component Attach(Component c, bool wake)
        {
            c.owner = this;
            components.Add(c);
            if (wake)
                Wake();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds first what the type's RequireComponent attributes ask for.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            return Attach((Component)Activator.CreateInstance(type, true), true);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
        public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                // Only switching off sends a message (OnDisable). Unity also sends OnEnable when a
                // behaviour is enabled on an active object.
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (!value && b != null && b.awoken && gameObject.active)
                    Host.Call(b, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public bool useGUILayout = true;

        public void Invoke(string methodName, float time) { Host.Schedule(this, methodName, time); }

        public void CancelInvoke(string methodName) { Host.Unschedule(this, methodName); }

        public static void print(object message) { Host.Note("log", message); }
    }

    public sealed class Transform : Component
    {
        private Vector3 localPos = Vector3.zero, scale = Vector3.one;
        private Quaternion localRot = Quaternion.identity;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        internal Transform[] Children() { return children.ToArray(); }

        internal void SetLocal(Transform other)
        {
            localPos = other.localPos;
            localRot = other.localRot;
            scale = other.scale;
        }

        /// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 pos = position, lossy = lossyScale;
                Quaternion rot = rotation;
                if (!(parentTransform is null))
                    parentTransform.children.Remove(this);
                parentTransform = value is null || value.destroyed ? null : value;
                if (!(parentTransform is null))
                    parentTransform.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 p = parentTransform is null ? Vector3.one : parentTransform.lossyScale;
                scale = new Vector3(lossy.x / p.x, lossy.y / p.y, lossy.z / p.z);
            }
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }

        public Vector3 position
        {
            get { return parentTransform is null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform is null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, scale);
                return parentTransform is null ? local : parentTransform.localToWorldMatrix * local;
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRot * Vector3.Scale(scale, p) + localPos;
            return parentTransform is null ? v : parentTransform.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (parentTransform is null ? p : parentTransform.InverseTransformPoint(p)) - localPos;
            v = Quaternion.Inverse(localRot) * v;
            return new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z);
        }

        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.name == name)
                    return child;
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only one required type is held. Unity's attribute can also take a second and third type
        /// (m_Type1, m_Type2), which AddComponent in this stub never sees.
        /// </summary>
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
