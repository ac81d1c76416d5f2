/*
 * Horizontal form of LoopScrollRect. It supplies the x-axis size, sign and vector conversions the
 * base class works with. On each update it decides which cells to add or remove at either end so
 * that the content keeps covering the viewport. Grid content must use a fixed row count.
 */
namespace UnityEngine.UI
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    [AddComponentMenu("UI/Loop Horizontal Scroll Rect", 50)]
    [DisallowMultipleComponent]
    public class LoopHorizontalScrollRect : LoopScrollRect
    {
        protected override float GetSize(RectTransform item)
        {
            // An item's size is the spacing plus the grid cell width, or plus the item's preferred
            // width when there is no grid. A spacing of 10 with a cell width of 100 gives 110.
            float size = contentSpacing;
            if (m_GridLayout != null)
            {
                size += m_GridLayout.cellSize.x;
            }
            else
            {
                size += LayoutUtility.GetPreferredWidth(item);
            }
            return size;
        }

        protected override float GetDimension(Vector2 vector)
        {
            // Positions are measured on x negated, so content moving left gives a growing value.
            return -vector.x;
        }

        protected override Vector2 GetVector(float value)
        {
            // Inverse of GetDimension: a value of 50 gives (-50, 0).
            return new Vector2(-value, 0);
        }

        protected override void Awake()
        {
            base.Awake();

            directionSign = +1;

            GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
            // Only the FixedRowCount constraint suits horizontal looping. Any other grid
            // constraint is only logged as an error and does not stop setup.
            if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedRowCount)
            {
                Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            // When the view's right edge passes the content's right edge, items are added at the
            // end. Adding continues until their widths cover the gap, or until NewItemAtEnd
            // returns 0, which stops the loop.
            if (viewBounds.max.x > contentBounds.max.x)
            {
                float size = NewItemAtEnd();
                float totalSize = size;
                while (size > 0 && viewBounds.max.x > contentBounds.max.x + totalSize)
                {
                    size = NewItemAtEnd();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                // Content reaching past the view by more than threshold is trimmed from the end.
                // The threshold keeps items near the edge from being added and removed back and
                // forth.
                float size = DeleteItemAtEnd();
                float totalSize = size;
                // With threshold 50, 200 of overhang and items 110 wide: the first removal
                // happens, then 200 > 50 + 110 allows a second, and 200 > 50 + 220 fails, so two
                // are removed.
                while (size > 0 && viewBounds.max.x < contentBounds.max.x - threshold - totalSize)
                {
                    size = DeleteItemAtEnd();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }

            // The left edge is handled the same way with NewItemAtStart and DeleteItemAtStart.
            // This pass runs regardless of the right-edge pass, so both ends can change in one
            // call.
            if (viewBounds.min.x < contentBounds.min.x)
            {
                float size = NewItemAtStart();
                float totalSize = size;
                while (size > 0 && viewBounds.min.x < contentBounds.min.x - totalSize)
                {
                    size = NewItemAtStart();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
            {
                float size = DeleteItemAtStart();
                float totalSize = size;
                while (size > 0 && viewBounds.min.x > contentBounds.min.x + threshold + totalSize)
                {
                    size = DeleteItemAtStart();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }

            // True when any item was added or removed.
            return changed;
        }
    }
}
