/*
 * Frames protobuf messages for a stream socket and buffers traffic in both directions.
 * doSendMessage serializes a message and appends a framed copy to m_sendbuf, and doSendFlush later
 * writes as much of that buffer as the socket accepts. doReceiveMessage appends raw bytes to
 * m_recvbuf, and doReceiveFlush hands the buffered bytes to the base class and keeps whatever it
 * leaves unconsumed. Connecting is asynchronous and reports through onConnectSuccess or
 * onConnectFailed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ProtoBuf;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.IO;

namespace CyviDor {
	public class ActTCPClient : ActSocketClient {
		/// <summary>
		/// Created by doInitClient and closed and cleared by doUnInitClient; doConnetClient, the
		/// flush methods and doReceiveMessage need it non-null.
		/// </summary>
		private Socket m_tcpClient;
		
		/// <summary>
		/// Taken around the resize and the append in AppendMessageBody2SendBuf.
		/// </summary>
		private object m_sendBufLocker;
		private object m_receiveBufLocker;
		
		/// <summary>
		/// Holds m_recv_datalen bytes of received data from its start; at a fixed 20480 bytes, a
		/// full buffer means doReceiveMessage reads nothing until doReceiveFlush frees space.
		/// </summary>
		private byte[] m_recvbuf;
		private int m_recvbuf_size, m_recv_datalen;
		/// <summary>
		/// Scratch buffer the socket reads into before the bytes are appended to m_recvbuf.
		/// </summary>
		private byte[] m_recv_tmp_buf;
		/// <summary>
		/// Pending outgoing frames, m_send_datalen bytes from the start; begins at 4096 bytes,
		/// grows in AppendMessageBody2SendBuf and never shrinks.
		/// </summary>
		private byte[] m_sendbuf;
		private int m_sendbuf_size, m_send_datalen;
		
		
		public ActTCPClient(int queue = 0, int retry = 0) : base(queue, retry) {
			m_sendBufLocker = new object ();
			m_receiveBufLocker = new object ();

			m_recvbuf_size = 20480;
			m_recv_datalen = 0;
			m_recvbuf = new byte[m_recvbuf_size];
			m_recv_tmp_buf = new byte[m_recvbuf_size];
			
			m_sendbuf_size = 4096;
			m_send_datalen = 0;
			m_sendbuf = new byte[m_sendbuf_size];
		}
		
		//----client
		protected override bool doInitClient(AddressFamily addressFamily) {
			if(m_tcpClient == null) {
				m_tcpClient = new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
				// ReuseAddress lets a new socket bind a local address still held by a closed one.
				m_tcpClient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			}
			return true;
		}
		
		protected override void doUnInitClient() {
			if(m_tcpClient != null) {
				m_tcpClient.Close();
				m_tcpClient = null;
			}
		}
		
		protected override bool isClientConnected() {
			if(m_tcpClient != null) {
				return m_tcpClient.Connected;
			}
			return base.isClientConnected();
		}
		
		protected override bool doConnetClient(IPEndPoint ip) {
			try {
				// The socket is passed as state so the callback ends the connect on the same
				// object it began on.
				m_tcpClient.BeginConnect(ip, new AsyncCallback(onConnectComplete), m_tcpClient);
			} catch(Exception) {
				return false;
			}
			return true;
		}
		
		protected void onConnectComplete(IAsyncResult asyncConnect) {
			try {
				Socket connectingSocket = (Socket)asyncConnect.AsyncState;
				// EndConnect throws if the attempt failed, which routes to onConnectFailed.
				connectingSocket.EndConnect(asyncConnect);
			} catch (Exception) {
				onConnectFailed (ConnectFailReason.Exception);
				return;
			}
			onConnectSuccess();
		}
		
		protected override bool doSendMessage(ref ProtoInfo info) {
			byte[] protebuffer = ActSocket.SerializeProtobuf(info.m_proto);
			AppendMessageBody2SendBuf(ref protebuffer, info.m_msgid, info.m_sessionid);
			return true;
		}
		
		protected override void doSendFlush() {
			if (m_send_datalen > 0) {
				try {
					int sendlen = m_tcpClient.Send (m_sendbuf, m_send_datalen, SocketFlags.None);
					// Send may accept fewer bytes than offered; the rest stays queued for the next
					// flush.
					if (sendlen > 0) {
						if (sendlen == m_send_datalen) {
							m_send_datalen = 0;
						} else {
							// The unsent tail moves to the front, e.g. 500 queued and 200 sent
							// leaves bytes 200 to 499 at offset 0 and m_send_datalen 300.
							Array.Copy (m_sendbuf, sendlen, m_sendbuf, 0, m_send_datalen - sendlen);
							m_send_datalen -= sendlen;
							
						}
					}
				} catch (SocketException) {
					onConnectFailed (ConnectFailReason.Exception);
				}
			}
		}
		
		protected override bool doReceiveMessage() {
			// Only the free space at the end of m_recvbuf is read into.
			int nRecvsize = m_recvbuf_size - m_recv_datalen;
			if (nRecvsize > 0) {
				Array.Clear(m_recv_tmp_buf, 0, nRecvsize);
				try {
					// Waits up to 40 ms (Poll takes microseconds) for readable data; on timeout
					// nothing is read.
					if(m_tcpClient.Poll(40000,SelectMode.SelectRead)){

						int realrecv = m_tcpClient.Receive(m_recv_tmp_buf, nRecvsize, SocketFlags.None);
						
						// A readable socket that returns zero bytes means the peer closed the
						// connection.
						if (realrecv <= 0) {
							onConnectFailed(ConnectFailReason.ReceiveNone);
							return false;
						}
						Array.Copy(m_recv_tmp_buf, 0, m_recvbuf, m_recv_datalen, realrecv);
						m_recv_datalen += realrecv;
					}else{
						
					}
				} catch (SocketException) {
					onConnectFailed(ConnectFailReason.Exception);
					return false;
				}
			}
			// The result is false on every path; received data is taken up by doReceiveFlush.
			return false;
		}
		
		protected override void doReceiveFlush() {
			// After notifyReceiveTCPBytes, offset is taken as the data end and tmp_pos as the
			// count consumed from the front; e.g. 300 bytes buffered and tmp_pos 250 moves the 50
			// leftover bytes to the start and sets m_recv_datalen to 50.
			int offset = m_recv_datalen;
			int tmp_datalen = offset;
			int tmp_pos = 0;
			lock(m_receiveBufLocker) {
				notifyReceiveTCPBytes(ref offset, ref tmp_datalen, ref m_recvbuf, ref tmp_pos);
				m_recv_datalen = offset;
				m_recv_datalen -= tmp_pos;
				if(tmp_pos > 0){
					Array.Copy(m_recvbuf, tmp_pos, m_recvbuf, 0, m_recv_datalen);
				}
			}
		}
		
		//辅助------
		private byte[] ReadRecvData(int len, int offset, bool doReverse = true) {
			byte[] val = new byte[len];
			lock(m_receiveBufLocker) {
				Array.Copy(m_recvbuf, offset, val, 0, len);
			}
			if(BitConverter.IsLittleEndian && doReverse) {
				Array.Reverse(val);
			}
			return val;
		}
		
		private void AppendMessageBody2SendBuf(ref byte[] bys, ushort msgid, int clientid) {
			
			// The header is 18 bytes ahead of the body and the length field counts itself, e.g. a
			// 100-byte body gives nBodyBytesLen 118.
			int nBodyBytesLen = bys.Length + 4/*totallen*/ + 2/*msgid*/ + 4/*clientid*/ + 4/*packageserialno*/ + 4/*orgfrom*/;
			if (m_sendbuf_size - m_send_datalen < nBodyBytesLen) {
				lock(m_sendBufLocker) {
					// Grows the buffer to exactly what this frame needs when free space is too
					// small.
					Array.Resize(ref m_sendbuf, m_send_datalen + nBodyBytesLen);
					m_sendbuf_size = m_sendbuf.Length;
				}
			}

			byte[] sndbuffer = new byte[nBodyBytesLen];
			int offset = 0;
			
			/*---------------------request begin--------------------------*/
			byte[] nBodyBytesLenBuf = BitConverter.GetBytes(nBodyBytesLen);
			// Each numeric field is reversed from BitConverter order, which on little-endian hosts
			// gives big-endian order.
			Array.Reverse(nBodyBytesLenBuf);
			Array.Copy(nBodyBytesLenBuf, 0, sndbuffer, offset, nBodyBytesLenBuf.Length);
			offset += nBodyBytesLenBuf.Length;
			
			// msgid is a ushort, so this field is two bytes.
			byte[] ProtoidBytes = BitConverter.GetBytes(msgid);
			
			Array.Reverse(ProtoidBytes);
			Array.Copy(ProtoidBytes, 0, sndbuffer, offset, ProtoidBytes.Length);
			offset += ProtoidBytes.Length;
			
			byte[] ClientIdBytes = BitConverter.GetBytes(clientid);
			Array.Reverse(ClientIdBytes);
			Array.Copy(ClientIdBytes, 0, sndbuffer, offset, ClientIdBytes.Length);
			offset += ClientIdBytes.Length;
			
			uint iPackSeriano = 0;
			byte[] PackSerianoBytes = BitConverter.GetBytes(iPackSeriano);
			Array.Reverse(PackSerianoBytes);
			Array.Copy(PackSerianoBytes, 0, sndbuffer, offset, PackSerianoBytes.Length);
			offset += PackSerianoBytes.Length;
			
			// Written as the characters of "0000" through Encoding.Default; the header size
			// assumes four bytes.
			var str = "0000";
			byte[] strBytes = Encoding.Default.GetBytes(str);
			Array.Copy(strBytes, 0, sndbuffer, offset, strBytes.Length);
			offset += strBytes.Length;
			
			Array.Copy(bys, 0, sndbuffer, offset, bys.Length);
			offset += bys.Length;
			/*---------------------request end--------------------------*/
			
			lock(m_sendBufLocker) {
				// Appended after any frames still waiting from earlier calls.
				Array.Copy(sndbuffer, 0, m_sendbuf, m_send_datalen, offset);
				m_send_datalen += offset;
			}
			
		}
	}
}
