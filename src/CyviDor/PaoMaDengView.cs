/*
 * Drives three notice strips that share the "PaoMaDengPF" tweener queue. The scrolling strip plays
 * the first queued notice for SHOW_PLACE_TV/TV_1, and each time it finishes scrolling
 * onFinshiScrollText plays the next one until the queue is empty. The second strip shows
 * SHOW_PLACE_BOTH/TV_2 notices as static text, and onTweenAlphaComplete chains to the next one.
 * Each shown notice lowers its remaining times in the controller and is removed when none are
 * left. The third strip shows a chat message with the sender's name and VIP level and is hidden by
 * onTweenLabaComplete.
 */
using com.bridano.v2.chat;
using UnityEngine;

namespace CyviDor
{
    internal class PaoMaDengView : UIWrapper, IScrollTextEventListener
    {
        public ScrollTextFieldWrapper m_scrollTextWrapper;

        public TextFieldWrapper m_justShowTxtWrapper;

        public TextFieldWrapper m_laBaTxtWrapper;

        public AnimationNumberWrapper m_labaVip;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_scrollTextWrapper, false, destroy);
            m_scrollTextWrapper = null;
            UIWrapperHelper.instance.dispose(m_justShowTxtWrapper, false, destroy);
            m_justShowTxtWrapper = null;
            UIWrapperHelper.instance.dispose(m_laBaTxtWrapper, false, destroy);
            m_laBaTxtWrapper = null;
            UIWrapperHelper.instance.dispose(m_labaVip, false, destroy);
            m_labaVip = null;
        }

        protected override void onInitWrapper()
        {
        }

        /// <summary>
        /// Hides all three strips. Queued notices stay in the controller.
        /// </summary>
        public void reset()
        {
            m_scrollTextWrapper.hide();
            m_justShowTxtWrapper.hide();
            m_laBaTxtWrapper.hide();
        }

        /// <summary>
        /// Starts a strip only when it is not already visible, so a running notice isn't cut off.
        /// New notices wait in the controller until the current chain reaches them.
        /// </summary>
        public void addCenterShowVO()
        {
            if (!m_scrollTextWrapper.visible)
            {
                playeCurNotice();
            }
            if (!m_justShowTxtWrapper.visible)
            {
                playSpecialCurNotice();
            }
        }

        /// <summary>
        /// Only runs after addCenterEventListener has registered this view. Without that
        /// registration the scrolling chain stops after one notice.
        /// </summary>
        public void onFinshiScrollText(ScrollTextFieldWrapper wrapper)
        {
            playeCurNotice();
        }

        /// <summary>
        /// Hides the strip and returns when nothing is queued, which ends the chain.
        /// </summary>
        private void playeCurNotice()
        {
            var firstShowVO = AppCC.instance.uiController.getFirstShowVO(CenterNoticeVO.SHOW_PLACE_TV,
                LanguageConfig.TV_1);
            if (firstShowVO == null)
            {
                m_scrollTextWrapper.hide();
                return;
            }
            // Removes line breaks so the text scrolls as one line.
            var newValue = firstShowVO.content.Replace("\n", string.Empty);
            newValue = newValue.Replace("\r", string.Empty);
            // A notice with times 3 is saved back with 2, while one with times 1, 0 or less is
            // removed after this showing.
            var timesLeft = firstShowVO.times - 1;
            if (timesLeft <= 0)
            {
                AppCC.instance.uiController.removeShowVO(firstShowVO.uniqueid);
            }
            else
            {
                firstShowVO.times = timesLeft;
                AppCC.instance.uiController.changeShowVO(firstShowVO);
            }
            m_scrollTextWrapper.setParam(newValue);
            m_scrollTextWrapper.setTargetText(newValue, false, 0f);
            m_scrollTextWrapper.show();
            // Plays queue entry 2 for the scrolling strip.
            UITweenerWrapperManager.instance.playTweenerQueue("PaoMaDengPF",
                2, null, false);
        }

        public void addCenterEventListener()
        {
            m_scrollTextWrapper.addListener(this);
        }

        public void removeCenterEventListener()
        {
            m_scrollTextWrapper.removeListener(this);
        }

        /// <summary>
        /// Works like playeCurNotice but keeps line breaks, shows static text and uses queue entry
        /// 3.
        /// </summary>
        private void playSpecialCurNotice()
        {
            var firstShowVO = AppCC.instance.uiController.getFirstShowVO(CenterNoticeVO.SHOW_PLACE_BOTH,
                LanguageConfig.TV_2);
            if (firstShowVO == null)
            {
                m_justShowTxtWrapper.hide();
                return;
            }
            var content = firstShowVO.content;
            var timesLeft = firstShowVO.times - 1;
            if (timesLeft <= 0)
            {
                AppCC.instance.uiController.removeShowVO(firstShowVO.uniqueid);
            }
            else
            {
                firstShowVO.times = timesLeft;
                AppCC.instance.uiController.changeShowVO(firstShowVO);
            }
            m_justShowTxtWrapper.show();
            m_justShowTxtWrapper.m_label.text = content;
            UITweenerWrapperManager.instance.playTweenerQueue("PaoMaDengPF",
                3, null, false);
        }

        public void addLaba(MessageChat msg)
        {
            m_laBaTxtWrapper.show();
            var serverMergeName = GameFunction.getServerMergeName(msg.name, msg.player_id);
            m_laBaTxtWrapper.m_label.text = msg.msg;
            // Both name labels get the same text, so switching between the VIP and non-VIP layouts
            // only needs a show or hide.
            m_laBaTxtWrapper.m_content.text = StringUtils.combine(serverMergeName, ":");
            m_laBaTxtWrapper.m_content2.text = StringUtils.combine(serverMergeName, ":");
            m_labaVip.setNum(msg.viplevel, msg.viplevel, 0f);
            // With VIP level above 0 the badge and the content label show. At level 0 the badge
            // hides and content2 shows instead.
            if (msg.viplevel > 0)
            {
                m_labaVip.show();
                m_laBaTxtWrapper.m_content.show();
                m_laBaTxtWrapper.m_content2.hide();
            }
            else
            {
                m_labaVip.hide();
                m_laBaTxtWrapper.m_content.hide();
                m_laBaTxtWrapper.m_content2.show();
            }
            // Stops entry 4 and then plays it again, so a new message that arrives mid-tween
            // restarts the animation.
            UITweenerWrapperManager.instance.stopTweenerQueue("PaoMaDengPF",
                4);
            UITweenerWrapperManager.instance.playTweenerQueue("PaoMaDengPF",
                4, null, false);
        }

        public void onTweenLabaComplete()
        {
            m_laBaTxtWrapper.hide();
        }

        public void onTweenAlphaComplete()
        {
            playSpecialCurNotice();
        }
    }
}
