/// <summary>
/// Background music tracks, as indexes into PlayBGM.BGMs.
/// </summary>
public enum MUSIC
{
    LOBBY
}
