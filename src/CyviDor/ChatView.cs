/*
 * Drives a tabbed chat window: button clicks switch between the world, gang, invite, system and
 * KeFu views by showing each tab button's m_noticeSP for the selected tab and hiding it on the
 * others, showing one content area, then refilling that area from ChatMediator lists or from the
 * UI controller's notice list. initCreate must run once before any list is filled, since the fill
 * methods write into fixed pools of ChatInnerWrapper items that it builds. m_curYuYinChannel keeps
 * a number per selected tab and is sent with the voice-window notification when the speaker is
 * pressed. System text is only appended while the system tab's m_noticeSP is visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.chat;


 
 namespace CyviDor
{
	/**
	 * ChatView
	 */
	public class ChatView : UIWindowWrapper, IUIButtonWrapperEventListener, IUITextInputWrapperEventListener, IUIPressWrapperEventListener
	{
		/// <summary>
		/// Pool sizes for the chat, gang and invite grids built in initCreate; MAX_NOTICE_NUM caps
		/// how many system notices onSetSystemMsg gathers.
		/// </summary>
		public const int MAX_CHAT_NUM = 20;
		public const int MAX_GANG_NUM = 20;
		public const int MAX_NOTICE_NUM = 15;
		public const int MAX_INVITE_NUM = 15;
		public const int MAX_BAND_NUM = 20;
		public const  int TYPE_CHAT_NUM = 1;
		public const  int TYPE_GANG_NUM = 2;
		public const  int TYPE_NOTICE_NUM = 3;
		public const  int TYPE_INVITE_NUM = 4;
		public const  int TYPE_BAND_NUM = 5;
		
		public UIWrapper m_chatContainer;
		public UIImageButtonWrapper m_btnSend;
		public UIPressWrapper m_speaker;
		public UITextInputWrapper m_chatInputWrapper;
		public TextFieldWrapper m_canNotTxt;
		
		public UIScrollItemGridWrapper m_MyGrid ;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Pooled item views for m_MyGrid, created in initCreate so that list index i matches grid
		/// item i.
		/// </summary>
		protected List<ChatInnerWrapper> m_mySelectList;
		
		
		public UIScrollItemGridWrapper m_gangGrid ;
		public UIScrollViewWrapper m_gangScrollWrapper;
		protected List<ChatInnerWrapper> m_gangSelectList;

		
		public UIScrollLabelWrapper m_LabelSystemContent;
		
		public UIScrollItemGridWrapper m_InviteMyGrid ;
		public UIScrollViewWrapper m_InviteScrollWrapper;
		protected List<ChatInnerWrapper> m_InviteMySelectList;
		
		public UILabelWrapper m_keFuTxt;
		
		public UIImageButtonWrapper m_btnClose;
		public UIButtonWrapper m_btnWorld;
		public UIButtonWrapper m_btnSystem;
		public UIButtonWrapper m_btnInvite;
		public UIButtonWrapper m_btnGang;
		public UIButtonWrapper m_btnKeFu;
		
		public UIButtonWrapper m_btnLaba;
		public ChatMediator m_mediator;
		/// <summary>
		/// Number sent with the SHOW_VOICE_WIN notification; the world, gang, invite and system tab
		/// clicks and reset set it to 4, 3 or 0, while onclickKeFu leaves the previous value.
		/// </summary>
		private int	m_curYuYinChannel;
		
		/// <summary>
		/// Reused buffer of non-chat, non-invite notices, collected by onSetSystemMsg walking the
		/// notice list from its end.
		/// </summary>
		private List<CenterNoticeVO> newestList;
		
		public ChatView()
		{
		}
		/// <summary>
		/// Releases each wrapper and item list through UIWrapperHelper with the same destroy flag,
		/// then nulls the field; m_mediator is only dropped, not disposed.
		/// </summary>
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			
			UIWrapperHelper.instance.dispose(m_mySelectList,false, destroy);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_InviteMySelectList,false, destroy);
			m_InviteMySelectList = null;
			
			UIWrapperHelper.instance.dispose(m_InviteMyGrid,false, destroy);
			m_InviteMyGrid = null;
			UIWrapperHelper.instance.dispose(m_InviteScrollWrapper,false, destroy);
			m_InviteScrollWrapper = null;
			
			
			UIWrapperHelper.instance.dispose(m_chatContainer,false, destroy);
			m_chatContainer = null;
			UIWrapperHelper.instance.dispose(m_btnSend,false, destroy);
			m_btnSend = null;
			UIWrapperHelper.instance.dispose(m_chatInputWrapper,false, destroy);
			m_chatInputWrapper = null;
			UIWrapperHelper.instance.dispose(m_canNotTxt,false, destroy);
			m_canNotTxt = null;
			
			UIWrapperHelper.instance.dispose(m_MyGrid,false, destroy);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper,false, destroy);
			m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose(m_LabelSystemContent,false, destroy);
			m_LabelSystemContent = null;
			
			UIWrapperHelper.instance.dispose(m_btnClose,false, destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_btnWorld,false, destroy);
			m_btnWorld = null;
			UIWrapperHelper.instance.dispose(m_btnSystem,false, destroy);
			m_btnSystem = null;
			UIWrapperHelper.instance.dispose(m_btnKeFu,false, destroy);
			m_btnKeFu = null;
			
			UIWrapperHelper.instance.dispose(m_btnInvite,false, destroy);
			m_btnInvite = null;
			UIWrapperHelper.instance.dispose(m_btnGang,false, destroy);
			m_btnGang = null;
			UIWrapperHelper.instance.dispose(m_gangGrid,false, destroy);
			m_gangGrid = null;
			UIWrapperHelper.instance.dispose(m_gangScrollWrapper,false, destroy);
			m_gangScrollWrapper = null;
			
			UIWrapperHelper.instance.dispose(m_gangSelectList,false, destroy);
			m_gangSelectList = null;
			
			UIWrapperHelper.instance.dispose(m_keFuTxt,false, destroy);
			m_keFuTxt = null;
			
			UIWrapperHelper.instance.dispose(m_btnLaba,false, destroy);
			m_btnLaba = null;
			
			
			m_mediator = null;
		}
		
		/// <summary>
		/// Builds the item pools once, because the null check on m_mySelectList makes repeat calls
		/// return early. Each loop creates a grid item, keeps its ChatInnerWrapper and activates
		/// it, so pool index i matches grid item i. The add methods rely on this when they call
		/// activeItemAt(nIndex).
		/// </summary>
		public void initCreate()
		{
			if(null != m_mySelectList)
				return;
			
			m_mySelectList = new List<ChatInnerWrapper>();
			for(int i = 0; i < MAX_CHAT_NUM; i++)
			{
				ChatInnerWrapper qWrapper = null;
				GameObject wrapper = null;
				wrapper = m_MyGrid.createItem();
				qWrapper = wrapper.GetComponent<ChatInnerWrapper>();
				m_MyGrid.activeItemAt(i);
				m_mySelectList.Add(qWrapper);
			}
			// Re-lays out the grid once all its items exist.
			m_MyGrid.resetPosition();
			
			
			
			m_gangSelectList = new List<ChatInnerWrapper>();
			for(int i = 0; i < MAX_GANG_NUM; i++)
			{
				ChatInnerWrapper qWrapper = null;
				GameObject wrapper = null;
				wrapper = m_gangGrid.createItem();
				qWrapper = wrapper.GetComponent<ChatInnerWrapper>();
				m_gangGrid.activeItemAt(i);
				m_gangSelectList.Add(qWrapper);
			}
			m_gangGrid.resetPosition();
			
			m_InviteMySelectList = new List<ChatInnerWrapper>();
			for(int i = 0; i < MAX_INVITE_NUM; i++)
			{
				ChatInnerWrapper qWrapper = null;
				GameObject wrapper = null;
				wrapper = m_InviteMyGrid.createItem();
				qWrapper = wrapper.GetComponent<ChatInnerWrapper>();
				m_InviteMyGrid.activeItemAt(i);
				m_InviteMySelectList.Add(qWrapper);
			}
			m_InviteMyGrid.resetPosition();
		}
		
		/// <summary>
		/// Registers this view on every tab button, the input and the speaker so clicks and presses
		/// reach the handlers below.
		/// </summary>
		protected override void onInitWrapper ()
		{	
			m_btnLaba.addListener(this);
			
			m_chatInputWrapper.addListener(this);
			m_chatInputWrapper.setSelect(false);
			m_btnWorld.addListener(this);
			m_btnSystem.addListener(this);
			
			m_btnInvite.addListener(this);
			m_btnGang.addListener(this);
			m_btnKeFu.addListener(this);
			
			m_speaker.addListener(this);	
			
			m_keFuTxt.text = GameCommonInfo.GM_INFO;
		}
		
		#region IUITextInputWrapperEventListener implementation
		public void onUITextInputWrapperChange (IUITextInputWrapper wrapper, string text)
		{
			
		}
		public void onUITextInputWrapperSubmit (IUITextInputWrapper wrapper, string text)
		{
		}
		#endregion

		/// <summary>
		/// Restores the default world-tab state without refilling the list; onclickWorld sets the
		/// same state and also reloads the chat data.
		/// </summary>
		public void reset()
		{
			m_btnWorld.m_noticeSP.show();
			
			m_btnSystem.m_noticeSP.hide();
			m_btnInvite.m_noticeSP.hide();
			m_btnGang.m_noticeSP.hide();
			m_btnKeFu.m_noticeSP.hide();
			
			m_curYuYinChannel = 4;
			m_ScrollWrapper.show();
			m_LabelSystemContent.hide();
			
			m_InviteScrollWrapper.hide();
			m_gangScrollWrapper.hide();
			
			m_keFuTxt.hide();
			
			m_chatInputWrapper.show();
			m_canNotTxt.hide();
		}
		
		
		public void refreshFriendState()
		{
			// Only shown items are updated, since pooled items past the last message stay
			// inactive.
			foreach(ChatInnerWrapper innerWrapper in m_mySelectList)
			{
				if(!innerWrapper.visible)
					continue;
				if(innerWrapper.m_charID == GameCommonInfo.MY_UID)	//不刷新自己的在线状态
					continue;
				innerWrapper.updateFriendState();
			}
			
		}
		
		/// <summary>
		/// Hides all gang items, then fills the pool from the start, so message n goes to item n
		/// and is activated. Messages beyond the pool are dropped; for example, 25 messages show
		/// only the first 20. It then scrolls so the last shown item is visible.
		/// </summary>
		public void addGangList(List<MessageChat> chatList)
		{
			m_gangGrid.deactiveItems();
			int nIndex = 0;
			
			foreach(MessageChat chat in chatList)
			{
				if(nIndex >= this.m_gangSelectList.Count)
					break;
				ChatInnerWrapper wrapper = m_gangSelectList[nIndex];
				wrapper.setDetails(chat);
				m_gangGrid.activeItemAt(nIndex);
				nIndex++;
			}
			
			m_gangScrollWrapper.scrollToBottom(true);
		}
		
		/// <summary>
		/// Same pooled fill as addGangList, applied to world chat: with 25 messages, the last 5 are
		/// not shown.
		/// </summary>
		public void addChatList(List<MessageChat> chatList)
		{
			m_MyGrid.deactiveItems();
			int nIndex = 0;
			foreach(MessageChat chat in chatList)
			{
				if(nIndex >= this.m_mySelectList.Count)
					break;
				ChatInnerWrapper wrapper = m_mySelectList[nIndex];
				wrapper.setDetails(chat);
				m_MyGrid.activeItemAt(nIndex);
				nIndex ++;
			}
			
			m_ScrollWrapper.scrollToBottom(true);
			
		}
		
		/// <summary>
		/// Does nothing unless the system tab's m_noticeSP is visible, which happens only after
		/// onclickSystem. That method shows the sprite before calling onSetSystemMsg for this
		/// reason.
		/// </summary>
		public void addOneSystemMsg(string systemMsg,string localStr,int msgType = 0,bool needSysTitle = true)
		{
			if(!m_btnSystem.m_noticeSP.visible)
				return;
			if(needSysTitle)
			{
				// With a title, the appended text is built from common string 340 with localStr
				// and the message.
				string room = LanguageConfig.instance.getCommonString(340,localStr,systemMsg);
				m_LabelSystemContent.appendScrollText(room,true);
			}else{
				m_LabelSystemContent.appendScrollText(systemMsg,true);
			}
		}

		/// <summary>
		/// Formats one chat line from the time, the player ID, the server-merged name with a
		/// trailing ':' and the text. The sender's own messages use a different common string
		/// template from other players' messages.
		/// </summary>
		public static string getChatStr(MessageChat msg)
		{
			
			int charID = msg.player_id;
			String name = GameFunction.getServerMergeName(msg.name,charID);
			int type = msg.chartype;
			name = StringUtils.combine(string.Empty, name, ":");
			string chatStr = string.Empty;
			String dtStr = UtilityFunction.getDataHM(msg.chat_date);
			if(charID == GameCommonInfo.MY_UID)
			{
				chatStr = LanguageConfig.instance.getCommonString(244,dtStr, msg.player_id, name , msg.msg);
			}
			else
			{
				chatStr = LanguageConfig.instance.getCommonString(49,dtStr, msg.player_id, name , msg.msg); 
			}
			return chatStr;
		}
		
		/// <summary>
		/// Shows the invite button's m_userWrapper marker while the UI controller reports a new
		/// invite; onclickInvite clears that flag.
		/// </summary>
		public void judgeInviteState()
		{
			bool hasNew = AppCC.instance.uiController.getHasNewInvite();
			if (hasNew)
			{
				m_btnInvite.m_userWrapper.show();
			}
			else
			{
				m_btnInvite.m_userWrapper.hide();
			}
		}

		/// <summary>
		/// Selects the world tab by showing its m_noticeSP and hiding the other four, shows the
		/// input, and reloads the mediator's chat list into the grid from the top.
		/// </summary>
		public void onclickWorld()
		{
			m_curYuYinChannel = 4;
			m_btnKeFu.m_noticeSP.hide();
			m_btnWorld.m_noticeSP.show();
			m_btnSystem.m_noticeSP.hide();
			m_btnInvite.m_noticeSP.hide();
			m_btnGang.m_noticeSP.hide();
			
			m_chatInputWrapper.show();
			m_canNotTxt.hide();
			
			m_keFuTxt.hide();
			
			m_gangScrollWrapper.hide();
			m_ScrollWrapper.show();
			m_LabelSystemContent.hide();
			m_InviteScrollWrapper.hide();
			
			m_MyGrid.resetPosition();
			addChatList(m_mediator.m_chatDataList);
		}
		
		/// <summary>
		/// Selects the gang tab. When the player's gang ID is 0 or less, the input is hidden and
		/// m_canNotTxt shows a message in its place. The gang list is reloaded either way.
		/// </summary>
		public void onclickGang()
		{
			m_curYuYinChannel = 3;
			m_btnKeFu.m_noticeSP.hide();
			m_btnWorld.m_noticeSP.hide();
			m_btnSystem.m_noticeSP.hide();
			m_btnInvite.m_noticeSP.hide();
			m_btnGang.m_noticeSP.show();
			
			m_chatInputWrapper.show();
			int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
			if(gangID > 0)
			{
				m_canNotTxt.hide();
			}else{
				m_canNotTxt.show();
				m_chatInputWrapper.hide();
				m_canNotTxt.m_label.text = LanguageConfig.instance.getCommonString(1714);
			}
			
			
			m_keFuTxt.hide();
			
			m_gangScrollWrapper.show();
			m_ScrollWrapper.hide();
			m_LabelSystemContent.hide();
			m_InviteScrollWrapper.hide();
			
			
			m_gangGrid.resetPosition();
			addGangList(m_mediator.m_gangDataList);
		}
		
		/// <summary>
		/// Selects the invite tab: clears the new-invite flag, replaces the input with a notice and
		/// rebuilds the invite grid from the notice list.
		/// </summary>
		public void onclickInvite()
		{
			m_curYuYinChannel = 0;
			AppCC.instance.uiController.setHasNewInvite(false);
			m_btnKeFu.m_noticeSP.hide();
			m_btnSystem.m_noticeSP.hide();
			m_btnWorld.m_noticeSP.hide();
			m_btnInvite.m_noticeSP.show();
			m_btnGang.m_noticeSP.hide();
			m_chatInputWrapper.hide();
			m_canNotTxt.show();
			m_canNotTxt.m_label.text = LanguageConfig.instance.getCommonString(634);
			onInviteMsg();
			
			m_keFuTxt.hide();
			
			m_gangScrollWrapper.hide();
			m_LabelSystemContent.hide();
			m_ScrollWrapper.hide();
			m_InviteScrollWrapper.show();
			m_InviteMyGrid.resetPosition();
		}
		/// <summary>
		/// Shows only m_keFuTxt, whose text is set in onInitWrapper, and replaces the input with a
		/// notice; no list is refreshed.
		/// </summary>
		public void onclickKeFu()
		{
			m_btnKeFu.m_noticeSP.show();
			m_btnSystem.m_noticeSP.hide();
			m_btnWorld.m_noticeSP.hide();
			m_btnInvite.m_noticeSP.hide();
			m_btnGang.m_noticeSP.hide();
			m_chatInputWrapper.hide();
			m_canNotTxt.show();
			m_canNotTxt.m_label.text = LanguageConfig.instance.getCommonString(633);
			
			m_gangScrollWrapper.hide();
			m_LabelSystemContent.hide();
			m_ScrollWrapper.hide();
			m_InviteScrollWrapper.hide();
			
			m_keFuTxt.show();
			
		}
		
		public void onclickSystem()
		{
			m_curYuYinChannel = 0;
			m_btnKeFu.m_noticeSP.hide();
			// Must come before onSetSystemMsg, because addOneSystemMsg drops text while this
			// sprite is hidden.
			m_btnSystem.m_noticeSP.show();
			m_btnWorld.m_noticeSP.hide();
			m_btnInvite.m_noticeSP.hide();
			m_btnGang.m_noticeSP.hide();
			m_chatInputWrapper.hide();
			m_canNotTxt.show();
			m_canNotTxt.m_label.text = LanguageConfig.instance.getCommonString(633);
			onSetSystemMsg();
			
			m_gangScrollWrapper.hide();
			m_LabelSystemContent.show();
			m_ScrollWrapper.hide();
			m_InviteScrollWrapper.hide();
			
			
			m_keFuTxt.hide();
		}
		
		/// <summary>
		/// Pressing the speaker opens the voice window with the current tab's channel number;
		/// moving and releasing pass on whether the pointer is still in range.
		/// </summary>
		public void onPress(UIPressWrapper wrapper, bool isInRange)
		{
			if(wrapper.Equals(m_speaker))
			{
				ApplicationFacade.getInstance().SendNotification("SHOW_VOICE_WIN",m_curYuYinChannel);
			}
		}
		
		public void onMove(UIPressWrapper wrapper, bool isInRange)
		{
			if(wrapper.Equals(m_speaker))
			{
				ApplicationFacade.getInstance().SendNotification("CHANGE_VOICE_STATE",isInRange);
			}	
		}
		
		public void onRelease(UIPressWrapper wrapper, bool isInRange)
		{
			if(wrapper.Equals(m_speaker))
			{
				ApplicationFacade.getInstance().SendNotification("HIDE_VOICE_WIN",isInRange);
			}
		}
		
		
		/// <summary>
		/// An 'emtion' button appends a code built from its int param, so param 5 gives 'em5'
		/// wrapped in single quotes. Other buttons are matched by identity against m_btnLaba and
		/// the tab fields.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("emtion"))
			{
				int i = (int)wrapper.getParam();
				var emotionCode = StringUtils.combine("'em",i.ToString(),"'");
				m_chatInputWrapper.appendText(emotionCode);
			}
			else if(m_btnLaba.Equals(wrapper))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_LABA");
			}else if(m_btnGang.Equals(wrapper)) 
			{
				onclickGang();
			}else if(m_btnWorld.Equals(wrapper)) 
			{
				onclickWorld();
			}else if(m_btnInvite.Equals(wrapper)) 
			{
				onclickInvite();
			}else if(m_btnSystem.Equals(wrapper)) 
			{
				onclickSystem();
			}else if(m_btnKeFu.Equals(wrapper)) 
			{
				onclickKeFu();
			}
		}
		
		/// <summary>
		/// Fills the invite grid by walking the notice list backwards from its last entry. It skips
		/// chat messages and non-invite notices and stops when the 15-item pool is full. The last
		/// matching entry in the list therefore lands in the first grid item.
		/// </summary>
		public void onInviteMsg()
		{
			m_InviteMyGrid.deactiveItems();
			int nIndex = 0;
			
			List<CenterNoticeVO> noticeList = AppCC.instance.uiController.getShowList(CenterNoticeVO.SHOW_PLACE_CHAT);
			for(int i=noticeList.Count-1;i>=0;i--)
			{
				if(nIndex >= this.m_InviteMySelectList.Count)
					break;
				
				CenterNoticeVO noticeData = noticeList[i];
				if(nIndex >= noticeList.Count)
					break;
				if(noticeData.m_bChatMsg)
					continue;
				if(noticeData.m_bInvite)
				{
					ChatInnerWrapper wrapper = m_InviteMySelectList[nIndex];
					wrapper.setSystemMsg(noticeData);
					m_InviteMyGrid.activeItemAt(nIndex);
					nIndex ++;
				}
			}
			
			m_InviteScrollWrapper.scrollToBottom(true);
		}
		
		
		/// <summary>
		/// Rebuilds the system label from scratch. It clears the text, then collects non-chat,
		/// non-invite notices starting from the end of the list. It then appends them by walking
		/// the collection backwards, which restores the list's own order: notices A, B, C are
		/// collected as C, B, A and appended as A, B, C.
		/// </summary>
		public void onSetSystemMsg()
		{
			if(null == newestList)
			{
				newestList = new List<CenterNoticeVO>();
			}else{
				newestList.Clear();
			}
			m_LabelSystemContent.clearScrollText();
			List<CenterNoticeVO> noticeList =  AppCC.instance.uiController.getShowList(CenterNoticeVO.SHOW_PLACE_CHAT);
			for(int i=noticeList.Count-1;i>=0;i--)
			{
				CenterNoticeVO noticeData = noticeList[i];
				if(noticeData.m_bChatMsg)
					continue;
				if(!noticeData.m_bInvite)
				{
					newestList.Add(noticeData);
					// The check runs after the Add, so the collection can hold MAX_NOTICE_NUM + 1
					// = 16 entries.
					if(newestList.Count > MAX_NOTICE_NUM)
						break;
					
				}
			}

			for(int i=newestList.Count-1;i>=0;i--)
			{
				CenterNoticeVO noticeData = newestList[i];
				addOneSystemMsg(noticeData.contentChat,noticeData.localTimeStr,(int)(noticeData.m_msgType),noticeData.m_bNeedSysTitle);
			}

		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
		}
	}

}
