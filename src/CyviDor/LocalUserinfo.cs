/*
 * Plain data holder pairing a user name with an IP address and a port.
 */
namespace CyviDor
{
	public class LocalUserinfo
	{
		public string sUserName;          // 用户名称
		public string sIp;               // ip 
		public int port;              //  端口
	}
}
