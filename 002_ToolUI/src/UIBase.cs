using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Tool.Utility;

namespace Tool.UI
{
    public abstract class UIBase : UIBehaviour
    {
        public bool IsModal
        {
            get { return isModal; }
        }

        // Specify whether active modal canvas on enabled.
        [SerializeField]
        private bool alwaysModalOnEnable = false;

        public ScreenResolution Resolution
        {
            get { return resolution; }
            set { resolution = value;}
        }
        [SerializeField]
        private ScreenResolution resolution;

        [System.NonSerialized]
        private RectTransform m_RectTransform;
        public RectTransform rectTransform
        {
            get
            {
                if (m_RectTransform == null)
                {
                    m_RectTransform = GetComponent<RectTransform>();
                }
                return m_RectTransform;
            }
        }

        // Modal material
        private GameObject modalBackground;

        private bool isModal = false;        

        private UIManager m_UIManager;
        public UIManager UIManager
        {
            get { return m_UIManager; }
        }

        [SerializeField]
        public ScreenMode currentScreenMode; //This is to get past the annoying awake/onenable race condition

        public enum ScreenMode
        {
            Unknown, Vertical, Horizontal
        }

        protected override void Awake()
        {
            base.Awake();
            m_UIManager = FindObjectOfType<UIManager>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            if (isModal)
            {
                isModal = false;
                SetModal(true);
            }
            else if (alwaysModalOnEnable)
            {
                SetModal(true);
            }

            ApplyScreenMode();
        }

        public void ApplyScreenMode()
        {
            switch (currentScreenMode)
            {
                case ScreenMode.Horizontal:
                    OnHorizontalScreen();
                    break;
                case ScreenMode.Vertical:
                    OnVerticalScreen();
                    break;
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (isModal)
            {
                SetModal(false);
            }
        }

        // set canvas modal
        public virtual void SetModal(bool set)
        {
            if (set == isModal)
            {
                return;
            }

            // Only canvas of UIManager child can specify modal.
            if (transform.parent != UIManager.transform)
            {
                return;
            }

            if (isModal)
            {
                isModal = false;
                if (null != modalBackground)
                {
                    Destroy(modalBackground);
                    modalBackground = null;
                }

                UIManager.SetInteractableUnderIndex(transform.GetSiblingIndex(), true);
            }
            else
            {
                isModal = true;
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
                gameObject.transform.SetAsLastSibling();

                modalBackground = new GameObject("UI Modal Background");
                modalBackground.SetParent(UIManager.UICanvas, false);

                modalBackground.transform.SetSiblingIndex(transform.GetSiblingIndex());

                modalBackground.SetActive(true);
                var img = modalBackground.AddComponent<Image>();
                img.fillCenter = true;
                img.color = new Color(0f, 0f, 0f, 0.3f);
                var modalTransform = modalBackground.transform as RectTransform;
                modalTransform.anchorMax = new Vector2(1f, 1f);
                modalTransform.anchorMin = new Vector2(0f, 0f);

                UIManager.SetInteractableUnderIndex(transform.GetSiblingIndex(), false);
            }
        }

        public void SetActiveUI(bool set)
        {
            if (set != gameObject.activeSelf)
            {
                gameObject.SetActive(set);
            }
            if (set)
            {
                if (IsModal)
                {
                    // The modal UI is not UIManager.uiInactiveBoundary not child.
                    transform.SetAsLastSibling();
                }
                else
                {
                    int modalUIIndex = UIManager.GetBottomModalIndex();
                    // The current element is UIManager.uiInactiveBoundary child.
                    if (modalUIIndex > transform.GetSiblingIndex())
                    {
                        modalUIIndex--;
                    }
                    transform.SetSiblingIndex(modalUIIndex);
                }
            }
        }

        public void EnableUI()
        {
            SetActiveUI(true);
        }

        public void DisableUI()
        {
            SetActiveUI(false);
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            switch (Screen.orientation)
            {
                case ScreenOrientation.LandscapeLeft:
                case ScreenOrientation.LandscapeRight:
                    OnHorizontalScreen();
                    break;
                case ScreenOrientation.Portrait:
                case ScreenOrientation.PortraitUpsideDown:
                    OnVerticalScreen();
                    break;
            }
        }

        //Override these in child classes for orientation behavior
        public virtual void OnVerticalScreen()
        {
            currentScreenMode = ScreenMode.Vertical;
#if UNITY_EDITOR
            UnityEditor.EditorUtility.SetDirty(this);
#endif
        }

        public virtual void OnHorizontalScreen()
        {
            currentScreenMode = ScreenMode.Horizontal;
#if UNITY_EDITOR
            UnityEditor.EditorUtility.SetDirty(this);
#endif
        }
    }
}
