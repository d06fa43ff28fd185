using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UNetPkg
{
    /// <summary>
    /// Sends one framed request and returns the framed reply. Over HTTP the bytes are POSTed to the
    /// address and the reply is the response body; otherwise they go over a socket (address
    /// "host:port") that is opened for the request and read until the server closes it.
    /// Compression and encryption are asked for by no caller and are not done.
    /// </summary>
    public class NetClient
    {
        private const int TIME_OUT = 5; // seconds

        private string mAddress;
        private bool mUseShortConnection;
        private bool mUseHttp;
        private HttpClient mHttp = null;

        public NetClient(string address, bool useShortConnection, bool useHttp, bool usePost, bool useCompress, bool useEncrypt)
        {
            mAddress = address;
            mUseShortConnection = useShortConnection;
            mUseHttp = useHttp;
        }

        /// <summary>
        /// False when the server cannot be reached, answers other than 200, or times out.
        /// </summary>
        public bool Request_Response(byte[] req, ref byte[] resp)
        {
            try
            {
                if (mUseHttp)
                {
                    return HttpRequest(req, ref resp);
                }
                return SocketRequest(req, ref resp);
            }
            catch (Exception e)
            {
                Debug.LogWarning("NetClient : " + e.Message);
                return false;
            }
        }

        private bool HttpRequest(byte[] req, ref byte[] resp)
        {
            if (mHttp == null)
            {
                mHttp = new HttpClient();
                mHttp.Timeout = TimeSpan.FromSeconds(TIME_OUT);
            }
            HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Post, mAddress);
            msg.Content = new ByteArrayContent(req);
            msg.Headers.ConnectionClose = mUseShortConnection;
            using (HttpResponseMessage answer = mHttp.Send(msg))
            {
                if (answer.StatusCode != HttpStatusCode.OK)
                {
                    Debug.LogWarning("NetClient : HTTP " + (int)answer.StatusCode);
                    return false;
                }
                MemoryStream ms = new MemoryStream();
                answer.Content.ReadAsStream().CopyTo(ms);
                resp = ms.ToArray();
                return true;
            }
        }

        /// <summary>
        /// A SocketClient cannot connect again once closed, so each request uses a new one.
        /// </summary>
        private bool SocketRequest(byte[] req, ref byte[] resp)
        {
            SocketClient sc = new SocketClient(mAddress, TIME_OUT, TIME_OUT);
            bool ok = sc.Connect() && sc.Send(req) && sc.Receive(ref resp);
            sc.Close();
            return ok;
        }

        /// <summary>
        /// Drops the open connections; the next request opens new ones.
        /// </summary>
        public void Close()
        {
            if (mHttp != null)
            {
                mHttp.Dispose();
                mHttp = null;
            }
        }
    }
}
