/*
 * Drives the team panel: it fills member slots and the battle title from the player's current
 * team, shows the captain-only buttons, and turns button clicks into facade notifications for
 * exit, dismiss, start, kick, friend invite and world invite. onInitWrapper must run before the
 * other methods, since it wires every button and the chat scroll view to this listener and creates
 * the timer. updateDetails calls reset first, so each refresh starts with cleared slots and hidden
 * buttons before the captain check shows them again. The world-invite button is disabled on click
 * and re-enabled when the countdown in onTimeCount runs out. InitChatData loads only the newest
 * max_chat_count chat notices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.copy;
namespace CyviDor
{
	public class MyTeamWrapper : UIParamWrapper, IUIButtonWrapperEventListener, IUIScrollViewWrapperEventListener {
		public LayoutWrapper m_starLayout;
		public List<TeamMemberWrapper> m_memberList;
		public LayoutWrapper m_btnLayout;
		public UIImageButtonWrapper m_btnExit;
		public UIImageButtonWrapper m_btnDismiss;
		public UIImageButtonWrapper m_btnStart;
		public UIImageButtonWrapper m_btnInviteFri;
		public UIImageButtonWrapper m_btnInviteWorld;
		public UILabelWrapper m_battleNameTxt;
		public TextFieldWrapper m_weaponBeiTxt;
		private STTimer m_timer;
		/// <summary>
		/// Length of the world-invite cooldown, counted in onTimeCount calls; it is copied into
		/// m_countIndex on each world-invite click.
		/// </summary>
		public int m_wolrdSces = 10;
		/// <summary>
		/// Remaining countdown; once it reaches zero or below, the world-invite button is
		/// re-enabled and the timer stops.
		/// </summary>
		private int m_countIndex;

		//chat
		public UIWrapper m_labelContainer;
		public ScrollChatWrapper m_chatWrapper;
		/// <summary>
		/// Upper bound on the notices that InitChatData loads; older notices beyond it are skipped.
		/// </summary>
		public int max_chat_count = 20;
		/// <summary>
		/// Disposes each child wrapper through UIWrapperHelper and nulls its field; the timer is
		/// stopped only if onInitWrapper created it.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_weaponBeiTxt, false, destroy, true);
			m_weaponBeiTxt = null;
			UIWrapperHelper.instance.dispose(m_starLayout, false, destroy, true);
			m_starLayout = null;

			//chat
			UIWrapperHelper.instance.dispose(m_labelContainer, false, destroy, true);
			m_labelContainer = null;
			UIWrapperHelper.instance.dispose(m_chatWrapper, false, destroy, true);
			m_chatWrapper = null;

			UIWrapperHelper.instance.dispose(m_memberList, false, destroy, true);
			m_memberList = null;
			UIWrapperHelper.instance.dispose(m_btnLayout, false, destroy, true);
			m_btnLayout = null;
			UIWrapperHelper.instance.dispose(m_btnExit, false, destroy, true);
			m_btnExit = null;
			UIWrapperHelper.instance.dispose(m_btnDismiss, false, destroy, true);
			m_btnDismiss = null;
			UIWrapperHelper.instance.dispose(m_btnStart, false, destroy, true);
			m_btnStart = null;
			UIWrapperHelper.instance.dispose(m_btnInviteFri, false, destroy, true);
			m_btnInviteFri = null;
			UIWrapperHelper.instance.dispose(m_btnInviteWorld, false, destroy, true);
			m_btnInviteWorld = null;
			UIWrapperHelper.instance.dispose(m_battleNameTxt, false, destroy, true);
			m_battleNameTxt = null;
			if (m_timer != null) {
				m_timer.Stop();
				m_timer = null;
			}
		}

		/////////////////////////////////////////////////////////////////
		// abstract function from UIParamWrapper Begin
		/// <summary>
		/// when the wrapper has been setted param, do the init work with param
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			// Every member slot's delete button gets the key "del", so onUIButtonWrapperClick
			// routes these buttons by key rather than by field reference.
			foreach (TeamMemberWrapper wrapper in m_memberList) {
				wrapper.m_btnDel.buttonKey = "del";
				wrapper.m_btnDel.addListener(this);
			}
			m_btnExit.addListener(this);
			m_btnDismiss.addListener(this);
			m_btnStart.addListener(this);
			m_btnInviteFri.addListener(this);
			m_btnInviteWorld.addListener(this);
			// The timer is stopped right after it is created; only a world-invite click starts it.
			m_timer = new STTimer(1f, onTimeCount);
			m_timer.Stop();
			m_chatWrapper.m_ScrollWrapper.addListener(this);

		}
		//计时
		protected void onTimeCount() {
			m_countIndex--;
			if (m_countIndex <= 0) {
				m_btnInviteWorld.isEnabled = true;
				m_timer.Stop();
			}
		}
		/// <summary>
		/// Stops the countdown and, for each slot whose avatar holds RoleData, asks the texture
		/// render controller to release that avatar's render texture; slots without a role are
		/// skipped.
		/// </summary>
		public void destory() {
			m_timer.Stop();
			m_countIndex = 0;
			foreach (TeamMemberWrapper member in m_memberList) {
				RoleData role = (RoleData)member.m_avatar.getParam();
				if (role != null) {
					AppCC.instance.textureRenderApplicationController().tryReleaseRenderTextureByRoleData(role , member.m_avatar, false);
				}
			}
		}
		/// <summary>
		/// Static, so it reads team, battle and player data from AppCC rather than from the panel;
		/// nothing is sent unless both the team id and the battle id are positive.
		/// </summary>
		public static void tryInviteWorldPVE() {
			int teamId = AppCC.instance.teamController.getMyTeamID();
			int battleID = AppCC.instance.teamController.getMyTeam ().battleid;
			int copyID = AppCC.instance.teamController.getMyTeam ().copyid;
			if (teamId > 0 && battleID > 0) {
				string desc = string.Empty;
				BattleConfigData battleConfigData = ConfigDataManagerCenter.getInstance ().getData (82, battleID) as BattleConfigData;
				int myJobID = AppCC.instance.myPlayerApplicationController ().getRoleData ().getCareer ();
				int myVip = AppCC.instance.myPlayerApplicationController ().getRoleData ().getVipLevel ();
				int cpid = 0;
				// Each fight type picks its own language string and copy id; cpid stays 0 for
				// fight type 10 and for unlisted types, and desc stays empty for unlisted types.
				if (2 == battleConfigData.getFightType ()) {// 恶魔试炼
					cpid = battleConfigData.getCopyList () [0];
					CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance ().getData (9, battleConfigData.getCopyList () [0]) as CopyConfigData;
					desc = LanguageConfig.instance.getCommonString (920, battleConfigData.getBattleName (), copyConfigData.getOpenLevel ());	
				} else if (10 == battleConfigData.getFightType ()) {//修罗道场
					desc = LanguageConfig.instance.getCommonString (2672, battleConfigData.getBattleName ());	
				} else if (7 == battleConfigData.getFightType ()) {//羽翼副本
					cpid = copyID;
					CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance ().getData (9, cpid) as CopyConfigData;
					// Fight types 7 and 5 take the copy from the team's own copyid, and the invite
					// is abandoned with an error log when that copy has no config.
					if (copyConfigData == null) {
						Debug.LogError ("Invite Elite Team My Team CopyID:" + copyID);
						return;
					}
					desc = LanguageConfig.instance.getCommonString (2389, copyConfigData.getCopyName ());	
				} else if (5 == battleConfigData.getFightType ()) {//武器副本
					cpid = copyID;
					CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance ().getData (9, cpid) as CopyConfigData;
					if (copyConfigData == null) {
						Debug.LogError ("Invite Elite Team My Team CopyID:" + copyID);
						return;
					}
					desc = LanguageConfig.instance.getCommonString (2389, copyConfigData.getCopyName ());	
				} else if (4 == battleConfigData.getFightType ()) {//结队材料副本
					cpid = battleConfigData.getCopyList () [0];
					CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance ().getData (9, battleConfigData.getCopyList () [0]) as CopyConfigData;
					desc = LanguageConfig.instance.getCommonString (2389, battleConfigData.getBattleName ());	
				}
				// Fields are joined with underscores in a fixed order; for example desc "X",
				// battle 12, team 3, job 1, vip 5 and cpid 0 give "X_12_3_1_5_0".
				string jsonStr = string.Format("{0}_{1}_{2}_{3}_{4}_{5}",desc,battleID,teamId,myJobID,myVip,cpid);			
				ApplicationFacade.instance.SendNotification ("COPY_TEAM_INVITE_CHATBOX_DO", jsonStr);
			}
		}
		/// <summary>
		/// The fixed buttons are matched by reference first; any other button that reaches the last
		/// branch is handled as a member delete button by its key.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
			if (wrapper.Equals(m_btnExit)) {
				ApplicationFacade.getInstance().SendNotification("EXIT_TEAM_DO");
			}
			else if (wrapper.Equals(m_btnDismiss)) {
				ApplicationFacade.getInstance().SendNotification("DISMISS_TEAM_DO");
			}
			else if (wrapper.Equals(m_btnStart)) {
				MessageMyTeamInfoChangeNoti teamInfo = AppCC.instance.teamController.getMyTeam();
				if (teamInfo == null) {
					return;
				}
				//人数判断
				BattleConfigData battleConfigData = CDMC.instance.getData(82, teamInfo.battleid) as BattleConfigData;
				// For fight types 5 and 7, the start is refused with a prompt when the team has
				// fewer members than the battle's minimum, and the start button stays enabled.
				if (battleConfigData != null) {
					if (battleConfigData.getFightType () == 5 || 
						battleConfigData.getFightType () == 7) {
						int minCount = battleConfigData.getMinPlayerCount();
						List<TeamMemberInfo> myInfo = AppCC.instance.teamController.getMyTeamMemberList();
						if (myInfo.Count < minCount) {
							AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2393),true);
							return;
						}
					}
				}
				// The button is disabled only after the member check passes; reset turns it back
				// on at the next updateDetails.
				m_btnStart.isEnabled = false;
				//修性强化
				if (battleConfigData != null && battleConfigData.getBattleType () == 106) {
					ApplicationFacade.getInstance ().SendNotification ("TRY_OPEN_XIUXING_MEDIATOR_IN_TEAM");
					return;
				}
				ApplicationFacade.getInstance().SendNotification("ENTER_TEAM_COPY_DO");
			}
			else if(wrapper.Equals (m_btnInviteFri))
			{
				ApplicationFacade.getInstance ().SendNotification ("OPEN_SIMPLE_FRIEND",FriendSimpleMediator.TEAM);
			}
			else if(wrapper.Equals (m_btnInviteWorld))
			{
				// Disables the button, sends the invite, then starts the countdown from
				// m_wolrdSces.
				m_btnInviteWorld.isEnabled = false;
				tryInviteWorldPVE ();
				m_countIndex = m_wolrdSces;
				m_timer.Start ();
			}
			else if (wrapper.buttonKey.Equals("del")) {
				// The param is unboxed as an int character id; any other param type throws
				// InvalidCastException.
				int charID = (int)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("KICK_TEAM_PLAYER_DO", charID);
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
		}

		/// <summary>
		/// A click on the chat scroll view opens the full chat mediator.
		/// </summary>
		public void onClick(UIScrollViewWrapper wrapper)
		{
			GameFunction.showMediator ("CHAT_MEDIATOR");
		}



		// abstract function from UIParamWrapper End
		/////////////////////////////////////////////////////////////////

		/////////////////////////////////////////////////////////////////
		// UI function Begin
		public void resetChat(){
			m_chatWrapper.reset ();
		}
		/// <summary>
		/// With 25 notices and max_chat_count at 20, startIndex is 5 and notices 5 to 24 are added
		/// in order, so the newest 20 are shown.
		/// </summary>
		public void InitChatData()
		{
			m_chatWrapper.reset ();
			List<CenterNoticeVO> messageList = AppCC.instance.uiController.getShowList(CenterNoticeVO.SHOW_PLACE_CHAT);
			int totalCount = messageList.Count;
			int startIndex = 0;
			if (totalCount > max_chat_count) {
				startIndex = totalCount - max_chat_count;
			}
			for (int i = startIndex; i < totalCount; i++) {
				CenterNoticeVO noticeData = messageList[i];
				m_chatWrapper.addChatData(noticeData);
			}
		}
		/// <summary>
		/// Shows the first totleCount slots and hides the rest; for example, 3 with five slots
		/// shows slots 0 to 2. The star layout is then laid out again, centered, with a 15 gap.
		/// </summary>
		public void setMemberCount(int totleCount) {
			for (int i = 0; i < m_memberList.Count; i++) {
				TeamMemberWrapper wrapper = m_memberList[i];
				if (i < totleCount) {
					wrapper.show();
				} else {
					wrapper.hide();
				}
			}
			m_starLayout.relayoutByGapWidth(
				15f, 
				UIWidget.Pivot.Center );
		}
		
		/// <summary>
		/// Clears every slot and hides all buttons; the start button is re-enabled here, which
		/// undoes the disable from a start click.
		/// </summary>
		public void reset() {
			foreach (TeamMemberWrapper wrapper in m_memberList) {
				wrapper.reset();
			}
			m_btnExit.hide();
			m_btnDismiss.hide();
			m_btnStart.hide();
			m_btnStart.isEnabled = true;
			m_btnInviteWorld.hide();
			m_btnInviteFri.hide();
			if (m_weaponBeiTxt != null) {
				m_weaponBeiTxt.hide();
			}
		}
		// UI function End
		/////////////////////////////////////////////////////////////////
		public void setRoleDate(RoleData role)
		{
			foreach(var item in m_memberList)
			{
				item.setCharDetails(role);
			}
		}
		/// <summary>
		/// Refreshes each slot's state only while the player has a team.
		/// </summary>
		public void updateSecretBei()
		{
			var team = ApplicationControllerCenter.instance.teamController.getMyTeam();
			if (team == null)
			{
				return;
			}
			foreach(var item in m_memberList)
			{
				item.setBeiState();
			}
		}
		
		/// <summary>
		/// Starts with reset, so slots that are not filled below keep their reset state and buttons
		/// stay hidden unless they are shown again.
		/// </summary>
		public void updateDetails() {
			reset();
			MessageMyTeamInfoChangeNoti teamInfo = ApplicationControllerCenter.instance.teamController.getMyTeam();
			if (teamInfo == null) {
				return;
			}
			BattleConfigData battleConfigData = ConfigDataManagerCenter.getInstance().getData(82, teamInfo.battleid) as BattleConfigData;
			CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, teamInfo.copyid) as CopyConfigData;
			m_battleNameTxt.text = battleConfigData.getBattleName();
			// The title defaults to the battle name and is replaced by the copy name for fight
			// types 5 and 7.
			if (battleConfigData.getFightType() == 5) {
				m_battleNameTxt.text = copyConfigData.getCopyName();
			} else if (battleConfigData.getFightType() == 7) {// 羽翼副本
				int layer = 1;
				int wingID = 0;
				// vparam supplies the wing id and the layer only when it has at least two entries;
				// otherwise wing id 0 and layer 1 are used.
				if(teamInfo.vparam.Count >= 2){
					wingID = teamInfo.vparam[0];
					layer = teamInfo.vparam[1];
				}
				XiuXingInfoConfigData wingData = CDMC.instance.getData(250,wingID) as XiuXingInfoConfigData;
				if(m_weaponBeiTxt != null && wingData != null){
					m_weaponBeiTxt.show ();
					m_weaponBeiTxt.m_label.text = LanguageConfig.instance.getCommonString(2417,layer);

					// The cost is layer times the consume value times the gate count, for example
					// 2 × 50 × 3 = 300. ConsumeUtility turns it into a list, and the value of the
					// entry with key 9 is shown, or 0 if there is no such entry.
					int sum = layer * wingData.getConsume().value*wingData.getGateCount();
					int type = wingData.getConsume().key;
					List<KeyValueVO> item = ConsumeUtility.getComsumeList(type,sum);
					int result = 0;
					foreach(KeyValueVO v in item){
						if(v.m_key == 9)
						{
							result = v.m_value;
							break;
						}
					}
					m_weaponBeiTxt.m_content.text = result.ToString();
				}
				m_battleNameTxt.text = copyConfigData.getCopyName();
			}
			List<TeamMemberInfo> teamMembers = ApplicationControllerCenter.instance.teamController.getMyTeamMemberList();
			int count = 0;
			int charid = 0;
			// Fills slots in team-list order and stops once every slot is used, so members beyond
			// the slot count are not shown.
			foreach (TeamMemberInfo v in teamMembers) {
				if (count >= m_memberList.Count) {
					break;
				}
				TeamMemberWrapper member = m_memberList[count];
				member.setDetails(v);
				if (v.isCaptain == true) {
					charid = v.charid;
				}
				count++;
			}
			m_btnExit.show();
			// Only the captain gets the dismiss, start and invite buttons; exit is shown to every
			// member.
			bool isCaptain = ApplicationControllerCenter.instance.teamController.isMeCaptain();
			if (isCaptain) {
				m_btnDismiss.show();
				m_btnStart.show();
				m_btnInviteFri.show();
				m_btnInviteWorld.show();
			}
			m_btnDismiss.hide ();
			// Laid out again, centered with a 10 gap, once button visibility is final.
			m_btnLayout.relayoutByGapWidth(
				10f, 
				UIWidget.Pivot.Center);
			
			// Exit, dismiss and start carry the team id as their param.
			m_btnExit.setParam(teamInfo.teamid);
			m_btnDismiss.setParam(teamInfo.teamid);
			m_btnStart.setParam(teamInfo.teamid);
		}
	}
}
