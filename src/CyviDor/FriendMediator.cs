/*
 * Mediates the full-screen friend window by subscribing to friend, chat, online-state, cooldown
 * and log notifications and forwarding each one to the view, mostly only while the window is
 * visible. A recent-talk notification stores a character id and then either re-runs initData or
 * opens this mediator, so that doShowWindowInner runs initData, selects the chat tab for that
 * character and clears the stored id. The close, send and delete buttons are wired in addEvent and
 * unwired in removeEvent. Deleting goes through a confirmation prompt whose Ok response reads the
 * target id from the delete button's parameter.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using com.bridano.v2.chat;
using com.bridano.v2.character;
using com.bridano.v2.social;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	internal class FriendMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
	{
		private FriendView m_view;

		/// <summary>
		/// Character from the last recent-talk notification; zero means none is pending, and
		/// initData sets it back to zero once it has been used.
		/// </summary>
		private int m_newTalkInfoChar;

		private bool m_bShowFlower;

		/// <summary>
		/// Registers under the name "FriendMediator", the same name the recent-talk branch passes
		/// to showMediator to open this window.
		/// </summary>
		public FriendMediator() : base("FriendMediator", "FriendPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0f, false, true, false)
		{
		}

		protected override void doInitUIs(GameObject view)
		{
			this.m_view = view.GetComponent<FriendView>();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("FRIEND_INFO_NOTI");
			listInnerNotifies.Add("RECENT_TALK_NOTI");
			listInnerNotifies.Add("PRIVATE_CHAT_2_ClIENT_NOTI");
			listInnerNotifies.Add("ONLINE_STATE_NOTI");
			listInnerNotifies.Add("ADD_ONE_RECENT_TALK_CHAR_NOTI");
			listInnerNotifies.Add("CD_COUNT_DONW");
			listInnerNotifies.Add("END_CD_COUNT_DONW");
			listInnerNotifies.Add("FRIEND_LOG_NOTI");
		}

		/// <summary>
		/// Every branch except recent-talk returns early while the window is hidden, so those
		/// updates are not applied until the next show runs initData.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name == "FRIEND_INFO_NOTI")
			{
				if (!base.isWindowVisibled())
				{
					return;
				}
				this.m_view.setFriendList();
				this.m_view.refreshBtnState();
			}
			else if (notification.Name == "FRIEND_LOG_NOTI")
			{
				if (!base.isWindowVisibled())
				{
					return;
				}
				this.m_view.setLogState();
			}
			else if (notification.Name == "RECENT_TALK_NOTI")
			{
				if (!base.isWindowVisibled())
				{
					return;
				}
				this.m_view.getOnlineState();
			}
			else if (notification.Name.Equals("CD_COUNT_DONW") || notification.Name.Equals("END_CD_COUNT_DONW"))
			{
				if (!base.isWindowVisibled())
				{
					return;
				}
				ClientCDInfo clientCDInfo = (ClientCDInfo)notification.Body;
				// Only cooldown type 1000 refreshes the send button; ticks of other types are
				// ignored.
				if (clientCDInfo.cdtype != 1000)
				{
					return;
				}
				this.judgeSendBtn();
			}
			else if (notification.Name == "ONLINE_STATE_NOTI")
			{
				if (!base.isWindowVisibled())
				{
					return;
				}
				this.m_view.setFriendList();
			}
			else if (notification.Name == "PRIVATE_CHAT_2_ClIENT_NOTI")
			{
				if (!base.isWindowVisibled())
				{
					return;
				}
				MessageChat messageChat = (MessageChat)notification.Body;
				// For the player's own outgoing message the peer is dst_charid, and for an
				// incoming message addressed to the player it is player_id. A peer that matches
				// the selected chat character refreshes the chat; any other peer only refreshes
				// the new-message markers. Example: a message from character 42 while 42 is
				// selected calls setChatDate(42).
				if (messageChat.player_idSpecified && messageChat.player_id == GameCommonInfo.MY_UID)
				{
					if (messageChat.dst_charid == this.m_view.m_curSelectCharID)
					{
						this.m_view.setChatDate(messageChat.dst_charid);
					}
					else
					{
						this.m_view.refreshNewMsgState();
					}
				}
				else if (messageChat.dst_charidSpecified && messageChat.dst_charid == GameCommonInfo.MY_UID)
				{
					if (messageChat.player_id == this.m_view.m_curSelectCharID)
					{
						this.m_view.setChatDate(messageChat.player_id);
					}
					else
					{
						this.m_view.refreshNewMsgState();
					}
				}
			}
			else if (notification.Name == "ADD_ONE_RECENT_TALK_CHAR_NOTI")
			{
				// The id is stored first so that initData, whether run directly or through
				// doShowWindowInner after showMediator, can select that character.
				this.m_newTalkInfoChar = ((ClientRecentTalkInfo)notification.Body).charid;
				if (base.isWindowVisibled())
				{
					this.initData();
				}
				else
				{
					GameFunction.showMediator("FriendMediator");
				}
			}
		}

		private void judgeSendBtn()
		{
			this.m_view.judgeRefreshBtn();
		}

		protected override void doPrepareWindow()
		{
			this.m_view.initCreate();
			this.m_view.reset();
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			this.m_view = null;
		}

		protected override void doShowWindowInner()
		{
			this.initData();
			this.SendNotification("OPEN_FRIEND");
		}

		/// <summary>
		/// A pending character becomes current and selects tab 0; otherwise tab 1 is selected. Both
		/// paths then refresh the new-message toggle, the send button and the log state.
		/// </summary>
		protected void initData()
		{
			if (this.m_newTalkInfoChar > 0)
			{
				this.m_view.setCurCharID(this.m_newTalkInfoChar);
				this.m_newTalkInfoChar = 0;
				this.m_view.selectTabBtn(0);
			}
			else
			{
				this.m_view.selectTabBtn(1);
			}
			this.m_view.setToggleNewMsg();
			this.judgeSendBtn();
			this.m_view.setLogState();
		}

		protected override void addEvent()
		{
			this.m_view.m_btnClose.addListener(this);
			this.m_view.m_btnSend.addListener(this);
			this.m_view.m_btnDelFriend.addListener(this);
		}

		protected override void removeEvent()
		{
			this.m_view.m_btnClose.removeListener(this);
			this.m_view.m_btnSend.removeListener(this);
			this.m_view.m_btnDelFriend.removeListener(this);
		}

		protected override void doHideWindowInner()
		{
			this.SendNotification("CLOSE_FRIEND");
		}

		/// <summary>
		/// param is the tag passed to showPromptMessageBox; only Ok on the "delete" tag deletes,
		/// and it uses the id held as the delete button's parameter.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string promptTag = (string)param;
				if (promptTag.Equals("delete"))
				{
					int charid = (int)this.m_view.m_btnDelFriend.getParam();
					RoleUtility.deleteFriend(charid);
				}
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper == this.m_view.m_btnClose)
			{
				base.hideWindow(false);
			}
			else if (wrapper.Equals(this.m_view.m_btnSend))
			{
				// The input is cleared before the empty check, so an empty send leaves the field
				// empty and sends nothing.
				string chatText = this.m_view.m_chatInputWrapper.getText();
				this.m_view.m_chatInputWrapper.setText(string.Empty);
				if (chatText.Equals(string.Empty))
				{
					return;
				}
				this.sendChat(chatText);
			}
			else if (wrapper.Equals(this.m_view.m_btnDelFriend))
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(639, new object[0]), string.Empty, "delete", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
		}

		/// <summary>
		/// An offline target shows prompt 175 and nothing is sent; otherwise a channel 2 message
		/// from the player to the current character is built and passed on through the CHAT_DO
		/// notification.
		/// </summary>
		private void sendChat(string msgChat)
		{
			if (!ApplicationControllerCenter.getInstance().friendController.isCharOnLine(this.m_view.getCurCharID()))
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(175, new object[0]), true, PromptDefine.AudioStyle.Common);
				return;
			}
			MessageChat messageChat = new MessageChat();
			messageChat.player_id = GameCommonInfo.MY_UID;
			messageChat.name = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getName();
			messageChat.channel = 2;
			messageChat.msg = msgChat;
			messageChat.dst_charid = this.m_view.getCurCharID();
			ApplicationFacade.getInstance().SendNotification("CHAT_DO", messageChat);
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
