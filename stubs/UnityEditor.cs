// Stand-in for the Unity Editor (UnityEditor), with only the members that the project's editor
// scripts call. Its state is static, as the Editor's is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace UnityEditor
{
    public class MenuItem : Attribute
    {
        internal string path;

        public MenuItem(string itemName)
        {
            path = itemName;
        }
    }

    public class CustomEditor : Attribute
    {
        internal Type inspectedType;
        internal bool forChildClasses;

        public CustomEditor(Type inspectedType, bool editorForChildClasses)
        {
            this.inspectedType = inspectedType;
            forChildClasses = editorForChildClasses;
        }
    }

    public class InitializeOnLoad : Attribute
    {
    }

    public static class EditorApplication
    {
        /// <summary>
        /// Only [MenuItem] methods in the loaded project assemblies are searched, and the first
        /// match runs. Unity's own menu items are not found here, though Unity would run them too.
        /// </summary>
        public static bool ExecuteMenuItem(string menuItemPath)
        {
            foreach (Type type in EditorHost.Types())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    MenuItem item = (MenuItem)Attribute.GetCustomAttribute(method, typeof(MenuItem));
                    if (item != null && item.path == menuItemPath)
                    {
                        method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class Editor : UnityEngine.Object
    {
        public UnityEngine.Object target;

        // The [CustomEditor] for the object's type, or a base type where it says so.
        public static Editor CreateEditor(UnityEngine.Object targetObject)
        {
            Type editorType = typeof(Editor);
            foreach (Type type in EditorHost.Types())
            {
                CustomEditor custom = (CustomEditor)Attribute.GetCustomAttribute(type, typeof(CustomEditor));
                if (custom != null && (custom.inspectedType == targetObject.GetType() || custom.forChildClasses && custom.inspectedType.IsInstanceOfType(targetObject)))
                {
                    editorType = type;
                }
            }
            Editor editor = (Editor)Activator.CreateInstance(editorType);
            editor.target = targetObject;
            EditorHost.Message(editor, "OnEnable");
            return editor;
        }

        // Draws the target's serialized fields with their values.
        public virtual void OnInspectorGUI()
        {
            foreach (FieldInfo field in SerializedFields(target.GetType()))
            {
                EditorHost.Record(field.Name + ": " + field.GetValue(target));
            }
        }
    }

    public class EditorWindow : UnityEngine.Object
    {
        internal static Dictionary<Type, EditorWindow> windows = new Dictionary<Type, EditorWindow>();

        // The window shown last, which the host draws.
        public static EditorWindow focusedWindow;

        /// <summary>
        /// The window is created if needed but is neither shown nor focused, so focusedWindow is
        /// left unchanged. Unity's GetWindow shows and focuses it.
        /// </summary>
        public static EditorWindow GetWindow(Type t)
        {
            if (!windows.ContainsKey(t))
            {
                windows[t] = (EditorWindow)Activator.CreateInstance(t, true);
            }
            return windows[t];
        }

        public void Show()
        {
            focusedWindow = this;
        }

        // The host draws every pass.
        public void Repaint()
        {
        }
    }

    public static class EditorStyles
    {
        public static GUIStyle label = new GUIStyle();
        public static GUIStyle foldout = new GUIStyle();
    }

    public static class EditorGUILayout
    {
        public static string TextField(string label, string text)
        {
            text = EditorHost.Hit(label) ?? text;
            EditorHost.Record(label + " \"" + text + "\"");
            return text;
        }

        public static bool Toggle(string label, bool value)
        {
            value ^= EditorHost.Hit(label) != null;
            EditorHost.Record((value ? "[x] " : "[ ] ") + label);
            return value;
        }

        public static bool Foldout(bool foldout, string content, GUIStyle style)
        {
            foldout ^= EditorHost.Hit(content) != null;
            EditorHost.Record((foldout ? "v " : "> ") + content);
            return foldout;
        }
    }

    public static class EditorUtility
    {
        // Assets are held in memory, so their changes need no saving.
        public static void SetDirty(UnityEngine.Object target)
        {
        }

        // True when the host pressed the ok button.
        public static bool DisplayDialog(string title, string message, string ok, string cancel)
        {
            EditorHost.Record("Dialog " + title + " " + message + " [" + ok + "] [" + cancel + "]");
            return EditorHost.Hit(ok) != null;
        }
    }

    public static class Selection
    {
        public static UnityEngine.Object activeObject;
    }

    public enum PrefabType
    {
        None, Prefab
    }

    public static class PrefabUtility
    {
        public static PrefabType GetPrefabType(UnityEngine.Object target)
        {
            return AssetDatabase.GetAssetPath(target) == string.Empty ? PrefabType.None : PrefabType.Prefab;
        }

        public static UnityEngine.Object CreateEmptyPrefab(string path)
        {
            AssetDatabase.Add(path, new GameObject(Path.GetFileNameWithoutExtension(path)));
            return AssetDatabase.assets[path];
        }

        // The prefab becomes a copy of the source's hierarchy, components and serialized fields.
        public static GameObject ReplacePrefab(GameObject go, UnityEngine.Object targetPrefab)
        {
            string path = AssetDatabase.GetAssetPath(targetPrefab);
            AssetDatabase.assets[path].Forget();
            GameObject copy = Copy(go, null);
            copy.name = targetPrefab.name;
            AssetDatabase.Add(path, copy);
            return copy;
        }

        private static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name);
            copy.transform.SetParent(parent, false);
            // An asset's root is out of the scene, and so the copy gets no messages.
            copy.assetPath = parent == null ? string.Empty : null;
            if (source.transform is RectTransform)
            {
                copy.UseRectTransform();
            }
            for (int i = 0; i < source.components.Count; ++i)
            {
                Component component = i == 0 ? copy.transform : copy.AddComponent(source.components[i].GetType());
                foreach (FieldInfo field in UnityEngine.Object.SerializedFields(component.GetType()))
                {
                    field.SetValue(component, field.GetValue(source.components[i]));
                }
            }
            copy.SetActive(source.activeSelf);
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public static class AssetDatabase
    {
        // Held in memory; each has a file at its path under the project folder.
        internal static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        public static string GetAssetPath(UnityEngine.Object assetObject)
        {
            Component component = assetObject as Component;
            Transform root = component != null ? component.transform : ((GameObject)assetObject).transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return root.gameObject.assetPath ?? string.Empty;
        }

        public static UnityEngine.Object LoadMainAssetAtPath(string assetPath)
        {
            GameObject asset;
            assets.TryGetValue(assetPath, out asset);
            return asset;
        }

        /// <summary>
        /// Returns the new folder's path, where Unity returns its GUID.
        /// </summary>
        public static string CreateFolder(string parentFolder, string newFolderName)
        {
            string path = Path.Combine(parentFolder, newFolderName);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Only the prefabs held in memory are deleted. Any other path, a folder included, gives
        /// false, where Unity would delete that asset.
        /// </summary>
        public static bool DeleteAsset(string path)
        {
            GameObject asset;
            if (!assets.TryGetValue(path, out asset))
            {
                return false;
            }
            assets.Remove(path);
            asset.Forget();
            File.Delete(path);
            return true;
        }

        internal static void Add(string path, GameObject root)
        {
            root.assetPath = path;
            assets[path] = root;
            File.WriteAllText(path, root.name);
        }
    }

    public class MonoScript : UnityEngine.Object
    {
        internal int executionOrder;
    }

    public class MonoImporter
    {
        // One script per MonoBehaviour class loaded.
        private static Dictionary<Type, MonoScript> scripts = new Dictionary<Type, MonoScript>();

        public static MonoScript[] GetAllRuntimeMonoScripts()
        {
            foreach (Type type in EditorHost.Types())
            {
                if (typeof(MonoBehaviour).IsAssignableFrom(type) && !scripts.ContainsKey(type))
                {
                    scripts[type] = new MonoScript();
                    scripts[type].name = type.Name;
                }
            }
            return new List<MonoScript>(scripts.Values).ToArray();
        }

        public static int GetExecutionOrder(MonoScript script)
        {
            return script.executionOrder;
        }

        public static void SetExecutionOrder(MonoScript script, int order)
        {
            script.executionOrder = order;
        }
    }
}
