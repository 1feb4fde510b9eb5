using UnityEngine;

namespace VELMENEX.DevKit
{
    /// <summary>
    /// Entry to the devkit: its service components (the store's APurchase, AQueryAll ...) live on
    /// one "TJDK" object, made the first time one is asked for.
    /// </summary>
    public class TJDK
    {
        /// <summary>
        /// Options of a devkit request; cbi receives its answers.
        /// </summary>
        public class Param
        {
            public CallbackInfo cbi = new CallbackInfo();
        }

        static GameObject root;

        public static T GetComponent<T>() where T : Component
        {
            if (root == null)
            {
                root = new GameObject("TJDK");
            }
            T component = root.GetComponent<T>();
            if (component == null)
            {
                component = root.AddComponent<T>();
            }
            return component;
        }
    }
}
