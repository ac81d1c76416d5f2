/*
 * Stand-in for the game engine's script runtime: MonoBehaviour with its messages (Awake,
 * OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable) called by name through
 * reflection, coroutines with their wait types, Invoke and Time. Host is the engine's own part,
 * which game scripts never call: the example and the tests step frames with it, run seconds,
 * empty the scene and register assets for Resources.Load. One frame is 0.02 s: the fixed step,
 * then Update (Start first, due waits and invokes), LateUpdate, and the end of the frame
 * (WaitForEndOfFrame, then the destroys asked for during the frame).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool _awoken, _started;

        /// <summary>Runs the routine at once up to its first yield; an inactive object starts none.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Host._coroutines.Add(coroutine);
            Host.Resume(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host._coroutines.RemoveAll(c => c._owner == this && c._routine == routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeAfter(methodName, time));
        }

        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            // A method name with no match does nothing here, since Host.Call just returns false,
            // while Unity logs an error that the invoked method couldn't be called.
            Host.Call(this, methodName, null);
        }
    }

    public class YieldInstruction
    {
        internal Host.Phase _phase = Host.Phase.Update;
        internal float _seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal Host.Phase _waitPhase;
        internal int _waitFrame;
        internal float _waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _routine = routine; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    /// <summary>Time is never scaled here, so real time and game time are the same clock.</summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float time) { _seconds = time; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
        public WaitForFixedUpdate() { _phase = Host.Phase.Fixed; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame() { _phase = Host.Phase.EndOfFrame; }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at 0.02 s here, while in Unity it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => Host.FrameTime;
        public static float fixedDeltaTime => Host.FrameTime;
        public static float time => Host._frame * Host.FrameTime;
    }

    public static class Host
    {
        public const float FrameTime = 0.02f;
        internal enum Phase { Idle, Fixed, Update, Late, EndOfFrame }

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int _frame;
        static Phase _phase;

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            _frame++;
            _phase = Phase.Fixed;
            // Each frame runs exactly one FixedUpdate here, while Unity runs as many fixed steps
            // as the elapsed time calls for, which can be none or several in one frame.
            CallAll("FixedUpdate");
            ResumeAll();
            _phase = Phase.Update;
            CallAll("Update");
            ResumeAll();
            _phase = Phase.Late;
            CallAll("LateUpdate");
            _phase = Phase.EndOfFrame;
            ResumeAll();
            foreach (Object obj in _toDestroy.ToArray())
            {
                DestroyNow(obj);
            }
            _toDestroy.Clear();
            _phase = Phase.Idle;
        }

        /// <summary>Runs frames for that many seconds.</summary>
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
            {
                Step();
            }
        }

        /// <summary>Empties the scene, as a new launch would, with a new empty data folder.</summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            _objects.Clear();
            _coroutines.Clear();
            _toDestroy.Clear();
            _resources.Clear();
            _frame = 0;
            _phase = Phase.Idle;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            AudioListener.volume = 1;
            string dataFolder = Path.Combine(Path.GetTempPath(), "persistent" + Environment.ProcessId);
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
            Application.persistentDataPath = dataFolder;
        }

        /// <summary>Makes an asset loadable with Resources.Load under that path.</summary>
        public static void Register(string path, Object asset) => _resources[path] = asset;

        static void CallAll(string message)
        {
            foreach (GameObject go in _objects.ToArray())
            {
                foreach (Component component in go._components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && !behaviour._destroyed && go.activeInHierarchy)
                    {
                        if (!behaviour._started)
                        {
                            behaviour._started = true;
                            Call(behaviour, "Start", null);
                        }
                        Call(behaviour, message, null);
                    }
                }
            }
        }

        /// <summary>Resumes the coroutines waiting for this point of the frame and due now.</summary>
        static void ResumeAll()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (coroutine._waitPhase == _phase && coroutine._waitFrame <= _frame && Time.time + 1e-4f >= coroutine._waitUntil && _coroutines.Contains(coroutine))
                {
                    Resume(coroutine);
                }
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            if (!coroutine._routine.MoveNext())
            {
                _coroutines.Remove(coroutine);
                return;
            }
            YieldInstruction wait = coroutine._routine.Current as YieldInstruction ?? new YieldInstruction();
            coroutine._waitPhase = wait._phase;
            bool laterThisFrame = wait._phase == Phase.EndOfFrame && _phase != Phase.Idle && _phase != Phase.EndOfFrame;
            coroutine._waitFrame = laterThisFrame ? _frame : _frame + 1;
            coroutine._waitUntil = Time.time + wait._seconds;
        }

        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component component in go._components.ToArray())
            {
                if (component is MonoBehaviour behaviour && go.activeInHierarchy == active)
                {
                    if (active) Enable(behaviour);
                    else Disable(behaviour);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                Call(behaviour, "Awake", null);
            }
            if (behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable", null);
            }
        }

        static void Disable(MonoBehaviour behaviour)
        {
            _coroutines.RemoveAll(c => c._owner == behaviour);
            Call(behaviour, "OnDisable", null);
        }

        internal static void Destroy(Object obj)
        {
            if (!_toDestroy.Contains(obj))
            {
                _toDestroy.Add(obj);
            }
        }

        /// <summary>
        /// No OnDestroy message is sent here, while Unity calls OnDestroy on the scripts of a
        /// destroyed object.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go && !go._destroyed)
            {
                if (go.activeInHierarchy)
                {
                    Activate(go, false);
                }
                go.transform.parent?._children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is MonoBehaviour behaviour && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy)
            {
                Disable(behaviour);
            }
            obj._destroyed = true;
            (obj as Component)?.gameObject._components.Remove((Component)obj);
        }

        static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            _objects.Remove(go);
            go._components.ForEach(c => c._destroyed = true);
            _coroutines.RemoveAll(c => c._owner.gameObject == go);
            foreach (Transform child in go.transform._children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>Calls the method of that name on target, with value where it takes one; false where it has none.</summary>
        internal static bool Call(object target, string name, object value)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == name && m.GetParameters().Length <= 1);
                }
                _methods[(type, name)] = found;
            }
            return found;
        }
    }
}
