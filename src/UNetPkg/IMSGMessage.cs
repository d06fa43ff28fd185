namespace UNetPkg
{
    /// <summary>
    /// Codes the server pushes for the message centre listener.
    /// </summary>
    public enum IMSGMessage
    {
        GetMessageList_CO = 21004,
    }
}
