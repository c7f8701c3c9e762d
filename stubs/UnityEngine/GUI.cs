// Stand-in for Unity's engine: the immediate-mode GUI (buttons take a mouse-up inside them, the first
// one that takes it uses it), GUI events, and the GUITexture and GUIText elements (Unity 3: on screen
// at transform.position in viewport units plus pixelInset). Nothing is rendered: the stand-in keeps
// what the last repaint drew, for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's immediate-mode GUI without drawing anything: each call made during a
    /// repaint event adds a line to a list that BeginRepaint clears, and buttons react to mouse-up
    /// events. Unity's EventType has many more values than these three.
    /// </summary>
    public enum EventType { MouseDown, MouseUp, Repaint }

    public class Event
    {
        internal bool used;

        internal Event(EventType type) { this.type = type; }

        public static Event current { get; internal set; }
        public EventType type { get; private set; }
    }

    public enum TextAnchor { MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            alignment = other.alignment;
            fontSize = other.fontSize;
            normal.textColor = other.normal.textColor;
        }

        public static GUIStyle none { get { return new GUIStyle(); } }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        private static readonly List<string> drawing = new List<string>();

        /// <summary>What the last repaint drew, one line an element, in drawing order.</summary>
        public static List<string> Drawn
        {
            get { return new List<string>(drawing); }
        }

        public static GUISkin skin { get; } = new GUISkin();
        public static Matrix4x4 matrix = Matrix4x4.identity;

        internal static void BeginRepaint()
        {
            drawing.Clear();
        }

        private static bool Repaint { get { return Event.current != null && Event.current.type == EventType.Repaint; } }

        /// <summary>The mouse in GUI coordinates (origin top left).</summary>
        private static Vector2 Mouse { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (Repaint)
                drawing.Add("button " + position);
            Event e = Event.current;
            // Unity's button needs both the press and the release on it and maps the mouse through
            // GUI.matrix. Here any unused mouse-up inside the unrotated rect counts, and the first
            // button that sees it marks the event used.
            if (e == null || e.type != EventType.MouseUp || e.used || !position.Contains(Mouse))
                return false;
            e.used = true;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (Repaint)
                drawing.Add("texture " + (image == null ? "none" : image.name) + " " + position);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (Repaint)
                drawing.Add("label \"" + text + "\" " + position);
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (Input.GetMouseButton(0) && position.Contains(Mouse))
                value = leftValue + (rightValue - leftValue) * (Mouse.x - position.x) / position.width;
            return value;
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
        {
            if (Input.GetMouseButton(0) && position.Contains(Mouse))
                value = topValue + (bottomValue - topValue) * (Mouse.y - position.y) / position.height;
            return value;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.identity, Vector3.one)
                * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, angle), Vector3.one)
                * Matrix4x4.TRS(-(Vector3)pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public class GUIElement : Behaviour
    {
        /// <summary>The element's rectangle in screen pixels, origin bottom left.</summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            Rect inset = PixelInset;
            return new Rect(p.x * Screen.width + inset.x - s.x * Screen.width / 2f, p.y * Screen.height + inset.y - s.y * Screen.height / 2f,
                s.x * Screen.width + inset.width, s.y * Screen.height + inset.height);
        }

        internal virtual Rect PixelInset { get { return new Rect(0f, 0f, 0f, 0f); } }

        public bool HitTest(Vector3 screenPosition)
        {
            return GetScreenRect().Contains(screenPosition);
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;

        internal override Rect PixelInset { get { return pixelInset; } }
    }

    public class GUIText : GUIElement
    {
        public string text = string.Empty;
        public Font font;
    }
}
