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
    Count,
    /// <summary>
    /// Names the flow compares the step with. They stand for steps above and keep their values,
    /// since the server stores the step number: the menu items stay clickable through Welcome, so
    /// the locks of MM2Room and Detail2MiniGame take hold; the mini-game stays in tutorial mode
    /// through End; the prize, free and journal parts start at Free_Room.
    /// </summary>
    MiniGameSlot = Welcome,
    MiniGameEnd = End,
    Prize_Start = Free_Room,
    Free_Start = Free_Room,
    Journal = Free_Room
};
