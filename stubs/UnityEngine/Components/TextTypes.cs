// Stand-in for Unity's text and IMGUI types (UnityEngine.Font, TextAnchor, wrap modes, GUILayout): values only.
namespace UnityEngine
{
    public class Font : Object
    {
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public enum HorizontalWrapMode
    {
        Wrap, Overflow
    }

    public enum VerticalWrapMode
    {
        Truncate, Overflow
    }

    public static class GUILayout
    {
        public static void Space(float pixels)
        {
        }
    }
}
