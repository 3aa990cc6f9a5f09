/*
 * Base class for a TCP client that connects to one host, sends whole byte arrays and receives
 * through a chain of asynchronous reads. Each completed read joins RevPoolBuffer with the new
 * bytes and passes the result to the subclass's ResolveReceiveData, then starts the next read.
 * Separately, a thread-pool worker started by the constructor drains receiveQueue and raises
 * OnReceive for each array. Connect and DisConnect raise OnConnect and OnDisConnect. Each event is
 * marshalled to the subscriber's thread when its target requires it.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Net.Sockets;
using System.Threading;
using LanveNo.AOP;

namespace LanveNo.Utils
{
    //接收数据
    public delegate void ReceiveEvent(object sender, byte[] bytes);

    //操作数据
    public delegate void OnSocketEvent(object sender, string Msg);

    /// <summary>
    /// Socket服务基类
    /// </summary>
    [LoggerAttribute]
    public abstract class TCPClient : AOPObject
    {
        #region 全局变量

        /// <summary>
        /// Target of every BeginReceive. It is reused for each read, so received bytes are copied
        /// out of it before the next read starts.
        /// </summary>
        protected byte[] RevDataBuffer = new byte[BufferSize];
        /// <summary>
        /// Starts empty, and its bytes are placed in front of each newly received chunk before
        /// ResolveReceiveData sees it.
        /// </summary>
        protected byte[] RevPoolBuffer = new byte[0];
        /// <summary>
        /// Also sets the socket's send and receive buffer sizes.
        /// </summary>
        const int BufferSize = 2084;
        /// <summary>
        /// Each array queued here is raised as its own OnReceive event by ScktReceive.
        /// </summary>
        protected ConcurrentQueue<byte[]> receiveQueue = new ConcurrentQueue<byte[]>();
        AutoResetEvent AutoEvent = new AutoResetEvent(false);

        #endregion

        #region 事件

        public event ReceiveEvent OnReceive;
        public event OnSocketEvent OnDisConnect;
        public event OnSocketEvent OnConnect;

        #endregion

        #region 方法

        /// <summary>
        /// 初始化
        /// </summary>
        public TCPClient()
        {
            // Starts a single background consumer of receiveQueue that runs for the life of the
            // process.
            for (int i = 0; i < 1; i++)
                ThreadPool.QueueUserWorkItem(new WaitCallback(ScktReceive));
        }

        protected abstract void ResolveReceiveData(byte[] buffer);

        /// <summary>
        /// 建立SOCKET连接
        /// </summary>
        protected void CheckSocket()
        {
            // The socket is created lazily, and created again after DisConnect nulls it, because a
            // closed Socket cannot reconnect. Timeouts of 0 make blocking calls wait without
            // limit.
            if (tcpsckt == null)
            {
                tcpsckt = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                tcpsckt.ReceiveTimeout = 0;
                tcpsckt.SendTimeout = 0;
                tcpsckt.ReceiveBufferSize = BufferSize;
                tcpsckt.SendBufferSize = BufferSize;
            }
        }

        protected Socket tcpsckt;
        string HostName;
        int Port;

        public Boolean Connected
        {
            get
            {
                CheckSocket();
                return tcpsckt.Connected;
            }
        }

        public Boolean Connect(String hostname, Int32 port)
        {
            CheckSocket();
            // When already connected, nothing is reconnected, yet OnConnect is still raised and
            // true is returned.
            if (!tcpsckt.Connected)
            {
                HostName = string.Empty;
                Port = 0;
                try
                {
                    // Host and port are stored before connecting so the error log can name them,
                    // and they are cleared again on failure.
                    HostName = hostname;
                    Port = port;
                    tcpsckt.Connect(hostname, port);
                    // Starts the receive chain; ReceiveData re-arms it after each read.
                    tcpsckt.BeginReceive(RevDataBuffer, 0, BufferSize, SocketFlags.None, new AsyncCallback(ReceiveData), tcpsckt);
                }
                catch (Exception ex)
                {
                    SysLogger.Error(String.Format("Connect host:{0} port:{1} error:{2}",HostName,Port, ex.ToString()));
                    HostName = string.Empty;
                    Port = 0;
                    return false;
                }
            }
            OnConnectEvent("Connect successful!");
            return true;
        }


        public Boolean DisConnect()
        {
            if (tcpsckt != null)
            {
                try
                {
                    // After Shutdown, Close and Dispose the field is nulled so the next
                    // CheckSocket builds a fresh socket. A failure also nulls it.
                    tcpsckt.Shutdown(SocketShutdown.Both);
                    tcpsckt.Close();
                    tcpsckt.Dispose();
                    tcpsckt = null;
                }
                catch (Exception ex)
                {
                    SysLogger.Error(String.Format("DisConnect host:{0} port:{1} error:{2}", HostName, Port, ex.ToString()));
                    tcpsckt = null;
                }
            }

            // OnDisConnect is raised and true returned even when there was no socket to close.
            OnOnDisConnectEvent("DisConnect successful!");
            return true;
        }

        public Boolean Send(Byte[] bytes)
        {
            CheckSocket();
            if (tcpsckt.Connected)
            {
                try
                {
                    // A Send may return fewer bytes than requested, so the loop sends the rest
                    // from offset total until every byte has gone out.
                    int total = tcpsckt.Send(bytes);
                    while (!(bytes.Length == total))
                    {
                        int send = tcpsckt.Send(bytes, total, bytes.Length - total, SocketFlags.None);
                        total += send;
                    }
                    return true;
                }
                catch (SocketException e)
                {
                    SysLogger.Error(String.Format("Send host:{0} port:{1} error:{2}", HostName, Port, e.ToString()));
                    // Only this error code also closes the connection; any other send error just
                    // returns false.
                    if (10054 == e.ErrorCode)
                    {
                        SysLogger.Warn("Socket Server Kill!");
                        DisConnect();
                    }
                    return false;
                }
            }
            return false;
        }

        private static ManualResetEvent atmReceiveDone = new ManualResetEvent(false);

        private void ReceiveData(IAsyncResult iar)
        {
            try
            {
                CheckSocket();
                Socket remote = (Socket)iar.AsyncState;
                // A disconnected socket ends the receive chain without calling EndReceive.
                if (!remote.Connected)
                    return;
                int recv = remote.EndReceive(iar);
                // Zero bytes read means the remote side closed the connection.
                if (recv == 0)
                {
                    SysLogger.Warn("Socket Server Close!");
                    DisConnect();
                    return;
                }
                
                // For example, 3 pooled bytes and recv 10 give a 13-byte buffer: the pooled bytes
                // first, then RevDataBuffer[0..9].
                var buffer = new byte[RevPoolBuffer.Length + recv];
                Array.Copy(RevPoolBuffer, 0, buffer, 0, RevPoolBuffer.Length);
                Array.Copy(RevDataBuffer, 0, buffer, RevPoolBuffer.Length, recv);

                // Errors from the subclass are logged here so the next read is still started.
                try
                {
                    ResolveReceiveData(buffer);
                }
                catch (Exception ex)
                {
                    SysLogger.Error(String.Format("ResolveReceiveData host:{0} port:{1} error:{2}", HostName, Port, ex.ToString()));
                }

                // Re-arming only after ResolveReceiveData returns keeps chunks in order and leaves
                // RevDataBuffer untouched until the next read.
                remote.BeginReceive(RevDataBuffer, 0, BufferSize, SocketFlags.None, new AsyncCallback(ReceiveData), remote);
            }
            catch (SocketException ex)
            {
                // Both codes handled here, and every other socket error, end in DisConnect; only
                // the log text differs.
                if (10054 == ex.ErrorCode)
                {
                    SysLogger.Warn("Socket Server Kill!");
                    DisConnect();
                }
                else if (10053 == ex.ErrorCode)
                {
                    SysLogger.Warn("Socket Server Reject!");
                    DisConnect();
                }
                else
                {
                    // Any other socket error leaves the callback with no BeginReceive, so
                    // the connection is closed and reported.
                    SysLogger.Error(String.Format("ReceiveData host:{0} port:{1} error:{2}", HostName, Port, ex.ToString()));
                    DisConnect();
                }
            }
            catch (Exception ex)
            {
                // Exceptions that are not socket exceptions are only logged. DisConnect is not
                // called and no new read starts, so the chain stops.
                SysLogger.Error(String.Format("ReceiveData host:{0} port:{1} error:{2}", HostName, Port, ex.ToString()));
            }
        }

        #region 事件触发

        private void OnOnDisConnectEvent(string Msg)
        {
            if (this.OnDisConnect != null)
            {
                // If the handler's target is an ISynchronizeInvoke that needs invoking, the call
                // is posted with BeginInvoke and does not wait. Otherwise the handler runs on the
                // calling thread.
                if (this.OnDisConnect.Target is ISynchronizeInvoke)
                {
                    ISynchronizeInvoke target = this.OnDisConnect.Target as ISynchronizeInvoke;
                    if (target.InvokeRequired)
                        target.BeginInvoke(this.OnDisConnect, new object[] { this, Msg });
                    else
                        this.OnDisConnect(this, Msg);
                }
                else
                {
                    this.OnDisConnect(this, Msg);
                }
            }
        }

        private void OnConnectEvent(string Msg)
        {
            // Uses the same marshalling as OnOnDisConnectEvent.
            if (this.OnConnect != null)
            {
                if (this.OnConnect.Target is ISynchronizeInvoke)
                {
                    ISynchronizeInvoke target = this.OnConnect.Target as ISynchronizeInvoke;
                    if (target.InvokeRequired)
                        target.BeginInvoke(this.OnConnect, new object[] { this, Msg });
                    else
                        this.OnConnect(this, Msg);
                }
                else
                {
                    this.OnConnect(this, Msg);
                }
            }
        }

        private void OnReceiveEvent(byte[] bytes)
        {
            // Uses the same marshalling as OnOnDisConnectEvent, so with a BeginInvoke handler
            // ScktReceive does not wait for it.
            if (this.OnReceive != null)
            {
                if (this.OnReceive.Target is ISynchronizeInvoke)
                {
                    ISynchronizeInvoke target = this.OnReceive.Target as ISynchronizeInvoke;
                    if (target.InvokeRequired)
                        target.BeginInvoke(this.OnReceive, new object[] { this, bytes });
                    else
                        this.OnReceive(this, bytes);
                }
                else
                {
                    this.OnReceive(this, bytes);
                }
            }
        }

        #endregion

        private void ScktReceive(object state)
        {
            while (true)
            {
                try
                {
                    // Drains everything queued, skipping null arrays, then sleeps 5 ms before
                    // polling again.
                    while (receiveQueue.Count > 0)
                    {
                        byte[] T;
                        if (!receiveQueue.TryDequeue(out T))
                        {
                            break;
                        }
                        if (T != null)
                        {
                            OnReceiveEvent(T);
                        }
                    }
                    Thread.Sleep(5);
                }
                catch (Exception ex)
                {
                    // Handler exceptions are logged and the loop keeps running.
                    SysLogger.Error(String.Format("ScktReceive host:{0} port:{1} error:{2}", HostName, Port, ex.ToString()));
                }
            }
        }

        #endregion
    }
}
