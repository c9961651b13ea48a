/*
 * Runs a game client's TCP link to one server, plus an optional relay link, and frames protobuf
 * messages with a fixed binary header. Callers queue messages through SendProtoMessage. After
 * connecting, a socket thread repeatedly runs SocketRunningNew, which reads bytes into a 20 KB
 * buffer, moves up to 100 queued messages into a 4 KB send buffer, splits the received bytes into
 * frames for the keep-connection controller, and flushes the send buffer. Receive and send errors
 * are only recorded as flags where they occur; the next round acts on them, notifies the
 * controller and forces a disconnect. HandleConnecting is called repeatedly from outside and
 * drives connect timeouts and up to three attempts, while relay client events arrive through the
 * listener interface and their results are deferred to the next game frame.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.scene;
using com.bridano.v2.utils;
using System.Threading;
using System.IO;

namespace CyviDor
{
    /// <summary>
    /// Single shared object obtained through GetInstance, since the constructor is private. It
    /// implements the relay listener interface so that tryStartRelaySocket can register this object
    /// with the relay client.
    /// </summary>
    public class ActSocket : IActSocketClientEventListener
    {

        /// <summary>
        /// Set by ConnectServer and Reconnect, and set to null by CloseConnection; once it is null,
        /// ConnectionTest and isSocketAlive report false.
        /// </summary>
        Socket m_clientSocket;
        private static ActSocket instance;
        //接收
        private byte[] m_recvbuf;
        /// <summary>
        /// Capacity is 20 KB. DoReceive never reads more than the free space, so m_recv_datalen
        /// stays within this size.
        /// </summary>
        private int m_recvbuf_size;
        /// <summary>
        /// Count of unparsed bytes at the start of m_recvbuf. DoReceive grows it and
        /// HandleReceviedData shrinks it, both under m_recvbuf_lock.
        /// </summary>
        private int m_recv_datalen;
        /// <summary>
        /// Staging array the socket reads into before the bytes are appended to m_recvbuf; it has
        /// the same size, so any amount of free space fits.
        /// </summary>
        private byte[] m_recv_tmp_buf;

        /// <summary>
        /// Guards the final copy into m_sendbuf in AppendMessageBody2SendBuf.
        /// </summary>
        private object m_sendbuf_lock;
        /// <summary>
        /// Guards m_recvbuf and m_recv_datalen across DoReceive, ReadRecvData and the compaction at
        /// the end of HandleReceviedData.
        /// </summary>
        private object m_recvbuf_lock;
        /// <summary>
        /// Held for the whole receive in DoReceive, so only one receive uses m_recv_tmp_buf at a
        /// time.
        /// </summary>
        private object m_recv_flag_lock;
        //发送
        private byte[] m_sendbuf;
        /// <summary>
        /// Capacity is 4 KB. A frame that does not fit in the free part is dropped by
        /// AppendMessageBody2SendBuf.
        /// </summary>
        private int m_sendbuf_size;
        private int m_send_datalen;      //缓冲区已经缓存的数据
        private bool m_sending;
        private bool m_recving;
        private int m_sending_datalen;
        /// <summary>
        /// Asks the socket thread to finish: SocketRunningNew checks it after each round and then
        /// calls DisConnect(true). HandleConnecting, SetEnd, a plain DisConnect and the failure
        /// handlers set it; ConnectServer clears it.
        /// </summary>
        private bool m_thread_end;

        //测试
        private int m_sequence;
        /// <summary>
        /// Only enmConnsTatus_Login has an effect. TestLoginProto sets it, and HandleErrorCode
        /// resets it to None after logging the result.
        /// </summary>
        private enmConnStatus m_state;
        private bool m_thread_running;
        private bool m_reconnecting;
        private bool m_reconn;
        /// <summary>
        /// Holds 0 until the first connect result, then one of the SOCKET_ constants below.
        /// DoReceive reads only while it equals SOCKET_CONNECTED, and the socket rounds do nothing
        /// while it equals SOCKET_RECONNECTING.
        /// </summary>
        private int m_socket_state;
        private string m_account = "demo_account_030";

        //sess
        private Dictionary<int, Type> m_type;
        /// <summary>
        /// Pending outgoing messages in arrival order, guarded by m_sendqueue_lock;
        /// HandleProtoMessage drains it from the front.
        /// </summary>
        private List<ProtoInfo> m_sendqueue;
        private object m_sendqueue_lock;
        /// <summary>
        /// Receives every decoded message and every connection event. The callbacks dereference it
        /// without a null check, so SetKeepConn must be called before connecting.
        /// </summary>
        private KeepConnectionApplicationController m_keepconn;

        /////////////connect/////////////
        public bool m_connect_success;  //socket连接成功
        /// <summary>
        /// Starts at 1 and rises each time HandleConnecting abandons a pending attempt; at 3,
        /// HandleConnecting reports failure. DisConnect(true) resets it to 1.
        /// </summary>
        public int m_connect_count;      //socket连接次数
        public bool m_connecting;        //socket正在连接
        public bool m_connect_giveup;      //放弃socket连接
        /// <summary>
        /// Counts HandleConnecting calls while a connect is pending, not elapsed time; reaching
        /// 1000 calls abandons the attempt.
        /// </summary>
        public float m_connecting_times; //socket连接调用次数
        public bool m_started;           //已经启动socket
        private static ManualResetEvent m_timeoutObj = new ManualResetEvent(false);
        /// <summary>
        /// Created once by doStartSocketThread and then reused. Stopping the thread does not clear
        /// this field, so a later connect calls start on the same object.
        /// </summary>
        private ActThread m_socket_thread; //socket线程
        /// <summary>
        /// Set by markClientReceiveFailed. When this flag is set and m_receiveFailedException is
        /// null, Receive returned 0, meaning the peer closed the link.
        /// </summary>
        private bool m_receiveFailed;             // 接收出现异常
        private Exception m_receiveFailedException; // 接收异常
        private bool m_sendFailed;               // 发送出现异常
        private Exception m_sendFailedException; // 发送异常

        /// <summary>
        /// Second link, created by tryStartRelaySocket. SendProtoMessage routes messages for a
        /// matching queue to it.
        /// </summary>
        private ActSocketClient m_relaySocketClient;
        /// <summary>
        /// Pending relay connect callback. Only one is kept, so calling tryConnectRelaySocket again
        /// before a result arrives replaces the earlier callback.
        /// </summary>
        private UIStatic.UIDelegate<bool, ActSocketClient.ConnectFailReason> m_relaySocketConnectCallback;
        /// <summary>
        /// Written by the relay listener methods and read by processConnectResultOnNextFrame on the
        /// game thread.
        /// </summary>
        private bool m_relayConnectResult = false;
        private ActSocketClient.ConnectFailReason m_relayConnectReason = ActSocketClient.ConnectFailReason.None;
        /// <summary>
        /// Sets initial values only; no socket or thread exists until ConnectServer runs.
        /// </summary>
        private ActSocket()
        {
            m_sendqueue_lock = new object();
            m_sendbuf_lock = new object();
            m_recvbuf_lock = new object();
            m_recv_flag_lock = new object();
            

            m_sendqueue = new List<ProtoInfo>();
            m_type = new Dictionary<int, Type>();

            m_state = enmConnStatus.enmConnStatus_None;
            m_thread_running = false;
            m_sending = false;
            m_recving = false;
            m_sequence = 1;
            m_sending_datalen = 0;
            m_thread_end = false;

            m_recvbuf_size = 1024 * 20;
            m_recv_datalen = 0;
            m_reconn = false;

            m_sendbuf_size = 1024 * 4;
            m_send_datalen = 0;

            m_sendbuf = new byte[m_sendbuf_size];
            m_recvbuf = new byte[m_recvbuf_size];
            m_recv_tmp_buf = new byte[m_recvbuf_size];

            m_socket_state = 0;

            m_connect_success = false;
            m_connect_count = 1;
            m_connecting = false;
            m_connect_giveup = false;
            m_started = false;
        }
        private static string xxkey = "KEY_PLACEHOLDER";
        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static ActSocket GetInstance()
        {
            if (instance == null)
            {
                instance = new ActSocket();
            }
            return instance;
        }
        /// <summary>
        /// Treats the link as alive unless it looks closed. A null socket gives false, and
        /// Connected being true gives true at once. Otherwise Poll waits up to 1000 microseconds
        /// for readability: readable with bytes available gives true, readable with nothing
        /// available means the peer closed and gives false, and not readable gives true.
        /// </summary>
        private static bool IsSocketConnected(Socket s)
        {
            if (s == null)
            {
                return false;
            }

            if (s.Connected)
            {
                return true;
            }

            bool SelectRead = s.Poll(1000, SelectMode.SelectRead);
            if (SelectRead)
            {
                if (s.Available > 0)
                {
                    return true;
                }
                if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:IsSocketConnected(), content:SelectRead == true and s.Available == 0"));
            }
            else
            {
                //s.Poll(1000, SelectMode.SelectRead) == false且s.Connected == false时，返回true，表示已连接
                //可能是因为长时间不用socket，所以要返回true
                return true;
            }

            return false;
        }

        private static void printLog(string content)
        {
            UnityEngine.Debug.Log(content);
        }

        private static void printDebug(string content)
        {
            UnityEngine.Debug.Log(content);
        }

        public void SetKeepConn(KeepConnectionApplicationController kp)
        {
            m_keepconn = kp;
        }

        public void TestProtoType()
        {
            MessageErrorCode login = new MessageErrorCode();
            RegistProtoType((int)login.id, login);
        }
        /// <summary>
        /// Maps a message id to the runtime type of the sample instance; Dictionary.Add throws if
        /// the id is already registered.
        /// </summary>
        public void RegistProtoType(int msgid, ProtoBuf.IExtensible ie)
        {

            Type t = ie.GetType();
            m_type.Add(msgid, t);
        }

        
        public int GetSocketState()
        {
            return m_socket_state;
        }
        /// <summary>
        /// Values stored in m_socket_state, which holds 0 before any connect.
        /// </summary>
        public const int SOCKET_CONNECTED = 2;
        public const int SOCKET_CLOSE = 3;
        public const int SOCKET_RECONNECTING = 4;
        public const int SOCKET_STATUS_SYNC_CONNECT = 5;

        /// <summary>
        /// Size of the fixed header, as the sum of the five header field lengths. A received length
        /// field below this value cannot describe a valid frame.
        /// </summary>
        private const int MESSAGE_HEADER_TOTAL_LEN = (int)HEADER.HEADER_LEN + (int)HEADER.HEADER_MSGID_LEN + (int)HEADER.HEADER_SESSION_ID_LEN +
                                (int)HEADER.HEADER_OPERATOR_RET_LEN + (int)HEADER.HEADER_EXTENSION_LEN;

        /// <summary>
        /// Starts a fresh asynchronous connect. It clears the end and give-up flags, closes any
        /// previous socket and stops the socket thread, and resolves SERVER_IP using only the first
        /// address. It then creates an IPv4 or IPv6 TCP socket to match that address. The result
        /// arrives in connectCallback, while HandleConnecting counts calls against its timeout.
        /// </summary>
        public void ConnectServer()
        {
            m_thread_end = false;
            m_started = true;
            UnityEngine.Debug.Log("act net start connect");
            m_connect_giveup = false;

            // Must run before the new socket is assigned, because CloseConnection sets
            // m_clientSocket to null and stops the running thread.
            CloseConnection();

            IPAddress[] addresslist = Dns.GetHostAddresses(GameCommonInfo.SERVER_IP);

            IPAddress myIpAddress = addresslist[0];

            UnityEngine.Debug.Log(myIpAddress.ToString());
            if (myIpAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                UnityEngine.Debug.Log("ipv4");
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            else if (myIpAddress.AddressFamily == AddressFamily.InterNetworkV6)
            {
                UnityEngine.Debug.Log("ipv6");
                m_clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }

            IPEndPoint serverIpEndPoint = new IPEndPoint(myIpAddress, GameCommonInfo.SERVER_PORT);

            m_clientSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            m_connecting = true;
            // Reset just before BeginConnect, so HandleConnecting counts this attempt from zero.
            m_connecting_times = 0;
            IAsyncResult iar = m_clientSocket.BeginConnect(serverIpEndPoint, new AsyncCallback(connectCallback), m_clientSocket);
        }

        /// <summary>
        /// Meant to be called repeatedly after ConnectServer. Trace with m_connect_count at 1: the
        /// first attempt stays pending for 1000 calls, is abandoned, and the count becomes 2. The
        /// next call reconnects. After a second timeout the count is 3, and the following call
        /// reports connectServerFailed and ends the thread. Nothing happens once connected, after
        /// giving up, or before the first ConnectServer.
        /// </summary>
        public void HandleConnecting()
        {
            if (m_connecting)//表示正在连接中，但是一直没有返回结果（可能因为网络差造成），需要重新连接
            {
                m_connecting_times++;
                if (m_connecting_times >= 1000.0f)
                {
                    m_connecting = false;
                    m_connect_count++;
                }
            }
            else if (m_connect_success || m_connect_giveup || !m_started)
            {

            }
            else if (m_connect_count >= 3)
            {
                m_keepconn.connectServerFailed();

                m_thread_end = true;
				if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:HandleConnecting(), content:m_connect_count >= 3 ? clientSocke.Close()"));
            }
            else
            {
                ConnectServer();
            }
        }

        /// <summary>
        /// A plain call only sets m_thread_end, so the socket thread finishes its round and then
        /// calls DisConnect(true) itself. The forced form resets all connection state, puts the
        /// attempt count back to 1, sets m_connect_giveup so HandleConnecting stops retrying,
        /// clears recorded failures and closes the socket.
        /// </summary>
        public void DisConnect(bool forced = false)
        {
            if (!forced)
            {
                m_thread_end = true;
                return;
            }

            m_thread_running = false;
            m_socket_state = ActSocket.SOCKET_CLOSE;
            m_connecting = false;
            m_connect_success = false;
            m_connect_count = 1;
            // Keeps HandleConnecting idle until ConnectServer clears this flag again.
            m_connect_giveup = true;

            //还原TCP接收/发送移除标记
            m_receiveFailed = false;
            m_receiveFailedException = null;
            m_sendFailed = false;
            m_sendFailedException = null;
            CloseConnection();
        }

        /// <summary>
        /// Closes and drops the socket when one exists, then stops the socket thread when one
        /// exists. Each step is skipped when its object is absent.
        /// </summary>
        public void CloseConnection()
        {
            if (m_clientSocket != null)
            {
                m_clientSocket.Close();
                m_clientSocket = null;
				if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:CloseConnect(), content:clientSocke.Close()"));
            }
            // 因为CloseConnection会被连接线程调用，这时会在线程自己就调用线程的停止，需要判断线程存活，防止死循环
            if (doAbortSocketThread()) {
				ActSocket.printDebug(string.Format("func:CloseConnect(), content:socket_thread.Abort()"));
            }
        }

        /// <summary>
        /// Lets outside code end the socket thread the same way a plain DisConnect does.
        /// </summary>
        public void SetEnd(bool end)
        {
            m_thread_end = end;

			if (end && DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:SetEnd(), content:socket thread set end"));
        }
        public bool IsEnd()
        {
            return m_thread_end;
        }

        /// <summary>
        /// Sends a logout frame with a blocking Send on the caller's thread, bypassing the queue
        /// and send buffer. It sends only while the thread is not ending, a user id is set and the
        /// socket looks connected. Any send error is swallowed.
        /// </summary>
        public void Logout(bool forced = false)
        {
            if (m_thread_end)
            {
                return;
            }

            if (GameCommonInfo.MY_UID > 0 && IsSocketConnected(m_clientSocket))
            {
                try
                {
                    MessageCharLogout logout = new MessageCharLogout();
                    logout.char_id = GameCommonInfo.MY_UID;
                    byte[] msg_logout = PackMessageBody(SerializeProtobuf(logout), (ushort)logout.id, 0);
                    m_clientSocket.Send(msg_logout, msg_logout.Length, SocketFlags.None);
                }
                catch
                {

                }
            }
        }

        //检查连接
        public bool ConnectionTest()
        {
            // Same result as IsSocketConnected on the current socket, and false when there is no
            // socket.
            if (m_clientSocket != null)
            {
                return IsSocketConnected(m_clientSocket);
            }
            else
            {
                return false;
            }
        }

        //发送
        public void SendProtoMessage(IExtensible proto, ushort msgid, int sessionid, int msgQueue)
        {
            // Routes the message to the relay client only when msgQueue is positive, the relay
            // exists and is open, and compareQueue accepts the queue number. Every other case,
            // including msgQueue 0, goes to the main queue that the socket thread drains.
            ProtoInfo item;
            item = new ProtoInfo();
            item.m_proto = proto;
            item.m_msgid = msgid;
            item.m_sessionid = sessionid;
            if (msgQueue > 0 && m_relaySocketClient != null && m_relaySocketClient.isOpened() && m_relaySocketClient.compareQueue(msgQueue)) {
                m_relaySocketClient.addSendData(item);
            }
            else {
                lock (m_sendqueue_lock)
                {
                    m_sendqueue.Add(item);
                }
            }
        }

        public void SendProtoMessageImmediately(IExtensible proto, ushort msgid, int sessionid, int msgQueue)
        {
            // Serializes, frames and sends on the caller's thread without using m_sendbuf. Holding
            // m_sendqueue_lock keeps HandleProtoMessage from running at the same moment.
            lock (m_sendqueue_lock)
            {
                byte[] bytes = ActSocket.PackMessageBody(
                                SerializeProtobuf(proto), msgid, sessionid);
                m_clientSocket.Send(bytes, bytes.Length, 0);
            }
        }

        private void HandleProtoMessage()
        {
            // Moves at most 100 queued messages per call into the send buffer, oldest first. If
            // the buffer already held data and did not grow, it is full, so the loop stops and the
            // message stays at the head for the next round. If the buffer was empty and the append
            // still failed, the frame is larger than the whole 4 KB buffer, and the message is
            // removed without being sent.
            int count = 100;
            lock (m_sendqueue_lock)
            {
                for (int i = 0; i < count && m_sendqueue.Count > 0; i++)
                {
                    ProtoInfo item = m_sendqueue[0];

                    if (item.m_msgid == (ushort)MessageEntityMove.msgIdentifity)
                    {
                        MessageEntityMove msg = (MessageEntityMove)item.m_proto;
                    }
                    else if (item.m_msgid == (ushort)com.bridano.v2.utils.kUtil.kMessageUntils_GetTime_CS)
                    {
                        MessageGetTime msg = (MessageGetTime)(item.m_proto);
                        // Stamped just before serializing, so the time marks when the request
                        // enters the send buffer rather than when it was queued.
                        msg.csendtime = (ulong)UtilityFunction.getTimeInMillis();
                    }
                    
                    byte[] body = SerializeProtobuf(item.m_proto);
                    int datalenBefore = m_send_datalen;
                    AppendMessageBody2SendBuf(
                                body, item.m_msgid, item.m_sessionid);
                    if (m_send_datalen == datalenBefore && datalenBefore > 0)
                    {
                        break;
                    }
                    if (item.m_msgid == (ushort)MessageEntityMove.msgIdentifity)
                    {
                        MessageEntityMove msg = (MessageEntityMove)item.m_proto;
                    }
                    
                    m_sendqueue.RemoveAt(0);
                }
            }
        }


        void TestByteOverride()
        {
            // Copying 7 bytes from index 3 to index 0 within the same array turns 0..9 into
            // 3,4,5,6,7,8,9,7,8,9. HandleReceviedData and HandleSendMessage use this same in-place
            // shift to compact their buffers.
            byte[] bytes = new byte[]{0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09};
            int len = bytes.Length;
            Array.Copy(bytes, 3, bytes, 0, 7);
            int index = 0;
            len = bytes.Length;
            index++;
        }

        /// <summary>
        /// Completion of ConnectServer's BeginConnect, running on a background thread. Any previous
        /// socket thread is stopped first, and EndConnect throws if the connect failed, which lands
        /// in the catch. On success the socket thread starts before m_socket_state becomes
        /// SOCKET_CONNECTED, so its first rounds may skip DoReceive; the controller is then told
        /// the new state. On failure the controller gets SOCKET_STATUS_SYNC_CONNECT followed by
        /// connectServerFailed.
        /// </summary>
        private void connectCallback(IAsyncResult asyncConnect)
        {
            printLog("connectCallback");

            try
            {
                if(tryAbortSocketThread()){
					ActSocket.printDebug(string.Format("func:connectCallback(), content:socket_thread.Abort() for restart"));
                }

                Socket clientSocket = (Socket)asyncConnect.AsyncState;
                clientSocket.EndConnect(asyncConnect);
                printLog(string.Format("conenct success connect count:{0}", m_connect_count));
                doStartSocketThread();

                m_connect_success = true;
                m_socket_state = ActSocket.SOCKET_CONNECTED;

                m_keepconn.OnSocketStateChange(m_socket_state);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(string.Format("func:connectCallback(), content:connect failed, exception:{0}, stack:{1}", e.Message, e.StackTrace));
                m_socket_state = ActSocket.SOCKET_STATUS_SYNC_CONNECT;

                m_keepconn.OnSocketStateChange(m_socket_state);

                m_keepconn.connectServerFailed();

                m_connect_success = false;
            }
        }

        /// <summary>
        /// Loop form of a socket round. It repeats until a failure handler or m_thread_end stops
        /// it, sleeps 1 ms when a round neither received nor sent, spins without sleeping while
        /// reconnecting, and calls DisConnect(true) once on exit.
        /// </summary>
        private void SocketRunning()
        {
            if (DebugInfo.DEBUG) printLog("debug socket running");
            bool hadRecvOrSend;
            int recvCount = 0;

            while (true)
            {
                hadRecvOrSend = false;

                //处理客户端接收失败异常
                if (processClientReceiveFailed()) {
                    break;
                }
                //处理客户端发送失败异常
                if (processClientSendFailed()) {
                    break;
                }
                
                //断线重连，重新设置socket对象
                if (m_socket_state == ActSocket.SOCKET_RECONNECTING)
                {
                    continue;
                }

                //检查连接有效性
                if (!IsSocketConnected(m_clientSocket))
                {
                    onClientKeepConnectFailed();
                    break;
                }
                try { 
                    DoReceive();                            //事件
                }
                catch (Exception ex) {
                    //接收数据异常
                    markClientReceiveFailed(ex);
                    continue;
                }
                HandleProtoMessage();                        //处理发送消息到发送缓冲区
                hadRecvOrSend = HandleReceviedData();        //处理接受的数据
                // Sending is skipped in any round that already handled received data, so replies
                // go out in the next round.
                hadRecvOrSend = hadRecvOrSend ? true : HandleSendMessage();   //发送
                if (!hadRecvOrSend)
                {
                    Thread.Sleep(1);
                }
                recvCount++;
                if (m_thread_end)
                {
					if (DebugInfo.DEBUG) ActSocket.printLog(string.Format("socket thread over!!!!"));
                    break;
                }
            }
            DisConnect(true);
			if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:SocketRunning(), content:DisConnect(true) thread over"));
        }

        private void SocketRunningNew()
        {
            // One round of socket work, handed to ActThread by doStartSocketThread. Failures
            // recorded in the previous round are handled first and end the link with
            // DisConnect(true). While reconnecting the round does nothing, and a socket that looks
            // dead ends the link. Otherwise the round receives, moves queued messages into the
            // send buffer, parses received frames and flushes the send buffer.
            bool hadRecvOrSend = false;

            //处理客户端接收失败异常
            if (processClientReceiveFailed()) {
                DisConnect(true);
                return;
            }
            //处理客户端发送失败异常
            if (processClientSendFailed()) {
                DisConnect(true);
                return;
            }

            //断线重连，重新设置socket对象
            if (m_socket_state == ActSocket.SOCKET_RECONNECTING)
            {
                return;
            }

            //检查连接有效性
            if (!IsSocketConnected(m_clientSocket))
            {
                onClientKeepConnectFailed();
                DisConnect(true);
                return;
            }
            try {
                DoReceive();                            //事件
            }
            catch (Exception ex) {
                //接收数据异常
                markClientReceiveFailed(ex);
                // The receive failure is only recorded here; processClientReceiveFailed acts on it
                // at the start of the next round.
                return;
            }
            HandleProtoMessage();                        //处理发送消息到发送缓冲区
            hadRecvOrSend = HandleReceviedData();        //处理接受的数据
            hadRecvOrSend = HandleSendMessage();         //发送
            // Checked last, so the current round's receive, parse and send work completes before
            // the disconnect.
            if (m_thread_end)
            {
                DisConnect(true);
            }
        }

        /// <summary>
        /// Unity coroutine that only waits the given number of seconds.
        /// </summary>
        IEnumerator Wait(float value)
        {
            yield return new WaitForSeconds(value);
        }

        public static byte[] SerializeProtobuf(IExtensible proto)
        {
            // Serializes with protobuf-net into a new array that holds exactly the message bytes.
            using (MemoryStream memory = new MemoryStream())
            {
                Serializer.Serialize(memory, proto);

                return memory.ToArray();
            }
        }
        /// <summary>
        /// The type parameter is named IExtensible and has no constraint; the whole array is read
        /// as one message of that type.
        /// </summary>
        public static IExtensible DeserializeProtobuf<IExtensible>(byte[] msg)
        {
            using (MemoryStream memory = new MemoryStream(msg))
            {
                return Serializer.Deserialize<IExtensible>(memory);
            }
        }

        private bool HandleReceviedData()
        {
            // Splits the bytes gathered in m_recvbuf into frames and passes each body to
            // HandleOneMessage. Each frame starts with a big-endian total length that includes the
            // header. A length below the header size empties the whole buffer, and a length beyond
            // the buffered bytes waits for more data. Trace: with 30 bytes buffered and a first
            // frame length of 28, one message is handled, offset reaches 28, and the last 2 bytes
            // move to the front for the next round. Returns true if at least one message was
            // handled.
            bool hadRecvData = false;

            int offset = 0;
            // Works on a snapshot of the length. Bytes that DoReceive appends during parsing are
            // kept and parsed next round, because only offset is subtracted at the end.
            int left = m_recv_datalen;
            while (left > 0)
            {
                if (left <= (int)HEADER.HEADER_LEN)
                {
                    break;
                }
                byte[] lenbytes = ReadRecvData((int)HEADER.HEADER_LEN, offset);
                Int32 len = BitConverter.ToInt32(lenbytes, 0);
                if (len < MESSAGE_HEADER_TOTAL_LEN)
                {
                    lock (m_recvbuf_lock)
                    {
                        m_recv_datalen = 0;
                        // Offset is zeroed too, so the compaction below subtracts nothing from the
                        // now-empty length.
                        offset = 0;
						if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:HandleReceviedData(), content:head len error, headlen:{0}", len));
                        // 统计指标，普通packageHead的processBinary出错导致的dataLen丢弃
                        StatisticsVo.send(30, "headlen");
                    }
                    break; //头部数据错误
                }

                if (len > left)
                {
                    // 消息体尚未读取完全，等下一轮
                    break;
                }
                offset += (int)HEADER.HEADER_LEN;

                //msgid
                byte[] msgbytes = ReadRecvData((int)HEADER.HEADER_MSGID_LEN, offset);
                UInt16 msgid = BitConverter.ToUInt16(msgbytes, 0);

                offset += (int)HEADER.HEADER_MSGID_LEN;

                byte[] sessionbytes = ReadRecvData((int)HEADER.HEADER_SESSION_ID_LEN, offset);
                UInt32 clientid = BitConverter.ToUInt32(sessionbytes, 0);
                offset += (int)HEADER.HEADER_SESSION_ID_LEN;

                byte[] operatorRetbytes = ReadRecvData((int)HEADER.HEADER_OPERATOR_RET_LEN, offset);
                UInt32 operatorRet = BitConverter.ToUInt32(operatorRetbytes, 0);
                offset += (int)HEADER.HEADER_OPERATOR_RET_LEN;

                byte[] extensionHeaderLenbytes = ReadRecvData((int)HEADER.HEADER_EXTENSION_LEN, offset);
                UInt32 extensionHeaderLen = BitConverter.ToUInt32(extensionHeaderLenbytes, 0);
                offset += (int)HEADER.HEADER_EXTENSION_LEN;
                
                // The body length is whatever the length field leaves after the fixed header.
                // Header fields plus body therefore cover exactly len bytes, and offset ends at
                // the start of the next frame.
                int bodylen = len - (int)HEADER.HEADER_LEN - (int)HEADER.HEADER_MSGID_LEN - (int)HEADER.HEADER_SESSION_ID_LEN -
                                (int)HEADER.HEADER_OPERATOR_RET_LEN - (int)HEADER.HEADER_EXTENSION_LEN;
                // Body bytes are copied without the byte-order reversal applied to numeric header
                // fields.
                byte[] body = ReadRecvData(bodylen, offset, false);
                HandleOneMessage(msgid, body, bodylen, (int)clientid);

                left -= len;
                offset += bodylen;
                hadRecvData = true;
            }

            lock (m_recvbuf_lock)
            {
                // Removes the consumed bytes and shifts the unparsed tail to index 0 under the
                // lock, so DoReceive appends after it.
                m_recv_datalen -= offset;
                if (offset > 0) { 
                    Array.Copy(m_recvbuf, offset, m_recvbuf, 0, m_recv_datalen);
                }
            }
            return hadRecvData;
        }

        private byte[] ReadRecvData(int len, int offset, bool doReverse = true)
        {
            // Copies len bytes at offset out of m_recvbuf. Header fields arrive big-endian, so on
            // a little-endian machine the copy is reversed before BitConverter reads it; doReverse
            // set to false keeps the bytes as sent.
            byte[] lenbytes = new byte[len];
            lock (m_recvbuf_lock)
            {
                Array.Copy(m_recvbuf, offset, lenbytes, 0, len);
            }

            if (BitConverter.IsLittleEndian && doReverse)
            {

                Array.Reverse(lenbytes);
            }
            return lenbytes;
        }

        private byte[] ReadAnyRecvData(ref byte[] srcBytes, int len, int offset, bool doReverse = true)
        {
            // Same as ReadRecvData, but on a caller-supplied array and without locking; the relay
            // TCP parser uses it.
            byte[] lenbytes = new byte[len];
            Array.Copy(srcBytes, offset, lenbytes, 0, len);
            if (BitConverter.IsLittleEndian && doReverse)
            {
                Array.Reverse(lenbytes);
            }
            return lenbytes;
        }

        private byte[] ReadAnyRecvDataWithFixedLengh(ref byte[] srcBytes, int srcLen, int len, int offset, bool doReverse = true) {
            // Bounded variant that returns null instead of throwing when offset plus len passes
            // srcLen.
            if (offset + len > srcLen) {
                return null;
            }
            else {
                byte[] lenbytes = new byte[len];
                Array.Copy(srcBytes, offset, lenbytes, 0, len);
                if (BitConverter.IsLittleEndian && doReverse)
                {
                    Array.Reverse(lenbytes);
                }
                return lenbytes;
            }
        }

        public void HandleOneMessage(UInt16 msgid, Byte[] bd, int len, int sessionid)
        {
            // Every decoded message goes to the keep-connection controller with its id, body, body
            // length and session id; the debug branch does nothing.
            if (DebugInfo.DEBUG && msgid != 20531) {   // 轮询没有回复的协议
            }
            m_keepconn.OnReceiveProtocolResponse(msgid, bd, len, sessionid);
            
        }
        //echo
        public void HandleErrorCode(byte[] bd, int len)
        {
            // Decodes the first len bytes as MessageErrorCode. Only while a test login is pending
            // does it log the code in hex and leave the login state.
            MemoryStream memory = new MemoryStream(bd, 0, len);

            MessageErrorCode msg = Serializer.Deserialize<MessageErrorCode>(memory);

            if (m_state == enmConnStatus.enmConnsTatus_Login)
            {
                if (DebugInfo.DEBUG) printLog(string.Format("login over result: 0x{0}", msg.error_code.ToString("X")));
                m_state = enmConnStatus.enmConnStatus_None;
            }
        }
        //
        public void HandleCharListResp(Byte[] bd, int len)
        {
            // Logs in with the first character in the response only; an empty list sends nothing.
            MemoryStream memory = new MemoryStream(bd, 0, len);

            MessageGetCharListResponse cm = Serializer.Deserialize<MessageGetCharListResponse>(memory);

            List<CharInfo> list = cm.infos;

            foreach (CharInfo info in list)
            {
                Login(info.char_id);
                break;
            }
        }
        //login
        public void Login(int charid)
        {
            // Builds a login request with fixed field values for m_account and appends it straight
            // to the send buffer, skipping the queue. The request is dropped if the buffer lacks
            // room.
            MessageCharLogin charlogin = new MessageCharLogin();
            charlogin.char_id = charid;
            charlogin.isnew = 1;
            charlogin.via1 = "via1";
            charlogin.via2 = "via2";
            charlogin.serverid = 1;
            charlogin.ismerge = 0;
            charlogin.isadult = true;
            charlogin.userip = "0.0.0.0";
            charlogin.pf = new PlatformInfo();
            charlogin.pf.openid = m_account;
            charlogin.pf.openkey = m_account;
            charlogin.pf.channel = "1";
            charlogin.pf.isvip = true;
            charlogin.pf.viplv = 3;
            charlogin.pf.isyearvip = true;
            charlogin.pf.isblue = true;
            charlogin.pf.szHash = m_account;
            charlogin.pf.vipok = true;
            charlogin.pf.account = m_account;
            MemoryStream memory = new MemoryStream();
            Serializer.Serialize(memory, charlogin);

            byte[] login = memory.ToArray();
            AppendMessageBody2SendBuf(login, (ushort)charlogin.id, 0);
        }

        public void TestLoginProto()
        {
            // Requests the character list through the controller, then marks the login as pending
            // so HandleErrorCode reports its result.
            GetCharList(m_account);

            m_state = enmConnStatus.enmConnsTatus_Login;
        }

        public void GetCharList(string account) {
            // Sends through the controller's request path rather than this socket's own queue.
            BaseDomainMessageProtocolRequest request = new BaseDomainMessageProtocolRequest();
            MessageGetCharListRequest r = new MessageGetCharListRequest();
            r.account_id = account;
            request.setMessageID((int)r.id);
            request.setRequestBody(r);

            m_keepconn.sendProtocolRequest(request);
        }

        private void AppendMessageBody2SendBuf(byte[] bys, ushort msgid, int clientid)
        {
            //                                            管理端ID+版本号，可默认传0                                  效果：与策划的payload意义相同
            int dataLen = bys.Length + 4 + 2 + 4 + 4 + 4;       //4(整包长度)+2(msgid)+4(sessionid)+4(管理端ID+版本号)+4(客户端新增拓展头长度)
             // Frame layout, shared with PackMessageBody: a 4-byte total length that includes the
             // header, a 2-byte msgid, a 4-byte session id, a 4-byte operator/version field, 4
             // extension-header bytes, then the body. A 10-byte body gives a dataLen of 28. If the
             // free part of the buffer is smaller, the frame is dropped and a statistic is sent;
             // HandleProtoMessage detects this from the unchanged buffer length.
             if (m_sendbuf_size - m_send_datalen < dataLen)
            {
                if(DebugInfo.DEBUG)ActSocket.printLog("send buffer space not enough");
                // 统计指标，discardMsgId由于sendBuff满而丢弃发送失败的普通协议--all包丢弃也可报
                StatisticsVo.send(30, "sendbufnotenough");
                return;
            }
            byte[] dataInfo = new byte[dataLen];
            int offset = 0;

            byte[] lenbytes = BitConverter.GetBytes(dataLen);
            // GetBytes uses machine byte order, so the unconditional reverse writes big-endian on
            // little-endian hardware, which is the order ReadRecvData expects.
            Array.Reverse(lenbytes);
            Array.Copy(lenbytes, 0, dataInfo, offset, lenbytes.Length);
            offset += lenbytes.Length;

            byte[] msgbytes = BitConverter.GetBytes(msgid);
            Array.Reverse(msgbytes);
            Array.Copy(msgbytes, 0, dataInfo, offset, msgbytes.Length);
            offset += msgbytes.Length;

            byte[] session = BitConverter.GetBytes(clientid);
            Array.Reverse(session);
            Array.Copy(session, 0, dataInfo, offset, session.Length);
            offset += session.Length;

            //                                                                 管理端ID+版本号，可默认传0                                                         
            uint operatorRetAndVersion = 0;
            // Outgoing frames always carry 0 in this field.
            byte[] operatorRetAndVersionbytes = BitConverter.GetBytes(operatorRetAndVersion);
            Array.Reverse(operatorRetAndVersionbytes);
            Array.Copy(operatorRetAndVersionbytes, 0, dataInfo, offset, operatorRetAndVersionbytes.Length);
            offset += operatorRetAndVersionbytes.Length;

            //暂定客户端发给服务端是空的
            string empty = "0000";
            // The four extension-header bytes are the Encoding.Default bytes of the text "0000",
            // not a numeric length.
            byte[] emptybytes = Encoding.Default.GetBytes(empty);
            Array.Copy(emptybytes, 0, dataInfo, offset, emptybytes.Length);
            offset += emptybytes.Length;

            Array.Copy(bys, 0, dataInfo, offset, bys.Length);
            offset += bys.Length;

            lock (m_sendbuf_lock)
            {
                // Only this final copy is locked; the frame is assembled in a private array first.
                Array.Copy(dataInfo, 0, m_sendbuf, m_send_datalen, offset);
                m_send_datalen += offset;
            }
        }


        public static byte[] PackMessageBody(byte[] bys, ushort msgid, int clientid)
        {
            //                                            管理端ID+版本号，可默认传0                                  效果：与策划的payload意义相同
            int dataLen = bys.Length + 4 + 2 + 4 + 4 + 4;       //4(整包长度)+2(msgid)+4(sessionid)+4(管理端ID+版本号)+4(客户端新增拓展头长度)
            // Builds the same frame as AppendMessageBody2SendBuf into a new array with no size
            // limit. Logout and SendProtoMessageImmediately use it to write straight to the
            // socket.
            byte[] dataInfo = new byte[dataLen];
            int offset = 0;

            byte[] lenbytes = BitConverter.GetBytes(dataLen);
            Array.Reverse(lenbytes);
            Array.Copy(lenbytes, 0, dataInfo, offset, lenbytes.Length);
            offset += lenbytes.Length;

            byte[] msgbytes = BitConverter.GetBytes(msgid);
            Array.Reverse(msgbytes);
            Array.Copy(msgbytes, 0, dataInfo, offset, msgbytes.Length);
            offset += msgbytes.Length;

            byte[] session = BitConverter.GetBytes(clientid);
            Array.Reverse(session);
            Array.Copy(session, 0, dataInfo, offset, session.Length);
            offset += session.Length;

            //                                                                 管理端ID+版本号，可默认传0                                                         
            uint operatorRetAndVersion = 0;
            byte[] operatorRetAndVersionbytes = BitConverter.GetBytes(operatorRetAndVersion);
            Array.Reverse(operatorRetAndVersionbytes);
            Array.Copy(operatorRetAndVersionbytes, 0, dataInfo, offset, operatorRetAndVersionbytes.Length);
            offset += operatorRetAndVersionbytes.Length;

            //暂定客户端发给服务端是空的
            string empty = "0000";
            byte[] emptybytes = Encoding.Default.GetBytes(empty);
            Array.Copy(emptybytes, 0, dataInfo, offset, emptybytes.Length);
            offset += emptybytes.Length;

            Array.Copy(bys, 0, dataInfo, offset, bys.Length);
            offset += bys.Length;

            return dataInfo;
        }

        //真正发送
        bool HandleSendMessage()
        {
            // Flushes m_sendbuf with one blocking Send. On a partial send the unsent tail moves to
            // the front: with 100 bytes buffered and 60 accepted, the last 40 bytes are copied to
            // index 0 and the length becomes 40. A SocketException is only recorded for
            // processClientSendFailed. Returns true whenever a send was attempted, even if it
            // failed.
            bool sendmsg = false;
            if (m_send_datalen > 0 && !m_sending)
            {
                try
                {
                    int sendlen = m_clientSocket.Send(m_sendbuf, m_send_datalen, SocketFlags.None);
                    if (sendlen > 0)
                    {
                        if (sendlen == m_send_datalen)
                        {
                            m_send_datalen = 0;
                        }
                        else
                        {
                            Array.Copy(m_sendbuf, sendlen, m_sendbuf, 0, m_send_datalen - sendlen);
                            m_send_datalen -= sendlen;
                        }
                    }
                    m_sending = false;
                }
                //捕获可能的异常
                catch (SocketException e)
                {
                    markClientSendFailed(e);
                }
                sendmsg = true;
            }

            return sendmsg;
        }

        //接受数据
        void DoReceive()
        {
            // Reads only while in SOCKET_CONNECTED, taking at most the free space of m_recvbuf
            // into the staging array and appending what arrived. Poll takes microseconds, so
            // 1000*40 waits up to 40 ms, and with nothing readable the call returns without
            // reading. A Receive result of 0 or less is recorded as a failure with no exception,
            // which processClientReceiveFailed treats as the server closing the link.
            if (m_socket_state != ActSocket.SOCKET_CONNECTED)
            {
                return;
            }

            int recv_tmp_len = m_recvbuf_size - m_recv_datalen;
            // A full buffer skips reading until HandleReceviedData frees space.
            if (recv_tmp_len > 0)
            {
                lock (m_recv_flag_lock)
                {
                    Array.Clear(m_recv_tmp_buf, 0, recv_tmp_len);
                    try
                    {
                        //40秒超时
                        if (m_clientSocket.Poll((1000 * 40), SelectMode.SelectRead))
                        {
                            int count = m_clientSocket.Receive(m_recv_tmp_buf, recv_tmp_len, SocketFlags.None);
                            if (count <= 0)
                            {
                                //普通socket，recv=0说明被对方关闭了
                                markClientReceiveFailed(null);
                            }
                            else
                            {
                                lock (m_recvbuf_lock)
                                {
                                    Array.Copy(m_recv_tmp_buf, 0, m_recvbuf, m_recv_datalen, count);
                                    m_recv_datalen += count;
                                }
                            }
                        }
                    }
                    //捕获可能的异常
                    catch (SocketException ex)
                    {
                        markClientReceiveFailed(ex);
                    }
                }
            }
        }

        private void Reconnect()
        {
            // Opens a new socket to the first resolved address while the socket rounds idle in
            // SOCKET_RECONNECTING. The previous socket is replaced without being closed here. Does
            // nothing once m_thread_end is set.
            if (m_thread_end)
            {
                return;
            }

			if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:Reconnect(), connect:reconnect"));
            m_socket_state = ActSocket.SOCKET_RECONNECTING;

            IPAddress[] addresslist = Dns.GetHostAddresses(GameCommonInfo.SERVER_IP);

            IPAddress myIpAddress = addresslist[0];

            UnityEngine.Debug.Log(myIpAddress.ToString());
            if (myIpAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                UnityEngine.Debug.Log("ipv4");
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            else if (myIpAddress.AddressFamily == AddressFamily.InterNetworkV6)
            {
                UnityEngine.Debug.Log("ipv6");
                m_clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }

            IPEndPoint serverIpEndPoint = new IPEndPoint(myIpAddress, GameCommonInfo.SERVER_PORT);
            try
            {
                m_clientSocket.BeginConnect(serverIpEndPoint, new AsyncCallback(ReconnectCallback), m_clientSocket);
                m_reconn = true;
            }
            catch (Exception ex)
            {
				if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:Reconnect(), content:connect, exception:{0}, stack:{1}", ex.Message, ex.StackTrace));
            }


        }
        private void ReconnectCallback(IAsyncResult asyncConnect)
        {
            // On success it restores SOCKET_CONNECTED and notifies the controller, which lets the
            // socket rounds resume. A SocketException starts another attempt at once, so attempts
            // repeat until one succeeds or m_thread_end is set; other exception types are not
            // caught here.
            Socket clientSocket = (Socket)asyncConnect.AsyncState;
            m_reconn = false;
            try
            {
                m_clientSocket.EndConnect(asyncConnect);
                m_socket_state = ActSocket.SOCKET_CONNECTED;
                m_keepconn.OnSocketStateChange(m_socket_state);
                if (DebugInfo.DEBUG) ActSocket.printLog("reconnect success!");
            }
            catch (SocketException)
            {
				if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:ReconnectCallback(), content:reconnect failed！"));
                Reconnect();
            }
        }

        public int getSocketConnectedProperty() {
            // Returns 1 or 0 from Socket.Connected, or -1 when no socket exists.
            if (m_clientSocket != null)
            {
                return m_clientSocket.Connected ? 1 : 0;
           }
            else {
                return -1;
            }
        }

        public bool isSocketAlive() {
            // True only when a socket exists and the state is SOCKET_CONNECTED; the socket itself
            // is not probed.
            if (m_clientSocket != null)
            {
                if (m_socket_state == ActSocket.SOCKET_CONNECTED)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else {
                return false;
            }
        }



        public bool isRelaySocketAvailable() {
            // False when no relay client has been created.
            if (m_relaySocketClient != null) {
                return m_relaySocketClient.isOpened();
            }
            else {
                return false;
            }
        }
        public int tryPingRelaySocket() {
            // Returns -1 when no relay exists, otherwise the relay client's ping result.
            if (m_relaySocketClient != null) {
                return m_relaySocketClient.ping();
            }
            else {
                return -1;
            }
        }
        public void tryCloseRelaySocket() {
            // Closes and drops the relay client, so the next tryStartRelaySocket creates a fresh
            // one, possibly with the other protocol.
            if (m_relaySocketClient != null)
            {
                m_relaySocketClient.close();
                m_relaySocketClient = null;
            }
        }
        /// <summary>
        ///  开启转发Socket
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="protocolType"></param>
        public void tryStartRelaySocket(string ip, int port, ProtocolType protocolType) {
            // 首次进入创建relaySocketClient
            if (m_relaySocketClient == null) {
                // Created only once: UDP selects the ENet client and any other protocol the TCP
                // client. Both get send and receive limits of 100 and this object as listener.
                // Later calls reuse the client and only change the address and reopen it.
                if (protocolType == ProtocolType.Udp) {
                    m_relaySocketClient = new ActENetUDPClient(1, GlobalTimer.SyncConnectBaseRetry);
                }else{
                    m_relaySocketClient = new ActTCPClient(1, GlobalTimer.SyncConnectBaseRetry);
                }
                m_relaySocketClient.setMaxSendCount(100);
                m_relaySocketClient.setMaxReceiveCount(100);
                m_relaySocketClient.setListener(this);
            }

            if (m_relaySocketClient != null) {
                m_relaySocketClient.setIP(ip, port);
                m_relaySocketClient.open();
            }
        }
        public void tryConnectRelaySocket(UIStatic.UIDelegate<bool, ActSocketClient.ConnectFailReason> callback) {
            // Reports through the callback: true at once if already connected, NotInit at once if
            // no relay exists, and otherwise later through the listener methods. A new connect
            // starts only if none is already in progress.
            if (m_relaySocketClient != null)
            {
                if (m_relaySocketClient.isConnected())
                {
                    if (callback != null)
                    {
                        callback(true, ActSocketClient.ConnectFailReason.None);
                    }
                }
                else {
                    m_relaySocketConnectCallback = callback;
                    // 不在连接，需要发起连接
                    if (!m_relaySocketClient.isConnecting()) {
                        m_relaySocketClient.connect();
                    }
                }
            }
            else {
                // 还未创建socketClient
                if (callback != null) {
                    callback(false, ActSocketClient.ConnectFailReason.NotInit);
                }
            }
        }

        public void onActSocketClientConnectSuccess()
        {
            // The result is stored and the callback deferred to the next game frame; nothing is
            // scheduled when no callback is pending.
            if (m_relaySocketConnectCallback != null) {
                // 因为socket中调用结果回调，如果在其中调用groovy代码，会阻塞socket的接收线程
                // 所以改为游戏线程的下一帧调用
                m_relayConnectResult = true;
                m_relayConnectReason = ActSocketClient.ConnectFailReason.None;
                GlobalTimer.getInstance().addNextFrameExecute(processConnectResultOnNextFrame);
            }
        }

        public void onActSocketClientConnectFailed(ActSocketClient.ConnectFailReason reason)
        {
            // Same deferral as the success case, keeping the failure reason.
            if (m_relaySocketConnectCallback != null)
            {
                // 因为socket中调用结果回调，如果在其中调用groovy代码，会阻塞socket的接收线程
                // 所以改为游戏线程的下一帧调用
                m_relayConnectResult = false;
                m_relayConnectReason = reason;
                GlobalTimer.getInstance().addNextFrameExecute(processConnectResultOnNextFrame);
            }
        }

        protected void processConnectResultOnNextFrame() {
            // The stored callback is cleared before it is invoked, so the callback itself may
            // start another connect with a new callback. If a success and a failure are both
            // stored before the frame runs, the later values win, and the second scheduled call
            // finds no callback.
            if (m_relaySocketConnectCallback != null) {
                var callback = m_relaySocketConnectCallback;
                m_relaySocketConnectCallback = null;
                callback(m_relayConnectResult, m_relayConnectReason);

                m_relayConnectResult = false;
                m_relayConnectReason = ActSocketClient.ConnectFailReason.None;
            }
        }

        public void onActSocketClientReceiveUDPBytes(ref byte[] bytes, int byteLength)
        {
            // Decodes one frame from the start of a relay datagram using the same header as the
            // TCP path; bytes after the first frame are ignored. A datagram no longer than the
            // length field, a length below the header size, or a length beyond the datagram is
            // dropped silently. Because len does not exceed byteLength and header plus body total
            // len, every bounded read stays inside the datagram.
            int offset = 0;

            // 头长度4字节
            if (byteLength <= (int)HEADER.HEADER_LEN) {
                return;
            }

            // 消息长度
            byte[] lenbytes = ReadAnyRecvDataWithFixedLengh(ref bytes, byteLength, (int)HEADER.HEADER_LEN, offset);
            Int32 len = BitConverter.ToInt32(lenbytes, 0);
            if (len < MESSAGE_HEADER_TOTAL_LEN) {
                return;
            }

            if (len > byteLength) {
                return;//头部数据错误
            }

            offset += (int)HEADER.HEADER_LEN;

            //msgid
            byte[] msgbytes = ReadAnyRecvDataWithFixedLengh(ref bytes, byteLength, (int)HEADER.HEADER_MSGID_LEN, offset);
            UInt16 msgid = BitConverter.ToUInt16(msgbytes, 0);
            offset += (int)HEADER.HEADER_MSGID_LEN;

            //sessionId
            byte[] sessionbytes = ReadAnyRecvDataWithFixedLengh(ref bytes, byteLength, (int)HEADER.HEADER_SESSION_ID_LEN, offset);
            UInt32 clientid = BitConverter.ToUInt32(sessionbytes, 0);
            offset += (int)HEADER.HEADER_SESSION_ID_LEN;

            //msgqueue
            byte[] operatorRetbytes = ReadAnyRecvDataWithFixedLengh(ref bytes, byteLength, (int)HEADER.HEADER_OPERATOR_RET_LEN, offset);
            UInt32 operatorRet = BitConverter.ToUInt32(operatorRetbytes, 0);
            offset += (int)HEADER.HEADER_OPERATOR_RET_LEN;

            //extension
            byte[] extensionHeaderLenbytes = ReadAnyRecvDataWithFixedLengh(ref bytes, byteLength, (int)HEADER.HEADER_EXTENSION_LEN, offset);
            UInt32 extensionHeaderLen = BitConverter.ToUInt32(extensionHeaderLenbytes, 0);
            offset += (int)HEADER.HEADER_EXTENSION_LEN;

            int bodylen = len - (int)HEADER.HEADER_LEN - (int)HEADER.HEADER_MSGID_LEN - (int)HEADER.HEADER_SESSION_ID_LEN -
                            (int)HEADER.HEADER_OPERATOR_RET_LEN - (int)HEADER.HEADER_EXTENSION_LEN;
            byte[] body = ReadAnyRecvDataWithFixedLengh(ref bytes, byteLength, bodylen, offset, false);
            HandleOneMessage(msgid, body, bodylen, (int)clientid);
        }

        public void onActSocketClientReceiveTCPBytes(ref int datalen, ref int datasize, ref byte[] bytes, ref int offset)
        {
            // Relay TCP parser that works on the relay client's buffer through its ref arguments.
            // For each complete frame it advances offset by the frame length and reduces datasize.
            // It stops when no more than a length field's worth of bytes or an incomplete frame
            // remains. A length below the header size sets datalen and offset to 0 and stops;
            // otherwise datalen is left unchanged.
            while (datasize > 0)
            {
                if (datasize <= (int)HEADER.HEADER_LEN)
                {
                    break;
                }
                byte[] lenbytes = ReadAnyRecvData(ref bytes, (int)HEADER.HEADER_LEN, offset);
                Int32 len = BitConverter.ToInt32(lenbytes, 0);
                if (len < MESSAGE_HEADER_TOTAL_LEN)
                {
                    datalen = 0;
                    offset = 0;
                    break;
                }

                if (len > datasize)
                {
                    break;
                }
                offset += (int)HEADER.HEADER_LEN;
                
                //msgid
                byte[] msgbytes = ReadAnyRecvData(ref bytes, (int)HEADER.HEADER_MSGID_LEN, offset);
                UInt16 msgid = BitConverter.ToUInt16(msgbytes, 0);

                offset += (int)HEADER.HEADER_MSGID_LEN;

                byte[] sessionbytes = ReadAnyRecvData(ref bytes, (int)HEADER.HEADER_SESSION_ID_LEN, offset);
                UInt32 clientid = BitConverter.ToUInt32(sessionbytes, 0);
                offset += (int)HEADER.HEADER_SESSION_ID_LEN;

                byte[] operatorRetbytes = ReadAnyRecvData(ref bytes, (int)HEADER.HEADER_OPERATOR_RET_LEN, offset);
                UInt32 operatorRet = BitConverter.ToUInt32(operatorRetbytes, 0);
                offset += (int)HEADER.HEADER_OPERATOR_RET_LEN;

                byte[] extensionHeaderLenbytes = ReadAnyRecvData(ref bytes, (int)HEADER.HEADER_EXTENSION_LEN, offset);
                UInt32 extensionHeaderLen = BitConverter.ToUInt32(extensionHeaderLenbytes, 0);
                offset += (int)HEADER.HEADER_EXTENSION_LEN;

                int bodylen = len - (int)HEADER.HEADER_LEN - (int)HEADER.HEADER_MSGID_LEN - (int)HEADER.HEADER_SESSION_ID_LEN -
                                (int)HEADER.HEADER_OPERATOR_RET_LEN - (int)HEADER.HEADER_EXTENSION_LEN;
                byte[] body = ReadAnyRecvData(ref bytes, bodylen, offset, false);
                HandleOneMessage(msgid, body, bodylen, (int)clientid);

                datasize -= len;
                offset += bodylen;
            }
        }

        public void onActSocketClientDisconnect()
        {
            // Deferred to the next game frame, like the connect results.
            GlobalTimer.getInstance().addNextFrameExecute(processDisconnectOnNextFrame);
        }

        protected void processDisconnectOnNextFrame() {
            // 作为主链接，一旦出现disconnect，不能自行决定重连，需要回退到tcp长链接控制器
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().onDisconnectConnection(false);
        }

        protected bool tryAbortSocketThread() {
            // Stops the socket thread if one exists and reports whether it did. The field is kept,
            // so the same thread object is reused later.
            if (m_socket_thread != null)
            {
                m_socket_thread.stop();
                return true;
            }
            return false;
        }

        protected bool doAbortSocketThread() {
            // Behaves the same as tryAbortSocketThread.
            if (m_socket_thread != null)
            {
                m_socket_thread.stop();
                return true;
            }
            return false;
        }

        protected void doStartSocketThread() {
            // Creates the thread object on first use, with SocketRunningNew as its work and the
            // name "socket", then starts it; later calls restart the same object.
            if (m_socket_thread == null)
            {
                m_socket_thread = new ActThread(SocketRunningNew, 1);
                m_socket_thread.setName("socket");
            }
            m_socket_thread.start();
            m_thread_running = true;
        }

        public bool isSocketThreadAlive() {
            if (m_socket_thread != null) {
                return m_socket_thread.isAlive();
            }
            return false;
        }

        /// <summary>
        /// socket接收出现异常
        /// </summary>
        /// <param name="ex">异常对象</param>
        protected void markClientReceiveFailed(Exception ex) {
            // Only the first receive failure is kept; later calls are ignored until
            // DisConnect(true) resets the flag.
            if (m_receiveFailed) {
                return;
            }
            if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:markClientReceiveFailed(), content:thread alive = {0}", isSocketThreadAlive()));
            m_receiveFailed = true;
            m_receiveFailedException = ex;//保存异常（不能直接修改socketState，因为线程要stop，否则abort失败）
        }

        /// <summary>
        /// socket发送出现异常
        /// </summary>
        /// <param name="ex">异常对象</param>
        protected void markClientSendFailed(Exception ex) {
            // Same first-failure rule for sends; processClientSendFailed clears this flag.
            if (m_sendFailed) {
                return;
            }
            if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:markClientSendFailed(), content:thread alive = {0}", isSocketThreadAlive()));
            m_sendFailed = true;
            m_sendFailedException = ex;//保存异常（不能直接修改socketState，因为线程要stop，否则abort失败）
        }

        /// <summary>
        /// 处理客户端接收失败异常
        /// </summary>
        /// <returns></returns>
        protected bool processClientReceiveFailed() {
            // Runs at the start of a socket round when a receive failure was recorded. Any pending
            // send failure is discarded, so only one disconnect is reported. A closed peer and a
            // real exception both call notiServerDisconnect, with the exception case only adding
            // logging, and a SocketException with ErrorCode 10060 also clears m_recving. The state
            // becomes SOCKET_CLOSE, m_thread_end is set, and true tells the caller to disconnect.
            if (!m_receiveFailed) {
                return false;
            }
            m_sendFailed = false;
            //character_logout中收到recvlen=0，不报错，收到其他socket错误才报错，其中SocketError.ConnectionReset是接收信息时从套接字读取时发生本地中断，也要当作异常处理
            //根据错误码类型执行不同处理流程
            if(m_receiveFailedException == null) {
                // 只有接受0信息中断
                m_keepconn.notiServerDisconnect();
				if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:onClientReceiveFailed(), content:recvlen <= 0 ? clientSocke.Close()"));
            }
            else {
                if (m_receiveFailedException is SocketException) {
                    if ((m_receiveFailedException as SocketException).ErrorCode == 10060)
                    {
                        m_recving = false;
                    }
					if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:onClientReceiveFailed(), content:error, msg:{0}, stack:{1}, code:{2}", m_receiveFailedException.Message, m_receiveFailedException.StackTrace, (SocketError)((m_receiveFailedException as SocketException).ErrorCode)));
                }
				else if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:onClientReceiveFailed(), content:error, msg:{0}, stack:{1}", m_receiveFailedException.Message, m_receiveFailedException.StackTrace));
                m_keepconn.notiServerDisconnect();
            }
            m_receiveFailedException = null;
            m_socket_state = ActSocket.SOCKET_CLOSE;
            m_thread_end = true;
            return true;
        }

        /// <summary>
        /// 处理客户端发送失败异常
        /// </summary>
        /// <returns></returns>
        protected bool processClientSendFailed() {
            // Clears the flag first. A flag with no stored exception returns false and the round
            // continues. Otherwise it logs, notifies the controller, ends the thread and returns
            // true, leaving m_socket_state unchanged.
            if (!m_sendFailed) {
                return false;
            }
            m_sendFailed = false;
            if (m_sendFailedException == null) {
                // 为null不做任何处理，已经在市SocketException中
                return false;
            }
            else {
                if (m_sendFailedException is SocketException)
                {
                    //socket发送异常，目前只有10053连接超时
					if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:onClientReceiveFailed(), content:error, msg:{0}, stack:{1}, code:{2}", m_sendFailedException.Message, m_sendFailedException.StackTrace, (SocketError)((m_sendFailedException as SocketException).ErrorCode)));
                }
                else if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:onClientReceiveFailed(), content:error, msg:{0}, stack:{1}", m_sendFailedException.Message, m_sendFailedException.StackTrace));
            }
            m_keepconn.notiServerDisconnect();
            m_thread_end = true;
            m_sendFailedException = null;
            return true;
        }

        protected void onClientKeepConnectFailed() {
            // Used when IsSocketConnected reports the socket closed: it notifies the controller
            // and ends the thread, and the caller then calls DisConnect(true).
            m_keepconn.notiServerDisconnect();
            m_thread_end = true;
			if (DebugInfo.DEBUG) ActSocket.printDebug(string.Format("func:onClientKeepConnectFailed(), content:clientSocke.Close()"));
        }
    }
}
