// Stand-in for the Unity engine: scene objects, components and behaviours, as far as the game's
// scripts use them. Positions are world positions; parents only group objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's objects, components, behaviours and transforms. A GameObject keeps its
    /// components in a list and registers itself with Engine, which handles destroying, awakening,
    /// invokes and coroutines.
    /// </summary>
    public class Object
    {
        static int nextId;
        internal readonly int id = nextId++;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>False for null and for a destroyed object.</summary>
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject original works here, and any other Object throws
            // InvalidCastException. Unity's Instantiate also clones a component.
            return Engine.Clone((GameObject)(Object)original) as T;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

        /// <summary>
        /// A component throws InvalidCastException here, while Unity keeps the component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).persistent = true; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        internal bool persistent;
        internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeInHierarchy
        {
            get { return self && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            self = value;
            Engine.Awake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Attach(typeof(T));
            Engine.Awake(this);
            return component;
        }

        internal Component Attach(Type type)
        {
            return Attach((Component)Activator.CreateInstance(type, true));
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>An active object by name, or by a path of names ending at it ("Canvas/top").</summary>
        public static GameObject Find(string name) { return Engine.Find(name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

        public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, methodName); }

        public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public void Translate(Vector3 translation) { position = position + translation; }

        /// <summary>
        /// relativeTo is ignored, so Space.Self still moves along world axes. Unity moves along the
        /// transform's own axes.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) { Translate(translation); }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }
}
