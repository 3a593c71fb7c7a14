// Stand-in for the Unity engine's player loop (not Unity API): the scene's objects, the
// script lifecycle (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines,
// Instantiate, Destroy and scene loading. StandIn.Host drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool buildingAssets;
        static int deferAwake;
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static AsyncOperation sceneLoad;
        static int sceneToLoad;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Members | BindingFlags.DeclaredOnly, null, parameters, null);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a message such as Update on a script; an exception is logged and the frame goes on.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            // Looked up once per script type and message, as every script gets Update each frame.
            MethodInfo m;
            if (!messages.TryGetValue((mb.GetType(), message), out m))
            {
                m = FindMethod(mb.GetType(), message, args.Select(a => a.GetType()).ToArray());
                messages[(mb.GetType(), message)] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Register(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            if (deferAwake > 0) deferred.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            StopCoroutines(c => c.owner == mb);
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            Send(mb, "OnDisable");
        }

        static IEnumerable<MonoBehaviour> ScriptsIn(GameObject go)
        {
            return go.components.OfType<MonoBehaviour>()
                .Concat(go.transform.children.ToList().SelectMany(c => ScriptsIn(c.gameObject)));
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset) return;
            foreach (MonoBehaviour mb in ScriptsIn(go).ToList())
            {
                if (active) Wake(mb);
                else Sleep(mb);
            }
        }

        /// <summary>Runs a block that creates objects and wakes them all at its end, as a scene load or a clone does.</summary>
        internal static void Build(Action build)
        {
            deferAwake++;
            try
            {
                build();
            }
            finally
            {
                deferAwake--;
            }
            if (deferAwake > 0) return;
            List<MonoBehaviour> toWake = deferred.ToList();
            deferred.Clear();
            foreach (MonoBehaviour mb in toWake) Wake(mb);
        }

        // Clone ------------------------------------------------------------------------------

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CloneTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                }
            });
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            bool wasBuildingAssets = buildingAssets;
            buildingAssets = false;
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            buildingAssets = wasBuildingAssets;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent);
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: public fields of scripts, and the state of engine components.
        /// References into the cloned hierarchy are pointed at the copies.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    // Private fields of scripts are skipped even where Unity would serialize them,
                    // such as those marked SerializeField. Types declared in this assembly have
                    // all their fields copied, so a cloned Transform keeps its local position,
                    // rotation and scale.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || (!engineType && !f.IsPublic)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Lists, arrays of plain values and instances of serializable classes come back as the
            // same reference, so a clone shares them with its source. Unity's serialized copy
            // gives the clone its own.
            return value;
        }

        // Destroy ----------------------------------------------------------------------------

        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj == null) return;
            if (!immediate)
            {
                pendingDestroy.Add(obj);
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject, true);
                foreach (Component c in go.components.ToList()) Remove(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else
            {
                // Any component takes this branch, a Transform included, whereas Unity refuses to
                // destroy a Transform and logs an error instead.
                Component c = (Component)obj;
                Remove(c);
                c.gameObject.components.Remove(c);
            }
        }

        static void Remove(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Sleep(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // Coroutines -------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(which).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.done)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object wait = co.routine.Current;
            if (wait is IEnumerator nested) wait = StartCoroutine(co.owner, nested, null);
            co.waitFor = wait;
            co.yieldFrame = Time.frameCount;
            if (wait is YieldInstruction y) y.KeepWaiting(ref co.deadline, true);
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.yieldFrame >= Time.frameCount) continue;
                if (co.waitFor is YieldInstruction y && y.KeepWaiting(ref co.deadline, false)) continue;
                Advance(co);
            }
        }

        // Scenes -----------------------------------------------------------------------------

        internal static AsyncOperation LoadSceneAsync(int index)
        {
            sceneLoad = new AsyncOperation();
            sceneToLoad = index;
            return sceneLoad;
        }

        static void StepSceneLoad()
        {
            if (sceneLoad == null) return;
            // Progress rises by 0.3 per frame, capped at 0.9, and the scene is built on the step
            // after it reaches 0.9. A load therefore always takes a few frames, whatever the scene
            // holds.
            if (sceneLoad.progressValue < 0.9f)
            {
                sceneLoad.progressValue = Math.Min(0.9f, sceneLoad.progressValue + 0.3f);
                return;
            }
            AsyncOperation done = sceneLoad;
            sceneLoad = null;
            LoadScene(sceneToLoad);
            done.progressValue = 1f;
            done.isDone = true;
        }

        /// <summary>Destroys what is not kept with DontDestroyOnLoad and builds the scene of that index.</summary>
        internal static void LoadScene(int index)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad).ToList())
            {
                Destroy(go, true);
            }
            Build(scenes[index]);
        }

        // Frame ------------------------------------------------------------------------------

        internal static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            List<Action> calls = nextFrame.ToList();
            nextFrame.Clear();
            foreach (Action call in calls)
            {
                // A service's callback that throws is logged, as Unity logs it, and the frame goes on.
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            List<MonoBehaviour> scripts = behaviours.ToList();
            foreach (MonoBehaviour mb in scripts.Where(Runs).ToList())
            {
                if (mb.started) continue;
                mb.started = true;
                Send(mb, "Start");
            }
            // Only Start and Update are sent each frame. FixedUpdate and LateUpdate, which Unity
            // also calls, never reach scripts in this stub.
            foreach (MonoBehaviour mb in scripts)
            {
                if (Runs(mb) && mb.started) Send(mb, "Update");
            }
            StepCoroutines();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            StepSceneLoad();
            List<Object> toDestroy = pendingDestroy.ToList();
            pendingDestroy.Clear();
            foreach (Object o in toDestroy) Destroy(o, true);
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.gameObject.activeInHierarchy;
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.Where(Runs).ToList()) Send(mb, message, args);
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Destroy(go, true);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            scenes.Clear();
            nextFrame.Clear();
            pendingDestroy.Clear();
            deferred.Clear();
            sceneLoad = null;
        }
    }
}
