using System.Collections.Generic;

namespace VELMENEX.DevKit
{
    /// <summary>
    /// Keeps the CallbackInfo of a request that a native answer (a UnitySendMessage call) finishes
    /// later: Set hands out a key for it, Get finds it again by that key.
    /// </summary>
    public static class CallbackManager
    {
        static readonly Dictionary<string, CallbackInfo> pending = new Dictionary<string, CallbackInfo>();
        static int lastKey = 0;

        public static string Set(CallbackInfo cbi)
        {
            lastKey++;
            string key = "CBK" + lastKey;
            pending[key] = cbi ?? new CallbackInfo();
            return key;
        }

        /// <summary>
        /// An unknown key (or none) gets an empty CallbackInfo, so running it does nothing.
        /// </summary>
        public static CallbackInfo Get(string key)
        {
            CallbackInfo cbi;
            if (key != null && pending.TryGetValue(key, out cbi))
            {
                return cbi;
            }
            return new CallbackInfo();
        }
    }
}
