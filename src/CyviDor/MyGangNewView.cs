/*
 * Shows a gang window with five panels: overview, members, apply, log and house. Toggle buttons
 * carry integer tab ids, and onInitWrapper attaches those ids, so it must run before reset, a
 * click or any badge update reads them back. m_showType records the open tab. reset and a toggle
 * click hide every panel, show one, and mark its toggle through setCheck. updateDetails,
 * updateMember and setMemberInfo refresh only the panel that is open. setToggleState and
 * setHouseCanDo keep the badge icons on the apply and house toggles current.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gang;
using com.bridano.v2.character;

namespace CyviDor
{
    /// <summary>
    /// Gang window with five tabs; tab ids come from toggle object names after the "btn" prefix.
    /// </summary>
    class MyGangNewView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Holds one of the five tab ids below. It starts at 0 until reset runs, so before that no
        /// tab counts as open, and the first click on any toggle passes the same-tab check.
        /// </summary>
        [HideInInspector]
        public int m_showType;

        /// <summary>
        /// These ids must match the digits in the toggle object names. For example, "btn2" parses
        /// to 2 and opens MEMBER. The ids are static fields rather than constants, so they are
        /// compared by value with ==.
        /// </summary>
        public static int TOTLE = 1;
        public static int MEMBER = 2;
        public static int APPLY = 3;
        public static int LOG = 4;
        public static int HOUSE = 5;

        public UIImageButtonWrapper m_btnClose;

        public GangTotleWrapper m_TotleWrapper;

        public GangMemberWrapper m_MemberWrapper;

        public GangMemberApplyWrapper m_ApplyWrapper;

        public MyGangLogWrapper m_logWrapper;

        public MyGangHouseWrapper m_houseWrapper;

        /// <summary>
        /// The ids are read from these toggles' object names in onInitWrapper, and each toggle is
        /// set up there as a listener, so the list must be assigned before initialization.
        /// </summary>
        public List<UIImageButtonWrapper> m_toggleList;

        /// <summary>
        /// Each child wrapper, including every toggle, is disposed and then nulled, so any later
        /// call such as reset or updateDetails would find null fields.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_TotleWrapper, false, destroy, true);
            m_TotleWrapper = null;

            UIWrapperHelper.instance.dispose(m_MemberWrapper, false, destroy, true);
            m_MemberWrapper = null;

            UIWrapperHelper.instance.dispose(m_ApplyWrapper, false, destroy, true);
            m_ApplyWrapper = null;
            UIWrapperHelper.instance.dispose(m_houseWrapper, false, destroy, true);
            m_houseWrapper = null;

            UIWrapperHelper.instance.dispose(m_logWrapper, false, destroy, true);
            m_logWrapper = null;

            UIWrapperHelper.instance.dispose(m_toggleList, false, destroy, true);
            m_toggleList = null;
        }

        protected override void onInitWrapper()
        {

            base.onInitWrapper();
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                // Names must be "btn" followed by an integer, such as "btn3"; any other name
                // throws.
                string uiname = wrapper.name.Substring("btn".Length);

                int type = int.Parse(uiname);

                // The id is stored boxed and cast back with (int) in setToggleState,
                // setHouseCanDo, setCheck and the click handler.
                wrapper.setParam(type);
                wrapper.addListener(this);
                // This key sends toggle clicks into the tab-switching branch of
                // onUIButtonWrapperClick.
                wrapper.buttonKey = "toggle";
            }
            // The auto-join button shares this listener. It has no "toggle" key and is matched by
            // reference equality in the click handler instead.
            m_ApplyWrapper.m_btnCheckNotice.addListener(this);
        }

        #region public
        public void reset()
        {
            // Reset always returns to the overview tab and hides the other panels.
            m_showType = TOTLE;
            m_TotleWrapper.show();
            m_TotleWrapper.setDetails();

            // Called before the other panels are hidden, so the overview toggle's highlight
            // matches m_showType.
            setCheck(m_showType);
            m_MemberWrapper.hide();
            m_logWrapper.hide();
            m_ApplyWrapper.hide();
            m_houseWrapper.hide();
            setToggleState();
            setHouseCanDo();
        }

        public void setToggleState()
        {
            // myInfo is dereferenced without a check, so the player must be in the local member
            // list.
            ClientGangMemberInfo myInfo = AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);

            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                int type = (int)wrapper.getParam();
                if (type == APPLY)
                {
                    // Only Leader and High jobs see the apply tab; its icon marks pending
                    // requests.
                    if (myInfo.job == kGangJobType.GangJobType_Captain
                        || myInfo.job == kGangJobType.GangJob_High)
                    {
                        // Count is read directly, so the controller must return a list here, even
                        // if it is empty.
                        List<ClientApplyMemberInfo> members = AppCC.instance.gangController.getApplyMemberList();
                        if (members.Count > 0)
                        {
                            // One or more pending requests shows the badge, and zero hides it.
                            wrapper.m_btnIconSP.show();
                        }
                        else
                        {
                            wrapper.m_btnIconSP.hide();
                        }
                        wrapper.show();
                    }
                    else
                    {
                        wrapper.hide();
                    }
                    // Stops at the first APPLY toggle; only one is expected.
                    break;
                }
                
            }
        }

        public void setHouseCanDo()
        {
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                int type = (int)wrapper.getParam();
                if (type == HOUSE)
                {
                    // The badge follows whatever the UI controller reports about house upgrades.
                    // It is recomputed on every call rather than cached.
                    bool state = AppCC.instance.uiController.canGangHouseUpGrade();
                    if (state)
                    {
                        wrapper.m_btnIconSP.show();
                    }
                    else
                    {
                        wrapper.m_btnIconSP.hide();
                    }
                    // Only the first toggle with the HOUSE id gets a badge update.
                    break;
                }

            }
        }

        public void updateDetails()
        {
            // The log tab has no branch here, so updateDetails refreshes only its badges while it
            // is open.
            if (m_showType == MEMBER)
            {
                setMemberInfo();
            }
            else if (m_showType == TOTLE)
            {
                setTotleDetails();
            }
            else if(m_showType == HOUSE)
            {
                m_houseWrapper.updateDetails();
            }
            else if (m_showType == APPLY)
            {
                m_ApplyWrapper.setCheckState();
            }

            // Toggle badges are refreshed whatever tab is active, since a change can affect either
            // badge.
            setToggleState();
            setHouseCanDo();
        }

        public void setApplyList()
        {
            // The apply list is drawn only while that tab is open; otherwise it waits for the next
            // tab switch.
            if (m_showType == APPLY)
            {
                m_ApplyWrapper.setMemberInfo();
            }
        }

        public void setTotleDetails()
        {
            m_TotleWrapper.setDetails();
        }

        public void updateMember()
        {
            if (m_showType == MEMBER)
            {
                m_MemberWrapper.updateMemberState();
            }
        }

        public void setMemberInfo()
        {
            if (m_showType == MEMBER)
            {
                m_MemberWrapper.setMemberInfo();
            }
        }

        /// <summary>
        /// Shows the highlight only on the toggle whose id equals type. For example, setCheck(3)
        /// highlights APPLY and hides the other four. A type that matches no toggle hides every
        /// highlight.
        /// </summary>
        public void setCheck(int type)
        {
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                int key = (int)(wrapper.getParam());
                if (key.Equals(type))
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }

            }
        }
        #endregion

        #region IUIImageButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("toggle"))
            {
                int type = (int)wrapper.getParam();
                // Clicking the tab that is already open does nothing, so its data is not fetched
                // again.
                if (type == m_showType)
                {
                    return;
                }

                // The highlight moves before m_showType changes. The comparisons below then use
                // the new id.
                setCheck(type);

                m_showType = type;

                // All panels are hidden before the chosen one is shown, so only one is visible.
                m_TotleWrapper.hide();
                m_MemberWrapper.hide();
                m_ApplyWrapper.hide();
                m_logWrapper.hide();
                m_houseWrapper.hide();

                if (m_showType == TOTLE)
                {
                    m_TotleWrapper.show();
                    m_TotleWrapper.setDetails();
                }
                else if (m_showType == MEMBER)
                {
                    
                    m_MemberWrapper.show();
                    setMemberInfo();
                }
                else if (m_showType == APPLY)
                {
                    // The apply panel is reset before it is shown, so it is cleared before the new
                    // list request goes out.
                    m_ApplyWrapper.reset();
                    m_ApplyWrapper.show();
                    m_ApplyWrapper.setCheckState();

                    // The apply list is requested fresh, and setApplyList fills it when
                    // APPLY_GANG_MEMBER_NOTI arrives.
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_APPLY_GANG_MEMBER_DO);

                }
                else if (m_showType == LOG)
                {
                    m_logWrapper.show();
                    // The log panel is reloaded every time the tab is opened, rather than keeping
                    // its last contents.
                    m_logWrapper.setDetails();
                }
                else if (m_showType == HOUSE)
                {
                    m_houseWrapper.show();
                    // The house panel is refreshed on every switch to it. updateDetails calls the
                    // same method while the house tab is open.
                    m_houseWrapper.updateDetails();
                }



            }
            else if(wrapper.Equals(m_ApplyWrapper.m_btnCheckNotice))
            {
                // The param is the current auto-join state: 0 turns AutoJoin on, any other value
                // clears the flag to 0. This is a toggle.
                int key = (int)wrapper.getParam();
                
                MessageChangeGangSettingRequest notice = new MessageChangeGangSettingRequest();

                AttrKeyValue attr = new AttrKeyValue();
                // The enum key is cast to int because AttrKeyValue stores plain integer pairs.
                attr.key = (int)kGangSetting.kGangSetting_AutoJoin;
                if (key == 0)
                {
                    attr.value = 1;
                }
                else
                {
                    attr.value = 0;
                }
                // Only the flag attribute is sent; the view updates once the server answers.
                notice.gang_setting.Add(attr);

                // The whole request object travels as the notification body for the SET_GANG_DO
                // handler.
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SET_GANG_DO, notice);
            }

        }

        /// <summary>
        /// Double clicks are ignored. The empty method exists only to satisfy
        /// IUIButtonWrapperEventListener.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        /// <summary>
        /// Presses are ignored. Tabs change only in the click handler.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion
    }
}
