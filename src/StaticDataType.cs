/// <summary>
/// Text set ids of the static data; items read their texts from the one text set.
/// </summary>
public enum StaticDataType
{
    ITEM = ResDefine.TEXTSET_TEXT
}
