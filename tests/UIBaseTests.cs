/*
 * Checks UIBase's modal handling, its placement of shown UIs and its screen modes against the
 * child order that Scene.Children prints, where "-" marks a UI whose CanvasGroup blocks input.
 */
using UnityEngine;
using UnityEngine.UI;
using Tool.UI;
using Xunit;

namespace Tests
{
    public class UIBaseTests
    {
        [Fact]
        public void SetModalDimsAndBlocksTheUIsBelowThenUndoesItOnlyForTheManagersUIs()
        {
            TestUI[] uis = Scene.New("A", "B", "C");
            Transform canvas = uis[0].transform.parent;

            uis[0].SetModal(true);
            // A moves to the top with the modal background just below it, and the UIs under them
            // are blocked.
            Assert.Equal("B- C- UI Modal Background A ", Scene.Children(canvas));
            Image background = canvas.GetChild(2).GetComponent<Image>();
            // The background is a black Image at 0.3 alpha, anchored up to (1, 1).
            Assert.Equal(new Color(0f, 0f, 0f, 0.3f), background.color);
            Assert.Equal(new Vector2(1f, 1f), ((RectTransform)background.transform).anchorMax);

            uis[0].SetModal(false);
            // Undoing removes the background and unblocks B and C, but A stays last.
            Assert.Equal("B C A ", Scene.Children(canvas));

            TestUI outside = Scene.AddUI(null, "Outside");
            // A UI outside the manager's canvas is not made modal.
            outside.SetModal(true);
            Assert.False(outside.IsModal);
        }

        [Fact]
        public void AlwaysModalOnEnableMakesTheUIModalWhenShownAndHidingTakesItsBackgroundAway()
        {
            TestUI[] uis = Scene.New("A", "B");
            // A is hidden first so that the next EnableUI is a real show, and the non-public flag
            // is set by reflection.
            uis[0].DisableUI();
            Scene.SetField(typeof(UIBase), uis[0], "alwaysModalOnEnable", true);

            uis[0].EnableUI();
            Assert.True(uis[0].IsModal);
            Assert.Equal("B- UI Modal Background A ", Scene.Children(uis[0].transform.parent));

            uis[0].DisableUI();
            Assert.False(uis[0].IsModal);
            Assert.Equal("B A ", Scene.Children(uis[0].transform.parent));
        }

        [Fact]
        public void EnableUIShowsAUIBeneathTheModalOnesOrOnTopAndAModalOneOnTop()
        {
            TestUI[] uis = Scene.New("A", "B", "C");
            Transform canvas = uis[0].transform.parent;
            uis[1].DisableUI();
            uis[1].EnableUI();
            // With no modal UI, a UI that is shown goes to the top.
            Assert.Equal("A C B ", Scene.Children(canvas));

            uis[0].SetModal(true);
            uis[1].DisableUI();
            uis[1].EnableUI();
            // With A modal, B is shown below the background and blocked.
            Assert.Equal("C- B- UI Modal Background A ", Scene.Children(canvas));

            // After C is moved above A by hand, showing A puts it back on top, while the
            // background stays where it was and C stays blocked.
            uis[2].transform.SetAsLastSibling();
            uis[0].EnableUI();
            Assert.Equal("B- UI Modal Background C- A ", Scene.Children(canvas));
        }

        [Fact]
        public void ScreenModeFollowsTheOrientationWhenTheRectChangesAndIsReappliedOnEnable()
        {
            TestUI ui = Scene.New("A")[0];

            Screen.orientation = ScreenOrientation.LandscapeLeft;
            // The size change sends OnRectTransformDimensionsChange, which reads the landscape
            // orientation.
            ui.rectTransform.sizeDelta = new Vector2(1920f, 1080f);
            Assert.Equal(UIBase.ScreenMode.Horizontal, ui.currentScreenMode);
            ui.DisableUI();
            ui.EnableUI();
            // One call comes from the size change and one from being shown again.
            Assert.Equal(2, ui.horizontalCalls);

            Screen.orientation = ScreenOrientation.Portrait;
            ui.rectTransform.sizeDelta = new Vector2(1080f, 1920f);
            // With the orientation set to Portrait, the next size change gives the vertical mode.
            Assert.Equal(UIBase.ScreenMode.Vertical, ui.currentScreenMode);
        }
    }
}
