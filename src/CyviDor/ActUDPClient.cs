/*
 * Sends and receives framed protobuf messages as UDP datagrams to the endpoint from getIP.
 * doConnetClient sends a one-byte datagram and reports success once that send completes.
 * doReceiveMessage drains waiting datagrams, up to getMaxReceiveCount per call, and hands each
 * whole to the base class.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace CyviDor {
	public class ActUDPClient : ActSocketClient {
		private UdpClient m_udpClient;
		private IPEndPoint m_receiveIP;
		
		public ActUDPClient(int queue = 0, int retry = 0) : base(queue, retry) {
		}
		
		protected override bool doInitClient(AddressFamily addressFamily) {
			if(m_receiveIP == null) {
				// Any address and port zero; Receive overwrites it with each datagram's sender.
				m_receiveIP = new IPEndPoint (IPAddress.Any, 0);
			}
			
			if(m_udpClient == null) {
				m_udpClient = new UdpClient();
			}
			return true;
		}
		
		protected override void doUnInitClient() {
			if(m_udpClient != null) {
				m_udpClient.Close();
				m_udpClient = null;
			}
		}
		
		protected override bool isClientConnected() {
			return base.isClientConnected();
		}
		
		protected override bool doConnetClient(IPEndPoint ip) {
			try {
				// The one-byte datagram is the whole connect step; no reply is awaited.
				m_udpClient.BeginSend (new byte[]{ 0x00 }, 1, ip, new AsyncCallback (onConnectComplete), m_udpClient);
			} catch (Exception) {
				return false;
			}
			return true;
		}
		
		protected void onConnectComplete(IAsyncResult asyncConnect) {
			try {
				UdpClient tmp = (UdpClient)asyncConnect.AsyncState;
				
				int ret = tmp.EndSend (asyncConnect);
				if (ret <= 0) {
					onConnectFailed (ConnectFailReason.SendNone);
					return;
				}
			} catch (Exception) {
				onConnectFailed (ConnectFailReason.Exception);
				return;
			}
			onConnectSuccess();
		}
		
		protected override bool doSendMessage(ref ProtoInfo info) {
			// Each message becomes one datagram with client id 0 and is sent at once, without a
			// send buffer.
			byte[] sendBytes = ActSocket.PackMessageBody (ActSocket.SerializeProtobuf (info.m_proto), info.m_msgid, 0);
			int ret = 0;
			try {
				ret = m_udpClient.Send(sendBytes, sendBytes.Length, getIP ());
			} catch(Exception) {
				return false;
			}
			
			return ret > 0;
		}
		
		protected override bool doReceiveMessage() {
			if (m_udpClient.Available > 0) {
				int size = 0;
				byte[] bytes = null;
				while(m_udpClient.Available > 0) {
					// Caps the datagrams handled per call so a long queue cannot hold the caller.
					if(size >= getMaxReceiveCount ()) {
						break;
					}
					
					try {
						bytes = m_udpClient.Receive (ref m_receiveIP);
					} catch (Exception) {
						// A receive error ends this round without reporting a failure.
						break;
					}
					
					notifyReceiveUDPBytes(ref bytes, bytes.Length);
					size++;
				}
				
			}

			return false;
		}
	}
}
