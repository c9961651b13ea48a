/*
 * Lists assist applications as pooled rows in a scroll grid and handles their buttons along with
 * the panel's send and invite buttons. setDetails updates the send button from the cooldown and
 * requests the list through GET_CARGO_APPLY_DO, while setLog rebuilds the rows from
 * friendController's list. Row buttons are told apart by the buttonKey given at creation, panel
 * buttons by reference. Sending starts a cooldown of type 1001 on the player controller, and
 * judgeRefreshBtn reads it to enable or disable the send button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.copy;
using com.bridano.v2.social;
using com.bridano.v2.character;
namespace CyviDor
{
    public class GangAssitWrapper : UIWrapper ,IUIButtonWrapperEventListener,IPopupEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnInvite;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Row wrappers created in m_MyGrid; entry n of the list is the grid item at index n.
        /// </summary>
        protected List<GangAssitMemberWraper> m_mySelectList;
        public UIImageButtonWrapper m_btnSend;

        protected override void   onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose,false,destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_btnInvite,false,destroy);
            m_btnInvite = null;
            UIWrapperHelper.instance.dispose(m_mySelectList,false,destroy);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnSend, false, destroy);
            m_btnSend = null;
           
        }

        protected override void onInitWrapper()
        {           
            base.onInitWrapper();
            m_mySelectList = new List<GangAssitMemberWraper>();
            m_btnSend.addListener(this);
            m_btnInvite.addListener(this);
        }


        public void onClickPopUpMenu(PopbtnInfo info)
        {
            // Only popup entries of type 1 are handled, passing the entry to
            // RoleUtility.processClickNickName.
            if(info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }

        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Row buttons are matched by buttonKey before panel buttons are compared; both row
            // keys carry the player id as param.
            if (wrapper.buttonKey.Equals("assit"))
            {
                int charid = (int)wrapper.getParam();

                ApplicationFacade.getInstance().SendNotification("TRY_CARGO_ASSIT", charid);

            }
            else if(wrapper.buttonKey.Equals("check"))
            {
                int charid = (int)wrapper.getParam();
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, charid.ToString());
            }
            else if(wrapper.Equals(m_btnSend))
            {
                ApplicationFacade.getInstance().SendNotification("BROADCAST_CARGO_APPLY_DO", 0);
                // After the broadcast the cooldown entry is created if missing and its remaining
                // time set from the first int of const config 61, so judgeRefreshBtn disables the
                // button while that value is above 0.
                ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(61);
                ClientCDInfo cdinfo = AppCC.instance.myPlayerController.getCDInfo(1001);
                if(cdinfo == null)
                {
                    cdinfo = new ClientCDInfo();
                    cdinfo.cdtype = 1001;
                }
                cdinfo.lefttime = constData.getFirstIntValue();                
                AppCC.instance.myPlayerController.addCDInfo(cdinfo);
                this.judgeRefreshBtn();
            }
            else if(wrapper.Equals(m_btnInvite))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_SIMPLE_FRIEND", FriendSimpleMediator.SHIP);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        public void reset()
        {
            this.resetScroll();
        }


        /// <summary>
        /// Reads cooldown 1001 once; no entry counts as 0. Example: lefttime 30 disables the button
        /// and labels it with string 801 formatted with 30, while 0 or less enables it with string
        /// 802. The label changes only when this is called again.
        /// </summary>
        public void judgeRefreshBtn()
        {
            ClientCDInfo cdinfo = AppCC.instance.myPlayerController.getCDInfo(1001);
            int lastTime = 0;
            if(cdinfo != null)
            {
                lastTime = cdinfo.lefttime;
            }
            if(lastTime <= 0)
            {
                m_btnSend.isEnabled = true;
                m_btnSend.m_imageLabel.text = LanguageConfig.instance.getCommonString(802);
            }
            else
            {
                m_btnSend.isEnabled = false;
                m_btnSend.m_imageLabel.text = LanguageConfig.instance.getCommonString(801,lastTime);
            }
        }

        public void refreshFriendState()
        {
           // Only visible rows rerun updateState; unused pooled rows are skipped.
           foreach(GangAssitMemberWraper wrap in m_mySelectList)
           {
               if(!wrap.visible)
                   continue;

               wrap.updateState();
           }
        }
        public void resetScroll()
        {
            m_ScrollWrapper.scrollToTop(true);
            m_MyGrid.deactiveItems();
        }
       
        public void setDetails()
        {
            judgeRefreshBtn();
            this.resetScroll();
            ApplicationFacade.getInstance().SendNotification("GET_CARGO_APPLY_DO");
        }

        public void setLog()
        {
            List<ClientCargoApplyInfo> itemList = AppCC.instance.friendController.getCargoApplyList();
            // An empty list with an enabled send button calls notifyClickButton on it; once a send
            // has started the cooldown and judgeRefreshBtn has disabled the button, this check
            // does not fire.
            if(itemList.Count == 0)
            {
                if(m_btnSend.isEnabled)
                {
                    m_btnSend.notifyClickButton(true);
                }
            }
            this.resetScroll();
            int childIndex = 0;
            for(int i = 0,len = itemList.Count; i < len;i ++)
            {
                GangAssitMemberWraper wrap = null;
                GameObject tempItem = null;
                // New rows register this wrapper on both buttons and get the keys
                // onUIButtonWrapperClick checks; reused rows already have them.
                if(childIndex >= m_mySelectList.Count)
                {
                    tempItem = m_MyGrid.createItem();
                    wrap = tempItem.GetComponent<GangAssitMemberWraper>();
                    wrap.m_btnOK.addListener(this);
                    wrap.m_btnOK.buttonKey = "assit";
                    wrap.m_btnCheck.addListener(this);
                    wrap.m_btnCheck.buttonKey = "check";
                    m_mySelectList.Add(wrap);
                }
                else
                {
                    wrap = m_mySelectList[childIndex];
                }
                // Backgrounds alternate by position: even rows use create-hengB, odd rows
                // create-hengA.
                if(childIndex % 2 == 0)
                {
                    wrap.m_bgSp.spriteName = "create-hengB";
                }
                else
                {
                    wrap.m_bgSp.spriteName = "create-hengA";
                }
                m_MyGrid.activeItemAt(i);
                wrap.setDetails(itemList[i]);
                childIndex ++;
            }


        }
    }
}
