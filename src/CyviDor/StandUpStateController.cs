/*
 * Knockdown stand-up state that plays behavior 3026 when hit from behind and 3025 otherwise.
 */
using com.bridano.v2.enm;

namespace CyviDor
{
	/*
	 * 击倒起身控制器
	 */
	class StandUpStateController : BaseBeAttackStateController
	{
		public StandUpStateController() : base(PlayerStateDefine.STAND_UP, 3025)
		{
		}
		
		protected override int getBeattackBehavior (BeAttackParams parames)
		{
			if (isBackBeAttack ())
			{
				return 3026;
			}
			return 3025;
		}
	}
}
