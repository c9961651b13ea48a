/*
 * Drives a voice-recording popup with no mask through notifications. SHOW_VOICE_WIN checks that
 * system 201 is open, that a guild exists for channel 3 and that CD 1007 has run out, then stores
 * the channel and starts recording in initData. initData runs right away if the window is already
 * visible, or when the window is shown. HIDE_VOICE_WIN carries a bool: true ends the recording,
 * sends it as a PROCESS_VOICE_CHAT notification and starts the chat CD, false just stops
 * recording, and the window hides either way. m_needWaitHide covers a hide that arrives before the
 * window is visible: initData then ends the new recording and hides at once.
 */
using System;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor {
    /// <summary>
    /// 提前准备的语音系统
    /// </summary>
    class NoMaskWindowMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener {
        //语音播放
        public static int INDEX_VOICE = 1;

        /// <summary>
        /// Content mode of the window. Every handler acts only when it equals INDEX_VOICE.
        /// </summary>
        private int m_index;
        /// <summary>
        /// Channel taken from the SHOW notification body; it becomes the message type and the
        /// channel passed to the voice helper.
        /// </summary>
        private int m_yuYinChannel;

        /// <summary>
        /// Set from the HIDE notification body. It decides whether judgeSendVoice sends the
        /// recording or throws it away.
        /// </summary>
        private bool m_inRange = false;

        /// <summary>
        /// Records a hide request that arrived while the window was not visible, so initData can
        /// cancel the recording it is about to start.
        /// </summary>
        private bool m_needWaitHide = false;

        private NoMaskWindowView m_view;
        public NoMaskWindowMediator()
            : base("NO_MASK_WINDOW_MEDIATOR", "NoMaskWindowPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Block, -1, true) {
            // Alpha 0 makes the window's backdrop invisible.
            m_modeAlpha = 0;
        }

        protected override void doInitUIs(GameObject view) {
            m_view = view.GetComponent<NoMaskWindowView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies) {
            listInnerNotifies.Add("SHOW_VOICE_WIN");
            listInnerNotifies.Add("HIDE_VOICE_WIN");
            listInnerNotifies.Add("CHANGE_VOICE_STATE");
            listInnerNotifies.Add("NO_RECORD_PERMISSION");
        }

        protected override void handleNotificationInner(INotification notification) {
            if (notification.Name.Equals("SHOW_VOICE_WIN")) {
                bool openFlag = AppCC.instance.myPlayerController.isSysOpen(201);
                if (!openFlag) {
                    string openStr = ConfigDataManagerCenter.getOpenStrWithoutSystemName(201, true);
                    AppCC.instance.promptController.showPromptGuideBox(openStr, true, PromptDefine.AudioStyle.Common);
                    return;
                }

                // The body must be a boxed int, otherwise the cast throws. Channel 3 also needs a
                // guild ID above 0.
                int yuyinChannel = (int)notification.Body;
                if (yuyinChannel == 3) {
                    //如果没有公会，不让发公会语音
                    int gangId = AppCC.instance.myPlayerController.getRoleData().getGangID();
                    if (gangId <= 0) {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(542), true, PromptDefine.AudioStyle.Common);
                        return;
                    }
                }
                // A missing CD record counts as 0 seconds, so sending is allowed.
                ClientCDInfo tmpInfo = AppCC.instance.myPlayerController.getCDInfo(1007);
                int leftTime = 0;
                if (tmpInfo != null) {
                    leftTime = tmpInfo.lefttime;
                }

                if (leftTime > 0) {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2446, leftTime), true, PromptDefine.AudioStyle.Common);
                    return;
                }

                // Clears a pending hide from an earlier attempt, so a new recording is not
                // cancelled at once.
                m_needWaitHide = false;
                m_index = INDEX_VOICE;
                m_yuYinChannel = yuyinChannel;
                // A hidden window is shown through its mediator name and reaches initData through
                // doShowWindowInner. A visible one restarts recording directly.
                if (!this.isWindowVisibled()) {
                    GameFunction.showMediator("NO_MASK_WINDOW_MEDIATOR");
                } else {
                    this.initData();
                }
            } else if (notification.Name.Equals("CHANGE_VOICE_STATE")) {
                // State changes are ignored while the window is hidden.
                if (!this.isWindowVisibled()) {
                    return;
                }

                if (m_index == INDEX_VOICE) {
                    bool changeTemp = (bool)notification.Body;
                    m_view.m_voiceWrapper.setState(changeTemp);
                }
            } else if (notification.Name.Equals("HIDE_VOICE_WIN")) {
                // The hide is only marked here and carried out in initData once the window shows.
                if (!this.isWindowVisibled()) {
                    m_needWaitHide = true;
                    return;
                }

                if (m_index == INDEX_VOICE) {
                    // The body must be a boxed bool. It is stored before judgeSendVoice reads it.
                    m_inRange = (bool)notification.Body;
                    this.judgeSendVoice();

                    this.hideWindow(false);
                }
            } else if (notification.Name.Equals("NO_RECORD_PERMISSION")) {
                // The permission prompt appears whether or not the window is visible; only the
                // hide depends on visibility.
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2484), true, PromptDefine.AudioStyle.Common);

                if (!this.isWindowVisibled()) {
                    return;
                }
                this.hideWindow(false);
            }
        }

        /// <summary>
        /// EndAndSendVoice returns 0 on failure, which shows a prompt. Any other value is used as
        /// the clip duration, and the out string becomes the message content. A successful send
        /// restarts CD 1007 with the chat CD from the VIP config for the player's VIP level,
        /// creating the CD record if none exists.
        /// </summary>
        private void judgeSendVoice() {
            if (m_inRange) {
                //语音录制和发送
                string sendInfo = string.Empty;
                int resultInt = RongyunFactory.rongyunHelper.EndAndSendVoice(m_yuYinChannel, GameCommonInfo.SERVER_ID, out sendInfo);
                if (resultInt == 0) {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2441), true, PromptDefine.AudioStyle.Common);
                } else {
                    RongyunMessage msg = new RongyunMessage();
                    msg.nType = m_yuYinChannel;
                    msg.nTarget = GameCommonInfo.SERVER_ID;
                    msg.nSender = GameCommonInfo.MY_UID;
                    //发送json格式的信息，当服务器收到的时候可以做相应的审查
                    msg.content = sendInfo;
                    msg.nDuration = resultInt;

                    ApplicationFacade.getInstance().SendNotification("PROCESS_VOICE_CHAT", msg);

                    //语音发送设置CD
                    RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                    int svrLevel = roleData.getVipLevel();
                    VipConfigData vipConfig = ConfigDataManagerCenter.getInstance().getData(56, svrLevel) as VipConfigData;

                    //设置CD
                    ClientCDInfo tmpInfo = AppCC.instance.myPlayerController.getCDInfo(1007);
                    if (tmpInfo == null) {
                        tmpInfo = new ClientCDInfo();
                        tmpInfo.cdtype = 1007;
                    }
                    // vipConfig is used without a null check, so the VIP config must contain the
                    // player's VIP level.
                    tmpInfo.lefttime = vipConfig.getChatCD();
                    AppCC.instance.myPlayerController.addCDInfo(tmpInfo);
                }
            } else {
                RongyunFactory.rongyunHelper.EndRecord();
            }
        }

        protected override void doPrepareWindow() {
            m_view.reset();
        }

        protected override void doShowWindowInner() {
            this.initData();
        }

        /// <summary>
        /// Starts recording and shows the indicator with its timer in the recording state. If a
        /// hide came in before the window was visible, the recording stops and the window hides at
        /// once.
        /// </summary>
        protected void initData() {
            if (m_index == INDEX_VOICE) {
                DebugInfo.LogWarning("StartRecord");
                RongyunFactory.rongyunHelper.StartRecord();
                m_view.m_voiceWrapper.show();
                m_view.m_voiceWrapper.addTimerEvent();
                m_view.m_voiceWrapper.setState(true);

                if (m_needWaitHide) {
                    RongyunFactory.rongyunHelper.EndRecord();
                    this.hideWindow(false);
                }
            }
        }

        protected override void addEvent() {

        }

        protected override void removeEvent() {

        }

        /// <summary>
        /// Clears the pending-hide flag and stops the indicator timer, so a later show starts
        /// clean.
        /// </summary>
        protected override void doHideWindowInner() {
            if (m_index == INDEX_VOICE) {
                m_needWaitHide = false;
                m_view.m_voiceWrapper.removeTimerEvent();
            }
        }

        /// <summary>
        /// The view reference is dropped after the base teardown, so later notifications must not
        /// reach m_view; the handlers check visibility before using it.
        /// </summary>
        protected override void doDestroyWindowInner() {
            base.doDestroyWindowInner();
            m_view = null;
        }

        #region IUIButtonWrapperEventListener implementation
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
        }
        #endregion
    }
}
