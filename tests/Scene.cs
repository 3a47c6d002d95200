/*
 * Builds each test's starting state: a reset editor host, a new temporary working folder and a
 * Main Canvas holding a UIManager and TestUI objects. The other helpers add a UI under any parent,
 * turn an object into a prefab at a path, print a parent's children in order, and set non-public
 * fields by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEditor;
using Tool.UI;
using Xunit;

// The stand-in's state is static, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class TestUI : UIBase
    {
        /// <summary>
        /// NonSerialized keeps this counter out of the serialized fields that
        /// UnityEngine.Object.SerializedFields collects.
        /// </summary>
        [NonSerialized]
        public int horizontalCalls;

        public override void OnHorizontalScreen()
        {
            base.OnHorizontalScreen();
            ++horizontalCalls;
        }
    }

    public static class Scene
    {
        // A fresh Editor and project folder, with a "Main Canvas" holding a UIManager and the UIs.
        public static TestUI[] New(params string[] uiNames)
        {
            EditorHost.Reset();
            // As the Editor loads the editor scripts.
            Assembly.Load("Tool");
            // Each test gets its own temporary folder, so the relative Assets paths used for
            // prefabs start empty.
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("ui-tools-").FullName);
            GameObject canvas = new GameObject("Main Canvas");
            canvas.AddComponent<UIManager>();
            return Array.ConvertAll(uiNames, name => AddUI(canvas.transform, name));
        }

        public static TestUI AddUI(Transform parent, string name)
        {
            GameObject ui = new GameObject(name);
            ui.transform.SetParent(parent, false);
            return ui.AddComponent<TestUI>();
        }

        public static GameObject MakePrefab(GameObject source, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return PrefabUtility.ReplacePrefab(source, PrefabUtility.CreateEmptyPrefab(path));
        }

        // The children's names, marked "-" where a CanvasGroup makes them non-interactable.
        public static string Children(Transform parent)
        {
            string names = string.Empty;
            for (int i = 0; i < parent.childCount; ++i)
            {
                CanvasGroup group = parent.GetChild(i).GetComponent<CanvasGroup>();
                // Each name ends in a space, or in "- " when blocked, giving strings such as "B-
                // C- A ".
                names += parent.GetChild(i).name + (group == null || group.interactable ? " " : "- ");
            }
            return names;
        }

        public static void SetField(Type type, object target, string field, object value)
        {
            // Private fields of a base type are not found through a derived type, so callers pass
            // the declaring type.
            type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
