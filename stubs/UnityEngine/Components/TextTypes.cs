// Stand-in for Unity's text and IMGUI types (UnityEngine.Font, TextAnchor, wrap modes, GUILayout): values only.
namespace UnityEngine
{
    public class Font : Object
    {
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public enum HorizontalWrapMode
    {
        Wrap
    }

    public enum VerticalWrapMode
    {
        Truncate
    }

    public static class GUILayout
    {
        public static void Space(float pixels)
        {
        }
    }
}
