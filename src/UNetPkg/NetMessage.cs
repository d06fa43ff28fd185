namespace UNetPkg
{
    /// <summary>
    /// One request on its way through NetThread: the request bytes, the reply bytes once it has
    /// come back, and the processor and callback that the reply goes to.
    /// </summary>
    public class NetMessage
    {
        public byte[] Req;
        // A field, since NetThread passes it by ref to NetClient.Request_Response.
        public byte[] Resp;
        public NetDefine.NET_MESSAGE_STATE State;
        public NET_ANALYZE_DATA_HANDLER AnalyzeMsgHandler;
        public NET_FINISH_CALL_BACK_HANDLER CallBackHandler;

        public NetMessage(byte[] req, NET_ANALYZE_DATA_HANDLER analyze, NET_FINISH_CALL_BACK_HANDLER callback)
        {
            Req = req;
            Resp = null;
            State = NetDefine.NET_MESSAGE_STATE.Ready;
            AnalyzeMsgHandler = analyze;
            CallBackHandler = callback;
        }
    }
}
