/// <summary>
/// Text set ids passed to ExternalTextManager; item names and descriptions live in the one text set.
/// </summary>
public class TextForEmuType
{
    public const int Item = ResDefine.TEXTSET_TEXT;
}
