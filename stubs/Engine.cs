// Stand-in for the Unity engine's player loop, and the host surface through which example/ and the
// tests register and load scenes, run frames and pass on a player's taps, clicks and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dan.Main;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int pendingScene = -1;
        static int sceneIndex;
        static int frame;
        static double fixedBacklog;
        static bool building;
        public static bool quitRequested;

        public static GameObject[] Objects => objects.ToArray();

        internal static string SceneName => scenes[sceneIndex].name;

        // Scenes are registered in build order.
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.name == name);
        }

        public static bool Load(string name)
        {
            int index = SceneIndex(name);
            if (index >= 0)
            {
                Load(index);
            }
            return index >= 0;
        }

        // Every object not kept by DontDestroyOnLoad goes, then the scene's builder makes the new one.
        public static void Load(int index)
        {
            foreach (var obj in objects.Where(o => !o.kept).ToList())
            {
                Remove(obj);
            }
            sceneIndex = index;
            building = true;
            scenes[index].build();
            building = false;
            Wake(null);
        }

        // One frame of 1/60 s unscaled.
        public static void Frame()
        {
            frame++;
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            float delta = Time.timeScale / 60f;
            Time.unscaled += 1.0 / 60;
            Time.scaled += delta;
            Time.deltaTime = delta;
            foreach (var script in Scripts())
            {
                if (!script.started && script.awoken && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            for (fixedBacklog += delta; fixedBacklog >= Time.fixedDeltaTime - 1e-6; fixedBacklog -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
                {
                    // Bodies move only by their own velocity, with no gravity, drag or collision
                    // applied, unlike Unity's 2D physics.
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
                }
            }
            Time.deltaTime = delta;
            Broadcast("Update");
            foreach (var invocation in invocations.ToList())
            {
                if (Time.scaled >= invocation.next - 1e-6)
                {
                    invocation.next += invocation.rate;
                    Send(invocation.owner, invocation.method);
                }
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.done && !(coroutine.wait is WaitForEndOfFrame) && Due(coroutine))
                {
                    Step(coroutine);
                }
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.done && coroutine.wait is WaitForEndOfFrame)
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var obj in objects.Where(o => doomed.Any(d => o.transform.IsChildOf(d.transform))).ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !quitRequested; i--)
            {
                Frame();
            }
        }

        // Down through the next frame.
        public static void PressKey(KeyCode key)
        {
            keysPressed.Add(key);
        }

        public static bool Tap(GameObject obj)
        {
            if (obj == null || !obj.activeInHierarchy)
            {
                return false;
            }
            // OnMouseDown reaches every script on the object with no collider or pointer test,
            // unlike Unity, which sends it only to an object with a collider under the pointer.
            foreach (var script in obj.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, "OnMouseDown");
            }
            return true;
        }

        public static bool Click(GameObject obj)
        {
            var button = obj?.GetComponent<Button>();
            if (button == null || !obj.activeInHierarchy || !button.interactable)
            {
                return false;
            }
            Safely(button.onClick.Invoke);
            return true;
        }

        // Clears every object, scene, timer and service between tests.
        public static void Reset()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            doomed.Clear();
            coroutines.Clear();
            invocations.Clear();
            scenes.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            pendingScene = -1;
            frame = 0;
            fixedBacklog = 0;
            quitRequested = false;
            Time.scaled = Time.unscaled = 0;
            Time.timeScale = 1f;
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 1;
            Advertisement.Reset();
            LeaderboardCreator.Reset();
        }

        // Awake for each script that comes to life active, once.
        internal static void Wake(Transform root)
        {
            if (building)
            {
                return;
            }
            foreach (var obj in objects.ToList())
            {
                if (obj.activeInHierarchy && (root == null || obj.transform.IsChildOf(root)))
                {
                    foreach (var script in obj.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
                    {
                        script.awoken = true;
                        Send(script, "Awake");
                    }
                }
            }
        }

        static void Remove(GameObject obj)
        {
            if (!objects.Remove(obj))
            {
                return;
            }
            obj.destroyed = true;
            // Only OnDestroy is sent here, unlike Unity, which first sends OnDisable to an enabled
            // script on an active object.
            foreach (var script in obj.components.OfType<MonoBehaviour>())
            {
                if (script.awoken)
                {
                    Send(script, "OnDestroy");
                }
                coroutines.ForEach(c => c.done |= c.owner == script);
                invocations.RemoveAll(i => i.owner == script);
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        static void Broadcast(string message)
        {
            foreach (var script in Scripts())
            {
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    Send(script, message);
                }
            }
        }

        // Messages are found by name whatever their access.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            return method;
        }

        static void Send(MonoBehaviour script, string message)
        {
            var method = Method(script.GetType(), message);
            if (method != null)
            {
                Safely(() => method.Invoke(script, null));
            }
        }

        // An exception from a script is printed and the frame goes on.
        static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Only the exception's type and message are printed, where Unity logs it with a
                // stack trace.
                var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine(cause.GetType().Name + ": " + cause.Message);
            }
        }

        // Runs to the first yield at once.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, next = Time.scaled + time, rate = rate });
        }

        static void Step(Coroutine coroutine)
        {
            bool more = false;
            Safely(() => more = coroutine.routine.MoveNext());
            if (!more)
            {
                coroutine.done = true;
                return;
            }
            coroutine.wait = coroutine.routine.Current;
            coroutine.frame = frame;
            if (coroutine.wait is WaitForSeconds wait)
            {
                coroutine.until = Time.scaled + wait.seconds;
            }
            if (coroutine.wait is WaitForSecondsRealtime realtime)
            {
                coroutine.until = Time.unscaled + realtime.seconds;
            }
        }

        static bool Due(Coroutine coroutine)
        {
            if (coroutine.wait is WaitForSeconds)
            {
                return Time.scaled >= coroutine.until - 1e-6;
            }
            if (coroutine.wait is WaitForSecondsRealtime)
            {
                return Time.unscaled >= coroutine.until - 1e-6;
            }
            // Any other yielded value resumes on the next frame; Unity instead waits until a
            // yielded coroutine finishes or a custom yield instruction stops waiting.
            return frame > coroutine.frame;
        }
    }
}
