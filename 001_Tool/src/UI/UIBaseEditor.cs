/*
 * Adds a UI Prefab Manager section to the inspector of any UIBase prefab asset. From the prefab's
 * path it finds the root folder ending in "/UI/". For each of four ScreenResolution values, it
 * builds the path where that resolution's copy of the same-named prefab should live, in the
 * singleton or the dynamic tree. Each row lets the user select an existing copy, switch the game
 * view to its vertical or horizontal size, reset it, or create a missing one. Resets and creations
 * both go through MakeUIPrefabDefault, which copies the HD prefab and sets the copy's Resolution.
 */
using UnityEngine;
using UnityEditor;
using Tool.Utility;
using System.IO;
using System;

namespace Tool.UI
{
    /// <summary>
    /// The true argument also applies this editor to classes derived from UIBase.
    /// </summary>
    [CustomEditor(typeof(UIBase), true)]
    public class UIBaseEditor : Editor
    {
        /// <summary>
        /// Cached from target in OnEnable; each inspector pass reads the prefab's asset path and
        /// name from it.
        /// </summary>
        UIBase uiBase;
    
        /// <summary>
        /// Starts open whenever this editor instance is created, and lasts only as long as that
        /// instance.
        /// </summary>
        bool showUIPrefabManager = true;
    
        void OnEnable()
        {
            this.uiBase = target as UIBase;

            // Runs on every enable, ahead of any button press that calls SetGameViewSize.
            EditorObjectUtility.RegisterGameViewSizes();
        }

        public override void OnInspectorGUI()
        {
            // Only a prefab asset gets the manager; scene instances and other prefab types fall
            // through to the default inspector at the end.
            PrefabType prefabType = PrefabUtility.GetPrefabType(this.uiBase);

            if (prefabType == PrefabType.Prefab)
            {
                string currentPrefabPath = AssetDatabase.GetAssetPath(this.uiBase.gameObject);

                GUILayout.Space(10);

                // Draw UI Prefabs manager 
                GUIStyle foldoutStyle = new GUIStyle(EditorStyles.foldout);
                foldoutStyle.fontStyle = FontStyle.Bold;
                // normal colours the collapsed foldout and onNormal the expanded one, so the
                // header reads red when closed and green when open.
                foldoutStyle.normal.textColor = Color.red;
                foldoutStyle.onNormal.textColor = Color.green;
                
                this.showUIPrefabManager = EditorGUILayout.Foldout(this.showUIPrefabManager, "UI Prefab Manager", foldoutStyle);

                if (this.showUIPrefabManager)
                {
                    GUIStyle labelStyle = new GUIStyle(EditorStyles.label);
                    labelStyle.fontStyle = FontStyle.Bold;

                    GUILayout.Space(5);

                    labelStyle.fontSize = 15;
                    labelStyle.normal.textColor = Color.white;

                    // A prefab outside any "/UI/" folder, or inside a "/TMP/" one, is only
                    // labelled, since the resolution rows need the "/UI/" root computed below.
                    if (currentPrefabPath.IndexOf("/UI/") == -1 || currentPrefabPath.IndexOf("/TMP/") != -1)
                    {
                        GUILayout.Space(5);
                        GUILayout.Label("- Temporary Prefab -", labelStyle);
                        GUILayout.Space(5);
                    }
                    else
                    {
                        // The "/Singleton/" folder decides which UIManager folder path the rows
                        // use, and MakeUIPrefabDefault makes the same choice for its source.
                        bool isSingletonPrefab = currentPrefabPath.IndexOf("/Singleton/") != -1;

                        if (!isSingletonPrefab)
                        {
                            // Dynamic Prefab은 일반 프리팹이 아님 
                            labelStyle.fontSize = 10;
                            labelStyle.normal.textColor = Color.yellow; 
                            GUILayout.Label("- Dynamic Prefab -", labelStyle);
                        }

                        GUILayout.Label(this.uiBase.gameObject.name, labelStyle);
                        GUILayout.Space(5);

                        int rootUIPrefabIndex = currentPrefabPath.IndexOf("/UI/");
                        // Keeps everything up to and including the first "/UI/", e.g.
                        // "Assets/Game/UI/Singleton/Foo.prefab" gives "Assets/Game/UI/".
                        string currentPrefabRootFolder = currentPrefabPath.Substring(0, rootUIPrefabIndex + "/UI/".Length);
                    
                        // Covers the first four ScreenResolution values by casting the loop index;
                        // each pass draws one row inside a boxed horizontal group.
                        for (int i = 0; i < 4; ++i)
                        {                        
                            bool isReady = false;
                            string newPrefabPath = string.Empty;

                            if (isSingletonPrefab)
                            {
                                newPrefabPath = Path.Combine(currentPrefabRootFolder, UIManager.GetUIPrefabsResourceFolderPath((ScreenResolution)i));
                            }
                            else
                            {
                                newPrefabPath = Path.Combine(currentPrefabRootFolder, UIManager.GetDynamicUIPrefabsResourceFolderPath((ScreenResolution)i));
                            }

                            newPrefabPath = Path.Combine(newPrefabPath, this.uiBase.gameObject.name + ".prefab");
                            // Path.Combine may insert backslashes on Windows; normalising them
                            // lets the Equals check below match the asset path, which uses forward
                            // slashes.
                            newPrefabPath = newPrefabPath.Replace('\\', '/');

                            GUIStyle manageGUIStyle = new GUIStyle(EditorStyles.label);

                            if (File.Exists(newPrefabPath))
                            {
                                // The row for the prefab being inspected is blue, other existing
                                // copies are white, and missing ones are gray.
                                if (currentPrefabPath.Equals(newPrefabPath))
                                {
                                    manageGUIStyle.normal.textColor = Color.blue;
                                }
                                else
                                {
                                    manageGUIStyle.normal.textColor = Color.white;
                                }
                        
                                manageGUIStyle.fontStyle = FontStyle.Bold;
                                manageGUIStyle.fontSize = 15;

                                isReady = true;
                            }
                            else
                            {
                                manageGUIStyle.normal.textColor = Color.gray;
                                manageGUIStyle.fontStyle = FontStyle.Bold;
                                manageGUIStyle.fontSize = 15;
                            }
                        
                            GUILayout.BeginHorizontal(GUI.skin.GetStyle("Box"));
                            GUILayout.Label(((ScreenResolution)i).ToString(), manageGUIStyle);

                            GUILayout.FlexibleSpace();

                            // Only rows whose prefab exists get the Select, screen and Reset
                            // buttons; a missing one gets Create, or an exception for HD.
                            if (isReady == true)
                            {
                                // Select prefab
                                if (GUILayout.Button("Select", GUILayout.MinWidth(60)))
                                {
                                    Selection.activeObject = AssetDatabase.LoadMainAssetAtPath(newPrefabPath);
                                }

                                // Change vertical screen
                                string verticalButtonString = EditorObjectUtility.VERTICAL_SCREEN_STRING.Replace("_", string.Empty);
                                string horizontalButtonString = EditorObjectUtility.HORIZONTAL_SCREEN_STRING.Replace("_", string.Empty);

                                // Selects the copy, resizes the game view to this resolution's
                                // vertical size, then calls OnVerticalScreen on every UIBase under
                                // an object named "Main Canvas". With no such object, only the
                                // selection and the view size change.
                                if (GUILayout.Button(verticalButtonString, GUILayout.MinWidth(60)))
                                {
                                    Selection.activeObject = AssetDatabase.LoadMainAssetAtPath(newPrefabPath);

                                    EditorObjectUtility.SetGameViewSize(EditorObjectUtility.GetVerticalScreenSizeName((ScreenResolution)i));

                                    GameObject uiMainCanvasObject = GameObject.Find("Main Canvas");

                                    if (null != uiMainCanvasObject)
                                    {
                                        UIBase[] uiBases = uiMainCanvasObject.GetComponentsInChildren<UIBase>();

                                        // This loop variable hides the uiBase field; inside the
                                        // loop it is each child found under the canvas.
                                        foreach (UIBase uiBase in uiBases)
                                        {
                                            uiBase.OnVerticalScreen();
                                        }
                                    }
                                }

                                // Change horizontal screen
                                if (GUILayout.Button(horizontalButtonString, GUILayout.MinWidth(60)))
                                {
                                    Selection.activeObject = AssetDatabase.LoadMainAssetAtPath(newPrefabPath);

                                    // Mirrors the vertical button, using the horizontal size name
                                    // and OnHorizontalScreen.
                                    EditorObjectUtility.SetGameViewSize(EditorObjectUtility.GetHorizontalScreenSizeName((ScreenResolution)i));

                                    GameObject uiMainCanvasObject = GameObject.Find("Main Canvas");

                                    if (null != uiMainCanvasObject)
                                    {
                                        UIBase[] uiBases = uiMainCanvasObject.GetComponentsInChildren<UIBase>();

                                        foreach (UIBase uiBase in uiBases)
                                        {
                                            uiBase.OnHorizontalScreen();
                                        }
                                    }
                                }

                                // Reset prefab
                                if ((ScreenResolution)i != ScreenResolution.HD)
                                {
                                    // Asks for confirmation first, because MakeUIPrefabDefault
                                    // deletes this copy and rebuilds it from HD.
                                    if (GUILayout.Button("Reset", GUILayout.MinWidth(60)))
                                    {
                                        if (EditorUtility.DisplayDialog("Warning!", "Would you like to reset \"" + this.uiBase.gameObject.name + " : " + ((ScreenResolution)i).ToString() + "\" to default prefab setting?", "Confirm", "Cancel"))
                                        {
                                            MakeUIPrefabDefault(currentPrefabRootFolder, newPrefabPath, (ScreenResolution)i);
                                            // The prefab set was just rebuilt on disk, so drawing
                                            // stops here for this pass, with its row closed, instead
                                            // of finishing the rows and base inspector with stale
                                            // paths; the next repaint draws the layout again.
                                            GUILayout.EndHorizontal();
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // HD is the source every other copy is rebuilt from, so it
                                    // gets no Reset; this space takes the button's place in the
                                    // row.
                                    GUILayout.Space(65);
                                }
                            }
                            else
                            {
                                // With no HD copy there is nothing for Create or Reset to copy, so
                                // drawing stops with an exception naming the prefab.
                                if ((ScreenResolution)i == ScreenResolution.HD)
                                {
                                    throw new Exception(this.uiBase.gameObject.name + "Default UI Prefab is missing");
                                }

                                // Make new prefab
                                if (GUILayout.Button("Create", GUILayout.MinWidth(253)))
                                {
                                    // Create prefab folders
                                    string[] folderArray = Path.GetDirectoryName(newPrefabPath).Replace('\\', '/').Split('/');
                                    string parentPath = string.Empty;

                                    // Walks the directory one segment at a time, building
                                    // parentPath and creating each missing folder under it. For
                                    // example, "Assets/Game/UI/X" checks Assets, then Assets/Game,
                                    // and so on, so the folder exists before MakeUIPrefabDefault
                                    // writes into it.
                                    foreach (string folder in folderArray)
                                    {
                                        if (!Directory.Exists(Path.Combine(parentPath, folder)))
                                        {
                                            AssetDatabase.CreateFolder(parentPath, folder);
                                        }
                                        parentPath = Path.Combine(parentPath, folder).Replace('\\', '/');
                                    }

                                    MakeUIPrefabDefault(currentPrefabRootFolder, newPrefabPath, (ScreenResolution)i);
                                }
                            }

                            // Closes the row opened at the top of each pass; the Reset branch
                            // closes it itself before returning.
                            GUILayout.EndHorizontal();
                        }
                    }
                }

                GUILayout.Space(10);
            }

            // The default inspector follows the manager, and it is the only thing drawn for
            // targets that are not prefab assets.
            base.OnInspectorGUI();
        }

        /// <summary>
        /// Rebuilds one resolution's copy. It loads the same-named HD prefab of the same kind and
        /// deletes any file at the target. It then writes the HD content into a new prefab there,
        /// sets that copy's Resolution and selects it. Both the Create and the Reset buttons call
        /// it.
        /// </summary>
        private void MakeUIPrefabDefault(string currentPrefabRootFolder, string newPrefabPath, ScreenResolution resolution)
        {
            // Each kind copies the HD prefab of its own kind, told apart by its "/Singleton/" folder.
            string sourcePath = Path.Combine(currentPrefabRootFolder, newPrefabPath.IndexOf("/Singleton/") != -1 ? UIManager.GetUIPrefabsResourceFolderPath(ScreenResolution.HD) : UIManager.GetDynamicUIPrefabsResourceFolderPath(ScreenResolution.HD));
            sourcePath = Path.Combine(sourcePath, this.uiBase.gameObject.name + ".prefab");
            sourcePath = sourcePath.Replace('\\', '/');

            // The cast yields null if the asset at sourcePath is missing or is not a GameObject.
            GameObject source = AssetDatabase.LoadMainAssetAtPath(sourcePath) as GameObject;
            
            // Save prefab
            if (File.Exists(newPrefabPath))
            {
                // Removes the existing copy so the new prefab at this path starts from the HD
                // content alone.
                AssetDatabase.DeleteAsset(newPrefabPath);
            }
                            
            UnityEngine.Object prefab = PrefabUtility.CreateEmptyPrefab(newPrefabPath);
            // Fills the empty prefab from the HD source, so the copy starts out identical to HD,
            // including its Resolution value.
            PrefabUtility.ReplacePrefab(source, prefab);
            
            // Load saved prefab
            GameObject copyPrefab = AssetDatabase.LoadMainAssetAtPath(newPrefabPath) as GameObject;

            // Change resolution value 
            UIBase copyUIBase = copyPrefab.GetComponent<UIBase>();
            // Without this the copy would keep the HD Resolution it inherited.
            copyUIBase.Resolution = resolution;

            // Save selected prefab
            EditorUtility.SetDirty(copyUIBase);
            // The Resolution change was marked dirty just above so Unity saves it with the asset;
            // selecting the copy then shows it in the inspector.
            Selection.activeObject = copyPrefab;
        }
    }
}
