/*
 * Shows one salary item per entry in the parameter-name list of the salary house config, capped by
 * the number of item wrappers placed in m_awardList. onInitWrapper gives each shown item its index
 * as param. setSalaryState later reads that index back from every visible item to refresh it, so
 * it must run after initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace CyviDor
{
    public class GangSalaryWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
		public UIImageButtonWrapper m_btnClose;

		public List<GangSalaryItemWrapper> m_awardList;

        GangHouseConfigData m_config = null; 
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
			UIWrapperHelper.instance.dispose<GangSalaryItemWrapper>(m_awardList,false,destroy,true);
			m_awardList = null;
			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy,true);
			m_btnClose = null;
		}
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // The result is not null-checked, so this config record must exist or the next line
            // throws.
            m_config = CDMC.instance.getData(212, GangHouseConfigData.HOUSE_SALARY) as GangHouseConfigData;
           
            List<string> Atts = m_config.getparamListName();
            int count = Atts.Count;
            for ( int i = 0; i< count;++i)
            {
                // Names beyond the placed items are dropped; e.g. 5 names with 4 items shows items
                // 0 to 3.
                if (i >= m_awardList.Count)
                    break;
                GangSalaryItemWrapper item = m_awardList[i];
                item.setParam(i);
                item.show();
            }
        }
	    public void reset( ){
		
		 }


        public void setSalaryState()
        {
            foreach ( GangSalaryItemWrapper item in m_awardList )
            {
                if (!item.visible)
                    continue;
                int idx = (int)item.getParam();
                item.updateDetails(idx);
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {

        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

    }
}
