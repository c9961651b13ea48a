/*
 * Drives the chat window. It keeps world (channel 1) and gang (channel 4) message lists capped at
 * 20 each. Both lists are rebuilt from the chat-place center notices every time the window shows,
 * and new messages are appended from CHAT_2_ClIENT_NOTI while it is visible. The view is pushed
 * only for the tab whose button has a visible m_noticeSP. Sending goes out as a CHAT_DO
 * notification, gated by level and VIP values from config, and then starts the speaking cooldown
 * held by the player controller. Cooldown notifications re-evaluate the send button. m_type picks
 * the tab opened on the next show.
 */
namespace CyviDor
{
	using System;
	using System.Collections.Generic;
	using com.bridano.v2.character;
	using com.bridano.v2.chat;
	using PureMVC.Interfaces;
	using PureMVC.Patterns;
	using UnityEngine;

	public class ChatMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener, IUILabelClickEventListner, IPopupEventListener
	{
		/// <summary>
		/// Cooldown type used to read and store the chat speaking cooldown and to filter cooldown
		/// notifications.
		/// </summary>
		private const int CHAT_SPEAK_CD_TYPE = 999;

		private ChatView m_view;
		public List<MessageChat> m_chatDataList;
		public List<MessageChat> m_gangDataList;
		protected int m_countIndex;
		/// <summary>
		/// Tab to open on the next show. OPEN_CHAT_INVITE sets it to INVITE and hiding sets it back
		/// to WORLD; the initial 0 falls through to the world tab in initData.
		/// </summary>
		private int m_type;
		private ConstConfigData m_chatConfig;

		private bool m_getLast50 = true;

		/// <summary>
		/// Defaults that stay in force when the config entry is missing; doPrepareWindow overwrites
		/// them otherwise.
		/// </summary>
		private int m_needLv = 6;
		private int m_needVip = 1;

		public ChatMediator()
			: base("CHAT_MEDIATOR", "ChatPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.UI)
		{
			this.m_chatDataList = new List<MessageChat>();

			this.m_gangDataList = new List<MessageChat>();
		}

		/// <summary>
		/// Tab ids compared with m_type in initData.
		/// </summary>
		public static int WORLD = 1;
		public static int GANG = 2;
		public static int SYSTEM = 3;
		public static int INVITE = 4;

		protected override void doInitUIs(GameObject view)
		{
			this.m_view = view.GetComponent<ChatView>();
			this.m_view.m_mediator = this;
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("OPEN_CHAT_INVITE");
			listInnerNotifies.Add("CHAT_2_ClIENT_NOTI");
			listInnerNotifies.Add("NOTICE_UPDATE");
			listInnerNotifies.Add("ADD_SYSTEM_MSG_IN_CHAT");
			listInnerNotifies.Add("CD_COUNT_DONW");
			listInnerNotifies.Add("END_CD_COUNT_DONW");
			listInnerNotifies.Add("FRIEND_INFO_NOTI");
			listInnerNotifies.Add("BACK_ONLINE_NOTI");
			listInnerNotifies.Add("CHAT_INVITE_STATE_CHANGE");
			listInnerNotifies.Add("RESET_GAME_NOTI");
			listInnerNotifies.Add("MY_GANG_DESTORY_NOTI");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("OPEN_CHAT_INVITE"))
			{
				this.m_type = ChatMediator.INVITE;

				GameFunction.showMediator("CHAT_MEDIATOR");
			}
			else if (notification.Name.Equals("MY_GANG_DESTORY_NOTI"))
			{
				// Most handlers drop updates while the window is hidden; initData rebuilds both
				// lists from the stored notices on the next show.
				if (!this.isWindowVisibled())
				{
					return;
				}

				this.m_gangDataList.Clear();
			}
			else if (notification.Name.Equals("CHAT_2_ClIENT_NOTI"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}

				MessageChat msg = (MessageChat)notification.Body;

				// Each list works as a window of 20. With 20 stored, the oldest is removed before
				// the new one is added, so the count stays 20. Messages on other channels are not
				// kept.
				if (msg.channel == 1)
				{
					if (this.m_chatDataList.Count >= 20)
					{
						this.m_chatDataList.RemoveAt(0);
					}

					this.m_chatDataList.Add(msg);

					// The view is refreshed only when the matching tab is the active one.
					if (this.m_view.m_btnWorld.m_noticeSP.visible)
					{
						this.m_view.addChatList(this.m_chatDataList);
					}
				}
				else if (msg.channel == 4)
				{
					if (this.m_gangDataList.Count >= 20)
					{
						this.m_gangDataList.RemoveAt(0);
					}

					this.m_gangDataList.Add(msg);

					if (this.m_view.m_btnGang.m_noticeSP.visible)
					{
						this.m_view.addGangList(this.m_gangDataList);
					}
				}
			}
			else if (notification.Name.Equals("CD_COUNT_DONW"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}

				ClientCDInfo cdInfo = (ClientCDInfo)notification.Body;

				// Only ticks of the chat speaking cooldown update the send button; other cooldown
				// types are ignored.
				if (cdInfo.cdtype != ChatMediator.CHAT_SPEAK_CD_TYPE)
				{
					return;
				}

				this.judgeSendBtn();
			}
			else if (notification.Name.Equals("END_CD_COUNT_DONW"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}

				ClientCDInfo cdInfo = (ClientCDInfo)notification.Body;

				if (cdInfo.cdtype != ChatMediator.CHAT_SPEAK_CD_TYPE)
				{
					return;
				}

				this.judgeSendBtn();
			}
			else if (notification.Name.Equals("RESET_GAME_NOTI"))
			{
				// Runs even when the window is hidden. Besides both lists, it also clears the
				// stored center notices and voice data.
				this.m_chatDataList.Clear();
				this.m_gangDataList.Clear();

				AppCC.instance.uiController.removeAllCenterShowVO();

				AppCC.instance.uiController.removeAllYunYinData();
			}
			else if (notification.Name.Equals("FRIEND_INFO_NOTI"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}

				this.m_view.refreshFriendState();
			}
			else if (notification.Name.Equals("NOTICE_UPDATE"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}

				this.processSysNotice();
			}
			else if (notification.Name.Equals("ADD_SYSTEM_MSG_IN_CHAT"))
			{
				// Not guarded by visibility: the text is wrapped into a notice and sent on as
				// ADD_NOTICE_SHOW.
				string systemMsg = (string)notification.Body;

				this.addSystemOneString(systemMsg);
			}
			else if (notification.Name.Equals("BACK_ONLINE_NOTI"))
			{
				this.sendNotification("START_RECEIVE_CHAT_DO", null, string.Empty);
			}
			else if (notification.Name.Equals("CHAT_INVITE_STATE_CHANGE"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}

				this.m_view.judgeInviteState();
			}
		}

		/// <summary>
		/// Builds a bulletin-type notice stamped with the current local time and placed in chat,
		/// and hands it to the notice system.
		/// </summary>
		private void addSystemOneString(string str)
		{
			CenterNoticeVO vo = new CenterNoticeVO();

			vo.contentChat = str;

			vo.m_localTime = System.DateTime.Now.Ticks;

			vo.localTimeStr = UtilityFunction.getCurHourAndMinStr();

			vo.m_msgType = kClientMsgType.CMT_bulletin;

			vo.showPlace = CenterNoticeVO.SHOW_PLACE_CHAT;

			this.SendNotification("ADD_NOTICE_SHOW", vo);
		}

		/// <summary>
		/// Refreshes the invite and system tabs only when they are the active ones.
		/// </summary>
		protected void processSysNotice()
		{
			if (this.m_view.m_btnInvite.m_noticeSP.visible)
			{
				this.m_view.onInviteMsg();
			}

			if (this.m_view.m_btnSystem.m_noticeSP.visible)
			{
				this.m_view.onSetSystemMsg();
			}
		}

		protected override void doShowWindowInner()
		{
			this.initData();
		}

		/// <summary>
		/// The config entry is looked up once and cached. Value 0 is the required level and value 1
		/// the required VIP level.
		/// </summary>
		protected override void doPrepareWindow()
		{
			if (this.m_chatConfig == null)
			{
				this.m_chatConfig = CDMC.instance.getData(43, 126) as ConstConfigData;
			}

			if (this.m_chatConfig != null)
			{
				this.m_needLv = this.m_chatConfig.getValueBy(0);
				this.m_needVip = this.m_chatConfig.getValueBy(1);
			}

			this.m_view.reset();
		}

		protected override void doHideWindowInner()
		{
			this.m_type = ChatMediator.WORLD;
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();

			this.m_view = null;
		}

		/// <summary>
		/// A missing cooldown entry counts as 0 left. At 0 or below the button is enabled with text
		/// 702; otherwise it is disabled and text 703 shows the remaining time.
		/// </summary>
		private void judgeSendBtn()
		{
			ClientCDInfo cdInfo = AppCC.instance.myPlayerController.getCDInfo(ChatMediator.CHAT_SPEAK_CD_TYPE);

			int lefttime = 0;

			if (cdInfo != null)
			{
				lefttime = cdInfo.lefttime;
			}

			if (lefttime <= 0)
			{
				this.m_view.m_btnSend.isEnabled = true;

				this.m_view.m_btnSend.m_imageLabel.text = LanguageConfig.instance.getCommonString(702);
			}
			else
			{
				this.m_view.m_btnSend.isEnabled = false;

				this.m_view.m_btnSend.m_imageLabel.text = LanguageConfig.instance.getCommonString(703, lefttime);
			}
		}

		/// <summary>
		/// Rebuilds both lists on each show, so updates skipped while hidden are recovered.
		/// </summary>
		protected void initData()
		{
			// 创角流程走完真正进入的时候需要初始化聊天模块的记录显示
			this.m_view.initCreate();

			this.judgeSendBtn();

			this.m_view.judgeInviteState();

			this.m_chatDataList.Clear();
			this.m_gangDataList.Clear();

			int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();

			List<CenterNoticeVO> showChatList = AppCC.instance.uiController.getShowList(CenterNoticeVO.SHOW_PLACE_CHAT);

			// Walks the stored notices from the end and takes at most 20 per channel, then
			// reverses each list. For example, with 25 world notices at indices 0 to 24, entries
			// 24 down to 5 are taken, and the reverse gives 5 to 24, the last 20 in list order.
			for (int i = showChatList.Count - 1; i >= 0; i--)
			{
				CenterNoticeVO vo = showChatList[i];

				if (!vo.m_bChatMsg)
				{
					continue;
				}

				if (vo.m_chatMsg.channel == 1)
				{
					if (this.m_chatDataList.Count >= 20)
					{
						continue;
					}

					this.m_chatDataList.Add(vo.m_chatMsg);
				}
				else if (vo.m_chatMsg.channel == 4)
				{
					// 帮派没有了就不显示
					if (gangID <= 0)
					{
						continue;
					}

					if (this.m_gangDataList.Count >= 20)
					{
						continue;
					}

					this.m_gangDataList.Add(vo.m_chatMsg);
				}
			}

			this.m_chatDataList.Reverse();
			this.m_gangDataList.Reverse();

			// Any m_type other than the four tab ids opens the world tab.
			if (this.m_type == ChatMediator.WORLD)
			{
				this.m_view.onclickWorld();
			}
			else if (this.m_type == ChatMediator.INVITE)
			{
				this.m_view.onclickInvite();
			}
			else if (this.m_type == ChatMediator.SYSTEM)
			{
				this.m_view.onclickSystem();
			}
			else if (this.m_type == ChatMediator.GANG)
			{
				this.m_view.onclickGang();
			}
			else
			{
				this.m_view.onclickWorld();
			}
		}

		public ChatView getChatView()
		{
			return this.m_view;
		}

		/// <summary>
		/// Subscribes the same three controls that removeEvent unsubscribes; keep the two lists
		/// matched.
		/// </summary>
		protected override void addEvent()
		{
			this.m_view.m_btnSend.addListener(this);
			this.m_view.m_btnClose.addListener(this);
			this.m_view.m_LabelSystemContent.addListener(this);
		}

		protected override void removeEvent()
		{
			this.m_view.m_btnSend.removeListener(this);
			this.m_view.m_btnClose.removeListener(this);
			this.m_view.m_LabelSystemContent.removeListener(this);
		}

		/// <summary>
		/// Any message containing '#' skips the unlock check. The check blocks only when both the
		/// VIP level and the role level are below their requirements. With requirements 6 and 1,
		/// level 3 at VIP 0 is blocked, while level 3 at VIP 1 is allowed.
		/// </summary>
		private void sendChat(string msgChat, int channel)
		{
			string msg = msgChat;

			bool loudSpeaker = true;

			if (msg.Contains("#"))
			{
				loudSpeaker = false;
			}

			// 当前聊天功能未开启
			int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
			int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();

			if (vipLevel < this.m_needVip && level < this.m_needLv && loudSpeaker)
			{
				string tipStr = LanguageConfig.instance.getCommonString(2357, m_needLv, m_needVip);

				AppCC.instance.promptController.showPromptGuideBox(tipStr, true, PromptDefine.AudioStyle.Common);

				return;
			}

			// Handled locally: unused assets are unloaded and a collection is forced. Nothing is
			// sent and no cooldown starts.
			if (msg.Equals("#gc"))
			{
				Resources.UnloadUnusedAssets();
				System.GC.Collect();

				return;
			}

			// Sends two world-channel messages and returns before the cooldown is set.
			if (msg.Equals("#opensys"))
			{
				MessageChat msgWriteFileSize = new MessageChat();
				msgWriteFileSize.player_id = GameCommonInfo.MY_UID;
				msgWriteFileSize.name = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getName();
				msgWriteFileSize.channel = 1;
				msgWriteFileSize.msg = "#gm love koa";
				ApplicationFacade.getInstance().SendNotification("CHAT_DO", msgWriteFileSize);

				msgWriteFileSize = new MessageChat();
				msgWriteFileSize.player_id = GameCommonInfo.MY_UID;
				msgWriteFileSize.name = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getName();
				msgWriteFileSize.channel = 1;
				msgWriteFileSize.msg = "#opensys";
				ApplicationFacade.getInstance().SendNotification("CHAT_DO", msgWriteFileSize);

				return;
			}

			// Regular messages carry the local uid and role name on the given channel.
			MessageChat msgObj = new MessageChat();

			msgObj.player_id = GameCommonInfo.MY_UID;

			msgObj.name = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getName();

			msgObj.channel = channel;

			msgObj.msg = msg;

			ApplicationFacade.getInstance().SendNotification("CHAT_DO", msgObj);

			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

			int vipLV = roleData.getVipLevel();

			VipConfigData vipData = ConfigDataManagerCenter.getInstance().getData(56, vipLV) as VipConfigData;

			// Reuses the existing cooldown entry or creates one, sets its remaining time from the
			// chat cooldown of the VIP config for the current VIP level, and registers it.
			// judgeSendBtn then disables the button at once.
			ClientCDInfo cd = AppCC.instance.myPlayerController.getCDInfo(ChatMediator.CHAT_SPEAK_CD_TYPE);

			if (cd == null)
			{
				cd = new ClientCDInfo();
				cd.cdtype = ChatMediator.CHAT_SPEAK_CD_TYPE;
			}

			cd.lefttime = vipData.getChatCD();

			AppCC.instance.myPlayerController.addCDInfo(cd);

			this.judgeSendBtn();
		}

		/// <summary>
		/// Link params have the form role_&lt;id&gt; or uniqueid_&lt;id&gt;; the prefix is cut by
		/// its length and the rest parsed as an int. For example, role_1234 gives 1234. A link to
		/// the local player does nothing.
		/// </summary>
		public void onClickLabelUnderLine(string strParam)
		{
			if (strParam.Contains("role"))
			{
				string roleIdStr = strParam.Substring("role_".Length);

				int charId = int.Parse(roleIdStr);

				if (charId == GameCommonInfo.MY_UID)
				{
					return;
				}

				ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, roleIdStr, null);
			}
			else if (strParam.Contains("uniqueid"))
			{
				string uniqueidStr = strParam.Substring("uniqueid_".Length);

				int uniqueId = int.Parse(uniqueidStr);

				// An unknown notice id does nothing; a found notice is forwarded as a team invite
				// click.
				CenterNoticeVO vo = AppCC.instance.uiController.getCenterVOBy(uniqueId);

				if (vo != null)
				{
					MessageSysMsg sysMsg = vo.m_msg;

					ApplicationFacade.getInstance().SendNotification("CHAT_TEAM_INVATE_CLICK", sysMsg);
				}
			}
		}

		public void onClickPopUpMenu(PopbtnInfo info)
		{
			if (info.m_type == 1)
			{
				RoleUtility.processClickNickName(info);
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (object.Equals(wrapper, this.m_view.m_btnSend))
			{
				string msg = this.m_view.m_chatInputWrapper.getText();

				// Sends on channel 4 when the gang tab is active, otherwise on channel 1. The
				// input is cleared before the empty check, so sending empty text only clears the
				// field.
				int channel = 1;

				if (this.m_view.m_btnGang.m_noticeSP.visible)
				{
					channel = 4;
				}

				this.m_view.m_chatInputWrapper.setText(string.Empty);

				if (msg.Equals(string.Empty))
				{
					return;
				}

				this.sendChat(msg, channel);
			}
			else if (object.Equals(wrapper, this.m_view.m_btnClose))
			{
				this.hideWindow(false);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
