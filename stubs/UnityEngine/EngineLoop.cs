// Stand-in for Unity's player loop and scene loading: the host runs frames; each frame runs
// Start, FixedUpdate at a fixed step, Update, Invoke, coroutines, tweens, LateUpdate, then a
// pending scene load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<double, Action>> invokes = new List<KeyValuePair<double, Action>>();
        internal static List<GameObject> building;
        internal static double now;
        internal static double levelLoadTime;
        internal static int frameCount;
        static double fixedTime;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Frame(float deltaTime = 0.02f)
        {
            frameCount++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (Behaviour b in Live())
            {
                if (!b.started && IsLive(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            // Nothing caps catch-up here, so a long frame runs every fixed step that fits. For
            // example, deltaTime 1 with fixedDeltaTime 0.02 gives 50 FixedUpdates, unlike Unity,
            // which limits a frame's fixed steps through Time.maximumDeltaTime.
            while (fixedTime + Time.fixedDeltaTime <= now + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Time.deltaTime = deltaTime;
            }
            Each("Update");
            foreach (KeyValuePair<double, Action> invoke in invokes.ToArray())
            {
                if (invoke.Key <= now + 1e-6 && invokes.Remove(invoke))
                {
                    invoke.Value();
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.ready)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Update(deltaTime);
            Each("LateUpdate");
            SceneManagement.SceneManager.LoadPending();
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Live())
            {
                if (b.started && IsLive(b))
                {
                    Call(b, message, null);
                }
            }
        }

        static List<Behaviour> Live()
        {
            return objects.ToArray().SelectMany(go => go.components).OfType<Behaviour>().Where(IsLive).ToList();
        }

        static bool IsLive(Behaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        // Finds the method on the most derived class that declares it, whatever its visibility.
        static MethodInfo Find(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static bool Call(Behaviour target, string name, object value)
        {
            MethodInfo one = Find(target.GetType(), name, 1);
            MethodInfo none = Find(target.GetType(), name, 0);
            MethodInfo method = value != null ? one ?? none : none ?? one;
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        // Awake once, then OnEnable, for a behaviour whose object is active.
        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable", null);
            }
        }

        static void Disable(Behaviour b)
        {
            if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Call(b, "OnDisable", null);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building != null || b.gameObject == null || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else
            {
                Disable(b);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject o in Subtree(go))
            {
                if (!nowActive)
                {
                    coroutines.RemoveAll(c => c.owner.gameObject == o);
                }
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToArray())
                {
                    if (nowActive && building == null)
                    {
                        Wake(b);
                    }
                    else if (!nowActive)
                    {
                        Disable(b);
                    }
                }
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    foreach (GameObject o in Subtree(child.gameObject))
                    {
                        yield return o;
                    }
                }
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            foreach (Transform child in go.transform)
            {
                DestroyGameObject(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            go.transform.SetParent(null, false);
            objects.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                Disable(b);
                if (b.awoken)
                {
                    Call(b, "OnDestroy", null);
                }
                coroutines.RemoveAll(co => co.owner == b);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // Drops every object not kept by DontDestroyOnLoad, then builds the scene and wakes it.
        internal static void LoadScene(Action build)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
            {
                DestroyGameObject(go);
            }
            levelLoadTime = now;
            building = new List<GameObject>();
            List<GameObject> built = building;
            try
            {
                build();
            }
            finally
            {
                building = null;
            }
            foreach (GameObject go in built)
            {
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                {
                    if (!go.destroyed && go.activeInHierarchy)
                    {
                        Wake(b);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        // The host's part: what the editor's scene file named so would hold.
        public static void Register(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            string sceneName = pending;
            pending = null;
            if (sceneName == null)
            {
                return;
            }
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            EngineLoop.LoadScene(scenes[sceneName]);
        }
    }
}
