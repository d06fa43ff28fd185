public enum LEVEL
{
    /// <summary>
    /// Order may map to scene indices; keep it stable.
    /// </summary>
    SPLASH,
    LOTTERY,
    MINIGAME,
    LOADING
};
