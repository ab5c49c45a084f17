// Stand-in for Unity's object model (not Unity's code): Object, GameObject, Component, Behaviour,
// MonoBehaviour with coroutines, Instantiate, Destroy and the Find functions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, false, (copy) =>
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            });
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays, null);
        }

        /// <summary>
        /// Takes effect at the end of the frame: a GameObject with its children, or one component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj && !Engine.s_pendingDestroy.Contains(obj))
            {
                Engine.s_pendingDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Here any object's root is marked, whereas Unity only keeps root objects and warns
            // when given an object that is not a root.
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object obj in FindObjectsOfType(typeof(T)))
            {
                list.Add((T)obj);
            }
            return list.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            // Only components are searched, so FindObjectsOfType<GameObject>() gives an empty
            // array here, unlike Unity.
            foreach (Component component in Engine.s_components)
            {
                if (type.IsInstanceOfType(component) && !component.m_destroyed && component.gameObject.activeInHierarchy)
                {
                    list.Add(component);
                }
            }
            return list.ToArray();
        }

        static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<GameObject> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = source.CopyTree(null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (Object made in map.Values)
            {
                if (made is Component component && !(made is Transform))
                {
                    RemapFields(component, map);
                }
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent, worldPositionStays);
                if (!worldPositionStays)
                {
                    copy.transform.localPosition = source.transform.localPosition;
                    copy.transform.localRotation = source.transform.localRotation;
                }
            }
            if (place != null)
            {
                place(copy);
            }
            foreach (GameObject member in copy.Tree(true))
            {
                if (member.activeInHierarchy)
                {
                    member.Awaken();
                }
            }
            return original is GameObject ? copy : map[original];
        }

        /// <summary>
        /// Points every reference to an object of the copied tree, alone or in an array or list, at
        /// its copy.
        /// </summary>
        static void RemapFields(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = field.GetValue(component);
                    Object reference = value as Object;
                    Object mapped;
                    if (!ReferenceEquals(reference, null) && map.TryGetValue(reference, out mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            Object element = copied.GetValue(i) as Object;
                            if (!ReferenceEquals(element, null) && map.TryGetValue(element, out mapped))
                            {
                                copied.SetValue(mapped, i);
                            }
                        }
                        field.SetValue(component, copied);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                    {
                        IList copied = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            Object element = item as Object;
                            copied.Add(!ReferenceEquals(element, null) && map.TryGetValue(element, out mapped) ? mapped : item);
                        }
                        field.SetValue(component, copied);
                    }
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dontDestroyOnLoad;
        /// <summary>
        /// Tag is a plain field, so any string is accepted, whereas Unity throws when it is given a
        /// tag that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.s_objects.Add(this);
            Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool active
        {
            get { return m_activeSelf; }
            set { SetActive(value); }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.m_parent;
                return m_activeSelf && !m_destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Sends OnEnable or OnDisable to the enabled behaviours of every object whose state in the
        /// hierarchy changes; an object active for the first time is woken first.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            List<GameObject> tree = Tree(true);
            List<bool> before = tree.ConvertAll(member => member.activeInHierarchy);
            m_activeSelf = value;
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now && !before[i])
                {
                    tree[i].Awaken();
                }
                else if (!now && before[i])
                {
                    tree[i].SendEnabled("OnDisable");
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activeInHierarchy)
            {
                component.Awaken();
            }
            return component;
        }

        void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
            Engine.s_components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_components)
            {
                if (component is T found && !component.m_destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal List<T> GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component component in m_components)
            {
                if (component is T found && !component.m_destroyed)
                {
                    list.Add(found);
                }
            }
            return list;
        }

        public T GetComponentInParent<T>()
        {
            T[] found = GetComponentsInParent<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInParent<T>()
        {
            List<T> list = new List<T>();
            for (Transform t = transform; t != null; t = t.m_parent)
            {
                if (t == transform || t.gameObject.activeInHierarchy)
                {
                    list.AddRange(t.gameObject.GetComponents<T>());
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = GetComponents<T>();
            foreach (Transform child in transform.m_children)
            {
                foreach (GameObject member in child.gameObject.Tree(includeInactive))
                {
                    list.AddRange(member.GetComponents<T>());
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Calls the method on every MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// A message that no method receives does nothing here, whereas Unity logs an error for it
        /// by default.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in m_components.ToArray())
            {
                if (!component.m_destroyed)
                {
                    Engine.Send(component, methodName, value);
                }
            }
        }

        /// <summary>
        /// This object and its descendants, parents first; without inactive ones, the inactive
        /// objects and what lies below them are left out.
        /// </summary>
        internal List<GameObject> Tree(bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            if (includeInactive || activeInHierarchy)
            {
                list.Add(this);
                foreach (Transform child in transform.m_children)
                {
                    list.AddRange(child.gameObject.Tree(includeInactive));
                }
            }
            return list;
        }

        /// <summary>
        /// On activation: Awake and OnEnable the first time, OnEnable after.
        /// </summary>
        internal void Awaken()
        {
            foreach (Component component in m_components.ToArray())
            {
                if (component.m_destroyed || !activeInHierarchy)
                {
                    continue;
                }
                if (component.m_awoken)
                {
                    if (component is Behaviour behaviour && behaviour.enabled)
                    {
                        Engine.Send(component, "OnEnable");
                    }
                }
                else
                {
                    component.Awaken();
                }
            }
        }

        internal void SendEnabled(string message)
        {
            foreach (Component component in m_components.ToArray())
            {
                if (component is Behaviour behaviour && behaviour.enabled && behaviour.m_awoken && !behaviour.m_destroyed)
                {
                    Engine.Send(behaviour, message);
                }
            }
        }

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.m_activeSelf = m_activeSelf;
            copy.tag = tag;
            copy.layer = layer;
            map[this] = copy;
            map[transform] = copy.transform;
            transform.CopyTo(copy.transform);
            if (parent != null)
            {
                copy.transform.m_parent = parent;
                parent.m_children.Add(copy.transform);
            }
            foreach (Component component in m_components)
            {
                if (!(component is Transform) && !component.m_destroyed)
                {
                    Component made = component.Copy();
                    copy.Attach(made);
                    map[component] = made;
                }
            }
            foreach (Transform child in transform.m_children)
            {
                child.gameObject.CopyTree(copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return m_gameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInParent<T>()
        {
            return m_gameObject.GetComponentsInParent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            m_gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            m_gameObject.SendMessage(methodName, value);
        }

        internal void Awaken()
        {
            if (m_awoken)
            {
                return;
            }
            m_awoken = true;
            Engine.Send(this, "Awake");
            if (this is Behaviour behaviour && behaviour.enabled && !m_destroyed && m_gameObject.activeInHierarchy)
            {
                Engine.Send(this, "OnEnable");
            }
        }

        /// <summary>
        /// A fresh copy of this component's fields, not yet attached or woken.
        /// </summary>
        internal virtual Component Copy()
        {
            // MemberwiseClone copies every field, private and non-serialized ones included,
            // whereas Unity's Instantiate carries over only serialized fields.
            Component copy = (Component)MemberwiseClone();
            copy.m_awoken = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (m_awoken && !m_destroyed && gameObject.activeInHierarchy)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        internal bool IsRunning
        {
            get { return m_started && enabled && !m_destroyed && gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// Runs the routine to its first yield at once; the engine resumes it each frame after.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Advance())
            {
                Engine.s_coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.m_started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_owner;
        readonly IEnumerator m_routine;
        float m_resumeTime = -1;
        int m_yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        internal bool Due()
        {
            return m_resumeTime >= 0 ? Time.time + 0.0001f >= m_resumeTime : Engine.s_frame > m_yieldFrame;
        }

        /// <summary>
        /// Runs to the next yield; false once the routine has ended.
        /// </summary>
        internal bool Advance()
        {
            if (!m_routine.MoveNext())
            {
                return false;
            }
            // Only WaitForSeconds delays the routine. Any other yielded value, including a nested
            // coroutine, waits one frame here, whereas Unity waits for a nested coroutine to
            // finish.
            WaitForSeconds wait = m_routine.Current as WaitForSeconds;
            m_resumeTime = wait != null ? Time.time + wait.m_seconds : -1;
            m_yieldFrame = Engine.s_frame;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }
}
