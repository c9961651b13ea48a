/*
 * Keeps the local player's profile in step with the server and fans each change out as named
 * notifications. The class registers three ID lists: request IDs whose server confirmation it
 * handles, error codes it reacts to, and pushed response IDs. Each list is paired with a switch
 * that updates the player, item, role or CD controllers and then sends a notification for the UI
 * and other proxies to act on. The public methods near the end build one request message each and
 * send it, and the matching handler above runs when the confirmation or push comes back. A few
 * fields carry state between calls: the attribute-diff buffer, voice messages waiting for a
 * sender's public info, and the first-system-list flag that doResetModel restores.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.host;
using com.bridano.v2.item;
using com.bridano.v2.enm;
using com.bridano.v2.chat;
using com.bridano.v2.buff;
using com.bridano.v2.utils;
using com.bridano.v2.ftsdk;

namespace CyviDor
{
	/// <summary>
	/// Implements IPromptEventListener so the "changeName" message box opened from processErrorCode
	/// reports its button press back to onPromptResponse.
	/// </summary>
	public class UserInfoProxy : BaseKeepConnectionProxy, IPromptEventListener
	{
        /// <summary>
        /// Key of the combat-power entry in the ROLE_ATTR_CHANGE list. It sits apart from the
        /// attribute keys 1–7 and 18–21 that m_changeDic tracks, so listeners can tell the power
        /// entry from attribute entries.
        /// </summary>
        public static int POWER_KEY = 999;
		/// <summary>
		/// Cleared by doResetModel; nothing in this class reads it.
		/// </summary>
		protected bool m_limitReceive;
        /// <summary>
        /// Voice messages whose sender has no local RoleData yet. processYuYin adds them here, and
        /// onCharPublicInfo removes and plays one once that sender's public info arrives.
        /// </summary>
        private List<RongyunMessage> m_yuYinList;
        /// <summary>
        /// Per-attribute change amounts for one onHostAttriChangeInfo call. It is created on first
        /// use and zeroed for its fixed key set at the start of every call, so values never carry
        /// over between calls.
        /// </summary>
        private Dictionary<int, int> m_changeDic;
        /// <summary>
        /// Reused for every PK_POWER_CHANGE notification (key = old power, value = new power). A
        /// listener that keeps the object will see it overwritten by the next increase.
        /// </summary>
        private KeyValueVO m_tempKv;
        /// <summary>
        /// Items from the latest non-empty attribute-change message. A message with no items leaves
        /// the previous batch in place.
        /// </summary>
        private List<ClientItem> m_getItemList;
        /// <summary>
        /// Reusable buffer holding the avatar unique IDs the host had before onCharBaseInfo applies
        /// new base info. It is used to find avatars that were removed.
        /// </summary>
        private List<string> oldAvatarList;
        /// <summary>
        /// Char id from the last create-character response.
        /// </summary>
        private int m_createCharid;
        /// <summary>
        /// Reused request value object for the public-info lookups that processYuYin starts.
        /// </summary>
        private GetCharVO m_charVo;
        /// <summary>
        /// True until the first system-open list is handled after construction or doResetModel.
        /// That first list only seeds open state and raises no "new system" notices.
        /// </summary>
        private bool m_bFistSystemNoti = true;
        private int m_voiceChatID = -1;

        /// <summary>
        /// Passes the proxy name to the base class and creates the pending-voice queue, which
        /// processYuYin and onCharPublicInfo use without a null check.
        /// </summary>
        public UserInfoProxy()
			: base("USER_INFO_PROXY")
		{
            m_yuYinList = new List<RongyunMessage>();
		}

		/// <summary>
		/// Request IDs whose server confirmation this proxy handles. Every ID here has a case in
		/// processReceiveNeedConformRequest. An ID added here without a case is accepted by the
		/// switch but does nothing.
		/// </summary>
		protected override List<int> interestNeedConformRequestIDs()
		{
			List<int> requestIds = new List<int>();
			requestIds.Add(4626);
			requestIds.Add(4615);
			requestIds.Add(4629);
			requestIds.Add(4652);
			requestIds.Add(4661);
			requestIds.Add(4662);
			requestIds.Add(4666);
			requestIds.Add(4664);
			requestIds.Add(4645);
			requestIds.Add(8448);
			requestIds.Add(4624);
			requestIds.Add(4628);
			requestIds.Add(4674);
			requestIds.Add(4673);
			requestIds.Add(4612);
			requestIds.Add(4675);
			requestIds.Add(4690);
			requestIds.Add(4691);
			return requestIds;
		}

        /// <summary>
        /// Runs after the server confirms one of the requests listed above. Most cases only send a
        /// completion notification. Some first apply the confirmed change locally, using the fields
        /// of the original request body, because the confirmation carries no data of its own.
        /// </summary>
        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            int id = request.getMessageID();
            switch (id)
            {
                case 4626:
                    {
                        Facade.SendNotification("GET_DAY_LIMIT_END");
                        break;
                    }
                case 4645:
                    {
                        Facade.SendNotification("AVATAR_REQ_END", new MessageAvatarRequest());
                        break;
                    }
                case 4661:             //use magic
                    {
                        // The request body is the MessageConjureRequest passed to useMagic.
                        // Recording it as the current magic comes before the treasure-hunt check
                        // so that listeners of USE_MAGIC_END see the updated state.
                        MessageConjureRequest msg = request.getRequestBody() as MessageConjureRequest;
                        AppCC.instance.myPlayerController.setCurUsedMagic(msg.magicId);
                        if (msg.magicId == MagicConfigData.mg_treasure_hunt)    //宝藏的特殊处理
                        {
                            // Treasure hunt turns on the map box display and picks one of two
                            // prompt strings: 306 when the player already has locked boxes, 307
                            // when the list is empty.
                            AppCC.instance.myPlayerController.setShowMagicBoxInMap(true);
                            List<int> boxlist = AppCC.instance.myPlayerController.getMagicBoxList();
                            if (boxlist.Count > 0)
                            {
                                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(306), true, PromptDefine.AudioStyle.Common);
                            }
                            else
                            {
                                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(307), true, PromptDefine.AudioStyle.Common);
                            }
                        }
                        Facade.SendNotification("USE_MAGIC_END", msg);
                        break;
                    }

                case 4666:             //打开宝箱
                    {
                        MessageUnLockBoxRequest msg = request.getRequestBody() as MessageUnLockBoxRequest;
                        // Box type decides which local list loses the box: type 1 goes to the
                        // magic-box list, type 3 to the one-off list. Any other type is neither
                        // removed nor notified.
                        MagicBoxConfigData mbcd = ConfigDataManagerCenter.getInstance().getData(121, msg.boxid) as MagicBoxConfigData;
                        if (mbcd.getBoxType() == 1)
                        {
                            AppCC.instance.myPlayerController.removMagicBox(msg.boxid);
                            Facade.SendNotification("OPEN_MAGIC_BOX_END", msg.boxid);
                        }
                        else if (mbcd.getBoxType() == 3)
                        {
                            AppCC.instance.myPlayerController.removOnceBox(msg.boxid);
                            Facade.SendNotification("OPEN_ONCE_BOX_END", msg.boxid);
                        }
                        break;
                    }

                case 4664:             //获得宝箱表
                    {
                        // Only the completion is signalled here; the box list itself comes in the
                        // separate 4665 push.
                        MessageGetLockedMagicBoxListRequest msg = request.getRequestBody() as MessageGetLockedMagicBoxListRequest;
                        Facade.SendNotification("GET_MAGIC_BOX_LIST_END");
                        break;
                    }
                case 4662:             //magic use times
                    {
                        Facade.SendNotification("GET_MAGIC_USE_TIMES_END");
                        break;
                    }
                case 4615:
                    {
                        Facade.SendNotification("GET_CD_INFO_END");
                        break;
                    }
                case 4652:
                    {
                        // Removes the deleted character from the local char list using the id from
                        // the original request, then tells the char-select view which id went.
                        MessageDeleteCharRequest msg = request.getRequestBody() as MessageDeleteCharRequest;
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().removeOneCharInfo(msg.charid);
                        Facade.SendNotification("DELETE_CHAR_END", msg.charid);
                        break;
                    }
                case 4629:
                    {
                        MessageClearCD msg = (MessageClearCD)request.getRequestBody();
                        // The server has cleared this CD type, so its local entry is zeroed and
                        // stored again. CD_INFO_NOTI is sent even when no local entry existed.
                        ClientCDInfo info = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCDInfo(msg.cdtype);
                        if (info != null)
                        {
                            info.lefttime = 0;
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().addCDInfo(info);
                        }
                        Facade.SendNotification("CD_INFO_NOTI");
                        break;
                    }
                case 8448:
                    {
                        Facade.SendNotification("GET_ROLE_BUFF_END", null);
                        break;
                    }
                case 4624:
                    {
                        MessageUpdateClientData msg = (MessageUpdateClientData)request.getRequestBody();
                        // Applies each key/value the client asked to save only after the server
                        // has accepted it, so local client values follow the server.
                        foreach (AttrKeyValue kv in msg.vars)
                        {
                            AppCC.instance.myPlayerController.getRoleData().setClientValue(kv);
                        }
                        Facade.SendNotification("SET_CLIENT_KV_END");
                        break;
                    }
                case 4628:
                    {
                        ConstConfigData buyAttriConfig = ConfigDataManagerCenter.getConstConfig(33);
                        // Energy and spirit purchases share BUY_ATTRI_END; the value type in the
                        // notification tells them apart.
                        Facade.SendNotification("BUY_ATTRI_END", kValueType.enmValueType_Energy);
                        break;
                    }
                case 4674:
                    {
                        ConstConfigData lingqiConfig = ConfigDataManagerCenter.getConstConfig(42);
                        // The first int of const config 42 is put into common string 652 so the
                        // prompt shows the amount gained.
                        int exp = lingqiConfig.getFirstIntValue();
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(652, exp), true, PromptDefine.AudioStyle.Item);
                        Facade.SendNotification("BUY_ATTRI_END", kValueType.enmValueType_LingQiValue);
                        break;
                    }
                case 4673:
                    {
                        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                        // Marks the periodic energy award as drawn, so the stored award message no
                        // longer shows it as claimable until a new 4672 push replaces it.
                        MessageSendCanDrawPeriodEnergyInfo canDrawInfo = roleData.getAwardEnergyMsg();
                        canDrawInfo.candraw = false;
                        roleData.setAwardEnergyMsg(canDrawInfo);
                        int totleEnergy = canDrawInfo.energy;
                        ConstConfigData energyConfig = ConfigDataManagerCenter.getConstConfig(3);
                        int gainEnergyOnce = energyConfig.getValueBy(1);
                        Facade.SendNotification("GAIN_AWARD_ENTERY_END");
                        break;
                    }
                case 4612:
                    {
                        Facade.SendNotification("CHAR_RELOGIN_SUCCESS");
                        break;
                    }
                case 4675:
                    {
                        Facade.SendNotification("GET_KNOWLEDGE_END");
                        break;
                    }
                case 4690:
                    {
                        Facade.SendNotification("BUY_WINE_END");
                        break;
                    }
                case 4691:
                    {
                        Facade.SendNotification("DRAW_WINE_END");
                        break;
                    }
            }
        }

		/// <summary>
		/// Server error codes this proxy reacts to. Codes not handled by a case in processErrorCode
		/// still reach its final CREATE_ROLE_ERROR notification.
		/// </summary>
		protected override List<int> interestErrorCodes()
		{
			List<int> errorCodes = new List<int>();
			errorCodes.Add(-1862270968);
			errorCodes.Add(-1862270975);
			errorCodes.Add(-1862270969);
			errorCodes.Add(-1862270971);
			errorCodes.Add(-1862270972);
			errorCodes.Add(-1862270917);
			errorCodes.Add(-1862270923);
			errorCodes.Add(-1862270773);
			errorCodes.Add(-1862270772);
			errorCodes.Add(-2113400034);
			errorCodes.Add(-1862270762);
			return errorCodes;
		}

        /// <summary>
        /// Both stock codes end the wine draw and return early, so they never produce
        /// CREATE_ROLE_ERROR. Every other listed code, including the name case, falls out of the
        /// switch and sends CREATE_ROLE_ERROR with the code.
        /// </summary>
        protected override void processErrorCode(int errorCode, IDomainMessageProtocolRequest request)
        {
            switch (errorCode)
            {
                case -1862270773:	//库存不足
                case -1862270772:
                    {
                        Facade.SendNotification("DRAW_WINE_END");
                        return;
                    }
                case -1862270975:
                    {
                        // Opens an Ok/Cancel box tagged "changeName" with this proxy as listener.
                        // Pressing Ok leads to onPromptResponse, which asks for a random name.
                        string msg = LanguageConfig.instance.getCommonString(1819);
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(msg, string.Empty, "changeName",
                            PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
                        break;
                    }
            }
            Facade.SendNotification("CREATE_ROLE_ERROR", errorCode);
        }

        /// <summary>
        /// Only Ok is acted on. The param is cast to string, so every prompt that names this proxy
        /// as listener must pass a string tag.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string tag = (string)param;
                if (tag.Contains("changeName"))
                {
                    ApplicationFacade.getInstance().SendNotification("RANDOM_CREATE_NAME");
                }
            }
        }

        /// <summary>
        /// Server-pushed message IDs this proxy handles. Each one has a case in
        /// processReceiveProtocolResponse, which casts the body to the matching message type.
        /// </summary>
        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> responseIds = new List<int>();
            responseIds.Add(4609);
            responseIds.Add(4611);
            responseIds.Add(4614);
            responseIds.Add(4352);
            responseIds.Add(4616);
            responseIds.Add(4627);
            responseIds.Add(4647);
            responseIds.Add(4649);
            responseIds.Add(4651);
            responseIds.Add(4618);
            responseIds.Add(4658);
            responseIds.Add(4620);
            responseIds.Add(4663);
            responseIds.Add(4665);
            responseIds.Add(4669);
            responseIds.Add(4680);
            responseIds.Add(8964);
            responseIds.Add(4099);
            responseIds.Add(8449);
            responseIds.Add(8451);
            responseIds.Add(4670);
            responseIds.Add(4672);
            responseIds.Add(4689);
            responseIds.Add(18180);
            return responseIds;
        }

		/// <summary>
		/// Routes each pushed message to its handler. The paired request, if any, is not used.
		/// </summary>
		protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
		{
			int id = response.getMessageID();
			switch (id)
			{
				case 4609:
					onCharList(response.getResponseBody() as MessageGetCharListResponse);
					break;
                case 4620:
                    onOpenSystem(response.getResponseBody() as MessageSysOpenNoti);
                    break;
				case 4611:
					onCreateRole(response.getResponseBody() as MessageCreateCharResponse);
					break;
                case 4614:
                    onCharBaseInfo(response.getResponseBody() as MessageCharDetails);
                    break;
				case 4352:
					onHostAttriChangeInfo(response.getResponseBody() as MessageAttrChange);
					break;
                case 4616:
                    onCDInfo(response.getResponseBody() as MessageCDInfo);
                    break;
				case 4627:
					onDayLimit((MessageDayLimitiNoti)response.getResponseBody());
					break;
				case 4647:
					onPrayNoti((MessagePrayNoti)response.getResponseBody());
					break;
				case 4649:
					onPrayRecordNoti((MessagePrayRecordNoti)response.getResponseBody());
					break;
				case 4651:
					onPrayShowNoti((MessagePrayShowItemsNoti)response.getResponseBody());
					break;
                case 8449:
                    {
                        onBuffList(response.getResponseBody() as MessageBuffInfoNoti);
                        break;
                    }
                case 8451:
                    {
                        MessageBuffDelNoti msg = response.getResponseBody() as MessageBuffDelNoti;
                        onDelBuff(msg);
                        break;
                    }
                case 4618:
                    {
                        MessageCharPublicInfoNoti resp = response.getResponseBody() as MessageCharPublicInfoNoti;
                        onCharPublicInfo(resp);
                        break;
                    }

                case 4658:
                    {
                        MessageAccLoginGiftNoti msg = response.getResponseBody() as MessageAccLoginGiftNoti;
                        onTotleAwardinfo(msg);
                        break;
                    }
                case 4665:      //解锁的宝箱
                    {
                        MessageSendLockedMagicBoxListNoti msg = response.getResponseBody() as MessageSendLockedMagicBoxListNoti;
                        onMagicBoxList(msg);
                        break;
                    }
                case 4669:      //消耗性宝箱
                    {
                        MessageSendLockedOneOffBoxListNoti msg = response.getResponseBody() as MessageSendLockedOneOffBoxListNoti;
                        onOnceBoxList(msg);
                        break;
                    }
                case 4680:      //天书信息
                    {
                        MessageKnowledgeNoti msg = response.getResponseBody() as MessageKnowledgeNoti;
                        onKnowledgeInfo(msg);
                        break;
                    }
                case 8964:          //day reset
                    {
                        onSkipDay();
                        break;
                    }
                case 4672:          //awardEnergy
                    {
                        MessageSendCanDrawPeriodEnergyInfo msg = response.getResponseBody() as MessageSendCanDrawPeriodEnergyInfo;
                        RoleData role = AppCC.instance.myPlayerController.getRoleData();
                        // Without local role data the award info is dropped and no notification is
                        // sent, so the UI depends on a later push.
                        if (role != null)
                        {
                            role.setAwardEnergyMsg(msg);
                            Facade.SendNotification("AWARD_ENTERY_INFO_NOTI");
                        }
                        break;
                    }
                case 4670:          //变化的属性值
                    {
                        MessageShowCharAtrrNoti msg = response.getResponseBody() as MessageShowCharAtrrNoti;
                        ApplicationFacade.instance.SendNotification("ADD_SYSTEM_MSG_IN_CHAT", msg.attr);
                        break;
                    }
                case 4099:
                    {
                        MessageGetTime msg = response.getResponseBody() as MessageGetTime;
                        // Passes the receive timestamp along with the server time. The mail expiry
                        // check runs after this time update, and MAIL_NOTI is sent only when that
                        // check returns true.
                        ServerTimeInfo.getInstance().OnGetTimeResponse(msg, response.getRecvdTime());
                        Facade.SendNotification("SERVER_TIME_NOTI");
                        bool retMail = AppCC.instance.mailController.judgeMailExpire();
                        if (retMail)
                        {
                            Facade.SendNotification("MAIL_NOTI");
                        }
                        break;
                    }
                case 4663:
                    {
                        MessageSendConjuredListNoti msg = response.getResponseBody() as MessageSendConjuredListNoti;
                        onMagicCountNoti(msg);
                        break;
                    }
                case 4689: //ftlogin notity
                    {
                        MessageFTLoginNoity msg = response.getResponseBody() as MessageFTLoginNoity;
                        onServerLogin(msg);
                        break;
                    }

                case 18180: //vivo login notity
                    {
                        MessageSdkVivoLoginNoity msg = response.getResponseBody() as MessageSdkVivoLoginNoity;
                        onVivoServerLogin(msg);
                        break;
                    }
            }
		}

        /// <summary>
        /// Stores the knowledge data on the player controller before notifying, so listeners read
        /// the new state.
        /// </summary>
        private void onKnowledgeInfo(MessageKnowledgeNoti msg)
        {
            AppCC.instance.myPlayerController.updateKnowledgeInfo(msg);
            ApplicationFacade.instance.SendNotification("KONWLEDGE_NOTI");
        }

        /// <summary>
        /// Adds the locked one-off boxes to the player controller, then signals that the list
        /// changed.
        /// </summary>
        private void onOnceBoxList(MessageSendLockedOneOffBoxListNoti msg)
        {
            AppCC.instance.myPlayerController.addOnceBoxList(msg.lockedboxlist);
            ApplicationFacade.instance.SendNotification("ONCE_BOX_LIST_NOTI");
        }

        /// <summary>
        /// The controller always receives the list. A "found treasure" centre notice is shown only
        /// for a new, non-empty list, and map display of the boxes is turned off until a
        /// treasure-hunt magic (4661) turns it back on.
        /// </summary>
        private void onMagicBoxList(MessageSendLockedMagicBoxListNoti msg)
        {
            AppCC.instance.myPlayerController.addMagicBoxList(msg.lockedboxlist);
            if (msg.isnewList && msg.lockedboxlist.Count > 0)
            {
                AppCC.instance.myPlayerController.setShowMagicBoxInMap(false);
                CenterNoticeVO cnVo = CenterNoticeVO.getVO(kClientMsgType.CLIENT_MSG_TYPE_SYSTEM,
                    null);
                cnVo.content = LanguageConfig.instance.getCommonString(1864);       //发现宝藏
                cnVo.contentChat = LanguageConfig.instance.getCommonString(1864);
                ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", cnVo);
            }
            ApplicationFacade.instance.SendNotification("MAGIC_BOX_LIST_NOTI");
        }

        /// <summary>
        /// Adds the pushed buff info to the player's buff list, then raises ROLE_BUFF_NOTI.
        /// </summary>
        private void onBuffList(MessageBuffInfoNoti msg)
        {
            AppCC.instance.myPlayerController.addBuffList(msg.vbuffinfo);
            ApplicationFacade.instance.SendNotification("ROLE_BUFF_NOTI");
        }

        /// <summary>
        /// Removes one buff by id, then raises ROLE_BUFF_DELETE_NOTI.
        /// </summary>
        private void onDelBuff(MessageBuffDelNoti msg)
        {
            AppCC.instance.myPlayerController.removeBuff(msg.buffid);
            ApplicationFacade.instance.SendNotification("ROLE_BUFF_DELETE_NOTI");
        }

        /// <summary>
        /// Stores the per-magic use counts that the server pushes, then raises
        /// MAGIC_USE_TIMES_NOTI.
        /// </summary>
        private void onMagicCountNoti(MessageSendConjuredListNoti msg)
        {
            AppCC.instance.myPlayerController.addMagicUseTimeList(msg.conjuredlist);
            ApplicationFacade.instance.SendNotification("MAGIC_USE_TIMES_NOTI");
        }

        /// <summary>
        /// Server day-reset handler. Each feature proxy is fetched by name and told to reset its
        /// daily data; a proxy missing from the facade would make the as-cast null and throw at its
        /// call. Shop data, magic use counts and cargo applications are then cleared locally before
        /// SKIP_DAY_NOTI goes out.
        /// </summary>
        private void onSkipDay()
        {
            TowerProxy tp = Facade.RetrieveProxy("TOWER_PROXY") as TowerProxy;       //刷新爬塔数据
            tp.skipDay();
            CopyProxy cp = Facade.RetrieveProxy("COPY_PROXY") as CopyProxy;		//刷新副本数据
            cp.onSkipDay();
            FriendProxy fp = Facade.RetrieveProxy("FRIEND_PROXY") as FriendProxy;	//刷新好友数据
            fp.onSkipDay();
            PkMatchProxy pmp = Facade.RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;    //刷新竞技场数据
            pmp.onSkipDay();
            TaskProxy tap = Facade.RetrieveProxy("TASK_PROXY") as TaskProxy;	//刷新任务数据
            tap.onSkipDay();
            GangProxy gp = Facade.RetrieveProxy("GANG_PROXY") as GangProxy;		//刷新帮派数据
            gp.onSkipDay();
            ChatProxy ch = Facade.RetrieveProxy("CHAT_PROXY") as ChatProxy;
            ch.onSkipDay();
            OpratingPorxy opp = Facade.RetrieveProxy("OPRATING_PROXY") as OpratingPorxy;    //刷新运营数据
            opp.onSkipDay();
            AppCC.instance.itemController.clearAllShopData();
            ApplicationFacade.getInstance().SendNotification("GET_MG_SHOP_DO", 11);        //刷新神机阁数据
            AppCC.instance.myPlayerController.clearMagicUseTimes();
            AppCC.instance.friendController.removeAllCargoApply();
            ApplicationFacade.instance.SendNotification("SKIP_DAY_NOTI");
            // Knowledge data is requested again only if system 138 is open.
            bool ret = AppCC.instance.myPlayerController.isSysOpen(138);
            if (ret)
            {
                Facade.SendNotification("GET_KNOWLEDGE_DO");
            }
            // Sends a pause record and then a login record, in that order, so the new day counts
            // as a fresh session.
            Facade.SendNotification("POST_STATISTICS_PAUSE_ACCOUNT");
            Facade.SendNotification("POST_STATISTICS_LOGIN_ACCOUNT");   // 重跳到0点，属于重登需统计
        }

        /// <summary>
        /// Stores the cumulative login-gift info on the player controller, then raises
        /// TOTLE_LOGIN_AWARD_INFO_NOTI.
        /// </summary>
        private void onTotleAwardinfo(MessageAccLoginGiftNoti msg)
        {
            AppCC.instance.myPlayerApplicationController().addTotleAwardInfo(msg);
            Facade.SendNotification("TOTLE_LOGIN_AWARD_INFO_NOTI");
        }

        /// <summary>
        /// Public info about the local player is ignored; the host's own data comes from
        /// onCharBaseInfo.
        /// </summary>
        private void onCharPublicInfo(MessageCharPublicInfoNoti msg)
		{
			if (msg.pub.charid == GameCommonInfo.MY_UID)
			{
				return;
			}
			// Reuses the role already known for this char id and zone. Otherwise a new player role
			// is built in group 1 with subgroup -1, the same defaults onCharBaseInfo uses for the
			// host.
			RoleData role = ApplicationControllerCenter.getInstance().roleDataApplicationController().getFirstRole(msg.pub.charid, msg.pub.zoneid);
            if (role == null)
			{
				role = new RoleData(RoleData.RoleType.TYPE_PLAYER, null);
                role.groupID = 1;
                role.subGroupID = -1;
			}
			role.setCharBaseinfo(msg.pub, msg.pub.charid);
			ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(role);
			GetCharVO vo = new GetCharVO();
			vo.charId = msg.pub.charid;
            vo.zoneId = msg.pub.zoneid;
            vo.bandid = msg.pub.bandid;
            Facade.SendNotification("CHAR_PUBLIC_INFO_NOTI", vo);
            // Looks for the first queued voice message from this sender and plays it with the role
            // just filled. Removing an item while iterating is allowed here only because break
            // follows at once. If a sender has several queued messages, only one is handled per
            // public-info push.
            foreach (RongyunMessage rym in m_yuYinList)
            {
                Debug.LogWarning("ReceiveCharPublic");
                if (rym.nSender == msg.pub.charid)
                {
                    RongyunMessage yym = AppCC.instance.uiController.getYunYinData(rym.content);
                    m_yuYinList.Remove(rym);
                    if (yym != null)
                    {
                        Debug.LogWarning("generanChatYuYin By Public");
                        AppCC.instance.uiController.generanChatYuYin(role, yym);
                    }
                    break;
                }
            }
			// The popup receives the role after it has been stored and any pending voice message
			// has been handled.
			AppCC.instance.popUpController.setPopupCharInfo(role);
        }

		/// <summary>
		/// Forwards the pray show-item records to PRAY_SHOW_NOTI.
		/// </summary>
		private void onPrayShowNoti(MessagePrayShowItemsNoti msg)
		{
			Facade.SendNotification("PRAY_SHOW_NOTI", msg.records);
		}

		/// <summary>
		/// Forwards the pray records to PRAY_RECORD_NOTI.
		/// </summary>
		private void onPrayRecordNoti(MessagePrayRecordNoti msg)
		{
			Facade.SendNotification("PRAY_RECORD_NOTI", msg.records);
		}

		/// <summary>
		/// Forwards the whole pray message to PRAY_NOTI.
		/// </summary>
		private void onPrayNoti(MessagePrayNoti msg)
		{
			Facade.SendNotification("PRAY_NOTI", msg);
		}

		/// <summary>
		/// Updates the daily and weekly limit entries that already exist locally; keys with no
		/// local entry are skipped. For daily keys, DAY_LIMIT_CHANGE fires when the done count
		/// differs from the new value, or when initData changes the total. Example: doneCount 2,
		/// new value 3 gives a change. DAY_LIMIT_NOTI is always sent at the end, even for an empty
		/// message.
		/// </summary>
		private void onDayLimit(MessageDayLimitiNoti msg)
		{
			foreach (AttrKeyValue info in msg.vars)
			{
                LimitInfo dayLimitinfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo(info.key);
                if (dayLimitinfo == null)
                {
                    continue;
                }
                // The total is captured before initData because initData can recompute it from the
                // key and value.
                int totleCountTemp = dayLimitinfo.totleCount;
                bool notiFlag = dayLimitinfo.doneCount != info.value;
                dayLimitinfo.initData(info.key, info.value);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().addDayLimitInfo(dayLimitinfo);
                if (totleCountTemp != dayLimitinfo.totleCount)
                {
                    notiFlag = true;
                }
                if (notiFlag)
                {
                    Facade.SendNotification("DAY_LIMIT_CHANGE", info.key);
                    // Keys 43 and 72 also raise their own feature-specific notifications.
                    if (info.key == 43)
                    {
                        Facade.SendNotification("BOTTLE_PICK_LIMIT_CHANGE");
                    }
                    else if (info.key == 72)
                    {
                        Facade.SendNotification("WINE_LIMIT_CHANGE_NOTI");
                    }
                }
			}
			// Weekly entries are updated and stored the same way, but send no per-key
			// notification.
			foreach (AttrKeyValue info in msg.week_vars)
			{
                LimitInfo weakLimitinfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getWeakLimitInfo(info.key);
                if (weakLimitinfo == null)
                {
                    continue;
                }
                int totleCountTemp = weakLimitinfo.totleCount;
                bool notiFlag = weakLimitinfo.doneCount != info.value;
                weakLimitinfo.initWeekData(info.key, info.value);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().addWeakLimitInfo(weakLimitinfo);
                if (totleCountTemp != weakLimitinfo.totleCount)
                {
                    notiFlag = true;
                }
			}
			Facade.SendNotification("DAY_LIMIT_NOTI");
		}

		/// <summary>
		/// Turns each absolute end time into remaining time against the message's localtime, with a
		/// floor of 0. Example: endtime 1000, localtime 1300 gives -300, stored as 0. The info
		/// objects from the message are stored directly.
		/// </summary>
		private void onCDInfo(MessageCDInfo msg)
		{
			foreach (ClientCDInfo info in msg.cds)
			{
				info.lefttime = info.endtime - msg.localtime;
				if (info.lefttime < 0)
				{
					info.lefttime = 0;
				}
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().addCDInfo(info);
			}
			Facade.SendNotification("CD_INFO_NOTI");
		}

		/// <summary>
		/// Gives back the items from the last non-empty attribute change. On first use it creates
		/// an empty list, so callers never receive null.
		/// </summary>
		public List<ClientItem> getGetList()
		{
			if (m_getItemList == null)
			{
				m_getItemList = new List<ClientItem>();
			}
			return m_getItemList;
		}

		/// <summary>
		/// Applies one attribute-change push to the host role. It snapshots levels, power, energy,
		/// scores and spirit values first, applies PK attributes, numeric values, talents, gang
		/// skills and items, then compares the new values with the snapshot to decide which change
		/// notifications to send. Nothing is done until host role data exists.
		/// </summary>
		private void onHostAttriChangeInfo(MessageAttrChange msg)
		{
			RoleData role = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			if (role == null)
			{
				return;
			}
			int oldLevel = role.getLevel();
            int oldVipLevel = role.getVipLevel();
			int oldXiangqi = role.getXiangQi();
			int oldRankLevel = role.getRoleRankLevel();
			int oldPkPower = role.getPKPower();
			int oldEnergy = role.getEnergy();
			int oldFlowerCount = role.getFlowerCount();
            int oldLingqi = role.getLingQiExp();
            int oldLingqiLevel = role.getLingQiLevel();
            int oldPKScore = role.getPkScoreCount();
            int oldSinglePKScore = role.getSingleScoreCount();
            if (m_changeDic == null)
			{
				m_changeDic = new Dictionary<int, int>();
			}
            // Only keys 1–7, 18–21 and POWER_KEY are reset to 0. A PK attribute outside this set
            // is still applied to the role, but it is neither listed in ROLE_ATTR_CHANGE nor marks
            // the attributes dirty.
            for (int AVALUE_ID_ATTSTART = 1; AVALUE_ID_ATTSTART <= 7; AVALUE_ID_ATTSTART++)
			{
				m_changeDic[AVALUE_ID_ATTSTART] = 0;
			}
            for (int PK_AVALUE_MIN = 18; PK_AVALUE_MIN <= 21; PK_AVALUE_MIN++)
			{
				m_changeDic[PK_AVALUE_MIN] = 0;
			}
			m_changeDic[POWER_KEY] = 0;
            // The previous batch is replaced only when this message carries items.
            if (msg.items.Count > 0)
            {
                if (m_getItemList == null)
                {
                    m_getItemList = new List<ClientItem>();
                }
                else
                {
                    m_getItemList.Clear();
                }
                m_getItemList.AddRange(msg.items);
            }
			bool pkAttrDirty = false;
			foreach (ClientAttrChange info5 in msg.pkattrs)
				{
					// The change is the new value minus the role's current value. Example: old
					// 120, new 150 gives 30 for that key. The role value is overwritten
					// afterwards, so the read must come first.
					int oldValue = role.getRealPkAttr((kPKAttr)info5.attrtype);
					int value = info5.value;
					int changeValue = value - oldValue;
					if (m_changeDic.ContainsKey(info5.attrtype) && changeValue != 0)
					{
						m_changeDic[info5.attrtype] = changeValue;
						pkAttrDirty = true;
					}
					role.setPkAttri(info5.attrtype, info5.value);
				}
			// The server attributes are saved right after the PK attributes are applied, before
			// the numeric values, talents and items from the same message.
			AppCC.instance.uiController.saveServerHostAttr(role);
			if (pkAttrDirty)
			{
				// Skill attributes depend on PK attributes, so both skill lists are recomputed
				// only when a tracked attribute actually changed.
				role.updateSkillListAttr();
				role.updateShouSkillListAttr();
			}
            bool wineChanged = false;
			foreach (ClientAttrChange ca in msg.values)
            {
                role.setNumAttri(ca.attrtype, ca.value);
                // Numeric attribute 37 changing sets the flag for WINE_ATTR_CHANGE_NOTI at the
                // end.
                if (ca.attrtype == 37)
                {
                    wineChanged = true;
                }
            }
            int changeTalentKey = -1;
            foreach (ClientAttrChange ct in msg.talents)
            {
                // setTalantKV returns true when it reports a change. Only the last changed talent
                // key is kept, and it is sent only if it is above 0.
                bool ret = role.setTalantKV(ct.attrtype, ct.value);
                if (ret)
                {
                    changeTalentKey = ct.attrtype;
                }
            }
            foreach (AttrKeyValue kv in msg.gangroleskills)
            {
                role.setGangRoleSkill(kv);
            }
			bool petChance = false;
			foreach (ClientItem item in msg.items)
			{
				// An item with a count that is set and at or below 0 is removed from the item
				// controller and skips every other step below.
				if (item.countSpecified && item.count <= 0)
				{
					ApplicationControllerCenter.getInstance().itemController.removeItem(item);
					continue;
				}
                if (item.pet_expSpecified || item.pet_luckSpecified || item.pet_rankSpecified || item.pet_starSpecified)
                {
                    petChance = true;
                }
				bool countChange = false;
				// addItem returns true for a new item and sets countChange through the ref
				// argument. The doll-icon notice carries the item's index in wipeDollItems and
				// fires only for items on that list.
				bool isNewItem = ApplicationControllerCenter.getInstance().itemController.addItem(item, ref countChange);
				if (isNewItem)
				{
					Facade.SendNotification("NEW_ITEM_GET", item);
				}
                if (isNewItem || countChange)
                {
                    int idx = ItemConfigData.wipeDollItems.IndexOf(item.base_id);
                    if (idx != -1)
                    {
                        Facade.SendNotification("DOLL_ICON_COUNT_CHANGE_NOTI", idx);
                    }
                }
			}
			// The updated role is stored again before any notification, so every listener reads
			// the final values.
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().setMyRoleData(role);
            if (msg.items.Count > 0)
            {
                Facade.SendNotification("ITEM_INFO_NOTI", msg.items);
            }
            if (msg.gangroleskills.Count > 0)
            {
                Facade.SendNotification("GANG_ROLE_SKILL_CHANGE");
            }
			if (msg.values.Count > 0)
			{
				Facade.SendNotification("CHAR_NUM_VALUE_CHANGE", msg.values);
			}
			if (msg.pkattrs.Count > 0)
			{
				Facade.SendNotification("CHAR_PKVALUE_CHANGE");
			}
            if (changeTalentKey > 0)
            {
                Facade.SendNotification("CHAR_TALANT_VALUE_CHANGE", changeTalentKey);
            }
			if (petChance)
			{
				Facade.SendNotification("PET_INFO_CHANCE_NOTI");
			}
			Facade.SendNotification("HOST_ATTRI_CHANGE");
			int newLevel = role.getLevel();
			int newVipLevel = role.getVipLevel();
			int newXiangqi = role.getXiangQi();
			int newRoleRank = role.getRoleRankLevel();
			int newPkpower = role.getPKPower();
			int newEnergy = role.getEnergy();
			int newFlowerCount = role.getFlowerCount();
            int newPKScore = role.getPkScoreCount();
            int newSinglePKScore = role.getSingleScoreCount();
            int newLingqi = role.getLingQiExp();
            int newLingqiLevel = role.getLingQiLevel();
            // A power change alone also triggers the attribute-change list, even when no tracked
            // attribute moved.
            if (newPkpower != oldPkPower)
            {
                pkAttrDirty = true;
            }
			if (pkAttrDirty)
            {
                // Builds the list of tracked attributes that changed, then always adds the power
                // entry. The list therefore has at least one element and ROLE_ATTR_CHANGE always
                // fires in this branch.
                List<KeyValueVO> changeAttr = new List<KeyValueVO>();
                foreach (int key in m_changeDic.Keys)
                {
                    int diffValue = m_changeDic[key];
                    if (diffValue != 0)
                    {
                        KeyValueVO kv = new KeyValueVO(0);
                        kv.m_key = key;
                        kv.m_value = diffValue;
                        // Percent-shown attributes are divided by 100 with integer division.
                        // Example: 250 becomes 2, while 50 becomes 0 and is dropped by the check
                        // below.
                        bool isPercentAttr = ConfigDataUtility.isPercentShowAttr(kv.m_key);
                        if (isPercentAttr)
                        {
                            kv.m_value = diffValue / 100;
                        }
                        else
                        {
                            kv.m_value = diffValue;
                        }
                        if (kv.m_value == 0)
                        {
                            continue;
                        }
                        changeAttr.Add(kv);
                    }
                }
                // The power entry is the signed difference and may be 0 or negative, unlike the
                // per-attribute entries, which skip 0.
                int powerChange = newPkpower - oldPkPower;
                KeyValueVO result = new KeyValueVO(0);
                result.m_key = POWER_KEY;
                result.m_value = powerChange;
                changeAttr.Add(result);
                if (changeAttr.Count > 0)
                {
                    Facade.SendNotification("ROLE_ATTR_CHANGE", changeAttr);
                }
            }
            if (newLingqiLevel > oldLingqiLevel)
            {
                Facade.SendNotification("LING_QI_LEVEL_UP", newLingqiLevel);
            }
            if (newLingqi > oldLingqi)
            {
                Facade.SendNotification("LING_QI_EXP_CHANGE", newLingqi);
            }
            // PK_POWER_CHANGE fires only when power rises; a drop shows up only in the
            // ROLE_ATTR_CHANGE list.
            if (newPkpower > oldPkPower)
            {
                if (m_tempKv == null)
                {
                    m_tempKv = new KeyValueVO(0);
                }
                m_tempKv.m_key = oldPkPower;
                m_tempKv.m_value = newPkpower;
                Facade.SendNotification("PK_POWER_CHANGE", m_tempKv);
            }
			if (newRoleRank > oldRankLevel)
			{
				Facade.SendNotification("ROLE_RANK_UP", newRoleRank);
			}
			if (newEnergy != oldEnergy)
			{
				Facade.SendNotification("ENERGY_CHANGE", newEnergy);
			}
			if (newLevel > oldLevel)
			{
				// Daily limits can depend on level, so they are refreshed locally and then
				// requested again from the server.
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().refreshDayLimit();
                KeyValueVO kver = new KeyValueVO(0);
                kver.m_key = oldLevel;
                kver.m_value = newLevel;
                Facade.SendNotification("ROLE_LEVEL_UP", kver);
                Facade.SendNotification("GET_DAY_LIMIT_DO");
                //等级升级日志统计
                StatisticsVo stVo = new StatisticsVo();
                // Statistic type 13 records the new level.
                stVo.nType = 13;
                stVo.nValue = newLevel;
                ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE", stVo);
                //norvefen 角色升级
		        int updateTime = (int)UtilityFunction.GetTimeStamp();
                // Reports event code 4 to the SDK helper with the server, uid, name, new level and
                // gold.
                SdkHelperNorvefen.instance.CommitGameInfo(4,
                    GameCommonInfo.SERVER_ID.ToString(), GameCommonInfo.SERVER_NAME, 
                    GameCommonInfo.MY_UID.ToString(), role.getName(), role.getLevel().ToString(), role.getGold());
			}
            if (newPKScore != oldPKScore)
            {
                Facade.SendNotification("PK_SCORE_COUNT_CHANGE");
            }
            if (newSinglePKScore != oldSinglePKScore)
            {
                Facade.SendNotification("SINGLE_SCORE_COUNT_CHANGE");
            }
            if (newVipLevel > oldVipLevel)
            {
                // A VIP level-up refreshes the day limits and then reduces running cooldowns to
                // the new VIP level's chat CD.
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().refreshDayLimit();
                Facade.SendNotification("VIP_LEVEL_UP", newVipLevel);
                VipConfigData vipConfig = ConfigDataManagerCenter.getInstance().getData(56, newVipLevel) as VipConfigData;
                ClientCDInfo pkCdInfo = AppCC.instance.myPlayerController.getCDInfo(999);
                ClientCDInfo chatCdInfo = AppCC.instance.myPlayerController.getCDInfo(1007);
                //需要检查原来的cd时间 和新的cd时间做比较 如果服务器的时间还小
                if (chatCdInfo != null && chatCdInfo.lefttime > vipConfig.getChatCD())
                {
                    // Lowers the chat cooldown to the VIP limit and stores it. A value of 0 ends
                    // the countdown; anything else restarts it with the shorter time.
                    chatCdInfo.lefttime = vipConfig.getChatCD();
                    AppCC.instance.myPlayerController.addCDInfo(chatCdInfo);
                    if (chatCdInfo.lefttime == 0)
                    {
                        Facade.SendNotification("END_CD_COUNT_DONW", chatCdInfo);
                    }
                    else
                    {
                        Facade.SendNotification("CD_COUNT_DONW", chatCdInfo);
                    }
                }
                if (pkCdInfo != null && pkCdInfo.lefttime > vipConfig.getChatCD())
                {
                    pkCdInfo.lefttime = vipConfig.getChatCD();
                    AppCC.instance.myPlayerController.addCDInfo(pkCdInfo);
                    if (pkCdInfo.lefttime == 0)
                    {
                        Facade.SendNotification("END_CD_COUNT_DONW", pkCdInfo);
                    }
                    else
                    {
                        Facade.SendNotification("CD_COUNT_DONW", pkCdInfo);
                    }
                }
                // The server day limits are requested again only after the local CD changes are
                // done.
                Facade.SendNotification("GET_DAY_LIMIT_DO");
            }
            if (wineChanged)
            {
                Facade.SendNotification("WINE_ATTR_CHANGE_NOTI");
            }
		}

		/// <summary>
		/// Applies the host's base info. On the first call (no host role yet) it builds the role
		/// and runs the login-preparation steps. On later calls it compares avatars before and
		/// after the update and sends model, behaviour or carrier refreshes for each avatar slot
		/// that changed.
		/// </summary>
		private void onCharBaseInfo(MessageCharDetails msg)
		{
			ClientCharBaseInfo charbase = msg.charbase;
			RoleData hostInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			// Maps avatar type to unique ID for the avatars worn before this update. Items or
			// cloth configs that cannot be found are left out.
			Dictionary<int, string> preAvatarMap = new Dictionary<int, string>();
            if (oldAvatarList == null)
                oldAvatarList = new List<string>();
            else
                oldAvatarList.Clear();
            int oldAvatarCount = 0;
            if (hostInfo != null)
            {
                oldAvatarList.AddRange(hostInfo.getAvatarUniqueIDList());
				foreach (string uniqueID in hostInfo.getAvatarUniqueIDList())
				{
					ClientItem item = AppCC.instance.itemController.getItem(uniqueID);
					if (item == null)
					{
						continue;
					}
					RoleClothConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData(57, item.base_id) as RoleClothConfigData;
					if (itemConfig == null)
					{
						continue;
					}
					preAvatarMap[itemConfig.getAvatarType()] = uniqueID;
				}
                oldAvatarCount = hostInfo.getAvatarUniqueIDList().Count;
            }
			bool isCreateRole = false;
			// Without existing host data, a message that does not set career cannot build the
			// host, so it is ignored.
			if (hostInfo == null)
			{
				if (!charbase.careerSpecified)
				{
					return;
				}
				isCreateRole = true;
				hostInfo = new RoleData(RoleData.RoleType.TYPE_PLAYER, null);
                hostInfo.groupID = 1;
                hostInfo.subGroupID = -1;
                foreach (AttrKeyValue kv in msg.charbase.vAttr)
				{
				}
			}
			hostInfo.setCharBaseinfo(charbase, GameCommonInfo.MY_UID);
			AppCC.instance.uiController.saveServerHostAttr(hostInfo);
            // Client values 8 and 9 each hold a recorded weekday. When a stored weekday is
            // non-zero and not today, a SET_CLIENT_KV_DO is sent to reset it to 0. A stored 0 is
            // left alone.
            int weekDay = UtilityFunction.getDayOfWeek();
            int recordWeekDay = hostInfo.getClientSysSetValue(8);
            int recordWeekDay2 = hostInfo.getClientSysSetValue(9);
            if (recordWeekDay != weekDay && recordWeekDay != 0)
            {
                MessageUpdateClientData msgUpdateClientDt = new MessageUpdateClientData();
                AttrKeyValue attrs = new AttrKeyValue();
                msgUpdateClientDt.vars.Clear();
                attrs.key = 8;
                attrs.value = 0;
                msgUpdateClientDt.vars.Add(attrs);
                ApplicationFacade.getInstance().SendNotification("SET_CLIENT_KV_DO", msgUpdateClientDt);
            }
            if (recordWeekDay2 != weekDay && recordWeekDay2 != 0)
            {
                MessageUpdateClientData msgUpdateClientDt = new MessageUpdateClientData();
                AttrKeyValue attrs = new AttrKeyValue();
                msgUpdateClientDt.vars.Clear();
                attrs.key = 9;
                attrs.value = 0;
                msgUpdateClientDt.vars.Add(attrs);
                ApplicationFacade.getInstance().SendNotification("SET_CLIENT_KV_DO", msgUpdateClientDt);
            }
			// The role is registered with the player and role controllers only if no player object
			// exists yet.
			if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer() == null)
			{
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().setMyRoleData(hostInfo);
				ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(hostInfo);
				ApplicationControllerCenter.getInstance().roleDataApplicationController().notifyRoleDataUpdate(hostInfo);
			}
			if (!isCreateRole)
			{
                // An avatar counts as newly worn when its unique ID was not among the previous
                // slot values. Its avatar type picks the refresh: 1 updates the model, 5 or 6 the
                // behaviour, and 2, 3 or 4 the carrier.
                int currentAvatarCount = hostInfo.getAvatarUniqueIDList().Count;
				foreach (string unique in hostInfo.getAvatarUniqueIDList())
                {
                    ClientItem item = AppCC.instance.itemController.getItem(unique);
                    if (item == null)
                    {
                        continue;
                    }
                    RoleClothConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData(57, item.base_id) as RoleClothConfigData;
                    if (itemConfig == null)
                    {
                        continue;
                    }
                    if (preAvatarMap.ContainsValue(unique))
                    {
                        continue;
                    }
                    if (itemConfig.getAvatarType() == 1)
                    {
                        Facade.SendNotification("EQUIP_AVATAR_CHANGE");
                        Facade.SendNotification("UPDATE_MYPLAYER_MODEL");
                    }
                    else if (itemConfig.getAvatarType() == 5 || itemConfig.getAvatarType() == 6)
                    {
                        Facade.SendNotification("EQUIP_AVATAR_CHANGE");
                        Facade.SendNotification("UPDATE_MYPLAYER_BEHAVIOR", itemConfig.getAvatarType());
                    }
                    else if (itemConfig.getAvatarType() == 4 || itemConfig.getAvatarType() == 3 || itemConfig.getAvatarType() == 2)
                    {
                        Facade.SendNotification("BOAT_EQUIP_CHANGE", itemConfig.getAvatarType());
                        Facade.SendNotification("UPDATE_MYPLAYER_CARRIER", itemConfig.getAvatarType());
                    }
                }
                // Removals are looked for only when the avatar count drops. A removed avatar whose
                // item no longer resolves is skipped without notice.
                if (currentAvatarCount < oldAvatarCount)            //外观减少
                {
                    foreach (string unique in oldAvatarList)
                    {
                        if (!hostInfo.getAvatarUniqueIDList().Contains(unique))
                        {
                            ClientItem item = AppCC.instance.itemController.getItem(unique);
                            if (item == null)
                            {
                                continue;
                            }
                            RoleClothConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData(57, item.base_id) as RoleClothConfigData;
                            if (itemConfig == null)
                            {
                                continue;
                            }
                            if (itemConfig.getAvatarType() == 1)
                            {
                                Facade.SendNotification("EQUIP_AVATAR_CHANGE");
                                Facade.SendNotification("UPDATE_MYPLAYER_MODEL");
                            }
                            else if (itemConfig.getAvatarType() == 5 || itemConfig.getAvatarType() == 6)
                            {
                                Facade.SendNotification("EQUIP_AVATAR_CHANGE");
                                Facade.SendNotification("UPDATE_MYPLAYER_BEHAVIOR", itemConfig.getAvatarType());
                            }
                            else if (itemConfig.getAvatarType() == 4 || itemConfig.getAvatarType() == 3 || itemConfig.getAvatarType() == 2)
                            {
                                Facade.SendNotification("BOAT_EQUIP_CHANGE", itemConfig.getAvatarType());
                                Facade.SendNotification("UPDATE_MYPLAYER_CARRIER", itemConfig.getAvatarType());
                            }
                        }
                    }
                }
                Facade.SendNotification("CHAR_BASE_INFO_CHANGE");
			}
			else
			{
				// Login path: every magic config with function type 2 is registered as a battle
				// magic before chat starts and the day limits are initialised.
				Dictionary<int, BaseConfigData> defaultMagicDic = CDMC.instance.getDataArray(115);
				foreach (MagicConfigData mcd in defaultMagicDic.Values)
				{
					if (mcd.getFunType() == 2)
					{
						MagicState.instance.addBattleMagic(mcd.getId());
					}
				}
				ApplicationFacade.getInstance().SendNotification("START_RECEIVE_CHAT_DO");
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().initDayLimit();
				Facade.SendNotification("CHAR_LOGIN_SUCCESS_PREPARED");
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().fixedSysCanShowCondition();
				// Global server time and zone id come from this message before SERVER_TIME_NOTI
				// goes out, so listeners see the new values.
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SERVER_TIME, msg.charbase.serverlocaltime);
                GameCommonInfo.MY_ZONE_ID = msg.charbase.zoneid;
                Facade.SendNotification("SERVER_TIME_NOTI");
                // Reports event code 3 to the SDK helper, then asks the voice service for a token
                // using the host's uid and name.
                SdkHelperNorvefen.instance.CommitGameInfo(3,
                    GameCommonInfo.SERVER_ID.ToString(), GameCommonInfo.SERVER_NAME,
                    GameCommonInfo.MY_UID.ToString(), hostInfo.getName(), hostInfo.getLevel().ToString(), hostInfo.getGold());
                RongyunFactory.rongyunHelper.GetTokenByServer(hostInfo.getUID(), hostInfo.getName());
            }
        }

		/// <summary>
		/// Unblocks the char-list message type, rebuilds the local char list from the response with
		/// names passed through getServerMergeName, and then signals that the list is ready.
		/// </summary>
		private void onCharList(MessageGetCharListResponse msg)
		{
			if (DebugInfo.DEBUG)
			{
				DebugInfo.Log(string.Format("on char list response {0}(send {1} noti): char count {2}", "0x1201", "GET_SERVER_ROLE_LIST_END", msg.infos.Count));
			}
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unBlockMsg((int)com.bridano.v2.character.kChar.kMessageChar_GetCharList_C);
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().clearCharList();
			foreach (CharInfo info in msg.infos)
			{
                info.name = GameFunction.getServerMergeName(info.name, info.char_id,-1);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().addOneCharInfo(info);
			}
			Facade.SendNotification("GET_SERVER_ROLE_LIST_END");
		}

		/// <summary>
		/// Adds the new character to the local list under its merged name, notifies the creation
		/// view, keeps the id, and reports event code 2 to the SDK helper with level "0" and gold
		/// 0.
		/// </summary>
		private void onCreateRole(MessageCreateCharResponse msg)
		{
            msg.info.name = GameFunction.getServerMergeName(msg.info.name, msg.info.char_id, -1);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().addOneCharInfo(msg.info);
            Facade.SendNotification("CREATE_ROLE_END", msg.info);
            m_createCharid = msg.info.char_id;
            SdkHelperNorvefen.instance.CommitGameInfo(2,
                    GameCommonInfo.SERVER_ID.ToString(), GameCommonInfo.SERVER_NAME,
                    GameCommonInfo.MY_UID.ToString(), msg.info.name, "0", 0);
		}


		/// <summary>
		/// Marks each listed system as open. A notice and, where the config asks for it, a
		/// statistic (type 19) go out only for systems that were not open before, and never on the
		/// first list after a reset.
		/// </summary>
		private void onOpenSystem(MessageSysOpenNoti msg)
		{
			bool showNotice = false;
            // When bShowPropEntry is set, systems 103, 104 and 1 are added to the message's own
            // list if absent, so they are treated as opened by the server.
            if (GameCommonInfo.bShowPropEntry)
            {
                List<int> tempSysList = new List<int>();
                tempSysList.Add(103);
                tempSysList.Add(104);
                tempSysList.Add(1);

                for (int i = 0; i < tempSysList.Count; i++)
                {
                    if (!msg.sysids.Contains(tempSysList[i]))
                    {
                        msg.sysids.Add(tempSysList[i]);
                    }
                }
            }

            foreach (int sysID in msg.sysids)
			{
                bool oldOpen = AppCC.instance.myPlayerController.isSysOpen(sysID);
				AppCC.instance.myPlayerController.addOpenID(sysID);
                // Recomputed for each id, so it reflects only the current system.
                showNotice = !oldOpen && !m_bFistSystemNoti;
                if (showNotice)
				{
					Facade.SendNotification("NEW_SYS_OPEN_END", sysID);
                    OpenSysConfigData config = CDMC.instance.getData(88, sysID) as OpenSysConfigData;
                    if (config != null && config.needStatic())
                    {
                        StatisticsVo vo = new StatisticsVo();
                        vo.nType = 19;
                        vo.nValue = sysID;
                        Facade.SendNotification("POST_STATISTICS_MESSAGE", vo);
                    }
				}
                // Opening system 117 switches the local player's follow state, if a player object
                // exists.
                if (showNotice && sysID == 117)
                {
                    IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    if (player != null)
                    {
                        player.changeFollow();
                    }
                }
			}
            if (m_bFistSystemNoti)
            {
                m_bFistSystemNoti = false;
            }
			Facade.SendNotification("SYS_OPEN_INFO_NOTI");
		}
        //ftsdk 服务器发起
        private void onServerLogin(MessageFTLoginNoity msg)
        {
            // A ret of 0 means the server accepted the SDK login; any other value is a failure.
            if (msg.ret == 0)
            {
                Facade.SendNotification("FT_LOGIN_SERVER_SUCCESS");
            }
            else
            {
                Facade.SendNotification("FT_LOGIN_SERVER_FAILED");
            }
        }
        //vivo服务器发起
        private void onVivoServerLogin(MessageSdkVivoLoginNoity msg)
        {
            // As above, ret 0 means success and any other value means failure.
            if (msg.ret == 0)
            {
                Facade.SendNotification("SDK_VIVO_LOGIN_SERVER_SUCCESS");
            }
            else
            {
                Facade.SendNotification("SDK_VIVO_LOGIN_SERVER_FAILED");
            }
        }
		/// <summary>
		/// Sends the caller-built client key/value message. Local values change only when 4624
		/// confirms it.
		/// </summary>
		public void setClientKvList(MessageUpdateClientData message)
		{
			sendMessage(message.id, message);
		}

		/// <summary>
		/// Sends the finished-guide id and marks it used on the local role at once, without waiting
		/// for a confirmation.
		/// </summary>
		public void setUsedGuideID(int id)
		{
			MessageAddFinishItemRequest msg = new MessageAddFinishItemRequest();
			msg.itemid = id;
			sendMessage(msg.id, msg);
			AppCC.instance.myPlayerController.getRoleData().setUsedGuideID(id);
		}
        /// <summary>
        /// The server replies with the 4665 push handled by onMagicBoxList.
        /// </summary>
        public void getMagicBoxList()
        {
            MessageGetLockedMagicBoxListRequest msg = new MessageGetLockedMagicBoxListRequest();
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// Asks for the list of locked one-off boxes (the 4669 push handled by onOnceBoxList).
        /// </summary>
        public void getOnceBoxList()
        {
            MessageGetLockedOneOffBoxListRequest msg = new MessageGetLockedOneOffBoxListRequest();
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// On confirmation (4666), the box is removed from the local list for its box type.
        /// </summary>
        public void openMagicBox(int boxid)     //开启宝藏
        {
            MessageUnLockBoxRequest msg = new MessageUnLockBoxRequest();
            msg.boxid = boxid;
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// Asks the server for the role's buff info, which arrives as the 8449 push handled by
        /// onBuffList.
        /// </summary>
        public void getBuffList()
        {
            MessageGetBuffInfo msg = new MessageGetBuffInfo();
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// Asks the server to delete one buff; the removal reaches the local list through the 8451
        /// push.
        /// </summary>
        public void delBuff(int buffid)
        {
            MessageBuffDelRequest msg = new MessageBuffDelRequest();
            msg.buffid = buffid;
            sendMessage(msg.id, msg);
        }

		/// <summary>
		/// Uses the current account id. The reply (4609) replaces the local char list.
		/// </summary>
		public void fetchRoleList()
		{
            MessageGetCharListRequest msg = new MessageGetCharListRequest();
            msg.account_id = GameCommonInfo.ACCOUNT_ID;
            sendMessage(msg.id, msg);
		}

        /// <summary>
        /// Types 3 and 4 are chat voice and type 2 is team voice; any other type is ignored. Chat
        /// voice is stored first, then shown with the sender's role. If the sender's role is
        /// unknown, the message is queued and that sender's public info is requested;
        /// onCharPublicInfo shows it later.
        /// </summary>
        public void processYuYin(RongyunMessage vo)
        {
            if (vo.nType == 4 || vo.nType == 3)				//语音聊天处理
            {
                Debug.Log("addYunYinData:" + vo.nSender);
                AppCC.instance.uiController.addYunYinData(vo);
                if (vo.nSender == GameCommonInfo.MY_UID)
                {
                    RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                    AppCC.instance.uiController.generanChatYuYin(roleData, vo);
                }
                else
                {
                    RoleData roleData = AppCC.instance.roleDataController.getFirstRole(vo.nSender);
                    if (roleData == null)
                    {
                        Debug.Log("firstRole == null:" + vo.nSender);
                        m_yuYinList.Add(vo);
                        if (m_charVo == null)
                        {
                            m_charVo = new GetCharVO();
                        }
                        m_charVo.charId = vo.nSender;
                        // The lookup always uses the local player's zone.
                        m_charVo.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
                        getCharPublic(m_charVo);
                    }
                    else
                    {
                        Debug.Log("firstRole != null:" + vo.nSender);
                        CenterNoticeVO cnVo = AppCC.instance.uiController.generanChatYuYin(roleData, vo);
                    }
                }
            }
            else if (vo.nType == 2) 						//组队的语音处理
            {
                // Team voice plays only while the TEAM_CAN_EAR global state is on. Nothing is
                // queued or stored for it.
                bool canEar = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.TEAM_CAN_EAR);
                Debug.Log("canEar:" + canEar);
                if (canEar)
                {
                    Debug.Log("Play Team Voice:" + vo.content);
                    RongyunFactory.rongyunHelper.PlayVoice(vo.content);
                }
            }
        }
        /// <summary>
        /// Sends the delete request; the local char list loses the entry only after confirmation
        /// (4652).
        /// </summary>
        public void deleteChar(int charid)
        {
            MessageDeleteCharRequest msg = new MessageDeleteCharRequest();
            msg.charid = charid;
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// Copies the name, model and avatar index from the value object, adds the current account
        /// and server ids, and sends the request. A statistic of type 8 is posted right away,
        /// whether or not creation succeeds.
        /// </summary>
        public void createRole(CreateRoleVO vo)
        {
            MessageCreateCharRequest msg = new MessageCreateCharRequest();
            msg.char_name = vo.rolename;
            msg.modelid = vo.roleModel;
            msg.account_id = GameCommonInfo.ACCOUNT_ID;
            msg.serverid = GameCommonInfo.SERVER_ID;
            msg.init_avatarindex = vo.avatarID;
            sendMessage(msg.id, msg);
            StatisticsVo stvo = new StatisticsVo();
            stvo.nType = 8;
            stvo.nValue = 0;
            Facade.SendNotification("POST_STATISTICS_MESSAGE", stvo);
        }

        /// <summary>
        /// Logs in the character whose id is in GameCommonInfo.MY_UID, so that must be set first.
        /// </summary>
        public void charLogin()
        {
            MessageCharLogin msg = new MessageCharLogin();
            msg.char_id = GameCommonInfo.MY_UID;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Sends a rank-up request; any change reaches the role through attribute-change pushes.
        /// </summary>
        public void roleRankUp()
        {
            MessageUpRankRequest msg = new MessageUpRankRequest();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Requests all CDs. They come back in the 4616 push, which onCDInfo turns into remaining
        /// times.
        /// </summary>
        public void getCDInfo()
        {
            MessageGetCD msg = new MessageGetCD();
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// Sends a request to buy energy; BUY_ATTRI_END with the energy type follows on
        /// confirmation.
        /// </summary>
        public void buyEnergy()
        {
            MessageBuyEnergyRequest msg = new MessageBuyEnergyRequest();
            sendMessage(msg.id,msg);
        }
        /// <summary>
        /// Sends a request to buy magic.
        /// </summary>
        public void buyMagic()
        {
            MessageBuyMaigcRequest msg = new MessageBuyMaigcRequest();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// On confirmation (4629), the local entry for this CD type is zeroed.
        /// </summary>
        public void clearCD(int type)
        {
            MessageClearCD msg = new MessageClearCD();
            msg.cdtype = type;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Requests the day and week limits; the 4627 push carries the values.
        /// </summary>
        public void getDayLimit()
        {
            MessageGetDayLimitRequest msg = new MessageGetDayLimitRequest();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Requests a talent upgrade with subgold set to false.
        /// </summary>
        public void roleTalantUp(int talantid)
        {
            MessageUpTalentRequest msg = new MessageUpTalentRequest();
            msg.talentid = talantid;
            msg.subgold = false;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// m_param carries the avatar unique ID and m_key the operation code.
        /// </summary>
        public void avatarRequest(KeyValueVO vo)
        {
            MessageAvatarRequest msg = new MessageAvatarRequest();
            msg.suniqueid = vo.m_param;
            msg.operate = vo.m_key;
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// Sends the caller-built pray request unchanged.
        /// </summary>
        public void prayReq(MessagePrayRequest message)
        {
            sendMessage(message.id, message);
        }
        /// <summary>
        /// A zoneId of 0 leaves the request's zone field unset.
        /// </summary>
        public void getCharPublic(GetCharVO vo)
        {
            MessageGetCharInfoRequest msg = new MessageGetCharInfoRequest();
            msg.charid = vo.charId;
            if (vo.zoneId != 0)
            {
                msg.zoneid = vo.zoneId;
            }
            sendMessage(msg.id, msg);
        }
		/// <summary>
		/// Asks for the pray records, answered by the 4649 push.
		/// </summary>
		public void getPrayRecord()
		{
			MessageGetPrayRecord msg = new MessageGetPrayRecord();
			sendMessage(msg.id, msg);
		}

		/// <summary>
		/// Asks for the pray show items, answered by the 4651 push.
		/// </summary>
		public void getPrayShowItems()
		{
			MessageGetPrayShowItems msg = new MessageGetPrayShowItems();
			sendMessage(msg.id, msg);
		}
		/// <summary>
		/// Sends a request to draw the daily login gift.
		/// </summary>
		public void gainDayAward()
		{
			MessageDrawPreLoginGiftRequest msg = new MessageDrawPreLoginGiftRequest();
			sendMessage(msg.id, msg);
		}

        /// <summary>
        /// Asks for the cumulative login-gift info, answered by the 4658 push.
        /// </summary>
        public void getTotleAwardInfo()
        {
            MessageGetAccLoginGiftRequest msg = new MessageGetAccLoginGiftRequest();
            sendMessage(msg.id, msg);
        }

		/// <summary>
		/// Claims the cumulative login gift for the given day count.
		/// </summary>
		public void gainTotleAward(int day)
		{
			MessageDrawAccLoginGiftRequest msg = new MessageDrawAccLoginGiftRequest();
			msg.days = day;
			sendMessage(msg.id, msg);
		}

        /// <summary>
        /// Asks for all magic use counts, answered by the 4663 push.
        /// </summary>
        public void getmagicTimes()
        {
            MessageGetAllConjuredListRequest msg = new MessageGetAllConjuredListRequest();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Asks whether the periodic energy award can be drawn, answered by the 4672 push.
        /// </summary>
        public void getAwardEnergy()
        {
            MessageGetCanCanDrawPeriodEnergyInfo msg = new MessageGetCanCanDrawPeriodEnergyInfo();
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// Draws the periodic energy award; the confirmation (4673) marks it as drawn locally.
        /// </summary>
        public void gainAwardEnergy()
        {
            MessageDrawPeriodEnergy msg = new MessageDrawPeriodEnergy();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// The same message object comes back as the request body in the 4661 confirmation.
        /// </summary>
        public void useMagic(MessageConjureRequest message)
        {
            sendMessage(message.id, message);
        }
        /// <summary>
        /// Asks for the knowledge data, which arrives in the 4680 push.
        /// </summary>
        public void getKnowledge()
        {
            MessageGetKnowledge msg = new MessageGetKnowledge();
            sendMessage(msg.id, msg);
        }
        /// <summary>
        /// The knowledge requests below only send; results arrive through the 4680 push.
        /// </summary>
        public void levelUpKnowledge(int type)
        {
            MessageLevelUpKnowledge msg = new MessageLevelUpKnowledge();
            msg.type = type;
            sendMessage(msg.id, msg);
        }
        public void fosterKnowledge()
        {
            MessageFosterKnowledge msg = new MessageFosterKnowledge();
            sendMessage(msg.id, msg);
        }
        public void saveFosterKnowledge()
        {
            MessageSaveFosterKnowledge msg = new MessageSaveFosterKnowledge();
            sendMessage(msg.id, msg);
        }
        public void rankUpKnowledge()
        {
            MessageRankUpKnowledge msg = new MessageRankUpKnowledge();
            sendMessage(msg.id, msg);
        }

		/// <summary>
		/// Restores the first-list flag so that the next system-open list after a reset seeds state
		/// without raising notices.
		/// </summary>
		public override void doResetModel()
		{
			m_limitReceive = false;
            m_bFistSystemNoti = true;
		}

		/// <summary>
		/// Runs after reconnecting. It requests the energy award only if system 16 is open, has the
		/// item, task, friend, chat and shop proxies resync in that order, and then asks for CDs
		/// again.
		/// </summary>
		public void backOnline()
		{
            bool ret = AppCC.instance.myPlayerController.isSysOpen(16);
            if(ret)
            {
                Facade.SendNotification("GET_AWARD_ENTERY_INFO_DO");
            }

            ItemProxy ip = Facade.RetrieveProxy("ITEM_PROXY") as ItemProxy;
            ip.backOnline();
            TaskProxy tp = Facade.RetrieveProxy("TASK_PROXY") as TaskProxy;
            tp.backOnline();
            FriendProxy fp = Facade.RetrieveProxy("FRIEND_PROXY") as FriendProxy;
            fp.backOnline();
            ChatProxy chatpro = Facade.RetrieveProxy("CHAT_PROXY") as ChatProxy;
            chatpro.backOnline();
            ShopProxy sp = Facade.RetrieveProxy("SHOP_PROXY") as ShopProxy;
            sp.backOnline();
            
            getCDInfo();
		}

        /// <summary>
        /// Passes the SDK's pid, username and token to the server; the result comes back as the
        /// 4689 push.
        /// </summary>
        public void loginServer(FtSdkLoginVo vo)
        {
            Debug.Log("loginServer");
            MessageFTLoginRequest msg = new MessageFTLoginRequest();
            msg.pid = vo.pid;
            msg.username = vo.username;
            msg.token = vo.token;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Sends a request to buy wine; BUY_WINE_END follows on confirmation.
        /// </summary>
        public void buyWine()
        {
            MessageBuyWineRequest msg = new MessageBuyWineRequest();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// DRAW_WINE_END follows both a confirmation (4691) and the two stock error codes, so
        /// listeners must check the state rather than assume success.
        /// </summary>
        public void drawWine()
        {
            MessageDrawWineReq msg = new MessageDrawWineReq();
            sendMessage(msg.id, msg);
        }
    }
}
