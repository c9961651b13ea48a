/*
 * Handles the client's side of instanced copies and teams by sending request messages to the
 * server, reacting to its pushes and confirmations, and turning each into named notifications for
 * the rest of the client. Three overrides return lists of error codes, pushed message IDs and
 * confirmed request IDs, and the matching process methods branch on those same values to call a
 * private handler. Handlers mostly store data in the shared controllers and then raise a
 * notification, so listeners find the data already in place. The public methods build one request
 * each and send it, some after a cheat check, an open-system check or a cache flag. Three fetch
 * flags are set when a confirmation arrives and cleared by onSkipDay and doResetModel; between
 * those points the matching get method re-raises its notification and sends no new request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.copy;
using com.bridano.v2.expedition;
using com.bridano.v2.character;

namespace CyviDor
{
    //副本协议
    public class CopyProxy : BaseKeepConnectionProxy
    {
        /// <summary>
        /// Set to true when the MessageGetOtherIslandInfo request is confirmed. While it is true,
        /// getEliteInfo only raises ELITE_COPY_NOTI and sends no new request; onSkipDay and
        /// doResetModel set it back to false.
        /// </summary>
        private bool m_isFetchElite = false;
        /// <summary>
        /// Set to true when the secret copy info request is confirmed. While it is true,
        /// getSecretInfo raises GET_SECRET_COPY_END from the cache without asking the server again.
        /// </summary>
        private bool m_isFetchSecretCopy = false;
        /// <summary>
        /// Checked by getDayCopy: when it is true, that method only raises DAY_COPY_NOTI and does
        /// not send MessageDailyMaxScoreInfoReq.
        /// </summary>
        private bool m_isFetchDayCopy = false;
        /// <summary>
        /// A working list that createTeamVoice clears and refills with the current team's member
        /// ids each time it runs. It is then handed to the team channel creation call.
        /// </summary>
        private List<int> m_teamPlayerIDs;

        /// <summary>
        /// Holds the last contest single info message seen by onGBSingleList; it is replaced
        /// whenever a new one arrives.
        /// </summary>
        private MessageGetContestSingleInfoNoti m_bgMsg = null;
        /// <summary>
        /// The same list instance for the life of the proxy. onGBSingleList clears it, refills it
        /// and sorts it, and getGbMsgInner returns it by reference, so a held reference changes
        /// when the next message arrives.
        /// </summary>
        private List<ClientContestSingleInfo> m_sortRankList = null;

        /// <summary>
        /// Registers under the name COPY_PROXY, which the static getGbMsg uses to look this
        /// instance up through the facade. Both lists are created here, so handlers can call Clear
        /// on them without a null check.
        /// </summary>
        public CopyProxy()
            : base("COPY_PROXY")
        {
            m_teamPlayerIDs = new List<int>();
            m_sortRankList = new List<ClientContestSingleInfo>();
        }

        // WG_KEY:存储数据 WG_KILL_MONSTER:杀挂机取数据 START_COPY:副本开始 END_COPY:副本结束 WG_ATTR_CHECK:人物属性检测
        public static int WG_KEY = 1, WG_KILL_MONSTER = 2, WG_START_COPY = 3, WG_END_COPY = 4, WG_ATTR_CHECK = 5, WG_PLAYER = 6, WG_IS_DETECTED = 7;

        /// <summary>
        /// Error codes listed here are the ones processErrorCode branches on. A code that is added
        /// here without a branch there is received and does nothing.
        /// </summary>
        protected override List<int> interestErrorCodes()
        {
            List<int> errCodeList = new List<int>();
            errCodeList.Add(-1828716385);
            errCodeList.Add(-1828716497);
            errCodeList.Add(-1828716384);
            errCodeList.Add(-1828716396);
            errCodeList.Add(-1828716376);
            errCodeList.Add(-1828716362);
            errCodeList.Add(-1828716363);
            return errCodeList;
        }

        /// <summary>
        /// Turns each listed error code into a notification or a UI action; codes with no branch
        /// fall through and do nothing. The existing comments give the meaning of each code.
        /// </summary>
        protected override void processErrorCode(int errorCode, IDomainMessageProtocolRequest request)
        {
            if (errorCode == -1828716385)           //副本还没开始
            {

            }
            else if (errorCode == -1828716363)      // 当前不在组队副本阶段
            {
                SendNotification("TEAM_NEXT_COPY_ERROR");
            }
            else if (errorCode == -1828716497)      //加载超时
            {
                SendNotification("BATTLE_LOAD_TIME_OUT");
            }
            else if (errorCode == -1828716384)      //队员加载超时
            {
                SendNotification("BATTLE_OTHERS_LOAD_TIME_OUT");
            }
            else if (errorCode == -1828716396)
            {                                              //副本未接取,开启副本或日常筛子必弹reset_erro
                // The player object is fetched from the player controller at the moment the error
                // arrives, and show is called on it only when one exists.
                IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                if (player != null)
                {
                    player.show();
                }

            }
            else if (errorCode == -1828716376)  //复活超时
            {
                // Raises SINGLE_COPY_REVIVE_END with body false and an empty type. The confirmed
                // revive request raises the same name with true, so a listener can tell a timeout
                // from a success by the body.
                sendNotification("SINGLE_COPY_REVIVE_END", false, string.Empty);
            }
            else if (errorCode == -1828716362)       //PVE次数不足
            {
                SendNotification("BATTLE_CONSUME_NOT_ENOUGH");
            }
        }

        /// <summary>
        /// IDs of server-pushed messages routed into processReceiveProtocolResponse. Adding a
        /// message type takes both an entry here and a branch there.
        /// </summary>
        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> protocolIDList = new List<int>();
            protocolIDList.Add(MessageMainCopyBagInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageCopyEndNoti.msgIdentifity);
            protocolIDList.Add(MessageTeamListNoti.msgIdentifity);
            protocolIDList.Add(MessageTeamListDelNoti.msgIdentifity);
            protocolIDList.Add(MessageMyTeamInfoChangeNoti.msgIdentifity);
            protocolIDList.Add(MessageExitTeam.msgIdentifity);
            protocolIDList.Add(MessageEnterTeamCopyNoti.msgIdentifity);
            protocolIDList.Add(MessageTeamCopyStartNoti.msgIdentifity);
            protocolIDList.Add(4905);
            protocolIDList.Add(MessageOtherIslandInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageWipeCopyEndExNoti.msgIdentifity);
            protocolIDList.Add(MessageRandomSerialNoti.msgIdentifity);
            protocolIDList.Add(MessageCharFightInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageSendExpeditionInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageOpenBoxResponse.msgIdentifity);
            protocolIDList.Add(MessageSecretCopyNoti.msgIdentifity);
            protocolIDList.Add(MessageDailyMaxScoreInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageCancelInvitePKNoti.msgIdentifity);
            protocolIDList.Add(MessageInvitePKNoti.msgIdentifity);
            protocolIDList.Add(MessageAnswerInvitePKNoti.msgIdentifity);
            protocolIDList.Add(MessagePKServerReadyNoti.msgIdentifity);
            protocolIDList.Add(MessageTeamPVECountNoti.msgIdentifity);
            protocolIDList.Add(MessageBossCopyProgressNoti.msgIdentifity);
            protocolIDList.Add(MessageBossCopyEnterNoti.msgIdentifity);
            protocolIDList.Add(MessageTeamCopyReviveNoti.msgIdentifity);
            protocolIDList.Add(MessageBattleFightInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageMyBattleFightInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageDrawTeamCopyAwardNoti.msgIdentifity);
            protocolIDList.Add(MessageAnswerCopyEnterNoti.msgIdentifity);
            protocolIDList.Add(MessageActivityCopyEnterNoti.msgIdentifity);
            protocolIDList.Add(MessageAnswerCopyProgressNoti.msgIdentifity);
            protocolIDList.Add(MessageAnswerMyDataNoti.msgIdentifity);
            protocolIDList.Add(MessageXiuXingCopyInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageEnterSingleXXCopyNoti.msgIdentifity);
            protocolIDList.Add(MessageEnterTeamXXCopyNoti.msgIdentifity);
            protocolIDList.Add(MessagePetCopyInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageOfflinePKNoti.msgIdentifity);
            protocolIDList.Add(MessageActivityCopyMyDataNoti.msgIdentifity);
            protocolIDList.Add(MessageActivityCopyAllDataInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageCheckWaiGuaNoti.msgIdentifity);
            protocolIDList.Add(MessageSecretTeamNoti.msgIdentifity);
            protocolIDList.Add(MessageTellRelayServerInfo.msgIdentifity);
            protocolIDList.Add(MessageLoadingProgressNoti.msgIdentifity);
            protocolIDList.Add(MessageGetContestSingleInfoNoti.msgIdentifity);
            protocolIDList.Add(MessageGetContestInfoNoti.msgIdentifity);
            return protocolIDList;
        }

        /// <summary>
        /// Reads the message ID, casts the body with "as" to the type that matches that ID and
        /// passes it to one handler. The chain stops at the first match, and an ID with no branch
        /// is ignored.
        /// </summary>
        protected override void processReceiveProtocolResponse
        (IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            int messageID = response.getMessageID();
            if (messageID == MessageMainCopyBagInfoNoti.msgIdentifity)
            {
                onCopyRelateProgress(response.getResponseBody() as MessageMainCopyBagInfoNoti);
            }
            else if (messageID == MessageCopyEndNoti.msgIdentifity)
            {
                onCopyEnd(response.getResponseBody() as MessageCopyEndNoti);
            }
            else if (messageID == MessageTeamListNoti.msgIdentifity)
            {
                onTeamList(response.getResponseBody() as MessageTeamListNoti);
            }
            else if (messageID == MessageTeamListDelNoti.msgIdentifity)
            {
                onDeleteTeamList(response.getResponseBody() as MessageTeamListDelNoti);
            }
            else if (messageID == MessageMyTeamInfoChangeNoti.msgIdentifity)
            {
                onMyTeamNoti(response.getResponseBody() as MessageMyTeamInfoChangeNoti);
            }
            else if (messageID == MessageExitTeam.msgIdentifity)
            {
                onMyTeamPlayerExit(response.getResponseBody() as MessageExitTeam);
            }
            else if (messageID == MessageEnterTeamCopyNoti.msgIdentifity)
            {
                onTeamCopyTryEnterAndLoad(response.getResponseBody() as MessageEnterTeamCopyNoti);
            }
            else if (messageID == MessageTeamCopyStartNoti.msgIdentifity)
            {
                onTeamCopyStartFight(response.getResponseBody() as MessageTeamCopyStartNoti);
            }
            else if (messageID == MessageOtherIslandInfoNoti.msgIdentifity)
            {
                onSpeIslandCopyInfo(response.getResponseBody() as MessageOtherIslandInfoNoti);
            }
            else if (messageID == MessageWipeCopyEndExNoti.msgIdentifity)
            {
                onWipeCopyInfo(response.getResponseBody() as MessageWipeCopyEndExNoti);
            }
            else if (messageID == MessageRandomSerialNoti.msgIdentifity)
            {
                onRandomSerialinfo(response.getResponseBody() as MessageRandomSerialNoti);
            }
            else if (messageID == MessageCharFightInfoNoti.msgIdentifity)
            {
                onReceiveCharFightInfo(response.getResponseBody() as MessageCharFightInfoNoti);
            }
            else if (messageID == MessageSendExpeditionInfoNoti.msgIdentifity)
            {
                onExpeditionInfo(response.getResponseBody() as MessageSendExpeditionInfoNoti);
            }
            else if (messageID == MessageOpenBoxResponse.msgIdentifity)
            {
                onOpenCopyBox(response.getResponseBody() as MessageOpenBoxResponse);
            }
            else if (messageID == MessageSecretCopyNoti.msgIdentifity)
            {
                onSecretCopyInfo(response.getResponseBody() as MessageSecretCopyNoti);
            }
            else if (messageID == MessageDailyMaxScoreInfoNoti.msgIdentifity)
            {
                onDayCopyInfo(response.getResponseBody() as MessageDailyMaxScoreInfoNoti);
            }
            else if (messageID == MessageCancelInvitePKNoti.msgIdentifity)
            {
                onCancelInvitePkNoti(response.getResponseBody() as MessageCancelInvitePKNoti);
            }
            else if (messageID == MessageInvitePKNoti.msgIdentifity)
            {
                onInvitePkNoti(response.getResponseBody() as MessageInvitePKNoti);
            }
            else if (messageID == MessageAnswerInvitePKNoti.msgIdentifity)
            {
                onAnswerINvitePkNoti(response.getResponseBody() as MessageAnswerInvitePKNoti);
            }
            else if (messageID == MessagePKServerReadyNoti.msgIdentifity)
            {
                onReadyPkNoti(response.getResponseBody() as MessagePKServerReadyNoti);
            }
            else if (messageID == MessageTeamPVECountNoti.msgIdentifity)
            {
                onPveCount(response.getResponseBody() as MessageTeamPVECountNoti);
            }
            else if (messageID == MessageBossCopyProgressNoti.msgIdentifity)
            {
                onBossCopyStatus(response.getResponseBody() as MessageBossCopyProgressNoti);
            }
            else if (messageID == MessageBossCopyEnterNoti.msgIdentifity)
            {
                onBossCopyEnterNoti(response.getResponseBody() as MessageBossCopyEnterNoti);
            }
            else if (messageID == MessageTeamCopyReviveNoti.msgIdentifity)
            {
                onTeamCopyRevive(response.getResponseBody() as MessageTeamCopyReviveNoti);
            }
            else if (messageID == MessageBattleFightInfoNoti.msgIdentifity)
            {
                onBattleFightInfo(response.getResponseBody() as MessageBattleFightInfoNoti);
            }
            else if (messageID == MessageMyBattleFightInfoNoti.msgIdentifity)
            {
                onMyFightInfo(response.getResponseBody() as MessageMyBattleFightInfoNoti);
            }
            else if (messageID == MessageDrawTeamCopyAwardNoti.msgIdentifity)
            {
                onTeamDrawAward(response.getResponseBody() as MessageDrawTeamCopyAwardNoti);
            }
            else if (messageID == MessageAnswerCopyEnterNoti.msgIdentifity)
            {
                onEnterAnswerScene(response.getResponseBody() as MessageAnswerCopyEnterNoti);
            }
            else if (messageID == MessageActivityCopyEnterNoti.msgIdentifity)
            {
                onEnterActivityScene(response.getResponseBody() as MessageActivityCopyEnterNoti);
            }
            else if (messageID == MessageAnswerCopyProgressNoti.msgIdentifity)
            {
                onAnswerProgress(response.getResponseBody() as MessageAnswerCopyProgressNoti);
            }
            else if (messageID == MessageAnswerMyDataNoti.msgIdentifity)
            {
                onMyAnswerData(response.getResponseBody() as MessageAnswerMyDataNoti);
            }
            else if (messageID == MessageXiuXingCopyInfoNoti.msgIdentifity)
            {
                onXiuXingCopyInfoNoti(response.getResponseBody() as MessageXiuXingCopyInfoNoti);
            }
            else if (messageID == MessageEnterSingleXXCopyNoti.msgIdentifity)
            {
                onEnterSingleXXCopyNoti(response.getResponseBody() as MessageEnterSingleXXCopyNoti);
            }
            else if (messageID == MessageEnterTeamXXCopyNoti.msgIdentifity)
            {
                onEnterTeamXXCopyNoti(response.getResponseBody() as MessageEnterTeamXXCopyNoti);
            }
            else if (messageID == MessagePetCopyInfoNoti.msgIdentifity)
            {
                onPetCopyInfoNoti(response.getResponseBody() as MessagePetCopyInfoNoti);
            }
            else if (messageID == MessageOfflinePKNoti.msgIdentifity)
            {
                onOfflinePKNoti(response.getResponseBody() as MessageOfflinePKNoti);
            }
            else if (messageID == MessageActivityCopyMyDataNoti.msgIdentifity)
            {
                onActivityMyData(response.getResponseBody() as MessageActivityCopyMyDataNoti);
            }
            else if (messageID == MessageActivityCopyAllDataInfoNoti.msgIdentifity)
            {
                onActivityData(response.getResponseBody() as MessageActivityCopyAllDataInfoNoti);
            }
            else if (messageID == MessageCheckWaiGuaNoti.msgIdentifity)
            {
                onCheckWaiGua(response.getResponseBody() as MessageCheckWaiGuaNoti);
            }
            else if (messageID == MessageSecretTeamNoti.msgIdentifity)
            {
                onTeamSecret(response.getResponseBody() as MessageSecretTeamNoti);
            }
            else if (messageID == MessageTellRelayServerInfo.msgIdentifity)
            {                
                onTellRelayServerInfo(response.getResponseBody() as MessageTellRelayServerInfo);
            }
            else if (messageID == MessageLoadingProgressNoti.msgIdentifity)
            {
                onLoginProgressNoti(response.getResponseBody() as MessageLoadingProgressNoti);
            }
            else if (messageID == MessageGetContestSingleInfoNoti.msgIdentifity)
            {
                onGBSingleList(response.getResponseBody() as MessageGetContestSingleInfoNoti);
            }
            else if (messageID == MessageGetContestInfoNoti.msgIdentifity)
            {
                onGBRankList(response.getResponseBody() as MessageGetContestInfoNoti);
            }
        }

        /// <summary>
        /// Passes the whole contest info message on, with no local copy kept.
        /// </summary>
        private void onGBRankList(MessageGetContestInfoNoti msg)
        {
            SendNotification("GB_WINNER_INFO_NOTI", msg);
        }

        /// <summary>
        /// Rebuilds the contest ranking from the pushed list, keeping only entries whose
        /// single_zoneid equals the local GameCommonInfo.MY_ZONE_ID. The notification carries only
        /// the contest_id, so listeners read the sorted rows through getGbMsg or getGbMsgInner.
        /// </summary>
        private void onGBSingleList(MessageGetContestSingleInfoNoti msg)
        {
            m_bgMsg = msg;
            int myZoneID = GameCommonInfo.MY_ZONE_ID;
            // The list is reused, so it must be cleared here; without this, rows from an earlier
            // contest or an earlier push would stay mixed into the new ranking.
            m_sortRankList.Clear();
            foreach (var v in m_bgMsg.infos)
            {
                if (v.single_zoneid != myZoneID) //去掉不是自己分线的人
                {
                    continue;
                }

                m_sortRankList.Add(v);
            }

            // The sort is done once per push here, so readers of the list never sort it
            // themselves.
            m_sortRankList.Sort(compare);

            SendNotification("GB_SINGLE_INFO_NOTI", msg.contest_id);
        }

        /// <summary>
        /// Sort key for the contest ranking. Score is compared with its arguments swapped (y, x)
        /// and update_time with them in order (x, y), so the two keys sort in opposite directions,
        /// and update_time decides the order only when the scores compare equal.
        /// </summary>
        int compare(ClientContestSingleInfo x, ClientContestSingleInfo y)
        {
            int result = UtilityFunction.compareInt(y.single_score, x.single_score);
            if (result == 0)
            {
                return UtilityFunction.compareInt(x.update_time, y.update_time);
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; a caller that changes it changes the proxy's ranking.
        /// </summary>
        public List<ClientContestSingleInfo> getGbMsgInner()
        {
            return m_sortRankList;
        }

        /// <summary>
        /// A static entry point for code that has no reference to the proxy. It finds the instance
        /// registered under COPY_PROXY, so it depends on that registration having happened.
        /// </summary>
        public static List<ClientContestSingleInfo> getGbMsg()
        {
            CopyProxy tempProxy = ApplicationFacade.getInstance().RetrieveProxy("COPY_PROXY") as CopyProxy;

            return tempProxy.getGbMsgInner();
        }


        /// <summary>
        /// Forwards the whole MessageLoadingProgressNoti to listeners. The same message type is
        /// what sendLoadingProgress sends outward, carrying the local progress.
        /// </summary>
        private void onLoginProgressNoti(MessageLoadingProgressNoti msg)
        {
            SendNotification("TEAM_COPY_LOADING_PROGRESS_NOTI", msg);
        }



        /// <summary>
        /// Hands the relay server address, port and both frame rates from the message straight to
        /// the relay controller, which opens the connection.
        /// </summary>
        private void onTellRelayServerInfo(MessageTellRelayServerInfo msg)
        {
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().startConnection(msg.rs_addr, msg.rs_port, msg.physical_fps, msg.net_fps);
        }

        /// <summary>
        /// The team secret data is stored before the notification goes out, so a listener that
        /// reads the team controller in response sees the new data.
        /// </summary>
        private void onTeamSecret(MessageSecretTeamNoti msg)
        {
            AppCC.instance.teamController.addTeamSecret(msg);
            SendNotification("TEAM_SECRET_NOTI");
        }

        /// <summary>
        /// A WG_KEY message stores its value as the current key, and that key is later read back by
        /// copyEnd2Server. A WG_IS_DETECTED message raises WG_DETECTED. Messages of any other type
        /// are ignored.
        /// </summary>
        private void onCheckWaiGua(MessageCheckWaiGuaNoti msg)
        {
            if (msg.type == WG_KEY)
            {
                AppCC.instance.uiController.addWaiGuaKey(msg.value);
                SendNotification("CHECK_WAI_GUA_NOTI");

                // The received message object is reused: its type is changed to WG_START_COPY and
                // it is sent as the CHECK_WAI_GUA_DO body, so that listener gets the key value
                // just stored together with the start-copy type.
                msg.type = WG_START_COPY;
                SendNotification("CHECK_WAI_GUA_DO", msg);
            }
            else if (msg.type == WG_IS_DETECTED)
            {
                SendNotification("WG_DETECTED");
            }
        }

        //个人竞技场信息

        private void onActivityMyData(MessageActivityCopyMyDataNoti msg)
        {
            // Forwards the activity copy personal data unchanged; the paired handler below does
            // the same for the all-players data.
            sendNotification("ACT_MY_DATA_NOTI", msg);
        }

        private void onActivityData(MessageActivityCopyAllDataInfoNoti msg)
        {
            sendNotification("ACT_RANK_DATA_NOTI", msg);
        }

        /// <summary>
        /// Each offline PK type first writes CURRENT_PK_SCENE into global state and only then
        /// notifies, so listeners can read which scene to load. The bodies differ: the opponent
        /// charid for the arena type, nothing for the travel type, and the opponent band id for the
        /// score type. Any other type does nothing.
        /// </summary>
        private void onOfflinePKNoti(MessageOfflinePKNoti msg)
        {
            if (msg.type == com.bridano.v2.copy.kOfflinePKType.kOfflinePKType_JJC)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.JJC_SCENE);
                sendNotification("PK_MATCH_START_PK_END", msg.opp_charid);
            }
            else if (msg.type == com.bridano.v2.copy.kOfflinePKType.kOfflinePKType_RobTravel)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.SHIP_SCENE);
                SendNotification("START_ROB_END");
            }
            else if (msg.type == com.bridano.v2.copy.kOfflinePKType.kOfflinePKType_PkScore)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.PK_SCORE_SCENE);
                SendNotification("START_PK_SCORE_END", msg.opp_bandid);
            }
        }

        /// <summary>
        /// Forwards the pet copy info message unchanged.
        /// </summary>
        private void onPetCopyInfoNoti(MessagePetCopyInfoNoti msg)
        {
            sendNotification("PET_COPY_INFO_NOTI", msg);
        }

        /// <summary>
        /// The enter-copy pushes for single and team XiuXing copies are forwarded as separate
        /// notifications, each carrying its full message.
        /// </summary>
        private void onEnterSingleXXCopyNoti(MessageEnterSingleXXCopyNoti msg)
        {
            sendNotification("ENTER_SINGLE_XIUXING_COPY_END", msg);
        }

        private void onEnterTeamXXCopyNoti(MessageEnterTeamXXCopyNoti msg)
        {
            sendNotification("ENTER_TEAM_XIUXING_COPY_END", msg);
        }

        /// <summary>
        /// Forwards the XiuXing copy info message unchanged.
        /// </summary>
        private void onXiuXingCopyInfoNoti(MessageXiuXingCopyInfoNoti msg)
        {
            sendNotification("XIUXING_COPY_INFO_NOTI", msg);
        }

        

        /// <summary>
        /// Listeners receive only the scene id, not the whole message.
        /// </summary>
        private void onEnterAnswerScene(MessageAnswerCopyEnterNoti msg)
        {
            SendNotification("ANSWER_COPY_ENTER_SCENE_NOTI", msg.sceneid);
        }

        /// <summary>
        /// Always raises ACTIVITY_COPY_ENTER_SCENE_NOTI first. It then looks up the activity in
        /// config table 187 and raises at most one extra notification chosen by the activity type;
        /// an activity with no config entry gets only the first one.
        /// </summary>
        private void onEnterActivityScene(MessageActivityCopyEnterNoti msg)
        {
            {
                // KeyValue is used without "new" and has its fields assigned one by one, which C#
                // allows only for a struct. The notification therefore carries a boxed copy.
                KeyValue kv;
                kv.nKey = msg.activityid;
                kv.nValue = msg.sceneid;
                SendNotification("ACTIVITY_COPY_ENTER_SCENE_NOTI", kv);
            }

            // The lookup uses msg.activityid as its key; a missing entry, or one of another config
            // type, yields null through the "as" cast.
            ActivityConfigData data = CDMC.instance.getData(187, msg.activityid) as ActivityConfigData;
            if (data != null)
            {
                if (data.getActType() == ActivityConfigData.ACT_UP_100)
                {
                    SendNotification("FLOOR_100_COPY_ENTER_NOTI", msg);
                }
                else if (data.getActType() == ActivityConfigData.ACT_FORWARD_100)
                {
                    SendNotification("METER_100_COPY_ENTER_NOTI", msg);
                }
                else if (data.getActType() == ActivityConfigData.ACT_CAMPUS_GAME)
                {
                    // For the campus game, the controller gets the scene id as the game id, an
                    // entrance id of -1 and the activity id before the notification fires, so the
                    // receiving screen finds all three already set.
                    AppCC.instance.campusApplicationcontroller().setGameId(msg.sceneid);
                    AppCC.instance.campusApplicationcontroller().setEntanceId(-1);
                    AppCC.instance.campusApplicationcontroller().setActivityID(msg.activityid);
                    SendNotification("CAMPUS_ACTIVITY_ENTER_NOTI", msg);
                }
            }
        }

        /// <summary>
        /// Refreshes the client's ANSWER_CD cooldown from the push. If no entry for that type
        /// exists yet, one is created with the type set, and in both cases its lefttime becomes
        /// msg.cd_time before it is added back.
        /// </summary>
        private void onAnswerProgress(MessageAnswerCopyProgressNoti msg)
        {
            ClientCDInfo info = AppCC.instance.myPlayerController.getCDInfo(CDTimeConfigData.ANSWER_CD);
            if (info == null)
            {
                info = new ClientCDInfo();
                info.cdtype = CDTimeConfigData.ANSWER_CD;
            }
            info.lefttime = msg.cd_time;
            AppCC.instance.myPlayerController.addCDInfo(info);
            SendNotification("ANSWER_DATE_NOTI", msg);
        }

        /// <summary>
        /// Only the question field of the message is passed on.
        /// </summary>
        private void onMyAnswerData(MessageAnswerMyDataNoti msg)
        {
            SendNotification("MY_RIGHT_ANSWER_DATE_NOTI", msg.question);
        }

        /// <summary>
        /// Only the award field of the message is passed on.
        /// </summary>
        private void onTeamDrawAward(MessageDrawTeamCopyAwardNoti msg)
        {
            SendNotification("DRAW_TEAM_AWARD_NOTI", msg.award);
        }



        /// <summary>
        /// Stores the player's own battle fight info in the team controller and notifies with no
        /// body; listeners read the data from the controller.
        /// </summary>
        private void onMyFightInfo(MessageMyBattleFightInfoNoti msg)
        {
            AppCC.instance.teamController.addMyBattleFightInfo(msg);
            SendNotification("MY_FIGHT_INFO_NOTI");
        }

        /// <summary>
        /// Stores the fight info for the whole battle the same way, without a body, so readers go
        /// to the team controller.
        /// </summary>
        private void onBattleFightInfo(MessageBattleFightInfoNoti msg)
        {
            AppCC.instance.teamController.addBattleFightInfo(msg);
            SendNotification("BATTLE_FIGHT_INFO_NOTI");
        }

        /// <summary>
        /// Forwards the team copy revive message unchanged.
        /// </summary>
        private void onTeamCopyRevive(MessageTeamCopyReviveNoti msg)
        {
            SendNotification("TEAM_COPY_REVIVE_NOTI", msg);
        }

        /// <summary>
        /// Forwards the boss copy progress message unchanged.
        /// </summary>
        private void onBossCopyStatus(MessageBossCopyProgressNoti msg)
        {
            SendNotification("BOSS_COPY_PROGRESS_NOTI", msg);
        }

        /// <summary>
        /// Forwards the boss copy enter message unchanged.
        /// </summary>
        private void onBossCopyEnterNoti(MessageBossCopyEnterNoti msg)
        {
            SendNotification("BOSS_COPY_ENTER_NOTI", msg);
        }

        /// <summary>
        /// Counts are cleared before the stars are added, so the controller holds only the latest
        /// push. A push with no stars leaves the counts empty, not as they were.
        /// </summary>
        private void onPveCount(MessageTeamPVECountNoti msg)
        {
            AppCC.instance.copyController.clearBattleCount();
            foreach (AttrKeyValue v in msg.stars)
            {
                AppCC.instance.copyController.addBattleCount(v);
            }

            SendNotification("PVE_COUNT_NOTI");
        }

        /// <summary>
        /// Notifies with no body.
        /// </summary>
        private void onReadyPkNoti(MessagePKServerReadyNoti msg)
        {
            SendNotification("READY_PK_NOTI");
        }

        /// <summary>
        /// Forwards the answer-to-invite message unchanged.
        /// </summary>
        private void onAnswerINvitePkNoti(MessageAnswerInvitePKNoti msg)
        {
            SendNotification("ANSWER_INVITE_PK_NOTI", msg);
        }

        /// <summary>
        /// When system 145 is not open for the player, the invitation is dropped: it is neither
        /// stored nor shown.
        /// </summary>
        private void onInvitePkNoti(MessageInvitePKNoti msg)
        {
            bool ret = AppCC.instance.myPlayerController.isSysOpen(145);
            if (!ret)
            {
                return;
            }
            // The invite is stored before the prompt notification, which carries only the inviter
            // id, so listeners look up the rest in the copy controller.
            AppCC.instance.copyController.addPKNoti(msg);
            SendNotification("SHOW_ANSWER_INVITE_PK", msg.inviterid);
        }

        /// <summary>
        /// Removes the stored invite by inviter id before telling listeners, mirroring
        /// onInvitePkNoti.
        /// </summary>
        private void onCancelInvitePkNoti(MessageCancelInvitePKNoti msg)
        {
            AppCC.instance.copyController.removePKNoti(msg.inviterid);
            SendNotification("CANCEL_INVITE_PK_NOTI", msg);
        }

        /// <summary>
        /// Each daily copy entry is added without clearing the controller first, unlike onPveCount;
        /// what happens to earlier entries is up to addDayCopyInfo.
        /// </summary>
        private void onDayCopyInfo(MessageDailyMaxScoreInfoNoti msg)
        {
            foreach (DailyCopyInfo info in msg.dailycopy)
            {
                AppCC.instance.copyController.addDayCopyInfo(info);
            }

            SendNotification("DAY_COPY_NOTI");
        }

        /// <summary>
        /// Forwards the open box response unchanged.
        /// </summary>
        private void onOpenCopyBox(MessageOpenBoxResponse msg)
        {
            SendNotification("OPEN_COPY_BOX_NOTI", msg);
        }

        /// <summary>
        /// When the push names a target character with a positive id, a role record for it is built
        /// or updated so the target can be shown. The expedition info is then stored and
        /// EXPEDITION_INFO_NOTI raised whether or not a target was present.
        /// </summary>
        private void onExpeditionInfo(MessageSendExpeditionInfoNoti msg)
        {
            //加入rd
            if (msg.targetcharidSpecified == true && msg.targetcharid > 0)
            {
                ClientCharPublicInfo infoPublic = new ClientCharPublicInfo();
                int charid = msg.targetcharid;
                // If the target is the local player, the id is negated, so the record is stored
                // under a key apart from the player's own. For example, target 1001 with MY_UID
                // 1001 is stored as -1001.
                if (charid == GameCommonInfo.MY_UID)
                {
                    charid = -msg.targetcharid;
                }
                // An existing record for that id and zone is reused. Otherwise a new player record
                // is made with groupID 1 and subGroupID -1, the same defaults used in
                // onReceiveCharFightInfo.
                RoleData rd = ApplicationControllerCenter.getInstance().roleDataApplicationController().getFirstRole(charid, msg.targetzoneid);
                if (rd == null)
                {
                    rd = new RoleData(RoleData.RoleType.TYPE_PLAYER, null);
                    rd.groupID = 1;
                    rd.subGroupID = -1;
                }
                infoPublic.charid = charid;
                infoPublic.zoneid = msg.targetzoneid;

                //设置可有可无的信息
                infoPublic.petid = 0;
                infoPublic.weaponid = 0;
                infoPublic.name = msg.name;
                if (msg.weaponidSpecified == true)
                {
                    infoPublic.weaponid = msg.weaponid;
                }
                if (msg.petidSpecified == true)
                {
                    infoPublic.petid = msg.petid;
                }
                infoPublic.career = msg.career;
                rd.setCharBaseinfo(infoPublic, charid);
                // The PK power is written into numeric attribute 17 of the role record.
                rd.setNumAttri(17, msg.pkpower);
                rd.setLevel(msg.level);
                // The avatar ids are copied into a new list instead of passing the message's list
                // on.
                List<int> avatarIDList = new List<int>();
                for (int i = 0; i < msg.avatarids.Count; i++)
                {
                    avatarIDList.Add(msg.avatarids[i]);
                }
                rd.setAvatarList(avatarIDList);
                ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(rd);
            }
            // Runs for every expedition push, including ones with no target.
            AppCC.instance.copyController.updateExpeditionInfo(msg);
            SendNotification("EXPEDITION_INFO_NOTI");
        }

        /// <summary>
        /// For any character other than the local player, the public info is cached in a reused or
        /// new role record, with the same defaults as in onExpeditionInfo. The notification is
        /// raised in both cases with the whole message.
        /// </summary>
        private void onReceiveCharFightInfo(MessageCharFightInfoNoti msg)
        {
            if (msg.publicinfo.charid != GameCommonInfo.MY_UID)
            {
                RoleData rd = ApplicationControllerCenter.getInstance().roleDataApplicationController().getFirstRole(
                    msg.publicinfo.charid, msg.publicinfo.zoneid);
                if (rd == null)
                {
                    rd = new RoleData(RoleData.RoleType.TYPE_PLAYER, null);
                    rd.groupID = 1;
                    rd.subGroupID = -1;
                }

                rd.setCharBaseinfo(msg.publicinfo, msg.publicinfo.charid);
                ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(rd);
            }

            SendNotification("RECEIVE_CHAR_FIGHT_INFO", msg);
        }

        /// <summary>
        /// Forwards the random serial message unchanged.
        /// </summary>
        private void onRandomSerialinfo(MessageRandomSerialNoti msg)
        {
            SendNotification("RANDOM_SERIAL_NOTI", msg);
        }

        /// <summary>
        /// Forwards the wipe copy result as WIPE_COPY_AWARD_NOTI.
        /// </summary>
        private void onWipeCopyInfo(MessageWipeCopyEndExNoti msg)
        {
            SendNotification("WIPE_COPY_AWARD_NOTI", msg);
        }

        /// <summary>
        /// Only the elite island is handled; a push for any other island id is ignored without a
        /// notification.
        /// </summary>
        private void onSpeIslandCopyInfo(MessageOtherIslandInfoNoti msg)
        {
            if (msg.islandid == IsLandBagConfigData.ISLAND_ELITE)//精英
            {
                AppCC.instance.copyApplicationController().updateEilteInfo(msg);
                SendNotification("ELITE_COPY_NOTI");
            }
        }

        /// <summary>
        /// Stores the secret copy info before notifying, so listeners read fresh data from the copy
        /// controller.
        /// </summary>
        private void onSecretCopyInfo(MessageSecretCopyNoti msg)
        {
            AppCC.instance.copyController.updateSecretCopyInfo(msg);
            SendNotification("GET_SECRET_COPY_NOTI");
        }

        /// <summary>
        /// On the team start signal, the client notifies, starts the relay server login, and then,
        /// if the team's battle in config table 82 has the elite-main fight type, sets
        /// IS_ELITE_MAIN_TEAM. This handler only ever sets that flag to true.
        /// </summary>
        private void onTeamCopyStartFight(MessageTeamCopyStartNoti msg)
        {
            SendNotification("SERVER_TOLD_TEAM_START_LOGIN_RELAYSERVER_NOTI");
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().tryLoginRelayServer();
            MessageMyTeamInfoChangeNoti team = AppCC.instance.teamController.getMyTeam();
            if (team != null)
            {
                BattleConfigData battleConfigdata = CDMC.instance.getData(82, team.battleid) as BattleConfigData;
                if (battleConfigdata != null && battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IS_ELITE_MAIN_TEAM, true);
                }
            }
        }

        /// <summary>
        /// Raises the same TRY_ENTER_COPY notification as a confirmed single copy entry, carrying
        /// the copy id.
        /// </summary>
        private void onTeamCopyTryEnterAndLoad(MessageEnterTeamCopyNoti msg)
        {
            SendNotification("TRY_ENTER_COPY", msg.copyid);
        }

        /// <summary>
        /// Handles a team exit message in two ways, depending on whether the local player or
        /// another member left.
        /// </summary>
        private void onMyTeamPlayerExit(MessageExitTeam msg)
        {
            // When the local player left, the team is destroyed and the method returns early, so
            // EXIT_TEAM_NOTI at the end is not raised for the local player. An exitReason of 2
            // also shows prompt string 228.
            if (msg.charid == GameCommonInfo.MY_UID)
            {
                ApplicationControllerCenter.instance.teamController.destoryMyTeam();
                SendNotification("MY_TEAM_INFO_NOTI");

                if (msg.exitReason == 2)
                {
                    ApplicationControllerCenter.instance.promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(228));
                }
                //团队相关退出
                SendNotification("CAMPUST_TEAM_EXIT_NOTI");
                return;
            }
            else
            {
                bool needRemovePlayer = false;
                // The member is looked up before removeTeamMember further down, while the name is
                // still there; if the member is not found, no prompt is shown, but the removal and
                // captain change still run.
                TeamMemberInfo mem = ApplicationControllerCenter.instance.teamController.getMyTeamMember(msg.charid);
                if (mem != null)
                {
                    string showName = GameFunction.getServerMergeName(mem.name, mem.charid);
                    string strTeamKick = LanguageConfig.instance.getCommonString(229, showName);
                    string strTeamExit = LanguageConfig.instance.getCommonString(230, showName);

                    // An exitReason of 2 shows the kick text. An exitReason of 1 goes through the
                    // battle-type checks below before the exit text is shown. Any other reason
                    // shows nothing.
                    if (msg.exitReason == 2)
                    {
                        ApplicationControllerCenter.instance.promptApplicationController().showSimplePromptMessageBox(strTeamKick);
                    }
                    else if (msg.exitReason == 1)
                    {
                        bool showMsg = true;
                        // The exit prompt is suppressed when the client is out of the city during
                        // a team PVP battle.
                        if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY) 
                            && ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
                        {
                            showMsg = false;
                        }

                        MessageMyTeamInfoChangeNoti teamMemInfo = AppCC.instance.teamController.getMyTeam();
                        if (teamMemInfo != null)
                        {
                            BattleConfigData battleConfigdata = ConfigDataManagerCenter.getInstance().getData(82, teamMemInfo.battleid) as BattleConfigData;
                            if (battleConfigdata != null)
                            {
                                // For PK and single-score battles the exit text is replaced with
                                // string 2399 and the member's entity is removed from the scene at
                                // once.
                                if (battleConfigdata.getBattleType() == BattleConfigData.BATTLE_TYPE_PK || battleConfigdata.getBattleType() == BattleConfigData.BATTLE_TYPE_SINGLE_SCORE)
                                {
                                    strTeamExit = LanguageConfig.instance.getCommonString(2399);
                                    RemovePlayerVO removeVo = new RemovePlayerVO();
                                    removeVo.type = com.bridano.v2.scene.kEntityType.kEntity_Player;
                                    removeVo.id = msg.charid;
                                    sendNotification("SCENE_REMOVE_PLAYER", removeVo);
                                }
                                else if (battleConfigdata.getBattleType() == BattleConfigData.BATTLE_TYPE_PVE
                                    || battleConfigdata.getBattleType() == BattleConfigData.BATTLE_TYPE_TEAM_SECRET
                                    || battleConfigdata.getBattleType() == BattleConfigData.BATTLE_TYPE_ELITE_MAIN
                                    || battleConfigdata.getBattleType() == BattleConfigData.BATTLE_TYPE_CROSS_PVE
                                    || battleConfigdata.getBattleType() == BattleConfigData.BATTLE_TYPE_WEAPON)
                                {
                                    // For the PVE family of battle types, the entity is removed
                                    // only while the running battle is team PVE or team single,
                                    // and needRemovePlayer then asks for a battle team list
                                    // refresh after the member is removed.
                                    BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
                                    if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
                                        || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
                                    {
                                        if (msg.charid != GameCommonInfo.MY_UID)
                                        {
                                            needRemovePlayer = true;

                                            RemovePlayerVO removeVo = new RemovePlayerVO();
                                            removeVo.type = com.bridano.v2.scene.kEntityType.kEntity_Player;
                                            removeVo.id = msg.charid;
                                            sendNotification("SCENE_REMOVE_PLAYER", removeVo);
                                        }
                                    }
                                }
                            }
                        }

                        if (showMsg)
                        {
                            ApplicationControllerCenter.instance.promptApplicationController().showSimplePromptMessageBox(strTeamExit);
                        }
                    }
                }
                // Runs for every exit by another member, whatever the reason and whether or not
                // the member was found.
                ApplicationControllerCenter.instance.teamController.removeTeamMember(msg.charid);
                if (needRemovePlayer)
                {
                    sendNotification("REFRESH_BATTLE_TEAM_LIST", null);
                }
                // The captain changes before createTeamVoice runs, because that method creates the
                // voice channel only when the local player is captain.
                if (msg.newCaptainidSpecified)
                {
                    ApplicationControllerCenter.instance.teamController.changeTeamCaptain(msg.newCaptainid);
                    createTeamVoice();
                }
            }
            // Reached only when another member left, because the local player's path has already
            // returned.
            SendNotification("EXIT_TEAM_NOTI", msg.charid);
        }

        private void onKickTeamPlayer(MessageKickPlayerNoti msg)
        {
            
        }

        /// <summary>
        /// changeAction 1 or 2 builds the team from the message, 3 dismisses it and 4 patches the
        /// battle and copy ids. Every path ends with MY_TEAM_INFO_NOTI, except a dismiss for
        /// another team, which returns early.
        /// </summary>
        private void onMyTeamNoti(MessageMyTeamInfoChangeNoti msg)
        {
            if (msg.changeAction == 1 || msg.changeAction == 2)
            {
                // createMyTeam returns a player id; a positive one is used to find that member's
                // name for the join prompt.
                int playerID = ApplicationControllerCenter.instance.teamController.createMyTeam(msg);

                if (playerID > 0)
                {
                    TeamMemberInfo infoPlayer = AppCC.instance.teamController.getMyTeamMember(playerID);
                    string showName = GameFunction.getServerMergeName(infoPlayer.name, infoPlayer.charid);
                    bool showMsg = false;
                    MessageMyTeamInfoChangeNoti teamMemInfo = AppCC.instance.teamController.getMyTeam();

                    if (teamMemInfo != null)
                    {
                        BattleConfigData battleConfigdata = CDMC.instance.getData(82, teamMemInfo.battleid) as BattleConfigData;
                        if (battleConfigdata != null && battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_PVP)
                        {
                            showMsg = false;
                        }
                        else if (battleConfigdata != null && battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_GROUP)
                        {
                            showMsg = false;
                        }
                    }
                    if (showMsg && playerID != GameCommonInfo.MY_UID)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(824, new object[] { showName }));
                    }
                }

                // The join notification is picked by comparing the returned id with MY_UID; any
                // other value, including 0 or below, raises OTHER_JOIN_TEAM_NOTI.
                if (playerID == GameCommonInfo.MY_UID)//自己创建或者加入团队
                {
                    SendNotification("ME_JOIN_TEAM_NOTI");
                }
                else
                {
                    SendNotification("OTHER_JOIN_TEAM_NOTI");
                }

            }
            else if (msg.changeAction == 3) //解散
            {
                // A dismiss for a team other than the one held locally is ignored entirely.
                int curTeamID = AppCC.instance.teamController.getMyTeamID();
                if (curTeamID != msg.teamid)
                {
                    return;
                }
                bool is_send_exit_show = false;
                bool isXXNeedShow = false;
                // Only non-captain members are set to get the dismiss prompt; the fight-type
                // checks below can then turn it off for PVP and temporary group teams.
                int capID = AppCC.instance.teamController.getTeamCaptain();
                if (capID != GameCommonInfo.MY_UID)
                {
                    is_send_exit_show = true;
                }
                MessageMyTeamInfoChangeNoti my_team = AppCC.instance.teamController.getMyTeam();
                // battleID is read before destoryMyTeam, so DISMISS_TEAM_NOTI carries the
                // dismissed team's battle id, or 0 when no team object was held.
                int battleID = 0;
                if (my_team != null)
                {
                    battleID = my_team.battleid;
                    BattleConfigData battleConfigdata = CDMC.instance.getData(82, my_team.battleid) as BattleConfigData;
                    if (battleConfigdata != null && battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_PVP)
                    {
                        is_send_exit_show = false;
                    }
                    else if (battleConfigdata != null && battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_TEMP_GROUP)
                    {
                        is_send_exit_show = false;
                    }
                    else if (battleConfigdata != null && battleConfigdata.getFightType() == 7)
                    {
                        isXXNeedShow = !XiuXingMediator.isCurrentXiuXingCopyAllComplete();
                    }
                }

                ApplicationControllerCenter.instance.teamController.destoryMyTeam();
                SendNotification("DISMISS_TEAM_NOTI", battleID);

                // In the city, a non-captain gets prompt 840. Out of the city, an incomplete
                // XiuXing battle raises EXIT_XIUXING_COPY, with the same prompt for a non-captain.
                // For example, a non-captain out of the city in an incomplete XiuXing copy sees
                // the prompt once and leaves the copy.
                bool inCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);

                if (is_send_exit_show && inCity) //是否飘字
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(840));
                }
                if (isXXNeedShow && !inCity)
                {
                    if (is_send_exit_show) //是否飘字
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(840));
                    }
                    SendNotification("EXIT_XIUXING_COPY");
                }
            }
            else if (msg.changeAction == 4)
            {
                // Update action: the cached team object is changed in place, and only the fields
                // the message marks as specified are overwritten.
                MessageMyTeamInfoChangeNoti teamMemInfo = AppCC.instance.teamController.getMyTeam();
                if (teamMemInfo != null)
                {
                    if (msg.battleidSpecified)
                    {
                        teamMemInfo.battleid = msg.battleid;
                    }
                    if (msg.copyidSpecified)
                    {
                        teamMemInfo.copyid = msg.copyid;
                    }
                }
            }
            SendNotification("MY_TEAM_INFO_NOTI");
        }

        /// <summary>
        /// Removes one team from the cached list by id, then notifies with no body.
        /// </summary>
        private void onDeleteTeamList(MessageTeamListDelNoti msg)
        {
            ApplicationControllerCenter.instance.teamController.removeTeam(msg.teamid);
            SendNotification("TEAM_LIST_DELETE_NOTI");
        }

        /// <summary>
        /// Adds the pushed teams to the cached list, then notifies with no body.
        /// </summary>
        private void onTeamList(MessageTeamListNoti msg)
        {
            ApplicationControllerCenter.instance.teamController.addTeamList(msg.teams);
            SendNotification("TEAM_LIST_NOTI");
        }

        /// <summary>
        /// Stores progress for one of four bag types and raises a notification through both the
        /// facade and the notification controller. The island and sea types also start further
        /// requests, so a sea push can lead to island fetches, and an island push to copy-bag
        /// fetches.
        /// </summary>
        private void onCopyRelateProgress(MessageMainCopyBagInfoNoti msg)
        {
            if (msg.bagtype == 1) //副本
            {
                // Copy progress is keyed by configid, which is the copy bag id sent by
                // getCopyProgress.
                ApplicationControllerCenter.getInstance().copyApplicationController().addFinishCopyProgress(msg.configid, msg.fincopylist, msg.openlist);
                SendNotification("COPY_PROGRESS_NOTI", msg.configid);
                ApplicationControllerCenter.getInstance().notificationController.notifyReceiveNotification("COPY_PROGRESS_NOTI", msg.configid);
            }
            else if (msg.bagtype == 2)//副本宝箱
            {
                ApplicationControllerCenter.getInstance().copyApplicationController().addFinishCopyBagProgress(msg.configid, msg.finlist, msg.openlist, msg.drawlist, msg.fincopylist, msg.openboxlist);
                SendNotification("COPY_BAG_PROGRESS_NOTI", msg.configid);
                ApplicationControllerCenter.getInstance().notificationController.notifyReceiveNotification("COPY_BAG_PROGRESS_NOTI", msg.configid);
            }
            else if (msg.bagtype == 4)//大陆地图
            {
                // Here configid is the sea id, because getIsLandProgress sends the sea id as
                // configid for bag type 4.
                ApplicationControllerCenter.getInstance().copyApplicationController().addFinishIsLandProgress(msg.configid, msg.finlist, msg.openlist);
                SendNotification("COPY_ISLAND_PROGRESS_NOTI", msg.configid);
                ApplicationControllerCenter.getInstance().notificationController.notifyReceiveNotification("COPY_ISLAND_PROGRESS_NOTI", msg.configid);
                // The sea's island list from config table 19 drives the follow-up requests. Only
                // islands whose table 18 entry has island type 1 get a copy-bag progress request.
                SeaBagConfigData data = ConfigDataManagerCenter.getInstance().getData(19, msg.configid) as SeaBagConfigData;
                if (data != null)
                {
                    List<int> isLandID = data.getIslandList();
                    foreach (int islandid in isLandID)
                    {
                        IsLandBagConfigData islandData = ConfigDataManagerCenter.getInstance().getData(18, islandid) as IsLandBagConfigData;
                        if (islandData.getIslandType() != 1)
                        {
                            continue;
                        }
                        // getCopyBagProgress may do nothing more than re-notify for an island
                        // already fetched, or skip an island whose state is 0.
                        getCopyBagProgress(islandid);
                    }
                }
            }
            else if (msg.bagtype == 5)//海域地图
            {
                // The sea push carries the finished and open lists without a config id, because
                // getIsSeaProgress sends -1.
                ApplicationControllerCenter.getInstance().copyApplicationController().addFinishSeaProgress(msg.finlist, msg.openlist);
                SendNotification("SEA_PROGRESS_NOTI", msg.configid);
                ApplicationControllerCenter.getInstance().notificationController.notifyReceiveNotification("SEA_PROGRESS_NOTI", msg.configid);
                // Each open sea then requests its island progress, which goes on to the chest
                // progress fetches above.
                foreach (int openSeaID in msg.openlist)
                {
                    getIsLandProgress(openSeaID);
                }
            }
        }

        /// <summary>
        /// After a copy ends with sucess other than 1, and with system 173 open and the copy found
        /// in config, the copy type chooses one of two prompts about getting stronger.
        /// COPY_END_NOTI and a statistics post follow in every case.
        /// </summary>
        private void onCopyEnd(MessageCopyEndNoti msg)
        {
            bool ret = AppCC.instance.myPlayerController.isSysOpen(173);
            CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(9, msg.copyid) as CopyConfigData;
            if (copyData != null && ret && msg.sucess != 1)
            {
                int type = copyData.getCopyType();
                // These copy types queue an OPEN_STRONG notification for after the scene change,
                // while types 8 and 18 set the SHOW_STRONG flag. For example, a failed copy of
                // type 5 with sucess 0 queues OPEN_STRONG.
                if (type == 1 ||
                    type == 5 ||
                    type == 7 ||
                    type == 13 ||
                    type == 26 ||
                    type == 28 ||
                    type == 14 ||
                    type == 9
                   )
                {
                    AppCC.instance.windowController.addSceneAppendNotification("OPEN_STRONG", string.Empty, null);
                }
                else if (type == 8 || type == 18)
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SHOW_STRONG, true);
                }
            }
            SendNotification("COPY_END_NOTI", msg);

            StatisticsVo vo = new StatisticsVo();
            // Statistics type 15 is used for any positive sucess and 16 otherwise, while the
            // prompt check above tests for exactly 1. So a sucess of 2 counts as success here and
            // still takes the prompt branch.
            if (msg.sucess > 0)
            {
                vo.nType = 15;
            }
            else
            {
                vo.nType = 16;
            }
            vo.nValue = msg.copyid;
            ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE", vo);
        }

        /// <summary>
        /// Sends the local loading progress value with the same message type that teammates'
        /// progress arrives in.
        /// </summary>
        public void sendLoadingProgress(int progress)
        {
            MessageLoadingProgressNoti msg = new MessageLoadingProgressNoti();
            msg.progress = progress;
            sendMessage(MessageLoadingProgressNoti.msgIdentifity, msg);
        }

        /// <summary>
        /// When GameCommonInfo.IS_CHECK_WAI_GUA is off, the message is not sent; copyEnd2Server
        /// relies on this gate.
        /// </summary>
        public void checkWaiGua(MessageCheckWaiGuaNoti message)
        {
            if (!GameCommonInfo.IS_CHECK_WAI_GUA)
            {
                return;
            }
            sendMessage(message.id, message);
        }

        /// <summary>
        /// 获取副本进度
        /// </summary>
        /// <param name="copybag">副本宝箱ConfigID</param>
        public void getCopyProgress(int copybag)
        {
            // If the copy bag was fetched before, both notifications are raised again from the
            // cache and no request is sent. Otherwise a bag type 1 request goes out and the bag is
            // marked as fetched right after sending, not when the reply arrives.
            bool ret = ApplicationControllerCenter.getInstance().copyApplicationController().hasFetchCopyInfo(copybag);
            if (ret)
            {
                SendNotification("COPY_PROGRESS_NOTI", copybag);
                ApplicationControllerCenter.getInstance().notificationController.notifyReceiveNotification("COPY_PROGRESS_NOTI", copybag);
                return;
            }

            MessageGetMainCopyBagInfo msg = new MessageGetMainCopyBagInfo();
            msg.bagtype = 1;
            msg.configid = copybag;
            sendMessage(msg.id, msg);
            ApplicationControllerCenter.getInstance().copyApplicationController().setFetchCopy(copybag);
        }

        /// <summary>
        /// 获取副本宝箱进度
        /// </summary>
        /// <param name="lslandid">岛屿Id</param>
        public void getCopyBagProgress(int lslandid)
        {
            // Cached islands are re-notified the same way. An island whose state is 0 gets neither
            // a request nor a notification, and otherwise a bag type 2 request is sent and marked
            // as fetched.
            bool ret = ApplicationControllerCenter.getInstance().copyApplicationController().hasFetchCopyBagInfo(lslandid);
            if (ret)
            {
                SendNotification("COPY_BAG_PROGRESS_NOTI", lslandid);
                ApplicationControllerCenter.getInstance().notificationController.notifyReceiveNotification("COPY_BAG_PROGRESS_NOTI", lslandid);
                return;
            }
            int state = AppCC.instance.copyController.getIslandState(lslandid);
            if (state == 0)
            {
                return;
            }

            MessageGetMainCopyBagInfo msg = new MessageGetMainCopyBagInfo();
            msg.bagtype = 2;
            msg.configid = lslandid;
            sendMessage(msg.id, msg);
            ApplicationControllerCenter.getInstance().copyApplicationController().setFetchCopyBag(lslandid);
        }

        /// <summary>
        /// 获取大陆进度
        /// </summary>
        /// <param name="seaid">海域Id</param>
        public void getIsLandProgress(int seaid)
        {
            // Works like getCopyBagProgress, one level up: cached seas are re-notified, seas in
            // state 0 are skipped, and others get a bag type 4 request with the sea id as
            // configid.
            bool ret = ApplicationControllerCenter.getInstance().copyApplicationController().hasFetchIslandInfo(seaid);
            if (ret)
            {
                SendNotification("COPY_ISLAND_PROGRESS_NOTI", seaid);
                ApplicationControllerCenter.getInstance().notificationController.notifyReceiveNotification("COPY_ISLAND_PROGRESS_NOTI", seaid);
                return;
            }

            int state = AppCC.instance.copyController.getSeaState(seaid);
            if (state == 0)
            {
                return;
            }

            MessageGetMainCopyBagInfo msg = new MessageGetMainCopyBagInfo();
            msg.bagtype = 4;
            msg.configid = seaid;
            sendMessage(msg.id, msg);
            ApplicationControllerCenter.getInstance().copyApplicationController().setFetchIsland(seaid);
        }

        /// <summary>
        /// 获取海域进度
        /// </summary>
        public void getIsSeaProgress()
        {
            // The sea map has one cache flag and no id, so the request uses bag type 5 with
            // configid -1, and the cached path notifies with no body.
            bool ret = ApplicationControllerCenter.getInstance().copyApplicationController().hasFetchSeaInfo();
            if (ret)
            {
                SendNotification("SEA_PROGRESS_NOTI");
                ApplicationControllerCenter.getInstance().notificationController.notifyReceiveNotification("SEA_PROGRESS_NOTI", null);
                return;
            }

            MessageGetMainCopyBagInfo msg = new MessageGetMainCopyBagInfo();
            msg.bagtype = 5;
            msg.configid = -1;
            sendMessage(msg.id, msg);
            ApplicationControllerCenter.getInstance().copyApplicationController().setFetchSea();
        }

        /// <summary>
        /// 进入副本
        /// </summary>
        /// <param name="copyid">副本Id</param>
        public void enterSingleCopy(int copyid)
        {
            // When the host attributes fail the check, WG_DETECTED is raised through the facade
            // and no entry request is sent. enterTeamCopy and both XiuXing entry methods begin
            // with the same check.
            bool isWrong = AppCC.instance.uiController.judgeHostAttrIsWrong(); // 没有跳转到登录，重登，防备副本相关

            if (isWrong)
            {
                ApplicationFacade.getInstance().SendNotification("WG_DETECTED");
                return;
            }
            MessageEnterSingleCopyRequest msg = new MessageEnterSingleCopyRequest();
            msg.copyid = copyid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 退出副本
        /// </summary>
        /// <param name="copyid">副本Id</param>
        public void exitSingleCopy(int copyid)
        {
            // Sends the self-exit request. Its confirmation looks the copy up again to decide
            // which island bag to open.
            MessageTeamSingleCopySelfExit msg = new MessageTeamSingleCopySelfExit();
            msg.copyid = copyid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Saves a before-state for the copy result screen. The stored detail is a new object
        /// holding new star entries and a copied box list, so later changes to the live copy detail
        /// do not change the saved values.
        /// </summary>
        public static void saveSIngleCopyData(int copyid)
        {
            ClientCopyDetail oldData = AppCC.instance.copyController.getCopyDetailsInfo(copyid);
            ClientCopyDetail newData = new ClientCopyDetail();
            newData.copyid = copyid;
            if (oldData != null)
            {
                // This writes the same id again, since oldData was found under copyid; the star
                // list, total count and box list are what differ.
                newData.copyid = oldData.copyid;
                foreach (AttrKeyValue old in oldData.stars)
                {
                    AttrKeyValue newAkv = new AttrKeyValue();
                    newAkv.key = old.key;
                    newAkv.value = old.value;
                    newData.stars.Add(newAkv);
                }

                newData.totalcount = oldData.totalcount;

                foreach (int boxid in oldData.openboxes)
                {
                    newData.openboxes.Add(boxid);
                }
            }
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CUR_COPY_OLD_DATA, newData);

            // The player's level and current experience are saved as the key and value of a
            // LongKeyVO under CUR_COPY_OLD_ROLE_EXP.
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            LongKeyVO expVo = new LongKeyVO();
            expVo.key = roleData.getLevel();
            expVo.value = roleData.getCurExp();
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CUR_COPY_OLD_ROLE_EXP, expVo);
        }

        /// <summary>
        /// Saves the before-state, strips stars that the copy's pass conditions do not allow, sends
        /// the cheat check for the copy's end, and sends the end message last.
        /// </summary>
        public void copyEnd2Server(MessageCopyEndNoti message)
        {
            saveSIngleCopyData(message.copyid);

            CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(9, message.copyid) as CopyConfigData;
            int cound = message.stars.Count;
            // Walks backward so that removing an entry does not shift the ones not yet visited.
            // For stars with keys 1, 2, 3 and pass conditions {1, 3}, index 2 keeps 3, index 1
            // removes 2, and index 0 keeps 1.
            for (int index = cound - 1; index >= 0; index--)
            {
                AttrKeyValue value = message.stars[index];
                if (!copyData.isInPassCondition(value.key))
                {
                    message.stars.Remove(value);
                }
            }

            #region 副本检测
            // The end check carries the key stored by onCheckWaiGua and goes through checkWaiGua,
            // so it is skipped when checking is off.
            MessageCheckWaiGuaNoti monitor = new MessageCheckWaiGuaNoti();
            monitor.type = WG_END_COPY;
            monitor.value = AppCC.instance.uiController.getWaiGuaKey();
            checkWaiGua(monitor);
            #endregion
            sendMessage(message.id, message);
        }

        /// <summary>
        /// Requests the city team list; the reply arrives as MessageTeamListNoti.
        /// </summary>
        public void getTeamList()
        {
            MessageGetCityTeamList msg = new MessageGetCityTeamList();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 组队副本pve体力数量 主要是包含star属性
        /// </summary>
        public void getBattlePveCount()
        {
            // Requests the team PVE counts; the matching push is handled by onPveCount.
            MessageGetTeamPVECountReq msg = new MessageGetTeamPVECountReq();
            sendMessage(msg.id, msg);
        }

        public void buyPveCount()
        {
            // Sends the buy request for team PVE count with no parameters.
            MessageTeamPVEBuyReq msg = new MessageTeamPVEBuyReq();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 创建队伍
        /// </summary>
        /// <param name="battleid"></param>
        /// <param name="copyid">副本加入需要, 精英不需要</param>
        public void createTeam(int battleid, int copyid = 0)
        {
            // A battle id missing from config table 82 sends nothing. PVE and team-secret battles
            // take their copy id from the config's first copy, or 0 when the list is empty, and
            // ignore the argument; other battles use the argument, which defaults to 0.
            MessageCreateTeam msg = new MessageCreateTeam();
            msg.battleid = battleid;
            BattleConfigData battleConfigdata = ConfigDataManagerCenter.getInstance().getData(82, battleid) as BattleConfigData;

            if (battleConfigdata == null)
            {
                return;
            }

            if (battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_PVE
                || battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
            {
                int tempCopyID = 0;
                if (battleConfigdata.getCopyList().Count > 0)
                {
                    tempCopyID = battleConfigdata.getCopyList()[0];
                }
                msg.copyid = tempCopyID;
            }
            else
            {
                msg.copyid = copyid;
            }

            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 创建精英队伍
        /// </summary>
        /// <param name="copyid"></param>
        public void createEliteTeam(int copyid)
        {
            // Uses a fixed battle id and skips the config lookup and copy id logic that createTeam
            // applies.
            MessageCreateTeam msg = new MessageCreateTeam();
            msg.battleid = 103000;
            msg.copyid = copyid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 发送100内活动的数据
        /// </summary>
        /// <param name="message"></param>
        public void update100Data(MessageMyActivityCopyDataReq message)
        {
            // Sends the message the caller built, without changing it.
            sendMessage(message.id, message);
        }

        /// <summary>
        /// 加入精英队伍
        /// </summary>
        /// <param name="teamid"></param>
        public void joinEliteMainTeam(int teamid, int copyid)
        {
            // In scene type 7, joining is refused with prompt 1884 and no request is sent;
            // joinTeam uses the same guard.
            int curScene = AppCC.instance.terrainApplicationController().getCurrentSceneType();
            if (curScene == 7)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1884, true), false);
                return;
            }

            MessageJoinTeam msg = new MessageJoinTeam();
            msg.teamid = teamid;
            msg.copyid = copyid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 加入队伍
        /// </summary>
        /// <param name="teamid"></param>
        public void joinTeam(int teamid)
        {
            int curScene = AppCC.instance.terrainApplicationController().getCurrentSceneType();
            if (curScene == 7)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1884, true), false);
                return;
            }

            // The copy id comes from the cached team list entry; if the team is not in the cache,
            // the request goes out without setting it.
            MessageJoinTeam msg = new MessageJoinTeam();
            msg.teamid = teamid;
            TeamSimpleInfo mem = AppCC.instance.teamController.getTeamSimpleInfo(teamid);
            if (mem != null)
            {
                msg.copyid = mem.copyid;
            }
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 离开队伍
        /// </summary>
        public void exitTeam()
        {
            // A team id of 0 or below means no team is held, so nothing is sent.
            int teamid = AppCC.instance.teamController.getMyTeamID();

            if (teamid <= 0)
            {
                return;
            }
            MessageExitTeam msg = new MessageExitTeam();
            msg.teamid = teamid;
            msg.charid = GameCommonInfo.MY_UID;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 解散队伍
        /// </summary>
        public void dismissTeam()
        {
            // Uses the same no-team guard as exitTeam and sends only the team id.
            int teamid = AppCC.instance.teamController.getMyTeamID();

            if (teamid <= 0)
            {
                return;
            }

            MessageDismissTeam msg = new MessageDismissTeam();
            msg.teamid = teamid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 将某人从队伍里面移除
        /// </summary>
        /// <param name="charid"></param>
        public void kickPlayer(int charid)
        {
            // The kick is sent as a MessageKickPlayerNoti with just the member's charid.
            MessageKickPlayerNoti msg = new MessageKickPlayerNoti();
            msg.charid = charid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 队组语音
        /// </summary>
        public void createTeamVoice()
        {
            // Sets up the team voice channel. It needs a held team and its battle config; for the
            // PVE, team-secret, elite-main and type 7 fight types it rebuilds the member id list,
            // and the channel is created under the team id only when the local player is captain.
            MessageMyTeamInfoChangeNoti teamMemInfo = AppCC.instance.teamController.getMyTeam();
            if (teamMemInfo == null)
            {
                return;
            }
            BattleConfigData battleConfigdata = ConfigDataManagerCenter.getInstance().getData(82, teamMemInfo.battleid) as BattleConfigData;
            if (battleConfigdata == null)
            {
                return;
            }

            Debug.LogWarning("createTeamVoiceOut");

            if (battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_PVE
                || battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_TEAM_SECRET
                || battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_ELITE_MAIN
                || battleConfigdata.getFightType() == 7)
            {
                m_teamPlayerIDs.Clear();
                // The joined id string is built only for the log line below and is not sent
                // anywhere.
                string memberIds = string.Empty;
                foreach (TeamMemberInfo player in teamMemInfo.mems)
                {
                    m_teamPlayerIDs.Add(player.charid);
                    memberIds = global::StringUtils.combine(memberIds, "-", player.charid.ToString());
                }

                //队伍是否是房主
                int captainID = AppCC.instance.teamController.getTeamCaptain();
                if (captainID == GameCommonInfo.MY_UID)
                {
                    RongyunFactory.rongyunHelper.CreateTeamChannel(teamMemInfo.teamid.ToString(), m_teamPlayerIDs);
                }
                Debug.LogWarning("createTeamVoiceIn:" + memberIds);
            }
        }

        /// <summary>
        /// 进入副本
        /// </summary>
        public void enterTeamCopy()
        {          
            // Runs the cheat check, needs a held team and a battle config, and sets up voice
            // before the size check. So a team too small to enter can still get its voice channel.
            bool isWrong = AppCC.instance.uiController.judgeHostAttrIsWrong(); // 没有跳转到登录，重登，防备副本相关

            if (isWrong)
            {
                ApplicationFacade.getInstance().SendNotification("WG_DETECTED");
                return;
            }
            
            MessageEnterCopyRequest msg = new MessageEnterCopyRequest();
            MessageMyTeamInfoChangeNoti teamMemInfo = AppCC.instance.teamController.getMyTeam();
            if (teamMemInfo == null)
            {
                return;
            }
            BattleConfigData battleConfigdata = ConfigDataManagerCenter.getInstance().getData(82, teamMemInfo.battleid) as BattleConfigData;
            if (battleConfigdata == null)
            {
                return;
            }
            createTeamVoice();
            
            // The request is held back when the team has fewer members than the config's minimum,
            // unless the fight type is group. For example, a minimum of 3 with 2 members blocks a
            // PVE team, but a group team is sent even with 1.
            int minCount = battleConfigdata.getMinPlayerCount();
            int teamMemCount = teamMemInfo.mems.Count;

            if (teamMemCount < minCount && battleConfigdata.getFightType() != BattleConfigData.FIGHT_TYPE_GROUP)
            {
                return;
            }
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 加载成功
        /// </summary>
        /// <param name="teamid"></param>
        public void loadTeamCopySuccess(int teamid)
        {
            // Tells the server this client finished loading the team copy with the given team id.
            MessageTeamCopyLoadNoti msg = new MessageTeamCopyLoadNoti();
            msg.teamid = teamid;
            sendMessage(msg.id, msg);
        }

        public void exitTeamCopy()
        {
            // Sends the exit request for the team copy with no fields set.
            MessageExitTeamCopyRequest msg = new MessageExitTeamCopyRequest();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 天天过本一键完成
        /// </summary>
        /// <param name="copyType">天天过本类型Id</param>
        public void oneKeyDayCopy(int copyType)
        {
            // Sends the one-key daily complete request; its confirmation raises
            // DAILY_COPY_ONE_KEY_END.
            MessageOneKeyCompleteReq msg = new MessageOneKeyCompleteReq();
           
            msg.copytype = copyType;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 天天过本获取额外评分奖品
        /// </summary>
        /// <param name="msg"></param>
        public void getDayCopyAward(MessageCopyEndNoti msg)
        {
            // The progress pair is copied into a new AttrKeyValue instead of sharing the end
            // message's object with the request.
            MessageGetDayCopyAwardReq req = new MessageGetDayCopyAwardReq();
            req.copyid = msg.copyid;
            req.daycopyprogress = new AttrKeyValue();
            req.daycopyprogress.key = msg.daycopyprogress.key;
            req.daycopyprogress.value = msg.daycopyprogress.value;
            sendMessage(req.id, req);
        }

        /// <summary>
        /// 获取精英副本信息
        /// </summary>
        public void getEliteInfo()
        {
            // The cached path raises only ELITE_COPY_NOTI, whose data comes from the controller
            // filled by onSpeIslandCopyInfo. The flag is set when the confirmation arrives, not
            // here.
            if (m_isFetchElite)
            {
                SendNotification("ELITE_COPY_NOTI");
                return;
            }

            MessageGetOtherIslandInfo msg = new MessageGetOtherIslandInfo();
            msg.islandid = IsLandBagConfigData.ISLAND_ELITE;
            sendMessage(msg.id, msg);
        }

        public void getSecretInfo()
        {
            // Both the cached path and the confirmed request raise GET_SECRET_COPY_END, so
            // listeners cannot tell which path ran.
            if (m_isFetchSecretCopy)
            {
                SendNotification("GET_SECRET_COPY_END");
                return;
            }

            MessageGetSecretCopyInfoReq msg = new MessageGetSecretCopyInfoReq();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 购买精英副本
        /// </summary>
        public void buyEliteInfo()
        {
            // Sends the elite copy count purchase with no parameters.
            MessageBuyEliteCopyCount msg = new MessageBuyEliteCopyCount();
            sendMessage(msg.id, msg);
        }

        public void resetCopy(int copyType)
        {
            // A general reset that sends only the copy type; its confirmation adds to a daily
            // count for type 13.
            MessageResetCopyRequest msg = new MessageResetCopyRequest();
            msg.copytype = copyType;
            sendMessage(msg.id, msg);
        }

        public void buyCopyCount(int copyType)
        {
            MessageBuyCopyTypeCountRequet msg = new MessageBuyCopyTypeCountRequet();
            msg.copy_type = copyType;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 重置精英副本
        /// </summary>
        public void resetEliteCopy()
        {
            // Resets the elite copy as copy type 5 with the elite island id as param, which
            // resetCopy never sets.
            MessageResetCopyRequest msg = new MessageResetCopyRequest();
            msg.copytype = 5;
            msg.param = IsLandBagConfigData.ISLAND_ELITE;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 扫荡
        /// </summary>
        /// <param name="message"></param>
        public void wipeCopy(MessageStartWipeCopyExRequest message)
        {
            sendMessage(message.id, message);
        }

        public void gainCopyStarAward(KeyValueVO vo)
        {
            // The key is the island id and the value is the star count to claim.
            MessageGetIslandStarAwardReq msg = new MessageGetIslandStarAwardReq();
            msg.star = vo.m_value;
            msg.islandid = vo.m_key;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 给好友发队伍邀请
        /// </summary>
        /// <param name="vo"></param>
        public void teamInvite(KeyValueVO vo)
        {
            // The key is the friend's charid, and m_param is sent as the invite text.
            MessagePlayerTeamInviteRequest msg = new MessagePlayerTeamInviteRequest();
            msg.charid = vo.m_key;
            msg.msg = vo.m_param;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 聊天框发邀请
        /// </summary>
        /// <param name="msg"></param>
        public void teamChatInvite(string msg)
        {
            // Sends the chat box invite text; its confirmation raises
            // COPY_TEAM_INVITE_CHATBOX_END.
            MessageChatBoxTeamInviteRequest req = new MessageChatBoxTeamInviteRequest();
            req.msg = msg;
            sendMessage(req.id, req);
        }

        /// <summary>
        /// 开启宝箱
        /// </summary>
        /// <param name="copyid">副本Id</param>
        /// <param name="boxid">宝箱Id</param>
        public void openCopyBox(int copyid, int boxid)
        {
            // Sends the copy and box ids; the server's reply arrives as MessageOpenBoxResponse.
            MessageOpenBoxRequest msg = new MessageOpenBoxRequest();
            msg.copyid = copyid;
            msg.boxid = boxid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 修罗塔救援
        /// </summary>
        /// <param name="vo"></param>
        public void towerRescue(KeyValueVO vo)
        {
            // The key is the copy type and the value is the rescue type. reinforce is true only
            // when m_value2 is positive. On confirmation, rescue type 2 counts as an extend and
            // any other value as a revive.
            MessageCopyRescureRequest msg = new MessageCopyRescureRequest();
            msg.copytype = vo.m_key;
            msg.rescue_type = vo.m_value;
            msg.reinforce = false;
            if (vo.m_value2 > 0)
            {
                msg.reinforce = true;
            }
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Daily rollover: the three fetch flags are cleared so that later get calls ask the server
        /// again. A fetch notification is then raised for each open system among 34, 31, 13 and
        /// 109, followed by the team secret request and a reset of the done counts.
        /// </summary>
        public void onSkipDay()
        {
            m_isFetchElite = false;
            m_isFetchSecretCopy = false;
            m_isFetchDayCopy = false;
            bool ret = AppCC.instance.myPlayerController.isSysOpen(34);
            if (ret)
            {
                //请求远征
                SendNotification("GET_EXPEDITION_INFO_DO");
            }

            ret = AppCC.instance.myPlayerController.isSysOpen(31);
            if (ret)
            {
                //请求精英
                SendNotification("GET_ELITE_COPY_DO");
            }

            ret = AppCC.instance.myPlayerController.isSysOpen(13);
            if (ret)
            {
                //请求卡拉德姆
                SendNotification("GET_PVE_COUNT_DO");
            }

            ret = AppCC.instance.myPlayerController.isSysOpen(109);
            if (ret)
            {
                SendNotification("GET_SECRET_COPY_DO");
            }
            // getTeamSecret has its own system 196 gate, so it is called without a check here.
            getTeamSecret();
            AppCC.instance.copyController.resetCopyDoneCount();
        }

        /// <summary>
        /// 请求邀请PK
        /// </summary>
        public void invitePk(int inviteid, int battleid)
        {
            // The zone id is read from the local player's role data, so that data must exist
            // before a PK invite is sent.
            MessageInvitePKRequest msg = new MessageInvitePKRequest();
            msg.inviteoid = inviteid;
            msg.battleid = battleid;
            msg.zoneid = AppCC.instance.myPlayerController.getRoleData().getZoneId();
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// 请求取消邀请PK
        /// </summary>
        public void cancelInvitePk(int inviteid)
        {
            // Uses the same zone lookup as invitePk and sends the invitee id to cancel.
            MessageCancelInvitePKRequest msg = new MessageCancelInvitePKRequest();
            msg.inviteoid = inviteid;
            msg.zoneid = AppCC.instance.myPlayerController.getRoleData().getZoneId();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 领奖
        /// </summary>
        public void drawTeamAward(int copyid)
        {
            // Sends the team award claim; its confirmation shows prompt string 681.
            MessageDrawTeamCopyAwardRequet msg = new MessageDrawTeamCopyAwardRequet();
            msg.copyid = copyid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 接受boss战申请
        /// </summary>
        /// <param name="inviteid">申请id</param>
        public void startPk(int inviteid)
        {
            // The invite id is not used: accepting runs the normal enterTeamCopy path, with its
            // cheat, team and size checks.
            enterTeamCopy();
        }

        public void getWorldBossActInfo()
        {
            // Sends the world boss fight info request with no fields.
            MessageGetWorldBossFightInfoRequet msg = new MessageGetWorldBossFightInfoRequet();
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// 应答邀请争霸赛
        /// </summary>
        /// <param name="inviteid">被邀请者</param>
        /// <param name="agree">1表示Ok 其他表示取消</param>
        public void answerInvitePk(int inviteid, int agree)
        {
            // Only 0 maps to refusal, so any other value, including a negative one, is sent as
            // agree.
            MessageAnswerInvitePKRequest msg = new MessageAnswerInvitePKRequest();
            msg.inviterid = inviteid;
            if (agree == 0)
            {
                msg.agree = false;
            }
            else
            {
                msg.agree = true;
            }
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Clears the three fetch flags and the battle counts; the contest ranking list and the
        /// team member id list are not cleared here.
        /// </summary>
        public override void doResetModel()
        {
            m_isFetchElite = false;
            m_isFetchSecretCopy = false;
            m_isFetchDayCopy = false;

            AppCC.instance.copyController.clearBattleCount();
        }

        /// <summary>
        /// Confirmations for these request types come back to processReceiveNeedConformRequest, and
        /// each ID listed here has a branch there.
        /// </summary>
        protected override List<int> interestNeedConformRequestIDs()
        {
            List<int> interestReqIDs = new List<int>();
            interestReqIDs.Add(MessageEnterSingleCopyRequest.msgIdentifity);
            interestReqIDs.Add(MessageTeamSingleCopySelfExit.msgIdentifity);
            interestReqIDs.Add(MessageGetOtherIslandInfo.msgIdentifity);
            interestReqIDs.Add(MessageStartWipeCopyExRequest.msgIdentifity);
            interestReqIDs.Add(MessageCreateTeam.msgIdentifity);
            interestReqIDs.Add(MessageInvitePKRequest.msgIdentifity);
            interestReqIDs.Add(MessageOneKeyCompleteReq.msgIdentifity);
            interestReqIDs.Add(MessageCopyRescureRequest.msgIdentifity);
            interestReqIDs.Add(MessageGetDayCopyAwardReq.msgIdentifity);
            interestReqIDs.Add(MessagePlayerTeamInviteRequest.msgIdentifity);
            interestReqIDs.Add(MessagePublishTeamInviteRequest.msgIdentifity);
            interestReqIDs.Add(MessageChatBoxTeamInviteRequest.msgIdentifity);
            interestReqIDs.Add(MessageGetIslandStarAwardReq.msgIdentifity);
            interestReqIDs.Add(MessageDailyMaxScoreInfoReq.msgIdentifity);
            interestReqIDs.Add(MessageDrawTeamCopyAwardRequet.msgIdentifity);


            interestReqIDs.Add(MessageOpenExpeditionBoxRequest.msgIdentifity);
            interestReqIDs.Add(com.bridano.v2.expedition.MessageStartExpeditionRequest.msgIdentifity);
            interestReqIDs.Add(MessageCancelInvitePKRequest.msgIdentifity);
            interestReqIDs.Add(MessageAnswerInvitePKRequest.msgIdentifity);
            interestReqIDs.Add(MessageSingleCopyReviveRequest.msgIdentifity);
            interestReqIDs.Add(MessageBuyCopyTypeCountRequet.msgIdentifity);
            interestReqIDs.Add(MessageResetCopyRequest.msgIdentifity);
            interestReqIDs.Add(MessageSetSecretTeamAwardRequest.msgIdentifity);
            interestReqIDs.Add(MessageGetSecretCopyInfoReq.msgIdentifity);
            return interestReqIDs;
        }
        /// <summary>
        /// Sends the same message type that the server pushes back into onGBSingleList, with only
        /// the contest id filled in.
        /// </summary>
        public void getGBSingle(int contest_id)
        {
            MessageGetContestSingleInfoNoti msg = new MessageGetContestSingleInfoNoti();
            msg.contest_id = contest_id;
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// Sends the same message type that onGBRankList receives, with only the contest id filled
        /// in.
        /// </summary>
        public void getGBRank(int contest_id)
        {
            MessageGetContestInfoNoti msg = new MessageGetContestInfoNoti();
            msg.contest_id = contest_id;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// The multiple is stored in global state only when the request is confirmed, not when it
        /// is sent.
        /// </summary>
        public void setSecretBei(int bei)
        {
            MessageSetSecretTeamAwardRequest msg = new MessageSetSecretTeamAwardRequest();
            msg.multiple = bei;
            sendMessage(msg.id, msg);
        }

        public void gvgInvite(bool doit)
        {
            // Sends the match start flag as given.
            MessageCopyStartMPVPMatchRequest msg = new MessageCopyStartMPVPMatchRequest();
            msg.doit = doit;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Requests a change of the team's battle with immediate entry; for team-secret battles the
        /// copy id is the first copy in that battle's config.
        /// </summary>
        public void continueTeamCopy(int battleid)
        {
            MessageChangeTeamInfoReq msg = new MessageChangeTeamInfoReq();
            msg.battleid = battleid;
            BattleConfigData battleConfigdata = CDMC.instance.getData(82, battleid) as BattleConfigData;
            if (battleConfigdata != null && battleConfigdata.getFightType() == BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
            {
                msg.copyid = battleConfigdata.getCopyList()[0];
            }
            msg.enternow = true;
            sendMessage(msg.id, msg);
        }

        public void gainExpedition()
        {
            // Sends the expedition box opening request; its confirmation raises
            // GAIN_EXPEDITION_AWARD_END.
            MessageOpenExpeditionBoxRequest msg = new MessageOpenExpeditionBoxRequest();
            sendMessage(msg.id, msg);
        }

        public void getCharFightInfo(GetCharVO vo)
        {
            // Sends the character id and zone id from the given value object.
            MessageGetCharFightInfo msg = new MessageGetCharFightInfo();
            msg.charid = vo.charId;
            msg.zoneid = vo.zoneId;
            sendMessage(msg.id, msg);
        }

        public void getExpedition()
        {
            // Sends the expedition info request with no fields.
            MessageGetExpeditionInfoRequest msg = new MessageGetExpeditionInfoRequest();
            sendMessage(msg.id, msg);
        }

        public void getMyAnswerData()
        {
            // Sends the request for the player's own answer data with no fields.
            MessageGetAnswerMyDataReq msg = new MessageGetAnswerMyDataReq();
            sendMessage(msg.id, msg);
        }

        public void answerData(int which, int right)
        {
            // Sends the question index and the answer value given by the caller.
            MessageMyAnswerDataReq msg = new MessageMyAnswerDataReq();
            msg.answer = right;
            msg.which = which;
            sendMessage(msg.id, msg);
        }

        public void startExpedition(com.bridano.v2.expedition.MessageStartExpeditionRequest req)
        {
            // Sends the caller's expedition request as is; its confirmation raises
            // EXPEDITION_START_PK_END.
            sendMessage(req.id, req);
        }

        public void getDayCopy()
        {
            // Once the daily data has been fetched, the cached path raises DAY_COPY_NOTI, the same
            // name onDayCopyInfo raises after storing a push.
            if (m_isFetchDayCopy)
            {
                SendNotification("DAY_COPY_NOTI");
                return;
            }
            MessageDailyMaxScoreInfoReq msg = new MessageDailyMaxScoreInfoReq();
            sendMessage(msg.id, msg);
        }

        public void teamCopyRevive(bool bAuto)
        {
            MessageTeamCopyReviveNoti msg = new MessageTeamCopyReviveNoti();
            // The auto-revive choice is sent as 1 or 0.
            msg.autorevive = bAuto ? 1 : 0;
            sendMessage(msg.id, msg);
        }

        public void simpleCopyRevive(KeyValue reviveInfo)
        {
            // The KeyValue key is the copy type and its value the revive count.
            MessageSingleCopyReviveRequest msg = new MessageSingleCopyReviveRequest();
            msg.copy_type = reviveInfo.nKey;
            msg.revive_count = reviveInfo.nValue;
            sendMessage(msg.id, msg);
        }

        public void getXiuXingCopyInfo()
        {
            // Sends the XiuXing copy info request with no fields.
            MessageGetXiuXingCopyRequet msg = new MessageGetXiuXingCopyRequet();
            sendMessage(msg.id, msg);
        }

        public void getAcitivityRankData(int actid)
        {
            // Asks for the player's data in one activity copy; the push comes back as
            // MessageActivityCopyMyDataNoti.
            MessageGetActivityCopyMyDataReq msg = new MessageGetActivityCopyMyDataReq();
            msg.activityid = actid;

            sendMessage(msg.id, msg);
        }

        public void enterXiuXingCopy(int fieldID, int multiple)
        {
            // Sends the field id and multiple as given.
            MessageEnterXiuXingCopyRequet msg = new MessageEnterXiuXingCopyRequet();
            msg.field_id = fieldID;
            msg.multiple = multiple;
            sendMessage(msg.id, msg);
        }

        public void enterSingleXiuXingCopy(int copyID, int partID)
        {
            // After the cheat check, sends the copy and gate with the same message type that
            // onEnterSingleXXCopyNoti receives.
            bool isWrong = AppCC.instance.uiController.judgeHostAttrIsWrong(); // 没有跳转到登录，重登，防备副本相关

            if (isWrong)
            {
                ApplicationFacade.getInstance().SendNotification("WG_DETECTED");
                return;
            }
            MessageEnterSingleXXCopyNoti msg = new MessageEnterSingleXXCopyNoti();
            msg.copyid = copyID;
            msg.current_gate = partID;
            sendMessage(msg.id, msg);
        }

        public void enterTeamXiuXingCopy(int copyID, int partID, int copyKey)
        {
            // Same as the single version, with the copy key added.
            bool isWrong = AppCC.instance.uiController.judgeHostAttrIsWrong(); // 没有跳转到登录，重登，防备副本相关

            if (isWrong)
            {
                ApplicationFacade.getInstance().SendNotification("WG_DETECTED");
                return;
            }
            MessageEnterTeamXXCopyNoti msg = new MessageEnterTeamXXCopyNoti();
            msg.copyid = copyID;
            msg.current_gate = partID;
            msg.current_key = copyKey;
            sendMessage(msg.id, msg);
        }

        public void getPetCopyInfo()
        {
            // Sends the pet copy info request with no fields.
            MessageGetPetCopyRequet msg = new MessageGetPetCopyRequet();
            sendMessage(msg.id, msg);
        }

        public void getTeamSecret()
        {
            // Does nothing while system 196 is not open for the player.
            bool ret = AppCC.instance.myPlayerController.isSysOpen(196);
            if (!ret)
            {
                return;
            }
            MessageGetSecretTeamRequest msg = new MessageGetSecretTeamRequest();
            sendMessage(msg.id, msg);
        }

        public void refreshPetCopy(bool isFree)
        {
            // The free refresh choice is sent as 1 or 0.
            MessageRefreshPetCopyRequet msg = new MessageRefreshPetCopyRequet();
            msg.free_refresh = isFree ? 1 : 0;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Each confirmation reads back the body of the request that was sent, so the values used
        /// here are the client's own request values, not server data.
        /// </summary>
        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            int msgID = request.getMessageID();
            if (msgID == MessageEnterSingleCopyRequest.msgIdentifity)
            {
                MessageEnterSingleCopyRequest msg = request.getRequestBody() as MessageEnterSingleCopyRequest;
                // A confirmed single copy entry clears the rescue counts for its copy type to 0
                // and saves the old score for tower, secret or PK score copies. It then prepares
                // copy NPCs, raises both entry notifications and posts statistics type 14.
                CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(9, msg.copyid) as CopyConfigData;
                ApplicationControllerCenter.instance.copyController.addCopyRescueInfo(0, 0, copyData.getCopyType());
                if (copyData.getCopyType() == CopyDefine.COPY_TYPE_TOWER)
                {
                    ApplicationControllerCenter.instance.towerController.setCopyOldScore(msg.copyid);
                }
                else if (copyData.getCopyType() == CopyDefine.COPY_TYPE_SECRET)
                {
                    ApplicationControllerCenter.instance.copyController.addSecretOldCopy(msg.copyid);
                }
                else if (copyData.getCopyType() == CopyDefine.COPY_TYPE_PK_SCORE)
                {
                    // The old PK score is 0 when no PK score info is held.
                    com.bridano.v2.pkmatch.ClientPKScorePlayerInfo info = PkMatchProxy.getMyPKScoreInfoHelper();
                    int score = 0;
                    if (info != null)
                    {
                        score = info.score;
                    }
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PK_SCORE_OLD_SCORE, score);
                }

                AppCC.instance.taskController.clientGenerateCopyShowNpc(msg.copyid);

                SendNotification("TRY_ENTER_COPY", msg.copyid);
                SendNotification("ENTER_SINGLE_COPY_END", msg.copyid);
                StatisticsVo vo = new StatisticsVo();
                vo.nType = 14;
                vo.nValue = msg.copyid;
                SendNotification("POST_STATISTICS_MESSAGE", vo);
            }
            else if (msgID == MessageGetOtherIslandInfo.msgIdentifity)
            {
                // The notification is raised before the flag is set, so a listener that calls
                // getEliteInfo during it still sends a new request.
                SendNotification("GET_ELITE_COPY_END");
                m_isFetchElite = true;
            }
            else if (msgID == MessageStartWipeCopyExRequest.msgIdentifity)
            {
                SendNotification("WIPE_COPY_END");
            }
            else if (msgID == MessageOpenExpeditionBoxRequest.msgIdentifity)
            {
                SendNotification("GAIN_EXPEDITION_AWARD_END");
            }
            else if (msgID == MessageTeamSingleCopySelfExit.msgIdentifity)
            {
                // Follows the exited copy to its copy bag in table 17 and then to the island bag
                // id, which ENTER_ISLAND_BAG carries.
                MessageTeamSingleCopySelfExit msg = request.getRequestBody() as MessageTeamSingleCopySelfExit;
                CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(9, msg.copyid) as CopyConfigData;
                int copyBagID = copyData.getCopyBag();
                CopyBagConfigData copyBagData = ConfigDataManagerCenter.getInstance().getData(17, copyBagID) as CopyBagConfigData;
                int copyBagType = copyBagData.getIsLandBag();
                SendNotification("ENTER_ISLAND_BAG", copyBagType);
            }
            else if (msgID == MessageOneKeyCompleteReq.msgIdentifity)
            {
                this.SendNotification("DAILY_COPY_ONE_KEY_END");
            }
            else if (msgID == MessageCopyRescureRequest.msgIdentifity)
            {
                MessageCopyRescureRequest msg = request.getRequestBody() as MessageCopyRescureRequest;
                // The stored counts are raised by one of the two kinds. For example, rescue type 2
                // with an extend count of 1 stores 2 extends and leaves revives unchanged.
                int extendCount = ApplicationControllerCenter.instance.copyController.getCopyExtendCount(msg.copytype);
                int reviveCount = ApplicationControllerCenter.instance.copyController.getCopyReviveCount(msg.copytype);
                if (msg.rescue_type == 2)
                {
                    extendCount++;
                }
                else
                {
                    reviveCount++;
                }

                ApplicationControllerCenter.instance.copyController.addCopyRescueInfo(reviveCount, extendCount, msg.copytype);
                SendNotification("COPY_RESCUE_END", msg);
                // The same request is then sent under two names, so listeners of either one
                // receive it.
                sendNotification("COPY_RESCUE_REQUEST", msg);
            }
            else if (msgID == MessageCreateTeam.msgIdentifity)
            {
                // Passes the confirmed create request on, so listeners can read its battle and
                // copy ids.
                MessageCreateTeam msg = request.getRequestBody() as MessageCreateTeam;
                SendNotification("CREATE_TEAM_END", msg);

            }
            else if (msgID == MessageGetDayCopyAwardReq.msgIdentifity)
            {
                // Notifies with no body when the daily award claim is confirmed.
                SendNotification("GET_DAY_COPY_AWARD_END");
            }
            else if (msgID == MessageInvitePKRequest.msgIdentifity) //开始准备
            {
                // Carries the invited player's id.
                MessageInvitePKRequest msg = request.getRequestBody() as MessageInvitePKRequest;
                SendNotification("INVITE_PK_END", msg.inviteoid);
            }
            else if (msgID == MessageSetSecretTeamAwardRequest.msgIdentifity)
            {
                // The multiple is stored in TEAM_SECRET_BEI before the notification, which carries
                // the same value.
                MessageSetSecretTeamAwardRequest msg = request.getRequestBody() as MessageSetSecretTeamAwardRequest;
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.TEAM_SECRET_BEI, msg.multiple);
                SendNotification("SET_TEAM_SECRET_BEI_END", msg.multiple);
            }
            else if (msgID == MessageCancelInvitePKRequest.msgIdentifity)
            {
                // Notifies with no body when the cancel is confirmed.
                SendNotification("CANCEL_INVITE_PK_END");
            }
            else if (msgID == MessageAnswerInvitePKRequest.msgIdentifity) //开始准备
            {
                MessageAnswerInvitePKRequest msg = request.getRequestBody() as MessageAnswerInvitePKRequest;
                // A refusal raises nothing, so only an accepted invite leads to
                // ANSWER_INVITE_PK_END.
                if (msg.agree == true)
                {
                    SendNotification("ANSWER_INVITE_PK_END", msg.inviterid);
                }
            }
            else if (msgID == MessageSingleCopyReviveRequest.msgIdentifity)
            {
                // The body is true here and false on the revive timeout in processErrorCode.
                SendNotification("SINGLE_COPY_REVIVE_END", true);
            }
            else if (msgID == MessageGetSecretCopyInfoReq.msgIdentifity)
            {
                m_isFetchSecretCopy = true;
                SendNotification("GET_SECRET_COPY_END");
            }
            else if (msgID == MessageBuyCopyTypeCountRequet.msgIdentifity)
            {
                // Carries the copy type that was bought.
                MessageBuyCopyTypeCountRequet msg = request.getRequestBody() as MessageBuyCopyTypeCountRequet;
                SendNotification("BUY_COPY_COUNT_END", msg.copy_type);
            }
            else if (msgID == MessageResetCopyRequest.msgIdentifity)
            {
                MessageResetCopyRequest msg = request.getRequestBody() as MessageResetCopyRequest;
                // Only a reset of copy type 13 increments doneCount on weak limit info 1; every
                // confirmed reset raises DAY_LIMIT_NOTI.
                if (msg.copytype == 13)
                {
                    LimitInfo info = AppCC.instance.myPlayerController.getWeakLimitInfo(1);
                    info.doneCount++;
                    AppCC.instance.myPlayerController.addWeakLimitInfo(info);
                }
                SendNotification("DAY_LIMIT_NOTI");
            }
            else if (msgID == MessageDrawTeamCopyAwardRequet.msgIdentifity)
            {
                // Shows prompt string 681 on a confirmed award claim, the same prompt as the
                // published invite below.
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(681));
            }
            else if (msgID == MessagePublishTeamInviteRequest.msgIdentifity)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(681));
            }

            else if (msgID == MessagePlayerTeamInviteRequest.msgIdentifity)
            {
                // Shows prompt 832 before raising COPY_TEAM_INVITE_END.
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(832));
                SendNotification("COPY_TEAM_INVITE_END");
            }

            else if (msgID == MessageChatBoxTeamInviteRequest.msgIdentifity)
            {
                // Notifies with no body when the chat box invite is confirmed.
                SendNotification("COPY_TEAM_INVITE_CHATBOX_END");
            }

            else if (msgID == MessageGetIslandStarAwardReq.msgIdentifity)
            {
                // Notifies with no body when the star award claim is confirmed.
                SendNotification("GAIN_COPY_STAR_AWARD_END");
            }
            else if (msgID == MessageDailyMaxScoreInfoReq.msgIdentifity)
            {
                // The daily-copy flag is set here and is cleared by onSkipDay and doResetModel.
                m_isFetchDayCopy = true;
                SendNotification("GET_DAY_COPY_END");
            }
            else if (msgID == com.bridano.v2.expedition.MessageStartExpeditionRequest.msgIdentifity)
            {
                // Notifies with no body when the expedition start is confirmed.
                SendNotification("EXPEDITION_START_PK_END");
            }
        }
    }
}
