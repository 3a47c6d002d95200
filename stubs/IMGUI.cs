// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle): each call draws a line, or a
// cell of a row, into the record that the host prints, and a control returns what the host pressed
// or typed into it.
using UnityEditor;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal, Bold
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState();
        public FontStyle fontStyle;
        public int fontSize;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            onNormal.textColor = other.onNormal.textColor;
            fontStyle = other.fontStyle;
            fontSize = other.fontSize;
        }
    }

    public class GUISkin
    {
        public GUIStyle GetStyle(string styleName)
        {
            return new GUIStyle();
        }
    }

    public class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static Color contentColor = Color.white;
        public static GUISkin skin = new GUISkin();
    }

    public static class GUILayout
    {
        public static void BeginHorizontal(GUIStyle style)
        {
            EditorHost.Row(true);
        }

        public static void EndHorizontal()
        {
            EditorHost.Row(false);
        }

        // A label prints with the text colour in effect: its style's, else GUI.contentColor.
        public static void Label(string text)
        {
            EditorHost.Record(text + " (" + GUI.contentColor + ")", text);
        }

        public static void Label(string text, GUIStyle style)
        {
            EditorHost.Record(text + " (" + style.normal.textColor + ")", text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            EditorHost.Record("[" + text + "]");
            return EditorHost.Hit(text) != null;
        }

        public static GUILayoutOption MinWidth(float minWidth)
        {
            return new GUILayoutOption();
        }

        public static void Space(float pixels)
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }
    }
}
