// Stand-in for the Unity engine's immediate-mode GUI, with no renderer: every Label, Button,
// DrawTexture, slider and SelectionGrid records a line in the frame's Repaint pass (kind, text or
// texture name, style name, control name, rect for textures, a mark on the focused control).
// Sliders and grids return the value they were given; areas, groups, layout groups and spaces draw
// nothing. Control names and focus are kept; skin, color, depth and matrix are kept per OnGUI call.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum EventType { KeyDown = 4, Repaint = 7 }

    public class Event
    {
        public static Event current;
        public EventType type;
        public KeyCode keyCode;
        public static Event KeyboardEvent(string key) { return new Event { type = EventType.KeyDown, keyCode = Input.Parse(key) }; }
        public override bool Equals(object o)
        {
            Event e = o as Event;
            return e != null && e.type == type && (type != EventType.KeyDown || e.keyCode == keyCode);
        }
        public override int GetHashCode() { return (int)type * 1000 + (int)keyCode; }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// In this stub the width and height are ignored and no pixels are made, whereas Unity
        /// creates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    [Serializable]
    public class GUIStyle
    {
        public string name;
        public GUIStyle() { name = ""; }
        public GUIStyle(string name) { this.name = name; }
        /// <summary>
        /// Here a string becomes a new style that only carries the name, whereas Unity looks the
        /// name up in the current skin.
        /// </summary>
        public static implicit operator GUIStyle(string name) { return new GUIStyle(name); }
    }

    public class GUISkin : Object { }

    public sealed class GUILayoutOption { }

    public sealed class GUIText : Behaviour
    {
        public string text = "";
    }

    public static class GUI
    {
        internal static List<string> lines;
        static string nextName, focused = "";
        public static GUISkin skin;
        public static Color color = Color.white;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        internal static void Reset() { focused = ""; nextName = null; BeginCall(); }
        internal static void BeginCall() { skin = null; color = Color.white; depth = 0; matrix = Matrix4x4.identity; nextName = null; }

        internal static void Record(string kind, string text, GUIStyle style, Rect? rect)
        {
            string name = nextName;
            nextName = null;
            if (lines == null) return;
            StringBuilder line = new StringBuilder(kind);
            if (text != null) line.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
            if (style != null && style.name != "") line.Append(" style=").Append(style.name);
            if (name != null) line.Append(" name=").Append(name);
            if (rect.HasValue) line.Append(" at ").Append(rect.Value);
            if (name != null && name == focused) line.Append(" *FOCUS*");
            lines.Add(line.ToString());
        }
        internal static string Name(Texture t) { return t == null ? "(none)" : "texture " + t.name; }

        public static void SetNextControlName(string name) { nextName = name; }
        public static void FocusControl(string name) { focused = name; }
        public static string GetNameOfFocusedControl() { return focused; }

        public static void Label(Rect position, string text) { Label(position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, style, null); }
        public static void Label(Rect position, Texture image) { Record("Label", Name(image), null, position); }
        public static void DrawTexture(Rect position, Texture image) { Record("Texture", Name(image), null, position); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode mode) { DrawTexture(position, image); }
        /// <summary>
        /// Unity returns the value the user dragged to, but this stub always returns the value it
        /// was given.
        /// </summary>
        public static float HorizontalSlider(Rect position, float value, float left, float right, GUIStyle slider, GUIStyle thumb)
        {
            Record("Slider", value.ToString("0.##") + " of " + left + ".." + right, thumb, null);
            return value;
        }
        /// <summary>
        /// Unity returns the index of a newly clicked cell, but this stub always returns the
        /// selection it was given.
        /// </summary>
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
        {
            StringBuilder items = new StringBuilder();
            for (int i = 0; i < texts.Length; i++) items.Append(i == selected ? "[" + texts[i] + "] " : texts[i] + " ");
            Record("SelectionGrid", items.ToString().TrimEnd(), style, null);
            return selected;
        }
        /// <summary>
        /// Unity clips and offsets the controls inside a group, but in this stub groups have no
        /// effect.
        /// </summary>
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }

    public static class GUILayout
    {
        /// <summary>
        /// In this stub the size is dropped and the option is empty, whereas Unity's option carries
        /// the width.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, Texture image) { }
        public static void EndArea() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("Label", text, null, null); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("Label", text, style, null); }
        /// <summary>
        /// This stub never reports a click, so the button is always false, unlike Unity, which
        /// returns true on the frame it is clicked.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) { GUI.Record("Button", text, null, null); return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("Button", text, style, null); return false; }
        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("Button", GUI.Name(image), style, null); return false; }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options)
        {
            GUI.Record("Slider", value.ToString("0.##") + " of " + left + ".." + right, null, null);
            return value;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            Matrix4x4 to = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), Quaternion.identity, new Vector3(1, 1, 1));
            Matrix4x4 back = Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, new Vector3(1, 1, 1));
            GUI.matrix = to * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), new Vector3(1, 1, 1)) * back * GUI.matrix;
        }
    }
}
