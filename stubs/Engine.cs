// Stand-in of the Unity player loop, driven by the player program: scene loads, Awake, Start,
// Update, coroutines and end-of-frame destruction, in fixed frames of 1/60 s of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static string scene;
        internal static string nextScene;
        internal static bool quit;
        static readonly List<Routine> routines = new List<Routine>();
        static Action<string> buildScene;
        static bool loading;
        static double now;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public bool atEndOfFrame;
        }

        /// <summary>
        /// The root objects, in hierarchy order.
        /// </summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return roots.Select(t => t.gameObject); }
        }

        public static bool HasQuit
        {
            get { return quit; }
        }

        /// <summary>
        /// A fresh start of the game: no objects, no time passed, settings read from prefsPath.
        /// </summary>
        public static void Reset(RuntimePlatform platform, string prefsPath, Action<string> sceneBuilder)
        {
            foreach (Transform root in roots.ToArray())
            {
                Remove(root.gameObject);
            }
            routines.Clear();
            toDestroy.Clear();
            Input.held.Clear();
            nextScene = null;
            quit = false;
            now = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Application.platform = platform;
            PlayerPrefs.Open(prefsPath);
            buildScene = sceneBuilder;
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, makes the scene's objects, then
        /// wakes them.
        /// </summary>
        public static void Load(string sceneName)
        {
            foreach (Transform root in roots.ToArray())
            {
                if (!root.gameObject.kept)
                {
                    Remove(root.gameObject);
                }
            }
            scene = sceneName;
            loading = true;
            buildScene(sceneName);
            loading = false;
            foreach (Transform root in roots.ToArray())
            {
                Awaken(root.gameObject);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// Runs one frame with the key held.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Frame();
            Input.held.Remove(key);
        }

        public static void Frame()
        {
            now += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            Resume(r => !r.atEndOfFrame && now >= r.resumeAt - 1e-6);
            Resume(r => r.atEndOfFrame);
            foreach (GameObject go in toDestroy.ToArray())
            {
                Remove(go);
            }
            toDestroy.Clear();
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (Routine r in routines.Where(due).ToArray())
            {
                Step(r);
            }
        }

        static void Step(Routine r)
        {
            bool more = false;
            try
            {
                more = r.owner && r.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.atEndOfFrame = r.body.Current is WaitForEndOfFrame;
            // A routine started during Start or Update that yields null, or a wait already due, is
            // resumed again later in the same frame, where Unity waits for the next frame.
            r.resumeAt = now + (wait == null ? 0 : wait.seconds);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (Transform root in roots)
            {
                found.AddRange(root.gameObject.GetComponentsInChildren<MonoBehaviour>());
            }
            return found;
        }

        /// <summary>
        /// Awake for each component of an active object that has not had it, this object first,
        /// then its children; nothing while a scene is being laid out.
        /// </summary>
        internal static void Awaken(GameObject go)
        {
            // Only Awake is called here; Unity also calls OnEnable after Awake and each time an
            // object turns active.
            if (loading || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awoken && go)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null)
            {
                Invoke(b, m, new object[0]);
            }
        }

        /// <summary>
        /// Calls a script's method; as in Unity, an exception is written to the console and the
        /// game goes on.
        /// </summary>
        public static void Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static void Report(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }

        internal static void Remove(GameObject go)
        {
            if (!go)
            {
                return;
            }
            // Removal calls no OnDestroy or OnDisable, unlike Unity, which calls them on a
            // destroyed object's scripts.
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
            go.transform.parent = null;
            roots.Remove(go.transform);
        }
    }
}
