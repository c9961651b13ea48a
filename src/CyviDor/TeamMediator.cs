/*
 * Mediates a full-screen team window. It listens for team, count, connection and chat
 * notifications, keeps the view's team-list, my-team and create panels in step with controller
 * data, and turns user actions into request notifications such as CREATE_TEAM_DO,
 * JOIN_COPY_TEAM_DO and EXIT_TEAM_DO. Open requests first store m_fightType and m_showType, then
 * either show the mediator or, if it is already visible, rerun initData, which pushes both values
 * into the view. Most update notifications are dropped while the window is hidden. Prompts raised
 * here come back through onPromptResponse, which routes them by the type of their param.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    // ======================================================================
    public class TeamMediator : BaseFullScreenApplicationViewMediator,IPromptEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set in doInitUIs from the window's GameObject and cleared in doDestroyWindowInner, so
        /// code that can run after destruction checks it for null first.
        /// </summary>
        private TeamView m_view;
        /// <summary>
        /// Panel to show next, one of the TeamView panel constants; initData passes it to
        /// showWrapper. It keeps its last value when an open request carries neither an int nor a
        /// string body.
        /// </summary>
        private int m_showType =0;
        /// <summary>
        /// Fight type the window was opened for. It is copied into the view and list panel by
        /// initData, and together with the stored copy ids it decides where closing the window
        /// returns to.
        /// </summary>
        private int m_fightType = 0;
        /// <summary>
        /// Cleared in doHideWindowInner. Only a positive value makes a close or quit go to
        /// OPEN_COPY_DETAILS instead of hiding the window.
        /// </summary>
        private int m_eliteMainCopyID = 0;     //从主线普通进入的  返回
        /// <summary>
        /// Field id from TRY_WEAPON_TEAM_COPY. It is looked up again when a pack-check prompt is
        /// confirmed, and it is cleared on hide.
        /// </summary>
        private int m_xiuXIngCopyID=0;        // 从修行进入的

        /// <summary>
        /// Cached on the first call to tryCreateWeaponCopy and never reset by hide, so every later
        /// creation request reuses the same battle id.
        /// </summary>
        private int m_createxiuxingBattleID = 0;    //默认值  0   
        /// <summary>
        /// Copy id taken from the trial field config. It is sent together with
        /// m_createxiuxingBattleID in CREATE_COPY_TEAM_DO.
        /// </summary>
        private int m_createxiuXIngCopyID = 0;  
        /// <summary>
        /// Registers under "TEAM_MEDIATOR", the name that GameFunction.showMediator uses in this
        /// file to open the window, with the prefab name "TeamPF".
        /// </summary>
        public TeamMediator()
            : base("TEAM_MEDIATOR", "TeamPF")
        {
        }

        /// <summary>
        /// One value object reused by every join attempt: the key holds the team id and the value
        /// holds the copy id. It is created lazily on the first join.
        /// </summary>
        private KeyValueVO m_joinvo;

        /// <summary>
        /// Only grabs the TeamView component. Wrappers and buttons are reached through it later in
        /// addEvent and initData.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<TeamView>();
        }

        /// <summary>
        /// Each name added here is dispatched by handleNotificationInner; a name left out of this
        /// list never reaches that handler.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_TEAM_VIEW");

            listInnerNotifies.Add("OPEN_MY_TEAM_VIEW");
            listInnerNotifies.Add("TRY_SECRET_TEAM_COPY");
            listInnerNotifies.Add("TRY_ELITE_MAIN_TEAM_COPY");
            listInnerNotifies.Add("TRY_WEAPON_TEAM_COPY");//试炼

            listInnerNotifies.Add("TEAM_LIST_NOTI");

            listInnerNotifies.Add("TEAM_LIST_DELETE_NOTI");

            listInnerNotifies.Add("MY_TEAM_INFO_NOTI");
            listInnerNotifies.Add("BACK_TO_MY_TEAM");

            listInnerNotifies.Add("PVE_COUNT_NOTI");

            listInnerNotifies.Add("EXIT_TEAM_NOTI");

            listInnerNotifies.Add("SELECT_SIMPLE_FRIEND");
            listInnerNotifies.Add("CHAT_TEAM_INVATE_CLICK");

            listInnerNotifies.Add("COPY_TEAM_INVITE_CHATBOX_END");
            listInnerNotifies.Add("ME_JOIN_TEAM_NOTI");

            listInnerNotifies.Add("TRY_ADD_PVE_COUNT");

            listInnerNotifies.Add("DAY_LIMIT_NOTI");

            listInnerNotifies.Add("RECEIVE_CHAR_FIGHT_INFO");

            listInnerNotifies.Add("BACK_ONLINE_NOTI");

            listInnerNotifies.Add("NOTICE_UPDATE");

            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");

            listInnerNotifies.Add("DISCONNEST_ONLINE_NOTI");

            listInnerNotifies.Add("SET_TEAM_SECRET_BEI_END");

            listInnerNotifies.Add("RESET_GAME_NOTI");
        }

        /// <summary>
        /// A single if/else chain keyed on the notification name. Only the first matching branch
        /// runs.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_TEAM_VIEW"))
            {
                m_fightType = 2;
                // The body may arrive as an int or as a numeric string. A string that is not a
                // number makes int.Parse throw.
                if (notification.Body is int)
                {
                    m_showType = (int)notification.Body;
                }
                else if (notification.Body is string)
                {
                    m_showType =  int.Parse((string)notification.Body);
                }

                // If the window is hidden, showing the mediator brings it up. If it is already
                // visible, the new fight type and panel are applied at once through initData.
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("TEAM_MEDIATOR");
                }
                else
                {
                    initData();
                }
            }

            else if (notification.Name.Equals("RESET_GAME_NOTI"))
            {
                //销毁自己的队伍
                AppCC.instance.teamController.destoryMyTeam();
                // The team is destroyed even when the window is hidden; only the hide depends on
                // visibility.
                if (isWindowVisibled())
                {
                    hideWindow();
                }
            }


            else if (notification.Name.Equals("DISCONNEST_ONLINE_NOTI"))
            {

                // On a disconnect the local team is dropped only when a team id above zero exists.
                int myTeamID = AppCC.instance.teamController.getMyTeamID();
                if (myTeamID > 0)
                {
                    AppCC.instance.teamController.destoryMyTeam();
                }

                if (isWindowVisibled())
                {
                    // The panels are hidden before the window so that none is left active when the
                    // window opens again.
                    m_view.hideAllWrapper();
                    hideWindow();
                }
            }


            else if (notification.Name.Equals("OPEN_MY_TEAM_VIEW"))
            {
                 // Unlike OPEN_TEAM_VIEW, the body must be a boxed int here; a string body makes
                 // this cast throw.
                 m_fightType = (int)notification.Body;
                 // Forces the my-team panel, whatever panel was last shown.
                 m_showType = TeamView.MY;
                 if (!isWindowVisibled())
                 {
                     GameFunction.showMediator("TEAM_MEDIATOR");
                 }
                 else
                 {
                     initData();
                 }
            }

            else if(notification.Name.Equals("TRY_WEAPON_TEAM_COPY"))
            {
                 // Parses the field id the same way as OPEN_TEAM_VIEW. m_fightType is not changed,
                 // and creation starts even when the window is hidden.
                 if (notification.Body is int)
                 {
                     m_xiuXIngCopyID = (int)notification.Body;
                 }
                 else if (notification.Body is string)
                 {
                     m_xiuXIngCopyID = int.Parse((string)notification.Body);
                 }

                 tryCreateWeaponCopy(m_xiuXIngCopyID);
            } 

            else if (notification.Name.Equals("TRY_ELITE_MAIN_TEAM_COPY"))
            {
                m_fightType = 7;
                if (notification.Body is int)
                {
                    m_eliteMainCopyID = (int)notification.Body;
                }
                else if (notification.Body is string)
                {
                    m_eliteMainCopyID = int.Parse((string)notification.Body);
                }

                // The id is stored before validation, so a rejected attempt still leaves it set
                // until the window hides.
                tryCreateEliteMain(m_eliteMainCopyID);
            }
            else if (notification.Name.Equals("TRY_SECRET_TEAM_COPY"))
            {
                m_fightType = 5;
                // The secret team battle id comes from the team controller, so the notification
                // body is not read.
                tryCreateSecret();
            }

            else if (notification.Name.Equals("SET_TEAM_SECRET_BEI_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                m_view.m_myTeamWrapper.updateSecretBei();
            }

            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                m_view.m_teamListWrapper.setNumDetails();
            }

            else if (notification.Name.Equals("NOTICE_UPDATE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                m_view.m_myTeamWrapper.InitChatData();
            }

            else if (notification.Name.Equals("BACK_ONLINE_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // After reconnecting, the cached team list is cleared first and both counts and
                // list are then requested again, so the refresh starts from an empty list.
                AppCC.instance.teamController.removeAllTeam();
                this.SendNotification("GET_PVE_COUNT_DO");
                this.SendNotification("GET_TEAM_LIST_DO");
            }

            else if (notification.Name.Equals("RECEIVE_CHAR_FIGHT_INFO"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // The body must be a MessageCharFightInfoNoti. The role is found by both character
                // id and zone id.
                com.bridano.v2.copy.MessageCharFightInfoNoti noti = (com.bridano.v2.copy.MessageCharFightInfoNoti)notification.Body;
                RoleData roleData = AppCC.instance.roleDataController.getFirstRole(noti.publicinfo.charid, noti.publicinfo.zoneid);

                // The role data only reaches the my-team panel when that panel is visible;
                // otherwise the result is dropped.
                if (m_view.m_myTeamWrapper.visible)
                {
                    m_view.m_myTeamWrapper.setRoleDate(roleData);
                }
            }

            else if (notification.Name == "DAY_LIMIT_NOTI")
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                m_view.m_teamListWrapper.setLeftCount();
                m_view.m_createWrapper.setLeftCount();
            }

            else if (notification.Name == "TRY_ADD_PVE_COUNT")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                tryAddPve();
            }
            else if (notification.Name == "ME_JOIN_TEAM_NOTI")
            {
                // Runs even while the window is hidden, because it only raises prompts. With no
                // current team it does nothing.
                com.bridano.v2.copy.MessageMyTeamInfoChangeNoti noti = AppCC.instance.teamController.getMyTeam();
                if (noti == null)
                {
                    return;
                }
                // The config is used without a null check, so the team's battle id must exist in
                // the battle table.
                BattleConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.Battle, noti.battleid) as BattleConfigData;

                if (config.getBattleType() == 3)                     //从组队副本里面打的方法没有冷却
                {
                    return;
                }


                LimitInfo limitCount = AppCC.instance.myPlayerController.getDayLimitInfo(47);     //每天炼体副本的上限
                LimitInfo addCount = AppCC.instance.myPlayerController.getDayLimitInfo(48);      //额外增加的次数     

                // The daily allowance plus extra done count minus used count. For example a total
                // of 5, 2 extra and 6 used gives 1. The team-wide allowance prompt takes priority
                // over the per-battle one.
                int maxPVECount = limitCount.totleCount + addCount.doneCount - limitCount.doneCount;

                int doneCount = AppCC.instance.copyController.getBattleCount(noti.battleid);
                // Per-battle remainder, for example a max of 3 with 3 done gives 0 and shows the
                // second prompt. Both prompts only inform; the join itself is not undone here.
                int leftCount = config.getMaxCount() - doneCount;

                if (maxPVECount <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(925), true);
                }
                else if (leftCount <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(926), true);
                }
            }

            else if (notification.Name == "COPY_TEAM_INVITE_CHATBOX_END")
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // Confirms that an invite was sent, but only when the team window is open.
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(846), true);
            }

            else if (notification.Name == "PVE_COUNT_NOTI")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setListPveCount();
            }

            else if (notification.Name.Equals("TEAM_LIST_NOTI") || notification.Name.Equals("TEAM_LIST_DELETE_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Both a list update and a deletion redraw the whole list from controller data.
                m_view.refreshTeamList();
            }

            else if (notification.Name.Equals("MY_TEAM_INFO_NOTI") || notification.Name.Equals("EXIT_TEAM_NOTI") || notification.Name.Equals("BACK_TO_MY_TEAM"))
            {
                // While hidden, team changes can reopen the window. This happens only when a team
                // exists, the player is in the city and the battle config allows list display. The
                // fight type is passed so OPEN_MY_TEAM_VIEW sets m_fightType.
                if (!isWindowVisibled())
                {
                    com.bridano.v2.copy.MessageMyTeamInfoChangeNoti myTeam = AppCC.instance.teamController.getMyTeam();
                    if (myTeam != null && GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                    {
                        BattleConfigData config = CDMC.instance.getData(ConfigDataType.Battle, myTeam.battleid) as BattleConfigData;
                        if (config.canShowInList())
                        {
                            ApplicationFacade.getInstance().SendNotification("OPEN_MY_TEAM_VIEW", config.getFightType());
                        }
                    }
                }
                else
                {
                    // Three cases while visible: no team on the my-team panel falls back to the
                    // list, a team on the my-team panel is refreshed, and a team seen from another
                    // panel switches to my-team. No team while on another panel changes nothing.
                    int teamID = AppCC.instance.teamController.getMyTeamID();

                    if (teamID <= 0 && m_view.m_showType == TeamView.MY)
                    {
                        //normal --  队伍列表显示
                        m_view.showWrapper(TeamView.LIST);
                        m_view.refreshTeamList();
                    }
                    else if (teamID > 0 && m_view.m_showType == TeamView.MY)
                    {
                        m_view.updateMyTeam();
                    }
                    else if(teamID>0 && m_view.m_showType != TeamView.MY)
                    {
                        m_view.showWrapper(TeamView.MY);
                        m_view.updateMyTeam();
                    }

                  
                }
            }
            else if (notification.Name == "SELECT_SIMPLE_FRIEND")
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // The body must be a ClientFriendInfo. The static invite helper builds and sends
                // the request.
                com.bridano.v2.social.ClientFriendInfo info = (com.bridano.v2.social.ClientFriendInfo)notification.Body;
                teamInviteFriend(info);
            }
            else if (notification.Name == "CHAT_TEAM_INVATE_CLICK")
            {
                // Accepted even while hidden, so a chat click can start a join without the window
                // open. A body that is not a MessageSysMsg gives null and the next line throws.
                var info = notification.Body as com.bridano.v2.chat.MessageSysMsg;

                if (info.msgtype != 5)
                {
                    //队友邀请
                    return;
                }

                int battleid = info.param1;
                BattleConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.Battle, battleid) as BattleConfigData;

                if (config == null)
                {
                    return;
                }

                // Only these fight types are joinable from chat, the same set that
                // teamInviteFriend allows invites for.
                if (config.getFightType() == 2 || config.getFightType() == 5 || config.getFightType() == 10 || config.getFightType() == 4 || config.getFightType() == 7)
                {
                    System.Collections.Generic.List<com.bridano.v2.chat.ParamInfo> vparamList = info.vparam;

                    int teamid = 0;
                    int copyid = 0;

                    // Scans for the first message parameter and stops there. If none is found,
                    // team and copy id both stay 0 and the join is sent with zeros.
                    for (int i = 0; i < vparamList.Count; i++)
                    {
                        if (vparamList[i].id == com.bridano.v2.chat.kParamID.kParamID_Msg)
                        {
                            string msg = vparamList[i].name;
                            // The message is split on underscores, and fields 2 and 5 are read as
                            // team id and copy id. For example "a_b_12_c_d_34" gives team 12 and
                            // copy 34. Fewer than six fields makes the index throw.
                            string[] texts = msg.Split("_".ToCharArray());
                            teamid = int.Parse(texts[2]);
                            copyid = int.Parse(texts[5]);
                            break;
                        }
                    }

                    tryJoinTeamPVE(battleid, teamid, copyid);
                }
            }
        }

        /// <summary>
        /// Static so other code can invite without this instance. A current team must exist,
        /// because getMyTeam is used without a null check.
        /// </summary>
        public static void teamInviteFriend(com.bridano.v2.social.ClientFriendInfo info) //邀请好友组队的deal方法
        {
            int teamID = AppCC.instance.teamController.getMyTeam().teamid;
            int battleID = AppCC.instance.teamController.getMyTeam().battleid;
            int copyID = AppCC.instance.teamController.getMyTeam().copyid;

            BattleConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.Battle, battleID) as BattleConfigData;

            if (config.getFightType() == 2 || config.getFightType() == 5 || config.getFightType() == 10 || config.getFightType() == 4 || config.getFightType() == 7)
            {
                // Builds the invite parameter as team, battle and copy joined by underscores, for
                // example "15_3002_40". The friend's char id goes in the key and the value stays
                // 0.
                string inviteParam = string.Format("{0}_{1}_{2}", teamID, battleID, copyID);
                KeyValueVO vo = new KeyValueVO(0, 0);
                vo.m_key = (int)info.charid;
                vo.m_param = inviteParam;
                ApplicationFacade.getInstance().SendNotification("COPY_TEAM_INVITE_DO",vo);
            }
        }


         /// <summary>
         /// No validation here: whatever battle id the controller returns is sent directly as a
         /// create request.
         /// </summary>
         private void tryCreateSecret()
         {
            int battleid =  AppCC.instance.teamController.getCurTeamSecretBattleID(); 
            ApplicationFacade.getInstance().SendNotification("CREATE_TEAM_DO",battleid);
         }


        /// <summary>
        /// Refuses with the system-open tip while system 199 is locked, and quietly drops ids
        /// missing from the copy table.
        /// </summary>
        private void tryCreateEliteMain(int eliteMainID)
        {
            bool isOpen = AppCC.instance.myPlayerController.isSysOpen(199);

            if (!isOpen)
            {
                string openTip = ConfigDataManagerCenter.getOpenStrWithoutSystemName(199);
                AppCC.instance.promptController.showPromptGuideBox(openTip, true);

                return;
            }

            CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.Copy, eliteMainID) as CopyConfigData;
            if (copyConfig == null)
            {
                return;
            }

            ApplicationFacade.getInstance().SendNotification("CREATE_ELITE_TEAM_DO", eliteMainID);
        }

        /// <summary>
        /// 创建修行, 试炼 队伍
        /// </summary>
        private void tryCreateWeaponCopy(int filedID)
        {
         // Resolves the copy id from the trial field. If the field is unknown, the previous
         // m_createxiuXIngCopyID remains and fieldConfig is passed on as null.
         XiuXingInfoConfigData fieldConfig = CDMC.instance.getData(ConfigDataType.Xiuxing, filedID) as XiuXingInfoConfigData;   
            if(fieldConfig != null)
            {
                m_createxiuXIngCopyID = fieldConfig.getCopy();
            }

            // Picks the first battle with fight type 7 in the dictionary's enumeration order and
            // caches it for every later call.
            if(m_createxiuxingBattleID ==0)
            {
                Dictionary<int, BaseConfigData> battleItems = CDMC.instance.getDataArray(ConfigDataType.Battle);
                foreach (BattleConfigData battleData in battleItems.Values)
                {
                    if (battleData.getFightType() == 7)
                    {
                        m_createxiuxingBattleID = battleData.getId();
                        break;
                    }
                }
            }

           // Defaults to 1 when the trial mediator is not registered, and otherwise uses that
           // mediator's current multiple.
           int multiplicationValue =1;
            XiuXingMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("XIUXING_MEDIATOR") as XiuXingMediator;
            if(mediator != null )
            {
                multiplicationValue =  mediator.getCurrentMultiple();
            }

            // This mediator is passed as a listener; responses whose param is a
            // XiuXingMediator.PromptParams come back through processWeaponCopyPromptResponse. A
            // false result stops creation here.
            if(!XiuXingMediator.canCreateXiuXingCopy(fieldConfig, multiplicationValue, this, false, false))
            {
                return;
            }

            com.bridano.v2.copy.MessageCreateTeam msg = new com.bridano.v2.copy.MessageCreateTeam();
            msg.battleid = m_createxiuxingBattleID;
            msg.copyid = m_createxiuXIngCopyID;
            ApplicationFacade.getInstance().SendNotification("CREATE_COPY_TEAM_DO", msg);
        }

        /// <summary>
        /// Offers a paid extra attempt when purchases remain, and otherwise points to a VIP
        /// upgrade. The "buy" and "vipup" prompt params are handled in onPromptResponse.
        /// </summary>
        public void tryAddPve()
        {
            LimitInfo addCount = AppCC.instance.myPlayerController.getDayLimitInfo(48);
            int leftCount = addCount.totleCount - addCount.doneCount;

            // The cost row is looked up for the next purchase number (done plus one) in consume
            // table 7; a missing row counts like no purchases left.
            WantedComsumeConfigData wantedComsumeData = ConfigDataManagerCenter.getConfig(addCount.doneCount+1, 7);

            if (leftCount == 0 || wantedComsumeData == null)
            {
                int vipLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getVipLevel();
                int charLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();
                VipConfigData vipConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.VIP, vipLevel) as VipConfigData;
                int teamPveBuyCount = vipConfig.getTeamPveBuyCount();

                int vipValue = 0;
                // Searches VIP levels above the current one, up to 20, for the first whose team
                // purchase count is higher. For example, with counts 2, 2, 3 at levels 3, 4, 5,
                // starting from level 3 gives 3. A missing level ends the search.
                for (int i = vipLevel;i < 20; i++)
                {
                    int nextVipLevel = i + 1;
                    VipConfigData nextVipConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.VIP, nextVipLevel) as VipConfigData;
                    if (nextVipConfig == null)
                    {
                        break;
                    }
                    else 
                    {
                        if (nextVipConfig.getTeamPveBuyCount() > teamPveBuyCount)
                        {
                            vipValue = nextVipConfig.getTeamPveBuyCount();
                            break;
                        }
                    }
                }
                // Zero means no higher level gives more purchases, so only a guide box is shown
                // with no upgrade offer.
                if (vipValue == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2388), true);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                       LanguageConfig.instance.getCommonString(2387), string.Empty,
                        "vipup", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,
                        this, PromptDefine.AudioStyle.Confirm);
                }
               
            }
            else
            {
                // Uses the first entry of the consume list as the displayed price, and puts the
                // remaining count into the message text.
                int comsume = wantedComsumeData.getConsume();
                KeyValueVO consumeVO = ConsumeUtility.getComsumeListFirstVO(comsume, 1);
                string title = LanguageConfig.instance.getCommonString(927);
                string msg = LanguageConfig.instance.getCommonString(299, leftCount);
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostTwoLineBox(
                        title, msg, consumeVO, "buy", this, PromptDefine.AudioStyle.Confirm);
            }
        }

        

        /// <summary>
        /// Runs the fight-type-specific entry checks before sending JOIN_COPY_TEAM_DO. Types
        /// without a branch, such as 10, skip straight to the send.
        /// </summary>
        private void tryJoinTeamPVE(int battleid, int teamid, int copyid)
        {
            // The config is used without a null check; the chat path checks it before calling, so
            // that caller never passes an unknown battle.
            BattleConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.Battle, battleid) as BattleConfigData;

            if(m_joinvo == null)
            {
                m_joinvo = new KeyValueVO(0, 0);
            }
            // Filled before the checks, so a refused join still leaves these ids in m_joinvo.
            m_joinvo.m_key = teamid;
            m_joinvo.m_value = copyid;

            if (config.getFightType() == 2)
            {
                // Only the first copy in the battle's list decides the level requirement.
                CopyConfigData copyconfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.Copy, config.getCopyList()[0]) as CopyConfigData;
                int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
                if (level < copyconfig.getOpenLevel())
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(921, copyconfig.getOpenLevel()), true);
                    return;
                }
            }
            else if (config.getFightType() == 4)
            {
                int maxShowbei = AppCC.instance.teamController.getCurTeamSecretBattleID();

                // A positive secret battle id below this battle's id refuses the join; zero or
                // less allows any.
                if (maxShowbei > 0 && maxShowbei < config.getId())
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2390), true);
                    return;
                }

            }
            else if (config.getFightType() == 7)
            {
                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(180);
                if (!isOpen)
                {
                    string openTip = ConfigDataManagerCenter.getOpenConditonStr(180);
                    AppCC.instance.promptController.showPromptGuideBox(openTip, true);

                    return;
                }
                // Field config is found by the copy id from the invite and used without a null
                // check.
                var fieldConfig = ConfigDataManagerCenter.getXiuXingConfig(copyid);
                int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
                if (level < fieldConfig.getLevel())
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2373), true);
                    return;
                }

            }
            else if (config.getFightType() == 5)
            {
                // A state of 0 refuses; any other state lets the join go ahead.
                int state = AppCC.instance.copyApplicationController().getCopyState(copyid);
                if (state == 0)    //不能领取
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2025), true);
                    return;
                }
            }

            ApplicationFacade.getInstance().SendNotification("JOIN_COPY_TEAM_DO", m_joinvo);
        }

 
        /// <summary>
        /// The view is reset and the chat cleared before initData, so reopened windows do not keep
        /// panels or chat from the previous session.
        /// </summary>
        protected override void doPrepareWindow()
        {
            m_view.reset();
            m_view.m_myTeamWrapper.resetChat();
            initData();

        }


        /// <summary>
        /// Hides the chat mediator whenever this window shows.
        /// </summary>
        protected override void doShowWindowInner()
        {
            GameFunction.hideMediator("CHAT_MEDIATOR");
        }

        /// <summary>
        /// Clearing both return ids means a later close just hides the window, unless a new request
        /// sets them again.
        /// </summary>
        protected override void doHideWindowInner()
        {
            m_view.m_myTeamWrapper.destory();
            m_eliteMainCopyID = 0;
            m_xiuXIngCopyID = 0;           
        }

        /// <summary>
        /// Requests fresh counts and the team list; the replies arrive later through PVE_COUNT_NOTI
        /// and TEAM_LIST_NOTI. The list panel is reset and given the fight type before showWrapper,
        /// so the chosen panel opens with current settings.
        /// </summary>
        protected void initData()
        {
            this.SendNotification("GET_PVE_COUNT_DO");
            this.SendNotification("GET_TEAM_LIST_DO");

            m_view.m_myTeamWrapper.InitChatData();

            m_view.m_teamListWrapper.reset();
            m_view.m_teamListWrapper.setSysOpen();
            m_view.m_teamListWrapper.fightType = m_fightType;
            m_view.m_fightType = m_fightType;
            m_view.m_createWrapper.setLeftCount();

            m_view.showWrapper(m_showType);
        }


        /// <summary>
        /// Only the close button is wired here; removeEvent must undo this same listener.
        /// </summary>
        protected override void addEvent()
        {
           m_view.m_btnClose.addListener(this);
        }


        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }


        /// <summary>
        /// The base cleanup runs first, then the my-team panel is torn down and the view reference
        /// cleared, so later prompt responses see a null view.
        /// </summary>
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            if (m_view != null)
            {
                m_view.m_myTeamWrapper.destory();
            }

            m_view = null;
        }

        /// <summary>
        /// Trial prompts are handled first and always consumed. Other prompts need Ok, a live view
        /// and a string param naming the action.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if(processWeaponCopyPromptResponse(buttonStyle, param))
            {
                return;
            }

            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                if (m_view == null)
                {
                    return;
                }

                // The param must be a string here; prompts from this file use "quitteam", "buy" or
                // "vipup", and any other string is ignored.
                string paramString = (string)param;
                if(paramString.Equals("quitteam"))
                {
                    ApplicationFacade.getInstance().SendNotification("EXIT_TEAM_DO");

                    // After the exit request, the player goes back to the copy details or the
                    // trial window the team was opened from, and otherwise the window simply
                    // closes.
                    if (m_fightType == 5 && m_eliteMainCopyID > 0)
                    {
                        ApplicationFacade.getInstance().SendNotification("OPEN_COPY_DETAILS", m_eliteMainCopyID);
                    }
                    else if (m_fightType == 7 && m_xiuXIngCopyID > 0)
                    {
                        GameFunction.showMediator("XIUXING_MEDIATOR");
                    }
                    else
                    {
                        m_view.hideAllWrapper();
                        hideWindow();
                    }
                }
                else if (paramString.Equals("buy"))
                {
                    ApplicationFacade.getInstance().SendNotification("BUY_PVE_COUNT_DO");
                }
                else if (paramString.Equals("vipup"))
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
                }
            }
        }

        /// <summary>
        /// Closing while in a team asks first and defers to onPromptResponse with "quitteam";
        /// without a team it leaves at once, using the same return rules.
        /// </summary>
        public void onUIButtonWrapperClick(global::IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                int teamID = AppCC.instance.teamController.getMyTeamID();
                if (teamID > 0)
                {
                    string quitTip = LanguageConfig.instance.getCommonString(917);
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                        quitTip, string.Empty,
                        "quitteam", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,
                        this, PromptDefine.AudioStyle.Confirm);
                }
                else
                {
                    // Panels are hidden in every no-team case, even when another screen is opened
                    // instead of hiding this window.
                    m_view.hideAllWrapper();
                   
                    if (m_fightType == 5 && m_eliteMainCopyID > 0)
                    {
                        ApplicationFacade.getInstance().SendNotification("OPEN_COPY_DETAILS", m_eliteMainCopyID);
                    }
                    else if (m_fightType == 7 && m_xiuXIngCopyID > 0)
                    {
                        GameFunction.showMediator("XIUXING_MEDIATOR");
                    }
                    else
                    {
                        hideWindow();
                    }
                   
                }
            }
        }

        public void onUIButtonWrapperDoubleClick(global::IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(global::IUIButtonWrapper wrapper, bool pressed)
        {
        }


        //----------下面是组队试炼---------------------------
        protected bool processWeaponCopyPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // Returns false only when the param is not a XiuXingMediator.PromptParams. For any
            // such param it returns true whatever button was pressed, so onPromptResponse never
            // sees trial prompts.
            XiuXingMediator.PromptParams xiuxingParam = param as XiuXingMediator.PromptParams;

            if (xiuxingParam == null)
            {
                return false;
            }

            bool needCreateTeam = false;

            // A confirmed pack check repeats the creation check with the fourth argument true
            // instead of false, reusing m_xiuXIngCopyID from the original request.
            if (xiuxingParam.type == XiuXingMediator.PromptParams.ParamType.PackCheck)
            {
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    XiuXingInfoConfigData fieldConfig = CDMC.instance.getData(ConfigDataType.Xiuxing, m_xiuXIngCopyID) as XiuXingInfoConfigData;   
                    if(fieldConfig != null)
                    {
                        m_createxiuXIngCopyID = fieldConfig.getCopy();
                    }
                    
                    int multiplicationValue =1;
                    XiuXingMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("XIUXING_MEDIATOR") as XiuXingMediator;//参数类型是各自独立的
                    if(mediator != null )
                    {
                        multiplicationValue =  mediator.getCurrentMultiple();
                    }

                    if(XiuXingMediator.canCreateXiuXingCopy(fieldConfig, multiplicationValue, this, true, false))
                    {
                        needCreateTeam = true;
                    }
                }
            }
            else if (xiuxingParam.type == XiuXingMediator.PromptParams.ParamType.NoCoinOnce ||
                xiuxingParam.type == XiuXingMediator.PromptParams.ParamType.NoCoin)
            {//铜钱
                // Confirming a coin shortage opens the buy screen for coins; no team is created.
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_BUY_ATTRI", (int)global::com.bridano.v2.enm.kValueType.enmValueType_Coin);
                }
            }
            else if (xiuxingParam.type == XiuXingMediator.PromptParams.ParamType.NoGoldOnce ||
             xiuxingParam.type == XiuXingMediator.PromptParams.ParamType.NoGold)
            {//元宝
                // Same for gold; creation is not retried after the purchase.
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_BUY_ATTRI", (int)global::com.bridano.v2.enm.kValueType.enmValueType_Gold);
                }
            }
            else if(xiuxingParam.type == XiuXingMediator.PromptParams.ParamType.CannotFullCommonFight)
            {
                // Confirming this prompt is enough to create the team, with no further check.
                needCreateTeam = buttonStyle == PromptDefine.ButtonStyle.Ok;
            }
            else if (xiuxingParam.type == XiuXingMediator.PromptParams.ParamType.CannotFullMultiFight)
            {
                if(buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    // Runs the consume check for the stored field id before creating; a false
                    // result leaves creation off.
                    if(XiuXingMediator.checkXiuXingCopyConsume(xiuxingParam.fieldID, null, false, true, false, 1, true, this,false))
                    {
                        needCreateTeam = true;
                    }
                }
            }

            if(needCreateTeam)
            {
                // Uses the battle id cached by an earlier tryCreateWeaponCopy call, so that method
                // must have run before a confirmed prompt can create a team.
                com.bridano.v2.copy.MessageCreateTeam msg = new com.bridano.v2.copy.MessageCreateTeam();
                msg.battleid = m_createxiuxingBattleID;
                msg.copyid = m_createxiuXIngCopyID;
                ApplicationFacade.getInstance().SendNotification("CREATE_COPY_TEAM_DO", msg);
            }

          return true;
        }



    }
}
