/// <summary>
/// Sound and music ids: indices into AudioManager.AudioCp (28 clips). The plain numbers used
/// elsewhere are 0 click, 1 close, 2 hint, 3 word found, 5 popup open, 6 coins, 7 shuffle,
/// 9 reward or bonus word, 11 wrong or repeated word, 12 combo word, 13 scene change,
/// 19-26 letter tones (20 + letter index) and 27 reward collected.
/// </summary>
public static class AudioEnum
{
    public static class Sound
    {
        /// <summary>Button press, the same clip as the plain 0.</summary>
        public const int Click = 0;
        /// <summary>A popup opens, the same clip as the plain 5.</summary>
        public const int Open = 5;
        /// <summary>A shell opens on the reward screen.</summary>
        public const int Reward = 4;
        /// <summary>The big prize of a shell.</summary>
        public const int Prise = 8;
        /// <summary>The reward reels rolling; played looped and stopped by id.</summary>
        public const int TO_Count = 14;
        /// <summary>A reel stops.</summary>
        public const int TO_Stop = 15;
        /// <summary>The same clip as TO_Stop under its other spelling.</summary>
        public const int To_Stop = TO_Stop;
        /// <summary>A newly unlocked item lands in its place.</summary>
        public const int ScoreUp = 16;
    }

    public static class Music
    {
        /// <summary>The looping background music.</summary>
        public const int Main = 18;
    }
}
