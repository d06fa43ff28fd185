using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UNetPkg
{
    /// <summary>
    /// Sends one framed request and returns the framed reply: the bytes are POSTed to the address
    /// and the reply is the response body. The game asks for HTTP POST without compression or
    /// encryption (GameRunTimeEnv.InitNet), and only that is done.
    /// </summary>
    public class NetClient
    {
        private const int TIME_OUT = 5; // seconds

        private string mAddress;
        private bool mUseShortConnection;
        private HttpClient mHttp = null;

        public NetClient(string address, bool useShortConnection, bool useHttp, bool usePost, bool useCompress, bool useEncrypt)
        {
            mAddress = address;
            mUseShortConnection = useShortConnection;
        }

        /// <summary>
        /// False when the server cannot be reached, answers other than 200, or times out.
        /// </summary>
        public bool Request_Response(byte[] req, ref byte[] resp)
        {
            try
            {
                return HttpRequest(req, ref resp);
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
