/*
 * Adds fixed-resolution entries to the Unity Editor's Game view size list and selects one by name.
 * Two entries are made for each ScreenResolution, a portrait one and a landscape one. The Editor's
 * internal classes are reached by reflection. GetCurrentGroup gives the size group of the current
 * platform, and FindGameViewSize searches that group's display texts for a name. Adding and
 * selecting both go through that search. RegisterGameViewSizes has to run before SetGameViewSize
 * can find a size; selecting a name that was never registered changes nothing.
 */
using System;
using System.Reflection;
using UnityEditor;
using Tool.UI;

namespace Tool.Utility
{
    public static class EditorObjectUtility
    {
        public const string VERTICAL_SCREEN_STRING = "_Vertical";
        public const string HORIZONTAL_SCREEN_STRING = "_Horizontal";

        // Landscape pixels of each ScreenResolution.
        private static readonly int[,] SCREEN_SIZES = { { 1280, 720 }, { 1920, 1080 }, { 2560, 1440 }, { 3840, 2160 } };

        // The Editor has no public call for the Game view's sizes: its internal classes are used.
        private static readonly Assembly editorAssembly = typeof(Editor).Assembly;

        /// <summary>
        /// HD gives "HD_Vertical".
        /// </summary>
        public static string GetVerticalScreenSizeName(ScreenResolution resolution)
        {
            return resolution.ToString() + VERTICAL_SCREEN_STRING;
        }

        public static string GetHorizontalScreenSizeName(ScreenResolution resolution)
        {
            return resolution.ToString() + HORIZONTAL_SCREEN_STRING;
        }

        public static void RegisterGameViewSizes()
        {
            // The loop stops at 4 because SCREEN_SIZES has four rows and ScreenResolution has four
            // members in the same order, so each member's int value is its row.
            for (ScreenResolution res = 0; (int)res < 4; ++res)
            {
                int width = SCREEN_SIZES[(int)res, 0];
                int height = SCREEN_SIZES[(int)res, 1];
                // The vertical entry swaps the pair: FHD is registered 1080 wide and 1920 high as
                // "FHD_Vertical", and 1920 by 1080 as "FHD_Horizontal".
                AddGameViewSize(GetVerticalScreenSizeName(res), height, width);
                AddGameViewSize(GetHorizontalScreenSizeName(res), width, height);
            }
        }

        public static void SetGameViewSize(string name)
        {
            // A name that is not in the list gives -1, and the Game view keeps its current size.
            int index = FindGameViewSize(name);
            if (index == -1)
            {
                return;
            }

            EditorWindow gameView = EditorWindow.GetWindow(editorAssembly.GetType("UnityEditor.GameView"));
            PropertyInfo selectedSizeIndex = gameView.GetType().GetProperty("selectedSizeIndex", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // The index found is a position in the current group's display texts, which is the
            // index the Game view selects by.
            selectedSizeIndex.SetValue(gameView, index, null);
        }

        private static void AddGameViewSize(string name, int width, int height)
        {
            // Registering runs on every pass: a size that is there already stays alone.
            if (FindGameViewSize(name) != -1)
            {
                return;
            }

            // The size is built from the same four arguments in order: the FixedResolution type,
            // the width, the height and the name that begins its display text.
            Type sizeType = editorAssembly.GetType("UnityEditor.GameViewSize");
            object fixedResolution = Enum.Parse(editorAssembly.GetType("UnityEditor.GameViewSizeType"), "FixedResolution");
            object size = Activator.CreateInstance(sizeType, fixedResolution, width, height, name);
            object group = GetCurrentGroup();
            // The size goes only into the current platform's group, so a group for another
            // platform does not list it.
            group.GetType().GetMethod("AddCustomSize").Invoke(group, new object[] { size });
        }

        /// <summary>
        /// Returns the index of the first display text that starts with the name followed by a
        /// space, or -1. The space keeps one name from matching a longer name that begins with it.
        /// </summary>
        private static int FindGameViewSize(string name)
        {
            object group = GetCurrentGroup();
            string[] texts = (string[])group.GetType().GetMethod("GetDisplayTexts").Invoke(group, null);
            // As in "FHD_Vertical (1080x1920)".
            return Array.FindIndex(texts, text => text.StartsWith(name + " "));
        }

        private static object GetCurrentGroup()
        {
            Type sizesType = editorAssembly.GetType("UnityEditor.GameViewSizes");
            // FlattenHierarchy lets the lookup find a static instance property that is declared on
            // a base class.
            object sizes = sizesType.GetProperty("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null, null);
            object groupType = sizesType.GetProperty("currentGroupType").GetValue(sizes, null);
            return sizesType.GetMethod("GetGroup").Invoke(sizes, new object[] { groupType });
        }
    }
}
