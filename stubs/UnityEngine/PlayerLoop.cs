// Stand-in for the Unity player's frame loop: messages, coroutines, destroys, cloning and scene loads, driven by stubs/Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> ToDestroy = new List<Object>();
        private static readonly List<Routine> Routines = new List<Routine>();
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> Methods = new Dictionary<(Type, string, bool), MethodInfo>();
        private static bool building;
        internal static string PendingScene;

        /// <summary>Exceptions the game threw in a message, a coroutine or a listener; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static string ActiveScene { get; private set; }

        public static void RegisterScene(string name, Action builder) => Scenes[name] = builder;

        /// <summary>Objects alive now, in creation order.</summary>
        public static IEnumerable<GameObject> LiveObjects() => Objects.ToList();

        internal static IEnumerable<Component> LiveComponents() =>
            LiveObjects().SelectMany(o => o.components.ToList()).Where(c => !c.destroyed);

        /// <summary>Clock forward, Start where due, Update, coroutines, then destroys and a pending scene load.</summary>
        public static void RunFrame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            var behaviours = LiveComponents().OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                if (Runs(b)) { b.started = true; Call(b, "Start", null); }
            }
            // Only Start and Update run each frame here, while Unity also calls FixedUpdate and
            // LateUpdate, and OnEnable and OnDisable as behaviours and objects switch.
            foreach (var b in behaviours.Where(b => b.started))
            {
                if (Runs(b)) Call(b, "Update", null);
            }
            foreach (var routine in Routines.ToList())
            {
                // Only a destroyed owner ends its coroutines here, while Unity also stops a
                // behaviour's coroutines when its GameObject is deactivated.
                if (routine.Owner.destroyed) routine.Stopped = true;
                if (!routine.Stopped && Time.frameCount > routine.Frame && Time.time >= routine.ResumeAt - 1e-4f) Step(routine);
            }
            Routines.RemoveAll(r => r.Stopped);
            FlushDestroys();
            if (PendingScene != null) LoadScene();
            Input.EndFrame();
        }

        public static void RunSeconds(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) RunFrame();
        }

        public static void SendFocus(bool hasFocus)
        {
            foreach (var b in LiveComponents().OfType<MonoBehaviour>().ToList()) Call(b, "OnApplicationFocus", hasFocus);
        }

        /// <summary>Destroys every object, kept ones too, and starts the clock again: a fresh player for tests.</summary>
        public static void Reset()
        {
            ToDestroy.AddRange(LiveObjects());
            FlushDestroys();
            Routines.Clear();
            Exceptions.Clear();
            PendingScene = null;
            Input.SetMouse(Vector3.zero, false);
            Input.EndFrame();
            Time.time = 0;
            Time.frameCount = 0;
        }

        private static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Awake for the behaviours of an active object and its children, once, unless a scene is being built.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || go.destroyed || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>Calls the most derived declaration of the named method, public or private, with no argument or one.</summary>
        internal static object Call(MonoBehaviour target, string name, object argument)
        {
            var key = (target.GetType(), name, argument == null);
            if (!Methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (argument == null ? 0 : 1));
                }
                Methods[key] = method;
            }
            try
            {
                return method?.Invoke(target, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator enumerator, string name)
        {
            var routine = new Routine { Owner = owner, Enumerator = enumerator, Name = name };
            if (enumerator != null)
            {
                Routines.Add(routine);
                Step(routine);
            }
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var r in Routines.Where(r => r.Owner == owner && (name == null || r.Name == name))) r.Stopped = true;
        }

        private static void Step(Routine routine)
        {
            try
            {
                if (!routine.Enumerator.MoveNext())
                {
                    routine.Stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                routine.Stopped = true;
                Debug.LogException(e);
                return;
            }
            routine.Frame = Time.frameCount;
            // Any yield other than WaitForSeconds waits exactly one frame here, including
            // WaitForEndOfFrame and a yielded Coroutine. Unity resumes after WaitForEndOfFrame
            // late in the same frame and waits for a yielded coroutine to finish.
            routine.ResumeAt = Time.time + ((routine.Enumerator.Current as WaitForSeconds)?.Seconds ?? 0);
        }

        private static void FlushDestroys()
        {
            while (ToDestroy.Count > 0)
            {
                var list = ToDestroy.ToList();
                ToDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.SetParent(null);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.destroyed = true;
                Objects.Remove(go);
            }
            else
            {
                o.destroyed = true;
                // OnDestroy is called here even on a behaviour that was never awoken, while Unity
                // calls it only on objects that were once active.
                if (o is MonoBehaviour b) Call(b, "OnDestroy", null);
            }
        }

        private static void LoadScene()
        {
            ActiveScene = PendingScene;
            PendingScene = null;
            foreach (var go in LiveObjects().Where(o => o.transform.parent is null && !o.kept)) DestroyNow(go);
            building = true;
            try
            {
                // A name that was never registered throws KeyNotFoundException here, after the old
                // objects are already gone. Unity logs an error for a scene missing from the build
                // and loads nothing.
                Scenes[ActiveScene]();
            }
            finally
            {
                building = false;
            }
            foreach (var go in LiveObjects().Where(o => o.transform.parent is null)) Wake(go);
            FlushDestroys();
        }

        /// <summary>Clones a GameObject with its children and components; references into the clone point at the clone.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.transform.position = source.transform.position;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // MonoBehaviour's own fields are the engine's bookkeeping: a clone is awoken and started afresh.
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    if (type == typeof(MonoBehaviour)) continue;
                    foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
                    }
                }
            }
            Wake(copy);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copied root keeps the source's name, while Unity's Instantiate appends "(Clone)"
            // to the name of the root.
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (var c in source.components.Where(c => !(c is Transform))) map[c] = copy.Add(c.GetType());
            foreach (var child in source.transform.children)
            {
                Transform childCopy = CloneTree(child.gameObject, map).transform;
                childCopy.SetParent(copy.transform);
                childCopy.localPosition = child.localPosition;
            }
            return copy;
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Enumerator;
            public string Name;
            public int Frame;
            public float ResumeAt;
            public bool Stopped;
        }
    }

    public class Coroutine
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        /// <summary>
        /// Each frame advances by this fixed step, while Unity measures deltaTime each frame and
        /// gives it no setter.
        /// </summary>
        public static float deltaTime { get; set; } = 1f / 30f;

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>The player's log goes to standard error.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogException(Exception exception)
        {
            PlayerLoop.Exceptions.Add(exception);
            Console.Error.WriteLine(exception);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame: all that is not kept is destroyed, then the scene is built.</summary>
        public static void LoadScene(string sceneName) => PlayerLoop.PendingScene = sceneName;
    }
}
