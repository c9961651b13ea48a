/*
 * Holds the countdown popup's labels, fills them with the game info, pass condition and remaining
 * seconds, and releases them on dispose.
 */
using UnityEngine;

namespace CyviDor
{
    //倒计时界面
    class SmallGameCountDownView : UIWindowWrapper
    {
        public UILabelWrapper m_GameInfoLabel;
        public UILabelWrapper m_PassCountLabel;
        public UILabelWrapper m_CountSecVal;

        public bool is_startCount;

        protected override void onInitWrapper()
        {
            is_startCount = false;
            base.onInitWrapper();

        }

        public void reset()
        {
            // Only the game info and the count are cleared; the pass-count label keeps its text
            // until updateShow replaces it.
            m_GameInfoLabel.text = string.Empty;
            m_CountSecVal.text = string.Empty;
        }

        public void updateShow(string gameinfo,string passCountStr)
        {
            m_GameInfoLabel.text = gameinfo;
            m_PassCountLabel.text = passCountStr;
        }

        public void updateCount(int counttime)
        {
            // Negative counts are shown as 0, since the mediator decrements to -1 on its last
            // step.
            if (counttime < 0)
            {
                counttime = 0;
            }

            string text = string.Empty;
            text = LanguageConfig.instance.getCommonString(1319, counttime);

            m_CountSecVal.text = text;
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            // Each wrapper is disposed and then nulled, so the view holds no released label.
            UIWrapperHelper.instance.dispose(m_GameInfoLabel, false, destroy);
            m_GameInfoLabel = null;
            UIWrapperHelper.instance.dispose(m_PassCountLabel, false, destroy);
            m_PassCountLabel = null;
            UIWrapperHelper.instance.dispose(m_CountSecVal, false, destroy);
            m_CountSecVal = null;
        }


    }

}
