namespace CyviDor
{
	public class FtSdkLoginVo
	{
		/// <summary>
		/// All three are strings as the SDK returns them; nothing here parses them.
		/// </summary>
		public string pid;//渠道id
		public string username;//联网用户名
		public string token;//联网用的token
	}
}
