namespace UNetPkg
{
    /// <summary>
    /// Codes the server pushes for the item listener.
    /// </summary>
    public enum IItemMessage
    {
        GetItemList_CO = 11001,
    }
}
