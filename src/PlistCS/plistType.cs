using System.Xml;

namespace PlistCS
{
    /// <summary>
    /// enum plistType
    /// </summary>
    public enum plistType
    {
        /// <summary>
        /// Property list format to read or write.
        /// </summary>
        Auto,
        Binary,
        Xml
    }
}
