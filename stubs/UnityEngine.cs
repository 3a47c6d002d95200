// Stand-in for Unity's engine (UnityEngine): a small scene of its own, with only the members that
// the project's scripts call. Its state is static, as the engine's is.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEditor;

namespace UnityEngine
{
    /// <summary>
    /// Models a Unity scene as one static list of GameObjects, sending Awake, OnEnable and
    /// OnDisable through EditorHost at the moment objects are activated or deactivated, and raising
    /// hierarchyChanged on each structural change.
    /// </summary>
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Searches only components, so asking for GameObject gives an empty array here, while
        /// Unity's returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.Components(type, true).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            Object[] objects = FindObjectsOfType(typeof(T));
            return objects.Length == 0 ? null : (T)objects[0];
        }

        /// <summary>
        /// Works at once and only on a GameObject, since a Component fails the cast; Unity removes
        /// a destroyed component from its object and delays the destruction until after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            if (gameObject.activeInHierarchy)
            {
                gameObject.Activate(false);
            }
            gameObject.transform.Detach();
            gameObject.Forget();
            GameObject.hierarchyChanged = true;
        }

        // The serialized fields of a type, those of its base types first: public or
        // [SerializeField], and not [NonSerialized].
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields = type == typeof(Object) ? new List<FieldInfo>() : SerializedFields(type.BaseType);
            fields.AddRange(Array.FindAll(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                field => (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsDefined(typeof(NonSerializedAttribute), false)));
            return fields;
        }
    }

    public class GameObject : Object
    {
        // Every live object, of the scene and of the assets.
        internal static List<GameObject> all = new List<GameObject>();
        internal static bool hierarchyChanged;

        internal List<Component> components = new List<Component>();
        // Set on the root of an asset's hierarchy, which is not part of the scene.
        internal string assetPath;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            Attach(new Transform());
            hierarchyChanged = true;
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : assetPath == null); }
        }

        public static GameObject Find(string name)
        {
            return all.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
            {
                Activate(!wasActive);
            }
            hierarchyChanged = true;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            // UI components lay out on a RectTransform, which takes the Transform's place.
            if (component is EventSystems.UIBehaviour)
            {
                UseRectTransform();
            }
            Attach(component);
            if (activeInHierarchy)
            {
                component.Enable(true);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)components.Find(component => component is T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = components.FindAll(component => component is T).ConvertAll(component => (T)(object)component);
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }

        internal static List<Object> Components(Type type, bool sceneOnly)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in all)
            {
                foreach (Component component in gameObject.components)
                {
                    if (type.IsInstanceOfType(component) && (!sceneOnly || gameObject.activeInHierarchy))
                    {
                        found.Add(component);
                    }
                }
            }
            return found;
        }

        internal void UseRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform)
            {
                return;
            }

            RectTransform rect = new RectTransform();
            rect.owner = this;
            rect.children = old.children;
            foreach (Transform child in rect.children)
            {
                child.parentTransform = rect;
            }
            rect.parentTransform = old.parentTransform;
            if (old.parentTransform != null)
            {
                old.parentTransform.children[old.GetSiblingIndex()] = rect;
            }
            components[0] = rect;
        }

        // Sends Awake (once) and OnEnable, or OnDisable, to this object and its active children.
        internal void Activate(bool enable)
        {
            foreach (Component component in components.ToArray())
            {
                component.Enable(enable);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Activate(enable);
                }
            }
        }

        internal void Forget()
        {
            all.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Forget();
            }
        }

        private void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        private bool awoken;

        public GameObject gameObject
        {
            get { return owner; }
        }

        /// <summary>
        /// Only the getter is overridden, so setting a component's name stores a value that this
        /// getter never returns, whereas Unity renames the GameObject.
        /// </summary>
        public override string name
        {
            get { return gameObject.name; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Enable(bool enable)
        {
            if (enable && !awoken)
            {
                awoken = true;
                EditorHost.Message(this, "Awake");
            }
            EditorHost.Message(this, enable ? "OnEnable" : "OnDisable");
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Positions are not modelled.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Detach();
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                gameObject.Activate(!wasActive);
            }
            GameObject.hierarchyChanged = true;
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform != null)
            {
                List<Transform> siblings = parentTransform.children;
                siblings.Remove(this);
                siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
            }
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        internal void Detach()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 anchoredPosition;
        [SerializeField]
        private Vector2 size;

        public Vector2 sizeDelta
        {
            get { return size; }
            set
            {
                bool changed = !size.Equals(value);
                size = value;
                // The engine tells the scripts of an active object when its rect changes size.
                if (changed && gameObject.activeInHierarchy)
                {
                    gameObject.components.ForEach(component => EditorHost.Message(component, "OnRectTransformDimensionsChange"));
                }
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }

    public enum ScreenOrientation
    {
        Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4
    }

    public static class Screen
    {
        // Set by the host.
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class Resources
    {
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            // Inactive objects and the objects of assets too.
            return GameObject.Components(type, false).ToArray();
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        /// <summary>
        /// Prints the raw floats, such as (100, 100), where Unity formats each value with a fixed
        /// number of decimals.
        /// </summary>
        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

        // Printed by name where it is one of the named colours above.
        public override string ToString()
        {
            foreach (PropertyInfo named in typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (Equals(named.GetValue(null, null)))
                {
                    return named.Name;
                }
            }
            // Unity prints every colour in this RGBA form with three decimals and never by name.
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }
}
