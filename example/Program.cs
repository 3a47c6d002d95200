// The start: plays the Unity Editor's part on the stand-in in stubs/ (see the README).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEditor;
using Tool.UI;

namespace Example
{
    /// <summary>
    /// A UI with one serialized field, so an inspector of it has something to draw.
    /// </summary>
    public class ExampleUI : UIBase
    {
        public string title = "Example";
    }

    public static class Program
    {
        /// <summary>
        /// args[0] names a menu item, or else a prefab asset path or scene object to inspect. Each
        /// later argument is one pass of input: controls joined by '+', each a caption to press or
        /// caption=text to type. Returns 1 when args[0] matches nothing.
        /// </summary>
        public static int Main(string[] args)
        {
            // A fresh project folder, the working directory as in Unity, and the editor scripts.
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("unity-project-").FullName);
            // The assembly is loaded so that its [MenuItem] methods and custom editors are among
            // the types EditorHost searches.
            Assembly.Load("Tool");
            BuildScene();

            // Holds the window a menu item showed, or else one editor for each component of the
            // target.
            object[] views = { null };
            if (args.Length > 0 && EditorApplication.ExecuteMenuItem(args[0]))
            {
                views[0] = EditorWindow.focusedWindow;
            }
            else
            {
                // An asset path is tried before a scene object's name.
                GameObject target = args.Length == 0 ? null : AssetDatabase.LoadMainAssetAtPath(args[0]) as GameObject ?? GameObject.Find(args[0]);
                if (target == null)
                {
                    Console.WriteLine("usage: see the README");
                    return 1;
                }
                views = EditorHost.Inspect(target).ToArray();
            }

            // Pass 0 draws with no input to show the starting state, and pass n applies args[n].
            // For example, two arguments give two passes.
            for (int pass = 0; pass < args.Length; ++pass)
            {
                Console.WriteLine("== Pass " + (pass + 1) + (pass == 0 ? string.Empty : ": " + args[pass]));
                foreach (string control in pass == 0 ? new string[0] : args[pass].Split('+'))
                {
                    int equals = control.IndexOf('=');
                    // "Name=5" types "5" into Name, while a bare "Name" presses it with empty
                    // text.
                    EditorHost.Type(equals == -1 ? control : control.Substring(0, equals), equals == -1 ? string.Empty : control.Substring(equals + 1));
                }

                // Selection and size are captured before the pass, so only the changes that pass
                // made are printed.
                UnityEngine.Object selection = Selection.activeObject;
                string gameViewSize = EditorHost.GameViewSize;
                try
                {
                    Console.WriteLine(string.Join(Environment.NewLine, EditorHost.Pass(views)));
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception: " + e.Message);
                }
                if (Selection.activeObject != selection)
                {
                    Console.WriteLine("Selection: " + Selection.activeObject.name + " " + AssetDatabase.GetAssetPath(Selection.activeObject));
                }
                if (EditorHost.GameViewSize != gameViewSize)
                {
                    Console.WriteLine("Game view size: " + EditorHost.GameViewSize);
                }
            }

            // An entry without a CanvasGroup counts as interactable.
            Console.WriteLine("== Main Canvas");
            Transform canvas = GameObject.Find("Main Canvas").transform;
            for (int i = 0; i < canvas.childCount; ++i)
            {
                GameObject child = canvas.GetChild(i).gameObject;
                CanvasGroup group = child.GetComponent<CanvasGroup>();
                UIBase ui = child.GetComponent<UIBase>();
                Console.WriteLine(child.name + " active: " + child.activeSelf + ", interactable: " + (group == null || group.interactable) + (ui == null ? string.Empty : ", " + ui.currentScreenMode));
            }
            return 0;
        }

        /// <summary>
        /// Builds the scene the passes work on. The canvas holds Menu, Shop and Popup in that
        /// order, so Popup is the last drawn and sits on top. Popup is copied to a prefab, and a
        /// layout row holds four icons, one of them hidden.
        /// </summary>
        private static void BuildScene()
        {
            GameObject canvas = new GameObject("Main Canvas");
            canvas.AddComponent<UIManager>();
            foreach (string name in new string[] { "Menu", "Shop", "Popup" })
            {
                GameObject ui = new GameObject(name);
                ui.transform.SetParent(canvas.transform, false);
                ui.AddComponent<ExampleUI>();
            }
            Directory.CreateDirectory("Assets/UI/Singleton/HD");
            // The prefab lies under "Singleton/HD", the folder that UIManager's path helper gives
            // for HD.
            PrefabUtility.ReplacePrefab(GameObject.Find("Popup"), PrefabUtility.CreateEmptyPrefab("Assets/UI/Singleton/HD/Popup.prefab"));
            // Shop becomes modal, with Menu directly below it and Popup above it.
            GameObject.Find("Shop").GetComponent<UIBase>().SetModal(true);

            GameObject layout = new GameObject("Layout");
            layout.AddComponent<UILayoutGroupFixedElementSize>();
            foreach (string name in new string[] { "Icon 1", "Icon 2", "Icon 3", "Hidden Icon" })
            {
                GameObject icon = new GameObject(name);
                icon.transform.SetParent(layout.transform, false);
                icon.AddComponent<Image>();
            }
            GameObject.Find("Hidden Icon").SetActive(false);
            // Only active RectTransform children are laid out, so the hidden icon is left out.
            // Three icons at the default width of 100 and no spacing make a row 300 wide.
            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)layout.transform);
        }
    }
}
