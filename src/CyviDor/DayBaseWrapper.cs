/*
 * Shows one daily copy type's entry panel: the player's daily-limit count, a one-key button gated
 * by level, an Enter button and a cooldown button with a live countdown. On init it registers
 * itself as listener on the three buttons, creates a stopped one-second STTimer and gathers every
 * entry of config table 9 whose copy type equals m_copyType, so m_copyType must already hold its
 * value before onInitWrapper runs. setDetails sets the level gate and the cooldown id, starts the
 * countdown when a cooldown remains, and ends with setLimit. setLimit stores the remaining count
 * as the param of m_leftCountTxt. The click handler reads that param and m_countIndex to choose
 * between a prompt and one of three notifications.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using com.bridano.v2.enm;
    using LitJson;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class DayBaseWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnOneKey;
        public UIImageButtonWrapper m_btnEnter;
        public UIButtonWrapper m_btnCD;
        public TextFieldWrapper m_leftCountTxt;
        public UILabelWrapper m_needLvLabel;
        public STTimer m_timer;
        private int m_countIndex;
        private List<CopyConfigData> m_copyList;
        public int m_copyType;

        protected override void onDispose(bool destroy)
        {
            // Stopped first because onTimeCount uses m_btnCD and m_leftCountTxt, which are
            // disposed and nulled below.
            if (this.m_timer != null)
            {
                this.m_timer.Stop();
            }
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_btnOneKey, false, destroy, true);
            this.m_btnOneKey = null;
            UIWrapperHelper.instance.dispose(this.m_btnEnter, false, destroy, true);
            this.m_btnEnter = null;
            UIWrapperHelper.instance.dispose(this.m_btnCD, false, destroy, true);
            this.m_btnCD = null;
            UIWrapperHelper.instance.dispose(this.m_leftCountTxt, false, destroy, true);
            this.m_leftCountTxt = null;
            UIWrapperHelper.instance.dispose(this.m_needLvLabel, false, destroy, true);
            this.m_needLvLabel = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_btnOneKey.addListener(this);
            this.m_btnCD.addListener(this);
            this.m_btnEnter.addListener(this);
            // The timer calls onTimeCount once per second (1f). It is stopped at once, so nothing
            // counts down until setDetails finds a cooldown with time left.
            this.m_timer = new STTimer(1f, new STTimer.EventHandler(this.onTimeCount));
            this.m_timer.Stop();
            this.m_copyList = new List<CopyConfigData>();
            // Entries are cast to CopyConfigData, so table 9 holds copy configs. A null table
            // leaves m_copyList empty.
            Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray(9);
            if (dataArray != null)
            {
                foreach (int copyId in dataArray.Keys)
                {
                    CopyConfigData data = (CopyConfigData) dataArray[copyId];
                    if (data.getCopyType() == this.m_copyType)
                    {
                        this.m_copyList.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the field itself, so callers share and can change the same list.
        /// </summary>
        public List<CopyConfigData> getCopyList()
        {
            return this.m_copyList;
        }

        /// <summary>
        /// m_countIndex holds the seconds left. For example, with 1 left, a tick finds it above
        /// zero, lowers it to 0 and shows that value. The next tick finds it at 0, stops the timer,
        /// hides the CD button and calls setLimit to refresh the counts.
        /// </summary>
        protected void onTimeCount()
        {
            if (this.m_countIndex <= 0)
            {
                this.stopTimer();
                this.m_btnCD.hide();
                this.setLimit();
            }
            this.m_countIndex--;
            this.setCountDown(this.m_countIndex);
        }

        public void stopTimer()
        {
            this.m_timer.Stop();
            // Zeroing m_countIndex also makes the Enter click stop treating the cooldown as
            // active.
            this.m_countIndex = 0;
        }

        protected void setCountDown(int leftSec)
        {
            // leftSec is formatted as a time without an hour part, then inserted into common
            // string 0x95 for the CD button text.
            string countDownWithoutHourStr = GameFunction.getCountDownWithoutHourStr(leftSec, false);
            this.m_btnCD.text = LanguageConfig.instance.getCommonString(0x95, countDownWithoutHourStr);
        }

        /// <summary>
        /// Type 3 uses the exp-copy limit and type 4 the gold-copy limit. The label shows the
        /// prefix text, then done/total. For example, total 5 and done 3 shows "3/5", and 2 is
        /// stored as the param that the Enter click reads back.
        /// </summary>
        public void setLimit()
        {
            string commonString = string.Empty;
            kDayLimitType limitType = (kDayLimitType) 0;
            if (this.m_copyType == 3)
            {
                commonString = LanguageConfig.instance.getCommonString(150, new object[0]);
                limitType = kDayLimitType.enmDayLimitType_ExpCopyTimes;
            }
            else if (this.m_copyType == 4)
            {
                commonString = LanguageConfig.instance.getCommonString(0x97, new object[0]);
                limitType = kDayLimitType.enmDayLimitType_GoldCopyTimes;
            }
            LimitInfo dayLimitInfo = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo((int) limitType);
            int leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
            string countText = StringUtils.combine(commonString, new object[] { dayLimitInfo.doneCount.ToString(), "/", dayLimitInfo.totleCount.ToString() });
            this.m_leftCountTxt.m_label.text = countText;
            this.m_leftCountTxt.setParam(leftCount);
            // This only disables the button. Only setDetails turns the one-key button back on, and
            // only when the level check passes.
            if (leftCount <= 0)
            {
                this.m_btnOneKey.isEnabled = false;
                this.m_btnCD.hide();
            }
        }

        /// <summary>
        /// The copy type goes into this wrapper's param. Type 3 reads const config 0x10 and gives
        /// the CD button id 2. Type 4 reads const config 0x11 and gives it id 3.
        /// </summary>
        public void setDetails()
        {
            int copyType = this.m_copyType;
            base.setParam(copyType);
            ConstConfigData data = null;
            if (this.m_copyType == 3)
            {
                data = ConfigDataManagerCenter.getConstConfig(0x10);
                this.m_btnCD.setParam(2);
            }
            else if (this.m_copyType == 4)
            {
                data = ConfigDataManagerCenter.getConstConfig(0x11);
                this.m_btnCD.setParam(3);
            }
            int level = ApplicationControllerCenter.instance.myPlayerApplicationController().getRoleData().getLevel();
            // The first value of the const config is the required level. Below it, the one-key
            // button is disabled and the level is shown in common string 0x98.
            int needLevel = data.getValueList()[0];
            if (level < needLevel)
            {
                this.m_needLvLabel.text = LanguageConfig.instance.getCommonString(0x98, needLevel);
                this.m_btnOneKey.isEnabled = false;
            }
            else
            {
                this.m_needLvLabel.text = string.Empty;
                this.m_btnOneKey.isEnabled = true;
            }
            this.m_btnOneKey.setParam(this.m_copyType);
            // Reads back the cooldown id just stored on the CD button. If no CDInfo exists for
            // that id, lefttime stays 0 and there is no cooldown.
            int cdId = (int) this.m_btnCD.getParam();
            int lefttime = 0;
            ClientCDInfo cDInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCDInfo(cdId);
            if (cDInfo != null)
            {
                lefttime = cDInfo.lefttime;
            }
            // With time left, the button is shown and the first value is written at once, so the
            // text is not blank until the first one-second tick.
            if (lefttime > 0)
            {
                this.m_countIndex = lefttime;
                this.m_btnCD.show();
                this.setCountDown(this.m_countIndex);
                this.m_timer.Start();
            }
            else
            {
                this.m_countIndex = 0;
                this.m_timer.Stop();
                this.m_btnCD.hide();
            }
            // Runs last so that when no counts remain it can disable one-key and hide the CD
            // button, overriding the state set above.
            this.setLimit();
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Enter checks in order: no counts left gives one prompt, an active cooldown (seconds
            // left and CD button visible) gives another, and otherwise it sends OPEN_DAY_SELECT
            // with the copy type.
            if (wrapper.Equals(this.m_btnEnter))
            {
                int leftCount = (int) this.m_leftCountTxt.getParam();
                if (leftCount <= 0)
                {
                    ApplicationControllerCenter.instance.promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(0x99, new object[0]), PromptDefine.AudioStyle.None);
                }
                else if ((this.m_countIndex > 0) && this.m_btnCD.visible)
                {
                    ApplicationControllerCenter.instance.promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(0x9a, new object[0]), PromptDefine.AudioStyle.None);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_DAY_SELECT", this.m_copyType);
                }
            }
            else if (wrapper.Equals(this.m_btnOneKey))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_DAY_ONE_KEY", this.m_copyType);
            }
            else if (wrapper.Equals(this.m_btnCD))
            {
                // The CD button's param is the cooldown id (2 or 3) set in setDetails, and it is
                // sent to CLEAR_CD_DO.
                int evt = (int) wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("CLEAR_CD_DO", evt);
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
