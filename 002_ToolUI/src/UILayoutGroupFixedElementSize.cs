/*
 * Lays out the active children of its object in one row, each set to elementSize with spacing
 * between them, all aligned to the top. The horizontal input pass collects the children and
 * reports the row's width, and the two set passes then place them, so that pass has to run before
 * either set call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tool.UI
{
    // Lays its active children out in a row, each at the same fixed size.
    public class UILayoutGroupFixedElementSize : LayoutGroup
    {
        [SerializeField]
        private Vector2 elementSize = new Vector2(100f, 100f);

        [SerializeField]
        private float spacing = 0f;

        public override void CalculateLayoutInputHorizontal()
        {
            // The base collects the active children into rectChildren.
            base.CalculateLayoutInputHorizontal();
            // Three children 100 wide with spacing 10 give 3 × 110 − 10 = 320. No children gives 0
            // rather than −10.
            float width = rectChildren.Count == 0 ? 0f : rectChildren.Count * (elementSize.x + spacing) - spacing;
            SetLayoutInputForAxis(width, width, -1f, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            SetLayoutInputForAxis(elementSize.y, elementSize.y, -1f, 1);
        }

        public override void SetLayoutHorizontal()
        {
            for (int i = 0; i < rectChildren.Count; ++i)
            {
                SetChildAlongAxis(rectChildren[i], 0, i * (elementSize.x + spacing), elementSize.x);
            }
        }

        public override void SetLayoutVertical()
        {
            for (int i = 0; i < rectChildren.Count; ++i)
            {
                SetChildAlongAxis(rectChildren[i], 1, 0f, elementSize.y);
            }
        }
    }
}
