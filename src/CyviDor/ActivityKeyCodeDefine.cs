/*
 * Key codes are distinct powers of two, so several keys can share one bit mask.
 */
namespace CyviDor
{
	public class ActivityKeyCodeDefine
	{
		public const int KEYCODE_UNDEFINED = 0;
		
		public const int KEYCODE_UP = 1;
		public const int KEYCODE_DOWN = 2;
		public const int KEYCODE_LEFT = 4;
		public const int KEYCODE_RIGHT = 8;
		
		public const int KEYCODE_JUMP = 16;
	}
}
