/*
 * Holds the sign-in panel's item list and a remaining-count label. updateLimit and updateDetails
 * are separate refresh entry points, and click handling here does nothing.
 */
using System.Collections.Generic;
using com.bridano.v2.gang;
using UnityEngine;
namespace CyviDor
{
    public class GangSignWrapper : UIParamWrapper , IUIButtonWrapperEventListener
    {
		public UIImageButtonWrapper m_btnClose;
        public List<GangSignItemWrapper> m_signList;
        public UILabelWrapper m_leftTxt;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy,true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_leftTxt,false,destroy,true);
			m_leftTxt = null;
			UIWrapperHelper.instance.dispose<GangSignItemWrapper>(m_signList,false,destroy,true);
			m_signList = null;
		}
        protected override void onInitWrapper()
        {
            base.onInitWrapper(); 
        }

        public void updateLimit()
        {
            LimitInfo limit = AppCC.instance.myPlayerController.getDayLimitInfo(59);
            // Remaining count is total minus done for daily limit 59; e.g. total 3 and done 1
            // gives 2, formatted through common string 1513. The difference is shown as computed,
            // with no clamping.
            int leftCount = limit.totleCount - limit.doneCount;
            m_leftTxt.text = LanguageConfig.instance.getCommonString(1513, leftCount);
        }

        public void updateDetails()
        {
            foreach (GangSignItemWrapper item in m_signList)
            {
                // Each item refreshes itself; this only passes the call on to every entry.
                item.updateDetails();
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
