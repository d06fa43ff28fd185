/*
 * Pairs a network error code with its message text.
 */
using System;
namespace UNetPkg {
    public struct NetErrorMessage
    {
        public int code;
        public String errMsg;
    }
}
