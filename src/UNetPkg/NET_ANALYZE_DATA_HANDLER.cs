/*
 * Callback types for network replies: a result code with bytes, a finish callback, and retry
 * failure.
 */
namespace UNetPkg
{
    public delegate void NET_ANALYZE_DATA_HANDLER(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback);
    public delegate void NET_FINISH_CALL_BACK_HANDLER(byte[] vt);
    public delegate void NET_LISTENER_CALL_BACK(int code, byte[] result);
    public delegate void NET_RETRY_FAIL_CALLBACK();
}
