/// <summary>
/// Phases of a single game run, from Ready through diving, rising and flying to Result.
/// </summary>
public enum GameState
{
    None,
    Ready,
    Start,
    Diving,
    Diving2Rising,
    Rising,
    Flying,
    Result,
    Upgrade,
    Pause,
    PauseConfirm,
    Back2Game,
    Starting,
    Setting,
    Iap,
    Tech,
    StartBefore,
    ResultBefor,
    GotoLottery,
};
