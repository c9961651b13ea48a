/*
 * Runs the full-screen campus small-game window: it sends the team-creation request, opens once
 * the team exists, and then shows the two team slots, set progress, lives, player states and a
 * timed fill bar while a set is played. Almost everything arrives through handleNotificationInner.
 * Open requests lead to CREATE_COPY_TEAM_DO, CREATE_TEAM_END shows the window,
 * LOOP_START_GAME_NOTI starts each set, and LOOP_GAME_STATINFO_NOTI and UPDATE_PLAYER_LIFE_STAT
 * push life and state changes into the view. Per-set state lives in private fields, and
 * BaseGameMediator.instance gets the set number and the server random list. Invites to other
 * players carry an underscore-joined parameter string, which the invite handlers split back into
 * an InviteSmallGameRequestData and check in acceptTeamInvite.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.chat;
using com.bridano.v2.social;
using com.bridano.v2.campus;
using com.bridano.v2.activity;

namespace CyviDor
{
    /// <summary>
    /// Listens for prompt answers (invite prompts and the dismissed-team prompt), for the close
    /// button, and for global timer ticks that drive the fill-bar animation started by
    /// CAMPUS_SMALLGAME_PLAY_NOTI.
    /// </summary>
    class SmallGameMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener, IGlobalTimerEventListener
    {
        /// <summary>
        /// Registers under CAMPUS_SMALLGAME_MEDIATOR with the "SmallGamePF" prefab on the
        /// full-screen window layer; the remaining base arguments are passed as literals.
        /// </summary>
        public SmallGameMediator()
            : base(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR,
            "SmallGamePF",
            CommonEnumDefine.WindowLayerIndex.FullScreen,
            -1,
            false,
            0.0f,
            false,
            true,
            false)
        { }


        #region from IApplicationViewMediator
        /// <summary>
        /// Every later handler dereferences m_view without a null check, so the prefab must carry a
        /// SmallGameView component.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<SmallGameView>();
        }

        /// <summary>
        /// Each name here must be registered to reach handleNotificationInner; a branch for a name
        /// that is not added never runs.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.SELECT_SIMPLE_FRIEND);
            listInnerNotifies.Add(ApplicationNotificationCenter.MY_TEAM_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.EXIT_TEAM_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUST_TEAM_EXIT_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CREATE_TEAM_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_PUBLIC_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SYSTEM_NOTICE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAT_TEAM_INVATE_CLICK);
            listInnerNotifies.Add(ApplicationNotificationCenter.JOIN_TEAM_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOOP_START_GAME_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOOP_GAME_STATINFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_SMALL_GAME_DOING_STATE);
            listInnerNotifies.Add(ApplicationNotificationCenter.HIDE_SMALL_GAME_DOING_STATE);
            listInnerNotifies.Add(ApplicationNotificationCenter.UPDATE_PLAYER_LIFE_STAT);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_GAME_COUNT_TIME_DO);
            listInnerNotifies.Add(ApplicationNotificationCenter.END_CAMPUS_GAME_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_SMALLGAME_INSTANCE_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_SMALLGAME_OPEN_REQUEST);
            listInnerNotifies.Add(ApplicationNotificationCenter.RANDOM_CAMPUS_ENTRANCE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_SMALLGAME_PLAY_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_COUNT_TIME_OVER_DO);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.START_CAMPUS_GAME_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.DISMISS_TEAM_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_ANSWER_INVITE_CAMPUS);
            listInnerNotifies.Add(ApplicationNotificationCenter.COPY_TEAM_INVITE_CHATBOX_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_ACTIVITY_ENTER_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ACITIVITY_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.BACK_ONLINE_NOTI);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            // On reconnect the window is simply closed if it is open, and nothing else is
            // processed.
            if (ApplicationNotificationCenter.BACK_ONLINE_NOTI == notification.Name)
            {
                if (isWindowVisibled())
                {
                    hideWindow(false);
                }
                return;
            }

            // Only acts while the window is hidden. m_isSentRequest blocks a second request until
            // initData, a failed random entrance reply, or a missing game template clears it.
            if (ApplicationNotificationCenter.CAMPUS_SMALLGAME_OPEN_REQUEST == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    if (m_isSentRequest)
                        return;

                    int gameid = AppCC.instance.campusApplicationcontroller().getGameId();
                    int entranceid = AppCC.instance.campusApplicationcontroller().getEntranceId();
                    // The cast assumes the entrance id is in CAMPUS_ENTRANCE config; config is
                    // used without a null check.
                    CampusEntranceConfigData config = (CampusEntranceConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CAMPUS_ENTRANCE, entranceid);
                    // Entrance type 2 takes the random path. The game id is not known yet, so the
                    // team is created later in RANDOM_CAMPUS_ENTRANCE_NOTI, once the server picks
                    // a game.
                    // Set on both paths before any request goes out. It is cleared again if no
                    // team request can be sent.
                    m_isSentRequest = true;
                    // Random entrances send the entrance and current grade with
                    // RANDOM_CAMPUS_ENTRANCE_DO and wait for the server reply; fixed entrances go
                    // straight to the team request for the stored game id.
                    if (config.getType() == 2)
                    {
                        int gradeid = AppCC.instance.campusApplicationcontroller().getCurGradeId();
                        CampusGameVO vo = new CampusGameVO();
                        vo.entrace = entranceid;
                        vo.grade = gradeid;
                        AppCC.instance.campusApplicationcontroller().setRandomGame(true);
                        sendNotification(ApplicationNotificationCenter.RANDOM_CAMPUS_ENTRANCE_DO, vo);
                    }
                    else
                    {
                        AppCC.instance.campusApplicationcontroller().setRandomGame(false);
                        sendCreateTeamRequest(gameid);
                    }
                }
                return;
            }

            // Same guard as the open request, but the team is created with the activity battle id,
            // and random mode is always turned off.
            if (ApplicationNotificationCenter.CAMPUS_ACTIVITY_ENTER_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    if (m_isSentRequest)
                        return;

                    int gameid = AppCC.instance.campusApplicationcontroller().getGameId();
                    AppCC.instance.campusApplicationcontroller().setRandomGame(false);
                    m_isSentRequest = true;
                    sendCreateTeamRequestWithActivity(gameid);
                }
                return;
            }
            // While the window is open inside an activity (activity id above 0), a missing
            // activity or one that is no longer RUNNING only shows a bottom error prompt; the
            // window stays open.
            if (ApplicationNotificationCenter.ACITIVITY_NOTI == notification.Name)
            {
                if (isWindowVisibled())
                {
                    if (AppCC.instance.campusApplicationcontroller().getActivityID() > 0)
                    {
                        ClientActivityInfo activity = AppCC.instance.mailController.getActivity(AppCC.instance.campusApplicationcontroller().getActivityID());
                        if (activity == null || activity.state != (int)com.bridano.v2.activity.activity_state_type.ACTIVITY_STATE_RUNNING)
                        {
                            string errorText = LanguageConfig.instance.getCommonString(LanguageArgs.CHAT__ACTIVITY_END);
                            ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptAssistBox(errorText, null, null, string.Empty, string.Empty, true, PromptDefine.AudioStyle.Error);
                        }
                    }
                }
                return;
            }
            // Confirms with a guide box that a chat-box team invite went out, but only while the
            // game window is on screen.
            if (ApplicationNotificationCenter.COPY_TEAM_INVITE_CHATBOX_END == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(LanguageArgs.COPY_TEAM_INVITE_SENDED));
                return;
            }
            // Reply to a random-entrance request. Result 0 stores the game the server picked and
            // creates the team for it; any other result clears m_isSentRequest so the player can
            // request again.
            if (ApplicationNotificationCenter.RANDOM_CAMPUS_ENTRANCE_NOTI == notification.Name)
            {
                if (isWindowVisibled())
                {
                    return;
                }
                MessageRandomEntranceOpenNoti msg = notification.Body as MessageRandomEntranceOpenNoti;
                if (msg.result == 0)
                {
                    int gameid = msg.gameidx;
                    AppCC.instance.campusApplicationcontroller().setGameId(gameid);
                    sendCreateTeamRequest(gameid);
                }
                else
                {
                    m_isSentRequest = false;
                }
                return;
            }
            // Chat-box team invites are accepted only from channels inside the campus channel
            // range. Each PARAM3 entry (there is no break) becomes a prompt whose data is the
            // parsed invite, answered in onPromptResponse.
            if (ApplicationNotificationCenter.SYSTEM_NOTICE_NOTI == notification.Name)
            {
                MessageSysMsg msg = notification.Body as MessageSysMsg;
                if (msg.msgtype == (int)com.bridano.v2.chat.kClientMsgType.kClientMessageType_ChatBoxTeamInvite)
                {
                    int channelid = msg.param1;
                    if (channelid < GameCommonInfo.MIN_CAMPUS_CHANNEL_ID || channelid > GameCommonInfo.MAX_CAMPUS_CHANNEL_ID)
                    {
                        return;
                    }
                    List<ParamInfo> vparam = msg.vparam;
                    for (int i = 0; i < vparam.Count; i++)
                    {
                        if (vparam[i].id == kParamID.PARAM_PARAM3)
                        {
                            string name = vparam[i].name;
                            // The text is parsed in the layout built in SELECT_SIMPLE_FRIEND:
                            // title_gameid_randomflag_entranceid_grade. For example, "T_7_1_3_2"
                            // gives game 7, type 1, entrance 3 and grade 2, and "T" becomes the
                            // prompt title. Fewer than five parts, or non-numeric fields, throw
                            // here.
                            string[] arrname = name.Split("_".ToCharArray());
                            InviteSmallGameRequestData data = new InviteSmallGameRequestData();
                            data.gameid = int.Parse(arrname[1]);
                            data.charid = msg.charid;
                            data.charname = msg.name;

                            data.teamid = msg.param2;
                            data.gametype = int.Parse(arrname[2]);
                            data.entranceid = int.Parse(arrname[3]);
                            data.gradeid = int.Parse(arrname[4]);
                            AppCC.instance.promptApplicationController().showPromptMessageBox(arrname[0], LanguageConfig.instance.getCommonString(LanguageArgs.IVITE_SMALL_GAME), data, PromptDefine.ButtonStyle.Ok, this, PromptDefine.AudioStyle.Confirm);
                        }
                    }
                }
            }
            else if (ApplicationNotificationCenter.TRY_ANSWER_INVITE_CAMPUS == notification.Name)
            {
                // Answering an invite from the invite log uses the same underscore layout, taken
                // from log.param.
                ClientInviteLog log = (ClientInviteLog)notification.Body;
                string inviteParam = log.param;
                string[] arrStr = inviteParam.Split("_".ToCharArray());
                InviteSmallGameRequestData data = new InviteSmallGameRequestData();
                data.gameid = int.Parse(arrStr[1]);
                data.charid = log.target_charid;
                data.charname = log.target_charname;
                data.teamid = log.teamid;
                data.gametype = int.Parse(arrStr[2]);
                data.entranceid = int.Parse(arrStr[3]);
                data.gradeid = int.Parse(arrStr[4]);
                // isJoinTeam is false, so this only checks the invite and stores game, type,
                // random flag and entrance; no JOIN_TEAM_DO is sent here.
                bool accept = acceptTeamInvite(data, false);
                // On success the invite log entry is marked as answered, keyed by invite id and
                // tagged with the friend-list scene.
                if (accept)
                {
                    KeyValueVO kv = new KeyValueVO(0, 0);
                    kv.m_key = log.invite_id;
                    kv.m_value = GameCommonInfo.SCENE_FRIEND_LIST;
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ANSWER_INVITE_LOG_DO, kv);
                }
                return;
            }
            else if (ApplicationNotificationCenter.CHAT_TEAM_INVATE_CLICK == notification.Name)
            {
                MessageSysMsg msg = notification.Body as MessageSysMsg;
                // Only battle-copy chat messages whose battle config exists and is a MINI_GAME are
                // handled. The first PARAM3 entry joins the team directly, without a prompt, and
                // returns.
                if (msg.msgtype == (int)com.bridano.v2.chat.kClientMsgType.kClientMessageType_BattleCopy)
                {
                    int battleId = msg.param1;
                    BattleConfigData battleData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.BATTLE, battleId) as BattleConfigData;
                    if (battleData == null || battleData.getBattleType() != (int)kBattleType.MINI_GAME)
                    {
                        return;
                    }

                    List<ParamInfo> vparam = msg.vparam;
                    for (int i = 0; i < vparam.Count; i++)
                    {
                        if (vparam[i].id == kParamID.PARAM_PARAM3)
                        {
                            string name = vparam[i].name;
                            string[] arrname = name.Split("_".ToCharArray());
                            InviteSmallGameRequestData data = new InviteSmallGameRequestData();
                            data.gameid = int.Parse(arrname[1]);
                            data.charid = msg.charid;
                            data.charname = msg.name;

                            data.teamid = msg.param2;
                            data.gametype = int.Parse(arrname[2]);
                            data.entranceid = int.Parse(arrname[3]);
                            data.gradeid = int.Parse(arrname[4]);
                            acceptTeamInvite(data, true);
                            return;
                        }
                    }
                }
                return;
            }

            // Once the local team exists on either campus battle id, the current scene is saved as
            // the city to return to and the window is shown.
            if (ApplicationNotificationCenter.CREATE_TEAM_END == notification.Name)
            {
                MessageMyTeamInfoChangeNoti myTeam = AppCC.instance.teamController.getMyTeam();
                if (myTeam != null)
                {
                    if (myTeam.battleid == GameCommonInfo.CAMPUS_BATTLE_ID || myTeam.battleid == GameCommonInfo.CAMPUS_ACTIVITY_BATTLE_ID)
                    {
                        if (isWindowVisibled())
                        {
                            return;
                        }
                        int sceneid = AppCC.instance.terrainApplicationController().getCurrentScene();
                        AppCC.instance.campusApplicationcontroller().setCurCityId(sceneid);
                        GameFunction.showMediator(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR);
                        // A plain campus team sets the activity id to -1, so later activity checks
                        // (getActivityID() > 0) see no activity. Activity teams keep their id.
                        if (myTeam.battleid == GameCommonInfo.CAMPUS_BATTLE_ID)
                        {
                            AppCC.instance.campusApplicationcontroller().setActivityID(-1);
                        }
                    }
                }
                return;
            }
            // nKey is the remaining count and nValue the lit piece count. The countdown sound
            // plays once per distinct value at or below 5: for a run of 6, 5, 5, 4 it plays for 5
            // and for 4.
            if (ApplicationNotificationCenter.CAMPUS_GAME_COUNT_TIME_DO == notification.Name)
            {
                if (!isWindowVisibled()) 
                { 
                    return; 
                }
                KeyValue kv = (KeyValue)notification.Body;
                int passcount = kv.nKey;
                int lightnum = kv.nValue;
                // m_countTime is also the fill-bar clock used by onGlobalTimeEventInner, and this
                // overwrites it.
                m_countTime =  passcount;
                if (passcount <= 5 && m_countTime != m_old_countTime)
                {
                    m_old_countTime = m_countTime;
                    AppCC.instance.audioApplicationController().playUISound(m_view.audioId_countDown, false, false);
                }
                m_view.updateCountTime(passcount, lightnum, false);
            }
            else if (ApplicationNotificationCenter.END_CAMPUS_GAME_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // m_isGameEnd makes the end handling run once per window opening; initData resets
                // it.
                if (m_isGameEnd) return;

                m_isGameEnd = true;
                MessageEndGameNoti info = notification.Body as MessageEndGameNoti;
                // A win resets the stored pass count to 0 and redraws it with animation. A loss
                // zeroes all shown lives and sends END_CAMPUS_FANPAI_NOTI.
                if (info.result == CyviDorDef.GAME_RESULT_SUCCESS)
                {
                    AppCC.instance.campusApplicationcontroller().setPassCount(0);
                    m_view.updatePassCount(m_curLoopId, true);
                }
                else
                {
                    setMemberLifeZero();
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.END_CAMPUS_FANPAI_NOTI);
                }
                return;
            }
            else if (ApplicationNotificationCenter.SELECT_SIMPLE_FRIEND == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Builds the invite parameter that SYSTEM_NOTICE_NOTI and TRY_ANSWER_INVITE_CAMPUS
                // later split on "_". For game 7, random on, entrance 3 and grade 2 the tail is
                // "_7_1_3_2".
                int gameid = AppCC.instance.campusApplicationcontroller().getGameId();
                bool israndom = AppCC.instance.campusApplicationcontroller().isRandomGame();
                int entranceid = AppCC.instance.campusApplicationcontroller().getEntranceId();
                int gradeid = AppCC.instance.campusApplicationcontroller().getCurGradeId();
                int randomflag = (israndom ? 1 : 0);
                string param = string.Format("求帮忙通关小游戏_{0}_{1}_{2}_{3}", gameid, randomflag, entranceid, gradeid);
                // The selected friend's char id and the parameter string go out together as
                // COPY_TEAM_INVITE_DO.
                ClientFriendInfo inviteFriend = (ClientFriendInfo)notification.Body;
                KeyValueVO param1 = new KeyValueVO(0, 0);
                param1.m_key = inviteFriend.charid;
                param1.m_param = param;
                sendNotification(ApplicationNotificationCenter.COPY_TEAM_INVITE_DO, param1);
            }
            else if (ApplicationNotificationCenter.MY_TEAM_INFO_NOTI.Equals(notification.Name) || ApplicationNotificationCenter.EXIT_TEAM_NOTI.Equals(notification.Name))
            {
                // Team changes redraw the slots only while the window is open and the local player
                // still has a team.
                if (!isWindowVisibled())
                {
                    return;
                }
                MessageMyTeamInfoChangeNoti myTeam = AppCC.instance.teamController.getMyTeam();
                if (myTeam == null)
                {
                    return;
                }
                updateTeamMember();
            }
            else if (ApplicationNotificationCenter.DISMISS_TEAM_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Before a set has started, a dismissed team just closes the window. During an
                // unfinished game a prompt with int data 1 appears instead. Its answer goes to
                // onPromptResponse, which asks the server to re-enter the saved city.
                if (!m_isGameRun)
                {
                    hideWindow(false);
                    return;
                }
                if (!m_isGameEnd && m_isGameRun)
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(LanguageConfig.instance.getCommonString(LanguageArgs.SMALLGAME_DISMISSTEAM), 1, this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
            }
            else if (ApplicationNotificationCenter.CAMPUST_TEAM_EXIT_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                hideWindow(false);
            }
            else if (ApplicationNotificationCenter.END_SMALLGAME_TO_CAMPUS_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_isGameRun = false;
                hideWindow(false);
            }
            else if (ApplicationNotificationCenter.CHAR_PUBLIC_INFO_NOTI.Equals(notification.Name))
            {
                // The fetched character is now cached, so redrawing all slots fills the one that
                // was waiting; charId itself is not used.
                if (!isWindowVisibled())
                {
                    return;
                }
                GetCharVO charInfo = notification.Body as GetCharVO;
                int charId = charInfo.charId;
                updateTeamMember();
            }
            else if (ApplicationNotificationCenter.LOOP_START_GAME_NOTI == notification.Name)
            {
                if (!isWindowVisibled()) 
                { 
                    return; 
                }
                // Start of a set. Per-set state is reset and the fill-bar timing is set up:
                // m_pieceTime is the full fill time divided into COUNT_TIME_PIECE_NUM pieces, and
                // the bar redraws once per piece.
                MessageCampusSetStartNoti msg = notification.Body as MessageCampusSetStartNoti;
                prepare4NewSet();
                m_isStartPanel = false;
                m_isGameRun = true;
                m_curLoopId = msg.set;
                m_svrRandomList = msg.randomarray;
                m_countBeforeTime = 0;
                m_pieceTime = m_fullCountTime / BaseGameMediator.COUNT_TIME_PIECE_NUM;
                List<AttrKeyValue> lifeList = msg.deadlife;
                // The play notification is sent only if some player still has a life above 0. This
                // mediator handles CAMPUS_SMALLGAME_PLAY_NOTI itself and starts the fill timer
                // there.
                if (BaseGameMediator.instance != null)
                {
                    if (checkCurLife(lifeList))
                    {
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CAMPUS_SMALLGAME_PLAY_NOTI);
                    }
                    BaseGameMediator.instance.setCurLoopNo(m_curLoopId);
                    BaseGameMediator.instance.setServerRandList(m_svrRandomList);
                    BaseGameMediator.instance.resetCountTime();
                }
                if (msg.winsetsSpecified)
                {
                    // The pass-count change animates only when the server's winsets differs from
                    // the stored count and this is not set 1. For example, stored 2 and winsets 3
                    // on set 4 animate; on set 1 they do not.
                    bool playanimation = AppCC.instance.campusApplicationcontroller().getPassCount() != msg.winsets;
                    if (msg.set == 1) { 
                        playanimation = false;
                    }
                    AppCC.instance.campusApplicationcontroller().setPassCount(msg.winsets);
                    m_view.updatePassCount(m_curLoopId, playanimation);
                }

                // Whether the server sent winset_count decides which display is shown: the win
                // count, or the pass count.
                if (msg.winset_countSpecified)
                {
                    AppCC.instance.campusApplicationcontroller().setWinCount(msg.winset_count);
                    m_view.updateWinCount();
                    m_view.hidePassCount();
                    m_view.showWinCount();
                }
                else
                {
                    m_view.showPassCount();
                    m_view.hideWinCount();
                }

                // Lives are drawn without tweening at the set start. Then the pending life/state
                // buffers, the shown-state record and the state icons are cleared, so stale values
                // from the last set are not replayed.
                updateMemberLife(lifeList, true);
                cleanPlayerLifeAndStateWithMy();
                cleanPlayerLifeAndStateWithMember();
                m_showStatPlayerID.Clear();
                resetMemberStat();
            }
            else if (ApplicationNotificationCenter.LOOP_GAME_STATINFO_NOTI == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // When the server marks the set as over, the game mediator prepares for the next
                // set before the new values are drawn.
                MessageCampusGameInfoNoti msg = notification.Body as MessageCampusGameInfoNoti;
                if (msg.is_over)
                {
                    BaseGameMediator.instance.prepare4NewSet();
                }
                
                cleanPlayerLifeAndStateWithMember();
                cleanPlayerLifeAndStateWithMy();
                // The same lives and states are copied into two buffer pairs. Other players'
                // entries are drawn right away by updateMemberLifeAndStat. The local player's
                // buffer waits for UPDATE_PLAYER_LIFE_STAT, which calls updateMyLifeAndStat.
                m_playerLifeListWithMy.AddRange(msg.deadlife);
                m_playerStatListWithMy.AddRange(msg.status);
                m_playerLifeListWithMember.AddRange(msg.deadlife);
                m_playerStatListWithMember.AddRange(msg.status);
                updateMemberLifeAndStat();                
            }
            else if (ApplicationNotificationCenter.SHOW_SMALL_GAME_DOING_STATE == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                showDoingState();
                
            }
            else if (ApplicationNotificationCenter.UPDATE_PLAYER_LIFE_STAT == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                updateMyLifeAndStat();
            }
            else if (ApplicationNotificationCenter.HIDE_SMALL_GAME_DOING_STATE == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                hideDoingState();
            }
            else if (ApplicationNotificationCenter.JOIN_TEAM_NOTI == notification.Name)
            {
                // getMyTeam() is used here without a null check, unlike CREATE_TEAM_END. Only
                // battle id 1000 opens the window.
                MessageMyTeamInfoChangeNoti myTeam = AppCC.instance.teamController.getMyTeam();
                if (myTeam.battleid == 1000)
                {
                    if (isWindowVisibled())
                    {
                        return;
                    }
                    int sceneid = AppCC.instance.terrainApplicationController().getCurrentScene();
                    AppCC.instance.campusApplicationcontroller().setCurCityId(sceneid);
                    GameFunction.showMediator(WindowMediatorNameDefine.CAMPUS_SMALLGAME_MEDIATOR);
                }
            }
            else if (ApplicationNotificationCenter.CAMPUS_SMALLGAME_INSTANCE_END == notification.Name)
            {
                // Hands the current set number and the server random list back to the game
                // mediator, then resets the stored maximum player grade.
                BaseGameMediator.instance.setCurLoopNo(m_curLoopId);
                BaseGameMediator.instance.setServerRandList(m_svrRandomList);
                AppCC.instance.campusApplicationcontroller().resetMaxPlayerGradeId();
            }
            else if (ApplicationNotificationCenter.CAMPUS_SMALLGAME_PLAY_NOTI == notification.Name)
            {
                // Set 1 also starts the count-box animation and, after the timer is registered,
                // redraws the pass count with animation.
                if (m_curLoopId == 1)
                {
                    sendNotification(ApplicationNotificationCenter.CAMPUS_COUNTBOX_START_ANIMATION_DO);
                }
                // Pitch falls as more pieces are already lit: with nothing lit it is N/N = 1.
                float pitch = (BaseGameMediator.COUNT_TIME_PIECE_NUM - m_view.m_lightNum) / (BaseGameMediator.COUNT_TIME_PIECE_NUM);
                AppCC.instance.audioApplicationController().playUISound(m_view.audioId_fillTime, pitch);
                // The fill clock resumes from the lit fraction, so the timer only animates the
                // part of the bar that is still missing.
                m_countTime = m_view.m_lightNum / BaseGameMediator.COUNT_TIME_PIECE_NUM * m_fullCountTime;
                GlobalTimer.getInstance().addGlobalTimerEventListener(this);

                if (m_curLoopId == 1)
                {
                    m_view.updatePassCount(m_curLoopId, true);
                }
            }
            else if (ApplicationNotificationCenter.CAMPUS_COUNT_TIME_OVER_DO == notification.Name)
            {
                // Starts the view's time-up animation; this notification is handled even while the
                // window is hidden.
                m_view.playTimeUpAnimation();
            }
            else if (ApplicationNotificationCenter.LOADING_END == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Only a finished load of a campus-type copy starts the music, shows the play
                // panel and opens the countdown window; other loads are ignored.
                BaseCopyConfigData config = (BaseCopyConfigData)notification.Body;
                if (config is CopyConfigData)
                {
                    CopyConfigData ccConfigData = (CopyConfigData)config;
                    if (ccConfigData.getCopyType() == CopyDefine.COPY_TYPE_CAMPUS)
                    {
                        m_view.playBackgroundMusic();
                        m_view.m_playWrapper.show();
                        m_view.hidePlayOther();
                        GameFunction.showMediator(WindowMediatorNameDefine.CAMPUS_COUNTDOWN_MEDIATOR);
                    }
                }
            }
            else if (ApplicationNotificationCenter.START_CAMPUS_GAME_END == notification.Name)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The start button is re-enabled before it is hidden, so it works the next time it
                // is shown.
                m_view.m_btnStartGame.isEnabled = true;
                m_view.m_btnStartGame.hide();
            }
        }

        /// <summary>
        /// A null check here lets the set start work before any game mediator exists.
        /// </summary>
        protected void prepare4NewSet()
        {
            if (BaseGameMediator.instance != null)
            {
                BaseGameMediator.instance.prepare4NewSet();
            }
        }

        //--------------------------- player life and stat -------------------
        protected void cleanPlayerLifeAndStateWithMy()
        {
            m_playerLifeListWithMy.Clear();
            m_playerStatListWithMy.Clear();
        }

        protected void cleanPlayerLifeAndStateWithMember()
        {
            m_playerLifeListWithMember.Clear();
            m_playerStatListWithMember.Clear();
        }

        /// <summary>
        /// Draws the buffered state and then the life of the local player only, and empties the
        /// buffers. After the game ends the buffers are just dropped. An empty life list skips
        /// drawing and also leaves the state buffer in place.
        /// </summary>
        protected void updateMyLifeAndStat(bool bSkipTween = false)
        {
            if (m_isGameEnd)
            {
                cleanPlayerLifeAndStateWithMy();
                return;
            }
            if (m_playerLifeListWithMy.Count > 0)
            {
                updateMemberStatWithMy(m_playerStatListWithMy, ref m_showStatPlayerID, bSkipTween);
                updateMemberLifeWithMy(m_playerLifeListWithMy, ref m_showStatPlayerID, bSkipTween);
                cleanPlayerLifeAndStateWithMy();
            }
        }

        /// <summary>
        /// Same as updateMyLifeAndStat, but for every player except the local one; the state
        /// entries are drawn before the lives.
        /// </summary>
        protected void updateMemberLifeAndStat(bool bSkipTween = false)
        {
            if (m_isGameEnd)
            {
                cleanPlayerLifeAndStateWithMember();
                return;
            }
            if (m_playerLifeListWithMember.Count > 0)
            {
                updateMemberStatWithMember(m_playerStatListWithMember, ref m_showStatPlayerID, bSkipTween);
                updateMemberLifeWithMember(m_playerLifeListWithMember, ref m_showStatPlayerID, bSkipTween);
                cleanPlayerLifeAndStateWithMember();
            }
        }

        /// <summary>
        /// The game template gives the game type to store and the copy id to request. A missing
        /// template clears m_isSentRequest so a later open request can retry.
        /// </summary>
        private void sendCreateTeamRequest(int gameid)
        {
            CampusGameTempleteConfigData cconfiguration = (CampusGameTempleteConfigData)(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ConfigDataTemplateTable, gameid));
            if (cconfiguration == null)
            {
                m_isSentRequest = false;
                return;
            }
            int gametype = cconfiguration.getGameType();
            AppCC.instance.campusApplicationcontroller().setGameType(gametype);
            MessageCreateTeam msg = new MessageCreateTeam();
            msg.battleid = GameCommonInfo.CAMPUS_BATTLE_ID;
            msg.copyid = cconfiguration.getCopyId();
            // The reply to CREATE_COPY_TEAM_DO arrives as CREATE_TEAM_END, which opens the window.
            SendNotification(ApplicationNotificationCenter.CREATE_COPY_TEAM_DO, msg);
        }

        /// <summary>
        /// Matches sendCreateTeamRequest except for the activity battle id; CREATE_TEAM_END accepts
        /// either id.
        /// </summary>
        private void sendCreateTeamRequestWithActivity(int gameid)
        {
            CampusGameTempleteConfigData cconfiguration = (CampusGameTempleteConfigData)(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ConfigDataTemplateTable, gameid));
            if (cconfiguration == null)
            {
                m_isSentRequest = false;
                return;
            }
            int gametype = cconfiguration.getGameType();
            AppCC.instance.campusApplicationcontroller().setGameType(gametype);
            MessageCreateTeam msg = new MessageCreateTeam();
            msg.battleid = GameCommonInfo.CAMPUS_ACTIVITY_BATTLE_ID;
            msg.copyid = cconfiguration.getCopyId();
            SendNotification(ApplicationNotificationCenter.CREATE_COPY_TEAM_DO, msg);
        }

        private void updateTeamMember()
        {
            // The view has two slots. The captain goes to m_PlayerCaptain and every other member
            // to m_PlayerMember, so a second non-captain would overwrite the first.
            m_view.showPlayer(m_isStartPanel);
            List<TeamMemberInfo> memberList = AppCC.instance.teamController.getMyTeamMemberList();
            if (memberList == null)
            {
                return;
            }
            // With one member the second slot is cleared and hidden. If no set is running, the
            // invite panel and start button appear so the player can wait for, or skip, a
            // teammate.
            if (memberList.Count == 1)
            {
                m_view.m_PlayerMember.updateLifeIcon(0, false);
                m_view.m_PlayerMember.hidePlayer(); //默认隐藏队员
                if (!m_isGameRun)
                {
                    m_view.m_inviteWrapper.show();
                    m_view.m_btnStartGame.show();
                    m_view.m_startLabel.hide();
                }
            }
            for (int i = 0; i < memberList.Count; i++)
            {
                // A member with no cached role gets a public-info request instead.
                // CHAR_PUBLIC_INFO_NOTI calls this method again, and the slot is filled on that
                // pass.
                RoleData role = AppCC.instance.roleDataController.getFirstRole(memberList[i].charid, 0);
                if (role == null)
                {
                    GetCharVO vo = new GetCharVO();
                    vo.charId = memberList[i].charid;
                    vo.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
                    SendNotification(ApplicationNotificationCenter.GET_CHAR_PUBLIC_INFO_DO, vo);
                }
                else
                {
                    if (memberList[i].isCaptain)
                    {
                        // While walking the list, the controller's captain flag is set from
                        // whichever member entry is the local player.
                        if (memberList[i].charid == GameCommonInfo.MY_UID)
                        {
                            AppCC.instance.campusApplicationcontroller().setIsCaptain(true);
                        }
                        m_view.updatePlayerCaptain(role);
                    }
                    else
                    {
                        if (memberList[i].charid == GameCommonInfo.MY_UID)
                        {
                            AppCC.instance.campusApplicationcontroller().setIsCaptain(false);
                        }
                        m_view.updatePlayerMember(role);
                    }
                }
            }
        }

        /// <summary>
        /// Sends each life to the captain slot or the member slot, and also stores the local
        /// player's own count in the campus controller.
        /// </summary>
        private void updateMemberLife(List<AttrKeyValue> lifeList, bool bSkipTween = false)
        {
            int captainid = AppCC.instance.teamController.getTeamCaptain();
            for (int i = 0; i < lifeList.Count; i++)
            {
                AttrKeyValue avPair = lifeList[i];
                if (avPair.key == GameCommonInfo.MY_UID)
                {
                    AppCC.instance.campusApplicationcontroller().setLifeCount(avPair.value);
                }

                if (avPair.key == captainid)
                {
                    m_view.m_PlayerCaptain.updateLifeIcon(avPair.value, bSkipTween);
                }
                else
                {
                    m_view.m_PlayerMember.updateLifeIcon(avPair.value, bSkipTween);
                }
            }
        }

        /// <summary>
        /// Handles only the first entry for the local player and then stops. Its life goes to the
        /// controller and to whichever slot the local player holds. The dictionary argument is not
        /// read here.
        /// </summary>
        private void updateMemberLifeWithMy(List<AttrKeyValue> lifeList, ref Dictionary<int, int> dicExcept, bool bSkipTween = false)
        {
            int captainid = AppCC.instance.teamController.getTeamCaptain();
            for (int i = 0; i < lifeList.Count; i++)
            {
                AttrKeyValue avPair = lifeList[i];
                if (avPair.key == GameCommonInfo.MY_UID)
                {
                    AppCC.instance.campusApplicationcontroller().setLifeCount(avPair.value);
                    if (avPair.key == captainid)
                    {
                        m_view.m_PlayerCaptain.updateLifeIcon(avPair.value, bSkipTween);
                    }
                    else
                    {
                        m_view.m_PlayerMember.updateLifeIcon(avPair.value, bSkipTween);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Draws every other player's life in their slot. The local player's own entry only updates
        /// the stored count and is not drawn here, so its icon waits for updateMemberLifeWithMy.
        /// </summary>
        private void updateMemberLifeWithMember(List<AttrKeyValue> lifeList, ref Dictionary<int, int> dicExcept, bool bSkipTween = false)
        {
            int captainid = AppCC.instance.teamController.getTeamCaptain();
            for (int i = 0; i < lifeList.Count; i++)
            {
                AttrKeyValue avPair = lifeList[i];
                if (avPair.key != GameCommonInfo.MY_UID)
                {
                    if (avPair.key == captainid)
                    {
                        m_view.m_PlayerCaptain.updateLifeIcon(avPair.value, bSkipTween);
                    }
                    else
                    {
                        m_view.m_PlayerMember.updateLifeIcon(avPair.value, bSkipTween);
                    }
                }
                else
                {
                    AppCC.instance.campusApplicationcontroller().setLifeCount(avPair.value);
                }

            }
        }

        /// <summary>
        /// The member slot is zeroed only when it is shown, so a solo player's hidden slot is left
        /// untouched.
        /// </summary>
        private void setMemberLifeZero()
        {
            AppCC.instance.campusApplicationcontroller().setLifeCount(0);
            m_view.m_PlayerCaptain.updateLifeIcon(0);
            if (m_view.m_PlayerMember.m_show)
            {
                m_view.m_PlayerMember.updateLifeIcon(0);
            }
        }

        private void updateMemberStat(List<AttrKeyValue> StatList, bool bSkipTween = false)
        {
            int captainid = AppCC.instance.teamController.getTeamCaptain();
            for (int i = 0; i < StatList.Count; i++)
            {
                AttrKeyValue avPair = StatList[i];
                if (avPair.key == captainid)
                {
                    m_view.m_PlayerCaptain.updateStat(avPair.value, bSkipTween);
                }
                else
                {
                    m_view.m_PlayerMember.updateStat(avPair.value, bSkipTween);
                }
            }
        }

        /// <summary>
        /// The local player's state is shown at most once per set. When updateStat returns true the
        /// id goes into dicExcept (m_showStatPlayerID), and the set start clears it.
        /// </summary>
        private void updateMemberStatWithMy(List<AttrKeyValue> StatList, ref Dictionary<int, int> dicExcept, bool bSkipTween = false)
        {
            int captainid = AppCC.instance.teamController.getTeamCaptain();
            for (int i = 0; i < StatList.Count; i++)
            {
                AttrKeyValue avPair = StatList[i];
                if (avPair.key == GameCommonInfo.MY_UID)
                {
                    if (!dicExcept.ContainsKey(avPair.key))
                    {
                        bool bShow = false;
                        if (GameCommonInfo.MY_UID == captainid)
                        {
                            bShow = m_view.m_PlayerCaptain.updateStat(avPair.value, bSkipTween);
                        }
                        else
                        {
                            bShow = m_view.m_PlayerMember.updateStat(avPair.value, bSkipTween);
                        }

                        if (bShow)
                        {
                            dicExcept.Add(avPair.key, 1);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The same once-per-set rule as updateMemberStatWithMy, applied to every entry except the
        /// local player.
        /// </summary>
        private void updateMemberStatWithMember(List<AttrKeyValue> StatList, ref Dictionary<int, int> dicExcept, bool bSkipTween = false)
        {
            int captainid = AppCC.instance.teamController.getTeamCaptain();
            for (int i = 0; i < StatList.Count; i++)
            {
                AttrKeyValue avPair = StatList[i];
                if (!dicExcept.ContainsKey(avPair.key))
                {
                    bool bShow = false;
                    if (avPair.key != GameCommonInfo.MY_UID)
                    {
                        if (avPair.key == captainid)
                        {
                            bShow = m_view.m_PlayerCaptain.updateStat(avPair.value, bSkipTween);
                        }
                        else
                        {
                            bShow = m_view.m_PlayerMember.updateStat(avPair.value, bSkipTween);
                        }
                        if (bShow)
                        {
                            dicExcept.Add(avPair.key, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True as soon as any entry has a positive life. For example, lives {0, 2} give true and
        /// {0, 0} give false; an empty list gives false.
        /// </summary>
        private bool checkCurLife(List<AttrKeyValue> playerLifeList)
        {
            for (int i = 0; i < playerLifeList.Count; i++)
            {
                if (playerLifeList[i].value > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void resetMemberStat()
        {
            m_view.m_PlayerCaptain.resetStat();
            m_view.m_PlayerMember.resetStat();
        }

        #endregion
        #region from BaseViewMediator
        /// <summary>
        /// Runs with the stored game id. The template's count seconds are what the count display
        /// and the fill bar show, and the cast result is used without a null check.
        /// </summary>
        protected override void doPrepareWindow()
        {
            m_countTime = 0f;
            int gameid = AppCC.instance.campusApplicationcontroller().getGameId();
            CampusGameTempleteConfigData cconfiguration = (CampusGameTempleteConfigData)(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ConfigDataTemplateTable, gameid));
            m_countSecs = cconfiguration.getCountSecs();
            m_view.updateCountTime(m_countSecs, 0, false);
            m_view.reset();
        }

        /// <summary>
        /// Hides the terrain and locks the UI position while the window is open. Scene type 4 also
        /// hides the distance viewers; doHideWindowInner undoes all of this.
        /// </summary>
        protected override void doShowWindowInner()
        {
            initData();
            ApplicationControllerCenter.getInstance().terrainApplicationController().hideTerrain();
            ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(true, UIRootWrapper.UILockPosition);
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == 4)
            {
                DistanceViewerManagerCenter.instance.hideDistanceViewers();
            }
            // Activity games hide the invite area and show the activity label in the win-count
            // field; normal games show invites and the pass count.
            if (AppCC.instance.campusApplicationcontroller().getActivityID() > 0)
            {
                m_view.m_inviteContainer.hide();
                m_view.showWinCount();
                m_view.m_winCountLabel.text = LanguageConfig.instance.getCommonString(LanguageArgs.CAMPUS_COUNT_ACTIVITY);
                m_view.hidePassCount();
            }
            else
            {
                m_view.m_inviteContainer.show();
                m_view.showPassCount();
                m_view.hideWinCount();
            }
        }

        /// <summary>
        /// Clearing m_isSentRequest here is what lets a later open request send again once this
        /// window has appeared.
        /// </summary>
        protected void initData()
        {
            m_isGameEnd = false;
            m_isGameRun = false;
            m_isSentRequest = false;
            m_view.m_btnClose.addListener(this);
            updateTeamMember();
            m_view.updateStartShow(m_isStartPanel);
        }

        protected override void addEvent()
        {
        }

        protected override void removeEvent()
        {
        }

        /// <summary>
        /// Distance viewers come back only in scene type 4 and when the player's landing id is 0.
        /// </summary>
        protected override void doHideWindowInner()
        {
            ApplicationControllerCenter.getInstance().terrainApplicationController().showTerrain();
            ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(false, Vector3.zero);
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == 4 && ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() == 0)
            {
                DistanceViewerManagerCenter.instance.showDistanceViewers();
            }
        }
        #endregion
        #region IUIButtonWrapperEventListener implementation
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Closing only asks to leave the team. The window itself closes when a team-exit
            // notification comes back.
            if (wrapper.Equals(m_view.m_btnClose))
            {
                sendNotification(ApplicationNotificationCenter.EXIT_TEAM_DO);
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion
        #region IPromptEventListener Members

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object data)
        {
            // Invite prompts join the invited team after the checks in acceptTeamInvite. The int
            // data comes from the dismissed-team prompt and requests re-entry to the saved city.
            if (data is InviteSmallGameRequestData)
            {
                InviteSmallGameRequestData reqData = data as InviteSmallGameRequestData;
                acceptTeamInvite(reqData, true);
            }
            else if (data is int)
            {
                int cityid = AppCC.instance.campusApplicationcontroller().getCurCityId();
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, cityid);
            }
        }

        /// <summary>
        /// Returns false, with a message, if the player already has a team or the invite's grade is
        /// above the player's maximum grade; it returns false silently if the game template is
        /// missing. For example, max grade 3 and invite grade 4 are rejected. Game type, random
        /// flag and game id are stored before the grade check, while the entrance is stored only
        /// after it passes.
        /// </summary>
        public bool acceptTeamInvite(InviteSmallGameRequestData msg, bool isJoinTeam)
        {
            int myTeamId = AppCC.instance.teamController.getMyTeamID();
            if (myTeamId != 0)
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(LanguageArgs.TEAM_CANT_JOIN));
                return false;
            }
            int gametype = msg.gametype;
            int teamid = msg.teamid;
            int gameid = msg.gameid;
            int entranceid = msg.entranceid;
            int gradeid = msg.gradeid;
            m_isRandom = (gametype == (int)com.bridano.v2.campus.campus_battle_type.CAMPUS_BATTLE_TYPE_RANDOM);

            CampusGameTempleteConfigData cconfiguration = (CampusGameTempleteConfigData)(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ConfigDataTemplateTable, gameid));
            if (cconfiguration == null)
            {
                return false;
            }

            int copytype = cconfiguration.getGameType();
            AppCC.instance.campusApplicationcontroller().setGameType(copytype);
            AppCC.instance.campusApplicationcontroller().setRandomGame(m_isRandom);
            AppCC.instance.campusApplicationcontroller().setGameId(gameid);
            int maxGradeId = AppCC.instance.campusApplicationcontroller().getMaxPlayerGradeId();
            if (maxGradeId < gradeid)
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(LanguageArgs.NO_MORE_IN_CAMPUS), PromptDefine.AudioStyle.None);
                return false;
            }
            AppCC.instance.campusApplicationcontroller().setEntanceId(entranceid);
            if (isJoinTeam)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.JOIN_TEAM_DO, teamid);
            }
            return true;
        }

        /// <summary>
        /// Advances the fill clock each tick and redraws only after more than one piece of time has
        /// passed since the last redraw. The lit count is (int)(N * t / full), so with full 1.5 and
        /// t 0.75 half the N pieces are lit. At full time the bar is clamped to N pieces, the
        /// listener is removed, play is enabled and the fill sound stops.
        /// </summary>
        private void onGlobalTimeEventInner(float deltaTime)
        {
            m_countTime = m_countTime + deltaTime;
            if (m_countTime - m_countBeforeTime > m_pieceTime)
            {
                m_countBeforeTime = m_countTime;
                if (m_countTime > m_fullCountTime)
                {
                    m_countTime = m_fullCountTime;
                }
                // passcount is set here and at full time but is never used; the view always gets
                // m_countSecs.
                int passcount = (int)(m_countSecs * m_countTime / m_fullCountTime);
                int fullLight = (int)BaseGameMediator.COUNT_TIME_PIECE_NUM;
                int lightnum = (int)(fullLight * m_countTime / m_fullCountTime);
                if (m_countTime >= m_fullCountTime)
                {
                    passcount = m_countSecs;
                    lightnum = fullLight;
                }
                m_view.updateCountTime(m_countSecs, lightnum, true);
                if (m_countTime >= m_fullCountTime)
                {
                    GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
                    BaseGameMediator.instance.setPlayStat(true);
                    AppCC.instance.audioApplicationController().stopUISound(m_view.audioId_fillTime);
                }
            }
        }
        /// <summary>
        /// Each tick is forwarded with its delta time; the return value is always false.
        /// </summary>
        public bool onGlobalTimerEvent(GlobalTimerParam param)
        {
            onGlobalTimeEventInner(param.deltaTime);
            return false;
        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
        }

        /// <summary>
        /// Shows the doing state on each slot that is currently shown.
        /// </summary>
        public void showDoingState() 
        {
            if (m_view.m_PlayerCaptain.isShowPlayer())
            {
                m_view.m_PlayerCaptain.showDoingState();
            }
            if (m_view.m_PlayerMember.isShowPlayer())
            {
                m_view.m_PlayerMember.showDoingState();
            }
        }

        /// <summary>
        /// Clears the doing state only on the slot the local player holds: the captain slot if the
        /// local player is captain, otherwise the member slot.
        /// </summary>
        public void hideDoingState()
        {
            int captid = AppCC.instance.teamController.getTeamCaptain();
            if (captid == GameCommonInfo.MY_UID)
            {
                if (m_view.m_PlayerCaptain.isShowPlayer())
                {
                    m_view.m_PlayerCaptain.hideDoingState();
                }
            }
            else
            {
                if (m_view.m_PlayerMember.isShowPlayer())
                {
                    m_view.m_PlayerMember.hideDoingState();
                }
            }
        }

        #endregion

        private SmallGameView m_view;
        /// <summary>
        /// Length of the fill-bar animation, compared with summed deltaTime, so it is the bar's
        /// full time in seconds.
        /// </summary>
        private float m_fullCountTime = 1.5f;

        private int m_curLoopId;

        /// <summary>
        /// Server random list for the current set. It is set at each set start and passed to the
        /// game mediator both then and on CAMPUS_SMALLGAME_INSTANCE_END.
        /// </summary>
        private List<int> m_svrRandomList;
        /// <summary>
        /// The "My" lists buffer the local player's lives and states until UPDATE_PLAYER_LIFE_STAT;
        /// the "Member" lists are drawn at once and then emptied.
        /// </summary>
        private List<AttrKeyValue> m_playerLifeListWithMy = new List<AttrKeyValue>();
        private List<AttrKeyValue> m_playerStatListWithMy = new List<AttrKeyValue>();
        private List<AttrKeyValue> m_playerLifeListWithMember = new List<AttrKeyValue>();
        private List<AttrKeyValue> m_playerStatListWithMember = new List<AttrKeyValue>();
        /// <summary>
        /// Ids of players whose state has already been shown this set; the value is always 1.
        /// </summary>
        private Dictionary<int, int> m_showStatPlayerID = new Dictionary<int, int>();
        private bool m_isStartPanel;
        private bool m_isGameEnd;
        private bool m_isRandom;

        private int m_countSecs;
        /// <summary>
        /// Shared by the fill-bar timer and the countdown notification, which overwrites it with
        /// the remaining count.
        /// </summary>
        private float m_countTime;
        private float m_pieceTime;
        /// <summary>
        /// Fill-clock value at the last redraw; a redraw happens only when the clock is more than
        /// m_pieceTime past it.
        /// </summary>
        private float m_countBeforeTime;
        private bool m_isGameRun;
        /// <summary>
        /// Last countdown value the sound played for, so the same value does not repeat the sound.
        /// </summary>
        private float m_old_countTime;
        /// <summary>
        /// True while a team-creation or random-entrance request is pending with the window hidden.
        /// </summary>
        private bool m_isSentRequest;

    }
}
