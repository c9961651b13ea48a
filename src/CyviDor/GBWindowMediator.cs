/*
 * Drives the window prefab "GBWindowPF", whose GBWindowView holds four panels: island, invite,
 * award and TvT. An open notification records the panel to show in m_index, plus a contest id for
 * island and invite. If the window is visible, it refreshes in place through reset and initData.
 * Otherwise it shows the mediator by its name, and the doPrepareWindow and doShowWindowInner
 * overrides perform the same reset and initData. Team, activity and rank notifications update
 * whichever panel is visible or hide the window. Most of them are ignored while the window is
 * hidden. doHideWindowInner uses the last m_index to stop the invite or TvT timer.
 */
using System;
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;
using com.bridano.v2.activity;
using com.bridano.v2.copy;
using com.bridano.v2.gang;
using com.bridano.v2.social;

namespace CyviDor
{
    public class GBWindowMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private GBWindowView m_view;
        /// <summary>
        /// These panel indices are also the tweener queue index played by initData.
        /// </summary>
        public static int INDEX_ISLAND = 2;
        public static int INDEX_INVITE = 3;
        public static int INDEX_AWARD = 4;
        public static int INDEX_TVT=5;
        /// <summary>
        /// Holds the last panel opened. It persists after the window hides so doHideWindowInner
        /// knows which panel's timer to stop.
        /// </summary>
        protected int m_index;
        /// <summary>
        /// Set by OPEN_GB_ISLAND and OPEN_GB_INVITE, and read by initData for the island and invite
        /// panels.
        /// </summary>
        private int m_contestid;
        /// <summary>
        /// Passed to showAward whenever the award panel opens.
        /// </summary>
        private int m_awardType = GBAwardWrapper.GANG;

        /// <summary>
        /// The mediator name is the one passed to GameFunction.showMediator below; the prefab name
        /// is also the tweener queue name in initData.
        /// </summary>
        public GBWindowMediator()
            : base("GB_WINDOW_MEDIATOR", "GBWindowPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
            // Every later call goes through this view component, so the prefab root must carry a
            // GBWindowView.
            m_view = view.GetComponent<GBWindowView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // Each name added here has a branch in handleNotificationInner. TRY_CREATE_TVT,
            // MY_TEAM_INFO_NOTI and the open requests also act while the window is hidden.
            listInnerNotifies.Add("OPEN_GB_AWARD");
            listInnerNotifies.Add("OPEN_GB_ISLAND");
            listInnerNotifies.Add("OPEN_GB_INVITE");
            listInnerNotifies.Add("OPEN_TVT_INVITE");
            listInnerNotifies.Add("TRY_CREATE_TVT");
            listInnerNotifies.Add("GB_SINGLE_INFO_NOTI");
            listInnerNotifies.Add("MY_GB_INFO_NOTI");
            listInnerNotifies.Add("OTHER_JOIN_TEAM_NOTI");
            listInnerNotifies.Add("CHAR_PUBLIC_INFO_NOTI");
            listInnerNotifies.Add("EXIT_TEAM_NOTI");
            listInnerNotifies.Add("DISMISS_TEAM_NOTI");
            listInnerNotifies.Add("MY_TEAM_INFO_NOTI");
            listInnerNotifies.Add("BACK_ONLINE_NOTI");
            listInnerNotifies.Add("ACITIVITY_NOTI");
            listInnerNotifies.Add("ACTIVITY_RUN_COUNT_DOWN");
            listInnerNotifies.Add("ACTIVITY_RUN_COUNT_DOWN_END");
            listInnerNotifies.Add("ACTIVITY_PREPER_COUNT_DOWN");
            listInnerNotifies.Add("ACTIVITY_PREPER_COUNT_DOWN_END");
            listInnerNotifies.Add("SELECT_SIMPLE_FRIEND");
            
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_GB_AWARD"))
            {
                // GBView's award button posts this notification.
                m_index = INDEX_AWARD;
                if (isWindowVisibled())
                {
                    // A visible window has already been shown, so the panel swap is done here by
                    // hiding all panels and rerunning initData.
                    m_view.reset();
                    initData();
                }
                else
                {
                    GameFunction.showMediator("GB_WINDOW_MEDIATOR");
                }
            }
            else if (notification.Name == "SELECT_SIMPLE_FRIEND")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The body must be a ClientFriendInfo; the direct cast throws on any other type.
                ClientFriendInfo info = (ClientFriendInfo)notification.Body;
                TeamMediator.teamInviteFriend(info);
            }
            else if (notification.Name.Equals("OPEN_GB_ISLAND"))
            {
                // The body must be a boxed int; unboxing any other type throws.
                m_contestid = (int)notification.Body;
                m_index = INDEX_ISLAND;
                if (isWindowVisibled())
                {
                    m_view.reset();
                    initData();
                }
                else
                {
                    GameFunction.showMediator("GB_WINDOW_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("OPEN_TVT_INVITE"))
            {
                m_index = INDEX_TVT;
                if (isWindowVisibled())
                {
                    m_view.reset();
                    initData();
                }
                else
                {
                    GameFunction.showMediator("GB_WINDOW_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("OPEN_GB_INVITE"))
            {
                m_contestid = (int)notification.Body;
                m_index = INDEX_INVITE;
                if (isWindowVisibled())
                {
                    m_view.reset();
                    initData();
                }
                else
                {
                    GameFunction.showMediator("GB_WINDOW_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("TRY_CREATE_TVT"))
            {
                // Needs an alive activity of the GangBattle type. If there is none, a prompt
                // appears and no team is created.
                ClientActivityInfo clientInfo = AppCC.instance.mailController.getAliveActivityBy(kActivityType.enmActivityType_GangBattle);
                if (clientInfo == null)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2687), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                else if (clientInfo.state == 1)
                {
                    return;
                }
                ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(144);
                // The team id is the first value of const config 144 and is sent with
                // CREATE_TEAM_DO.
                int id = constData.getValueBy(0);
                ApplicationFacade.getInstance().SendNotification("CREATE_TEAM_DO", id);
            }
            else if (notification.Name.Equals("MY_GB_INFO_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Only the award panel reacts to this notification.
                if (m_view.m_awardWrapper.visible)
                {
                    m_view.m_awardWrapper.updateGangRank();
                }
            }
            else if (notification.Name.Equals("GB_SINGLE_INFO_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The island panel loads the rank list for this id. The award panel refreshes only
                // for negative ids: an id of -1 refreshes it, while an id of 5 does nothing.
                int id = (int)notification.Body;
                if (m_view.m_islandWrapper.visible)
                {
                    m_view.m_islandWrapper.setRankList(id);
                }
                else if (m_view.m_awardWrapper.visible&&id<0)
                {
                    m_view.m_awardWrapper.updateGangRank();
 
                }
            }
            else if (notification.Name.Equals("ACITIVITY_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Activity changes refresh only the island panel's details.
                if (m_view.m_islandWrapper.visible)
                {
                    m_view.m_islandWrapper.updateDetails();
                }
            }
            else if (notification.Name.Equals("ACTIVITY_RUN_COUNT_DOWN") || notification.Name.Equals("ACTIVITY_RUN_COUNT_DOWN_END")
                        || notification.Name.Equals("ACTIVITY_PREPER_COUNT_DOWN") || notification.Name.Equals("ACTIVITY_PREPER_COUNT_DOWN_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // All four countdown notifications carry an activity id.
                int actId = (int)notification.Body;
                if (m_view.m_islandWrapper.visible)
                {
                    int id = m_view.m_islandWrapper.getCurActID();
                    // Countdowns for other activities are ignored, so only the island panel's own
                    // activity redraws its countdown.
                    if (id != actId)
                    {
                        return;
                    }
                    m_view.m_islandWrapper.updateCD();
                }
               
            }
            else if (notification.Name.Equals("OTHER_JOIN_TEAM_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_inviteWrapper.visible)
                {
                    // Another player joining refreshes the invite panel's ready state.
                    m_view.m_inviteWrapper.setFight();
                }
            }
            else if (notification.Name.Equals("CHAR_PUBLIC_INFO_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The body is read with as, and only the invite panel uses the role looked up by
                // char id and zone id.
                GetCharVO vo = notification.Body as GetCharVO;
                if (m_view.m_inviteWrapper.visible)
                {
                    RoleData roleData = AppCC.instance.roleDataController.getFirstRole(vo.charId, vo.zoneId);
                    m_view.m_inviteWrapper.setOther(roleData);
                }
            }
            else if (notification.Name.Equals("BACK_ONLINE_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Coming back online closes the window only while the invite panel is shown.
                if (m_view.m_inviteWrapper.visible)
                {
                    hideWindow();
                }
            }
            else if (notification.Name.Equals("EXIT_TEAM_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Leaving a team closes the invite panel, but keeps the TvT panel open and
                // refreshes its state.
                if (m_view.m_inviteWrapper.visible)
                {
                    hideWindow();
                }
                else if(m_view.m_tvtWrapper.visible)
                {
                    m_view.m_tvtWrapper.updateState();
                }
            }
            else if (notification.Name.Equals("DISMISS_TEAM_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                if (m_view.m_tvtWrapper.visible)
                {
                    // The body is a battle id.
                    int battleId = (int)notification.Body;
                    BattleConfigData battleData = CDMC.instance.getData(82, battleId) as BattleConfigData;
                    if (battleData == null)
                    {
                        return;
                    }
                    // Only dismissal of a GB-type battle closes the TvT panel; a missing battle
                    // config leaves it open.
                    if (battleData.getFightType() == (int)com.bridano.v2.team.kBattleType.GB)
                    {
                        hideWindow();
                    }
                }

            }
            else if (notification.Name.Equals("MY_TEAM_INFO_NOTI"))
            {
                // Runs whether or not the window is visible; with no team, nothing happens.
                MessageMyTeamInfoChangeNoti info = AppCC.instance.teamController.getMyTeam();
                if (info == null)
                {
                    return ;
                }
                BattleConfigData battleData = CDMC.instance.getData(82, info.battleid) as BattleConfigData;
                if (!isWindowVisibled())
                {
                    // While hidden, a team in a TVT battle opens the TvT panel through
                    // OPEN_TVT_INVITE, which returns to this handler.
                    if (battleData.getFightType() == (int)com.bridano.v2.team.kBattleType.TVT)
                    {
                        SendNotification("OPEN_TVT_INVITE");
                    }
                }
                else
                {
                    if (m_view.m_tvtWrapper.visible)
                    {
                        // While the TvT panel is visible, both GB and TVT team battles refresh its
                        // state.
                        if (battleData.getFightType() == (int)com.bridano.v2.team.kBattleType.GB || battleData.getFightType() == (int)com.bridano.v2.team.kBattleType.TVT)
                        {
                            m_view.m_tvtWrapper.updateState();
                        }
                    }
                }
            }
        }


        protected override void doPrepareWindow()
        {
            // Hides and resets every panel before showing, so only the panel chosen by initData
            // ends up filled.
            m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected override void doHideWindowInner()
        {
            // Only the invite and TvT panels have timers and events that must be stopped when the
            // window hides.
            if (m_index == INDEX_INVITE)
            {
                m_view.m_inviteWrapper.m_timer.Stop();
                m_view.m_inviteWrapper.removeEvent();
            }
            else if (m_index == INDEX_TVT)
            {
                m_view.m_tvtWrapper.m_timer.Stop();
                m_view.m_tvtWrapper.removeEvent();
            }
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Dropped after the base teardown; no view call is valid after this.
            m_view = null;
        }

        protected void initData()
        {
            // m_index picks one panel. For example, INDEX_AWARD shows the award list for
            // m_awardType.
            if(m_index==INDEX_AWARD)
            {
                m_view.m_awardWrapper.showAward(m_awardType);
            }
            else if (m_index == INDEX_INVITE)
            {
                m_view.m_inviteWrapper.setReady(m_contestid);
            }
            else if (m_index == INDEX_ISLAND)
            {
                // The island panel needs setDetails for the contest before getRankList.
                m_view.m_islandWrapper.setDetails(m_contestid);
                m_view.m_islandWrapper.getRankList();
            }
            else if(m_index==INDEX_TVT)
            {
                m_view.m_tvtWrapper.updateState();
            }
            // Plays queue m_index of "GBWindowPF"; for example, the island panel plays queue 2.
            UITweenerWrapperManager.instance.playTweenerQueue("GBWindowPF", m_index, null, false, null, null, false, false);
        }

        protected override void addEvent()
        {
            // Only the award and island close buttons are registered here, and removeEvent
            // unregisters the same two.
            m_view.m_awardWrapper.m_btnClose.addListener(this);
            m_view.m_islandWrapper.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_awardWrapper.m_btnClose.removeListener(this);
            m_view.m_islandWrapper.m_btnClose.removeListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Every registered button is a close button, so any click hides the window.
            hideWindow();
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
          
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
          
        }


    }
}
