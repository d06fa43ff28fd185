/*
 * Runs one background thread that sends queued requests through a NetClient and queues the replies
 * for parsing. Init must run first: it stops any earlier thread, resets the queues and starts a
 * new thread. ThreadRun wraps each request in a header carrying the uid, session key and versions,
 * retries on failure and moves successful ones to the parse queue. ProcessNetMessage takes one
 * reply per call, splits it into messages and passes each to the request's handler and to every
 * listener. Errors at any stage invoke the fail callback.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UNetPkg
{
    public class NetThread
    {
        /// <summary>
        /// Created lazily by Instance, giving one shared object.
        /// </summary>
        private static NetThread mInstance = null;

        /// <summary>
        /// Created only on the first Init. Later calls keep this client and the settings it was
        /// first given.
        /// </summary>
        private NetClient mNC = null;

        private Thread mNetThread = null;
        /// <summary>
        /// Checked at the top of each loop pass, so the thread ends after its current request or
        /// its 50 ms sleep.
        /// </summary>
        private bool mExitThread = false;

        /// <summary>
        /// Filled by callers and drained by the network thread, so access is locked on the queue
        /// itself.
        /// </summary>
        private Queue<NetMessage> mSendQueue = new Queue<NetMessage>();
        /// <summary>
        /// Filled by the network thread and drained by ProcessNetMessage, also under a lock on the
        /// queue.
        /// </summary>
        private Queue<NetMessage> mWaitParseQueue = new Queue<NetMessage>();
        /// <summary>
        /// Listeners receive every message of every reply, not only replies to their own requests.
        /// </summary>
        private List<NET_LISTENER_CALL_BACK> mListenerQueue = new List<NET_LISTENER_CALL_BACK>();

        private bool mInit = false;
        
        /// <summary>
        /// Set by SetReceiveErrorResult and reset to empty by Init.
        /// </summary>
        private string RECEIVE_ERROR_RETURN = string.Empty;

        /// <summary>
        /// These four values are read into the header when each request is sent, so a change also
        /// affects requests already queued but not yet sent.
        /// </summary>
        private int uid = 0;
        int sessionid = 0;
        short gameVersion = 0;
        int resVersion = 0;

        private NET_RETRY_FAIL_CALLBACK mFailCallBack = null;

        public NetThread()
        {
            mNC = null;
            mInit = false;
        }

        #region auth
        public int UID
        {
            get
            {
                return uid;
            }
            set
            {
                uid = value;
            }
        }

        public int Key
        {
            get
            {
                return sessionid;
            }
            set
            {
                sessionid = value;
            }
        }

        public short GameVersion
        {
            get
            {
                return gameVersion;
            }
            set
            {
                gameVersion = value;
            }
        }

        public int ResVersion
        {
            get {
                return resVersion;
            }
            set {
                resVersion = value;
            }
        }
        #endregion

        /// <summary>
        /// Creates the object on first use. When Init has not run it warns but still returns the
        /// object, and the calls below then refuse work with an error.
        /// </summary>
        public static NetThread Instance
        {
            get{
                if(mInstance == null){
                    mInstance = new NetThread();
                }
                if (!mInstance.mInit)
                {
                    mInstance.WarningOut("Not Initialized.");
                }
                return mInstance;
            }
        }


        public void Init(string address, bool useShortConnection, bool useHttp, bool usePost, bool useCompress, bool useEncrypt,
            NET_RETRY_FAIL_CALLBACK failCB)
        {
            // The last thread ends first, so that its exit neither keeps sending nor clears what is set here.
            Thread last = mNetThread;
            if (last != null)
            {
                mExitThread = true;
                last.Join();
            }
            if (mNC == null)
            {
                mNC = new NetClient(address, useShortConnection, useHttp, usePost, useCompress, useEncrypt);
            }
            // Pending requests, unparsed replies and listeners from before are dropped, so
            // listeners must register again after each Init.
            mSendQueue.Clear();
            mWaitParseQueue.Clear();
            mListenerQueue.Clear();
            RECEIVE_ERROR_RETURN = string.Empty;

            mFailCallBack = failCB;

            // The flags are set before the thread starts, so its first loop pass sees an
            // initialized, running state.
            mExitThread = false;
            mInit = true;
            mNetThread = new Thread(new ThreadStart(ThreadRun));
            mNetThread.Start();
        }
        
        /// <summary>
        /// Only queues the message. The network thread sends it later, in order of arrival.
        /// </summary>
        public void AddRequest(NetMessage request){
            if (!mInit)
            {
                ErrorOut("Not Initialized.");
                return;
            }
            try
            {
                lock (mSendQueue)
                {
                    mSendQueue.Enqueue(request);
                }
            }
            catch (Exception e)
            {
                ErrorOut("Add request error :" + e);
            }
        }

        public void AddMessageListener(NET_LISTENER_CALL_BACK listener)
        {
            if (!mInit)
            {
                ErrorOut("Not Initialized.");
                return;
            }
            try
            {
                lock (mListenerQueue)
                {
                    mListenerQueue.Add(listener);
                    Debug.Log("Add Listener : "+listener.GetHashCode());
                }
            }
            catch (Exception e)
            {
                ErrorOut("Add listener error :" + e);
            }
        }

        public void RemoveMessageListener(NET_LISTENER_CALL_BACK listener)
        {
            if (!mInit)
            {
                ErrorOut("Not Initialized.");
                return;
            }
            try
            {
                lock (mListenerQueue)
                {
                    // Removing a listener that was never added does nothing.
                    if (mListenerQueue.Contains(listener))
                    {
                        mListenerQueue.Remove(listener);
                        Debug.Log("Remove Listener : " + listener.GetHashCode());
                    }
                }
            }
            catch (Exception e)
            {
                ErrorOut("Remove listener error :" + e);
            }
        }
        
        public void SetReceiveErrorResult(string result)
        {
            // Null or empty input is ignored and the previous value is kept.
            if (result!=null && result.Length > 0)
            {
                RECEIVE_ERROR_RETURN = result;
            }
        }

        private void ThreadRun()
        {
            while (!mExitThread)
            {
                if (!mInit)
                {
                    WarningOut("Not Initialized.");
                    if (mFailCallBack != null)
                    {
                        mFailCallBack();
                    }
                }
                try
                {
                    // This placeholder stays only when the queue is empty; hasRequest tells the
                    // two cases apart.
                    NetMessage request = new NetMessage(null, null, null);
                    bool hasRequest = false;
                    lock (mSendQueue)
                    {
                        if (mSendQueue != null && mSendQueue.Count > 0)
                        {
                            request = mSendQueue.Dequeue();
                            hasRequest = true;
                        }
                    }

                    if (hasRequest)
                    {
                        // Only Ready messages are sent. Any other state is reported as an error
                        // and the message is dropped.
                        if (request.State == NetDefine.NET_MESSAGE_STATE.Ready)
                        {
                            // The counter counts retries, not attempts. With a retry limit of 3,
                            // the request is tried up to four times before giving up.
                            for (int retry_times = 0; ;)
                            {
                                ByteStreamWriter msgbuf = new ByteStreamWriter();
                                // The header holds a marker, the total length, uid, session key,
                                // game version and resource version, followed by the body. The
                                // added 18 is the header size (2+2+4+4+2+4 bytes), so a 10-byte
                                // body gives a length of 28. Because of the cast to short, the
                                // length only fits for bodies up to 32749 bytes.
                                msgbuf.WriteShort(127);
                                msgbuf.WriteShort((short)(request.Req.Length + 18));
                                msgbuf.WriteInt(uid);
                                msgbuf.WriteInt(Key);
                                msgbuf.WriteShort(gameVersion);
                                msgbuf.WriteInt(resVersion);
                                msgbuf.WriteBytes(request.Req);


                                // The buffer is rebuilt on every try, so each attempt uses the
                                // current uid and key. The reply is written into request.Resp.
                                if (mNC.Request_Response(msgbuf.GetBuffer(), ref request.Resp))
                                {
                                    // Only successful requests reach the parse queue. A request
                                    // that runs out of retries is dropped, and its handler is
                                    // never called.
                                    request.State = NetDefine.NET_MESSAGE_STATE.Finished;

                                    lock (mWaitParseQueue)
                                    {
                                        mWaitParseQueue.Enqueue(request);
                                    }
                                    msgbuf.Dispose();
                                    break;
                                }
                                else
                                {
                                    ErrorOut("NetMessage Request_Response Error");
                                    if (retry_times < NetDefine.RETRY_TIME)
                                    {
                                        retry_times++;
                                        LogOut("NetMessage Request_Response : RetryTime=" + retry_times + " of " + NetDefine.RETRY_TIME);
                                    }
                                    else
                                    {
                                        ErrorOut("NetMessage Request_Response Error : Retry Time over");
                                        string reqstr = string.Empty;
                                        // Writes the request bytes to the error log as
                                        // space-separated decimal values.
                                        for (int i = 0; i < request.Req.Length; i++)
                                        {
                                            reqstr = reqstr + " " + request.Req[i];
                                        }
                                        ErrorOut("NetMessage Info : " + reqstr);

                                        if (mFailCallBack != null)
                                        {
                                            mFailCallBack();
                                        }

                                        msgbuf.Dispose();
                                        break;
                                    }
                                }
                                msgbuf.Dispose();
                            }
                        }
                        else
                        {
                            ErrorOut("NetMessage State Error");
                            if (mFailCallBack != null)
                            {
                                mFailCallBack();
                            }
                        }
                    }
                    else
                    {
                        // Sleeps when idle so the loop does not spin.
                        Thread.Sleep(50);
                    }
                }
                catch (Exception e)
                {
                    // An exception ends only the current pass, and the loop goes on with the next
                    // request.
                    ErrorOut("Process NetMessage in ThreadRun error " + e.ToString());
                    if (mFailCallBack != null)
                    {
                        mFailCallBack();
                    }
                }
            }


            // Runs once the loop exits: the client is closed and all queues and listeners are
            // emptied.
            mNetThread = null;
            mNC.Close();
            mSendQueue.Clear();
            mWaitParseQueue.Clear();
            mListenerQueue.Clear();
        }
        
        /// <summary>
        /// Parses at most one reply per call, so it must be called repeatedly to keep up. Handlers
        /// and listeners run on the calling thread, not on the network thread.
        /// </summary>
        public void ProcessNetMessage()
        {
            if (!mInit)
            {
                ErrorOut("Not Initialized.");
                if (mFailCallBack != null)
                {
                    mFailCallBack();
                }
                return;
            }
            try
            {
                NetMessage request = new NetMessage(null, null, null);
                bool hasRequest = false;
                lock (mWaitParseQueue)
                {
                    if (mWaitParseQueue != null && mWaitParseQueue.Count > 0)
                    {
                        request = mWaitParseQueue.Dequeue();
                        hasRequest = true;
                    }
                }

                if (hasRequest)
                {
                    if (request.State == NetDefine.NET_MESSAGE_STATE.Finished)
                    {
                        ByteStreamReader msgbuf = new ByteStreamReader(request.Resp);

                        // The reply must start with the same marker the request header uses.
                        // Otherwise the whole reply is dropped.
                        if (msgbuf.ReadShort() != 127)
                        {
                            ErrorOut("Message Head error.");
                            if (mFailCallBack != null)
                            {
                                mFailCallBack();
                            }
                            return;
                        }
                        // One byte gives the message count, so a reply holds at most 255 messages.
                        byte msgnum = msgbuf.ReadByte();
                        for (byte i = 0; i < msgnum; i++)
                        {
                            // Each message length counts its own 2-byte length field and 4-byte
                            // command id, hence the 6. A length of 26 gives a 20-byte body.
                            int len = msgbuf.ReadShort() - 6;
                            int cmdid = msgbuf.ReadInt();
                            byte[] body = msgbuf.ReadBytes(len);

                            // The request's own handler sees each message first, together with its
                            // callback. Then every listener sees the same command id and body.
                            if (request.AnalyzeMsgHandler != null)
                            {
                                request.AnalyzeMsgHandler(cmdid, body, request.CallBackHandler);
                            }

                            //Send to listeners
                            for (int j = 0; j < mListenerQueue.Count; j++)
                            {
                                if (mListenerQueue[j]!=null)
                                {
                                    mListenerQueue[j](cmdid, body);
                                }
                            }
                        }
                    }
                    else
                    {
                        ErrorOut("NetMessage State Error");
                        if (mFailCallBack != null)
                        {
                            mFailCallBack();
                        }
                    }
                }
            }
            catch (Exception e)
            {                
                ErrorOut("Process NetMessage in ThreadRun error " + e.ToString());
                if (mFailCallBack != null)
                {
                    mFailCallBack();
                }
            }
        }

        /// <summary>
        /// Only sets flags. The thread finishes its current pass and clears the queues itself, and
        /// later calls report errors until Init runs again.
        /// </summary>
        public void Stop()
        {
            mExitThread = true;
            mInit = false;
        }


        public void ErrorOut(string err)
        {
            Debug.LogError("NetThread error : "+err);
        }
        public void WarningOut(string warning)
        {
            Debug.LogWarning("NetThread warning : " + warning);
        }
        public void LogOut(string log)
        {
            Debug.Log("NetThread Log : " + log);
        }
        public bool IsInit()
        {
            return mInit;
        }
    }
}
