// Stand-in for the Unity engine, written for this project's scripts: not Unity's code.
// The host's side, for the example and the tests: register scene builders, build and load
// scenes, run frames on a simulated clock, and deliver pointer and drag events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The simulated length of one frame, in seconds.</summary>
        public const float step = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static bool loading;
        internal static double clock;
        internal static int frameCount;

        public static string activeScene { get; private set; }

        public static IEnumerable<GameObject> roots
        {
            get { return objects.Where(o => o && o.transform.parent == null).ToList(); }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Builds objects as a loaded scene does: Awake waits until all of them and their fields
        /// are set.
        /// </summary>
        public static void Build(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject root in roots)
            {
                WakeUp(root);
            }
        }

        /// <summary>
        /// Unity's SceneManager.LoadScene finishes loading in the next frame; here the old scene is
        /// destroyed and the new one is built and awoken at once, before the call returns.
        /// </summary>
        internal static void LoadScene(string name)
        {
            foreach (GameObject root in roots.Where(r => !r.kept))
            {
                DestroyNow(root);
            }
            activeScene = name;
            Action build;
            if (scenes.TryGetValue(name, out build))
            {
                Build(build);
            }
            else
            {
                // Unity logs an error for a scene name it cannot load and keeps the current scene;
                // here the old objects are already destroyed, so an empty scene becomes active.
                Debug.Log("Scene '" + name + "' has no builder in this host; it is loaded empty.");
            }
        }

        /// <summary>
        /// Destroys every object, stops every coroutine, rewinds the clock and reads PlayerPrefs
        /// again from PLAYERPREFS_FILE.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in roots)
            {
                DestroyNow(root);
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            clock = 0;
            frameCount = 0;
            activeScene = null;
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// One frame: Start of new behaviours, Update, coroutines, end of frame, destruction.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            clock += step;
            FlushDestroyed();
            List<MonoBehaviour> behaviours = objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.awoken && !b.started))
            {
                if (Running(behaviour))
                {
                    behaviour.started = true;
                    var routine = CallMessage(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started))
            {
                if (Running(behaviour))
                {
                    CallMessage(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.done && !coroutine.atEndOfFrame && coroutine.steppedFrame != frameCount && coroutine.resumeAt <= clock + 1e-6)
                {
                    coroutine.Step();
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.done && coroutine.atEndOfFrame)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            FlushDestroyed();
        }

        /// <summary>Runs frames until that much simulated time has passed.</summary>
        public static void Run(float seconds)
        {
            // Unity's frames vary in length; here every frame is exactly step long and the count
            // is rounded, so Run(1) runs 50 frames of 0.02 seconds each.
            for (int i = 0; i < Math.Round(seconds / step); i++)
            {
                Frame();
            }
        }

        public static void PointerDown(GameObject target)
        {
            Send<IPointerDownHandler>(target, (h, data) => h.OnPointerDown(data), new PointerEventData());
        }

        public static void PointerUp(GameObject target)
        {
            Send<IPointerUpHandler>(target, (h, data) => h.OnPointerUp(data), new PointerEventData());
        }

        /// <summary>Pointer down, up and click, as a tap on the object delivers them.</summary>
        public static void Click(GameObject target)
        {
            PointerDown(target);
            PointerUp(target);
            Send<IPointerClickHandler>(target, (h, data) => h.OnPointerClick(data), new PointerEventData());
        }

        /// <summary>Begin drag, drag to a point, end drag, on the object that handles the drag.</summary>
        public static void Drag(GameObject target, Vector2 to)
        {
            var data = new PointerEventData();
            data.position = to;
            GameObject dragged = Send<IBeginDragHandler>(target, (h, d) => h.OnBeginDrag(d), data) ?? target;
            Send<IDragHandler>(dragged, (h, d) => h.OnDrag(d), data);
            Send<IEndDragHandler>(dragged, (h, d) => h.OnEndDrag(d), data);
        }

        /// <summary>
        /// Adds a listener as the scene's inspector sets it: a target, a public method and,
        /// where given, its argument.
        /// </summary>
        public static void Wire(UnityEvent unityEvent, Object target, string method, object argument = null)
        {
            unityEvent.persistent.Add(new PersistentCall(target, method, argument));
        }

        private static GameObject Send<T>(GameObject target, Action<T, PointerEventData> call, PointerEventData data)
        {
            if (!target.activeInHierarchy)
            {
                // Unity's event system never reaches an inactive object and raises nothing; this
                // stub throws instead, so tapping a hidden object fails loudly.
                throw new InvalidOperationException(target.name + " is not shown, so it cannot take a pointer event");
            }
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = t.gameObject.components.Where(c => !(c is Behaviour) || ((Behaviour)c).enabled).OfType<T>().ToList();
                if (handlers.Count > 0)
                {
                    foreach (T handler in handlers)
                    {
                        call(handler, data);
                    }
                    return t.gameObject;
                }
            }
            return null;
        }

        private static bool Running(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Calls Awake on the behaviours of an active object and its active children, once each;
        /// while a scene is being built it waits until the build ends.
        /// </summary>
        internal static void WakeUp(GameObject gameObject)
        {
            if (loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken && !behaviour.destroyed)
                {
                    behaviour.awoken = true;
                    CallMessage(behaviour, "Awake");
                }
            }
            foreach (Transform child in gameObject.transform)
            {
                WakeUp(child.gameObject);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        private static void FlushDestroyed()
        {
            List<Object> queued = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object obj in queued)
            {
                var gameObject = obj as GameObject;
                if (gameObject != null)
                {
                    DestroyNow(gameObject);
                }
                else if (obj)
                {
                    obj.destroyed = true;
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                }
            }
        }

        private static void DestroyNow(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform)
            {
                DestroyNow(child.gameObject);
            }
            gameObject.transform.SetParent(null, false);
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }

        private static object CallMessage(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), message);
            return method == null || method.GetParameters().Length > 0 ? null : Invoke(method, behaviour, null);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>Invokes by reflection and lets the method's own exception through.</summary>
        internal static object Invoke(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
