/*
 * Opens a blocking TCP connection to a fixed IPv4 endpoint when Start is called, keeping the
 * socket in a field that the private close method later shuts down in both directions and
 * releases.
 */
using System.Net;
using System.Net.Sockets;

namespace CyviDor
{
	public class ActNetInterface 
	{
		/**服务器的IP地址*/
		private IPAddress ipAdr;

		/**服务器的端口*/
		private IPEndPoint ipEp;
		
		/**TCP 客户端,用来连接服务器*/
		private Socket clientSocket;
		
		public ActNetInterface()
		{

		}

		public void Start()
		{
			// Socket.Connect is synchronous, so Start blocks the caller until the connection
			// succeeds or throws.
			ConnectServer();
		}

		private void ConnectServer()
		{
			//初始化指定 IP 和 端口
			ipAdr = IPAddress.Parse("192.168.10.10");
			ipEp = new IPEndPoint(ipAdr, 8119);

			//初始化 clientSocket
			clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			
			//连接服务器
			clientSocket.Connect(ipEp);
		}
		
		/// <summary>
		/// 关闭连接
		/// </summary>
		private void CloseConn()
		{
			// clientSocket is only assigned in ConnectServer, so this needs Start to have run
			// first.
			clientSocket.Shutdown(SocketShutdown.Both);
			
			clientSocket.Close();
		}

		
	}

}
