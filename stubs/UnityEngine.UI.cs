// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems), with only the
// members that the project's scripts call.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnRectTransformDimensionsChange()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool fillCenter = true;
    }

    public abstract class LayoutGroup : EventSystems.UIBehaviour
    {
        private List<RectTransform> children = new List<RectTransform>();
        // What the group needs along each axis.
        private float[] preferredSize = new float[2];

        protected List<RectTransform> rectChildren
        {
            get { return children; }
        }

        public float preferredWidth
        {
            get { return preferredSize[0]; }
        }

        // Collects the active children.
        public virtual void CalculateLayoutInputHorizontal()
        {
            children.Clear();
            foreach (Transform child in transform.children)
            {
                RectTransform rect = child as RectTransform;
                if (rect != null && rect.gameObject.activeInHierarchy)
                {
                    children.Add(rect);
                }
            }
        }

        public abstract void CalculateLayoutInputVertical();

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

        /// <summary>
        /// Only the preferred size is kept and min and flexible are ignored, where Unity's
        /// LayoutGroup stores all three.
        /// </summary>
        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            preferredSize[axis] = totalPreferred;
        }

        // From the group's top left corner: x runs right, y runs down.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            // The child's anchors are left as they are, whereas Unity's call also anchors the
            // child to the group's top left edge.
            Vector2 position = rect.anchoredPosition;
            Vector2 sizeDelta = rect.sizeDelta;
            rect.anchoredPosition = axis == 0 ? new Vector2(pos, position.y) : new Vector2(position.x, -pos);
            rect.sizeDelta = axis == 0 ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
    }

    public static class LayoutRebuilder
    {
        // One layout pass, widths before heights, as the engine runs it.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            LayoutGroup group = layoutRoot.GetComponent<LayoutGroup>();
            if (group != null)
            {
                group.CalculateLayoutInputHorizontal();
                group.SetLayoutHorizontal();
                group.CalculateLayoutInputVertical();
                group.SetLayoutVertical();
            }
        }
    }
}
