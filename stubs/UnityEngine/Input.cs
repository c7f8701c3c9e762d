// Stand-in for Unity's engine: time, input, screen, application, device facts and PlayerPrefs.
// Values come from the host (see Host).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;

        internal static void Advance(float step)
        {
            // Real time moves by the same fixed step as game time, so realtimeSinceStartup counts
            // the frames that were run and not wall-clock time, unlike Unity.
            realtimeSinceStartup += step;
            time += step * timeScale;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27, A = 97 }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get; internal set; }
        public int tapCount { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static bool pressed, wasPressed, down, up;
        private static Vector2 pointer, lastPointer;
        private static float touchStart, lastTapTime = -10f;
        private static int taps;
        private static Touch[] frameTouches = new Touch[0];

        public static Vector3 acceleration { get; internal set; }
        public static Vector3 mousePosition { get { return pointer; } }

        internal static void SetPointer(bool isPressed, Vector2 position)
        {
            pressed = isPressed;
            pointer = position;
        }

        internal static void BeginFrame()
        {
            down = pressed && !wasPressed;
            up = !pressed && wasPressed;
            frameTouches = new Touch[0];
            // On a device the first finger is the pointer; Unity reports it as a touch.
            if (Application.platform == RuntimePlatform.IPhonePlayer && (pressed || up))
            {
                if (down)
                {
                    taps = Time.realtimeSinceStartup - lastTapTime < 0.5f ? taps + 1 : 1;
                    touchStart = Time.realtimeSinceStartup;
                }
                TouchPhase phase = down ? TouchPhase.Began : up ? TouchPhase.Ended
                    : pointer.x != lastPointer.x || pointer.y != lastPointer.y ? TouchPhase.Moved : TouchPhase.Stationary;
                // deltaTime here is the time since the finger went down, whereas Unity gives the
                // time since the touch last changed.
                frameTouches = new Touch[] { new Touch {
                    position = pointer, deltaPosition = down ? new Vector2(0f, 0f) : pointer - lastPointer,
                    deltaTime = Time.realtimeSinceStartup - touchStart, tapCount = taps, phase = phase } };
                if (up)
                    lastTapTime = Time.realtimeSinceStartup;
            }
        }

        internal static void EndFrame()
        {
            wasPressed = pressed;
            lastPointer = pointer;
            keysUp.Clear();
        }

        /// <summary>A frame with a press or a release has that mouse event before the repaint.</summary>
        internal static IEnumerable<EventType> GUIEvents()
        {
            if (down)
                yield return EventType.MouseDown;
            if (up)
                yield return EventType.MouseUp;
            yield return EventType.Repaint;
        }

        /// <summary>
        /// Only button 0 can ever be down here, whereas Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && pressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis the host never set reads as 0, and a set value comes back with no smoothing,
            // whereas Unity throws for an axis that is not set up and smooths keyboard axes.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen, iPad2Gen }

    public static class iPhone
    {
        public static iPhoneGeneration generation { get; internal set; }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
        public static bool isPlaying = true;

        public static void OpenURL(string url) { Host.Note("url", url); }

        public static void Quit()
        {
            Host.Note("quit", null);
            Host.QuitRequested = true;
        }
    }

    /// <summary>Kept in the host's file as "key=value" lines; read on first use, written on Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(Host.PrefsPath))
                        foreach (string line in File.ReadAllLines(Host.PrefsPath))
                        {
                            int eq = line.LastIndexOf('=');
                            int value;
                            if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value))
                                values[line.Substring(0, eq)] = value;
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(Host.PrefsPath, lines);
        }
    }
}
