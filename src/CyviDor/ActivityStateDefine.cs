/*
 * Activity states are single bits, so a combined state is an OR of flags.
 */
namespace CyviDor
{
	public class ActivityStateDefine
	{
		public const int STATE_NONE 	= 0;
		public const int STATE_IDLE 	= 1;
		public const int STATE_WALK 	= (1 << 1);
		public const int STATE_RUN 		= (1 << 2);
		public const int STATE_JUMP 	= (1 << 3);
	}
}
