/*
 * Runs the single-player warm-up window through two timed phases that share one STTimer and the
 * m_countIndex counter, with m_state choosing the phase. setReady starts the wait phase: it shows
 * the player's own details and score and counts down from the configured wait total. During that
 * countdown it periodically sends a continue notification and, through the global timer, cycles
 * placeholder career heads in the opponent slot. When the wait reaches zero, a prompt asks whether
 * to keep waiting. setFight switches to the battle countdown and shows the first other team
 * member; at the end of that countdown the captain requests the PK start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.copy;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	/// <summary>
	/// 3v3单人热身界面
	/// </summary>
	internal class SingleInviteView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IGlobalTimerLocalListener
	{
		public const int STATE_WAIT = 1;
		public const int STATE_READY = 2;
		public UIImageButtonWrapper m_btnClose;		// 关闭按钮
		public TextFieldWrapper m_countTxt;			// 60秒,多少过后 倒计时
		// 时间动画更新，活动后还剩的时间
		public STTimer m_timer;
		// 等待剩下应该看到的数量
		protected int m_countIndex = 0;

		/// <summary>
		/// Stays 0 until setReady or setFight runs, and onTimeCount ignores ticks while it is 0.
		/// </summary>
		private int m_state = 0;
		/// <summary>
		/// Both values come from constant config (43, 131) in onInitWrapper and stay 0 if that
		/// entry is missing: m_waitTotleTime is where the wait countdown starts, and m_requestTIme
		/// is the step at which countWait re-sends the continue request.
		/// </summary>
		private int m_waitTotleTime = 0;
		private int m_requestTIme = 0;
		/// <summary>
		/// Guards against registering with GlobalTimer more than once; it is cleared together with
		/// each removal in setFight and reset.
		/// </summary>
		private bool m_isAddGloble = false;
		private float m_headCurSecs = 0.0f;
		private int m_curCareerHeadIndex = 1;

		// 右边我的信息
		public PvpPersonWrapper m_myWrapper;
		// 左边对方信息
		public PvpPersonWrapper m_otherWrapper;
		// 准备战斗倒计时(秒)
		public int m_battleCountSecs = 5;
		/// <summary>
		/// 换头时间间隔(秒)
		/// </summary>
		public float m_headDelatSecs = 0.1f;

		/// <summary>
		/// The timer is stopped here so no further onTimeCount runs against the wrappers that were
		/// just nulled.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose(m_myWrapper, false, destroy, true);
			m_myWrapper = null;
			UIWrapperHelper.instance.dispose(m_otherWrapper, false, destroy, true);
			m_otherWrapper = null;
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

			// Value index 0 gives the wait total and index 1 gives the request interval.
			ConstConfigData nduTime = CDMC.instance.getData(43, 131) as ConstConfigData;
			if (nduTime == null)
				return;
			m_waitTotleTime = nduTime.getValueBy(0);
			m_requestTIme = nduTime.getValueBy(1);
		}

		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			// Example: with m_headDelatSecs 0.1 and 0.016-second frames, the seventh frame brings
			// the sum to 0.112 and swaps the head; the overshoot is dropped because the sum is set
			// to 0 instead of reduced.
			m_headCurSecs += param.deltaTime;
			if (m_headCurSecs > m_headDelatSecs) {
				m_headCurSecs = 0;
				m_curCareerHeadIndex++;
				if (m_curCareerHeadIndex > 4)
					m_curCareerHeadIndex = 1;

				m_otherWrapper.m_headSP.spriteName = RoleData.getCareerHalfHeadStr(m_curCareerHeadIndex);
				m_otherWrapper.m_headSP.snap();
			}
			return true;
		}

		protected void setWaitCountDownMC(int leftSec)
		{
			m_otherWrapper.m_infoTxt.text = LanguageConfig.instance.getCommonString(StaticValue.PVP2396, leftSec);
		}

		// 每到0的时候发送，4，8，12的时候进行请求
		private void countWait()
		{
			// The zero check runs before the decrement, so 0 stays on screen for one full tick
			// before the prompt appears; an Ok answer reaches onPromptResponse, which calls
			// setReady and restarts from m_waitTotleTime.
			if (m_countIndex <= 0) {
				m_countIndex = 0;
				m_timer.Stop();
				m_otherWrapper.m_infoTxt.text = string.Empty;
				// 要不要提示
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox
					(LanguageConfig.instance.getCommonString(2391),
					 string.Empty, "invite",
					 PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
			// Trace with a total of 60 and an interval of 4: the ticks display 59, 58, 57, 56, and
			// the request goes out at 56, 52 and so on down to 0. On the stopping tick the counter
			// becomes -1; in C# -1 % 4 is -1, so no request is sent and nothing is displayed.
			m_countIndex--;
			if (m_countIndex % m_requestTIme == 0)
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CONTINUE_SINGLE_SCORE_DO);
			if (m_countIndex >= 0)
				setWaitCountDownMC(m_countIndex);
		}

		// 开始pk协议
		protected void startpkReq()
		{
			// Only the captain sends START_PK_DO; for other members the countdown simply stops.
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
			// With m_battleCountSecs 5, setFight shows 5, the next ticks show 4 through 0, and the
			// sixth tick stops the timer and calls startpkReq.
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

		//重置
		public void reset()
		{
			// m_state is left unchanged, so setReady or setFight must run to choose a phase again.
			m_timer.Stop();

			m_otherWrapper.m_infoTxt.text = string.Empty;
			m_otherWrapper.reset();
			m_countTxt.hide();
			m_btnClose.hide();

			m_isAddGloble = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}

		public void removeEvent()
		{
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}

		// 准备状态
		public void setReady()
		{
			// Despite the method name, this enters STATE_WAIT, the matching wait.
			m_state = STATE_WAIT;

			// 我的信息显示
			RoleData role = AppCC.instance.myPlayerController.getRoleData();
			m_myWrapper.setDetails(role);

			// If no score info exists, the score fields keep whatever they showed before.
			ClientSinglePKScorePlayerInfo score = PkMatchProxy.getMySingleScoreInfoHelper();
			if (score != null) {
				m_myWrapper.setSingleScore(score.score, score.totalfightcount, score.wincount);
			}

			// 准备战斗
			m_countIndex = m_waitTotleTime;
			setWaitCountDownMC(m_countIndex);
			m_timer.Start();

			m_btnClose.show();
			m_countTxt.hide();

			// Prevents a second registration when setReady runs again after an Ok in the invite
			// prompt.
			if (!m_isAddGloble) {
				m_isAddGloble = true;
				GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			}
			// Passes true here, while the close button and a cancelled prompt send the same
			// notification with false.
			ApplicationFacade.getInstance().SendNotification
				(ApplicationNotificationCenter.START_SINGLE_SCORE_DO, true);
		}

		public void setFight()
		{
			m_isAddGloble = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);

			m_state = STATE_READY;
			// 准备战斗
			m_countIndex = m_battleCountSecs;
			// The timer may still be running from the wait phase; it keeps running, and because
			// m_state was changed first, the next tick counts down instead.
			if (!m_timer.isStart())
				m_timer.Start();
			setCountDownMC(m_countIndex);
			m_btnClose.hide();
			m_countTxt.show();
			// 别人信息显示
			TeamMemberInfo otherMember = null;
			List<TeamMemberInfo> memberList = AppCC.instance.teamController.getMyTeamMemberList();
			// Takes the first member whose charid differs from MY_UID; if there is none,
			// m_otherWrapper keeps what it last showed.
			foreach (TeamMemberInfo item in memberList) {
				if (item.charid == GameCommonInfo.MY_UID)
					continue;
				else {
					otherMember = item;
					break;
				}
			}
			if (otherMember != null) {
				// 从引擎中获得的效果比较好
				m_otherWrapper.setTeamMember(otherMember);
			}
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// The cast expects the tag string given to showPromptMessageBox; only "invite" is
			// handled.
			string promptTag = (string)param;

			if (promptTag.Equals("invite")) {
				if (buttonStyle == PromptDefine.ButtonStyle.Ok) {
					setReady();
				} else {
					ApplicationFacade.getInstance().SendNotification
						(ApplicationNotificationCenter.START_SINGLE_SCORE_DO, false);
					GameFunction.hideMediator("SINGLE_INVITE_MEDIATOR");
				}
			}
		}


		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Close works in the wait phase until setFight hides the button.
			if (wrapper.Equals(m_btnClose)) {
				// 通知组队管理器
				ApplicationFacade.getInstance().SendNotification
					(ApplicationNotificationCenter.START_SINGLE_SCORE_DO, false);
				GameFunction.hideMediator("SINGLE_INVITE_MEDIATOR");
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) { }
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }
	}

}
