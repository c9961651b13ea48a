/*
 * Row template for the skill grid: it holds one row's skill slots, which MgSkillView gathers into
 * its selectable list, and it disposes those slots along with the row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class MgSkillContainerTemplete : UIWrapper
    {
        public List<MgSkillIemWrapper> m_bagList;

        public MgSkillContainerTemplete()
            : base()
        {
        }

        protected override void onInitWrapper()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<MgSkillIemWrapper>(m_bagList, false, destroy);
            m_bagList = null;
        }
    }
}
