/*
 * Shows the result panel at the end of a secret copy run. setDetails first clears the panel
 * through reset, then either fills the win panel through setWin or only plays the lose tween
 * queue. On a win, updateCost checks whether the player owns enough of the item named by const
 * config 140 and sends a TEAM_SECRET_BEI value through SET_TEAM_SECRET_BEI_DO; the check button
 * then toggles that value in onCheckBei. For copy type 34 a countdown runs from m_waitSecs through
 * onTimeCount, and at zero it clicks the close or go-on button by itself. stopTimer, setWin and
 * onTimeCount all share the m_countIndex counter.
 */
namespace CyviDor {
    using System.Collections.Generic;
    using com.bridano.v2.character;
    using com.bridano.v2.copy;
    using StringUtils = StringUtils;
    using UnityEngine;

    public class SecretCopyResultView : UIWindowWrapper, IUIButtonWrapperEventListener {
        public UIWrapper m_winContainer;
        public TextFieldWrapper m_passTimeTxt;
        public UIWrapper m_awardCon;
        /// <summary>
        /// setWin fills these award slots in order, and any awards beyond the slot count are
        /// dropped.
        /// </summary>
        public List<ButtonHookWrapper> m_curAwardList;

        public UIImageButtonWrapper m_btnWinClose;

        public UIWrapper m_goOnCon;
        public UIImageButtonWrapper m_btnWinGoOn;

        public TextFieldWrapper m_countTxt;
        public UIImageButtonWrapper m_btnCheck;

        public TextFieldWrapper m_costTxt;
        /// <summary>
        /// Loaded in onInitWrapper. Value 0 is the multiplier sent when TEAM_SECRET_BEI is raised,
        /// and value 1 is the consume id whose first entry sets the item cost.
        /// </summary>
        private ConstConfigData m_constConfig;

        public UIWrapper m_loseContainer;
        public UIImageButtonWrapper m_btnLoseClose;
        /// <summary>
        /// Length of the countdown in ticks; stopTimer copies it into m_countIndex, so each result
        /// starts counting from this value.
        /// </summary>
        public int m_waitSecs = 5;
        public STTimer m_timer;
        protected int m_countIndex;
        /// <summary>
        /// Set by updateCost; it is false once the current secret battle id is past the team's next
        /// battle.
        /// </summary>
        private bool m_hasNextAward;
        public TextFieldWrapper m_noAwardTxt;

        protected override void onDispose(bool destroy) {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_goOnCon, false, destroy, true);
            m_goOnCon = null;
            UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
            m_countTxt = null;
            UIWrapperHelper.instance.dispose(m_btnCheck, false, destroy, true);
            m_btnCheck = null;
            UIWrapperHelper.instance.dispose(m_costTxt, false, destroy, true);
            m_costTxt = null;
            UIWrapperHelper.instance.dispose(m_noAwardTxt, false, destroy, true);
            m_noAwardTxt = null;
            UIWrapperHelper.instance.dispose(m_awardCon, false, destroy, true);
            m_awardCon = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_curAwardList, false, destroy, true);
            m_curAwardList = null;

            UIWrapperHelper.instance.dispose(m_winContainer, false, destroy, true);
            m_winContainer = null;
            UIWrapperHelper.instance.dispose(m_btnWinClose, false, destroy, true);
            m_btnWinClose = null;
            UIWrapperHelper.instance.dispose(m_btnWinGoOn, false, destroy, true);
            m_btnWinGoOn = null;

            UIWrapperHelper.instance.dispose(m_loseContainer, false, destroy, true);
            m_loseContainer = null;
            UIWrapperHelper.instance.dispose(m_btnLoseClose, false, destroy, true);
            m_btnLoseClose = null;

            // Stop the countdown before dropping the reference, because onTimeCount touches the
            // wrappers that were nulled above.
            if (m_timer != null) {
                m_timer.Stop();
            }
            m_timer = null;
        }

        /// <summary>
        /// If const config 140 is missing, this returns before the timer is created, so m_timer
        /// stays null. stopTimer and setWin both tolerate a null timer.
        /// </summary>
        protected override void onInitWrapper() {
            m_btnCheck.addListener(this);
            this.m_constConfig = ConfigDataManagerCenter.getConstConfig(140);
            if (this.m_constConfig == null) {
                return;
            }
            int apelsinValue = m_constConfig.getValueBy(0);
            int consumeID = m_constConfig.getValueBy(1);
            // As updateCost reads it, the first consume entry gives the item key in m_key and the
            // required amount in m_value.
            KeyValueVO itemInfo = ConsumeUtility.getComsumeListFirstVO(consumeID, 1);
            m_btnCheck.m_imageLabel.text = LanguageConfig.instance.getCommonString(2426, apelsinValue);
            m_costTxt.m_content.text = LanguageConfig.instance.getCommonString(2427, itemInfo.m_value);
            // The cost entry is kept as the text's param, and updateCost reads it back and stops
            // when it is null.
            m_costTxt.setParam(itemInfo);

            // The timer is created stopped, and only the type 34 branch of setWin starts it.
            m_timer = new STTimer(1.0f, this.onTimeCount);
            m_timer.Stop();
        }

        public void reset() {
            m_winContainer.hide();
            foreach (ButtonHookWrapper btnHook in m_curAwardList) {
                btnHook.reset();
            }
            m_passTimeTxt.m_content.text = string.Empty;
            m_passTimeTxt.m_label.hide();
            m_passTimeTxt.m_content2.text = string.Empty;
            m_loseContainer.hide();
            // m_noAwardTxt is only handled when m_awardCon exists, the same rule setWin follows.
            if (m_awardCon != null) {
                m_awardCon.hide();
                m_noAwardTxt.hide();
            }
            m_countTxt.hide();
            m_btnCheck.hide();
            m_btnWinGoOn.hide();
            m_countTxt.m_content.hide();

            // stopTimer also rewinds m_countIndex, so the next countdown starts fresh.
            this.stopTimer();
        }

        public void stopTimer() {
            if (m_timer == null) {
                return;
            }
            m_timer.Stop();
            // Rewinds the counter so that the next Start counts down the full m_waitSecs again.
            m_countIndex = this.m_waitSecs;
        }

        public void setBeiState() {
            int curBeiValue = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TEAM_SECRET_BEI);
            // The notice sprite marks that a multiplier above 1 is active.
            if (curBeiValue > 1) {
                m_btnCheck.m_noticeSP.show();
            } else {
                m_btnCheck.m_noticeSP.hide();
            }
        }

        public void updateCost() {
            // The button stays hidden on every early return: when there is no team, no secret
            // battle id (-1), or no cost entry.
            m_btnCheck.hide();
            MessageMyTeamInfoChangeNoti msg = AppCC.instance.teamController.getMyTeam();
            if (msg == null) {
                return;
            }
            int secretCopyId = AppCC.instance.teamController.getCurTeamSecretBattleID();
            if (secretCopyId == -1) {
                return;
            }
            KeyValueVO costInfo = (KeyValueVO)m_costTxt.getParam();
            if (costInfo == null) {
                return;
            }
            int myCount = ConsumeUtility.getMyCountBy(costInfo.m_key, string.Empty);
            // The 0/1 flag set on the content's param is what onCheckBei reads to decide whether
            // it may raise the multiplier.
            if (myCount < costInfo.m_value) {
                m_costTxt.m_content.startErrorFlash();
                m_costTxt.m_content.setParam(0);
            } else {
                m_costTxt.m_content.setOrignalColor();
                m_costTxt.m_content.setParam(1);
            }
            int curSecretBattleID = AppCC.instance.teamController.getCurTeamSecretBattleID();
            // For example, a team battleid of 3 gives a next id of 4; a current id of 5 is past
            // it, so there is no next award, the multiplier is forced to 1 and the button stays
            // hidden.
            int nextAwardBattleID = msg.battleid + 1;
            m_hasNextAward = true;
            if ((curSecretBattleID > nextAwardBattleID) || (curSecretBattleID < 0)) {
                m_hasNextAward = false;
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", 1);
                return;
            }
            m_btnCheck.show();
            int curBeiValue = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TEAM_SECRET_BEI);
            // The multiplier stays raised only while it is still affordable; otherwise it drops to
            // 1. For example, bei 2 with 3 items owned against a cost of 5 sends 1.
            if (curBeiValue > 1 && myCount >= costInfo.m_value && m_hasNextAward) {
                int defaultBeiValue = m_constConfig.getValueBy(0);
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", defaultBeiValue);
            } else {
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", 1);
            }
        }

        private void setWin(MessageCopyEndNoti endNoti) {
            this.updateCost();
            List<AttrKeyValue> firstPassAwardList = endNoti.vattr;
            int index = 0;
            foreach (AttrKeyValue attr in firstPassAwardList) {
                // Extra awards are skipped rather than ending the loop, so with four slots and six
                // awards only the first four are hooked.
                if (index >= m_curAwardList.Count) {
                    continue;
                }
                ButtonHookWrapper btnHook = m_curAwardList[index];
                UIUtility.hookLazyObject(attr.key, attr.value, btnHook, false);
                ++index;
            }
            // The award container is optional; when it is present, either the award row or the
            // no-award text is shown.
            if (m_awardCon != null) {
                if (firstPassAwardList.Count > 0) {
                    m_awardCon.show();
                } else {
                    m_noAwardTxt.show();
                }
            }
            CopyConfigData copyConfig = CDMC.instance.getData(9, endNoti.copyid) as CopyConfigData;
            // For type 13, the pass time is shown and go-on is enabled; when the secret copy info
            // has copyid -1, go-on is disabled and shows string 2434 instead.
            if ((copyConfig != null) && (copyConfig.getCopyType() == 13)) {
                m_passTimeTxt.m_content.text = LanguageConfig.instance.getCommonString(1319, endNoti.time);
                m_passTimeTxt.m_label.show();
                m_btnWinGoOn.show();
                int awardBoxCopyId = AppCC.instance.copyController.getSecretCopyInfo().copyid;
                if (awardBoxCopyId == -1) {
                    m_btnWinGoOn.m_imageLabel.text = LanguageConfig.instance.getCommonString(2434);
                    m_btnWinGoOn.isEnabled = false;
                } else {
                    m_btnWinGoOn.m_imageLabel.text = LanguageConfig.instance.getCommonString(1314);
                    m_btnWinGoOn.isEnabled = true;
                }
            } else if ((copyConfig != null) && (copyConfig.getCopyType() == 34)) {
                // For type 34, the copy title is shown and the countdown starts from m_countIndex,
                // which reset has already rewound to m_waitSecs.
                m_passTimeTxt.m_content2.text = copyConfig.getTitle();
                if (m_timer != null) {
                    m_timer.Start();
                }
                m_countTxt.show();
                // The starting value is drawn at once, because the first tick already decrements
                // it.
                this.setWaitCountDownMC(this.m_countIndex);
                int teamCaptain = AppCC.instance.teamController.getTeamCaptain();
                int curSecretBattleID = AppCC.instance.teamController.getCurTeamSecretBattleID();
                // A battle id of -1 means there is no further secret battle: go-on is disabled
                // with string 2434, and the countdown will click close instead.
                if (curSecretBattleID == -1) {
                    m_countTxt.m_content.show();
                    m_btnWinGoOn.m_imageLabel.text = LanguageConfig.instance.getCommonString(2434);
                    m_btnWinGoOn.isEnabled = false;
                } else {
                    m_btnWinGoOn.m_imageLabel.text = LanguageConfig.instance.getCommonString(1314);
                    m_btnWinGoOn.isEnabled = true;
                }
            }
        }

        protected void onTimeCount() {
            // Trace with 5: the ticks show 4, 3, 2, 1 and 0; the next tick finds 0, stops the
            // timer and acts, so the automatic action comes on the sixth tick.
            if (this.m_countIndex <= 0) {
                int teamCaptain = AppCC.instance.teamController.getTeamCaptain();
                this.m_countIndex = 0;
                this.m_timer.Stop();
                int curSecretBattleID = AppCC.instance.teamController.getCurTeamSecretBattleID();
                // With no battle id the close button is clicked. With a positive id only the
                // captain's client clicks go-on; other members and id 0 just stop.
                if (curSecretBattleID == -1) {
                    m_btnWinClose.notifyClickButton(true);
                } else if (curSecretBattleID > 0 && teamCaptain == GameCommonInfo.MY_UID) {
                    m_btnWinGoOn.notifyClickButton(true);
                }
                return;
            }
            this.m_countIndex--;
            if (this.m_countIndex >= 0) {
                this.setWaitCountDownMC(this.m_countIndex);
            }
        }

        protected void setWaitCountDownMC(int leftSec) {
            int curSecretBattleID = AppCC.instance.teamController.getCurTeamSecretBattleID();
            // The choice between text 2452 and 2451 matches the action onTimeCount will take when
            // it reaches zero.
            if (curSecretBattleID == -1) {
                m_countTxt.m_label.text = LanguageConfig.instance.getCommonString(2452, leftSec);
            } else {
                m_countTxt.m_label.text = LanguageConfig.instance.getCommonString(2451, leftSec);
            }
        }

        public void setDetails(MessageCopyEndNoti endNoti) {
            // The panel is reset before it is filled, so nothing is left over from the previous
            // result.
            this.reset();
            int passLevel = endNoti.sucess;
            // The copy id is stored as a param on all three buttons, for whoever handles their
            // clicks.
            m_btnWinClose.setParam(endNoti.copyid);
            m_btnWinGoOn.setParam(endNoti.copyid);
            m_btnLoseClose.setParam(endNoti.copyid);
            // A sucess value above 0 counts as a win; the "SecretCopyResultPF" tween queue 2 plays
            // for a win and queue 3 for a loss.
            if (passLevel > 0) {
                this.setWin(endNoti);
                UITweenerWrapperManager.instance.playTweenerQueue("SecretCopyResultPF", 2, null);
            } else {
                UITweenerWrapperManager.instance.playTweenerQueue("SecretCopyResultPF", 3, null);
            }
        }

        private void onCheckBei() {
            int curBeiValue = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TEAM_SECRET_BEI);
            int defaultBeiValue = m_constConfig.getValueBy(0);
            // Acts as a toggle: at 1 it tries to raise the multiplier to config value 0, and any
            // other value returns it to 1.
            if (curBeiValue == 1) {
                bool canAdd = false;
                // This param is the 0/1 flag written by updateCost, not an item count.
                int myCount = (int)this.m_costTxt.m_content.getParam();
                if (myCount > 0) {
                    canAdd = true;
                }
                if (!canAdd) {
                    // When there are not enough items, prompt string 243 is shown and the
                    // multiplier is left unchanged.
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(243), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", defaultBeiValue);
            } else {
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", 1);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
            // Only the check button is registered to this listener in onInitWrapper, so only its
            // clicks are handled here.
            if (wrapper.Equals(m_btnCheck)) {
                this.onCheckBei();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {

        }
    }
}
