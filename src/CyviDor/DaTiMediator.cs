/*
 * Runs the answer-quiz activity window. It joins the alive ask-answer activity and follows the
 * server's progress messages as they move between start, question, answer and end statuses. For
 * each question it records whether the player was right, and it drives the view, tween queues and
 * cooldown display from those messages. The scene hands itself over through DO_INIT_ANSWER_COPY so
 * the mediator can read the player's chosen side and location state, and a global timer tick sends
 * a position sync when that location state returns to 1. Leaving goes through goBack, and the
 * answer state is reset on prepare and on hide so each showing starts fresh.
 */
namespace CyviDor
{
    using com.bridano.v2.activity;
    using com.bridano.v2.copy;
    using com.bridano.v2.scene;
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class DaTiMediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener, IGlobalTimerLocalListener
    {
        private DaTiView m_view;
        /// <summary>
        /// Activity joined on TRY_ENTER_ANSWER_COPY. Several handlers return early while this is
        /// null, and doHideWindowInner clears it.
        /// </summary>
        private com.bridano.v2.activity.ClientActivityInfo m_activityInfo;
        /// <summary>
        /// Cached activity state; setActivityState refreshes the info text only when a different
        /// state arrives.
        /// </summary>
        private kActivityState m_currentActivityState;
        /// <summary>
        /// Previous progress message, null until the first ANSWER_DATE_NOTI after showing.
        /// ANSWER_DATE_NOTI compares each new message's status with this one to detect transitions.
        /// </summary>
        private MessageAnswerCopyProgressNoti m_msg;
        /// <summary>
        /// Key holds the question's progress number and value holds the player's chosen answer,
        /// where -1 means nothing was chosen.
        /// </summary>
        private KeyValueVO m_curAnswer;
        /// <summary>
        /// Per-question results indexed by progress minus one: 1 for right, 0 for wrong, -1 for
        /// unanswered. MY_RIGHT_ANSWER_DATE_NOTI replaces the whole list.
        /// </summary>
        private List<int> m_rightList;
        private DaTiScene m_scene;
        /// <summary>
        /// Last location state seen from the scene. It starts at 1 and becomes 2 when the scene
        /// reports 2, and only a later report of 1 triggers a sync.
        /// </summary>
        private int m_lastPosState;

        /// <summary>
        /// The registered name DA_TI_MEDIATOR is the one getAnswerMsg looks up, and the tween queue
        /// calls below use the same DaTiPF string.
        /// </summary>
        public DaTiMediator() : base("DA_TI_MEDIATOR", "DaTiPF", UIWidget.Pivot.Center, -1, 0, 0, true, false)
        {
        }

        /// <summary>
        /// Lets code without a mediator reference read the current progress message by looking up
        /// the registered instance by name. The result is null before the first progress message
        /// and after hide.
        /// </summary>
        public static MessageAnswerCopyProgressNoti getAnswerMsg()
        {
            DaTiMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("DA_TI_MEDIATOR") as DaTiMediator;
            return mediator.getMsg();
        }

        public MessageAnswerCopyProgressNoti getMsg()
        {
            return this.m_msg;
        }

        /// <summary>
        /// Sends the player's position as an EntityMove sync. Each coordinate is scaled by 1000 and
        /// rounded up to an integer, so x = -0.0015 becomes CeilToInt(-1.5) = -1. The message also
        /// carries the global frame count and the random index from the player's data mediator.
        /// </summary>
        protected void tellServerMyNewPosition()
        {
            EntityMove proto = new EntityMove();
            proto.entity_id = GameCommonInfo.MY_UID;
            proto.move_type = 0x18;
            Vector3 playerPos = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getPosition3();
            proto.dest_x = Mathf.CeilToInt(playerPos.x * 1000f);
            proto.dest_y = Mathf.CeilToInt(playerPos.y * 1000f);
            proto.dest_z = Mathf.CeilToInt(playerPos.z * 1000f);
            proto.framecount = GlobalTimer.frameCount;
            proto.random = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter().getPlayerDataMediator().getRandomIndex();
            proto.keycode = 0x3e9;
            ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", proto);
        }

        /// <summary>
        /// The answer holder and result list are created here so that doPrepareWindow can reset
        /// them. m_lastPosState starts at 1, so no sync is sent until the scene has reported state
        /// 2 at least once.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<DaTiView>();
            this.m_view.init();
            this.m_curAnswer = new KeyValueVO(0, 0);
            this.m_rightList = new List<int>();
            this.m_lastPosState = 1;
        }

        /// <summary>
        /// These names are the ones handleNotificationInner compares against; a name added here
        /// without a branch there is ignored.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("TRY_ENTER_ANSWER_COPY");
            listInnerNotifies.Add("DO_INIT_ANSWER_COPY");
            listInnerNotifies.Add("MY_RIGHT_ANSWER_DATE_NOTI");
            listInnerNotifies.Add("ANSWER_DATE_NOTI");
            listInnerNotifies.Add("ANSWER_COPY_ENTER_SCENE_NOTI");
            listInnerNotifies.Add("ACITIVITY_NOTI");
            listInnerNotifies.Add("ACTIVITY_PREPER_COUNT_DOWN");
            listInnerNotifies.Add("ACTIVITY_PREPER_COUNT_DOWN_END");
            listInnerNotifies.Add("CD_COUNT_DONW");
            listInnerNotifies.Add("END_CD_COUNT_DONW");
            listInnerNotifies.Add("MY_DA_TI_SELECT_ANSWER");
            listInnerNotifies.Add("LEAVE_ACITIVITY_END");
            listInnerNotifies.Add("PROCESS_END_DA_TI_COPY");
            listInnerNotifies.Add("EXIT_ACTIVITY_COPY");
            listInnerNotifies.Add("BACK_ONLINE_NOTI");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("TRY_ENTER_ANSWER_COPY"))
            {
                // The activity's state is cached before the join request is sent, and
                // updateActivityState reads it when the window shows.
                this.m_activityInfo = ApplicationControllerCenter.getInstance().mailController.getAliveActivityBy(kActivityType.enmActivityType_AskAnswer);
                if (this.m_activityInfo != null)
                {
                    this.m_currentActivityState = (kActivityState) this.m_activityInfo.state;
                    ApplicationFacade.getInstance().SendNotification("JOIN_ACITIVITY_DO", new KeyValueVO(this.m_activityInfo.activityid, 0));
                }
                else
                {
                    // When no ask-answer activity is alive, a common-string prompt is shown and
                    // nothing is joined.
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x74c, new object[0]), true, PromptDefine.AudioStyle.Common);
                }
            }
            else if (notification.Name.Equals("BACK_ONLINE_NOTI"))
            {
                // Reconnecting only leaves the activity while this window is visible; otherwise
                // the notification is ignored.
                if (!base.isWindowVisibled())
                {
                    return;
                }
                this.goBack();
            }
            else if (notification.Name.Equals("DO_INIT_ANSWER_COPY"))
            {
                // The body is cast with as, so a body of another type leaves m_scene null and the
                // scene-dependent steps are skipped.
                this.m_scene = notification.Body as DaTiScene;
            }
            else if (notification.Name.Equals("PROCESS_END_DA_TI_COPY"))
            {
                this.goBack();
            }
            else if (notification.Name.Equals("EXIT_ACTIVITY_COPY"))
            {
                // Exiting only does something after an activity was joined, and then takes the
                // full goBack path.
                if (this.m_activityInfo == null)
                {
                    return;
                }
                this.goBack();
            }
            else if (notification.Name.Equals("LEAVE_ACITIVITY_END"))
            {
                // This branch calls goBackInner directly instead of goBack, so it neither exits a
                // battle nor sends another LEAVE_ACITIVITY_DO.
                if (this.m_activityInfo == null)
                {
                    return;
                }
                this.goBackInner();
            }
            else if (notification.Name.Equals("MY_DA_TI_SELECT_ANSWER"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                int myAnswer = (int) notification.Body;
                // The selection is held until the answer phase. There, a present scene's
                // getMyAnswer overwrites it; with no scene, this value is the one judged.
                this.m_curAnswer.m_value = myAnswer;
            }
            else if (notification.Name.Equals("ANSWER_COPY_ENTER_SCENE_NOTI"))
            {
                if (this.m_activityInfo == null)
                {
                    return;
                }
                // The int body is forwarded unchanged as the scene-entry request, and only while
                // an activity is joined.
                int body = (int) notification.Body;
                base.SendNotification("REQ_SERVER_ENTER_SCENE_DO", body);
            }
            else if (notification.Name.Equals("MY_RIGHT_ANSWER_DATE_NOTI"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                // The view needs progress and status from m_msg, so a result list that arrives
                // before any progress message is dropped. That list is requested again when the
                // first progress message comes in.
                if (this.m_msg == null)
                {
                    return;
                }
                this.m_rightList = (List<int>) notification.Body;
                this.m_view.setMyRightCount(this.m_rightList, this.m_msg.progress, this.m_msg.status);
            }
            else if (notification.Name.Equals("ANSWER_DATE_NOTI"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                MessageAnswerCopyProgressNoti msg = (MessageAnswerCopyProgressNoti) notification.Body;
                switch (msg.status)
                {
                    case kAnswerCopyProgressStatus.kAnswerCopyProgressStatusStart:
                        break;

                    case kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion:
                        break;

                    case kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer:
                        // During the answer phase, answer 1 triggers the left side and answer 0
                        // the right side; any other value or a missing scene triggers nothing.
                        if (msg.answerSpecified && (this.m_scene != null))
                        {
                            if (msg.answer == 1)
                            {
                                this.m_scene.doLeftSideTrigger();
                            }
                            else if (msg.answer == 0)
                            {
                                this.m_scene.doRightSideTrigger();
                            }
                        }
                        break;

                    case kAnswerCopyProgressStatus.kAnswerCopyProgressStatusEnd:
                        break;
                }
                // Any running DaTiPF tween queue is stopped before a transition below may start
                // queue 5 or 6.
                UITweenerWrapperManager.instance.stopTweenerQueue("DaTiPF");
                if (this.m_msg != null)
                {
                    // Question to Answer transition: the player's answer for this question is
                    // sent, judged and stored, then the reveal tween is played.
                    if ((this.m_msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion) && (msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer))
                    {
                        this.m_curAnswer.m_key = msg.progress;
                        if (this.m_scene != null)
                        {
                            // When getMyAnswer returns -1, no ANSWER_DATE_DO is sent. A fresh
                            // KeyValueVO is sent rather than m_curAnswer, which is reset to -1 a
                            // few lines below.
                            this.m_curAnswer.m_value = this.m_scene.getMyAnswer();
                            if (this.m_curAnswer.m_value != -1)
                            {
                                KeyValueVO body = new KeyValueVO(0, 0);
                                body.m_key = this.m_curAnswer.m_key;
                                body.m_value = this.m_curAnswer.m_value;
                                base.SendNotification("ANSWER_DATE_DO", body);
                            }
                        }
                        int rightAnswer = msg.answer;
                        // Progress counts from 1, so progress 3 writes index 2. An index outside
                        // the list, for example when the list is still empty after prepare, is
                        // skipped.
                        int index = msg.progress - 1;
                        if ((index >= 0) && (index < this.m_rightList.Count))
                        {
                            // Example with right answer 1: a choice of 1 stores 1, a choice of -1
                            // stores -1, and a choice of 0 stores 0.
                            if (this.m_curAnswer.m_value == rightAnswer)
                            {
                                this.m_rightList[index] = 1;
                            }
                            else if (this.m_curAnswer.m_value == -1)
                            {
                                this.m_rightList[index] = -1;
                            }
                            else
                            {
                                this.m_rightList[index] = 0;
                            }
                        }
                        // The choice is cleared so the next question starts with no answer chosen.
                        this.m_curAnswer.m_value = -1;
                        // The label shows one common string while questions remain, for example
                        // progress 4 of 10. It shows another once progress reaches the total.
                        if (msg.progress < msg.total_progress)
                        {
                            this.m_view.m_nextTxt.m_label.text = LanguageConfig.instance.getCommonString(0x756, new object[0]);
                        }
                        else
                        {
                            this.m_view.m_nextTxt.m_label.text = LanguageConfig.instance.getCommonString(0x757, new object[0]);
                        }
                        UITweenerWrapperManager.instance.playTweenerQueue("DaTiPF", 5, null, false, null, null, true, false);
                    }
                    else if ((this.m_msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer) && (msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion))
                    {
                        // Answer to Question transition plays tween queue 6 instead of changing
                        // the view state.
                        UITweenerWrapperManager.instance.playTweenerQueue("DaTiPF", 6, null, false, null, null, true, false);
                    }
                    else if ((this.m_msg.status != kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer) || (msg.status != kAnswerCopyProgressStatus.kAnswerCopyProgressStatusEnd))
                    {
                        this.m_view.setState(msg.status);
                    }
                    // m_msg is replaced only after the comparisons, so they always see the
                    // previous message.
                    this.m_msg = msg;
                }
                else
                {
                    // For the first message after showing, the state is set directly and the
                    // result list is requested; it arrives as MY_RIGHT_ANSWER_DATE_NOTI.
                    this.m_view.setState(msg.status);
                    this.m_msg = msg;
                    base.SendNotification("GET_MY_RIGHT_ANSWER_DATE_DO");
                }
                // Whatever the transition, the result counts, details and the cooldown of type
                // 0x3eb are refreshed from the newest message. The cooldown refresh is skipped
                // when there is no cooldown record.
                this.m_view.setMyRightCount(this.m_rightList, this.m_msg.progress, this.m_msg.status);
                this.m_view.setDetails(this.m_msg);
                com.bridano.v2.character.ClientCDInfo cDInfo = AppCC.instance.myPlayerController.getCDInfo(0x3eb);
                if (cDInfo != null)
                {
                    this.m_view.updateCD(cDInfo.lefttime, this.m_msg.status);
                }
                this.updateActivityState();
            }
            else if (notification.Name.Equals("CD_COUNT_DONW") || notification.Name.Equals("END_CD_COUNT_DONW"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                // Only cooldowns of type 0x3eb are handled, and only once a progress message
                // exists, because its status is passed to the view.
                com.bridano.v2.character.ClientCDInfo cdInfo = (com.bridano.v2.character.ClientCDInfo) notification.Body;
                if (cdInfo.cdtype != 0x3eb)
                {
                    return;
                }
                if (this.m_msg == null)
                {
                    return;
                }
                this.m_view.updateCD(cdInfo.lefttime, this.m_msg.status);
                if (notification.Name.Equals("END_CD_COUNT_DONW"))
                {
                    // When that cooldown ends while the quiz is at End status, the window leaves
                    // through goBack.
                    if (this.m_msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusEnd)
                    {
                        this.goBack();
                    }
                }
            }
            else if (notification.Name.Equals("ACITIVITY_NOTI"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                if (this.m_activityInfo == null)
                {
                    return;
                }
                // Re-reads the state field of the cached activity object; setActivityState ignores
                // it unless the state changed.
                this.setActivityState((kActivityState) this.m_activityInfo.state);
            }
            else if (notification.Name.Equals("ACTIVITY_PREPER_COUNT_DOWN"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                if (this.m_activityInfo == null)
                {
                    return;
                }
                // Both countdown notifications are checked against the joined activity id and only
                // refresh the start countdown while the cached state is Ready.
                int activityID = (int) notification.Body;
                if (activityID != this.m_activityInfo.activityid)
                {
                    return;
                }
                if (this.m_currentActivityState == kActivityState.enmActivityState_Ready)
                {
                    this.m_view.updateActivityStartCD(this.m_activityInfo.countdown);
                }
            }
            else if (notification.Name.Equals("ACTIVITY_PREPER_COUNT_DOWN_END"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                if (this.m_activityInfo == null)
                {
                    return;
                }
                int activityID = (int) notification.Body;
                if (activityID != this.m_activityInfo.activityid)
                {
                    return;
                }
                if (this.m_currentActivityState == kActivityState.enmActivityState_Ready)
                {
                    this.m_view.updateActivityStartCD(this.m_activityInfo.countdown);
                }
            }
        }

        /// <summary>
        /// Resets the view and the per-question results before showing. m_msg is cleared on hide
        /// instead, not here.
        /// </summary>
        protected override void doPrepareWindow()
        {
            base.doPrepareWindow();
            this.m_view.reset();
            this.m_rightList.Clear();
            this.m_curAnswer.m_value = -1;
        }

        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();
            this.updateActivityState();
            // After refreshing the info text, tells the server loading finished with the team id
            // and clears the JUDGE_SCENE_GROUND global state.
            base.SendNotification("TELL_SERVER_ENTER_LOAD_FINISH_DO", ApplicationControllerCenter.getInstance().teamController.getMyTeamID());
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JUDGE_SCENE_GROUND, false);
        }

        /// <summary>
        /// Repeating the current state does nothing, so the view is refreshed only on a real
        /// change.
        /// </summary>
        protected void setActivityState(kActivityState newState)
        {
            if (this.m_currentActivityState == newState)
            {
                return;
            }
            this.m_currentActivityState = newState;
            this.updateActivityState();
        }

        /// <summary>
        /// In Ready the info text is shown. Otherwise it is shown at End status and hidden for the
        /// other statuses. With no progress message yet outside Ready, its visibility is left
        /// unchanged.
        /// </summary>
        protected void updateActivityState()
        {
            if (this.m_currentActivityState == kActivityState.enmActivityState_Ready)
            {
                this.m_view.m_infoTxt.show();
            }
            else
            {
                if (this.m_msg == null)
                {
                    return;
                }
                if (this.m_msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusEnd)
                {
                    this.m_view.m_infoTxt.show();
                }
                else
                {
                    this.m_view.m_infoTxt.hide();
                }
            }
        }

        protected override void addEvent()
        {
            // The timer listener lives between addEvent and removeEvent, so onGlobalTimerLocal
            // runs only in that span.
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        }

        protected override void removeEvent()
        {
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }

        /// <summary>
        /// Clears the message, activity and state, then sets cooldown 0x3eb to zero time left. A
        /// new record with that type is created if none exists, and the record is passed to
        /// addCDInfo.
        /// </summary>
        protected override void doHideWindowInner()
        {
            this.m_msg = null;
            this.m_activityInfo = null;
            this.m_currentActivityState = kActivityState.enmActivityState_None;
            com.bridano.v2.character.ClientCDInfo info = AppCC.instance.myPlayerController.getCDInfo(0x3eb);
            if (info == null)
            {
                info = new com.bridano.v2.character.ClientCDInfo();
                info.cdtype = 0x3eb;
            }
            info.lefttime = 0;
            AppCC.instance.myPlayerController.addCDInfo(info);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // After destroy the view reference is gone and a new doInitUIs is needed before the
            // view is used again.
            this.m_view = null;
        }

        /// <summary>
        /// If still in a battle, the battle is exited and the current copy id is announced. A
        /// joined activity is then asked to leave, and the return to the last scene is left to the
        /// LEAVE_ACITIVITY_END branch; without an activity the window goes back directly.
        /// </summary>
        protected void goBack()
        {
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
            {
                this.doCloseBattle();
                base.SendNotification("EXIT_BATTLE_COPY_NOTI", ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyId());
            }
            if (this.m_activityInfo != null)
            {
                base.sendNotification("LEAVE_ACITIVITY_DO", new KeyValueVO(this.m_activityInfo.activityid, 0), string.Empty);
            }
            else
            {
                this.goBackInner();
            }
        }

        protected void doCloseBattle()
        {
            ApplicationControllerCenter.getInstance().battleApplicationController().exitBattle(false);
        }

        protected void goBackInner()
        {
            base.sendNotification("GO_BACK_LAST_SCENE", null, string.Empty);
        }

        /// <summary>
        /// The button listener methods are empty.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Sends a sync when the location state comes back to 1 after a 2. For the reports 2, 3, 1,
        /// the 3 leaves m_lastPosState at 2, so the final 1 sends one sync. For the reports 1, 3,
        /// 1, nothing is sent.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            if (null != this.m_scene)
            {
                int locState = this.m_scene.getLocState();
                if (locState == 2)
                {
                    this.m_lastPosState = locState;
                }
                else if ((this.m_lastPosState == 2) && (locState == 1))
                {
                    this.m_lastPosState = locState;
                    this.tellServerMyNewPosition();
                }
            }
            return false;
        }
    }
}
