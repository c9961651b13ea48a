/*
 * Drives a main navigation panel: it shows or hides button groups by the current scene's type,
 * fills the elite attempt counter, the island star progress bar, the experience bar, the activity
 * and HongBao buttons, and a chat strip. onInitWrapper registers this view as the listener on its
 * buttons and on the chat scroll view, so clicks come back through onUIButtonWrapperClick and
 * onClick. The buy and reset buttons open a cost prompt tagged "buy" or "reset", and
 * onPromptResponse then checks the consume before sending a notification. Values that clicks need
 * are stored on the buttons with setParam by the set and update methods and read back with
 * getParam. m_curIslandBagid is shared between updateCopyStarAward and the star-award click.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Implements the three listener interfaces so the same instance can be passed to buttons, the
    /// chat scroll view and the prompt boxes.
    /// </summary>
    public class OfficialMainNavigationView : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IUIScrollViewWrapperEventListener
    {
        public NavigationButtonGroup m_btnContainer;
        public UIImageButtonWrapper m_btnCanDo;
        public UnityEngine.Transform m_editorViewPos;
        public UIWrapper m_islandContainer;
        public UIProgressBarWrapper m_PBCopyStarAward;
        public UIImageButtonWrapper m_starAward;
        public UIEffectHookWrapper m_btnEffect;
        public UIWrapper m_eliteContainer;
        public TextFieldWrapper m_leftcountTxt;
        public UIImageButtonWrapper m_btnBuy;
        public UIImageButtonWrapper m_btnReset;
        /// <summary>
        /// Island bag id of the current scene, written by updateCopyStarAward only when the scene
        /// type is 3, used as the key of the star-award request, and reset to 0 on dispose.
        /// </summary>
        protected int m_curIslandBagid;
        public NavigationButtonGroup m_btnLeftContainer;
        public UIProgressBarWrapper m_PBExp;
        public UIWrapper m_btnInviteCon;
        public NavigationButton m_btnInvite;
        public UIWrapper m_labelContainer;
        public ScrollChatWrapper m_chatWrapper;
        public UISpriteWrapper m_bagCanUseSp;
        public UISpriteWrapper m_mailSP;
        public UIWrapper m_actContain;
        public UIImageButtonWrapper m_btnHongBao;
        public UIImageButtonWrapper m_btnAct;
        /// <summary>
        /// Loaded lazily and cached by setActState the first time an activity icon is needed;
        /// cleared on dispose so a later load fetches it again.
        /// </summary>
        private UIAtlas m_skillIconAtlas;
        /// <summary>
        /// Upper bound on how many of the most recent chat notices InitChatData loads into the
        /// wrapper.
        /// </summary>
        public int max_chat_count = 20;

        public void InitChatData()
        {
            this.m_chatWrapper.reset();
            // Only notices whose show place is the chat place are requested; the wrapper is reset
            // first so the list is rebuilt from this source.
            List<CenterNoticeVO> showList = AppCC.instance.uiController.getShowList(CenterNoticeVO.SHOW_PLACE_CHAT);
            int count = showList.Count;
            int startIndex = 0;
            // Keeps only the newest entries: with 25 notices and a cap of 20, startIndex is 5 and
            // indices 5 to 24 are added in order; with 20 or fewer all are added, and an empty
            // list adds nothing.
            if (count > this.max_chat_count)
            {
                startIndex = count - this.max_chat_count;
            }
            for (int i = startIndex; i < count; i++)
            {
                CenterNoticeVO notice = showList[i];
                this.m_chatWrapper.addChatData(notice);
            }
        }

        /// <summary>
        /// Any click on the chat scroll view opens the chat mediator; the listener is attached to
        /// m_chatWrapper.m_ScrollWrapper in onInitWrapper.
        /// </summary>
        public void onClick(UIScrollViewWrapper wrapper)
        {
            GameFunction.showMediator("CHAT_MEDIATOR");
        }

        /// <summary>
        /// Only the Ok button acts. param is the tag string this view passed when opening the
        /// prompt, "reset" or "buy"; any other tag is ignored.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string promptKey = (string)param;
                if (promptKey.Equals("reset"))
                {
                    // The consume id is the one setIslandLimitInfo stored on the reset button. If
                    // the player cannot pay it for a quantity of 1, a localized message is sent
                    // with ASK_UP_VIP instead of the reset request.
                    int comsumeID = (int) this.m_btnReset.getParam();
                    if (!ConsumeUtility.isConsumeSatisfy(comsumeID, 1))
                    {
                        string commonString = LanguageConfig.instance.getCommonString(0x73d, new object[0]);
                        ApplicationFacade.instance.SendNotification("ASK_UP_VIP", commonString);
                    }
                    else
                    {
                        ApplicationFacade.instance.SendNotification("RESET_ELITE_DO");
                    }
                }
                else if (promptKey.Equals("buy"))
                {
                    // Same check as the reset branch, but with the buy button's stored consume id
                    // and BUY_ELITE_COPY_DO as the request.
                    int buyConsumeID = (int) this.m_btnBuy.getParam();
                    if (!ConsumeUtility.isConsumeSatisfy(buyConsumeID, 1))
                    {
                        string askVipText = LanguageConfig.instance.getCommonString(0x73d, new object[0]);
                        ApplicationFacade.instance.SendNotification("ASK_UP_VIP", askVipText);
                    }
                    else
                    {
                        ApplicationFacade.instance.SendNotification("BUY_ELITE_COPY_DO");
                    }
                }
            }
        }

        /// <summary>
        /// The base class is disposed first, then each sub-wrapper is passed to UIWrapperHelper and
        /// its field nulled. The second argument is true for the sprites, progress bars, star-award
        /// button, effect hook and chat wrapper, and false for the containers and the other
        /// buttons. m_editorViewPos is a plain Transform and is only nulled.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            this.m_skillIconAtlas = null;
            UIWrapperHelper.instance.dispose(this.m_btnInvite, false, destroy, true);
            this.m_btnInvite = null;
            UIWrapperHelper.instance.dispose(this.m_btnInviteCon, false, destroy, true);
            this.m_btnInviteCon = null;
            UIWrapperHelper.instance.dispose(this.m_actContain, false, destroy, true);
            this.m_actContain = null;
            UIWrapperHelper.instance.dispose(this.m_actContain, false, destroy, true);
            this.m_actContain = null;
            UIWrapperHelper.instance.dispose(this.m_btnHongBao, false, destroy, true);
            this.m_btnHongBao = null;
            UIWrapperHelper.instance.dispose(this.m_btnAct, false, destroy, true);
            this.m_btnAct = null;
            UIWrapperHelper.instance.dispose(this.m_btnCanDo, false, destroy, true);
            this.m_btnCanDo = null;
            UIWrapperHelper.instance.dispose(this.m_btnContainer, false, destroy, true);
            this.m_btnContainer = null;
            this.m_editorViewPos = null;
            UIWrapperHelper.instance.dispose(this.m_eliteContainer, false, destroy, true);
            this.m_eliteContainer = null;
            UIWrapperHelper.instance.dispose(this.m_leftcountTxt, false, destroy, true);
            this.m_leftcountTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnBuy, false, destroy, true);
            this.m_btnBuy = null;
            UIWrapperHelper.instance.dispose(this.m_btnReset, false, destroy, true);
            this.m_btnReset = null;
            UIWrapperHelper.instance.dispose(this.m_labelContainer, false, destroy, true);
            this.m_labelContainer = null;
            this.m_curIslandBagid = 0;
            UIWrapperHelper.instance.dispose(this.m_bagCanUseSp, true, destroy, true);
            this.m_bagCanUseSp = null;
            UIWrapperHelper.instance.dispose(this.m_PBCopyStarAward, true, destroy, true);
            this.m_PBCopyStarAward = null;
            UIWrapperHelper.instance.dispose(this.m_starAward, true, destroy, true);
            this.m_starAward = null;
            UIWrapperHelper.instance.dispose(this.m_btnEffect, true, destroy, true);
            this.m_btnEffect = null;
            UIWrapperHelper.instance.dispose(this.m_PBExp, true, destroy, true);
            this.m_PBExp = null;
            UIWrapperHelper.instance.dispose(this.m_chatWrapper, true, destroy, true);
            this.m_chatWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_mailSP, true, destroy, true);
            this.m_mailSP = null;
            UIWrapperHelper.instance.dispose(this.m_btnLeftContainer, false, destroy, true);
            this.m_btnLeftContainer = null;
            UIWrapperHelper.instance.dispose(this.m_islandContainer, false, destroy, true);
            this.m_islandContainer = null;
        }

        /// <summary>
        /// Listeners go on the buy, reset, star-award, HongBao, activity and invite buttons and on
        /// the chat scroll view. m_btnCanDo and the containers are not registered here.
        /// </summary>
        protected override void onInitWrapper()
        {
            this.m_btnBuy.addListener(this);
            this.m_btnReset.addListener(this);
            this.m_starAward.addListener(this);
            this.m_chatWrapper.m_ScrollWrapper.addListener(this);
            this.m_btnHongBao.addListener(this);
            this.m_btnAct.addListener(this);
            this.m_btnInvite.addListener(this);
        }

        /// <summary>
        /// Identifies the clicked button by comparing it with each field through Equals; a wrapper
        /// matching none of them is ignored.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnReset))
            {
                // Until an elite copy has been fought, a guide message is shown and no reset
                // prompt opens.
                if (!AppCC.instance.copyController.hasFightYetEliteCopy())
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x201, new object[0]), true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(20);
                    LimitInfo buyLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x15);
                    // Remaining elite attempts are the day limit 20 allowance plus the count
                    // bought under limit 0x15, minus the count used. With an allowance of 3, 2
                    // bought and 5 used, leftCount is 0 and the message 480 is shown instead of
                    // the prompt. setIslandLimitInfo uses the same formula.
                    int leftCount = (buyLimitInfo.doneCount + dayLimitInfo.totleCount) - dayLimitInfo.doneCount;
                    if (leftCount <= 0)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(480, new object[0]), true, PromptDefine.AudioStyle.Common);
                    }
                    else
                    {
                        int resetConsumeID = (int) wrapper.getParam();
                        LimitInfo resetLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(40);
                        // Resets left today come from limit 40 and fill the second line of the
                        // prompt. The "reset" tag routes the Ok answer back into onPromptResponse.
                        int resetLeft = resetLimitInfo.totleCount - resetLimitInfo.doneCount;
                        KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(resetConsumeID, 1);
                        string commonString = LanguageConfig.instance.getCommonString(0x202, new object[0]);
                        string resetLeftText = LanguageConfig.instance.getCommonString(299, new object[] { resetLeft });
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostTwoLineBox(commonString, resetLeftText, comsumeListFirstVO, "reset", this, PromptDefine.AudioStyle.Confirm);
                    }
                }
            }
            else if (wrapper.Equals(this.m_btnInvite))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_MYGANG_WINDOW", 11);
            }
            else if (wrapper.Equals(this.m_btnHongBao))
            {
                // The button is hidden at once, then the bonus id that setHongBaoState stored is
                // sent with GAIN_HONG_BAO_DO.
                wrapper.hide();
                int bonusid = (int) wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("GAIN_HONG_BAO_DO", bonusid);
            }
            else if (wrapper.Equals(this.m_btnBuy))
            {
                // Shows the first consume entry for a quantity of 1 as the price. Whether the
                // player can pay is only checked after Ok, in onPromptResponse.
                int buyConsumeID = (int) wrapper.getParam();
                KeyValueVO segment = ConsumeUtility.getComsumeListFirstVO(buyConsumeID, 1);
                string pContent = LanguageConfig.instance.getCommonString(0x203, new object[0]);
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox(pContent, segment, "buy", this, PromptDefine.AudioStyle.Confirm);
            }
            else if (wrapper.Equals(this.m_btnAct))
            {
                // The param is the ActivityConfigData stored by setActState when the button was
                // made visible.
                ActivityConfigData id = (ActivityConfigData) wrapper.getParam();
                ActView.tryEnterAct(id);
            }
            else if (wrapper.Equals(this.m_starAward))
            {
                // The param stays null until updateCopyStarAward has stored a star number.
                // Returning here avoids unboxing null into an int.
                if (wrapper.getParam() == null)
                {
                    return;
                }
                int starNum = (int) wrapper.getParam();
                int starAwardState = AppCC.instance.copyController.getStarAwardState(this.m_curIslandBagid, starNum);
                // The request carries the island bag id as m_key and the star number as m_value.
                KeyValueVO awardKey = new KeyValueVO(0, 0) {
                    m_key = this.m_curIslandBagid,
                    m_value = starNum
                };
                ApplicationFacade.instance.SendNotification("OPEN_ISLAND_AWARD", awardKey);
            }
        }

        /// <summary>
        /// Required by IUIButtonWrapperEventListener; double clicks have no effect here.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        /// <summary>
        /// Required by the listener interface; press and release have no effect here.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Chooses a localized format by channel: channel 1 uses one string for this player's own
        /// messages and another for other senders, and every other channel uses a third. Each
        /// format takes the merged server name and the message text.
        /// </summary>
        private void receiveChatMsg(com.bridano.v2.chat.MessageChat msg)
        {
            string chatText = string.Empty;
            string serverMergeName = GameFunction.getServerMergeName(msg.name, msg.player_id, -1);
            if (msg.channel == 1)
            {
                if (msg.player_id == GameCommonInfo.MY_UID)
                {
                    chatText = LanguageConfig.instance.getCommonString(0x2bb, new object[] { serverMergeName, msg.msg });
                }
                else
                {
                    chatText = LanguageConfig.instance.getCommonString(700, new object[] { serverMergeName, msg.msg });
                }
            }
            else
            {
                chatText = LanguageConfig.instance.getCommonString(0x658, new object[] { serverMergeName, msg.msg });
            }
        }

        /// <summary>
        /// Invite notices are formatted with the sender's merged name and the chat content.
        /// Non-invite notices for the TV place return early, and the others build a title string
        /// only when m_bNeedSysTitle is set.
        /// </summary>
        private void receiveNoticeMsg(CenterNoticeVO voMsg)
        {
            if (voMsg.m_bInvite)
            {
                com.bridano.v2.chat.MessageSysMsg m_msg = voMsg.m_msg;
                int charid = m_msg.charid;
                string serverMergeName = GameFunction.getServerMergeName(m_msg.name, charid, -1);
                string pContent = LanguageConfig.instance.getCommonString(0x2bd, new object[] { serverMergeName, voMsg.contentChat });
            }
            else
            {
                if (voMsg.showPlace == CenterNoticeVO.SHOW_PLACE_TV)
                {
                    return;
                }
                if (voMsg.m_bNeedSysTitle)
                {
                    string titleText = LanguageConfig.instance.getCommonString(0x2ba, new object[] { voMsg.contentChat });
                }
            }
        }

        /// <summary>
        /// Kept as a public entry point that delegates to setBtnState.
        /// </summary>
        public void refreshBtnState()
        {
            this.setBtnState();
        }

        public void reset()
        {
            this.m_chatWrapper.reset();
        }

        /// <summary>
        /// The activity button is hidden when system 0xae is closed, when there is no alive
        /// activity, when its state is 4, or when no config data exists for its id.
        /// </summary>
        public void setActState()
        {
            if (!AppCC.instance.myPlayerController.isSysOpen(0xae))
            {
                this.m_btnAct.hide();
            }
            else
            {
                com.bridano.v2.activity.ClientActivityInfo aliveActivity = AppCC.instance.mailController.getAliveActivity();
                if (aliveActivity != null)
                {
                    int timeLeft = 0;
                    // In state 2 the remaining time is used; in every other state the countdown is
                    // used.
                    timeLeft = (aliveActivity.state != 2) ? aliveActivity.countdown : aliveActivity.remaintime;
                    if (aliveActivity.state == 4)
                    {
                        this.m_btnAct.hide();
                    }
                    else
                    {
                        string timeText = string.Empty;
                        // Under 60 the value is shown in seconds; otherwise in whole minutes by
                        // integer division, so 150 shows 2. State 2 at 0 or below uses a separate
                        // string without a number, and states other than 1 and 2 leave the label
                        // empty.
                        if (timeLeft < 60)
                        {
                            if (aliveActivity.state == 2)
                            {
                                if (timeLeft > 0)
                                {
                                    timeText = LanguageConfig.instance.getCommonString(0x74e, new object[] { timeLeft });
                                }
                                else
                                {
                                    timeText = LanguageConfig.instance.getCommonString(0x94e, new object[0]);
                                }
                            }
                            else if (aliveActivity.state == 1)
                            {
                                timeText = LanguageConfig.instance.getCommonString(0x74c, new object[] { timeLeft });
                            }
                        }
                        else
                        {
                            int minutes = timeLeft / 60;
                            if (aliveActivity.state == 2)
                            {
                                timeText = LanguageConfig.instance.getCommonString(0x74d, new object[] { minutes });
                            }
                            else if (aliveActivity.state == 1)
                            {
                                timeText = LanguageConfig.instance.getCommonString(0x74b, new object[] { minutes });
                            }
                        }
                        this.m_btnAct.m_userLabel.text = timeText;
                        ActivityConfigData data = ConfigDataManagerCenter.getInstance().getData(0xbb, aliveActivity.activityid) as ActivityConfigData;
                        if (data != null)
                        {
                            // If the atlas fails to load, the button is still shown with its name,
                            // but the icon sprite is left unchanged.
                            if (this.m_skillIconAtlas == null)
                            {
                                this.m_skillIconAtlas = UIUtility.getAtlas(ResourcePath.ACTIVITY_ICON_ATLAS);
                            }
                            this.m_btnAct.show();
                            if (this.m_skillIconAtlas != null)
                            {
                                this.m_btnAct.m_btnIconSP.atlas = this.m_skillIconAtlas;
                                // The sprite name is "act_" followed by the icon value from the
                                // activity config.
                                this.m_btnAct.m_btnIconSP.spriteName = StringUtils.combine("act_", data.getIcon());
                                this.m_btnAct.m_btnIconSP.snap();
                            }
                            this.m_btnAct.m_imageLabel.text = data.getName();
                            // Stored for the click handler, which passes it to
                            // ActView.tryEnterAct.
                            this.m_btnAct.setParam(data);
                        }
                        else
                        {
                            this.m_btnAct.hide();
                        }
                    }
                }
                else
                {
                    this.m_btnAct.hide();
                }
            }
        }

        public void setBtnState()
        {
            // The scene type and value come from the scene config for the current scene; a missing
            // config would fail at the cast or the calls that follow.
            int currentScene = AppCC.instance.terrainApplicationController().getCurrentScene();
            SceneConfigData data = (SceneConfigData) ConfigDataManagerCenter.getInstance().getData(10, currentScene);
            int sceneType = data.getSceneType();
            int sceneValue = data.getSceneValue();
            // Every call first restores the defaults, with the island and elite containers hidden
            // and the left container shown, so the type checks below only need to reveal or hide
            // what differs.
            this.m_islandContainer.hide();
            this.m_eliteContainer.hide();
            this.m_btnLeftContainer.show();
            // The label container is shown only when system 10 is both open and allowed to show.
            if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(10) && ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysCanShow(10))
            {
                this.m_labelContainer.show();
            }
            else
            {
                this.m_labelContainer.hide();
            }
            if (((sceneType == 1) || (sceneType == 11)) || (sceneType == 3))
            {
                // Scene types 1 and 11 keep the defaults. Type 3 with the elite island value shows
                // the elite container and refreshes its counters; any other type-3 value shows the
                // island container only when system 0x6c is open.
                if (sceneType == 3)
                {
                    if (sceneValue == IsLandBagConfigData.ISLAND_ELITE)
                    {
                        this.m_eliteContainer.show();
                        this.setIslandLimitInfo();
                    }
                    else if (AppCC.instance.myPlayerController.isSysOpen(0x6c))
                    {
                        this.m_islandContainer.show();
                    }
                }
            }
            else if (sceneType == 2)
            {
                // Scene type 2 hides the left button group.
                this.m_btnLeftContainer.hide();
            }
        }

        /// <summary>
        /// Only the first entry of the list is presented. Its bonus id is stored on the button for
        /// the click handler, and the button is hidden when the system is closed or the list is
        /// empty.
        /// </summary>
        public void setHongBaoState()
        {
            if (!AppCC.instance.myPlayerController.isSysOpen(0xa4))
            {
                this.m_btnHongBao.hide();
            }
            else
            {
                List<com.bridano.v2.social.MessageVIPBonusInfoNoti> hongBaoList = AppCC.instance.friendController.getHongBaoList();
                if (hongBaoList.Count == 0)
                {
                    this.m_btnHongBao.hide();
                }
                else
                {
                    this.m_btnHongBao.show();
                    com.bridano.v2.social.MessageVIPBonusInfoNoti notifier = hongBaoList[0];
                    int charid = notifier.charid;
                    string serverMergeName = GameFunction.getServerMergeName(notifier.name, charid, -1);
                    this.m_btnHongBao.m_imageLabel.text = LanguageConfig.instance.getCommonString(0x619, new object[] { notifier.vip });
                    this.m_btnHongBao.m_userLabel.text = serverMergeName;
                    this.m_btnHongBao.setParam(notifier.bonus_id);
                }
            }
        }

        public void setIslandLimitInfo()
        {
            LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(20);
            LimitInfo buyLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(0x15);
            // Same attempt formula as the reset click: day allowance plus bought count minus used
            // count. With an allowance of 3, 1 bought and 2 used, the label shows 2.
            int leftCount = (buyLimitInfo.doneCount + dayLimitInfo.totleCount) - dayLimitInfo.doneCount;
            int totalCount = buyLimitInfo.doneCount + dayLimitInfo.totleCount;
            // Purchases still allowed today; at 0 or below the buy button is hidden.
            int buyLeft = buyLimitInfo.totleCount - buyLimitInfo.doneCount;
            this.m_leftcountTxt.m_content.text = LanguageConfig.instance.getCommonString(0x200, new object[] { leftCount });
            if (buyLeft <= 0)
            {
                this.m_btnBuy.hide();
            }
            else
            {
                this.m_btnBuy.show();
                // The price is looked up for the next purchase, doneCount + 1, in config table 5:
                // after 1 purchase the second tier applies. With no tier the button is hidden, so
                // a visible buy button always carries a consume id.
                WantedComsumeConfigData buyConfig = ConfigDataManagerCenter.getConfig(buyLimitInfo.doneCount + 1, 5);
                if (buyConfig != null)
                {
                    this.m_btnBuy.setParam(buyConfig.getConsume());
                    this.m_btnBuy.show();
                }
                else
                {
                    this.m_btnBuy.hide();
                }
            }
            LimitInfo resetLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(40);
            int resetLeft = resetLimitInfo.totleCount - resetLimitInfo.doneCount;
            // The reset button is disabled rather than hidden when no resets remain or no price
            // tier exists for the next reset in table 6.
            if (resetLeft <= 0)
            {
                this.m_btnReset.isEnabled = false;
            }
            else
            {
                this.m_btnReset.isEnabled = true;
                WantedComsumeConfigData resetConfig = ConfigDataManagerCenter.getConfig(resetLimitInfo.doneCount + 1, 6);
                if (resetConfig == null)
                {
                    this.m_btnReset.isEnabled = false;
                }
                else
                {
                    this.m_btnReset.setParam(resetConfig.getConsume());
                }
            }
        }

        public void updateCopyStarAward()
        {
            int currentScene = AppCC.instance.terrainApplicationController().getCurrentScene();
            SceneConfigData sceneConfig = (SceneConfigData) ConfigDataManagerCenter.getInstance().getData(10, currentScene);
            // Does nothing outside scene type 3, so the previous island id and bar values remain.
            if (sceneConfig.getSceneType() == 3)
            {
                this.m_curIslandBagid = sceneConfig.getSceneValue();
                IsLandBagConfigData islandConfig = (IsLandBagConfigData) ConfigDataManagerCenter.getInstance().getData(0x12, sceneConfig.getSceneValue());
                int earnedStars = 0;
                int totalStars = 0;
                List<int> copyBagList = islandConfig.getCopyBagList();
                // Each copy bag's star pair adds earned stars from m_key and possible stars from
                // m_value. Bags at 3 of 6 and 1 of 3 give a bar of 4 out of 9 labelled "4/9".
                foreach (int copyBagId in copyBagList)
                {
                    CopyBagConfigData copyBagConfig = (CopyBagConfigData) ConfigDataManagerCenter.getInstance().getData(0x11, copyBagId);
                    KeyValueVO copyBagStar = AppCC.instance.copyController.getCopyBagStar(copyBagId);
                    earnedStars += copyBagStar.m_key;
                    totalStars += copyBagStar.m_value;
                }
                this.m_PBCopyStarAward.setValue((long) earnedStars, 0L, (long) totalStars, false);
                this.m_PBCopyStarAward.setLableText(StringUtils.combine(earnedStars.ToString(), new object[] { "/", totalStars.ToString() }));
                List<KeyValueVO> starAwardList = islandConfig.getStarAwardList();
                int awardCount = starAwardList.Count;
                // With no star awards configured, the bar is hidden and the star button's param is
                // left as it was.
                if (starAwardList.Count == 0)
                {
                    this.m_PBCopyStarAward.hide();
                }
                else
                {
                    KeyValueVO rVo = starAwardList[0];
                    // Only the first award is shown; its m_value is a task id. State 3 shows the
                    // normal box with the effect, state 4 the cleared box without it, and any
                    // other state the normal box without it.
                    int taskState = AppCC.instance.taskController.getTaskState(rVo.m_value);
                    if (taskState == 3)
                    {
                        this.m_starAward.m_btnIconSP.spriteName = "copy_box2_normal";
                        this.m_btnEffect.show();
                    }
                    else if (taskState == 4)
                    {
                        this.m_starAward.m_btnIconSP.spriteName = "copy_box2_clear";
                        this.m_btnEffect.hide();
                    }
                    else
                    {
                        this.m_starAward.m_btnIconSP.spriteName = "copy_box2_normal";
                        this.m_btnEffect.hide();
                    }
                    this.m_starAward.m_btnIconSP.snap();
                    // The award's m_key is stored as the star number that the click handler sends.
                    this.m_starAward.setParam(rVo.m_key);
                    this.m_PBCopyStarAward.show();
                }
            }
        }

        /// <summary>
        /// Fills the experience bar from the player's current experience against the amount the
        /// current level's config requires, labelled as current/needed, such as "350/1000".
        /// </summary>
        public void updateDetails()
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int level = roleData.getLevel();
            long curExp = roleData.getCurExp();
            RoleLevelConfigData data = (RoleLevelConfigData) ConfigDataManagerCenter.getInstance().getData(0x19, level);
            long needExp = data.getNeedExp();
            this.m_PBExp.setValue(curExp, 0L, needExp, false);
            string expText = StringUtils.combine(curExp.ToString(), new object[] { "/", needExp.ToString() });
            this.m_PBExp.setLableText(expText);
        }
    }
}
