/*
 * Editor window with one row per screen resolution, each with buttons that set the game view to
 * that resolution's vertical or horizontal size and then tell the UI to match. Each OnGUI pass
 * first registers the game view sizes through EditorObjectUtility, then draws the rows; a click
 * resizes the view and calls the matching orientation method on every UIBase under the object
 * named Main Canvas.
 */
using UnityEngine;
using UnityEditor;
using Tool.UI;

namespace Tool.Utility
{
    public class GameViewManager : EditorWindow
    {
        [MenuItem("Tools/Game View Manager")]
        public static void Launch()
        {
            var window = EditorWindow.GetWindow(typeof(GameViewManager));
            window.Show();
        }

        public void OnGUI()
        {
            EditorObjectUtility.RegisterGameViewSizes();

            // Steps through the first four ScreenResolution values by casting from 0 to 3, drawing
            // one row each.
            for (ScreenResolution res = 0; (int)res < 4; ++res)
            {
                var style = new GUIStyle(EditorStyles.label);
                style.normal.textColor = Color.white;
                style.fontStyle = FontStyle.Bold;
                style.fontSize = 15;

                GUILayout.BeginHorizontal(GUI.skin.GetStyle("Box"));
                GUILayout.Label(res.ToString(), style);
                GUILayout.FlexibleSpace();
                // Button captions are the orientation strings with underscores removed.
                string verticalLabel = EditorObjectUtility.VERTICAL_SCREEN_STRING.Replace("_", string.Empty);
                string horizontalLabel = EditorObjectUtility.HORIZONTAL_SCREEN_STRING.Replace("_", string.Empty);
                if (GUILayout.Button(verticalLabel, GUILayout.MinWidth(60f)))
                {
                    EditorObjectUtility.SetGameViewSize(EditorObjectUtility.GetVerticalScreenSizeName(res));

                    // GameObject.Find returns only an active object with this exact name; without
                    // it only the view size changes, and GetComponentsInChildren skips inactive
                    // children.
                    var canvas = GameObject.Find("Main Canvas");
                    if (null != canvas)
                    {
                        foreach (var ui in canvas.GetComponentsInChildren<UIBase>())
                        {
                            ui.OnVerticalScreen();
                        }
                    }
                }

                if (GUILayout.Button(horizontalLabel, GUILayout.MinWidth(60f)))
                {
                    EditorObjectUtility.SetGameViewSize(EditorObjectUtility.GetHorizontalScreenSizeName(res));

                    var canvas = GameObject.Find("Main Canvas");
                    if (null != canvas)
                    {
                        foreach (var ui in canvas.GetComponentsInChildren<UIBase>())
                        {
                            ui.OnHorizontalScreen();
                        }
                    }
                }
                GUILayout.EndHorizontal();
                GUILayout.Space(10);
            }
        }
    }
}
