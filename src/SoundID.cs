/// <summary>
/// Sound ids used by the shop screens: indices into AudioManager.AudioCp (see AudioEnum for
/// the whole table).
/// </summary>
public static class SoundID
{
    /// <summary>A close button, the same clip as the plain 1 of the other close buttons.</summary>
    public const int ButtonClick = 1;
    /// <summary>A buy button is pressed, the same clip as the plain 0 of PackageScene.Buy.</summary>
    public const int Buy = 0;
    /// <summary>Bought coins fly in, the same clip as the plain 6 of PackageScene.</summary>
    public const int CoinFly = 6;
    /// <summary>A level is completed.</summary>
    public const int Win = 10;
    /// <summary>A full-screen popup grows open, the popup-open clip 5.</summary>
    public const int FullscreenPopup = 5;
}
