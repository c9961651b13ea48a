// Stand-in for the native ENet UDP connector plug-in (UdpDLL and its packet flags) that ActENetUDPClient calls: no native library and no server here, so it connects nothing — initialize hands back no handle and every call reports failure or "no event".
using System;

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

		public static IntPtr avalon_udpconnector_initialize(byte[] logFileName)
		{
			return IntPtr.Zero;
		}

		public static int avalon_udpconnector_deinitialize(IntPtr handle)
		{
			return -1;
		}

		public static int avalon_udpconnector_connect(IntPtr handle, byte[] ip, ushort port, uint uid, int timeoutMS)
		{
			return -1;
		}

		public static int avalon_udpconnector_disconnect(IntPtr handle, uint uid)
		{
			return -1;
		}

		public static int avalon_udpconnector_flush(IntPtr handle)
		{
			return -1;
		}

		public static int avalon_udpconnector_ping(IntPtr handle)
		{
			return -1;
		}

		public static int avalon_udpconnector_senddata(IntPtr handle, byte[] data, uint length, int flags)
		{
			return -1;
		}

		public static int avalon_udpconnector_checkdata(IntPtr handle, byte[] buffer, ref uint size)
		{
			size = 0;
			return 0;
		}
	}
}
