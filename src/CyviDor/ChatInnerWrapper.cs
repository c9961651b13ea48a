/*
 * Renders one chat row, either a player chat message through setDetails or an invite notice
 * through setSystemMsg. Each setter first calls reset, then fills the name, time, head sprite and
 * VIP number, and places a bordered content bubble taken from the PrefabPoolManager title pool.
 * The bubble is kept between calls and reused or swapped according to the border id stored as its
 * param. Clicks route here after onInitWrapper registers this object on the buttons. The row
 * button opens a player popup, the voice button plays the uid stored in its param, and the accept
 * button dispatches a notification chosen by the notice's message type.
 */
namespace CyviDor
{
	using System;
	using com.bridano.v2.chat;
	using PureMVC.Interfaces;
	using UnityEngine;

	public class ChatInnerWrapper : UIWrapper, IUIButtonWrapperEventListener, IPopupEventListener
	{
		public UIWrapper m_orgianContain;
		public UILabelWrapper m_nameTxt;
		public UILabelWrapper m_contentTxt;
		public UILabelWrapper m_timeTxt;
		public UISpriteWrapper m_headSP;
		public UISpriteWrapper m_bgSP;
		public AnimationNumberWrapper m_vipWrapper;
		public UIImageButtonWrapper m_btn;
		public UIImageButtonWrapper m_btnAccept;
		public UIImageButtonWrapper m_btnYuYin;
		public UISpriteWrapper m_stateSP;
		public Transform m_contentTran;
		/// <summary>
		/// Pooled bubble whose param holds the border id it was requested with; setDetails compares
		/// that id with the incoming message to decide whether to keep it or return it to the pool.
		/// </summary>
		private UIBackgroundLabelWrapperEx m_contentWrapper;
		public UISpriteWrapper m_labaSP;
		[HideInInspector]
		public int m_charID;
		/// <summary>
		/// Height of one printed text line: a threshold for choosing a one-line or two-line
		/// background, and the unit that background height is built from.
		/// </summary>
		public int oneColomHeight;
		public int maxChatTxtWidth;
		public int maxInviteTxtWidth;
		/// <summary>
		/// Minimum bubble length passed to setChatContent by both setters.
		/// </summary>
		public int m_minLenght = 320;
		/// <summary>
		/// Voice button widths picked by setVoiceBgWidth from the recorded duration.
		/// </summary>
		public int m_shotVoiceWidth = 100;
		public int m_normalVoiceWidth = 120;
		public int m_longVoiceWidth = 150;
		protected MessageChat m_msg;

		/// <summary>
		/// Releases each child wrapper through UIWrapperHelper and nulls the field after it, so
		/// this row holds no reference to a disposed child.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(this.m_contentWrapper, false, destroy, true);
			this.m_contentWrapper = null;

			UIWrapperHelper.instance.dispose(this.m_btnYuYin, false, destroy, true);
			this.m_btnYuYin = null;

			UIWrapperHelper.instance.dispose(this.m_stateSP, false, destroy, true);
			this.m_stateSP = null;

			UIWrapperHelper.instance.dispose(this.m_btnAccept, false, destroy, true);
			this.m_btnAccept = null;

			UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
			this.m_nameTxt = null;

			UIWrapperHelper.instance.dispose(this.m_labaSP, false, destroy, true);
			this.m_labaSP = null;

			UIWrapperHelper.instance.dispose(this.m_contentTxt, false, destroy, true);
			this.m_contentTxt = null;

			UIWrapperHelper.instance.dispose(this.m_timeTxt, false, destroy, true);
			this.m_timeTxt = null;

			UIWrapperHelper.instance.dispose(this.m_headSP, false, destroy, true);
			this.m_headSP = null;

			UIWrapperHelper.instance.dispose(this.m_bgSP, false, destroy, true);
			this.m_bgSP = null;

			UIWrapperHelper.instance.dispose(this.m_vipWrapper, false, destroy, true);
			this.m_vipWrapper = null;

			UIWrapperHelper.instance.dispose(this.m_btn, false, destroy, true);
			this.m_btn = null;

			UIWrapperHelper.instance.dispose(this.m_btn, false, destroy, true);
			this.m_btn = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();

			// m_btn is dereferenced without a check, so it must be assigned; the accept and voice
			// buttons are optional and are only subscribed when present.
			this.m_btn.addListener(this);

			if (this.m_btnAccept != null)
			{
				this.m_btnAccept.addListener(this);
			}

			if (this.m_btnYuYin != null)
			{
				this.m_btnYuYin.addListener(this);
			}
		}

		/// <summary>
		/// Popup selections come back here because this row passes itself as listener; only entries
		/// of type 1 are acted on.
		/// </summary>
		public void onClickPopUpMenu(PopbtnInfo info)
		{
			if (info.m_type == 1)
			{
				RoleUtility.processClickNickName(info);
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (object.Equals(wrapper, this.m_btn))
			{
				// 自己
				if (this.m_charID == GameCommonInfo.MY_UID)
				{
					return;
				}

				// Outside the city state the click is dropped with no prompt, unlike the accept
				// button.
				bool inCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);

				// 战斗中
				if (!inCity)
				{
					return;
				}

				// Popup type 1 keyed by the row's player id as a string; the chosen entry returns
				// through onClickPopUpMenu.
				ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, this.m_charID.ToString(), null);
			}
			else if (object.Equals(wrapper, this.m_btnYuYin))
			{
				// The param is the uid that setDetails stored from msg.param1.
				string uid = (string)this.m_btnYuYin.getParam();
				
				Debug.Log("play Voice Inside:" + uid);
				RongyunFactory.rongyunHelper.PlayVoice(uid);
			}
			else if (object.Equals(wrapper, this.m_btnAccept))
			{
				bool inCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);

				// 战斗中
				if (!inCity)
				{
					// Accepting outside the city shows a prompt instead of silently returning.
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1880), true, PromptDefine.AudioStyle.Common);

					return;
				}


				// setSystemMsg stores the whole notice as this button's param; a null param ends
				// the click.
				CenterNoticeVO vo = (CenterNoticeVO)this.m_btnAccept.getParam();

				if (vo == null)
				{
					return;
				}

				// 组队
				if (vo.m_msgType == kClientMsgType.CMT_ASKTEAM)
				{
					// A team invite sent by the local player is refused with a prompt rather than
					// forwarded to the team handler.
					if (vo.m_msg.charid == GameCommonInfo.MY_UID)
					{
						AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(486, true), false, PromptDefine.AudioStyle.Common);

						return;
					}

					MessageSysMsg sysMsg = vo.m_msg;

					ApplicationFacade.getInstance().SendNotification("CHAT_TEAM_INVATE_CLICK", sysMsg);
				}
				else if (vo.m_msgType == kClientMsgType.CMT_GANG_FRIGHT_INVATE)
				{
					// The gang invite forwards only the sender's char id, not the whole system
					// message.
					MessageSysMsg sysMsg = vo.m_msg;

					ApplicationFacade.getInstance().SendNotification("AGREE_JOIN_CARGO_APPLY_DO", sysMsg.charid);
				}
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		/// <summary>
		/// Puts the optional parts back to their default state so nothing set by a previous setter
		/// call carries over: VIP number, laba sprite and voice button hidden, head sprite shown.
		/// </summary>
		public void reset()
		{
			this.m_vipWrapper.hide();

			if (this.m_labaSP != null)
			{
				this.m_labaSP.hide();
			}

			this.m_headSP.show();

			if (this.m_btnYuYin != null)
			{
				this.m_btnYuYin.hide();
			}
		}

		/// <summary>
		/// Does nothing when m_stateSP is not assigned; an empty icon name from RoleUtility hides
		/// the sprite, and any other name is applied and shown.
		/// </summary>
		public void updateFriendState()
		{
			if (this.m_stateSP != null)
			{
				string spriteName = RoleUtility.getNameIconSpriteName(this.m_charID);

				if (!spriteName.Equals(string.Empty))
				{
					this.m_stateSP.spriteName = spriteName;

					this.m_stateSP.show();
				}
				else
				{
					this.m_stateSP.hide();
				}
			}
		}

		/// <summary>
		/// Only invite notices (m_bInvite) are drawn; for any other notice the row is just reset.
		/// Text width is capped by maxInviteTxtWidth instead of maxChatTxtWidth.
		/// </summary>
		public void setSystemMsg(CenterNoticeVO centerVO)
		{
			this.reset();

			MessageSysMsg msg = centerVO.m_msg;

			if (centerVO.m_bInvite)
			{
				int charType = msg.charid;
				this.m_charID = charType;
				string nameStr = GameFunction.getServerMergeName(msg.name, charType, -1);

				string showTime = centerVO.localTimeStr;

				int career = centerVO.career;

				this.m_headSP.spriteName = RoleData.getCareerHeadStr(career);

				this.updateFriendState();

				this.m_timeTxt.text = showTime;
				this.m_vipWrapper.setNum(centerVO.vip, centerVO.vip);

				if (centerVO.vip > 0)
				{
					this.m_vipWrapper.show();
				}

				this.m_timeTxt.text = showTime;
				this.m_nameTxt.text = nameStr;

				// A bubble is requested only when none is held; an existing one is reused here
				// whatever border id it was made for.
				if (this.m_contentWrapper == null)
				{
					this.m_contentWrapper = PrefabPoolManager.instance.title.requestUI(msg.chat_border);
				}

				if (this.m_contentWrapper == null)
				{
					// With no prefab for this border the error is logged and the row keeps only
					// its plain content text.
					Debug.LogError("Miss chat_border:" + msg.chat_border);
				}
				else
				{
					// Recording the border id lets a later setDetails detect a border change.
					this.m_contentWrapper.setParam(msg.chat_border);

					// Reparents the pooled object under m_contentTran and resets its scale and
					// position so it sits at the container origin whatever transform it had in the
					// pool.
					this.m_contentWrapper.transform.parent = this.m_contentTran;
					this.m_contentWrapper.transform.localScale = Vector3.one;
					this.m_contentWrapper.transform.localPosition = Vector3.zero;

					// 背景大小设置
					this.m_contentWrapper.setChatContent(centerVO.contentChat, this.oneColomHeight, this.maxInviteTxtWidth, this.m_minLenght);
				}

				if (this.m_orgianContain != null)
				{
					this.m_orgianContain.hide();
				}

				this.m_contentTxt.text = centerVO.contentChat;

				this.m_btnAccept.m_imageLabel.text = centerVO.m_btnName;
				this.m_btnAccept.setParam(centerVO);

				this.m_btnAccept.show();

				// The accept button is shown first and then hidden again for the local player's
				// own invite.
				if (charType == GameCommonInfo.MY_UID)
				{
					this.m_btnAccept.hide();
				}



				this.m_contentTxt.text = centerVO.contentChat;
			}
		}

		/// <summary>
		/// Chooses the voice button width from the stored recording length. For example, duration 3
		/// gives 100, 8 gives 120 and 12 gives 150, since 5 and 10 fall in the lower band. With no
		/// stored data it keeps the short width.
		/// </summary>
		private void setVoiceBgWidth(string uid)
		{
			int width = this.m_shotVoiceWidth;

			RongyunMessage yunMsg = AppCC.instance.uiController.getYunYinData(uid);

			if (yunMsg != null)
			{
				if (yunMsg.nDuration <= 5)
				{
					width = this.m_shotVoiceWidth;
				}
				else if (yunMsg.nDuration > 5 && yunMsg.nDuration <= 10)
				{
					width = this.m_normalVoiceWidth;
				}
				else
				{
					width = this.m_longVoiceWidth;
				}
			}

			this.m_btnYuYin.m_btnIconSP.width = width;
		}

		/// <summary>
		/// Fills the row from a player chat message. msg.chat_border is written back to 0 when
		/// negative, so the caller's message object is changed.
		/// </summary>
		public void setDetails(MessageChat msg)
		{
			this.reset();

			int charType = msg.player_id;

			this.m_msg = msg;

			this.m_charID = charType;

			string nameStr = GameFunction.getServerMergeName(msg.name, charType, -1);

			int vipLevel = msg.chartype;

			string showTime = UtilityFunction.getDataHM(msg.chat_date);

			string content = msg.msg;

			this.m_headSP.spriteName = RoleData.getCareerHeadStr(msg.modelid);

			this.m_vipWrapper.setNum(msg.viplevel, msg.viplevel);

			if (msg.viplevel > 0)
			{
				this.m_vipWrapper.show();
			}

			this.m_timeTxt.text = showTime;

			bool laba = false;

			// Gang members get the gang-tagged name string. A gang member with modelid 0 shows the
			// laba sprite instead of the head, when that sprite exists.
			if (msg.gangid > 0)
			{
				string gangName = ConfigDataManagerCenter.getServerMergeGangName(msg.gangname, (int)msg.gangid, -1);
				this.m_nameTxt.text = LanguageConfig.instance.getCommonString(1752, nameStr, gangName);

				if (msg.modelid == 0 && this.m_labaSP != null)
				{
					laba = true;

					this.m_headSP.hide();
					this.m_labaSP.show();
				}
			}
			else
			{
				this.m_nameTxt.text = LanguageConfig.instance.getCommonString(1753, nameStr);
			}

			this.m_nameTxt.text = nameStr;

			if (laba)
			{
				this.m_headSP.hide();
				this.m_labaSP.show();
			}

			this.m_contentTxt.text = content;

			// The held bubble is kept only when its stored border equals the message's border;
			// otherwise it goes back to the pool. For example, holding border 2 while the message
			// has 3 recycles it and requests 3.
			if (this.m_contentWrapper != null)
			{
				int curFrameName = (int)this.m_contentWrapper.getParam();

				if (curFrameName != msg.chat_border)
				{
					PrefabPoolManager.instance.title.recycleUI(this.m_contentWrapper);
					this.m_contentWrapper = null;
				}
			}

			// The clamp runs after the comparison. Holding border 0 while the message has -1
			// therefore recycles the bubble and then requests border 0 again.
			if (msg.chat_border < 0)
			{
				msg.chat_border = 0;
			}

			if (this.m_contentWrapper == null)
			{
				this.m_contentWrapper = PrefabPoolManager.instance.title.requestUI(msg.chat_border);
			}

			if (this.m_contentWrapper == null)
			{
				Debug.LogError("Miss chat_border:" + msg.chat_border);
			}
			else
			{
				this.m_contentWrapper.setParam(msg.chat_border);

				this.m_contentWrapper.transform.parent = this.m_contentTran;
				this.m_contentWrapper.transform.localScale = Vector3.one;
				this.m_contentWrapper.transform.localPosition = Vector3.zero;

				// 背景大小设置
				this.m_contentWrapper.setChatContent(content, this.oneColomHeight, this.maxChatTxtWidth, this.m_minLenght);
			}

			// Voice messages hide the bubble and show the voice button. msg.param1 is its playback
			// uid and its width key, the message text is its label, and the own and other sprite
			// pairs are chosen by comparing the sender with MY_UID.
			if (msg.innerchannel == CenterNoticeVO.YU_YIN_INNER_CHANNEL)
			{
				if (this.m_contentWrapper != null)
				{
					this.m_contentWrapper.hide();
				}

				if (this.m_btnYuYin != null)
				{
					this.m_btnYuYin.show();

					this.m_btnYuYin.setParam(msg.param1);

					this.setVoiceBgWidth(msg.param1);

					this.m_btnYuYin.m_imageLabel.text = msg.msg;

					if (charType == GameCommonInfo.MY_UID)
					{
						this.m_btnYuYin.m_btnIconSP.spriteName = "chat_mygreen";

						this.m_btnYuYin.m_noticeSP.spriteName = "chat_mypoint";
					}
					else
					{
						this.m_btnYuYin.m_btnIconSP.spriteName = "chat_other";

						this.m_btnYuYin.m_noticeSP.spriteName = "chat_otherpoint";
					}
				}
			}
			else
			{
				if (this.m_btnYuYin != null)
				{
					this.m_btnYuYin.hide();
				}

				if (this.m_contentWrapper != null)
				{
					this.m_contentWrapper.show();
				}
			}

			if (this.m_orgianContain != null)
			{
				this.m_orgianContain.hide();
			}

			// Background width is the printed text width plus 8 on each side, with a floor of 230.
			// Text 300 wide gives 316, and text 150 wide gives 166, raised to 230.
			float textWidth = this.m_contentTxt.printedSize.x;
			float textHeight = this.m_contentTxt.printedSize.y;

			int bgWidth = (int)textWidth + 2 * 8;
			int bgHeight = 10;

			if (bgWidth < 230)
			{
				bgWidth = 230;
			}
			// The width is assigned only when it differs from the current one.
			if (this.m_bgSP.width != bgWidth)
			{
				this.m_bgSP.width = bgWidth;
			}

			// Any printed height above one line gives the two-line height. With oneColomHeight 24,
			// that is 58 against 34.
			if (textHeight > this.oneColomHeight)
			{
				this.m_bgSP.height = this.oneColomHeight * 2 + bgHeight;
			}
			else
			{
				this.m_bgSP.height = this.oneColomHeight + bgHeight;
			}

			// Runs last, after m_charID has been set for this message.
			this.updateFriendState();
		}
	}
}
