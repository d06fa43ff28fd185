/// <summary>
/// Result byte of the item list push and of the payment verify reply; 1 is success, as in the
/// other replies.
/// </summary>
public enum ResultStat
{
    Error = 0,
    Success = 1
}
