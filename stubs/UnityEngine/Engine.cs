// Stand-in for the Unity engine's player loop: the engine is not here, so this runs the scripts the way
// Unity does (Awake/OnEnable on activation, Start before the first Update, FixedUpdate per fixed step,
// coroutines and Invoke in game time, Destroy at the end of the frame, scene loads). The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host registers scene builders, creates prefabs inside Assets and calls RunFrame once per
    /// frame, and each frame lasts FrameTime times Time.timeScale instead of Unity's measured frame
    /// time. Activation, Instantiate and scene loads gather new objects first and wake them
    /// together, so Awake and OnEnable run only once a whole hierarchy exists. Invoke, delayed
    /// Destroy and WaitForSeconds all compare against Time.time, which advances after Update and
    /// the animators in each frame.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeTime;
        internal int resumeFrame;
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// What the host calls to play Unity's part: registering scenes, building assets and running frames.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        private static readonly List<GameObject> sceneObjects = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<GameObject> pendingAwake;
        private static string pendingScene;
        private static bool inFrame;
        private static float fixedTimeLeft;

        public static bool BuildingAssets { get; private set; }
        public static int FrameCount { get; private set; }
        public static IEnumerable<GameObject> SceneObjects => sceneObjects.Where(go => !go.destroyed);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Objects created inside the returned scope are prefab assets: never awake, never found.
        /// </summary>
        public static IDisposable Assets()
        {
            BuildingAssets = true;
            return new AssetScope();
        }

        private sealed class AssetScope : IDisposable
        {
            public void Dispose() => BuildingAssets = false;
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset)
            {
                sceneObjects.Add(go);
            }
        }

        internal static void OnComponentAdded(Component component)
        {
            GameObject go = component.gameObject;
            if (go.isAsset || !(component is MonoBehaviour behaviour))
            {
                return;
            }
            if (pendingAwake != null)
            {
                pendingAwake.Add(go);
            }
            else if (go.activeInHierarchy)
            {
                Wake(behaviour);
            }
        }

        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || go.destroyed || wasActive == go.activeInHierarchy || pendingAwake != null)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in Tree(go).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy)
                {
                    Wake(behaviour);
                }
                else if (behaviour.awoken && behaviour.enabled && ActiveBelow(behaviour.gameObject, go))
                {
                    coroutines.RemoveAll(c => c.owner == behaviour);
                    Call(behaviour, "OnDisable");
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour mono && mono.awoken && mono.gameObject.activeInHierarchy)
            {
                Call(mono, mono.enabled ? "OnEnable" : "OnDisable");
            }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.gameObject.activeInHierarchy || behaviour.destroyed)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.destroyed)
            {
                Call(behaviour, "OnEnable");
            }
        }

        private static bool ActiveBelow(GameObject g, GameObject top)
        {
            return g == top || (g.activeSelf && ActiveBelow(g.transform.parent.gameObject, top));
        }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject descendant in Tree(child.gameObject))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Calls a message by name, private ones too, as Unity does; an exception is logged and play goes on.
        /// </summary>
        internal static void Call(MonoBehaviour target, string methodName, object argument = null)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName);
            if (method == null)
            {
                return;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { argument };
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogError($"Exception in {target.GetType().Name}.{methodName}: {ex.InnerException}");
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> previous = pendingAwake;
            pendingAwake = new List<GameObject>();

            GameObject copy = CloneTree(source, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in copies.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, copies);
                }
            }
            copy.transform.SetParent(parent, false);
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;

            List<GameObject> toWake = pendingAwake;
            pendingAwake = previous;
            if (pendingAwake != null)
            {
                pendingAwake.AddRange(toWake);
            }
            else
            {
                WakeAll(toWake);
            }
            return original is GameObject ? (T)(Object)copy : (T)copies[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;

            foreach (Component component in source.components.Skip(1))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
                if (clone is MonoBehaviour)
                {
                    pendingAwake.Add(copy);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// Copies serialized fields (public or [SerializeField]); references into the copied tree point
        /// at the copies, those outside stay.
        /// </summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> copies)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (field.IsPublic && !field.IsDefined(typeof(NonSerializedAttribute))) || field.IsDefined(typeof(SerializeField));
                    if (serialized && !field.IsInitOnly)
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), copies));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> copies)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (copies.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is Object)
            {
                return value;
            }
            if (value is Array array)
            {
                Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    newArray.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return newArray;
            }
            if (value is IList list)
            {
                IList newList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    newList.Add(CopyValue(item, copies));
                }
                return newList;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
            {
                object newValue = Activator.CreateInstance(value.GetType(), true);
                // A plain serializable object reached twice within one Instantiate is copied once
                // and shared by both fields, whereas Unity serializes such objects inline, so each
                // field gets its own copy.
                copies[value] = newValue;
                CopyFields(value, newValue, copies);
                return newValue;
            }
            return value;
        }

        private static void WakeAll(List<GameObject> objects)
        {
            foreach (GameObject go in objects.Distinct().ToList())
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!behaviour.awoken)
                    {
                        Wake(behaviour);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (target)
            {
                destroys.Add((target, Time.time + delay));
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject go)
            {
                foreach (GameObject g in Tree(go).ToList())
                {
                    foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (behaviour.awoken && behaviour.enabled && g.activeInHierarchy)
                        {
                            Call(behaviour, "OnDisable");
                        }
                        if (behaviour.awoken)
                        {
                            Call(behaviour, "OnDestroy");
                        }
                    }
                }
                foreach (GameObject g in Tree(go).ToList())
                {
                    g.components.ForEach(c => c.destroyed = true);
                    g.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (target is Component component)
            {
                // A destroyed component gets only OnDestroy here, while Unity first calls
                // OnDisable when the behaviour was enabled on an active object.
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    Call(behaviour, "OnDestroy");
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else
            {
                target.destroyed = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
            }
        }

        private static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception ex)
            {
                Debug.LogError($"Exception in a coroutine of {coroutine.owner.GetType().Name}: {ex}");
                more = false;
            }
            if (!more)
            {
                StopCoroutine(coroutine);
                return;
            }
            coroutine.resumeFrame = FrameCount + 1;
            // Only WaitForSeconds waits for time; any other yielded value, a Coroutine included,
            // resumes on the next frame, whereas Unity waits for a yielded Coroutine to finish.
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        internal static void Invoke(MonoBehaviour target, string methodName, float delay) => invokes.Add((target, methodName, Time.time + delay));

        internal static void CancelInvoke(MonoBehaviour target) => invokes.RemoveAll(i => i.target == (object)target);

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // Unity completes LoadScene in the next frame, but here the load runs at the end of
            // the current RunFrame, or at once when called between frames.
            pendingScene = name;
            if (!inFrame)
            {
                ApplySceneLoad();
            }
        }

        private static void ApplySceneLoad()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in sceneObjects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad && !g.destroyed).ToList())
            {
                DestroyNow(go);
            }
            sceneObjects.RemoveAll(g => g.destroyed);
            destroys.RemoveAll(d => d.target.destroyed);

            pendingAwake = new List<GameObject>();
            scenes[name]();
            List<GameObject> toWake = pendingAwake;
            pendingAwake = null;
            WakeAll(toWake);
        }

        /// <summary>
        /// One frame: Start for new behaviours, FixedUpdate per fixed step, Update, Invoke and
        /// coroutines, then destruction and any scene load.
        /// </summary>
        public static void RunFrame()
        {
            inFrame = true;
            Time.deltaTime = FrameTime * Time.timeScale;

            RunStarts();
            fixedTimeLeft += Time.deltaTime;
            while (fixedTimeLeft >= Time.fixedDeltaTime)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour behaviour in Running())
                {
                    if (behaviour && behaviour.isActiveAndEnabled)
                    {
                        Call(behaviour, "FixedUpdate");
                    }
                }
                Time.deltaTime = frameDelta;
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour && behaviour.isActiveAndEnabled)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Animator animator in SceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<Animator>().ToList())
            {
                animator.Advance(Time.deltaTime);
            }
            Time.time += Time.deltaTime;

            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.target)
                {
                    Call(invoke.target, invoke.method);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                bool running = coroutine.owner && coroutine.owner.gameObject.activeInHierarchy && !coroutine.done;
                if (!running)
                {
                    coroutines.Remove(coroutine);
                }
                else if (FrameCount >= coroutine.resumeFrame && Time.time >= coroutine.resumeTime)
                {
                    Step(coroutine);
                }
            }

            foreach (var destroy in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.target);
            }
            sceneObjects.RemoveAll(g => g.destroyed);
            if (pendingScene != null)
            {
                ApplySceneLoad();
            }

            Input.EndFrame();
            FrameCount++;
            inFrame = false;
        }

        private static void RunStarts()
        {
            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken && !b.started && b.isActiveAndEnabled && !IsDestroying(b)).ToList())
                {
                    if (!behaviour.started && behaviour && behaviour.isActiveAndEnabled)
                    {
                        behaviour.started = true;
                        startedAny = true;
                        Call(behaviour, "Start");
                    }
                }
            }
        }

        private static bool IsDestroying(MonoBehaviour behaviour)
        {
            return destroys.Any(d => d.time <= Time.time && (d.target == (object)behaviour || d.target == (object)behaviour.gameObject));
        }

        private static IEnumerable<MonoBehaviour> Behaviours() => SceneObjects.SelectMany(go => go.components).OfType<MonoBehaviour>();

        private static List<MonoBehaviour> Running() => Behaviours().Where(b => b.started && b.isActiveAndEnabled).ToList();
    }
}
