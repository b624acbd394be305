// Stand-in for the Unity engine's object model: objects, components, behaviours with their life cycle, game objects, transforms
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool _destroyed;

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj)
            {
                obj.Destroy();
            }
        }

        internal virtual void Destroy() => _destroyed = true;

        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj._destroyed;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal override void Destroy()
        {
            gameObject.components.Remove(this);
            base.Destroy();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls neither OnEnable nor OnDisable, as Unity does; it only
        /// gates Start and Update in Engine.Tick and OnDisable on destroy.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken;
        internal bool started;

        internal void Call(string method)
        {
            (Type, string) key = (GetType(), method);
            MethodInfo found;
            if (!Methods.TryGetValue(key, out found))
            {
                for (Type type = GetType(); type != typeof(MonoBehaviour) && found == null; type = type.BaseType)
                {
                    found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                Methods[key] = found;
            }
            if (found != null)
            {
                ((Action)found.CreateDelegate(typeof(Action), this))();
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => Engine.Coroutines.Remove(coroutine);

        public void StopAllCoroutines() => Engine.Coroutines.RemoveAll(coroutine => coroutine.owner == this);

        internal override void Destroy()
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                Call("OnDisable");
            }
            if (awoken)
            {
                Call("OnDestroy");
            }
            StopAllCoroutines();
            Engine.Behaviours.Remove(this);
            base.Destroy();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Of the listed types, only RectTransform is used, to choose the transform; Unity's
        /// constructor adds every listed component.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            activeSelf = true;
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activation calls Awake on behaviours that have not woken but never OnEnable, which Unity
        /// calls on each enabled behaviour that becomes active.
        /// </summary>
        public void SetActive(bool value)
        {
            MonoBehaviour[] wereActive = GetComponentsInChildren<MonoBehaviour>();
            activeSelf = value;
            foreach (MonoBehaviour behaviour in value ? GetComponentsInChildren<MonoBehaviour>() : wereActive)
            {
                if (value)
                {
                    behaviour.Wake();
                }
                else if (behaviour.enabled && !behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("OnDisable");
                    behaviour.StopAllCoroutines();
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Calls Awake when the object is active, but not OnEnable, which Unity also calls at once
        /// for an enabled behaviour.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                Engine.Behaviours.Add(behaviour);
                if (activeInHierarchy)
                {
                    behaviour.Wake();
                }
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children)
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
                }
            }
            return found.ToArray();
        }

        internal override void Destroy()
        {
            SetActive(false);
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Destroy();
            }
            foreach (Component component in components.ToArray())
            {
                component.Destroy();
            }
            transform.parent = null;
            base.Destroy();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Quaternion rotation { get; set; }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }
    }

    public class RectTransform : Transform
    {
    }
}
