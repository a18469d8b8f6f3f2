// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform): only what the game and the Player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame; a GameObject takes its children with it.</summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is null)) PlayerLoop.ToDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)PlayerLoop.Clone(original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = (copy as GameObject)?.transform ?? ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static Object FindObjectOfType(Type type) =>
            PlayerLoop.LiveComponents().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform, not a RectTransform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            PlayerLoop.Objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Unity sends OnDisable and OnEnable when this changes the state, but this stub sends
            // neither and only runs a first Awake.
            active = value;
            PlayerLoop.Wake(this);
        }

        /// <summary>Fills public List, array and string fields left null, as Unity's serializer does.</summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Add(typeof(T));
            foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(component) == null))
            {
                Type type = field.FieldType;
                if (type == typeof(string)) field.SetValue(component, string.Empty);
                else if (type.IsArray) field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(component, Activator.CreateInstance(type));
            }
            PlayerLoop.Wake(this);
            return component;
        }

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>Calls the named method, public or private, on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // A behaviour without the method is skipped silently, while Unity by default logs
                // an error when nothing receives the message.
                PlayerLoop.Call(behaviour, methodName, value);
            }
        }

        /// <summary>
        /// Only whole names match here, while Unity also accepts a slash-separated path of parent
        /// and child names.
        /// </summary>
        public static GameObject Find(string name) =>
            PlayerLoop.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive GameObject and logs an error, but this
        /// stub starts it anyway.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            PlayerLoop.StartCoroutine(this, (IEnumerator)PlayerLoop.Call(this, methodName, null), methodName);

        public void StopCoroutine(string methodName) => PlayerLoop.StopCoroutines(this, methodName);

        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this, null);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>World position follows the parent; rotation and scale are the object's own.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Unity also applies the parent's rotation and scale to localPosition, but here a
            // parent only adds its position.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    /// <summary>Every transform is one, anchored and pivoted at its centre.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
