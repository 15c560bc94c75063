// A stand-in for the Unity engine (not Unity): objects, components and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original as GameObject ?? ((Component)(object)original).gameObject, map);
            copy.name += "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object to))
                            f.SetValue(c, to);
            copy.transform.parent = parent;
            parent?.children.Add(copy.transform);
            Engine.Activate(copy);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.Cloned();
                copy.components.Add(clone);
                map[c] = clone;
            }
            copy.transform = (Transform)map[source.transform];
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = Copy(child.gameObject, map).transform;
                childCopy.parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        public static Object FindObjectOfType(Type type) =>
            Engine.Active().SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform;
        public GameObject gameObject => this;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Turning an object off only clears activeSelf in this stub. Unity also calls OnDisable on
        /// the object's enabled MonoBehaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Activate(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                t.position = transform.position;
                t.parent = transform.parent;
                t.children = transform.children;
                components[0] = transform = t;
                return t;
            }
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) Engine.Enable(b);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Matches the whole name only. Unity's GameObject.Find also accepts a path with '/' to
        /// reach a child.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(go => go.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(go => go.tag == tag);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void Cloned() { }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 eulerAngles => new Vector3(0, 0, angle / Mathf.Deg2Rad);
        float angle;
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();
        public int childCount => children.Count;

        internal override void Cloned() => children = new List<Transform>();

        /// <summary>
        /// worldPositionStays is ignored because position here is the world position and never
        /// changes on reparenting. In Unity, passing false keeps the local position, so the world
        /// position moves with the new parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (!wasActive) Engine.Activate(gameObject);
        }

        // Turns about z only: the game is flat.
        public void Rotate(Vector3 axis, float degrees)
        {
            angle += axis.z * degrees * Mathf.Deg2Rad;
            rotation = new Quaternion(0, 0, (float)Math.Sin(angle / 2), (float)Math.Cos(angle / 2));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal override void Cloned() => awoken = started = false;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
