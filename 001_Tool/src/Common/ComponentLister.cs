/*
 * Editor window that groups the components found by a scene query under their component type and
 * lists each owning GameObject as a button that selects it. UpdateList fills two shared
 * collections, sets mapping each type to its GameObjects and scripts holding MonoBehaviour types,
 * while OnGUI only reads them. A rebuild happens when Refresh is pressed, when the hierarchy
 * changes, or when Launch or the enabled-only toggle sets forceRefresh; the filter and the scripts
 * toggle act only at draw time.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEditor;

namespace Tool.Common
{
    // Custom EditorWindow that inspects what objects are in the scene 
    // and lists them by the components type.
    public class ComponentLister : EditorWindow
    {
        /// <summary>
        /// Orders the Type keys of sets by Name alone, ignoring case, so types with the same Name
        /// in different namespaces compare equal and share one key.
        /// </summary>
        public class TypeNameComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return (new CaseInsensitiveComparer().Compare(((Type)x).Name, ((Type)y).Name));
            }
        }

        string filterComponent      = string.Empty;
        bool onlyScripts            = false;
        bool forceRefresh           = false;
        bool onlyEnableItem         = true;

        Vector2 scrollPosition    = Vector2.zero;
        /// <summary>
        /// Each value is an ArrayList holding the GameObject of every matching component, so an
        /// object with two components of one type appears twice.
        /// </summary>
        SortedList sets                        = new SortedList(new TypeNameComparer());
        /// <summary>
        /// Gets one entry per MonoBehaviour instance, so it can hold repeats; only Contains reads
        /// it.
        /// </summary>
        ArrayList scripts               = new ArrayList();

        [MenuItem("Tools/Component lister")]
        public static void Launch()
        {
            ComponentLister window  = (ComponentLister)EditorWindow.GetWindow(typeof(ComponentLister));
            window.forceRefresh     = true;
            window.Show();
        }

        public void UpdateList()
        {
            sets.Clear();
            scripts.Clear();

            // With onlyEnableItem true only active loaded components come back; otherwise
            // Resources.FindObjectsOfTypeAll also returns inactive ones and those outside the
            // scene, such as prefab assets.
            UnityEngine.Object[] objs   
                                    = onlyEnableItem 
                                                ?FindObjectsOfType(typeof(Component))
                                                :Resources.FindObjectsOfTypeAll(typeof(Component));

            foreach (Component comp in objs)
            {
                if (comp is MonoBehaviour)
                    scripts.Add(comp.GetType());

                // The first component of a type creates its list, and every component then appends
                // its GameObject to the list found by that key's index.
                if (!sets.ContainsKey(comp.GetType()))
                {
                    sets.Add(comp.GetType(),  
                                new ArrayList());
                }

                (sets.GetByIndex(sets.IndexOfKey(comp.GetType())) as ArrayList ).Add(comp.gameObject);
            }
        }

        public void OnHierarchyChange()
        {
            UpdateList();
            Repaint();
            // Set after the rebuild, so the next OnGUI pass rebuilds once more before drawing.
            forceRefresh = true;
        }

        public void OnGUI ()
        {
            GUILayout.BeginHorizontal   (GUI.skin.GetStyle("Box"));
            GUILayout.Label             ("Components in scene:");

            GUILayout.FlexibleSpace     ();
            // Button is evaluated before forceRefresh, so it is still drawn on a forced pass.
            if (GUILayout.Button        ("Refresh") || forceRefresh)
            {
                forceRefresh    = false;
                UpdateList      ();
            }
            GUILayout.EndHorizontal     ();

            GUILayout.BeginHorizontal   (GUI.skin.GetStyle("Box"));
            filterComponent         = EditorGUILayout.TextField ("Filter:", filterComponent);
            GUILayout.EndHorizontal     ();
            GUILayout.BeginHorizontal   (GUI.skin.GetStyle("Box"));
            onlyScripts             = EditorGUILayout.Toggle    ("Show only scripts", onlyScripts);
            GUILayout.EndHorizontal     ();

            bool lastOnlyEnableItem = onlyEnableItem;
            GUILayout.BeginHorizontal   (GUI.skin.GetStyle("Box"));
            onlyEnableItem         = EditorGUILayout.Toggle    ("Show only Enable Item", onlyEnableItem);
            GUILayout.EndHorizontal     ();

            if (lastOnlyEnableItem != onlyEnableItem)
            {
                // Rebuilt at the top of the next pass, so this event draws the controls that its
                // layout counted.
                forceRefresh    = true;
                Repaint         ();
            }

            scrollPosition  = GUILayout.BeginScrollView (scrollPosition);
            foreach (Type type in sets.Keys)
            {
                // Case-insensitive substring match on the short type name; an empty filter keeps
                // every type.
                if (!type.Name.ToLower().Contains(filterComponent.ToLower()))
                    continue;
                bool shown  = false;

                // Script types are shown in yellow whatever onlyScripts says; other types only
                // when that toggle is off.
                if (scripts.Contains(type))
                {
                    GUI.contentColor    = Color.yellow;
                    GUILayout.Label     (type.Name+" (Script):");
                    shown               = true;
                }
                else if (!onlyScripts)
                {
                    GUI.contentColor    = Color.white;
                    GUILayout.Label     (type.Name+":");
                    shown               = true;
                }

                if (shown)
                {
                    GUI.contentColor    = Color.white;
                    foreach (GameObject obj in (sets[type]) as ArrayList)
                    {
                        if (object.Equals(null, obj))
                            continue;

                        if (GUILayout.Button(obj.name))
                        {
                            Selection.activeObject = obj;
                        }
                    }
                }
            }
            GUILayout.EndScrollView     ();
        }
    }
}
