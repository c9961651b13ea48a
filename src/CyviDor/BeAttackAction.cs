/*
 * Carries hit-reaction data: a state code and a BeAttackParams object that is created once and
 * then reset in place, not replaced.
 */
namespace CyviDor
{
	/**
	 * 被击打等操作action数据类
	 */
    public class BeAttackAction : BaseFightAction
    {
        public uint beAttackState;
        public BeAttackParams beAttackParams;

        public BeAttackAction()
            : base()
        {
            beAttackState = 0;

            beAttackParams = new BeAttackParams() ;
        }

        new public void reset()
        {
            base.reset();
            beAttackState = 0;
            beAttackParams.reset();
        }
    }
}
