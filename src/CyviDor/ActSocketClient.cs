/*
 * Base socket client that keeps the connection state, a locked outgoing queue and the listener
 * callbacks, while subclasses supply the virtual hooks for init, connect, per-message send and
 * receive, flush, ping and close. Call setIP first, then open, then connect; open initialises the
 * client and starts either one tick thread or separate send and receive threads. A tick does
 * nothing until the state is Connected. After that it drains up to the configured number of queued
 * messages, reads up to the configured number of incoming ones, and flushes after each batch.
 * Subclass calls to onConnectSuccess, onConnectFailed and onDisconnect change the state and pass
 * the outcome on to the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ProtoBuf;
using UnityEngine;

namespace CyviDor {

	public class ActSocketClient {
		public enum ConnectFailReason {
			None,
			Unknown,
			NotInit,
			NetworkError,
			IPError,
			PortError,
			SetHostFail,
			EBADF,
			PeerError,
			Timeout,
			FlushError,
			Exception,
			ReceiveNone,
			SendNone,
		}
		
		public enum NetState {
			Unknown,
			Disconnect,
			Connecting,
			Connected,
			ConnectFailed,
		}
		
		/// <summary>
		/// Identifier of this client, read only by compareQueue.
		/// </summary>
		private int m_queue;
		/// <summary>
		/// Number of failures onConnectFailed absorbs silently before reporting; 0 reports the
		/// first failure at once.
		/// </summary>
		private int m_retry;
		/// <summary>
		/// Failures absorbed so far; reset only by open, not by a successful connect.
		/// </summary>
		private int m_retryCount;
		
		/// <summary>
		/// Per-tick batch limits; both start at 0, and while they stay 0 onSend and onReceive only
		/// flush.
		/// </summary>
		private int m_maxSendCount;
		private int m_maxReceiveCount;
		
		//addr
		private IPEndPoint m_sendIP;
		/// <summary>
		/// Text form of the resolved address in Encoding.Default, kept for subclasses.
		/// </summary>
		protected byte[] m_ipBytes;
		/// <summary>
		/// Passed to doInitClient by open, so setIP must run before open for a non-IPv4 host to
		/// take effect.
		/// </summary>
		private AddressFamily m_addressFamily = AddressFamily.InterNetwork;
		
		//threads
		private ActThread m_sendThread;
		private ActThread m_receivedThread;
		private ActThread m_mainThread;
		
		private List<ProtoInfo> m_sendQueue;
		private object m_sendLocker;
		private object m_receiveLocker;
		
		private IActSocketClientEventListener m_listener;
		
		private NetState m_state;
		private bool m_isOpened;
		private bool m_useMainThread;
		
		public ActSocketClient(int queue = 0, int retry = 0, bool useMainThread = false) {
			m_queue = queue;
			m_retry = retry;
			
			m_sendQueue = new List<ProtoInfo>();
			m_sendLocker = new object();
			m_receiveLocker = new object();
			
			m_useMainThread = useMainThread;
		}
		
		/// <summary>
		/// Maps negative native return codes to reasons, e.g. -6 gives Timeout; 0, positive values
		/// and anything below -7 give Unknown.
		/// </summary>
		public static ConnectFailReason getFailReasonByRet(int ret) {
			ConnectFailReason reason = ConnectFailReason.Unknown;
			if(ret == -1) {
				reason = ConnectFailReason.NetworkError;
			} else if(ret == -2) {
				reason = ConnectFailReason.IPError;
			} else if(ret == -3) {
				reason = ConnectFailReason.PortError;
			} else if(ret == -4) {
				reason = ConnectFailReason.SetHostFail;
			} else if(ret == -5) {
				reason = ConnectFailReason.PeerError;
			} else if(ret == -6) {
				reason = ConnectFailReason.Timeout;
			} else if(ret == -7) {
				reason = ConnectFailReason.EBADF;
			}
			
			return reason;
		}
		
		public bool compareQueue(int queue) {
			return m_queue == queue;
		}
		
		public void setListener(IActSocketClientEventListener listener) {
			m_listener = listener;
		}
		
		public void setIP(string ip, int port) {
			// Resolves a host name or literal address and keeps only the first result, which also
			// sets the address family.
			IPAddress[] address = Dns.GetHostAddresses(ip);
			IPAddress tmp = address[0];
			m_ipBytes = Encoding.Default.GetBytes(tmp.ToString());
			
			m_addressFamily = tmp.AddressFamily;
			
			m_sendIP = new IPEndPoint(tmp, port);
		}
		
		public IPEndPoint getIP() {
			return m_sendIP;
		}
		
		public void setMaxSendCount(int value) {
			m_maxSendCount = value;
		}
		
		public void setMaxReceiveCount(int value) {
			m_maxReceiveCount = value;
		}
		
		public int getMaxSendCount() {
			return m_maxSendCount;
		}
		
		public int getMaxReceiveCount() {
			return m_maxReceiveCount;
		}
		
		public bool isOpened() {
			return m_isOpened;
		}
		
		public void open() {
			if(m_isOpened) {
				return;
			}
			m_retryCount = 0;
			
			// An init failure reaches the listener as NotInit and leaves the client unopened, so
			// open can be called again.
			if(!doInitClient(m_addressFamily)) {
				notifyConnectFailed(ConnectFailReason.NotInit);
				return;
			}

			m_isOpened = true;
			
			// Either one thread ticks receive then send, or two threads run independently;
			// existing thread objects are restarted rather than recreated.
			if(m_useMainThread) {
				if(m_mainThread == null) {
					m_mainThread = new ActThread(onTick, 1);
					m_mainThread.setName ("socket client main");
				}
				m_mainThread.start ();
			} else {
				if(m_sendThread == null) {
					m_sendThread = new ActThread(onSend, 1);
					m_sendThread.setName ("socket client send");
				}
				m_sendThread.start ();
				if(m_receivedThread == null) {
					m_receivedThread = new ActThread(onReceive, 1);
					m_receivedThread.setName ("socket client receive");
				}
				m_receivedThread.start ();
			}
		}
		
		public bool isConnected() {
			if(m_state == NetState.Connected) {
				return true;
			}
			
			if(m_state == NetState.Connecting) {
				return false;
			}
			
			// Outside Connecting the subclass is asked directly, and a true answer promotes the
			// state to Connected without notifying the listener.
			if(isClientConnected()) {
				m_state = NetState.Connected;
				return true;
			}

			return false;
		}
		
		public bool isConnecting() {
			return m_state == NetState.Connecting;
		}
		
		protected virtual bool isClientConnected() {
			return false;
		}
		
		public void connect() {
			if(m_state == NetState.Connecting ||
			   m_state == NetState.Connected) {
				return;
			}
			
			m_state = NetState.Connecting;
			// A false result fails at once and does not notify the listener; a true result leaves
			// the state Connecting until onConnectSuccess or onConnectFailed changes it.
			if(!doConnetClient(m_sendIP)) {
				m_state = NetState.ConnectFailed;
			}
		}
		
		protected virtual bool doConnetClient(IPEndPoint ip) {
			return true;
		}
		
		protected void onConnectSuccess() {
			m_state = NetState.Connected;
			notifyConnectSuccess();
		}
		
		protected void onConnectFailed(ConnectFailReason reason) {
			m_state = NetState.ConnectFailed;
			// With m_retry 2, the first two failures only raise the count and return; the third
			// calls onConnectRetryFailed and notifies. Either way the state becomes ConnectFailed,
			// so connect can run again.
			if(m_retry > 0 && m_retryCount < m_retry) {
				m_retryCount++;
				return;
			}
			
			onConnectRetryFailed();
			notifyConnectFailed(reason);
		}
		
		protected virtual void onConnectRetryFailed() {
		}
		
		protected void onDisconnect() {
			m_state = NetState.Disconnect;
			notifyDisconnect();
		}
		
		/// <summary>
		/// Stops the thread but keeps the object, so a later open restarts the same one.
		/// </summary>
		public void closeSendThread() {
			if(m_sendThread != null) {
				m_sendThread.close();
			}
		}
		
		public void closeReceiveThread() {
			if(m_receivedThread != null) {
				m_receivedThread.close();
			}
		}
		
		public virtual void closeClient() {
			
		}
		
		public void close() {
			if(!m_isOpened) {
				return;
			}
			// Threads are stopped and set to null, so the next open creates new ones; the state
			// then returns to Unknown for a fresh connect.
			if(m_useMainThread) {
				if(m_mainThread != null) {
					m_mainThread.close();
					m_mainThread = null;
				}
			} else {
				if(m_sendThread != null) {
					m_sendThread.close();
					m_sendThread = null;
				}
				
				if(m_receivedThread != null) {
					m_receivedThread.close();
					m_receivedThread = null;
				}
			}
			
			doCloseClient(true);
			
			m_state = NetState.Unknown;
			
			m_isOpened = false;
		}
		
		public int ping() {
			return doPing();
		}
		
		protected virtual int doPing() {
			return -1;
		}
		
		/// <summary>
		/// Appends under the same lock onSend holds, so a message added while a batch is running
		/// waits for the next tick.
		/// </summary>
		public void addSendData(ProtoInfo info) {
			lock(m_sendLocker) {
				m_sendQueue.Add(info);
			}
		}
		
		protected virtual bool doInitClient(AddressFamily addressFamily) { return true; }
		protected virtual void doUnInitClient() {}
		protected virtual void doCloseClient(bool dispose) {}
		
		protected void onTick() {
			onReceive();
			onSend();
		}
		
		protected void onSend() {
			if(m_state != NetState.Connected) {
				return;
			}
			
			lock(m_sendLocker) {
				if(m_sendQueue.Count > 0) {
					int len = m_maxSendCount;
					ProtoInfo info;
					
					// i stays 0 and len counts down, so each pass sends the current head; e.g. a
					// limit of 5 with 3 queued sends 3, then stops at the empty check.
					for(int i = 0; i < len; i++, len--, i--) {
						if(m_sendQueue.Count <= 0) {
							break;
						}
						
						info = m_sendQueue[i];
						// A failed send stops the batch and leaves that message at the head for
						// the next tick.
						if(!doSendMessage(ref info)) {
							break;
						}
						
						m_sendQueue.RemoveAt (i);
					}
				}

				// Flush runs on every connected tick, even when nothing was queued.
				doSendFlush();
			}

		}
		
		protected virtual bool doSendMessage(ref ProtoInfo info) {
			return true;
		}
		
		protected virtual void doSendFlush() {
			
		}
		
		protected void onReceive() {
			if(m_state != NetState.Connected) {
				return;
			}
			
			lock(m_receiveLocker) {
				int len = m_maxReceiveCount;
				// Reads until the limit is reached or doReceiveMessage returns false, then always
				// flushes.
				for(int i = 0; i < len; i++) {
					if(!doReceiveMessage()) {
						break;
					}
				}
				
				doReceiveFlush();
			}
		}
		
		protected virtual bool doReceiveMessage() {
			return true;
		}
		
		protected virtual void doReceiveFlush() {
			
		}
		
		/// <summary>
		/// Every notify method drops the event when no listener is set.
		/// </summary>
		protected void notifyConnectSuccess() {
			if(m_listener != null) {
				m_listener.onActSocketClientConnectSuccess();
			}
		}
		
		protected void notifyConnectFailed(ConnectFailReason reason) {
			if(m_listener != null) {
				m_listener.onActSocketClientConnectFailed(reason);
			}
		}
		
		protected void notifyReceiveUDPBytes(ref byte[] bytes, int byteLength) {
			if(m_listener != null) {
				m_listener.onActSocketClientReceiveUDPBytes(ref bytes, byteLength);
			}
		}
		
		/// <summary>
		/// Arguments are passed by ref, so the listener's changes to length, size, buffer or offset
		/// reach the caller.
		/// </summary>
		protected void notifyReceiveTCPBytes (ref int datalen, ref int datasize, ref byte[] bytes, ref int offset){
			if(m_listener != null) {
				m_listener.onActSocketClientReceiveTCPBytes(ref datalen, ref datasize, ref bytes, ref offset);
			}
		}

		protected void notifyDisconnect() {
			if(m_listener != null) {
				m_listener.onActSocketClientDisconnect();
			}
		}
	}
}
