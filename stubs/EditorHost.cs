// Not part of Unity: the host's side of the stand-in, where the example and the tests play the
// Editor: they press and type into controls, run GUI passes and read what those drew.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEditor
{
    public static class EditorHost
    {
        private static List<string> drawn = new List<string>();
        // Controls by caption, or by "row/caption", each with the text typed into it, or empty.
        private static Dictionary<string, string> input = new Dictionary<string, string>();
        // The first label of the row being drawn names it; null outside a row.
        private static string row;

        public static void Press(string control)
        {
            input[control] = string.Empty;
        }

        public static void Type(string control, string text)
        {
            input[control] = text;
        }

        // One GUI pass, with what it drew, a line or a row each.
        public static List<string> Pass(params object[] views)
        {
            drawn.Clear();
            foreach (object view in views)
            {
                row = null;
                GUI.contentColor = Color.white;
                EditorWindow window = view as EditorWindow;
                if (window == null)
                {
                    if (views.Length > 1)
                    {
                        drawn.Add("-- " + ((Editor)view).target.GetType().Name);
                    }
                    ((Editor)view).OnInspectorGUI();
                }
                else
                {
                    // The Editor tells its windows of hierarchy changes before they next draw.
                    if (GameObject.hierarchyChanged)
                    {
                        GameObject.hierarchyChanged = false;
                        Message(window, "OnHierarchyChange");
                    }
                    Message(window, "OnGUI");
                }
            }
            input.Clear();
            return new List<string>(drawn);
        }

        // An editor for each component.
        public static List<Editor> Inspect(GameObject gameObject)
        {
            return gameObject.components.ConvertAll(component => Editor.CreateEditor(component));
        }

        // The size that the Game view has selected, or null while it is closed.
        public static string GameViewSize
        {
            get
            {
                GameView gameView = (GameView)EditorWindow.windows.GetValueOrDefault(typeof(GameView));
                return gameView == null ? null : GameViewSizes.current.GetGroup(0).GetDisplayTexts()[gameView.selectedSizeIndex];
            }
        }

        // An empty scene and Editor.
        public static void Reset()
        {
            GameObject.all.Clear();
            GameObject.hierarchyChanged = false;
            AssetDatabase.assets.Clear();
            EditorWindow.windows.Clear();
            EditorWindow.focusedWindow = null;
            Selection.activeObject = null;
            GameViewSizes.current = new GameViewSizes();
            Screen.orientation = ScreenOrientation.Portrait;
            input.Clear();
        }

        // Calls a message method by name, public or not, as the engine does.
        internal static void Message(object target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (info != null)
            {
                info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        // The types of the loaded assemblies that are built against this stand-in.
        internal static List<Type> Types()
        {
            List<Type> types = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (Array.Exists(assembly.GetReferencedAssemblies(), name => name.Name == typeof(EditorHost).Assembly.GetName().Name))
                {
                    types.AddRange(assembly.GetTypes());
                }
            }
            return types;
        }

        internal static void Row(bool begin)
        {
            row = begin ? string.Empty : null;
            if (begin)
            {
                drawn.Add("|");
            }
        }

        internal static void Record(string cell, string label = null)
        {
            if (row == string.Empty && label != null)
            {
                row = label;
            }
            if (row != null)
            {
                drawn[drawn.Count - 1] += " " + cell + " |";
            }
            else
            {
                drawn.Add(cell);
            }
        }

        // What the host typed into this control, empty where it pressed it, null where neither;
        // the first control of a caption takes it, unless it names the control's row.
        internal static string Hit(string control)
        {
            string key = row != null && input.ContainsKey(row + "/" + control) ? row + "/" + control : control;
            string typed;
            input.TryGetValue(key, out typed);
            input.Remove(key);
            return typed;
        }
    }
}
