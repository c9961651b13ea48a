// Stand-in for the native ENet UDP connector plug-in (UdpDLL and its packet flags) that ActENetUDPClient calls: a UDP
// socket to the address it is given. Each datagram starts with one kind byte: Connect (with the uid; the relay answers
// it with a Connect), Disconnect, or Data (then one packet of the client, carried unchanged). initialize hands out a
// handle, connect waits for the relay's answer up to its timeout, senddata sends one packet, and checkdata reports
// what has come in as ENet's events: receive (the packet copied to the buffer), disconnect, or none.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace CyviDor
{
	public enum UDPPacketFlags
	{
		ENET_PACKET_FLAG_RELIABLE = 1,
		ENET_PACKET_FLAG_UNSEQUENCED = 2,
	}

	public static class UdpDLL
	{
		public enum NetEventType
		{
			ENET_EVENT_TYPE_NONE = 0,
			ENET_EVENT_TYPE_CONNECT = 1,
			ENET_EVENT_TYPE_DISCONNECT = 2,
			ENET_EVENT_TYPE_RECEIVE = 3,
		}

		/// <summary>The first byte of each datagram between the connector and the relay.</summary>
		public const byte KIND_CONNECT = 1, KIND_DISCONNECT = 2, KIND_DATA = 3;

		private sealed class Connector
		{
			public Socket socket;
			public bool connected;
			public int roundTripMS;
			public readonly byte[] datagram = new byte[65536];
		}

		private static readonly Dictionary<long, Connector> s_connectors = new Dictionary<long, Connector>();
		private static long s_lastHandle;

		private static Connector get(IntPtr handle)
		{
			lock (s_connectors)
			{
				Connector connector;
				s_connectors.TryGetValue(handle.ToInt64(), out connector);
				return connector;
			}
		}

		public static IntPtr avalon_udpconnector_initialize(byte[] logFileName)
		{
			lock (s_connectors)
			{
				s_connectors.Add(++s_lastHandle, new Connector());
				return new IntPtr(s_lastHandle);
			}
		}

		public static int avalon_udpconnector_deinitialize(IntPtr handle)
		{
			Connector connector = get(handle);
			if (connector == null)
			{
				return -1;
			}
			lock (s_connectors)
			{
				s_connectors.Remove(handle.ToInt64());
			}
			if (connector.socket != null)
			{
				connector.socket.Close();
			}
			return 0;
		}

		/// <summary>0 once the relay answered; -2 for an address that is not one, -1 for a socket error, -6 when
		/// no answer came within timeoutMS (the codes ActSocketClient.getFailReasonByRet reads).</summary>
		public static int avalon_udpconnector_connect(IntPtr handle, byte[] ip, ushort port, uint uid, int timeoutMS)
		{
			Connector connector = get(handle);
			if (connector == null)
			{
				return -1;
			}
			IPAddress address;
			if (!IPAddress.TryParse(Encoding.UTF8.GetString(ip), out address))
			{
				return -2;
			}
			try
			{
				if (connector.socket != null)
				{
					connector.socket.Close();
				}
				connector.connected = false;
				connector.socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
				connector.socket.Connect(new IPEndPoint(address, port));
				byte[] hello = new byte[5];
				hello[0] = KIND_CONNECT;
				BitConverter.GetBytes(uid).CopyTo(hello, 1);
				DateTime start = DateTime.Now;
				connector.socket.Send(hello);
				byte[] answer = new byte[1];
				while (connector.socket.Poll(timeoutMS * 1000, SelectMode.SelectRead))
				{
					if (connector.socket.Receive(answer) > 0 && answer[0] == KIND_CONNECT)
					{
						connector.roundTripMS = (int)(DateTime.Now - start).TotalMilliseconds;
						connector.connected = true;
						return 0;
					}
				}
				return -6;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		public static int avalon_udpconnector_disconnect(IntPtr handle, uint uid)
		{
			Connector connector = get(handle);
			if (connector == null || !connector.connected)
			{
				return -1;
			}
			connector.connected = false;
			byte[] bye = new byte[5];
			bye[0] = KIND_DISCONNECT;
			BitConverter.GetBytes(uid).CopyTo(bye, 1);
			try
			{
				connector.socket.Send(bye);
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>Packets go out as they are sent: nothing waits for a flush.</summary>
		public static int avalon_udpconnector_flush(IntPtr handle)
		{
			Connector connector = get(handle);
			return connector != null && connector.connected ? 0 : -1;
		}

		/// <summary>The round trip of the connect, in milliseconds.</summary>
		public static int avalon_udpconnector_ping(IntPtr handle)
		{
			Connector connector = get(handle);
			return connector != null && connector.connected ? connector.roundTripMS : -1;
		}

		public static int avalon_udpconnector_senddata(IntPtr handle, byte[] data, uint length, int flags)
		{
			Connector connector = get(handle);
			if (connector == null || !connector.connected)
			{
				return -1;
			}
			byte[] datagram = new byte[length + 1];
			datagram[0] = KIND_DATA;
			Array.Copy(data, 0, datagram, 1, length);
			try
			{
				return connector.socket.Send(datagram) - 1;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>The next event: RECEIVE with the packet in buffer and its length in size, DISCONNECT when the relay
		/// said so or can no longer be reached, NONE (0) when nothing came in, -1 when not connected.</summary>
		public static int avalon_udpconnector_checkdata(IntPtr handle, byte[] buffer, ref uint size)
		{
			Connector connector = get(handle);
			if (connector == null || !connector.connected)
			{
				size = 0;
				return -1;
			}
			byte[] datagram = connector.datagram;
			int received;
			try
			{
				if (!connector.socket.Poll(0, SelectMode.SelectRead))
				{
					size = 0;
					return (int)NetEventType.ENET_EVENT_TYPE_NONE;
				}
				received = connector.socket.Receive(datagram);
			}
			catch (Exception)
			{
				received = 1;
				datagram[0] = KIND_DISCONNECT;
			}
			if (datagram[0] == KIND_DISCONNECT)
			{
				connector.connected = false;
				size = 0;
				return (int)NetEventType.ENET_EVENT_TYPE_DISCONNECT;
			}
			if (received == 0 || datagram[0] != KIND_DATA)
			{
				// An empty datagram, or the relay's connect answered again: no packet.
				size = 0;
				return (int)NetEventType.ENET_EVENT_TYPE_CONNECT;
			}
			size = (uint)Math.Min(received - 1, buffer.Length);
			Array.Copy(datagram, 1, buffer, 0, size);
			return (int)NetEventType.ENET_EVENT_TYPE_RECEIVE;
		}
	}
}
