// Stand-in for Unity's engine: the host side. The program that plays the Unity player's part (or a
// test) sets the screen, the device and the input through this class and runs frames; each frame
// calls the behaviours as Unity's player loop does. The stand-in also notes what the game does
// (sounds, links, loads, log lines, quitting) for the host to print.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static float fixedTime;

        private class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
        }

        /// <summary>What the game did since the host last cleared it: "sound: ...", "url: ...", "log: ...", "load prefab: ...", "quit".</summary>
        public static readonly List<string> Notes = new List<string>();

        /// <summary>Exceptions that scripts threw, which Unity would have logged.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The fixed step by which each frame advances both clocks.</summary>
        public static float FrameTime = 0.02f;

        /// <summary>Where PlayerPrefs are kept between starts.</summary>
        public static string PrefsPath = "PlayerPrefs.txt";

        public static bool QuitRequested { get; internal set; }

        internal static void Note(string kind, object text)
        {
            Notes.Add(text == null ? kind : kind + ": " + text);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>A desktop, or an iPhone of the given generation.</summary>
        public static void SetDevice(RuntimePlatform platform, iPhoneGeneration generation)
        {
            Application.platform = platform;
            iPhone.generation = generation;
        }

        /// <summary>The pointer (mouse, or the first finger on a device) in screen pixels, origin bottom left.</summary>
        public static void SetPointer(bool pressed, Vector2 position) { Input.SetPointer(pressed, position); }

        /// <summary>The key is released in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { Input.keysUp.Add(key); }

        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

        /// <summary>Makes the object an asset that Resources.Load returns at the path; it takes no part in the scene.</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            GameObject go = asset is Component ? ((Component)asset).gameObject : asset as GameObject;
            if (go != null)
                go.isAsset = true;
            assets[path] = asset;
        }

        internal static Object FindAsset(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        /// <summary>Calls a message such as OnCollisionEnter or OnTriggerEnter on the object's active behaviours.</summary>
        public static void Send(GameObject target, string message, object argument)
        {
            if (!target.active || !target.InScene)
                return;
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
                if (b.enabled && b.awoken)
                    Call(b, message, argument);
        }

        /// <summary>One frame: Start, FixedUpdate (on scaled time), Update, due Invokes, LateUpdate, then OnGUI per GUI event.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            foreach (MonoBehaviour b in Running())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            fixedTime += FrameTime * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Running())
                    Call(b, "FixedUpdate");
                foreach (ConstantForce f in Components<ConstantForce>())
                    f.Apply(Time.fixedDeltaTime);
            }
            foreach (MonoBehaviour b in Running())
                Call(b, "Update");
            RunInvocations();
            foreach (MonoBehaviour b in Running())
                Call(b, "LateUpdate");
            foreach (EventType type in Input.GUIEvents())
            {
                Event.current = new Event(type);
                if (type == EventType.Repaint)
                    GUI.BeginRepaint();
                foreach (MonoBehaviour b in Running())
                    Call(b, "OnGUI");
            }
            Event.current = null;
            Input.EndFrame();
        }

        public static void Frames(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += FrameTime)
                Frame();
        }

        /// <summary>Ends the run: PlayerPrefs are written, as the player does when it quits.</summary>
        public static void Shutdown()
        {
            PlayerPrefs.Save();
        }

        private static List<MonoBehaviour> Running()
        {
            return Components<MonoBehaviour>().FindAll(b => b.enabled && b.awoken);
        }

        /// <summary>The components of a kind on the scene's active objects, for the frame, physics and the host to show.</summary>
        public static List<T> Components<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeSelf && go.InScene)
                    list.AddRange(go.GetComponents<T>());
            return list;
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay)
        {
            invocations.Add(new Invocation { Target = target, Method = method, Time = Time.time + delay });
        }

        internal static void Unschedule(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => ReferenceEquals(i.Target, target) && i.Method == method);
        }

        /// <summary>Due calls run in time order, also for inactive objects; destroyed ones are dropped.</summary>
        private static void RunInvocations()
        {
            while (true)
            {
                Invocation next = null;
                foreach (Invocation i in invocations)
                    if (i.Time <= Time.time + 1e-5f && (next == null || i.Time < next.Time))
                        next = i;
                if (next == null)
                    return;
                invocations.Remove(next);
                if (next.Target != null)
                    Call(next.Target, next.Method);
            }
        }

        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Finds the instance method by name, private ones included, as Unity does.</summary>
        internal static void Call(MonoBehaviour target, string name, params object[] args)
        {
            Type type = target.GetType();
            string key = type.AssemblyQualifiedName + "." + name + "/" + args.Length;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == args.Length)
                            method = m;
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs a script's exception and goes on with the frame.
                Note("exception", e.InnerException.GetType().Name + " in " + type.Name + "." + name + ": " + e.InnerException.Message);
                Errors.Add(e.InnerException);
            }
        }
    }
}
