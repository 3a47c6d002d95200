/*
 * Drives the editor tools as a user would: windows open through menu items, inspectors come from
 * Editor.CreateEditor, EditorHost.Type and Press give input that the next EditorHost.Pass acts on,
 * and each Pass draws a window or editor once and returns its drawn lines for matching. Most tests
 * begin with Scene.New, which resets the editor and the project folder. They then check the drawn
 * text, Selection, asset paths or scene state that the input leaves behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEditor;
using Tool.UI;
using Tool.Utility;
using Xunit;

namespace Tests
{
    public class EditorToolTests
    {
        [Fact]
        public void ComponentListerListsTheSceneByTypeFiltersTogglesAndSelects()
        {
            // Besides the Main Canvas and Menu, there is an inactive object and a prefab asset,
            // and neither is active in the scene.
            TestUI menu = Scene.New("Menu")[0];
            new GameObject("Hidden").SetActive(false);
            Scene.MakePrefab(new GameObject("Source"), "Assets/Prefabs/Asset.prefab");
            Assert.True(EditorApplication.ExecuteMenuItem("Tools/Component lister"));

            List<string> drawn = EditorHost.Pass(EditorWindow.focusedWindow);
            Assert.Contains("TestUI (Script): (yellow)", drawn);
            // Inactive objects stay out while Show only Enable Item is on, as it is at first.
            Assert.DoesNotContain("[Hidden]", drawn);

            // The filter is typed in mixed case, yet the RectTransform row is expected; pressing
            // an object's name button selects that GameObject.
            EditorHost.Type("Filter:", "rECT");
            EditorHost.Press("Menu");
            drawn = EditorHost.Pass(EditorWindow.focusedWindow);
            Assert.Equal("RectTransform: (white)", drawn[4]);
            Assert.Equal("[Menu]", drawn[5]);
            Assert.Same(menu.gameObject, Selection.activeObject);

            // RectTransform is not a script, so with the filter still set only four lines are
            // left.
            EditorHost.Press("Show only scripts");
            Assert.Equal(4, EditorHost.Pass(EditorWindow.focusedWindow).Count);

            // Clearing the filter, turning scripts-only back off and turning the enable filter off
            // brings back the inactive object and the asset.
            EditorHost.Type("Filter:", string.Empty);
            EditorHost.Press("Show only scripts");
            EditorHost.Press("Show only Enable Item");
            // The click's pass draws the list that its layout counted; the next one rebuilds it.
            Assert.DoesNotContain("[Hidden]", EditorHost.Pass(EditorWindow.focusedWindow));
            drawn = EditorHost.Pass(EditorWindow.focusedWindow);
            Assert.Contains("[Hidden]", drawn);
            Assert.Contains("[Asset]", drawn);

            // Creating an object raises GameObject.hierarchyChanged, and the next pass is expected
            // to list it without any click.
            new GameObject("Added");
            Assert.Contains("[Added]", EditorHost.Pass(EditorWindow.focusedWindow));
        }

        [Fact]
        public void ScriptExecutionOrderIsClampedAndStoredForTheScriptOfThatName()
        {
            // -40000 is below the lowest order allowed, so the stored value is clamped to -32000.
            ScriptExecutionOrderUtility.SetScriptExecutionOrder<UIManager>(-40000);

            // The order is read back through the MonoScript found by the class's name.
            MonoScript script = Array.Find(MonoImporter.GetAllRuntimeMonoScripts(), row => row.name == "UIManager");
            Assert.Equal(-32000, MonoImporter.GetExecutionOrder(script));
        }

        [Fact]
        public void GameViewManagerRegistersEachSizeOnceAndSelectsOneTellingTheMainCanvas()
        {
            // A sits under the Main Canvas, while Outside is a root object outside the UIManager's
            // canvas.
            TestUI[] uis = Scene.New("A");
            TestUI outside = Scene.AddUI(null, "Outside");
            EditorApplication.ExecuteMenuItem("Tools/Game View Manager");

            EditorHost.Pass(EditorWindow.focusedWindow);
            // The first pass draws the buttons for this press to hit, and the next pass applies
            // FHD horizontal, 1920x1080.
            EditorHost.Press("FHD/Horizontal");
            EditorHost.Pass(EditorWindow.focusedWindow);
            GameViewSizes sizes = GameViewSizes.instance;
            // Eight display texts are expected after two passes, so drawing again must not
            // register the sizes a second time.
            Assert.Equal(8, sizes.GetGroup(sizes.currentGroupType).GetDisplayTexts().Length);
            Assert.Equal("FHD_Horizontal (1920x1080)", EditorHost.GameViewSize);
            // The new size reaches the UIs under the Main Canvas, while Outside keeps Unknown.
            Assert.Equal(UIBase.ScreenMode.Horizontal, uis[0].currentScreenMode);
            Assert.Equal(UIBase.ScreenMode.Unknown, outside.currentScreenMode);
        }

        [Fact]
        public void UIPrefabManagerShowsTheVariantsAndCreatesResetsAndSelectsThem()
        {
            GameObject hd = Scene.MakePrefab(Scene.New("X")[0].gameObject, "Assets/UI/Singleton/HD/X.prefab");
            Editor editor = Editor.CreateEditor(hd.GetComponent<UIBase>());

            List<string> drawn = EditorHost.Pass(editor);
            // HD is this prefab's own row, in blue, with its buttons; FHD has no variant yet, so
            // it offers only Create.
            Assert.Contains("| HD (blue) | [Select] | [Vertical] | [Horizontal] |", drawn);
            Assert.Contains("| FHD (gray) | [Create] |", drawn);
            Assert.Equal("resolution: HD", drawn[drawn.Count - 2]);

            // Create makes the FHD variant and selects it; its row then turns white and gains
            // Reset.
            EditorHost.Press("FHD/Create");
            EditorHost.Pass(editor);
            GameObject fhd = (GameObject)Selection.activeObject;
            Assert.Equal(ScreenResolution.FHD, fhd.GetComponent<UIBase>().Resolution);
            Assert.Contains("| FHD (white) | [Select] | [Vertical] | [Horizontal] | [Reset] |", EditorHost.Pass(editor));

            // Reset without Confirm leaves the same asset in place; with Confirm the prefab is
            // rebuilt, so a different object loads from that path.
            EditorHost.Press("FHD/Reset");
            EditorHost.Pass(editor);
            Assert.Same(fhd, AssetDatabase.LoadMainAssetAtPath("Assets/UI/Singleton/FHD/X.prefab"));
            EditorHost.Press("FHD/Reset");
            EditorHost.Press("Confirm");
            EditorHost.Pass(editor);
            Assert.NotSame(fhd, AssetDatabase.LoadMainAssetAtPath("Assets/UI/Singleton/FHD/X.prefab"));

            EditorHost.Press("HD/Select");
            EditorHost.Pass(editor);
            Assert.Same(hd, Selection.activeObject);
        }

        [Fact]
        public void UIPrefabManagerCopiesDynamicPrefabsFromTheirKindAndLeavesOtherPrefabsAlone()
        {
            TestUI source = Scene.New("X")[0];
            GameObject dynamic = Scene.MakePrefab(source.gameObject, "Assets/UI/Dynamic/HD/X.prefab");
            // The press comes before the editor exists and is acted on by its first pass, which
            // copies the dynamic prefab into its own kind's QHD folder.
            EditorHost.Press("QHD/Create");
            Assert.Contains("- Dynamic Prefab - (yellow)", EditorHost.Pass(Editor.CreateEditor(dynamic.GetComponent<UIBase>())));
            Assert.Equal("Assets/UI/Dynamic/QHD/X.prefab", AssetDatabase.GetAssetPath(Selection.activeObject));

            GameObject temporary = Scene.MakePrefab(source.gameObject, "Assets/Prefabs/X.prefab");
            // A prefab outside the UI folders is only marked temporary.
            Assert.Contains("- Temporary Prefab - (white)", EditorHost.Pass(Editor.CreateEditor(temporary.GetComponent<UIBase>())));

            // A scene object, which is not an asset, shows its resolution second.
            Assert.Equal("resolution: HD", EditorHost.Pass(Editor.CreateEditor(source))[1]);

            // A singleton variant with no default prefab for its name makes drawing throw, and the
            // message starts with that name.
            GameObject fhd = Scene.MakePrefab(source.gameObject, "Assets/UI/Singleton/FHD/X.prefab");
            Exception missing = Assert.Throws<Exception>(() => EditorHost.Pass(Editor.CreateEditor(fhd.GetComponent<UIBase>())));
            Assert.Equal("XDefault UI Prefab is missing", missing.Message);
        }

        [Fact]
        public void FixedSizeLayoutGroupLinesUpItsActiveChildrenAtOneSizeAndShowsItsFields()
        {
            // With no names, Scene.New only resets the editor and makes the Main Canvas.
            Scene.New();
            GameObject group = new GameObject("Group");
            UILayoutGroupFixedElementSize layout = group.AddComponent<UILayoutGroupFixedElementSize>();
            Scene.SetField(typeof(UILayoutGroupFixedElementSize), layout, "spacing", 10f);
            RectTransform[] children = new RectTransform[4];
            for (int i = 0; i < children.Length; ++i)
            {
                GameObject child = new GameObject("Child " + i);
                child.transform.SetParent(group.transform, false);
                // Adding an Image, a UI component, swaps the child's Transform for a
                // RectTransform, which this cast relies on.
                children[i] = (RectTransform)child.AddComponent<Image>().transform;
            }
            // The inactive child is skipped by the layout and keeps its zero size.
            children[1].gameObject.SetActive(false);

            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)group.transform);
            // Active children 0, 2 and 3 are each 100 wide with 10 of spacing, so child 3, the
            // third in the row, starts at 2 × 110 = 220, and the group prefers 3 × 100 + 2 × 10 =
            // 320.
            Assert.Equal(new Vector2(220f, 0f), children[3].anchoredPosition);
            Assert.Equal(new Vector2(100f, 100f), children[3].sizeDelta);
            Assert.Equal(Vector2.zero, children[1].sizeDelta);
            Assert.Equal(320f, layout.preferredWidth);

            Editor editor = Editor.CreateEditor(layout);
            // CreateEditor picks the custom editor, which draws just the two serialized fields in
            // order.
            Assert.IsType<UILayoutGroupFixedElementSizeEditor>(editor);
            Assert.Equal(new List<string> { "elementSize: (100, 100)", "spacing: 10" }, EditorHost.Pass(editor));
        }
    }
}
