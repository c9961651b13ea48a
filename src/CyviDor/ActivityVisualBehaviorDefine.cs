/*
 * Visual behavior IDs; walk and run share the value 2.
 */
namespace CyviDor
{
	public class ActivityVisualBehaviorDefine
	{
		public const int BEHAVIOR_IDLE			= 1;
		public const int BEHAVIOR_WALK			= 2;
		public const int BEHAVIOR_RUN			= 2;
		public const int BEHAVIOR_JUMP			= 3;
	}
}
