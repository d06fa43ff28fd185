/*
 * Wraps a TCP socket for request and reply exchanges. Init parses a host:port address and stores
 * the timeouts, and Connect resolves the host and opens the socket. Send writes a whole buffer,
 * and Receive reads until the peer closes or a timeout ends a partial reply. Any failure in
 * Connect, Send or Receive calls Close, which also forgets the address, so the object must be
 * initialized again before it can reconnect.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net;
using System;

namespace UNetPkg
{
    class SocketClient
    {
        /// <summary>
        /// Size of each read. Longer replies arrive over several reads and are joined.
        /// </summary>
        readonly int REC_BUFF_LEN = 1024;

        protected Socket mSocket = null;
        private byte[] recBuff = null;

        protected string mAddr = null;
        protected int mPort = -1;
        private int mSendTimeOut = 0;
        private int mReceiveTimeOut = 0;
        bool bInit = false;
        public SocketClient() { }
        public SocketClient(string address, int sendtimeout, int receivetimeout)
        {
            Init(address, sendtimeout, receivetimeout);
        }

        public bool IsConnected
        {
            get
            {
                if (mSocket==null)
                {
                    return false;
                }
                return mSocket.Connected;
            }
        }

        /// <summary>
        /// A second call is ignored with a warning until Close clears bInit.
        /// </summary>
        protected virtual void Init(string address, int sendtimeout, int receivetimeout)
        {
            if (bInit)
            {
                WarningOut("Has been Init.");
                return;
            }
            string addr = String.Empty;
            int port = -1;

            // Splits at the first colon, so "host:8080" gives host and port 8080. A port that is
            // not a number makes int.Parse throw out of this method, and an address without a
            // colon leaves the client unset.
            int index=address.IndexOf(':');
            if(index!=-1){
                addr=address.Substring(0, index);

                port=int.Parse(address.Substring(index+1));

                mAddr = addr;
                mPort = port;
                mSendTimeOut = sendtimeout;
                mReceiveTimeOut = receivetimeout;
                bInit = true;

            }else{
                ErrorOut("Init address format error.");
            }
        }

        public virtual bool Connect()
        {
            // An open socket is reused, so repeated calls do not reconnect.
            if (mSocket != null && mSocket.Connected)
            {
                return true;
            }

            // This is also the case after any Close, which clears the address and port.
            if (mAddr == null || mPort == -1)
            {
                ErrorOut("Address or Port is null."); 
                return false;
            }

            try
            {
                mSocket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                IPHostEntry hostEntry = Dns.GetHostEntry(mAddr);
                // Only the first resolved address is tried. The timeouts are given in seconds and
                // set in milliseconds after connecting, so 5 becomes 5000. A value of 0 leaves the
                // socket waiting without limit.
                IPEndPoint endp = new IPEndPoint(hostEntry.AddressList[0], mPort);
                //Connect
                mSocket.Connect(endp);
                //外网不可达 掉线问题
                mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, mSendTimeOut * 1000);
                //外网不可达 掉线问题
                mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, mReceiveTimeOut * 1000);
                recBuff = new byte[REC_BUFF_LEN];
            }
            catch
            {
                // Any failure, including the DNS lookup, closes the socket and clears the address,
                // so a retry needs Init first.
                Close();
                return false;
            }
            return true;
        }


        public virtual bool Send(byte[] msg)
        {
            // An empty message counts as a failure and also closes the connection.
            if (msg==null || msg.Length==0)
            {
                ErrorOut("Send message is empty.");
                Close();
                return false;
            }

            if (!IsConnected)
            {
                Close();
                return false;
            }
            try
            {
                mSocket.Send(msg); //可如果外网不可达,想用这个函数掉线需要很长时间,后台SendBuffer
                return true;
            }
            catch (Exception e)
            {
                Close();
                ErrorOut(""+e);
                return false;
            }
        }


        /// <summary>
        /// Collects bytes until the peer closes its side and Receive returns 0. On success, data
        /// holds exactly the bytes read; on failure it is null.
        /// </summary>
        public virtual bool Receive(ref byte[] data)
        {
            if (!IsConnected)
            {
                ErrorOut("Server is disconnected when Receive");
                Close();
                data = null;
                return false;
            }

            ByteStreamWriter bs = new ByteStreamWriter();

            int receivedLen = 0;
            try
            {
                while (true)
                {
                    int len = mSocket.Receive(recBuff, REC_BUFF_LEN, SocketFlags.None);
                    // Pauses 5 ms after each read, including the final empty one.
                    System.Threading.Thread.Sleep(5);
                    if (len <= 0)
                    {
                        break;
                    }
                    receivedLen += len;
                    // Each chunk is copied out because recBuff is overwritten on the next read.
                    byte[] chunk = new byte[len];
                    Array.Copy(recBuff, 0, chunk, 0, len);
                    bs.WriteBytes(chunk);
                }
              
                byte[] bytes = bs.GetBuffer();
                // Copies the writer's buffer up to receivedLen, so the result has exactly the
                // length read.
                data = new byte[receivedLen];
                Array.Copy(bytes, 0, data, 0, receivedLen);

                return true;
            }
            catch (SocketException e) when (e.SocketErrorCode == SocketError.TimedOut && receivedLen > 0)
            {
                // A peer that keeps the connection open ends its reply by sending nothing more in time.
                data = new byte[receivedLen];
                Array.Copy(bs.GetBuffer(), 0, data, 0, receivedLen);
                return true;
            }
            catch (Exception e)
            {
                // A timeout with nothing read also lands here, which closes the connection and
                // returns false.
                ErrorOut("" + e); 
                Close();
                data = null;
                return false;
            }
            finally
            {
                bs.Dispose();
            }
        }


        public virtual void Close()
        {
            if (mSocket!=null)
            {
                try
                {
                    // Shutdown can throw on a socket that never connected. That error is ignored
                    // so the socket is still closed.
                    mSocket.Shutdown(SocketShutdown.Both);
                }
                catch { }
                mSocket.Close();
            }
            // The address, port and timeouts are cleared along with the socket, so Close also
            // undoes Init.
            mAddr = null;
            mPort = -1;
            mSendTimeOut = 0;
            mReceiveTimeOut = 0;
            bInit = false;
            mSocket = null;
            recBuff = null;
        }

        protected virtual void LogOut(string log)
        {
            Debug.Log("Socket Log : "+log);
        }
        protected virtual void WarningOut(string warning)
        {
            Debug.LogWarning("Socket Warning : " + warning);
        }
        protected virtual void ErrorOut(string err)
        {
            Debug.LogError("Socket Err : "+err);
        }
    }
}
