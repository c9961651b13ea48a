/*
 * Shared integer flag constants; FLAG_NORMAL is the only negative one.
 */
namespace CyviDor {
	public class FighterFlagDefine {
		public const int FLAG_NORMAL = -1;
		public const int FLAG_FRUIT = 1;
		public const int FLAG_BOUNCE = 2;
	}
}
