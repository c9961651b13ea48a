/*
 * Holds the four panel wrappers of the LingShou window and disposes of them with it. Clicking the
 * stone panel's background sprite hides the window by mediator name, and reset hides all four
 * panels so the mediator can show just one.
 */
using UnityEngine;


namespace CyviDor
{
    class LingShouWindowView : UIWindowWrapper
    {
        public LingShouRankWrapper m_rankWrapper;
        public LingShouLevelWrapper m_levelWrapper;
        public LingShouStoneWrapper m_stoneWrapper;
        public LingShouSkillWrapper m_skillWrapper;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_rankWrapper, false, destroy);
            m_rankWrapper = null;

            UIWrapperHelper.instance.dispose(m_levelWrapper, false, destroy);
            m_levelWrapper = null;

            UIWrapperHelper.instance.dispose(m_stoneWrapper, false, destroy);
            m_stoneWrapper = null;

            UIWrapperHelper.instance.dispose(m_skillWrapper, false, destroy);
            m_skillWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            /////添加点击空白关闭
            UIEventListener UIListenerBg = UIEventListener.Get(m_stoneWrapper.m_clickBgSp.gameObject);
            // Assigning with = replaces any handler already set on that sprite's onClick.
            UIListenerBg.onClick = onBackgroundClicked;
        }
        //点击背景feeding界面消失
        protected void onBackgroundClicked(GameObject go)
        {
            GameFunction.hideMediator("LING_SHOU_WINDOW_MEDIATOR");
        }

        public void reset()
        {
            m_rankWrapper.hide();
            m_levelWrapper.hide();
            m_stoneWrapper.hide();
            m_skillWrapper.hide();
        }
    }
}
