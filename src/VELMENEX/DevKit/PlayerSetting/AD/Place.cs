/*
 * Screen placement options, each fixed to a specific integer value.
 */
using UnityEngine;

namespace VELMENEX.DevKit.PlayerSetting.AD
{
    public enum Place
    {
        LEFT = 3,
        RIGHT = 5,
        CENTER = 17,
        TOP = 48,
        BOTTOM = 80,
    }
}
