using UnityEngine;
#if UNITY_EDITOR
#endif
using System;
using System.Net;
using System.Net.Sockets;
using ProtoBuf;
using CyviDor;

namespace CyviDor
{
	public class ActENetUDPClient : ActSocketClient
	{
		public const long CONNECT_DELAY = 1000;						/// connect delay ms
		
		private IntPtr m_udpHandle				= IntPtr.Zero;
		private byte[] m_logFileName;
		private ActThread m_connectThread			= null;
		
		private byte[] m_buffer					= new byte[65535];
		
		private long m_connectDealyMS				= 0;
		private long m_connectLastMS				= 0;
		private long m_connectCurrentMS			= 0;
		
		
		public ActENetUDPClient(int queue = 0, int retry = 0):
		base(queue, retry, true)
		{
			
		}
		
		protected override bool doInitClient(AddressFamily addressFamily)
		{
			m_connectDealyMS		= 0;
			m_connectLastMS			= 0;
			m_connectCurrentMS		= 0;
			
			string logFileName = Application.persistentDataPath + "/enetudp.log";
			m_logFileName			= System.Text.Encoding.UTF8.GetBytes(logFileName);
			
			m_udpHandle				= UdpDLL.avalon_udpconnector_initialize(m_logFileName);
			if (!isUDPHandleAvailable())
			{
				Debug.LogError("initialize enet udp failed.");
				return false;
			}
			
			return true;
		}
		
		protected override void doCloseClient(bool dispose)
		{
			if (isUDPHandleAvailable())
			{
				int error							= UdpDLL.avalon_udpconnector_disconnect(m_udpHandle, (uint)GameCommonInfo.MY_UID);
				if (error < 0)
				{
				}
				
				{
					closeConnectThread();
					
					error							= UdpDLL.avalon_udpconnector_deinitialize(m_udpHandle);
					if (error < 0)
					{
					}
				}
			}
			
			m_udpHandle						= IntPtr.Zero;
		}
		
		protected bool isUDPHandleAvailable()
		{
			if (m_udpHandle == IntPtr.Zero)	return false;
			
			return true;
		}
		
		protected override int doPing()
		{
			return UdpDLL.avalon_udpconnector_ping(m_udpHandle);
		}
		
		protected override bool isClientConnected()
		{
			if (!isUDPHandleAvailable())	return false;
			
			return base.isClientConnected();
		}
		
		protected override bool doConnetClient(IPEndPoint ip)
		{
			if (!isUDPHandleAvailable())
			{
				return false;
			}
			
			closeConnectThread();
			
			m_connectThread		= new ActThread(onConnect, 1);
			m_connectThread.setName("udp connect");
			m_connectThread.start();
			
			return true;
		}
		
		protected void onConnect()
		{
			if (m_connectDealyMS > 0)
			{
				m_connectCurrentMS			= DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				if (m_connectLastMS != 0)
				{
				    m_connectDealyMS -= (m_connectCurrentMS - m_connectLastMS);
				}

				m_connectLastMS				= m_connectCurrentMS;
				return;
			}
			
			m_connectLastMS						= 0;
			
			int ret								= UdpDLL.avalon_udpconnector_connect(m_udpHandle, m_ipBytes, (ushort)getIP().Port, (uint)GameCommonInfo.MY_UID, 10000);
			if (ret < 0)
			{
				m_connectDealyMS						= CONNECT_DELAY;
				onConnectFailed(getFailReasonByRet((int)ret));
				return;
			}
			
			ret								= UdpDLL.avalon_udpconnector_flush(m_udpHandle);
			if (ret < 0)
			{
				m_connectDealyMS						= CONNECT_DELAY;
				onConnectFailed(ConnectFailReason.FlushError);
				return;
			}
			
			m_connectDealyMS				= 0;
			closeConnectThread();
			onConnectSuccess();
			
			return;
		}
		
		protected override void onConnectRetryFailed()
		{
			base.onConnectRetryFailed();
			
			closeConnectThread();
		}
		
		protected void closeConnectThread()
		{
			if (m_connectThread != null)
			{
				m_connectThread.close();
				m_connectThread					= null;
			}
		}
		
		protected override bool doSendMessage(ref ProtoInfo info)
		{
			byte[] proto						= ActSocket.SerializeProtobuf(info.m_proto);
			byte[] body							= ActSocket.PackMessageBody(proto, info.m_msgid, 0);
			int len								= UdpDLL.avalon_udpconnector_senddata(m_udpHandle, body, (uint)body.Length, (int)UDPPacketFlags.ENET_PACKET_FLAG_RELIABLE);
			if (len < 0)
			{
				return false;
			}
			
			return true;
		}
		
		protected override bool doReceiveMessage()
		{
			uint recvSize					= (uint)(m_buffer.Length);
			int ret							= UdpDLL.avalon_udpconnector_checkdata(m_udpHandle, m_buffer, ref recvSize);
			if (ret <= 0)								//read fail or no event
			{
				return false;
			}
			
			if (ret == (int)UdpDLL.NetEventType.ENET_EVENT_TYPE_DISCONNECT)
			{
				onDisconnect();
				return false;
			}

            if (ret == (int)UdpDLL.NetEventType.ENET_EVENT_TYPE_RECEIVE)
            {
                notifyReceiveUDPBytes(ref m_buffer, (int)recvSize);
            }

			return true;
		}
	}
}
