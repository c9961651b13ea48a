/*
 * Integer key states; setting the pressed state restarts a key object's held-down timer.
 */
namespace CyviDor
{
	public class ActivityKeyStateDefine
	{
		public const int KEYSTATE_NONE = 0;
		public const int KEYSTATE_RELEASED = 1;
		public const int KEYSTATE_PRESSED = 2;
		public const int KEYSTATE_COMMON = 3;		// 点击
	}
}
