using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Kind of update we use
    /// </summary>
    public enum CurvyUpdateMethod
    {
        /// <summary>
        /// Unity loop in which curve updates run.
        /// </summary>
        Update,
        LateUpdate,
        FixedUpdate
    }

}
