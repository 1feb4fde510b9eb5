/// <summary>
/// Sound ids used by the theme screens: indices into AudioManager.AudioCp (see AudioEnum for
/// the whole table). Declared in the global namespace so that it takes precedence over
/// UnityEngine.AudioType in files that use UnityEngine.
/// </summary>
public static class AudioType
{
    /// <summary>A close button, the same clip as the plain 1 of the other close buttons.</summary>
    public const int Common = 1;
    /// <summary>A buy or go button of a theme offer, the button-press clip 0.</summary>
    public const int IapBuy = 0;
    /// <summary>A theme is chosen and applied.</summary>
    public const int Purchase = 17;
}
