// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI (GUI, GUIStyle, Event, Graphics) as IMGUI
// runs it: one call per event, a button is true on the MouseUp inside its rect, a modal window takes the input.
// Each label and button drawn on a Repaint is recorded so the host can print the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12 }

    public class Event
    {
        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        internal static Event s_Current = new Event { type = EventType.Layout };
        public static Event current { get { return s_Current; } set { s_Current = value; } }
        public void Use() { type = EventType.Used; }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState m_Normal = new GUIStyleState();
        public GUIStyleState m_Active = new GUIStyleState();
        public GUIStyleState normal { get { return m_Normal; } }
        public GUIStyleState active { get { return m_Active; } }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public static GUIStyle none { get { return new GUIStyle(); } }
    }

    public class GUISkin
    {
        public GUIStyle horizontalScrollbar { get; set; }
        public GUIStyle verticalScrollbar { get; set; }
    }

    public static class GUIUtility
    {
        public static bool hasModalWindow { get { return GUI.s_ModalLastFrame || GUI.s_ModalThisFrame; } }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        internal static bool s_ModalLastFrame, s_ModalThisFrame, s_InModal;
        internal static Vector2 s_Offset;
        internal static Vector2 s_DownPos = new Vector2(-1, -1), s_UpPos = new Vector2(-1, -1);
        internal static MonoBehaviour s_Caller;
        static GUISkin s_Skin = new GUISkin();

        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static GUISkin skin { get { return s_Skin; } }

        static Rect ToScreen(Rect r)
        {
            Matrix4x4 m = matrix;
            Vector3 p = m.MultiplyPoint3x4(new Vector3(r.x + s_Offset.x, r.y + s_Offset.y, 0));
            return new Rect(p.x, p.y, r.width * m.m00, r.height * m.m11);
        }
        static bool TakesInput { get { return !s_ModalLastFrame || s_InModal; } }

        static void Record(string kind, Rect r, string text, GUIStyle style)
        {
            if (Event.current.type != EventType.Repaint) return;
            Host.s_Drawn.Add(new Host.Drawn { Kind = kind, Rect = ToScreen(r), Text = text, Style = style, Caller = s_Caller });
        }

        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, style); }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", position, text, style);
            if (!TakesInput) return false;
            Rect r = ToScreen(position);
            if (Event.current.type == EventType.MouseUp && r.Contains(s_UpPos) && r.Contains(s_DownPos))
            {
                Event.current.Use();
                return true;
            }
            return false;
        }

        static Rect DoWindow(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style, bool modal)
        {
            Record("window", clientRect, text, style);
            Vector2 save = s_Offset; bool inModal = s_InModal;
            s_Offset = new Vector2(s_Offset.x + clientRect.x, s_Offset.y + clientRect.y);
            s_InModal = modal;
            try { func(id); }
            finally { s_Offset = save; s_InModal = inModal; }
            return clientRect;
        }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return DoWindow(id, clientRect, func, text, style, false); }
        public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            s_ModalThisFrame = true;
            return DoWindow(id, clientRect, func, text, style, true);
        }
        public static void BringWindowToFront(int windowID) { }

        static Stack<Vector2> s_Scroll = new Stack<Vector2>();
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            s_Scroll.Push(s_Offset);
            s_Offset = new Vector2(s_Offset.x + position.x - scrollPosition.x, s_Offset.y + position.y - scrollPosition.y);
            return scrollPosition;
        }
        public static void EndScrollView() { if (s_Scroll.Count > 0) s_Offset = s_Scroll.Pop(); }
    }
}
