/*
 * Stand-in for the game engine's object model (UnityEngine): objects, components, transforms and
 * the MonoBehaviour base class, with only the members that the game's scripts and the host call.
 * Engine.cs runs them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Objects keep their components in a plain list that the GetComponent calls scan, while Find
    /// and the tag lookups scan Engine's active tree. SetActive and enabled report each change to
    /// Engine, which sends the lifecycle messages.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A missing or destroyed object is false.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Only a GameObject is ever destroyed here: passing a component does nothing, whereas
        /// Unity removes that component from its object.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is GameObject go && go) Engine.DestroyLater(go, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go) Engine.Kill(go);
        }

        /// <summary>
        /// The original must be a GameObject, so passing a component throws InvalidCastException
        /// here, whereas Unity clones that component's whole object.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Clone((GameObject)original, position, rotation);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed &&
            (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activated(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Its own and its active descendants' components, parents first.</summary>
        public T[] GetComponentsInChildren<T>() =>
            Engine.Tree(this, true).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>A copy for a clone of its object, with the copied fields and nothing run yet.</summary>
        internal Component CopyFor(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            if (c is MonoBehaviour m) m.awoken = m.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m) Engine.Toggled(m);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(r => r.it == routine);

        public void StopCoroutine(Coroutine routine) => Engine.StopRoutines(r => r == routine);

        public void StopAllCoroutines() => Engine.StopRoutines(r => r.owner == this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        public void CancelInvoke(string methodName) =>
            Engine.invokes.RemoveAll(c => c.owner == this && c.method == methodName);
    }

    /// <summary>
    /// Keeps the world position as written, so that it reads back exactly; a child moves with its
    /// parent. Rotation and scale are the object's own.
    /// </summary>
    public class Transform : Component
    {
        Vector3 pos;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => pos;
            set
            {
                var d = value - pos;
                pos = value;
                foreach (var c in children) c.position = c.pos + d;
            }
        }

        public Vector3 localPosition
        {
            get => parent == null ? pos : pos - parent.pos;
            set => position = parent == null ? value : parent.pos + value;
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (p == null) Engine.roots.Add(gameObject);
            else Engine.roots.Remove(gameObject);
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }
}
