/*
 * Lays out the day-fight result window from a copy-end message. It shows the first award entry,
 * picks which close or retry buttons appear, and plays a win, lose or time-up look. reset must run
 * before setDetails, because setDetails only shows parts and never hides them. The close button
 * carries the copy id as its param, and the second close button's buttonKey tells the mediator
 * whether to claim the award or just leave.
 */
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;

namespace CyviDor
{
    public class DayFightResultView : UIWindowWrapper
    {
        /// <summary>
        /// Shown alone when progress is complete and an award exists. Clicking it claims the award.
        /// </summary>
        public UIImageButtonWrapper m_btnClose;

        /// <summary>
        /// Its buttonKey is set to "close" or "get" in setDetails, and its label changes to match.
        /// </summary>
        public UIImageButtonWrapper m_btnClose2;

        public UIImageButtonWrapper m_btnAgain;

        public UIWrapper m_winContainer;

        public ButtonHookWrapper m_hookWrapper;

        public UIWrapper m_loseContainer;

        public UISpriteWrapper m_loseSP;

        public UISpriteWrapper m_timeUpSP;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Each wrapper is disposed through the helper after base cleanup, and its field is
            // cleared.
            UIWrapperHelper.instance.dispose(this.m_btnClose2, false, destroy, true);
            this.m_btnClose2 = null;
            UIWrapperHelper.instance.dispose(this.m_btnAgain, false, destroy, true);
            this.m_btnAgain = null;
            UIWrapperHelper.instance.dispose(this.m_hookWrapper, false, destroy, true);
            this.m_hookWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_timeUpSP, false, destroy, true);
            this.m_timeUpSP = null;
            UIWrapperHelper.instance.dispose(this.m_loseSP, false, destroy, true);
            this.m_loseSP = null;
            UIWrapperHelper.instance.dispose(this.m_winContainer, false, destroy, true);
            this.m_winContainer = null;
            UIWrapperHelper.instance.dispose(this.m_loseContainer, false, destroy, true);
            this.m_loseContainer = null;
        }

        protected override void onInitWrapper()
        {
        }

        public void reset()
        {
            this.m_winContainer.hide();
            this.m_hookWrapper.hide();
            this.m_loseContainer.hide();
            this.m_loseSP.hide();
            this.m_timeUpSP.hide();
            this.m_btnClose.hide();
            this.m_btnClose2.hide();
            // Re-enabled here because the mediator disables the close buttons when they are
            // clicked.
            this.m_btnClose.isEnabled = true;
            this.m_btnClose2.isEnabled = true;
            this.m_btnAgain.hide();
        }

        public void setDetails(MessageCopyEndNoti endNoti)
        {
            int sucess = endNoti.sucess;
            this.m_btnClose.setParam(endNoti.copyid);
            // Progress pair: key is compared against value to decide whether the run is complete.
            int key = endNoti.daycopyprogress.key;
            int value = endNoti.daycopyprogress.value;
            List<AttrKeyValue> vattr = endNoti.vattr;
            bool hasAward = false;
            // Only the first vattr entry is shown, and only when progress key is positive and that
            // entry's amount is above zero. It is hooked with a count text built from "x" and the
            // amount, plus the item's name.
            if (vattr.Count > 0 && key > 0 && vattr[0].value > 0)
            {
                AttrKeyValue attrKeyValue = vattr[0];
                string countText = StringUtils.combine("x", attrKeyValue.value);
                UIUtility.hookLazyObjectWithWords(attrKeyValue.key, countText, this.m_hookWrapper);
                string keyName = ConfigDataManagerCenter.getKeyName(attrKeyValue.key, false);
                this.m_hookWrapper.m_Txt.text = keyName;
                this.m_hookWrapper.show();
                hasAward = true;
            }
            // Example: progress 3 of 3 with an award shows only the claim button. Progress 2 of 3
            // shows the second close button and the retry button.
            if (key >= value && hasAward)
            {
                this.m_btnClose.show();
            }
            else
            {
                this.m_btnClose2.show();
                this.m_btnAgain.show();
                // Without positive progress or without an award, the second button only leaves and
                // uses string 1417. Otherwise it claims and uses string 994.
                if (key <= 0 || !hasAward)
                {
                    this.m_btnClose2.m_imageLabel.text = LanguageConfig.instance.getCommonString(1417);
                    this.m_btnClose2.buttonKey = "close";
                }
                else
                {
                    this.m_btnClose2.m_imageLabel.text = LanguageConfig.instance.getCommonString(994);
                    this.m_btnClose2.buttonKey = "get";
                }
            }
            CopyConfigData copyConfigData = CDMC.instance.getData((int)ConfigDataType.COPY, endNoti.copyid) as CopyConfigData;
            // Tweener queue 2 plays for a win and queue 3 for a loss.
            if (sucess > 0)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("DayFightResultPF", 2, null, false, null);
            }
            else
            {
                int copyLimitTime = copyConfigData.getCopyLimitTime();
                int time = endNoti.time;
                // A loss whose time reached the copy's limit time shows the time-up sprite. Any
                // other loss shows the lose sprite.
                if (time >= copyLimitTime)
                {
                    this.m_timeUpSP.show();
                }
                else
                {
                    this.m_loseSP.show();
                }
                UITweenerWrapperManager.instance.playTweenerQueue("DayFightResultPF", 3, null, false, null);
            }
        }
    }
}
