/*
 * String keys for proxies, each equal to its own identifier text. The values must stay unique,
 * because two proxies given the same name would resolve to one registration in the facade. New
 * proxies follow the same pattern: the constant name in upper case with a PROXY suffix, and the
 * value repeating it.
 */
namespace CyviDor
{
	public class ProxyNameDefine
	{
		public const string USER_INFO_PROXY = "USER_INFO_PROXY";
		public const string SCENE_INFO_PROXY = "SCENE_INFO_PROXY";
		public const string ITEM_PROXY = "ITEM_PROXY";
		public const string CHAT_PROXY = "CHAT_PROXY";
		public const string COPY_PROXY = "COPY_PROXY";
		public const string SKILL_PROXY = "SKILL_PROXY";
		public const string TASK_PROXY = "TASK_PROXY";
		public const string FRIEND_PROXY = "FRIEND_PROXY";
		public const string TOWER_PROXY = "TOWER_PROXY";
		public const string PKMATCH_PROXY = "PKMATCH_PROXY";
		public const string SHOP_PROXY = "SHOP_PROXY";
		public const string MAIL_PROXY = "MAIL_PROXY";
		public const string CAMPUS_PROXY = "CAMPUS_PROXY";
		public const string SERVERTIME_PROXY = "SERVERTIME_PROXY";
		public const string GANG_PROXY = "GANG_PROXY";
		public const string OPRATING_PROXY = "OPRATING_PROXY";
		public const string BAND_PROXY = "BAND_PROXY";
		public const string SDK_PROXY = "SDK_PROXY";
		public const string RELAY_PROXY = "RELAY_PROXY";
	}

}
