/*
 * Shows the gang member log in a scroll grid and sends an accept notification when an item's
 * "assit" button is clicked. setDetails clears the view and sends GET_GANG_LOG_DO. setLog receives
 * a log list, drops certain entries, and fills the grid by reusing wrappers in m_mySelectList,
 * creating new ones only when needed.
 */
using System.Collections.Generic;
using com.bridano.v2.gang;
using UnityEngine;
namespace CyviDor
{
    public class MyBandLogWrapper : UIWrapper , IUIButtonWrapperEventListener 
    {
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        protected List<GangLogItemWrapper> m_mySelectList; 
        

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
			UIWrapperHelper.instance.dispose<GangLogItemWrapper>(m_mySelectList,false,destroy,true);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy,true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy,true);
			m_ScrollWrapper = null;
		}
        protected override void onInitWrapper()
        {
            base.onInitWrapper(); 
            m_mySelectList = new List<GangLogItemWrapper>();
           
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("assit"))
            {
                // The clicked button's param is the role id passed on with the notification.
                int roleId = (int)((IUIParamWrapper)wrapper).getParam();
                ApplicationFacade.getInstance().SendNotification("AGREE_JOIN_CARGO_APPLY_DO", roleId);

            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

	    public void reset( ){
		    resetScroll();
		 
		 
		 }

        public void resetScroll()
        {
           m_ScrollWrapper.scrollToTop(true);
           m_MyGrid.deactiveItems();
        }


        public void setDetails()
        {
            resetScroll();
            ApplicationFacade.getInstance().SendNotification("GET_GANG_LOG_DO");
        }

        public void setLog(List<GangMemberLog> logList)
        {
            resetScroll();
            int listIdx = 0;
            for (int i = 0, c = logList.Count; i < c; ++i)
            {
                // New-record entries with ranktype 1 are skipped, so listIdx rather than i is the
                // grid position; e.g. logs [A, skipped, B] place B at grid position 1.
                if (logList[i] != null && logList[i].type == kGangLogType.GangLogType_NewRecord && logList[i].ranktype == 1)
                    continue;

                GangLogItemWrapper guideW = null;
                GameObject pItem = null;

                if (listIdx >= m_mySelectList.Count)
                {
                    pItem = m_MyGrid.createItem();
                    guideW = (GangLogItemWrapper)pItem.GetComponent<GangLogItemWrapper>();
                    guideW.m_btnFun.addListener(this);

                    m_mySelectList.Add(guideW);
                }
                else
                {
                    guideW = m_mySelectList[listIdx];
                }
                // The background alternates by displayed position, so rows stay striped even when
                // entries are skipped.
                if(listIdx % 2 == 0)
                {
                    guideW.m_bgSp.spriteName = "create-hengA";
                }else{
                   guideW.m_bgSp.spriteName = "create-hengB";
                }
               
                // listIdx matches the wrapper taken from m_mySelectList, keeping grid position and
                // wrapper aligned.
                m_MyGrid.activeItemAt(listIdx);
               
                guideW.setDetails(logList[i]);
                ++listIdx;
                
            }
        }

    }
}
