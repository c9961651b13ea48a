/*
 * Drives a two-sided PK invite panel: the local player and the target character fill two
 * PvpPersonWrapper panels, and two STTimers built with a 1.0 interval run the countdowns.
 * setDetails fills the panels and calls setPkState, which reads m_bReadyToStart to choose a state.
 * While not ready, a wait countdown runs; when it expires, a prompt tagged "invite" offers to
 * re-invite or cancel. Once ready, a five-second start countdown runs, and when it ends a team
 * captain sends START_PK_DO. onInitWrapper must run before reset, setPkState or any tick, since it
 * creates both timers.
 */
using UnityEngine;

namespace CyviDor
{
    class PkInviteView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose = null;
		public TextFieldWrapper m_countTxt = null;
        public STTimer m_timer = null;
        /// <summary>
        /// Seconds left on the start countdown; setPkState seeds it with 5 and onTimeCount lowers
        /// it once per tick, leaving it at -1 after the request goes out.
        /// </summary>
        protected int m_countIndex = 0;

        public STTimer m_waittimer = null;
        protected int m_waitcountIndex = 0;

        public PvpPersonWrapper m_myWrapper = null;
        public PvpPersonWrapper m_otherWrapper = null;
        [HideInInspector]
        public int m_targetCharid = 0;
        /// <summary>
        /// Chooses the branch in setPkState; setDetails never assigns it from its readytostart
        /// argument, so it has to be set before setDetails or setPkState runs.
        /// </summary>
        [HideInInspector]
        public bool m_bReadyToStart = false;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			UIWrapperHelper.instance.dispose(m_countTxt, false, destroy);
            UIWrapperHelper.instance.dispose(m_myWrapper, false, destroy);
            UIWrapperHelper.instance.dispose(m_otherWrapper, false, destroy);
            m_timer = null;
            m_waittimer = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_timer = new STTimer(1.0f, onTimeCount);
            m_btnClose.addListener(this);
            m_waittimer = new STTimer(1f, onWaitTimeCount);
        }

        protected void onWaitTimeCount()
        {
            // The value is checked before it is lowered, so from a start of 3 the label shows 2,
            // 1, 0 on the first three ticks and the prompt opens on the fourth, leaving the index
            // at -1.
            if (m_waitcountIndex <= 0)
            {
                m_waitcountIndex = 0;
                m_waittimer.Stop();
                m_otherWrapper.m_infoTxt.text = string.Empty;

                // The "invite" string is the prompt's param and returns in onPromptResponse, where
                // Ok sends the invite again and any other button sends the cancel notification.
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                    LanguageConfig.instance.getCommonString(797), string.Empty, "invite", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this);
            }

            --m_waitcountIndex;
            if (m_waitcountIndex >= 0)
            {
                setWaitCountDownMC(m_waitcountIndex);
            }
           
        }

        protected void setWaitCountDownMC(int leftSec)
        {
			m_otherWrapper.m_infoTxt.text = LanguageConfig.instance.getCommonString (794, leftSec);
        }

        protected void onTimeCount()
        {
            // Same check-then-decrement pattern as the wait countdown: from 5 the label shows 4
            // down to 0 on ticks one to five, and the sixth tick stops the timer and calls
            // startpkReq.
            if (m_countIndex <= 0)
            {
                m_countIndex = 0;
                m_timer.Stop();

                startpkReq();
            }
            --m_countIndex;
            if (m_countIndex >= 0)
            {
                setCountDownMC(m_countIndex);
            }
        }

        protected void setCountDownMC(int leftSec)
        {
			m_countTxt.m_label.text = LanguageConfig.instance.getCommonString (795, leftSec);
        }

        protected void startpkReq()
        {
            com.bridano.v2.copy.TeamMemberInfo myinfo = AppCC.instance.teamController.getMyTeamMember(GameCommonInfo.MY_UID);
            // Only the captain of the local team sends the start notification; for other members,
            // or when the local UID has no team member entry, the countdown ends with no request.
            if (myinfo != null && myinfo.isCaptain)
            {
                
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.START_PK_DO, m_targetCharid);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnClose))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CANCEL_INVITE_PK_DO, m_targetCharid);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void reset()
        {
            m_timer.Stop();
            m_waittimer.Stop();
			m_otherWrapper.m_infoTxt.text = string.Empty;
			m_countTxt.hide();
            m_btnClose.hide();
        }

        public void setDetails(int charid, bool readytostart)
        {
            m_targetCharid = charid;     

            // The panels swap sources by flag: with readytostart false the local role goes into
            // m_myWrapper and the target into m_otherWrapper, and with it true the local role is
            // shown in m_otherWrapper and the target in m_myWrapper.
            if (!readytostart)
            {
                RoleData myinfo = AppCC.instance.myPlayerController.getRoleData();
                m_myWrapper.setDetails(myinfo);

                RoleData otherinfo = AppCC.instance.roleDataController.getFirstRole(charid);
                m_otherWrapper.setDetails(otherinfo);
            }
            else
            {
                RoleData otherinfo = AppCC.instance.myPlayerController.getRoleData();
                m_otherWrapper.setDetails(otherinfo);

                RoleData myinfo = AppCC.instance.roleDataController.getFirstRole(charid);
                m_myWrapper.setDetails(myinfo);
            }

            setPkState();
        }

        

        public void setPkState()
        {
            if (m_bReadyToStart)
            {
                UIUtility.recoverColorUISprite(m_otherWrapper.m_headSP);

                m_waittimer.Stop();
                m_otherWrapper.m_infoTxt.text = string.Empty;

                // The isStart check stops repeated calls from restarting a countdown already
                // running; the close button is hidden and the count text shown only when the
                // countdown first starts.
                if (!m_timer.isStart())
                {
                    m_countIndex = 5;
                    setCountDownMC(m_countIndex);
                    m_timer.Start();

                    m_btnClose.hide();
					m_countTxt.show();
                }             
            }
            else
            {
                UIUtility.grayColorUISprite(m_otherWrapper.m_headSP);

                m_timer.Stop();
				m_countTxt.hide();

                if (!m_btnClose.visible)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("PkInvitePF", 2, null);
                }

                if (!m_waittimer.isStart())
                {
                    ConstConfigData cfgData = ConfigDataManagerCenter.getConstConfig(59);
           
                    // The wait length in seconds is the first integer of constant config entry 59,
                    // and a wait timer that is already running is not reseeded.
                    m_waitcountIndex = cfgData.getFirstIntValue();
                    setWaitCountDownMC(m_waitcountIndex);
                    m_waittimer.Start();
                }                
            }
        }

        public void onReceiveCancel()
        {
            // The assist box is tagged "cancel", and any answer to it hides the whole PK invite
            // mediator through onPromptResponse.
            m_waittimer.Stop();
            m_otherWrapper.m_infoTxt.text = string.Empty;
            
            AppCC.instance.promptController.showPromptAssistBox(LanguageConfig.instance.getCommonString(796), "cancel", this);
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            string p = (string)param;
            if (p.Equals("invite"))
            {
                
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    RoleUtility.invitePk(m_targetCharid);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CANCEL_INVITE_PK_DO, m_targetCharid);
                }
            }
            else if (p.Equals("cancel"))
            {
                GameFunction.hideMediator(WindowMediatorNameDefine.PK_INVITE_MEDIATOR);
            }
        }
    }
}
