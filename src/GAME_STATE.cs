/// <summary>
/// Screens and flow states of the app, plus BACK2LASTSTATE and Exit as navigation targets.
/// </summary>
public enum GAME_STATE
{
    NONE,
    SPLASH,
    SPLASH2LOGIN,
    LOGIN_PRIZE,
    FRIENDS,
    MESSAGE,
    LOTTERY,
    ROOM,
    ROOM_DETAIL,
    GAME_LOAD,
    GAME,
    SETTING,
    BACK2LASTSTATE,
    Exit,
    IAP,
    MainMenu,
    UpdateVersion,
    Init,
    Tutorial,
    InitNet,
    FreeOfferWall,

};
