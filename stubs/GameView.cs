// Stand-in for the Unity Editor's internal Game view classes: its window and its list of sizes.
// They stay internal, as the Editor keeps them, so that editor tools reach them by reflection.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

// The tests read the Game view's sizes.
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEditor
{
    internal enum GameViewSizeGroupType
    {
        Standalone
    }

    internal enum GameViewSizeType
    {
        FixedResolution
    }

    internal class GameViewSize
    {
        internal string displayText;

        public GameViewSize(GameViewSizeType type, int width, int height, string baseText)
        {
            displayText = baseText + " (" + width + "x" + height + ")";
        }
    }

    internal class GameViewSizeGroup
    {
        private List<string> displayTexts = new List<string>();

        public void AddCustomSize(GameViewSize size)
        {
            displayTexts.Add(size.displayText);
        }

        public string[] GetDisplayTexts()
        {
            return displayTexts.ToArray();
        }
    }

    internal class GameViewSizes
    {
        internal static GameViewSizes current = new GameViewSizes();
        private GameViewSizeGroup group = new GameViewSizeGroup();

        public static GameViewSizes instance
        {
            get { return current; }
        }

        public GameViewSizeGroupType currentGroupType
        {
            get { return GameViewSizeGroupType.Standalone; }
        }

        public GameViewSizeGroup GetGroup(GameViewSizeGroupType gameViewSizeGroupType)
        {
            return group;
        }
    }

    internal class GameView : EditorWindow
    {
        private int selectedSize;

        public int selectedSizeIndex
        {
            get { return selectedSize; }
            set { selectedSize = value; }
        }
    }
}
