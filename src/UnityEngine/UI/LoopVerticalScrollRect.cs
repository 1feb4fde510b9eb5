/*
 * Specializes LoopScrollRect for vertical scrolling: sizes come from each item's preferred height
 * plus spacing, and positions use the y axis. UpdateItems compares the view and content bounds at
 * each edge. It adds an item where the view reaches the content's edge and removes one where the
 * content extends past the view by more than threshold, then reports whether anything changed.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class LoopVerticalScrollRect : LoopScrollRect
    {
        public LoopVerticalScrollRect() { }

        protected override float GetSize(RectTransform item)
        {
            return LayoutUtility.GetPreferredHeight(item) + contentSpacing;
        }


        protected override float GetDimension(Vector2 vector)
        {
            return vector.y;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(0, value);
        }

        protected override void Awake()
        {
            base.Awake();

            directionSign = -1;

            GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
            // Grids are supported only with a fixed column count; any other constraint logs an
            // error, but startup continues.
            if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                LogSystem.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;

            // special case: handling move to top/bottom cause contentBound extends over viewBound
            if (viewBounds.min.y < contentBounds.min.y + 1)
            {
                // check don't have enough items that can be reused,
                // then increase content size(create new item)
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        // Raising threshold to 1.1 times the largest new item keeps a just-added
                        // item from being removed at once; a 100-high item gives 110, so the
                        // bottom item is dropped only once the view is more than 110 above the
                        // content's bottom.
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold)
            {
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }

            // The same checks at the top edge work on the start of the list.
            if (viewBounds.max.y > contentBounds.max.y - 1)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold)
            {
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }
            return changed;
        }
    }
}
