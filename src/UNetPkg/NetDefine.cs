namespace UNetPkg
{
    public class NetDefine
    {
        public enum NET_MESSAGE_STATE
        {
            Ready,
            Finished,
        }

        /// <summary>
        /// Times a failed request is sent again before NetThread calls the fail callback.
        /// </summary>
        public const int RETRY_TIME = 3;
    }
}
