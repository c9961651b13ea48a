/*
 * Team window holding three panels — team list, my team and create team — with at most one visible
 * at a time. showWrapper hides all three, records the code in m_showType, then shows and refreshes
 * the chosen panel and sets the help label to common string 1820, 1821 or 1822. reset resets each
 * panel, hides them and sets m_showType to 0, a value that matches none of the codes.
 * updateMyTeam, refreshTeamList and setListPveCount forward a refresh to one panel without
 * changing which panel is visible.
 */
using CyviDor;

using com.bridano.v2.copy;
using com.bridano.v2.item;
using com.bridano.v2;
using PureMVC.Interfaces;
using UnityEngine;
namespace CyviDor
{
    class TeamView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Panel codes compared with m_showType in showWrapper; 0 means no panel.
        /// </summary>
        public static int LIST = 1;
        public static int MY = 2;
        public static int CREATE = 3;

        public UIImageButtonWrapper m_btnClose;
        public MyTeamWrapper m_myTeamWrapper;
        public TeamListWrapper m_teamListWrapper;
        public CreateTeamWrapper m_createWrapper;
        public UILabelWrapper m_helpLabel;

        /// <summary>
        /// Last code passed to showWrapper, or 0 after reset.
        /// </summary>
        [HideInInspector]
        public int m_showType;

        [HideInInspector]
        public int m_fightType;


        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            
            UIWrapperHelper.instance.dispose(m_teamListWrapper, false, destroy);
            m_teamListWrapper = null;
            UIWrapperHelper.instance.dispose(m_helpLabel, false, destroy);
            m_helpLabel = null;
            UIWrapperHelper.instance.dispose(m_myTeamWrapper, false, destroy);
            m_myTeamWrapper = null;
            UIWrapperHelper.instance.dispose(m_createWrapper, false, destroy);
            m_createWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            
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



        public void hideAllWrapper()
        {
            // With every panel hidden, the help text falls back to the list text, 1820.
            m_teamListWrapper.hide();
            m_myTeamWrapper.hide();
            m_createWrapper.hide();

            m_helpLabel.text = LanguageConfig.instance.getCommonString(1820);
        }

        public void reset()
        {
            m_teamListWrapper.reset();
            m_myTeamWrapper.reset();
            // Each panel resets before hideAllWrapper, and m_showType is cleared last.
            m_createWrapper.reset();
            hideAllWrapper();
            m_showType = 0;
        }

        public void showWrapper(int showType)
        {
            m_showType = showType;
            // All panels hide before the code is checked, so a code other than LIST, CREATE or MY
            // leaves the window with no panel visible.
            m_teamListWrapper.hide();
            m_myTeamWrapper.hide();
            m_createWrapper.hide();
            if (m_showType == LIST)
            {
                m_teamListWrapper.show();
                m_teamListWrapper.updateTeamList();
                m_helpLabel.text = LanguageConfig.instance.getCommonString(1820);
            }
            else if(m_showType == CREATE)
            {

                m_createWrapper.show();
                m_createWrapper.updateDetails();
                m_helpLabel.text = LanguageConfig.instance.getCommonString(1821);
            }
            else if (m_showType == MY)
            {
                MessageMyTeamInfoChangeNoti teamInfo = ApplicationControllerCenter.instance.teamController.getMyTeam();
                // With no team, the method returns with every panel hidden, but m_showType is
                // still MY.
                if (teamInfo == null)
                {
                    return;
                }
                // The team's battle from table 82 supplies the max player count passed to
                // setMemberCount, before updateDetails fills in the members.
                BattleConfigData curBattle = ConfigDataManagerCenter.getInstance().getData(82, teamInfo.battleid) as BattleConfigData;
                m_myTeamWrapper.show();
                m_myTeamWrapper.setMemberCount(curBattle.getMaxPlayerCount());
                m_myTeamWrapper.updateDetails();
                m_myTeamWrapper.m_btnInviteWorld.isEnabled = true;
                m_helpLabel.text = LanguageConfig.instance.getCommonString(1822);
                // Chat in the my-team panel is scrolled to its newest line whenever this panel is
                // opened.
                m_myTeamWrapper.m_chatWrapper.m_ScrollWrapper.scrollToBottom(true);
            }    
        }

        public void updateMyTeam()
        {
            m_myTeamWrapper.updateDetails();
        }

        public void refreshTeamList()
        {
            m_teamListWrapper.updateTeamList();
        }

        /// <summary>
        /// Forwards to the list panel's updateTeamInfo; the visible panel is not changed.
        /// </summary>
        public void setListPveCount()
        {
            m_teamListWrapper.updateTeamInfo();
        }
    }
}
