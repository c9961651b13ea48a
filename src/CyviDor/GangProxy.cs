/*
 * Sends gang and band requests to the server, handles what comes back, and turns results into UI
 * notifications; gang and band are the two kGangType values used here. Public methods build a
 * request message, set the gang type where needed, and pass it to sendMessage. Three override
 * pairs each list ids (acknowledged request ids, response ids, error codes) and handle a message
 * carrying one of those ids. Handlers mostly store data in AppCC.instance.gangController or
 * RoleData, then raise a named notification whose listeners read the stored data. Shared state is
 * the cached boss message and two flags that make later apply-list fetches skip the server until
 * doResetModel clears them.
 */
using System.Collections.Generic;

using com.bridano.v2;
using com.bridano.v2.character;
using com.bridano.v2.gang;

namespace CyviDor
{
    /// <summary>
    /// Registered under the proxy name passed to the base constructor, which the static
    /// getGangBossMsg uses to find the instance.
    /// </summary>
    public class GangProxy : BaseKeepConnectionProxy
    {
        /// <summary>
        /// Last boss message pushed by the server, stored by onGangBoss. It stays null until the
        /// first one arrives and is not cleared by doResetModel.
        /// </summary>
        private MessageGangBossInfoNoti m_gangBossMsg;
        /// <summary>
        /// Set when the server acknowledges a normal-type apply-info request. While it is true,
        /// getGangApplyInfo sends nothing and only re-raises APPLY_GANG_MEMBER_NOTI. Only
        /// doResetModel clears it.
        /// </summary>
        private bool m_bfetchApply;
        /// <summary>
        /// Band counterpart of m_bfetchApply. It is set for any apply-info acknowledgment whose
        /// gang_type is not normal, and it gates getBandApplyInfo.
        /// </summary>
        private bool m_bfetchBandApply;

        /// <summary>
        /// The name "GANG_PROXY" must match the string in getGangBossMsg, or that lookup fails to
        /// find this proxy.
        /// </summary>
        public GangProxy()
            : base("GANG_PROXY")
        {
        }
        // Definitions

        // Need response will return result
        protected override List<int> interestNeedConformRequestIDs()
        {
            // Lists the request ids whose acknowledgment processReceiveNeedConformRequest handles.
            // Each id here has a branch there, and each branch has an id here, sixteen in all. Add
            // a new id in both places together.
            List<int> needconformrequesthelperids = new List<int>();
            needconformrequesthelperids.Add(17410);
            needconformrequesthelperids.Add(17429);
            needconformrequesthelperids.Add(17422);
            needconformrequesthelperids.Add(17421);
            needconformrequesthelperids.Add(17434);
            needconformrequesthelperids.Add(17425);
            needconformrequesthelperids.Add(17414);
            needconformrequesthelperids.Add(17427);
            needconformrequesthelperids.Add(17426);
            needconformrequesthelperids.Add(17411);
            needconformrequesthelperids.Add(17415);
            needconformrequesthelperids.Add(17454);
            needconformrequesthelperids.Add(17455);
            needconformrequesthelperids.Add(17456);
            needconformrequesthelperids.Add(17459);
            needconformrequesthelperids.Add(17462);
            return needconformrequesthelperids;
        }

        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            // Branches read request.getRequestBody(), which is the request this client sent.
            // Fields therefore show what was asked, not a server reply.
            int messageID = request.getMessageID();
            if (messageID == 17410)
            {
                SendNotification("CREATE_GANG_END");
            }
            else if (messageID == 17462)
            {
                // Request
                RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                // The award is marked as drawn locally by setting candraw to false and storing it
                // back, before the reward text is built. A later onGangAward push replaces this
                // stored message.
                MessageSendCanDrawGangFuLiInfo awardMsg = roleData.getAwardGangMsg();
                awardMsg.candraw = false;
                roleData.setAwardGangMsg(awardMsg);

                // The reward text comes from the HOUSE_SALARY house config at the gang's current
                // level of that house. Gold and a drop parameter are both looked up by the award's
                // time value. The parameter becomes a drop-bag string joined with ",", and both go
                // into common string 1609.
                int award_time = awardMsg.time;
                int lv = AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_SALARY);
                GangHouseLvConfigData lvData = ConfigDataManagerCenter.getGangHouseConfig(GangHouseConfigData.HOUSE_SALARY, lv);
                int gold = lvData.getGoldBy(award_time);
                int param = lvData.getParamBy(award_time);
                string bagStr = ConsumeUtility.getDropBagStr(param, ",");
                string gainStr = LanguageConfig.instance.getCommonString(1609, gold, bagStr);
                SendNotification("GAIN_AWARD_GANG_END", gainStr);
            }
            else if (messageID == 17426
             || messageID == 17411)
            {
                // none-return result
            }
            else if (messageID == 17427)
            {
                // return:MessageMyGangInfoNoti 17428
                SendNotification("GET_MY_GANG_END");
            }
            else if (messageID == 17425)
            {
                // The donation type is also the config index minus one. Type 1 reads index 0 and
                // type 3 reads index 2 of the HOUSE_GOD level config for gold and drop parameter.
                MessageFundDonationRequest donateRequest = request.getRequestBody() as MessageFundDonationRequest;
                GangDonateConfigData dataDonate = CDMC.instance.getData(145, donateRequest.type) as GangDonateConfigData;
                int lv = AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_GOD);
                GangHouseLvConfigData lvDataDonate = ConfigDataManagerCenter.getGangHouseConfig(GangHouseConfigData.HOUSE_GOD, lv);
                int gold = lvDataDonate.getGoldBy(donateRequest.type - 1);
                // Stays 0 when no drop entry has key 30. Because of the break, only the first
                // matching entry's value is used.
                int file_affect = 0;
                int param = lvDataDonate.getParamBy(donateRequest.type - 1);
                List<KeyValueVO> awardogoods = ConsumeUtility.getDropList(param);
                foreach (KeyValueVO vo in awardogoods)
                {
                    if (vo.m_key == 30)
                    {
                        file_affect = vo.m_value;
                        break;
                    }
                }
                // The prompt is built from common string 415 with the gold and that value, and
                // shown before DONATIE_GANG_GOLD_END is raised.
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(415, gold, file_affect), true, PromptDefine.AudioStyle.Common);

                SendNotification("DONATIE_GANG_GOLD_END");
            }
            else if (messageID == 17414)
            {
                // Type 1 records the gang as applied to and type 2 removes it; applyJoinGang and
                // cancelJoinGang send exactly these values. Any other type changes nothing, but
                // MY_APPLY_GANG_NOTI is still raised.
                MessageApplyJoinGangRequest applyMessage = request.getRequestBody() as MessageApplyJoinGangRequest;
                if (applyMessage.type == 1)
                {
                    AppCC.instance.gangController.addMyApply(applyMessage.gang_id);
                }
                else if (applyMessage.type == 2)
                {
                    AppCC.instance.gangController.removeMyApply(applyMessage.gang_id);
                }

                SendNotification("MY_APPLY_GANG_NOTI");
            }
            else if (messageID == 17434)
            {
                // The applicant is removed by role id whatever isAgree was. Acknowledgments of
                // both agree and refuse requests clear the pending entry.
                MessageAgreeJoinGangRequest applyMessage = request.getRequestBody() as MessageAgreeJoinGangRequest;
                AppCC.instance.gangController.removeApplyMember(applyMessage.role_id);

                SendNotification("APPLY_GANG_MEMBER_NOTI");
            }
            else if (messageID == 17429)
            {
                MessageEditBulletinRequest editBulletinMessage = request.getRequestBody() as MessageEditBulletinRequest;
                SendNotification("EDIT_GANG_BULLETIN_END");
            }
            else if (messageID == 17421)
            {
                MessageKickMemberRequest kickMessage = request.getRequestBody() as MessageKickMemberRequest;
                // Normal kicks look up the member in the gang list and band kicks in the band
                // list. Both record the role id with addBeKick and raise GANG_BE_KICK_NOTI. If the
                // member is not cached, nothing is recorded but the notification still fires.
                // Other gang_type values do nothing.
                if(kickMessage.gang_type == kGangType.kGangType_Normal)
                {
                    ClientGangMemberInfo item = AppCC.instance.gangController.getGangMember(kickMessage.kickedid);
                    if (item != null)
                    {
                        string name = GameFunction.getServerMergeName(item.role_name, item.role_id);
                        string kickText = LanguageConfig.instance.getCommonString(383, name);
                        AppCC.instance.gangController.addBeKick(item.role_id);
                    }

                    SendNotification("GANG_BE_KICK_NOTI");
                }
                else if (kickMessage.gang_type == kGangType.kGangType_Band)
                {
                    ClientGangMemberInfo item = AppCC.instance.gangController.getBandMember(kickMessage.kickedid);
                    if (item != null)
                    {
                        string name = GameFunction.getServerMergeName(item.role_name, item.role_id);
                        string kickText = LanguageConfig.instance.getCommonString(383, name);
                        AppCC.instance.gangController.addBeKick(item.role_id);
                    }

                    SendNotification("GANG_BE_KICK_NOTI");
                }
            }
            else if (messageID == 17422)
            {
                MessageCancelKickMemberRequest kickMessage = request.getRequestBody() as MessageCancelKickMemberRequest;

                // The cancel request carries no gang type, so the lookup uses only getGangMember.
                // When the id is not cached, nothing is removed but GANG_BE_KICK_NOTI is still
                // raised.
                ClientGangMemberInfo item = AppCC.instance.gangController.getGangMember(kickMessage.cancelkickedid);
                if (item != null)
                {
                    string name = GameFunction.getServerMergeName(item.role_name, item.role_id);
                    string cancelKickText = LanguageConfig.instance.getCommonString(382, name);
                    AppCC.instance.gangController.removeBeKick(item.role_id);
                }

                SendNotification("GANG_BE_KICK_NOTI");
            }
            else if (messageID == 17454)
            {
                MessageGainSalaryRequest salary = request.getRequestBody() as MessageGainSalaryRequest;
                SendNotification("GAIN_GANG_SALARY_END");
            }
            else if (messageID == 17455)
            {
                MessageUpgradeHouseRequest upgrade = request.getRequestBody() as MessageUpgradeHouseRequest;
                // The house id that was asked for is passed as the notification body, so listeners
                // know which house to refresh.
                SendNotification("UPGRADE_GANG_HOUSE_END", upgrade.house_id);
            }
            else if (messageID == 17415)
            {
                MessageGetApplyInfoRequest message = request.getRequestBody() as MessageGetApplyInfoRequest;
                // The flag is set when the request is acknowledged, not when the list response
                // arrives. From then on, the matching get method answers from the cache.
                if (message.gang_type == kGangType.kGangType_Normal)
                {
                    m_bfetchApply = true;
                }
                else
                {
                    m_bfetchBandApply = true;
                }
            }
            else if (messageID == 17456)
            {
                SendNotification("GANG_SIGN_END");
            }
            else if (messageID == 17459)
            {
                // Only gang_setting[0] is merged, and the request must carry at least one entry. A
                // cached setting with the same key has its value overwritten; otherwise a new pair
                // is appended. With no cached gang info nothing is merged, but
                // MY_GANG_INFO_CHANGE_NOTI is still raised.
                MessageChangeGangSettingRequest message = request.getRequestBody() as MessageChangeGangSettingRequest;
                ClientGangDetailInfo myinfo = AppCC.instance.gangController.MyGangInfo();
                if (myinfo != null)
                {
                    bool find = false;
                    foreach (AttrKeyValue kv in myinfo.general_info.gang_setting)
                    {
                        if (kv.key == message.gang_setting[0].key)
                        {
                            kv.value = message.gang_setting[0].value;
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        AttrKeyValue kv = new AttrKeyValue();
                        kv.key = message.gang_setting[0].key;
                        kv.value = message.gang_setting[0].value;
                        myinfo.general_info.gang_setting.Add(kv);
                    }
                }
                SendNotification("MY_GANG_INFO_CHANGE_NOTI");
            }
        }


        protected override List<int> interestErrorCodes()
        {
            // Only these two error codes are handled. processErrorCode maps each one to its own
            // notification.
            List<int> helperids = new List<int>();
            helperids.Add(-989855713);
            helperids.Add(-989855621);
            return helperids;
        }

        protected override void processErrorCode(int errorCode, IDomainMessageProtocolRequest request)
        {
            if (errorCode == -989855713)
            {
                SendNotification("CANCEL_APPLY_ERROR");
            }
            else if(errorCode == -989855621)
            {
                SendNotification("REPLACE_BAND_CAPTAIN_ERROR");
            }
        }

        // protocoles interest're responsed from server 
        protected override List<int> interestProtocolResponseIDs()
        {
            // Lists the server-pushed ids handled in processReceiveProtocolResponse, sixteen in
            // all, each with a branch there. Keep both in step when adding one.
            List<int> ids = new List<int>();
            ids.Add(17409);
            ids.Add(17416);
            ids.Add(17418);
            ids.Add(17420);
            ids.Add(17428);
            ids.Add(17433);
            ids.Add(17436);
            ids.Add(17438);
            ids.Add(17440);
            ids.Add(17458);
            ids.Add(17461);
            ids.Add(17463);
            ids.Add(17465);
            ids.Add(17470);
            ids.Add(17472);
            ids.Add(17476);
            return ids;
        }

        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            // Each body is cast with as, so a body of another type reaches its handler as null.
            int messageId = response.getMessageID();
            if (messageId == 17409)
            {
                onGangList(response.getResponseBody() as MessageFetchListGangNoti);
            }
            else if (messageId == 17470)
            {
                onEnterGangCopy(response.getResponseBody() as MessageJoinGangCopyNoti);
            }
            else if (messageId == 17463)
            {
                onGangAward(response.getResponseBody() as MessageSendCanDrawGangFuLiInfo);
            }
            else if (messageId == 17461)
            {
                onAutoGangList(response.getResponseBody() as MessageAutoJoinGangInfoNoti);
            }
            else if (messageId == 17416)
            {
                onApplyList(response.getResponseBody() as MessageApplyInfoNoti);
            }
            else if (messageId == 17418)
            {
                onMyApplyList(response.getResponseBody() as MessageMyApplyNoti);
            }
            else if (messageId == 17420)
            {
                onKickInfo(response.getResponseBody() as MessageKickedInfoNoti);
            }
            else if (messageId == 17428)
            {
                onMyGangInfo(response.getResponseBody() as MessageMyGangInfoNoti);
            }
            else if (messageId == 17433)
            {
                onMyGangInfoChange(response.getResponseBody() as MessageChangeInfoNoti);
            }
            else if (messageId == 17438)
            {
                onMemberlist(response.getResponseBody() as MessageFetchFetchGangMemberNoti);
            }
            else if (messageId == 17440)
            {
                onJobLog(response.getResponseBody() as MessageSendGangMemberJobLogNoti);
            }
            else if (messageId == 17436)
            {
                onSearchGang(response.getResponseBody() as MessageSearchGangNoti);
            }
            else if (messageId == 17458)
            {
                onMemberAvatar(response.getResponseBody() as MessageGangMemberAvatarInfoNoti);
            }
            else if (messageId == 17465)
            {
                onFlyInfo(response.getResponseBody() as MessageZhuanYunInfoNoti);
            }
            else if (messageId == 17472)
            {
                onGangBoss(response.getResponseBody() as MessageGangBossInfoNoti);
            }
            else if (messageId == 17476)
            {
                onMyGBinfo(response.getResponseBody() as MessageGangMyGangContestPKInfoNoti);
            }
        }

        public void onSkipDay()
        {
        }

        /// <summary>
        /// Clearing both flags makes the next getGangApplyInfo or getBandApplyInfo call query the
        /// server again. The cached boss message is kept.
        /// </summary>
        public override void doResetModel()
        {
            m_bfetchApply = false;
            m_bfetchBandApply = false;
        }

        #region GangBoss
        /// <summary>
        /// Static access for callers without a proxy reference. It finds the registered instance by
        /// name and returns its cached boss message, which is null before any onGangBoss.
        /// </summary>
        public static MessageGangBossInfoNoti getGangBossMsg()
        {
            GangProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("GANG_PROXY") as GangProxy;
            return proxy.getBossMsg();
        }

        public MessageGangBossInfoNoti getBossMsg()
        {
            return m_gangBossMsg;
        }

        /// <summary>
        /// The message is cached before the broadcast, so listeners calling getGangBossMsg during
        /// GANG_BOSS_NOTI see the new message.
        /// </summary>
        private void onGangBoss(MessageGangBossInfoNoti msg)
        {
            m_gangBossMsg = msg;
            SendNotification("GANG_BOSS_NOTI", msg);
        }
        #endregion
        #region my gangboss info
        /// <summary>
        /// The info is stored in the controller first, because MY_GB_INFO_NOTI carries no body and
        /// listeners read it from there.
        /// </summary>
        private void onMyGBinfo(MessageGangMyGangContestPKInfoNoti msg)
        {
            AppCC.instance.gangController.addMyGBInfo(msg.info);
            SendNotification("MY_GB_INFO_NOTI");
        }
        #endregion

        /// <summary>
        /// Stored before notifying, because GANG_MEMBER_AVATAR_NOTI has no body.
        /// </summary>
        private void onMemberAvatar(MessageGangMemberAvatarInfoNoti msg)
        {
            AppCC.instance.gangController.addMemeberAvatarList(msg.infos);
            SendNotification("GANG_MEMBER_AVATAR_NOTI");
        }

        /// <summary>
        /// Forwarded as the notification body without being cached, so only listeners present now
        /// receive it.
        /// </summary>
        private void onFlyInfo(MessageZhuanYunInfoNoti msg)
        {
            SendNotification("FLY_INFO_NOTI", msg);
        }

        /// <summary>
        /// Only the member list is forwarded, not stored here.
        /// </summary>
        private void onMemberlist(MessageFetchFetchGangMemberNoti msg)
        {
            SendNotification("GANG_MEMBER_NOTI", msg.gangmember);
        }

        /// <summary>
        /// The log entries are forwarded as the body and not kept by this proxy.
        /// </summary>
        private void onJobLog(MessageSendGangMemberJobLogNoti msg)
        {
            SendNotification("GANG_LOG_DO_NOTI", msg.logs);
        }

        private void onSearchGang(MessageSearchGangNoti msg)
        {
            // The boat level is computed from gang_exp through config and written into the result
            // before forwarding. Listeners read boat_level already filled in, and any value sent
            // by the server is overwritten.
            int boatlv = ConfigDataManagerCenter.getBoatLevel(msg.gang_list.gang_exp);
            msg.gang_list.boat_level = boatlv;
            SendNotification("SEARCH_GANG_NOTI", msg.gang_list);
        }

        // 改动资料变动消息
        private void onMyGangInfoChange(MessageChangeInfoNoti msg)
        {
            // A message with no gang_type set is treated as a normal gang. When the controller
            // returns null, neither notification fires. Otherwise a notification named by
            // resultvo.m_param goes out first, with m_key as its body, followed by the general
            // change notice.
            if (!msg.gang_typeSpecified || msg.gang_type == kGangType.kGangType_Normal)
            {
                KeyValueVO resultvo = AppCC.instance.gangController.updateMyGangInfo(msg);
                if (resultvo == null)
                {
                    return;
                }

                SendNotification(resultvo.m_param, resultvo.m_key);

                SendNotification("MY_GANG_INFO_CHANGE_NOTI");
            }
            else if (msg.gang_type == kGangType.kGangType_Band)
            {
                // Band changes follow the same two-step notification, but end with
                // MY_BAND_INFO_CHANGE_NOTI.
                KeyValueVO resultvo = AppCC.instance.gangController.updateMyBandInfo(msg);
                if (resultvo == null)
                {
                    return;
                }

                SendNotification(resultvo.m_param, resultvo.m_key);

                SendNotification("MY_BAND_INFO_CHANGE_NOTI");
            }
        }

        private void onGangAward(MessageSendCanDrawGangFuLiInfo msgEnergy)
        {
            // Award info is stored and announced only when role data exists. The center notice
            // also needs a gang id above 0 and candraw true; with gang id 0 the info is stored but
            // no notice is shown.
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            if (roleData != null)
            {
                roleData.setAwardGangMsg(msgEnergy);

                SendNotification("AWARD_GANG_INFO_NOTI");
            }
            if (roleData != null && roleData.getGangID() > 0 && msgEnergy.candraw)
            {
                string content = LanguageConfig.instance.getCommonString(1831);
                CenterNoticeVO vo = GameFunction.getFakeGangCenterVO(content);
                if (vo != null)
                {
                    ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", vo);
                }
            }
        }

        private void onMyGangInfo(MessageMyGangInfoNoti msg)
        {
            // The branch is chosen by the gang type inside the payload. For a normal gang, the
            // invitation notice is shown only when no gang info was cached yet. That check must
            // run before addMyGangInfo, which fills the cache and would make oldinfo non-null.
            if (msg.ownDetailInfo.general_info.gang_type == kGangType.kGangType_Normal)
            {
                ClientGangDetailInfo oldinfo = AppCC.instance.gangController.MyGangInfo();
                if (oldinfo == null && msg.ownDetailInfo != null)
                {
                    CenterNoticeVO vo = GameFunction.getFakeGangCenterVO(msg.ownDetailInfo.general_info.invitation);
                    if (vo != null)
                    {
                        ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", vo);
                    }
                }
                AppCC.instance.gangController.addMyGangInfo(msg.ownDetailInfo);
                SendNotification("MY_GANG_NOTI");
            }
            else if (msg.ownDetailInfo.general_info.gang_type == kGangType.kGangType_Band)
            {
                // Band info is stored and announced with MY_BAND_NOTI, and no invitation notice is
                // shown.
                ClientGangDetailInfo oldinfo = AppCC.instance.gangController.getMyBandInfo();
                AppCC.instance.gangController.addMyBandInfo(msg.ownDetailInfo);
                SendNotification("MY_BAND_NOTI");
            }
        }

        private void onEnterGangCopy(MessageJoinGangCopyNoti msg)
        {
            // Two notifications go out in this order with the same copy id: one to enter the copy,
            // then one for gang-copy listeners.
            SendNotification("ENTER_SINGLE_COPY_DO", msg.copyid);
            SendNotification("ENTER_GANG_COPY_NOTI", msg.copyid);
        }

        private void onKickInfo(MessageKickedInfoNoti msg)
        {
            // The kicked list is stored in the controller, then the same notification used by kick
            // acknowledgments is raised.
            AppCC.instance.gangController.addBeKickList(msg.gang_list);
            SendNotification("GANG_BE_KICK_NOTI");
        }

        private void onMyApplyList(MessageMyApplyNoti msg)
        {
            // The list replaces or updates the controller's applied-to gangs, then the same
            // notification used by apply acknowledgments is raised.
            AppCC.instance.gangController.addMyApplyList(msg.gang_list);
            SendNotification("MY_APPLY_GANG_NOTI");
        }

        private void onApplyList(MessageApplyInfoNoti msg)
        {
            // Shares APPLY_GANG_MEMBER_NOTI with getGangApplyInfo's cached path, so listeners
            // refresh the same way in both cases.
            AppCC.instance.gangController.addApplyMemberList(msg.gang_list);
            SendNotification("APPLY_GANG_MEMBER_NOTI");
        }

        private void onGangList(MessageFetchListGangNoti msg)
        {
            // The list is stored before GANG_LIST_NOTI, which carries no body.
            AppCC.instance.gangController.addGangList(msg.gang_list);
            SendNotification("GANG_LIST_NOTI");
        }

        private void onAutoGangList(MessageAutoJoinGangInfoNoti msg)
        {
            // With an empty list, prompt 2176 is shown and the method returns without calling
            // addAutoGangList or raising AUTO_JOIN_GANG_NOTI.
            if (msg.gang_list.Count == 0)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2176), false, PromptDefine.AudioStyle.Common);
                return;
            }
            AppCC.instance.gangController.addAutoGangList(msg.gang_list);
            SendNotification("AUTO_JOIN_GANG_NOTI");
        }

        // send protocols
        public void getGangList()
        {
            // Asks only for the first page: start 0, up to 50 entries, normal type.
            MessageFetchListGangRequest messageGangList = new MessageFetchListGangRequest();
            messageGangList.start = 0;
            messageGangList.count = 50;
            messageGangList.gang_type = kGangType.kGangType_Normal;
            sendMessage(messageGangList.id, messageGangList);
        }

        public void getBandList()
        {
            // Same paging as getGangList, but for bands.
            MessageFetchListGangRequest message = new MessageFetchListGangRequest();
            message.start = 0;
            message.count = 50;
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        public void createGang(MessageCreateGangRequest message)
        {
            // The invitation text is picked from the entries parsed out of common string 373.
            // UtilityFunction.rangeInt chooses an index between 0 and Count - 1, so the parsed
            // list must not be empty.
            string invitation = LanguageConfig.instance.getCommonString(373);
            List<string> invitationList = new List<string>();
            ConfigDataUtility.parseMultiKey(invitation, ref invitationList);
            int index = UtilityFunction.rangeInt(0, invitationList.Count - 1);
            string invitation_msg = invitationList[index];
            message.gang_invitation = invitation_msg;
            message.create_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        public void createBand(MessageCreateGangRequest message)
        {
            // Same invitation choice as createGang; only create_type differs.
            string invitation = LanguageConfig.instance.getCommonString(373);
            List<string> invitationList = new List<string>();
            ConfigDataUtility.parseMultiKey(invitation, ref invitationList);
            int index = UtilityFunction.rangeInt(0, invitationList.Count - 1);
            string invitation_msg = invitationList[index];
            message.gang_invitation = invitation_msg;
            message.create_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        // 发送申请加入帮派
        public void applyJoinGang(int gangid)
        {
            // Type 1 means apply; the acknowledgment branch adds gang_id to my apply list for this
            // value.
            MessageApplyJoinGangRequest message = new MessageApplyJoinGangRequest();
            message.gang_id = gangid;
            message.type = 1;
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        // 发送申请加入
        public void applyJoinBand(int gangid)
        {
            // Same as applyJoinGang, with the band type.
            MessageApplyJoinGangRequest message = new MessageApplyJoinGangRequest();
            message.gang_id = gangid;
            message.type = 1;
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        // 取消加入帮派
        public void cancelJoinGang(int gangid)
        {
            // Type 2 means cancel; the acknowledgment branch removes gang_id from my apply list.
            MessageApplyJoinGangRequest message = new MessageApplyJoinGangRequest();
            message.gang_id = gangid;
            message.type = 2;
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        // 取消加入
        public void cancelJoinBand(int gangid)
        {
            // Band form of cancelJoinGang, with type 2.
            MessageApplyJoinGangRequest message = new MessageApplyJoinGangRequest();
            message.gang_id = gangid;
            message.type = 2;
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        public void getGangApplyInfo()
        {
            // After a normal-type fetch has been acknowledged, listeners are re-notified from the
            // controller's cached list instead of querying the server.
            if(m_bfetchApply)
            {
                SendNotification("APPLY_GANG_MEMBER_NOTI");
                return;
            }
            MessageGetApplyInfoRequest message = new MessageGetApplyInfoRequest();
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        public void getBandApplyInfo()
        {
            // Band form of the cached shortcut, raising APPLY_BAND_MEMBER_NOTI instead.
            if (m_bfetchBandApply)
            {
                SendNotification("APPLY_BAND_MEMBER_NOTI");
                return;
            }
            MessageGetApplyInfoRequest message = new MessageGetApplyInfoRequest();
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        // 同意申请
        public void agreeJoinGang(int charid)
        {
            MessageAgreeJoinGangRequest message = new MessageAgreeJoinGangRequest();
            message.role_id = charid;
            message.isAgree = true;
            // Agreeing assigns the applicant the controller's empty cabin id. Refusal requests set
            // no cabin.
            int emptyid = AppCC.instance.gangController.getEmptyCabinID();
            message.cabinid = emptyid;
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        // 同意申请
        public void agreeJoinBand(int charid)
        {
            MessageAgreeJoinGangRequest message = new MessageAgreeJoinGangRequest();
            message.role_id = charid;
            message.isAgree = true;
            // The band agreement also takes its cabin id from getEmptyCabinID, the same source as
            // the normal gang.
            int emptyid = AppCC.instance.gangController.getEmptyCabinID();
            message.cabinid = emptyid;
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        // 获取指定帮派信息
        public void searchGang(int gangid)
        {
            MessageSearchGangRequest message = new MessageSearchGangRequest();
            message.gangid = gangid;
            sendMessage(message.id, message);
        }

        // 拒绝申请
        public void refuseJoinGang(int charid)
        {
            // The refuse request uses the same message type as agree, with isAgree false, so its
            // acknowledgment also removes the applicant locally.
            MessageAgreeJoinGangRequest message = new MessageAgreeJoinGangRequest();
            message.role_id = charid;
            message.isAgree = false;
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        // 拒绝申请
        public void refuseJoinBand(int charid)
        {
            MessageAgreeJoinGangRequest message = new MessageAgreeJoinGangRequest();
            message.role_id = charid;
            message.isAgree = false;
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        public void getMyApplyInfo()
        {
            MessageGetMyApplyInfoRequest message = new MessageGetMyApplyInfoRequest();
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        public void getMyBandApplyInfo()
        {
            MessageGetMyApplyInfoRequest message = new MessageGetMyApplyInfoRequest();
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        public void getBeKickedInfo()
        {
            MessageGetKickedInfoRequest message = new MessageGetKickedInfoRequest();
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }
        public void getBandBeKickedInfo()
        {
            MessageGetKickedInfoRequest message = new MessageGetKickedInfoRequest();
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }
        public void kickPlayer(int charid)
        {
            // The acknowledgment looks up kickedid in the normal member list to record the kick.
            MessageKickMemberRequest message = new MessageKickMemberRequest();
            message.kickedid = charid;
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        public void replaceBandCaptain(int charid)
        {
            // Sends no gang type. A failure with error code -989855621 is announced as
            // REPLACE_BAND_CAPTAIN_ERROR.
            MessageGangReplaceCaptainRequest message = new MessageGangReplaceCaptainRequest();
            message.captainid = charid;
            sendMessage(message.id, message);
        }

        public void kickBandPlayer(int charid)
        {
            // The band type makes the acknowledgment look up the member in the band list.
            MessageKickMemberRequest message = new MessageKickMemberRequest();
            message.kickedid = charid;
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        public void cancelKickPlayer(int charid)
        {
            // No gang type is sent, matching the acknowledgment's lookup in the normal member list
            // only.
            MessageCancelKickMemberRequest message = new MessageCancelKickMemberRequest();
            message.cancelkickedid = charid;
            sendMessage(message.id, message);
        }

        public void getMyGB()
        {
            MessageGangGetMyGangContestPKInfoRequest message = new MessageGangGetMyGangContestPKInfoRequest();
            // The player's own id and zone come from GameCommonInfo, not from parameters.
            message.charid = GameCommonInfo.MY_UID;
            message.zoneid = GameCommonInfo.MY_ZONE_ID;
            sendMessage(message.id, message);
        }

        public void startGBMatch(int contest_id)
        {
            // Start and cancel share one message type; doit true starts matching and false cancels
            // it.
            MessageGangStartGangContestPKMatch message = new MessageGangStartGangContestPKMatch();
            message.contest_id = contest_id;
            message.doit = true;
            sendMessage(message.id, message);
        }
        
        public void cancelGBMatch(int contest_id)
        {
            MessageGangStartGangContestPKMatch message = new MessageGangStartGangContestPKMatch();
            message.contest_id = contest_id;
            message.doit = false;
            sendMessage(message.id, message);
        }

        public void enterGangCopy(int index)
        {
            MessageJoinGangCopyRequest message = new MessageJoinGangCopyRequest();
            message.index = index;
            sendMessage(message.id, message);
        }

        public void donateGangGold(int type)
        {
            // The acknowledgment reads donation config at index type - 1, so type is expected to
            // be at least 1.
            MessageFundDonationRequest message = new MessageFundDonationRequest();
            message.type = type;
            sendMessage(message.id, message);
        }

        public void resetGangBoss()
        {
            MessageGangResetGangBossRequest message = new MessageGangResetGangBossRequest();
            sendMessage(message.id, message);
        }

        public void exitGang()
        {
            MessageExitGangRequest message = new MessageExitGangRequest();
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        public void exitBand()
        {
            MessageExitGangRequest message = new MessageExitGangRequest();
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        public void getMyGang()
        {
            // Sends nothing unless the role has a gang id above 0, so players without a gang never
            // ask.
            int ganid = AppCC.instance.myPlayerController.getRoleData().getGangID();
            if (ganid <= 0)
            {
                return;
            }
            MessageFetchMyGangInfoRequest message = new MessageFetchMyGangInfoRequest();
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        public void getMyBand()
        {
            // Checks getBandID, not getGangID; a band id of 0 or less sends nothing.
            int bandid = AppCC.instance.myPlayerController.getRoleData().getBandID();
            if (bandid <= 0)
            {
                return;
            }
            MessageFetchMyGangInfoRequest message = new MessageFetchMyGangInfoRequest();
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        public void editGangBulletin(MessageEditBulletinRequest message)
        {
            message.gang_type = kGangType.kGangType_Normal;
            sendMessage(message.id, message);
        }

        public void editBandBulletin(MessageEditBulletinRequest message)
        {
            message.gang_type = kGangType.kGangType_Band;
            sendMessage(message.id, message);
        }

        public void changeCabinRole(MessageChangePostionRequest message)
        {
            sendMessage(message.id, message);
        }

        public void getGangMemberList(int gangid, int charid = 0)
        {
            MessageFetchGangMemberRequest message = new MessageFetchGangMemberRequest();
            message.gang_id = gangid;
            // memberid is set only for a positive charid; the default 0 leaves the field unset.
            if (charid > 0)
            {
                message.memberid = charid;
            }
            sendMessage(message.id, message);
        }

        public void upgradeGangHouse(int houseid)
        {
            MessageUpgradeHouseRequest message = new MessageUpgradeHouseRequest();
            message.house_id = houseid;
            sendMessage(message.id, message);
        }

        public void signGang()
        {
            MessageSignRequest message = new MessageSignRequest();
            sendMessage(message.id, message);
        }

        public void autoJoinGang()
        {
            MessageGetAutoJoinGangInfoRequest message = new MessageGetAutoJoinGangInfoRequest();
            // auto_param is fixed at 0. An empty result is handled by onAutoGangList with a
            // prompt.
            message.auto_param = 0;
            sendMessage(message.id, message);
        }

        public void setGang(MessageChangeGangSettingRequest message)
        {
            sendMessage(message.id, message);
        }
        
        public void gainSalary()
        {
            MessageGainSalaryRequest message = new MessageGainSalaryRequest();
            sendMessage(message.id, message);
        }

        public void getMemberJobLog()
        {
            MessageGetGangMemberJobLogRequet message = new MessageGetGangMemberJobLogRequet();
            sendMessage(message.id, message);
        }

        // 开始转运
        public void startFly()
        {
            MessageAskStartZhuanYunRequest message = new MessageAskStartZhuanYunRequest();
            sendMessage(message.id, message);
        }
        // 获取转运信号
        public void getFly()
        {
            MessageGetZhuanYunInfoRequest message = new MessageGetZhuanYunInfoRequest();
            sendMessage(message.id, message);
        }

        // 开船或开火车
        public void askFly(int type)
        {
            MessageAskZhuanYunRequest message = new MessageAskZhuanYunRequest();
            // The type value is passed to the server unchanged; it is not checked here.
            message.type = type;
            sendMessage(message.id, message);
        }

        // 领取帮派转运物品
        public void gainFly()
        {
            MessageAskGetZhuanYunAwardRequest message = new MessageAskGetZhuanYunAwardRequest();
            sendMessage(message.id, message);
        }

        public void gainAwardEnergy()
        {
            MessageGetGangFuLiRequest message = new MessageGetGangFuLiRequest();
            sendMessage(message.id, message);
        }

        public void upgradeSkill(int skill)
        {
            MessageUpGradeGangRoleSkillRequest message = new MessageUpGradeGangRoleSkillRequest();
            message.skillid = skill;
            sendMessage(message.id, message);
        }

        public void getGangMemberAvatar()
        {
            MessageGetGangMemberAvatarInfoRequest message = new MessageGetGangMemberAvatarInfoRequest();
            sendMessage(message.id, message);
        }

        public void getGangBoss()
        {
            MessageGetGangBossInfoRequest message = new MessageGetGangBossInfoRequest();
            sendMessage(message.id, message);
        }
    }
}
