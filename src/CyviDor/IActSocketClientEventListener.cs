using UnityEngine;

namespace CyviDor
{
  /// <summary>
  /// Act socket client event listener
  /// </summary>
    public interface IActSocketClientEventListener
    {
		/// <summary>
		/// 连接成功的回调函数
		/// </summary>
        void onActSocketClientConnectSuccess();
		/// <summary>
		/// 连接失败的回调函数
		/// </summary>
		/// <param name="reason"></param>
        void onActSocketClientConnectFailed(ActSocketClient.ConnectFailReason reason);
		
		/// <summary>
		/// Determines whether this instance on act socket client receive UDP bytes the specified bytes byteLength.
		/// udp接收回来的东西，data
		/// </summary>
		/// <param name="bytes">Bytes.</param>
		/// <param name="byteLength">Byte length.</param>
        void onActSocketClientReceiveUDPBytes(ref byte[] bytes, int byteLength);

		/// <summary>
		/// tcp接收回来的数据 datalen, datasize, bytes, offset
		/// </summary>
		/// <param name="datalen"></param>
		/// <param name="datasize"></param>
		/// <param name="bytes"></param>
		/// <param name="offset"></param>
        void onActSocketClientReceiveTCPBytes(ref int datalen, ref int datasize, ref byte[] bytes, ref int offset);
		/// <summary>
		///  socketclient断开连接的回调函数
		/// </summary>
        void onActSocketClientDisconnect();
    }
}
