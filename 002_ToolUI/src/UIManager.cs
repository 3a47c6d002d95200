using UnityEngine;

namespace Tool.UI
{
    // Sits on the UI canvas. Every UI is one of its direct children, the last one drawn on top.
    public class UIManager : MonoBehaviour
    {
        // The editor tells Singleton prefabs from dynamic ones by a "Singleton" folder in their path.
        private const string UI_PREFABS_FOLDER = "Singleton";
        private const string DYNAMIC_UI_PREFABS_FOLDER = "Dynamic";

        public Transform UICanvas
        {
            get { return transform; }
        }

        public static string GetUIPrefabsResourceFolderPath(ScreenResolution resolution)
        {
            return UI_PREFABS_FOLDER + "/" + resolution.ToString();
        }

        public static string GetDynamicUIPrefabsResourceFolderPath(ScreenResolution resolution)
        {
            return DYNAMIC_UI_PREFABS_FOLDER + "/" + resolution.ToString();
        }

        public void SetInteractableUnderIndex(int index, bool interactable)
        {
            for (int i = 0; i < index && i < UICanvas.childCount; ++i)
            {
                Transform child = UICanvas.GetChild(i);
                // Modal backgrounds are not UIs and take no input of their own.
                if (null == child.GetComponent<UIBase>())
                {
                    continue;
                }

                CanvasGroup canvasGroup = child.GetComponent<CanvasGroup>();
                if (null == canvasGroup)
                {
                    canvasGroup = child.gameObject.AddComponent<CanvasGroup>();
                }
                canvasGroup.interactable = interactable;
            }
        }

        public int GetBottomModalIndex()
        {
            for (int i = 0; i < UICanvas.childCount; ++i)
            {
                UIBase ui = UICanvas.GetChild(i).GetComponent<UIBase>();
                if (null != ui && ui.IsModal)
                {
                    // The modal UI's background lies right beneath it.
                    return i - 1;
                }
            }
            return UICanvas.childCount;
        }
    }
}
