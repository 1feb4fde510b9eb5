// Stand-in for Unity's UI layout (UnityEngine.UI layout groups, LayoutUtility, ScrollRect): keeps their settings, lays nothing out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        public virtual void SetLayoutHorizontal()
        {
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] private float m_Spacing;
        [SerializeField] private bool m_ChildControlWidth = true;

        public float spacing { get => m_Spacing; set => m_Spacing = value; }
        public bool childControlWidth { get => m_ChildControlWidth; set => m_ChildControlWidth = value; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible, FixedColumnCount, FixedRowCount
        }

        [SerializeField] private Constraint m_Constraint = Constraint.Flexible;

        public Constraint constraint { get => m_Constraint; set => m_Constraint = value; }
    }

    // Nothing is laid out, so an element's preferred size is the size it was given.
    public static class LayoutUtility
    {
        public static float GetPreferredWidth(RectTransform rect)
        {
            // Unity asks the element's layout components, such as a Text's preferredWidth, and
            // ignores sizeDelta; here a Text's own preferred size is never consulted.
            return rect.sizeDelta.x;
        }

        public static float GetPreferredHeight(RectTransform rect)
        {
            return rect.sizeDelta.y;
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private float m_VerticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition { get => m_VerticalNormalizedPosition; set => m_VerticalNormalizedPosition = value; }
    }
}
