// Stand-in for the Unity engine's player loop (not Unity's code): it keeps the world of objects,
// runs frames of 0.02 s, sends the engine's messages and loads the scenes the host registers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// HOST: the frame loop. The example and the tests play the engine's part through it.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame here lasts exactly this long, so each frame runs FixedUpdate exactly once,
        /// whereas Unity can run zero or several FixedUpdates in one rendered frame.
        /// </summary>
        internal const float k_frameTime = 0.02f;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Component> s_components = new List<Component>();
        internal static readonly List<Object> s_pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<string, AsyncOperation>> s_pendingScenes = new List<KeyValuePair<string, AsyncOperation>>();
        internal static int s_frame;

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        /// <summary>
        /// The scene builders, by scene name, that Application.LoadLevelAsync runs.
        /// </summary>
        public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// An empty world: no objects, time 0, no input, empty PlayerPrefs, no scene and no state in
        /// the other stand-ins.
        /// </summary>
        public static void Reset()
        {
            s_objects.Clear();
            s_components.Clear();
            s_pendingDestroy.Clear();
            s_coroutines.Clear();
            s_pendingScenes.Clear();
            Scenes.Clear();
            s_frame = 0;
            Time.time = 0;
            Input.Clear();
            PlayerPrefs.Clear();
            Application.loadedLevelName = "";
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.Clear();
            CnControls.CnInputManager.Clear();
            CnControls.SimpleJoystick.SetTouchJoystic(false);
        }

        static void Frame()
        {
            RunStarts();
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.IsRunning)
                {
                    Send(behaviour, "FixedUpdate");
                }
            }
            foreach (Component component in s_components.ToArray())
            {
                Rigidbody body = component as Rigidbody;
                // Only velocity moves a body here: there is no gravity, drag, rotation or
                // collision, unlike Unity's physics.
                if (body != null && body.gameObject.activeInHierarchy)
                {
                    body.transform.position += body.velocity * k_frameTime;
                }
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.IsRunning)
                {
                    Send(behaviour, "Update");
                }
            }
            // No LateUpdate is sent between Update and the coroutines, unlike Unity.
            foreach (MonoBehaviour behaviour in Running())
            {
                // OnAnimatorIK goes with layer 0 to every running behaviour on an object with an
                // enabled Animator, whereas Unity calls it only for layers whose IK pass is turned
                // on.
                Animator animator = behaviour.IsRunning ? behaviour.GetComponent<Animator>() : null;
                if (animator != null && animator.enabled)
                {
                    Send(behaviour, "OnAnimatorIK", 0);
                }
            }
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                // A coroutine is dropped only when its owner or object is destroyed, so it keeps
                // running while the object is inactive, whereas Unity stops an object's coroutines
                // when the object is deactivated.
                if (!coroutine.m_owner || !coroutine.m_owner.gameObject)
                {
                    s_coroutines.Remove(coroutine);
                }
                else if (coroutine.Due() && !coroutine.Advance())
                {
                    s_coroutines.Remove(coroutine);
                }
            }
            FlushDestroy();
            LoadPendingScenes();
            Time.time += k_frameTime;
            Input.EndFrame();
            s_frame++;
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component component in s_components)
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.IsRunning)
                {
                    list.Add(behaviour);
                }
            }
            return list;
        }

        static void RunStarts()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (Component component in s_components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && !behaviour.m_started && behaviour.m_awoken && !behaviour.m_destroyed
                        && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.m_started = true;
                        started = true;
                        Send(behaviour, "Start");
                    }
                }
            }
        }

        internal static void FlushDestroy()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object target = s_pendingDestroy[0];
                s_pendingDestroy.RemoveAt(0);
                GameObject gameObject = target as GameObject;
                if (gameObject != null)
                {
                    DestroyNow(gameObject);
                }
                else if (target is Component component && !(target is Transform) && !component.m_destroyed)
                {
                    if (component is Behaviour behaviour && behaviour.enabled && behaviour.m_awoken && component.gameObject.activeInHierarchy)
                    {
                        Send(component, "OnDisable");
                    }
                    component.m_destroyed = true;
                    component.gameObject.m_components.Remove(component);
                    s_components.Remove(component);
                }
            }
        }

        internal static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.m_destroyed)
            {
                return;
            }
            List<GameObject> tree = gameObject.Tree(true);
            if (gameObject.activeInHierarchy)
            {
                foreach (GameObject member in tree)
                {
                    member.SendEnabled("OnDisable");
                }
            }
            Transform parent = gameObject.transform.m_parent;
            if (parent != null)
            {
                parent.m_children.Remove(gameObject.transform);
            }
            // No OnDestroy is sent to the destroyed behaviours here, unlike Unity; only OnDisable
            // goes out.
            foreach (GameObject member in tree)
            {
                member.m_destroyed = true;
                s_objects.Remove(member);
                foreach (Component component in member.m_components)
                {
                    component.m_destroyed = true;
                    s_components.Remove(component);
                }
            }
        }

        static void LoadPendingScenes()
        {
            while (s_pendingScenes.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> load = s_pendingScenes[0];
                s_pendingScenes.RemoveAt(0);
                // Root objects are destroyed even when the name has no builder, and
                // loadedLevelName still changes.
                foreach (GameObject gameObject in s_objects.ToArray())
                {
                    if (gameObject.transform.m_parent == null && !gameObject.m_dontDestroyOnLoad)
                    {
                        DestroyNow(gameObject);
                    }
                }
                Action builder;
                if (Scenes.TryGetValue(load.Key, out builder))
                {
                    builder();
                }
                else
                {
                    Debug.Log("Scene '" + load.Key + "' is not registered; nothing was built.");
                }
                Application.loadedLevelName = load.Key;
                load.Value.isDone = true;
            }
        }

        /// <summary>
        /// Calls the named method of a MonoBehaviour, found on its class or a base class, public or
        /// not. A method taking no parameter is called without the value.
        /// </summary>
        internal static void Send(Component target, string name, object value = null)
        {
            if (!(target is MonoBehaviour))
            {
                return;
            }
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
            {
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] arguments = parameters.Length == 0 ? null : new object[] { value };
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a message is rethrown with its own stack and ends the whole
                // frame, unlike Unity, which logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (!s_methods.TryGetValue(key, out found))
            {
                found = new MethodInfo[1];
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found[0] == null; t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (method.Name == name && method.GetParameters().Length <= 1)
                        {
                            found[0] = method;
                            break;
                        }
                    }
                }
                s_methods[key] = found;
            }
            return found[0];
        }
    }
}
