namespace UNetPkg
{
    /// <summary>
    /// Codes the server pushes for the notice listener.
    /// </summary>
    public enum INoticeMessage
    {
        GetNoticeList_CO = 14001,
    }
}
