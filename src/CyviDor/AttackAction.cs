/*
 * Holds the data for one attack request on top of the base listener and user data: a list of skill
 * IDs, a target to face and a numeric attack type.
 */
using System.Collections.Generic;

namespace CyviDor
{
    /**
	 * 攻击action数据类
	 */
    public class AttackAction : BaseFightAction
    {
        public List<int>  m_skillIDList;
        /**
		 * 目标
		 */
        public IFightPlayer  faceTarget;
        protected uint m_nAttackType;

        public AttackAction()
        {
            faceTarget = null;
            m_nAttackType = 0;
            m_skillIDList = new List<int>();
        }

        public virtual uint attackType()
        {
            return m_nAttackType;
        }

        public virtual void setAttackType(uint type)
        {
            m_nAttackType = type;
        }

        /// <summary>
        /// Hides the base reset instead of overriding it, so it runs only when called through an
        /// AttackAction reference; afterwards m_skillIDList is null, not an empty list.
        /// </summary>
        public void reset()
        {
            base.reset();
            faceTarget = null;
            m_nAttackType = 0;
            m_skillIDList = null;
        }
    }
}
