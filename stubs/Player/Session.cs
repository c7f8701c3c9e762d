// Plays the Unity player's part: runs the game's frames on the engine stand-in and turns typed
// commands into input, then tells what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Extensions.Windows;
using UnityEngine;

namespace Player
{
    public class Session
    {
        private readonly Main main;
        private readonly Options options;
        private Vector2 pointer;
        private string lastWindows = string.Empty;
        private Transform lastLevel;

        /// <summary>
        /// The game's frames run one at a time on a fixed step, and only when a command calls for
        /// them, whereas the Unity player runs frames on its own as real time passes.
        /// </summary>
        public Session(Options options)
        {
            this.options = options;
            main = Scene.Build(options);
            Host.Frame();
        }

        public Main Main
        {
            get { return main; }
        }

        public bool Quit
        {
            get { return Host.QuitRequested; }
        }

        /// <summary>
        /// Runs one command and gives what happened: the game's notes (log lines, sounds, links,
        /// loads of prefabs, quitting, script errors) and the windows shown when they changed.
        /// </summary>
        public List<string> Run(string line)
        {
            string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> output = new List<string>();
            if (words.Length == 0)
                return output;
            switch (words[0])
            {
                case "tap":
                    Press(Number(words[1]), Number(words[2]));
                    Release();
                    Host.Frame();
                    break;
                case "press":
                    Press(Number(words[1]), Number(words[2]));
                    break;
                case "move":
                    pointer = ToScreen(Number(words[1]), Number(words[2]));
                    Host.SetPointer(true, pointer);
                    Host.Frame();
                    Host.Frame();
                    break;
                case "release":
                    Release();
                    break;
                case "key":
                    // The game sees only a key release, in the next frame, with no press or held
                    // state before it; on the Unity player a key goes down, is held, and then
                    // comes up over several frames.
                    Host.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Host.Frame();
                    break;
                case "tilt":
                    float tilt = Number(words[1]);
                    // A landscape editor reads the tilt's y from the Horizontal axis.
                    if (options.Platform == RuntimePlatform.IPhonePlayer)
                        Host.SetAcceleration(new Vector3(0f, tilt, 0f));
                    else
                        Host.SetAxis("Horizontal", tilt);
                    Host.Frame();
                    break;
                case "wait":
                    // Waiting runs frames back to back on the fixed frame step, so no wall-clock
                    // time passes, unlike waiting on the Unity player.
                    Host.Frames(Number(words[1]));
                    break;
                case "screen":
                    Host.SetScreen((int)Number(words[1]), (int)Number(words[2]));
                    // The game looks at the screen's size every two seconds.
                    Host.Frames(WindowCall.SCREEN_SIZE_TIME_DETECTION + 0.1f);
                    break;
                case "look":
                    output.AddRange(Look());
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    output.Add("commands: tap X Y, press X Y, move X Y, release, key NAME, tilt V, wait SECONDS, screen W H, look, quit");
                    return output;
            }
            foreach (string note in Host.Notes)
                if (!note.StartsWith("load texture") && !note.StartsWith("load sound"))
                    output.Add(note);
            Host.Notes.Clear();
            Transform level = Info.LevelController.CURRENT_LEVEL_TRANSFORM;
            if (!ReferenceEquals(level, lastLevel))
                output.Add(level == null ? "level: none" : string.Format("level started: stage {0}, level {1}", Info.LevelController.CURRENT_STAGE + 1, Info.LevelController.CURRENT_LEVEL + 1));
            lastLevel = level;
            string windows = string.Join(", ", ShownWindows());
            if (windows != lastWindows)
                output.Add("windows: " + (windows.Length == 0 ? "none" : windows));
            lastWindows = windows;
            return output;
        }

        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>GUI coordinates (origin top left) to screen pixels (origin bottom left).</summary>
        private static Vector2 ToScreen(float x, float y)
        {
            return new Vector2(x, Screen.height - y);
        }

        private void Press(float x, float y)
        {
            pointer = ToScreen(x, y);
            Host.SetPointer(true, pointer);
            Host.Frame();
        }

        private void Release()
        {
            Host.SetPointer(false, pointer);
            Host.Frame();
        }

        /// <summary>The shown windows, by the names Main gives them.</summary>
        public List<string> ShownWindows()
        {
            Dictionary<Window, string> names = new Dictionary<Window, string>();
            foreach (FieldInfo field in typeof(Main).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                Window window = field.GetValue(main) as Window;
                if (window != null)
                    names[window] = field.Name;
            }
            List<string> shown = new List<string>();
            for (WindowsListNode node = WindowsPool.GetFirst; node != null; node = node.Next)
                shown.Add(names.ContainsKey(node.Current) ? names[node.Current] : node.Current.GetType().Name);
            return shown;
        }

        /// <summary>What is on the screen: the windows, the enabled GUI textures and texts (GUI coordinates), and what the GUI drew.</summary>
        public List<string> Look()
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format(CultureInfo.InvariantCulture, "screen {0}x{1}, time {2:0.00} s, time scale {3}", Screen.width, Screen.height, Time.time, Time.timeScale));
            lines.Add("windows: " + string.Join(", ", ShownWindows()));
            List<GUIElement> elements = new List<GUIElement>();
            foreach (GUIElement element in Host.Components<GUIElement>())
                if (element.enabled)
                    elements.Add(element);
            elements.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            foreach (GUIElement element in elements)
            {
                Rect r = element.GetScreenRect();
                Rect gui = new Rect(r.x, Screen.height - r.yMax, r.width, r.height);
                GUITexture texture = element as GUITexture;
                if (texture != null)
                    lines.Add("  texture " + (texture.texture == null ? "none" : texture.texture.name) + " " + gui);
                else
                    lines.Add("  text \"" + ((GUIText)element).text + "\"");
            }
            foreach (string drawn in GUI.Drawn)
                lines.Add("  gui " + drawn);
            if (Info.LevelController.CURRENT_LEVEL_TRANSFORM != null)
                lines.Add(string.Format("  level: stage {0}, level {1}", Info.LevelController.CURRENT_STAGE + 1, Info.LevelController.CURRENT_LEVEL + 1));
            if (main.FonPlane.gameObject.active)
                lines.Add("  backdrop " + main.FonPlane.name);
            foreach (Accelerometer tilt in Host.Components<Accelerometer>())
                foreach (Transform layer in tilt.Bgs)
                    if (layer.gameObject.active)
                        lines.Add(string.Format(CultureInfo.InvariantCulture, "  tilt layer {0} at x {1:0.###}, texture {2}", layer.name, layer.localPosition.x,
                            layer.GetComponent<Renderer>().sharedMaterial.mainTexture == null ? "none" : layer.GetComponent<Renderer>().sharedMaterial.mainTexture.name));
            return lines;
        }
    }
}
