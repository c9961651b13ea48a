/*
 * Builds the notices shown in the chat panel and the scrolling banner, as CenterNoticeVO objects
 * created only through its static factories. getYunYinVO fills a MessageChat from a voice message
 * and the sender's role, then hands it to getChatVO, which wraps a new copy of the chat as a chat
 * notice. getVO looks up the language notice config for a message type, fills the common fields
 * and, for non-world types that carry a server message, passes the half-built notice by ref to
 * getMsgFormatStr. getMsgFormatStr reads the server params, formats the chat and banner texts, and
 * may replace the notice with null. getGMVO wraps a GM broadcast, and clone copies an existing
 * notice. getVO and getGMVO draw uniqueid from the shared UI controller counter, while chat
 * notices leave it at 0.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.chat;
using com.bridano.v2.gm;

namespace CyviDor
{
	/// <summary>
	/// A notice is either a chat notice (m_bChatMsg true, text in m_chatMsg) or a system notice
	/// (text in content and contentChat, source in m_msg). Which fields matter depends on that flag
	/// and on the factory that built it.
	/// </summary>
	public class CenterNoticeVO
	{
		/// <summary>
		/// These are showPlace values. 3 means both places, as used by getGMVO.
		/// </summary>
		public static int SHOW_PLACE_CHAT = 1;

		public static int SHOW_PLACE_TV = 2;

		public static int SHOW_PLACE_BOTH = 3;

		public static int LAN_MO_FA_BAO_XIANG = 1;

		public static int LAN_PLAYER_INVITE = 2;

		/// <summary>
		/// The inner channel given to voice chat messages built by getYunYinVO.
		/// </summary>
		public static int YU_YIN_INNER_CHANNEL = 999;

		/// <summary>
		/// Taken from the UI controller's counter in getVO and getGMVO. Chat notices keep 0, and
		/// clone copies the id, so a clone and its source share it.
		/// </summary>
		public int uniqueid;

		/// <summary>
		/// Set by getVO and getGMVO and read by getMsgFormatStr's branches. Chat notices keep the
		/// enum's default.
		/// </summary>
		public kClientMsgType m_msgType;

		/// <summary>
		/// Raw server message kept by getVO. getGMVO stores null here.
		/// </summary>
		public MessageSysMsg m_msg;

		/// <summary>
		/// Filled only for chat notices, by getChatVO or clone.
		/// </summary>
		public MessageChat m_chatMsg;

		/// <summary>
		/// getVO sets this and timesTotal to 1, and getGMVO sets both to the GM message's nTimes.
		/// </summary>
		public int times = 1;

		public int timesTotal = 1;

		/// <summary>
		/// Id of the language notice config found by getVO. GM notices use 0.
		/// </summary>
		public int lan_notice_id;

		/// <summary>
		/// nSecondPerTime for GM notices and 0 for notices from getVO.
		/// </summary>
		public float interval;

		/// <summary>
		/// Chat notices keep this default. getVO takes the value from config and getGMVO uses
		/// SHOW_PLACE_BOTH.
		/// </summary>
		public int showPlace = CenterNoticeVO.SHOW_PLACE_CHAT;

		public bool m_bChatMsg;

		/// <summary>
		/// Banner text. getMsgFormatStr writes tvContent here.
		/// </summary>
		public string content = string.Empty;

		/// <summary>
		/// Chat text. getMsgFormatStr writes chatContent here. clone calls Replace on it, so the
		/// empty default keeps that call from meeting null on notices that never set it.
		/// </summary>
		public string contentChat = string.Empty;

		/// <summary>
		/// From the config's TV type in getVO, or LanguageConfig.TV_1 for GM notices.
		/// </summary>
		public int m_tvType;

		/// <summary>
		/// Creation time as DateTime.Now ticks, in 100-nanosecond units.
		/// </summary>
		public long m_localTime;

		/// <summary>
		/// Hour and minute text captured when the notice is created.
		/// </summary>
		public string localTimeStr = string.Empty;

		/// <summary>
		/// getMsgFormatStr overwrites this with the career it parsed, which is 0 when no career
		/// param arrived.
		/// </summary>
		public int career = 1;

		public int vip;

		public int level;

		/// <summary>
		/// Set at the end of getMsgFormatStr to the same flag that hides the notice from the
		/// banner.
		/// </summary>
		public bool m_needAddGangChat;

		/// <summary>
		/// Written by getMsgFormatStr as soon as a gang param is read.
		/// </summary>
		public int gangid;

		/// <summary>
		/// True for challenge invites and for gang invites that pass the gang check.
		/// </summary>
		public bool m_bInvite;

		/// <summary>
		/// Button text from the notice config, set by getMsgFormatStr.
		/// </summary>
		public string m_btnName = string.Empty;

		public bool m_bNeedSysTitle = true;

		/// <summary>
		/// Set true for task type 6 and for gang donate notices.
		/// </summary>
		public bool m_igronalPaoMaDeng;

		/// <summary>
		/// Chat text kept for gang chat when the notice skips the banner. Otherwise it is empty.
		/// </summary>
		public string m_fateGangStr = string.Empty;

		/// <summary>
		/// All state comes from the field initializers. The factories then fill in the rest.
		/// </summary>
		public CenterNoticeVO()
		{
		}

		/// <summary>
		/// Wraps a voice message as a chat notice. nType 4 maps to channel 1 and nType 3 to channel
		/// 4. Any other nType leaves the channel at its default. The message text is the duration
		/// followed by two single quotes, so 5 becomes 5''.
		/// </summary>
		public static CenterNoticeVO getYunYinVO(RongyunMessage vo, RoleData role)
		{
			// Built from the voice message and the sender's role. getChatVO then copies it again,
			// so this object is not kept.
			MessageChat messageChat = new MessageChat();
			messageChat.player_id = vo.nSender;
			messageChat.name = role.getName();
			if (vo.nType == 4)
			{
				messageChat.channel = 1;
			}
			else if (vo.nType == 3)
			{
				messageChat.channel = 4;
			}
			messageChat.msg = global::StringUtils.combine(new object[]
			{
				vo.nDuration,
				"''"
			});
			messageChat.innerchannel = (long)CenterNoticeVO.YU_YIN_INNER_CHANNEL;
			messageChat.chartype = 0;
			// Local time in seconds at the moment the voice notice is built.
			messageChat.chat_date = UtilityFunction.getLocalTimeSec();
			// The role's career is stored as the chat's model id.
			messageChat.modelid = role.getCareer();
			messageChat.viplevel = role.getVipLevel();
			messageChat.gangid = role.getGangID();
			messageChat.gangname = role.getGangName();
			// The voice message's content travels in param1. getChatVO copies it, but clone drops
			// it.
			messageChat.param1 = vo.content;
			// The result keeps uniqueid 0 and empty content fields, like every chat notice.
			return CenterNoticeVO.getChatVO(messageChat);
		}

		/// <summary>
		/// Copies the chat and strips newlines from the text so it stays on a single line. Throws
		/// if msg.msg is null.
		/// </summary>
		public static CenterNoticeVO getChatVO(MessageChat msg)
		{
			// A new MessageChat is filled field by field, so later changes to the caller's msg
			// object do not reach the notice. Only msg has its newlines removed.
			return new CenterNoticeVO
			{
				m_bChatMsg = true,
				m_chatMsg = new MessageChat
				{
					id = msg.id,
					player_id = msg.player_id,
					name = msg.name,
					channel = msg.channel,
					msg = msg.msg.Replace("\n", string.Empty).Replace("\r", string.Empty),
					innerchannel = msg.innerchannel,
					dst_charid = msg.dst_charid,
					dst_name = msg.dst_name,
					chartype = msg.chartype,
					chat_date = msg.chat_date,
					modelid = msg.modelid,
					viplevel = msg.viplevel,
					chat_border = msg.chat_border,
					gangid = msg.gangid,
					gangname = msg.gangname,
					time_str = msg.time_str,
					param1 = msg.param1
				},
				showPlace = CenterNoticeVO.SHOW_PLACE_CHAT,
				m_localTime = DateTime.Now.Ticks,
				localTimeStr = UtilityFunction.getCurHourAndMinStr()
			};
		}

		/// <summary>
		/// Returns null when the message type has no language notice config. World messages take
		/// their text straight from the config. Other types need msg, and without it the content
		/// stays empty.
		/// </summary>
		public static CenterNoticeVO getVO(kClientMsgType msgType, MessageSysMsg msg = null)
		{
			// Returns the config for this message type id, or null when none is set up.
			LanguageNoticeConfigData languageNoticeConfigData = ConfigDataManagerCenter.hasNoticeLanConfigData((int)msgType);
			if (languageNoticeConfigData == null)
			{
				return null;
			}
			CenterNoticeVO centerNoticeVO = new CenterNoticeVO();
			centerNoticeVO.m_bChatMsg = false;
			// The unique id is taken only after the config lookup succeeds, so unknown types use
			// up no id.
			centerNoticeVO.uniqueid = AppCC.instance.uiController.getNextUniqueID();
			centerNoticeVO.m_msg = msg;
			centerNoticeVO.lan_notice_id = languageNoticeConfigData.getId();
			centerNoticeVO.m_msgType = msgType;
			// Config notices are shown once, with no repeat interval.
			centerNoticeVO.times = 1;
			centerNoticeVO.timesTotal = centerNoticeVO.times;
			centerNoticeVO.interval = 0f;
			centerNoticeVO.showPlace = languageNoticeConfigData.getShowPlace();
			centerNoticeVO.m_tvType = languageNoticeConfigData.getTVType();
			centerNoticeVO.m_localTime = DateTime.Now.Ticks;
			centerNoticeVO.localTimeStr = UtilityFunction.getCurHourAndMinStr();
			// World notices ignore msg for their text, so they may be built with msg null.
			if (msgType == kClientMsgType.kClientMsgType_world)
			{
				centerNoticeVO.content = languageNoticeConfigData.getContentTV();
				centerNoticeVO.contentChat = languageNoticeConfigData.getContentChat();
			}
			else if (msg != null)
			{
				// This can set centerNoticeVO to null, and the null is then returned to the
				// caller.
				CenterNoticeVO.getMsgFormatStr(msgType, ref msg, languageNoticeConfigData, ref centerNoticeVO);
			}
			// A non-world notice without msg comes back with empty texts. Unlike the path through
			// getMsgFormatStr, that empty notice is not discarded.
			return centerNoticeVO;
		}

		/// <summary>
		/// Copies the chat message but leaves out time_str and param1. showPlace set here is then
		/// overwritten from vo. contentChat must not be null.
		/// </summary>
		public static CenterNoticeVO clone(CenterNoticeVO vo)
		{
			// Fields not copied below, such as gangid, m_bInvite, m_needAddGangChat,
			// m_igronalPaoMaDeng and m_fateGangStr, keep their defaults in the copy.
			CenterNoticeVO centerNoticeVO = new CenterNoticeVO();
			centerNoticeVO.m_bChatMsg = vo.m_bChatMsg;
			// m_chatMsg is copied only for chat notices. Otherwise it stays null in the copy.
			if (vo.m_bChatMsg)
			{
				centerNoticeVO.m_chatMsg = new MessageChat();
				centerNoticeVO.m_chatMsg.id = vo.m_chatMsg.id;
				centerNoticeVO.m_chatMsg.player_id = vo.m_chatMsg.player_id;
				centerNoticeVO.m_chatMsg.name = vo.m_chatMsg.name;
				centerNoticeVO.m_chatMsg.channel = vo.m_chatMsg.channel;
				centerNoticeVO.m_chatMsg.msg = vo.m_chatMsg.msg;
				centerNoticeVO.m_chatMsg.innerchannel = vo.m_chatMsg.innerchannel;
				centerNoticeVO.m_chatMsg.dst_charid = vo.m_chatMsg.dst_charid;
				centerNoticeVO.m_chatMsg.dst_name = vo.m_chatMsg.dst_name;
				centerNoticeVO.m_chatMsg.chartype = vo.m_chatMsg.chartype;
				centerNoticeVO.m_chatMsg.chat_date = vo.m_chatMsg.chat_date;
				centerNoticeVO.m_chatMsg.modelid = vo.m_chatMsg.modelid;
				centerNoticeVO.m_chatMsg.viplevel = vo.m_chatMsg.viplevel;
				centerNoticeVO.m_chatMsg.chat_border = vo.m_chatMsg.chat_border;
				centerNoticeVO.m_chatMsg.gangid = vo.m_chatMsg.gangid;
				centerNoticeVO.m_chatMsg.gangname = vo.m_chatMsg.gangname;
				centerNoticeVO.showPlace = CenterNoticeVO.SHOW_PLACE_CHAT;
			}
			// The copy keeps the source's uniqueid, time and m_msg reference.
			centerNoticeVO.uniqueid = vo.uniqueid;
			centerNoticeVO.m_msg = vo.m_msg;
			centerNoticeVO.lan_notice_id = vo.lan_notice_id;
			centerNoticeVO.m_msgType = vo.m_msgType;
			centerNoticeVO.times = vo.times;
			centerNoticeVO.timesTotal = vo.timesTotal;
			centerNoticeVO.interval = vo.interval;
			centerNoticeVO.showPlace = vo.showPlace;
			centerNoticeVO.m_tvType = vo.m_tvType;
			centerNoticeVO.m_localTime = vo.m_localTime;
			centerNoticeVO.localTimeStr = vo.localTimeStr;
			// content is copied unchanged. Only contentChat has its newlines removed below.
			centerNoticeVO.content = vo.content;
			centerNoticeVO.contentChat = vo.contentChat.Replace("\n", string.Empty);
			centerNoticeVO.contentChat = centerNoticeVO.contentChat.Replace("\r", string.Empty);
			centerNoticeVO.m_btnName = vo.m_btnName;
			centerNoticeVO.career = vo.career;
			centerNoticeVO.vip = vo.vip;
			centerNoticeVO.level = vo.level;
			return centerNoticeVO;
		}

		/// <summary>
		/// msg must not be null despite its default. GM notices repeat nTimes times, every
		/// nSecondPerTime, and show in both chat and the banner.
		/// </summary>
		public static CenterNoticeVO getGMVO(kClientMsgType msgType, MsgSystemNotice msg = null)
		{
			// Chat and banner use the same text, with the newlines stripped once here.
			string notice = msg.notice.Replace("\n", string.Empty).Replace("\r", string.Empty);
			// lan_notice_id 0 and a null m_msg mark a notice that came from no language config.
			return new CenterNoticeVO
			{
				m_bChatMsg = false,
				uniqueid = AppCC.instance.uiController.getNextUniqueID(),
				m_msg = null,
				lan_notice_id = 0,
				m_msgType = msgType,
				times = msg.nTimes,
				timesTotal = msg.nTimes,
				interval = msg.nSecondPerTime,
				showPlace = CenterNoticeVO.SHOW_PLACE_BOTH,
				m_localTime = DateTime.Now.Ticks,
				localTimeStr = UtilityFunction.getCurHourAndMinStr(),
				content = notice,
				contentChat = notice,
				m_tvType = LanguageConfig.TV_1
			};
		}

		/// <summary>
		/// Builds the chat and banner texts from the server params. It sets vo to null to drop the
		/// notice, either for an invalid gang invite or when both texts come out empty.
		/// </summary>
		public static void getMsgFormatStr(kClientMsgType msgType, ref MessageSysMsg data, LanguageNoticeConfigData config, ref CenterNoticeVO vo)
		{
			// Each value starts at 0 or empty, so a branch whose param never arrived formats 0 or
			// an empty string in its place.
			int charId = 0;
			string charName = string.Empty;
			int nType = 0;
			int nFaction = 0;
			int battleParam = 0;
			int gameTempletID = 0;
			int resultType = 0;
			int gradeId = 0;
			int career = 0;
			int level = 0;
			int vip = 0;
			int gangId = 0;
			string strServerMerge = string.Empty;
			int itemID = 0;
			int rValue = 0;
			int gValue = 0;
			int bValue = 0;
			int simulateNpcValue = 0;
			int nickNameSimulateValue = 0;
			int shopId = 0;
			int taskId = 0;
			int donateId = 0;
			int activityId = 0;
			int noticeIndex = 0;
			int roleId = 0;
			string attrStr = string.Empty;
			string challengeName = string.Empty;
			string chatContent = string.Empty;
			string tvContent = string.Empty;
			string nickName = string.Empty;
			// attrStr is filled only when the message carries attribute key-values. Otherwise it
			// stays empty.
			if (data.vkv.Count > 0)
			{
				// The attribute pairs are joined with "," and used only by the campsite branch for
				// items without buffs.
				attrStr = ConfigDataManagerCenter.getAttrKeyValueListStr(data.vkv, ",");
			}
			// The battle config is looked up with data.param1 for every message type, but only the
			// challenge branches read it.
			BattleConfigData battleConfigData = ConfigDataManagerCenter.getInstance().getData(82, data.param1) as BattleConfigData;
			// Stays null unless a challenge param was read for a challenge message.
			CopyConfigData copyConfigData = null;
			// Params are applied in order, so a later duplicate id overwrites an earlier value.
			foreach (ParamInfo paramInfo in data.vparam)
			{
				// A challenge param on any other message type matches none of the later ids and is
				// skipped.
				if (paramInfo.id == kParamID.kParamID_PK_challenge_params && msgType == kClientMsgType.kClientMsgType_pk_challeng)
				{
					string challengeParams = paramInfo.name;
					List<string> challengeFields = new List<string>();
					// The challenge string is split on '_'. Type 1 needs at least 5 fields, and
					// the career, vip and copy fields are read only when there are exactly 8. The
					// other listed battle types need 6 fields. Fewer fields throws.
					ConfigDataUtility.split(challengeParams, '_', ref challengeFields);
					// Copy id used for the copy config lookup after the split. It stays 0 unless a
					// battle branch below parses it.
					int copyId = 0;
					// Type 1 example: "a_7_1_2_3" gives challengeName "a", gameTempletID 7, nType
					// 1, resultType 2 and gradeId 3. Career and vip stay at their earlier values.
					if (battleConfigData != null && battleConfigData.getBattleType() == 1)
					{
						challengeName = challengeFields[0];
						gameTempletID = int.Parse(challengeFields[1]);
						charId = data.charid;
						// Sender id and merged name come from the message itself, and the faction
						// from param2.
						charName = GameFunction.getServerMergeName(data.name, data.charid, -1);
						nFaction = data.param2;
						nType = int.Parse(challengeFields[2]);
						resultType = int.Parse(challengeFields[3]);
						gradeId = int.Parse(challengeFields[4]);
						if (challengeFields.Count == 8)
						{
							career = int.Parse(challengeFields[5]);
							vip = int.Parse(challengeFields[6]);
							copyId = int.Parse(challengeFields[7]);
							vo.career = career;
							vo.vip = vip;
						}
					}
					else if (battleConfigData != null && (battleConfigData.getBattleType() == 3 || battleConfigData.getBattleType() == 5 || battleConfigData.getBattleType() == 106 || battleConfigData.getBattleType() == 6 || battleConfigData.getBattleType() == 103))
					{
						charId = data.charid;
						charName = GameFunction.getServerMergeName(data.name, data.charid, -1);
						challengeName = challengeFields[0];
						battleParam = int.Parse(challengeFields[1]);
						nFaction = int.Parse(challengeFields[2]);
						career = int.Parse(challengeFields[3]);
						vip = int.Parse(challengeFields[4]);
						copyId = int.Parse(challengeFields[5]);
						vo.career = career;
						vo.vip = vip;
					}
					// When copyId stays 0 the lookup may return null, and later branches use
					// copyConfigData without checking it.
					copyConfigData = (ConfigDataManagerCenter.getInstance().getData(9, copyId) as CopyConfigData);
				}
				else if (paramInfo.id == kParamID.kParamID_CareerParam)
				{
					// A career param after the challenge param replaces the career parsed from it.
					career = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kParamID_TaskID)
				{
					taskId = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kParamID_DonateID)
				{
					donateId = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kParamID_ShopID)
				{
					shopId = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kParamID_Role)
				{
					roleId = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kParamID_ActivityID)
				{
					activityId = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kNickName)
				{
					// This param's value becomes the notice index used by the activity branch.
					noticeIndex = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kSimulateNPC)
				{
					// The name and value are combined later into the NPC name for SimulateNPC rank
					// notices.
					nickName = paramInfo.name;
					simulateNpcValue = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kNickNameSimulate)
				{
					nickNameSimulateValue = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kParamID_VIPLevel)
				{
					// A VIP param after the challenge param replaces the vip parsed from it.
					vip = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kLevel)
				{
					// kLevel and kLev both feed level, and whichever comes last wins.
					level = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kLev)
				{
					level = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kParamID_GangParam)
				{
					// strServerMerge holds the merged gang name. Gang invites require it, and
					// skill upgrade notices print it.
					gangId = paramInfo.value;
					vo.gangid = gangId;
					strServerMerge = ConfigDataManagerCenter.getServerMergeGangName(paramInfo.name, paramInfo.value, -1);
				}
				else if (paramInfo.id == kParamID.kParamID_Item)
				{
					itemID = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kParamID_Char)
				{
					// A char param replaces any sender name taken from a challenge param earlier
					// in the list.
					charId = paramInfo.value;
					charName = GameFunction.getServerMergeName(paramInfo.name, charId, -1);
				}
				else if (paramInfo.id == kParamID.kR)
				{
					// rValue is printed by the skill upgrade and role rank notices.
					rValue = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kG)
				{
					gValue = paramInfo.value;
				}
				else if (paramInfo.id == kParamID.kB)
				{
					// bValue is printed by the grade, title, level, gang upgrade, arena and NPC
					// rank notices.
					bValue = paramInfo.value;
				}
			}
			// These overwrite any career and vip set inside the loop, using the last values
			// parsed.
			vo.career = career;
			vo.vip = vip;
			vo.level = level;
			// Only the task and gang donate branches set this and fateGangStr.
			bool igronalPaoMaDeng = false;
			string fateGangStr = string.Empty;
			// Challenge invites fill only chatContent, so their banner text is empty. A battle
			// type outside the branches below leaves both texts empty, and the notice is dropped
			// at the end.
			if (msgType == kClientMsgType.kClientMsgType_pk_challeng)
			{
				vo.m_bInvite = true;
				if (battleConfigData != null && battleConfigData.getBattleType() == 1)
				{
					// Assumes the templet, language and grade configs all exist, and casts without
					// a null check.
					CampusGameTempleteConfigData campusGameTempleteConfigData = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(94, gameTempletID);
					int gameType = campusGameTempleteConfigData.getGameType();
					CampusLangConfigData campusLangConfigData = (CampusLangConfigData)ConfigDataManagerCenter.getInstance().getData(111, gameType);
					string gameTypeName = campusLangConfigData.getValue();
					CampusGradeConfigData campusGradeConfigData = ConfigDataManagerCenter.getInstance().getData(93, gradeId) as CampusGradeConfigData;
					string gradeName = campusGradeConfigData.getName();
					// A positive nType replaces the game type name with common string 493.
					if (nType > 0)
					{
						gameTypeName = LanguageConfig.instance.getCommonString(493, new object[0]);
					}
					// The third format argument is always an empty string.
					chatContent = LanguageConfig.instance.getCommonString(922, new object[]
					{
						gameTypeName,
						gradeName,
						string.Empty
					});
				}
				else if (battleConfigData != null && battleConfigData.getBattleType() == 3)
				{
					// Type 3 prints the battle name and the copy's open level.
					chatContent = LanguageConfig.instance.getCommonString(920, new object[]
					{
						battleConfigData.getBattleName(),
						copyConfigData.getOpenLevel()
					});
				}
				else if (battleConfigData != null && battleConfigData.getBattleType() == 6)
				{
					// Types 6 and 5 use the same string with the battle name. Type 103 uses it
					// with the copy name.
					chatContent = LanguageConfig.instance.getCommonString(2389, new object[]
					{
						battleConfigData.getBattleName()
					});
				}
				else if (battleConfigData != null && battleConfigData.getBattleType() == 103)
				{
					chatContent = LanguageConfig.instance.getCommonString(2389, new object[]
					{
						copyConfigData.getCopyName()
					});
				}
				else if (battleConfigData != null && battleConfigData.getBattleType() == 106)
				{
					chatContent = LanguageConfig.instance.getCommonString(2395, new object[]
					{
						copyConfigData.getCopyName()
					});
				}
				else if (battleConfigData != null && battleConfigData.getBattleType() == 5)
				{
					chatContent = LanguageConfig.instance.getCommonString(2389, new object[]
					{
						battleConfigData.getBattleName()
					});
				}
			}
			else if (msgType == kClientMsgType.kClientMsgType_invite_gang)
			{
				// A gang invite with no gang id or no gang name is dropped completely.
				if (gangId == 0 || strServerMerge.Equals(string.Empty))
				{
					vo = null;
					return;
				}
				vo.m_bInvite = true;
				// Only the chat text is set, so the banner text stays empty while the notice is
				// kept.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					strServerMerge
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_AwardActivityLimitTimeTopOne)
			{
				// When the activity config is missing, both texts stay empty and the notice is
				// dropped.
				ActivityConfigData activityConfigData = (ActivityConfigData)ConfigDataManagerCenter.getInstance().getData(187, activityId);
				if (activityConfigData != null)
				{
					// A missing notice entry clears both texts, which makes the notice null at the
					// end.
					KeyValueVO noticeBy = activityConfigData.getNoticeBy(noticeIndex);
					if (noticeBy != null)
					{
						tvContent = noticeBy.m_param;
						chatContent = noticeBy.m_param;
					}
					else
					{
						tvContent = string.Empty;
						chatContent = string.Empty;
					}
				}
			}
			else if (msgType == kClientMsgType.kClientMsgType_task)
			{
				// When the task config is missing, quality stays 0 and is formatted as "0".
				TaskConfigData taskConfigData = CDMC.instance.getData(53, taskId) as TaskConfigData;
				string taskName = string.Empty;
				int quality = 0;
				if (taskConfigData != null)
				{
					quality = taskConfigData.getQuality();
					taskName = taskConfigData.getName();
				}
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					quality.ToString()
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					quality.ToString()
				});
				// Task type 6 is kept out of the banner and goes to gang chat instead. fateGangStr
				// keeps the chat text for that.
				if (taskConfigData != null && taskConfigData.getType() == 6)
				{
					vo.m_igronalPaoMaDeng = true;
					igronalPaoMaDeng = true;
					fateGangStr = chatContent;
				}
			}
			else if (msgType == kClientMsgType.kClientMessageType_GangDonate)
			{
				// When the donate config is missing, the donate name is formatted as an empty
				// string.
				GangDonateConfigData gangDonateConfigData = CDMC.instance.getData(145, donateId) as GangDonateConfigData;
				string donateName = string.Empty;
				if (gangDonateConfigData != null)
				{
					donateName = gangDonateConfigData.getNameHtm();
				}
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					donateName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					donateName
				});
				// Gang donate notices always skip the banner and are added to gang chat.
				igronalPaoMaDeng = true;
				fateGangStr = chatContent;
				vo.m_igronalPaoMaDeng = true;
			}
			else if (msgType == kClientMsgType.kClientMsgType_BattleResult)
			{
				// When the role config is missing, the role name is empty.
				RoleConfigData roleConfigData = ConfigDataManagerCenter.getInstance().getData(2, roleId) as RoleConfigData;
				string roleName = string.Empty;
				if (roleConfigData != null)
				{
					roleName = roleConfigData.getName();
				}
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					roleName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					roleName
				});
			}
			else if (msgType == kClientMsgType.kClientMessageType_BuyItemInShop)
			{
				// The shop name comes from the shop config unless the cloth rule below replaces
				// it.
				MagicShopConfigData magicShopConfigData = CDMC.instance.getData(75, shopId) as MagicShopConfigData;
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				// Assumes both the shop config and the item config exist.
				string shopName = magicShopConfigData.getName();
				// Shop 4 items with function type 4 get a shop name based on the cloth avatar
				// type. Types 2, 3 and 4 use string 1825, and every other type uses 1824.
				if (shopId == 4 && itemConfig.getFuncType() == 4)
				{
					// The cloth config is looked up with the item id. If it is missing, the shop
					// config's name stays.
					RoleClothConfigData roleClothConfigData = CDMC.instance.getData(57, itemID) as RoleClothConfigData;
					if (roleClothConfigData != null)
					{
						if (roleClothConfigData.getAvatarType() == 2 || roleClothConfigData.getAvatarType() == 3 || roleClothConfigData.getAvatarType() == 4)
						{
							shopName = LanguageConfig.instance.getCommonString(1825, new object[0]);
						}
						else
						{
							shopName = LanguageConfig.instance.getCommonString(1824, new object[0]);
						}
					}
				}
				// Both texts print the sender, the shop name and the item's HTML name.
				string htmlName = itemConfig.getHtmlName(1);
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					shopName,
					htmlName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					shopName,
					htmlName
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_item)
			{
				// The item config is used without a null check here and in the other item
				// branches.
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				string htmlName = itemConfig.getHtmlName(1);
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					htmlName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					htmlName
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_openBox)
			{
				// Box notices format only the sender's name.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName
				});
			}
			else if (msgType == kClientMsgType.KClientmsgType_skill_upgrade)
			{
				// Skill upgrade prints the merged gang name, not charName, together with rValue.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					strServerMerge,
					rValue
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					strServerMerge,
					rValue
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_role_rank)
			{
				// Role rank prints the sender name and rValue.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					rValue
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					rValue
				});
			}
			else if (msgType == kClientMsgType.kClientMessageType_ReachVIP)
			{
				// vip is whichever value was set last, by the VIP param or by a challenge param.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					vip
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					vip
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_item_strengthen)
			{
				// Strengthen prints the level unchanged, unlike the star notice below.
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				string htmlName = itemConfig.getHtmlName(1);
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					htmlName,
					level
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					htmlName,
					level
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_item_star)
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				string htmlName = itemConfig.getHtmlName(1);
				// The star notice shows level minus one, so a level of 5 shows 4.
				int prevLevel = level - 1;
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					htmlName,
					prevLevel
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					htmlName,
					prevLevel
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_item_refine)
			{
				// Refine uses the same arguments as strengthen.
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				string htmlName = itemConfig.getHtmlName(1);
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					htmlName,
					level
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					htmlName,
					level
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_item_compose)
			{
				// Compose prints only the sender and the item name.
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				string htmlName = itemConfig.getHtmlName(1);
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					htmlName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					htmlName
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_item_upgrade)
			{
				// Upgrade uses the same arguments as strengthen.
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				string htmlName = itemConfig.getHtmlName(1);
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					htmlName,
					level
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					htmlName,
					level
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_campsite)
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemID);
				string htmlName = itemConfig.getHtmlName(1);
				// Function type 9 items name the first buff in their value list with a "BUFF"
				// suffix. Other items show the attribute string instead.
				if (itemConfig.getFuncType() == 9)
				{
					// Only the first entry of the item's value list is used, and an empty list
					// throws here.
					int id = itemConfig.getFunValueList()[0];
					BuffConfigData buffConfigData = ConfigDataManagerCenter.getInstance().getData(117, id) as BuffConfigData;
					// The buff config is used without a null check, and "BUFF" is appended to its
					// name.
					string buffName = global::StringUtils.combine(buffConfigData.getName(), new object[]
					{
						"BUFF"
					});
					chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
					{
						charName,
						htmlName,
						buffName
					});
					tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
					{
						charName,
						htmlName,
						buffName
					});
				}
				else
				{
					chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
					{
						charName,
						htmlName,
						attrStr
					});
					tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
					{
						charName,
						htmlName,
						attrStr
					});
				}
			}
			else if (msgType == kClientMsgType.kClientMsgType_role_grade)
			{
				// This branch and the next four pass bValue before charName, so their config
				// strings must place the arguments in that order.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					bValue,
					charName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					bValue,
					charName
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_camp_title)
			{
				// Same argument order as the grade branch, bValue then charName.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					bValue,
					charName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					bValue,
					charName
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_role_lev)
			{
				// Same argument order as the grade branch, bValue then charName.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					bValue,
					charName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					bValue,
					charName
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_GANG_UPGRADE)
			{
				// Same argument order as the grade branch, bValue then charName.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					bValue,
					charName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					bValue,
					charName
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_arena_rank)
			{
				// Same argument order as the grade branch, bValue then charName.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					bValue,
					charName
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					bValue,
					charName
				});
			}
			else if (msgType == kClientMsgType.kClientMsgType_SimulateNPC_Rank)
			{
				// A non-negative value goes into the merged name together with the nickname.
				string npcName = GameFunction.getServerMergeName(nickName, simulateNpcValue, -1);
				// A negative value is a config id once negated, so -12 looks up NPC 12. The config
				// name replaces the merged name only when the config exists.
				if (simulateNpcValue < 0)
				{
					SimulateNPCConfigData simulateNPCConfigData = ConfigDataManagerCenter.getInstance().getData(119, -simulateNpcValue) as SimulateNPCConfigData;
					if (simulateNPCConfigData != null)
					{
						npcName = simulateNPCConfigData.getName();
					}
				}
				// Prints the sender, the NPC name and bValue.
				chatContent = LanguageConfig.instance.getStringFormatValue(config.getContentChat(), new object[]
				{
					charName,
					npcName,
					bValue
				});
				tvContent = LanguageConfig.instance.getStringFormatValue(config.getContentTV(), new object[]
				{
					charName,
					npcName,
					bValue
				});
			}
			// A message type with no branch above reaches here with both texts empty, so it is
			// nulled below.
			vo.content = tvContent;
			vo.contentChat = chatContent;
			// Gang chat is added only for the notices that skip the banner.
			vo.m_needAddGangChat = igronalPaoMaDeng;
			vo.m_fateGangStr = fateGangStr;
			// The button text is set even on notices that are then discarded.
			vo.m_btnName = config.getBtnTxt();
			// A notice with neither text is discarded by nulling vo.
			if (string.IsNullOrEmpty(tvContent) && string.IsNullOrEmpty(chatContent))
			{
				vo = null;
			}
		}

		/// <summary>
		/// Notice kinds counted by UIApplicationController for the centre notice list.
		/// </summary>
		public static int CHAT_WORLD = 1;

		public static int CHAT_BIG_COUNTRY = 2;

		public static int CHAT_SMALL_COUNTRY = 3;

		public static int CHAT_SYS_INVITE = 4;

		public static int CHAT_SYS = 5;
	}
}
