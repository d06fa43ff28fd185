public enum TutorialStep
{
    Start,
    Welcome,
    MM2Room,
    Room2Lottery,
    Lottery,
    Lottery2Room,
    RoomItemDetail,
    Detail2MiniGame,
    MiniGameDown,
    MiniGameUp,
    MiniGameFly,
    IntroOver,
    Name,
    ReLogin,
    End,
    Free_Room,
    Free_End,
    /// <summary>
    /// Count is the number of steps, not a step.
    /// </summary>
    Count
};
