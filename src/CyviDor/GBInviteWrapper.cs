/*
 * Runs the panel shown while waiting for a contest match and counting into the fight. setReady
 * enters the wait state, sends the start-match request and starts a one-second timer counting down
 * from m_waitTotleTime. It also subscribes to the global timer, which cycles the opponent's head
 * through four career portraits. When the wait runs out, a prompt offers to wait again or cancel.
 * setFight stops the portrait cycling, shows the opponent from the team list and counts down
 * m_battleCountSecs, after which the captain sends START_PK_DO; m_state picks the countdown and
 * m_countIndex is shared by both.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.copy;

namespace CyviDor
{
    public class GBInviteWrapper : UIWrapper, IPromptEventListener,IUIButtonWrapperEventListener,IGlobalTimerLocalListener
    {
        /// <summary>
        /// Values of m_state. Its initial value, 0, makes timer ticks do nothing.
        /// </summary>
        public const int STATE_WAIT = 1;
        public const int STATE_READY = 2;

        public UIImageButtonWrapper m_btnClose;

        public TextFieldWrapper m_countTxt;

        /// <summary>
        /// Length of the wait, in ticks of the one-second timer; the next field is the length of
        /// the pre-fight countdown.
        /// </summary>
        public int m_waitTotleTime = 60;
        public int m_battleCountSecs = 5;

        public STTimer m_timer;
        protected int m_countIndex;

        int m_state;
        int m_contestid;

        /// <summary>
        /// Prevents adding this panel to the global timer twice. It is cleared whenever the panel
        /// is removed.
        /// </summary>
        bool m_isAddGloble = false;
        float m_headCurSecs;
        /// <summary>
        /// Career portrait index, cycled from 1 to 4 by onGlobalTimerLocal.
        /// </summary>
        int m_curCareerHeadIndex = 1;
        /// <summary>
        /// Seconds between portrait changes.
        /// </summary>
        public float m_headDelatSecs = 0.1f;

        public PvpPersonWrapper m_myWrapper;
        public PvpPersonWrapper m_otherWrapper;

       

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
            // Stops the timer before dropping the reference.
            if(m_timer != null)
                m_timer.Stop();
            m_timer = null;
        }

        override protected void onInitWrapper()
        {
            base.onInitWrapper();
            // One-second timer that drives onTimeCount. It is created stopped until setReady or
            // setFight starts it.
            m_timer = new STTimer(1f, new STTimer.EventHandler(onTimeCount));
            m_timer.Stop();
            m_btnClose.addListener(this);
            
        }

        /// <summary>
        /// Adds frame time and, once the total exceeds m_headDelatSecs, resets it to 0 and moves to
        /// the next portrait, wrapping from 4 back to 1. With 0.1 s and 0.03 s frames, the portrait
        /// changes every fourth frame (0.12 &gt; 0.1). The method always returns true.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            m_headCurSecs += param.deltaTime;
            if (m_headCurSecs > m_headDelatSecs)
            {
                m_headCurSecs = 0;
                m_curCareerHeadIndex++;
                if (m_curCareerHeadIndex > 4)
                {
                    m_curCareerHeadIndex = 1;
                }

                m_otherWrapper.m_headSP.spriteName = RoleData.getCareerHalfHeadStr(m_curCareerHeadIndex);
                m_otherWrapper.m_headSP.snap();
            }
            return true;
        }

        protected void setWaitCountDownMC(int leftSec)
        {
            m_otherWrapper.m_infoTxt.text = LanguageConfig.instance.getCommonString(2396, new object[] { leftSec });
        }

        /// <summary>
        /// Each tick decrements and shows the count. When the count is already 0 on entry, the tick
        /// stops the timer, clears the text and opens the "invite" prompt. Starting from 60, the
        /// text reads 59 after the first tick and 0 after the sixtieth, and the prompt appears on
        /// the sixty-first.
        /// </summary>
        private void countWait()
        {
            if (m_countIndex <= 0)
            {
                m_countIndex = 0;
                m_timer.Stop();

                m_otherWrapper.m_infoTxt.text = string.Empty;
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(2391), string.Empty, "invite", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this);
            }
            m_countIndex--;
            if (m_countIndex >= 0)
            {
                setWaitCountDownMC(m_countIndex);
            }
        }

        /// <summary>
        /// Only the team captain sends the start request. Other members, and a player with no team
        /// entry, do nothing.
        /// </summary>
        protected void startpkReq()
        {

            TeamMemberInfo teamInfo = AppCC.instance.teamController.getMyTeamMember(GameCommonInfo.MY_UID);
            if (teamInfo != null)
            {
                if (teamInfo.isCaptain)
                {
                    ApplicationFacade.getInstance().SendNotification("START_PK_DO",0);
                }
            }
        }


        protected void setCountDownMC(int leftSec)
        {
            m_countTxt.m_label.text = LanguageConfig.instance.getCommonString(2397, new object[] { leftSec});
        }

        /// <summary>
        /// Follows the same pattern as countWait. With 5 seconds, the text shows 4 down to 0, and
        /// the sixth tick stops the timer and calls startpkReq.
        /// </summary>
        private void countReadyToFight()
        {
            if (m_countIndex <= 0)
            {
                m_countIndex = 0;
                m_timer.Stop();
                startpkReq();
            }
            m_countIndex--;
            if (m_countIndex >= 0)
            {
                setCountDownMC(m_countIndex);
            }
        }

        /// <summary>
        /// Ticks in any other state are ignored.
        /// </summary>
        protected void onTimeCount()
        {
            if (m_state == STATE_READY)
            {
                countReadyToFight();
            }
            else if ( m_state == STATE_WAIT)
            {
                countWait();
            }
        }

        public void stopTimer()
        {
            if (m_timer != null)
                m_timer.Stop();
        }

        /// <summary>
        /// Returns the panel to idle by stopping the timer, clearing the opponent display, hiding
        /// the countdown and close button, and leaving the global timer. m_state is left unchanged.
        /// </summary>
        public void reset()
        {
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

        /// <summary>
        /// Starts or restarts the wait. Accepting the invite prompt calls it again, which resends
        /// the start-match request for the same contest id.
        /// </summary>
        public void setReady(int contestid)
        {
            m_contestid = contestid;
            m_state = STATE_WAIT;
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            m_myWrapper.setGBRole(roleData);
            m_countIndex = m_waitTotleTime;
            setWaitCountDownMC(m_countIndex);

            m_timer.Start();

            m_btnClose.show();
            m_countTxt.hide();

            if (!m_isAddGloble)
            {
                m_isAddGloble = true;
                GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
            }

            ApplicationFacade.getInstance().SendNotification("GB_START_MATCH_DO", m_contestid);
        }

        /// <summary>
        /// Leaves the global timer and switches to the fight countdown, starting the timer only if
        /// it is stopped. It shows the first team member who is not the player. A member with a
        /// negative char id reuses the player's own role data under a fixed name. A member with a
        /// known role is shown directly; otherwise public info is requested with
        /// GET_CHAR_PUBLIC_INFO_DO.
        /// </summary>
        public void setFight()
        {
            m_isAddGloble = false;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
            m_state = STATE_READY;
            m_countIndex = m_battleCountSecs;
            if(!m_timer.isStart())
                m_timer.Start();

            setCountDownMC(m_countIndex);

            m_btnClose.hide();
            m_countTxt.show();

            TeamMemberInfo opponent = null;
            List<TeamMemberInfo> memberList = AppCC.instance.teamController.getMyTeamMemberList();
            foreach (TeamMemberInfo info in memberList)
            {
                if (info.charid == GameCommonInfo.MY_UID)
                {
                    continue;
                }
                opponent = info;
                break;
            }

            if (opponent != null)
            {
                RoleData firstRole = AppCC.instance.roleDataController.getFirstRole(opponent.charid,opponent.zoneid);

                m_otherWrapper.setParam(opponent.charid);
                if (opponent.charid < 0)   //人机
                {
                    RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                    setOther(roleData);
                    m_otherWrapper.m_nameLB.m_content2.text = string.Empty;
                    m_otherWrapper.m_nameLB.m_content.text = LanguageConfig.instance.getCommonString(2683);
                
                }
                else if (firstRole != null)
                {
                    setOther(firstRole);
                }
                else
                {
                    GetCharVO vo = new GetCharVO();
                    vo.charId = opponent.charid;
                    vo.zoneId = opponent.zoneid;
                    ApplicationFacade.getInstance().SendNotification("GET_CHAR_PUBLIC_INFO_DO",vo);

                }
            }
        }

       

        /// <summary>
        /// Does nothing for null; otherwise it shows the role on the opponent wrapper.
        /// </summary>
        public void setOther(RoleData firstRole)
        {
            if (firstRole == null)
                return;

            m_otherWrapper.setGBRole(firstRole);
        }

       


        /// <summary>
        /// Handles only the "invite" prompt opened by countWait. OK restarts the wait for the same
        /// contest; any other answer cancels matching and hides the window.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            string style = (string)param;
            if (style.Equals("invite"))
            {
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    setReady(m_contestid);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification("GB_CANCEL_MATCH_DO", m_contestid);
                    GameFunction.hideMediator("GB_WINDOW_MEDIATOR");
                }
            }
        }

        /// <summary>
        /// The close button cancels matching for the current contest and hides the window, the same
        /// as declining the prompt.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnClose))
            {
                ApplicationFacade.getInstance().SendNotification("GB_CANCEL_MATCH_DO", m_contestid);
                GameFunction.hideMediator("GB_WINDOW_MEDIATOR");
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
