using System;

namespace VELMENEX.DevKit
{
    /// <summary>
    /// Marks a request option that may be left at its default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class OptionalAttribute : Attribute
    {
    }
}
