/*
 * Runs the 3v3 PvE team invite panel. It fills two rows of member slots from the team list and
 * lets the captain start or cancel matching and invite friends or the world channel. One STTimer
 * serves both phases, and its meaning depends on m_state: in STATE_WAIT it counts elapsed matching
 * seconds upward, and in STATE_READY it counts down to the battle, after which the captain
 * requests the PK start. updateState picks the phase from the team's battle config fight type, and
 * a global-timer listener cycles career heads in every empty slot while waiting. m_isMatching, set
 * by the Start and Cancel buttons, decides what setReady shows the captain.
 */
using System.Collections.Generic;
using com.bridano.v2.copy;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 3v3 pve邀请界面
	/// </summary>
	public class TvTInviteWrapper : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IGlobalTimerLocalListener
	{
		public const int STATE_WAIT = 1;
		public const int STATE_READY = 2;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnStart;
		public UIImageButtonWrapper m_btnCancel;
		public TextFieldWrapper m_countTxt;			// 60秒,多少过后 倒计时
		public TextFieldWrapper m_waitCountTxt;       // 准备时间
		// 时间动画更新，活动后还剩的时间
		public STTimer m_timer;
		// 等待剩下应该看到的数量
		protected int m_countIndex = 0;

		private int m_btnWorledIndex = 0;
		/// <summary>
		/// Stays 0 until updateState runs, and onTimeCount ignores ticks while it is 0.
		/// </summary>
		private int m_state = 0;
		/// <summary>
		/// Guards against registering with GlobalTimer twice; it is cleared together with each
		/// removal.
		/// </summary>
		private bool m_isAddGloble = false;
		private float m_headCurSecs = 0.0f;
		private int m_curCareerHeadIndex = 1;

		// 队伍模块
		// 左边我的队伍
		public List<TextFieldWrapper> m_myGroupList;
		// 右边对方的队伍
		public List<TextFieldWrapper> m_otherGroupList;

		public UIWrapper m_btnGroup;
		public UIImageButtonWrapper m_btnInvite;
		public UIImageButtonWrapper m_btnWorld;

		/// <summary>
		/// Shows today's done count for the activity, which setLimit compares against
		/// m_tvtMaxCount.
		/// </summary>
		public TextFieldWrapper m_doneCountTxt;
		/// <summary>
		/// 是否正在匹配
		/// </summary>
		private bool m_isMatching = false;
		/// <summary>
		/// 0 means not yet computed; onInitWrapper fills it with the largest award range for the
		/// activity's template.
		/// </summary>
		private int m_tvtMaxCount = 0;


		// 准备战斗倒计时(秒)
		public int m_battleCountSecs = 5;
		/// <summary>
		/// 换头时间间隔(秒)
		/// </summary>
		public float m_headDelatSecs = 0.1f;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_doneCountTxt, false, destroy, true);
			m_doneCountTxt = null;

			UIWrapperHelper.instance.dispose(m_btnCancel, false, destroy, true);
			m_btnCancel = null;

			UIWrapperHelper.instance.dispose(m_btnStart, false, destroy, true);
			m_btnStart = null;

			UIWrapperHelper.instance.dispose(m_btnGroup, false, destroy, true);
			m_btnGroup = null;
			UIWrapperHelper.instance.dispose(m_btnInvite, false, destroy, true);
			m_btnInvite = null;
			UIWrapperHelper.instance.dispose(m_btnWorld, false, destroy, true);
			m_btnWorld = null;

			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;

			UIWrapperHelper.instance.dispose(m_waitCountTxt, false, destroy, true);
			m_waitCountTxt = null;
			UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose(m_myGroupList, false, destroy, true);
			m_myGroupList = null;
			UIWrapperHelper.instance.dispose(m_otherGroupList, false, destroy, true);
			m_otherGroupList = null;

			if (m_timer != null)
				m_timer.Stop();
			m_timer = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			//计时器
			m_timer = new STTimer(1f, new STTimer.EventHandler(onTimeCount));
			m_timer.Stop();

			m_btnClose.addListener(this);
			m_btnInvite.addListener(this);
			m_btnWorld.addListener(this);
			m_btnCancel.addListener(this);
			m_btnStart.addListener(this);

			// This runs once per wrapper unless the result stays 0, for example when the
			// dictionary is null or every matching range is 0; in that case the next init tries
			// again.
			if (m_tvtMaxCount == 0) {
				// 活动限制
				ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(144);
				// Value index 1 of constant 144 is used as the battle config id in table 82.
				int tvtDataId = constData.getValueBy(1);

				BattleConfigData battleData = CDMC.instance.getData(82, tvtDataId) as BattleConfigData;
				// 被模版temple分的值
				int templete = battleData.getAwardTemp();
				Dictionary<int, BaseConfigData> awardTempleteDic = ConfigDataManagerCenter.getInstance().getDataArray(280);
				if (awardTempleteDic == null)
					return;
				// Example: if three entries share the template with ranges 1, 3 and 5,
				// m_tvtMaxCount becomes 5; entries of other templates are skipped.
				foreach (BattleAwardTempleteConfigData temple in awardTempleteDic.Values) {
					if (templete != temple.getTemplete())
						continue;
					int cur = temple.getRange().m_value;
					if (cur > m_tvtMaxCount)
						m_tvtMaxCount = cur;
				}
			}
		}

		/// <summary>
		/// 重置
		/// </summary>
		public void reset()
		{
			// Returns the panel to the captain's idle look: only Close, Invite and World are
			// visible, and World is re-enabled after a world invite disabled it. m_state is not
			// touched.
			m_timer.Stop();
			m_countTxt.hide();
			m_waitCountTxt.hide();
			m_btnClose.show();
			m_btnStart.hide();
			m_btnCancel.hide();
			m_btnInvite.show();
			m_btnWorld.show();
			m_btnWorld.isEnabled = true;

			m_isAddGloble = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
			m_isMatching = false;
			// npc次数限制
			setLimit();
		}

		/// <summary>
		/// 活动限制
		/// </summary>
		public void setLimit()
		{
			// Day limit id 97; with no info, the done count is taken as 0.
			LimitInfo info = AppCC.instance.myPlayerController.getDayLimitInfo(97);
			int saveData = 0;
			if (info != null) 
				saveData = info.doneCount;
			// Example with a maximum of 5: a done count of 5 uses string 2686, while 6 uses
			// PVP2688, so a count equal to the maximum still takes the first string.
			if (saveData <= m_tvtMaxCount)
				m_doneCountTxt.m_label.text = LanguageConfig.instance.getCommonString(2686, saveData);
			else
				m_doneCountTxt.m_label.text = LanguageConfig.instance.getCommonString(StaticValue.PVP2688, saveData);
		}


		/// <summary>
		/// 队列全部重置
		/// </summary>
		private void resetTeamList()
		{
			// A param of 0 marks a slot as empty; onGlobalTimerLocal animates only such slots, and
			// setRoleInfo writes a charid back to mark a slot filled.
			foreach (TextFieldWrapper item in m_myGroupList) {
				item.setParam(0);
				item.m_label.text = string.Empty;
				item.m_SP.spriteName = string.Empty;
				item.m_bgSP.show();
			}
			foreach (TextFieldWrapper item in m_otherGroupList) {
				item.setParam(0);
				item.m_label.text = string.Empty;
				item.m_SP.spriteName = string.Empty;
				item.m_bgSP.show();
			}
		}

		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			m_headCurSecs += param.deltaTime;
			// The swap timing matches the single view: deltaTime accumulates, and the sum is set
			// to 0 once it passes m_headDelatSecs.
			if (m_headCurSecs > m_headDelatSecs) {
				m_headCurSecs = 0;
				m_curCareerHeadIndex++;
				if (m_curCareerHeadIndex > 4)
					m_curCareerHeadIndex = 1;

				// 第一个自己的
				foreach (TextFieldWrapper item in m_myGroupList) {
					// Filled slots hold a nonzero charid, so their real heads are left alone;
					// every empty slot in both rows gets the same head index, so they change in
					// step.
					int charId = (int)item.getParam();
					if (charId == 0) {
						item.m_SP.spriteName = RoleData.getCareerHalfHeadStr(m_curCareerHeadIndex);
						item.m_SP.snap();
						item.m_bgSP.hide();
					}
				}

				foreach (TextFieldWrapper item in m_otherGroupList) {
					int charId = (int)item.getParam();
					if (charId == 0) {
						item.m_SP.spriteName = RoleData.getCareerHalfHeadStr(m_curCareerHeadIndex);
						item.m_SP.snap();
						item.m_bgSP.hide();
					}
				}
			}
			return true;
		}

		protected void setWaitCountDownMC(int leftSec)
		{
			m_waitCountTxt.m_label.text = LanguageConfig.instance.getCommonString(StaticValue.PVP2396, leftSec);
		}

		private void countWait()
		{
			// Counts upward from the 0 that setReady sets, so the display shows 0, 1, 2 and so on,
			// the seconds spent waiting, with no upper limit here.
			m_countIndex++;
			setWaitCountDownMC(m_countIndex);
		}

		// 开始pk协议
		protected void startpkReq()
		{
			TeamMemberInfo member = AppCC.instance.teamController.getMyTeamMember(GameCommonInfo.MY_UID);
			if (member != null && member.isCaptain) {
				// 请求服务器开始pk
				ApplicationFacade.getInstance().SendNotification(
					ApplicationNotificationCenter.START_PK_DO, 0);
			}
		}

		protected void setCountDownMC(int leftSec)
		{
			m_countTxt.m_label.text = LanguageConfig.instance.getCommonString(StaticValue.PVP2397, leftSec);
		}

		// PVP 倒计时
		private void countReadyToFight()
		{
			// With m_battleCountSecs 5, the ticks display 4 through 0, and the sixth tick stops
			// the timer and calls startpkReq.
			if (m_countIndex <= 0) {
				m_countIndex = 0;
				m_timer.Stop();
				startpkReq();
			}
			m_countIndex--;
			if (m_countIndex >= 0)
				setCountDownMC(m_countIndex);
		}

		// ready状态
		protected void onTimeCount()
		{
			if (m_state == STATE_READY)
				countReadyToFight();
			else if (m_state == STATE_WAIT)
				countWait();
		}

		public void removeEvent()
		{
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}

		/// <summary>
		/// 更新一下队员
		/// </summary>
		private void updateMember()
		{
			// Every slot is cleared first so members who have left no longer show.
			resetTeamList();
			// 获得队伍
			List<TeamMemberInfo> memberList = AppCC.instance.teamController.getMyTeamMemberList();
			// The entry for MY_UID, stored as captain, always goes in m_myGroupList[0] whether or
			// not it isCaptain; if it is missing, all slots stay empty.
			TeamMemberInfo captain = AppCC.instance.teamController.getMyTeamMember(GameCommonInfo.MY_UID);
			if (captain == null)
				return;
			if (memberList.Count == 0)
				return;

			TextFieldWrapper wrapper = m_myGroupList[0];
			setRoleInfo(captain, wrapper);
			int index = 1;
			// 分配队伍
			foreach (TeamMemberInfo item in memberList) {
				if (index >= m_myGroupList.Count)
					break;

				if (item.groupid != captain.groupid || item.charid == GameCommonInfo.MY_UID)
					continue;
				TextFieldWrapper memberField = m_myGroupList[index];
				setRoleInfo(item, memberField);
				index++;
			}

			index = 0;
			// Fills the other row from slot 0 with members of any other groupid. Example: with
			// three slots per side and three members per group, both rows fill slots 0 to 2; extra
			// members are not shown.
			foreach (TeamMemberInfo item in memberList) {
				if (index >= m_otherGroupList.Count)
					break;

				if (item.groupid == captain.groupid || item.charid == GameCommonInfo.MY_UID)
					continue;
				TextFieldWrapper memberField = m_otherGroupList[index];
				setRoleInfo(item, memberField);
				index++;
			}
		}

		/// <summary>
		/// 角色信息设置
		/// </summary>
		/// <param name="member"></param>
		/// <param name="wrapper"></param>
		private void setRoleInfo(TeamMemberInfo member, TextFieldWrapper wrapper)
		{
			string name = GameFunction.getServerMergeName(member.name, member.charid);
			string lv = LanguageConfig.instance.getCommonString(StaticValue.PVP873, member.level);
			// The label reads as the merged server name, a space, then the level string.
			string strs = StringUtils.combine(name, " ", lv);

			wrapper.m_label.text = strs;
			wrapper.m_bgSP.hide();
			wrapper.m_SP.spriteName = RoleData.getCareerHalfHeadStr(member.career);
			wrapper.m_SP.snap();

			// Setting the charid as the param marks the slot filled, so head cycling no longer
			// overwrites it.
			wrapper.setParam(member.charid);
		}

		/// <summary>
		/// 更新状态
		/// </summary>
		public void updateState()
		{
			MessageMyTeamInfoChangeNoti team = AppCC.instance.teamController.getMyTeam();
			if (team == null)
				return;
			// Fight type 10 leads to setReady, and every other type leads to setFight.
			BattleConfigData teamData = CDMC.instance.getData(82, team.battleid) as BattleConfigData;
			if (teamData.getFightType() == 10) {
				// pve ready阶段
				setReady();
			} else {
				// 战斗阶段
				setFight();
			}
		}

		/// <summary>
		/// 更换层级到ready
		/// </summary>
		private void setReady()
		{
			// State and members are updated before the team is checked again, so even a missing
			// team or a non-10 type leaves the slots refreshed and the state at STATE_WAIT.
			m_state = STATE_WAIT;
			updateMember();

			MessageMyTeamInfoChangeNoti team = AppCC.instance.teamController.getMyTeam();
			if (team == null)
				return;
			BattleConfigData teamData = CDMC.instance.getData(82, team.battleid) as BattleConfigData;
			if (teamData.getFightType() != 10)
				return;

			TeamMemberInfo captainData = AppCC.instance.teamController.getMyTeamMember(GameCommonInfo.MY_UID);
			if (captainData != null && captainData.isCaptain) {
				// 队长的身份
				m_btnInvite.show();
				m_btnWorld.show();

				// A captain who is not matching gets the idle layout with Start visible, and both
				// the count-up timer and head cycling are stopped.
				if (!m_isMatching) {
					m_timer.Stop();
					m_btnCancel.hide();
					m_btnStart.show();
					m_countTxt.hide();
					m_waitCountTxt.hide();
					if (m_isAddGloble) {
						m_isAddGloble = false;
						GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
					}
				} else if (!m_timer.isStart()) {
					// 开始组装npc 队伍状态
					m_countIndex = 0;
					setWaitCountDownMC(m_countIndex);
					m_timer.Start();
					m_btnCancel.show();
					m_btnStart.hide();
					m_countTxt.hide();
					m_waitCountTxt.show();

					if (!m_isAddGloble) {
						m_isAddGloble = true;
						GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
					}
				}
			} else {
				// 队员身份
				if (!m_timer.isStart()) {
					// Members see the elapsed count for the whole ready phase, whatever
					// m_isMatching holds, and all action buttons are hidden for them.
					m_countIndex = 0;
					setWaitCountDownMC(m_countIndex);
					m_timer.Start();
				}
				if (!m_isAddGloble) {
					m_isAddGloble = true;
					GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
				}
				m_waitCountTxt.show();
				m_countTxt.hide();
				m_btnStart.hide();
				m_btnCancel.hide();
				m_btnInvite.hide();
				m_btnWorld.hide();
			}
		}

		/// <summary>
		/// 更换层级到战斗
		/// </summary>
		private void setFight()
		{
			// Members are refreshed first so the slots show the final team during the countdown.
			updateMember();
			m_isAddGloble = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);

			m_state = STATE_READY;
			// 准备战斗
			m_countIndex = m_battleCountSecs;
			// If the count-up timer is already running, it keeps going, and the next tick counts
			// down because m_state is now STATE_READY.
			if (!m_timer.isStart())
				m_timer.Start();
			setCountDownMC(m_countIndex);

			m_btnCancel.hide();
			m_btnStart.hide();
			m_waitCountTxt.hide();
			m_countTxt.show();
		}


		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// The cast expects the tag string given to showPromptMessageBox; only "quit" is
			// handled.
			string promptTag = (string)param;

			if (promptTag.Equals("quit")) {
				if (buttonStyle == PromptDefine.ButtonStyle.Ok) {
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_TEAM_DO);
					GameFunction.hideMediator("GB_WINDOW_MEDIATOR");
				}
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_btnClose)) {
				// Closing is ignored during the battle countdown.
				if (m_state == STATE_READY)
					return;
				bool flags = false;
				TeamMemberInfo captainData = AppCC.instance.teamController.getMyTeamMember(GameCommonInfo.MY_UID);
				if (captainData != null && captainData.isCaptain)
					flags = true;
				// A captain who is not matching leaves at once; a matching captain or any member
				// must first confirm in the "quit" prompt, whose Ok in onPromptResponse performs
				// the same exit.
				if (m_isMatching || !flags) {
					// 弹一个框
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox
						(LanguageConfig.instance.getCommonString(2671), 
						string.Empty, "quit", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
				} else {
					// 通知组队管理器
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXIT_TEAM_DO);
					GameFunction.hideMediator("GB_WINDOW_MEDIATOR");
				}
			} else if (wrapper.Equals(m_btnCancel)) {
				// Clearing the flag before setReady makes it stop the timer and show Start again,
				// and then matching is cancelled on the server side.
				m_isMatching = false;
				setReady();
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TVT_START_MATCH_DO, false);
			} else if (wrapper.Equals(m_btnStart)) {
				// Setting the flag first makes setReady start the count-up from 0 and show Cancel.
				m_isMatching = true;
				setReady();
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TVT_START_MATCH_DO, true);
			} else if (wrapper.Equals(m_btnInvite)) {
				if (m_state == STATE_READY)
					return;
				// Invites are blocked while matching, and a guide message is shown instead.
				if (m_isMatching) {
					AppCC.instance.promptController.showPromptGuideBox
					(LanguageConfig.instance.getCommonString(StaticValue.PVP2673), true, PromptDefine.AudioStyle.Common);
					return;
				}
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_SIMPLE_FRIEND, FriendSimpleMediator.TEAM);
			} else if (wrapper.Equals(m_btnWorld)) {
				if (m_state == STATE_READY)
					return;
				if (m_isMatching) {
					AppCC.instance.promptController.showPromptGuideBox
					(LanguageConfig.instance.getCommonString(StaticValue.PVP2673), true, PromptDefine.AudioStyle.Common);
					return;
				}
				// World stays disabled until reset enables it again.
				m_btnWorld.isEnabled = false;
				MyTeamWrapper.tryInviteWorldPVE();
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) { }
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }
	}
}
