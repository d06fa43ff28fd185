public enum LEVEL
{
    /// <summary>
    /// Order may map to scene indices; keep it stable.
    /// </summary>
    SPLASH,
    LOTTERY,
    MINIGAME,
    LOADING,
    /// <summary>
    /// No level: the next level before one is chosen. No scene has this index.
    /// </summary>
    NONE = -1
};
