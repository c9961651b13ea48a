// Project class (written from its mediator ResultMediator and the sibling *ResultView classes): the result panel (prefab "ResultPF") of a single-player copy.
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Shows a won copy (name, stars, awards) or a lost one. The close buttons carry the copy id as
    /// their param; the mediator listens to them.
    /// </summary>
    public class ResultView : UIWindowWrapper
    {
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_LoseBtnClose;

        public UIWrapper m_winContainer;
        public UIWrapper m_loseContainer;
        public TextFieldWrapper m_copyNameTxt;
        public List<UISpriteWrapper> m_starList;
        public List<TextFieldWrapper> m_awardList;
        public UIWrapper m_starThreeAwardContainer;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_starList, false, destroy, true);
            m_starList = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_awardList, false, destroy, true);
            m_awardList = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_LoseBtnClose, false, destroy, true);
            m_LoseBtnClose = null;
            UIWrapperHelper.instance.dispose(m_winContainer, false, destroy, true);
            m_winContainer = null;
            UIWrapperHelper.instance.dispose(m_loseContainer, false, destroy, true);
            m_loseContainer = null;
            UIWrapperHelper.instance.dispose(m_copyNameTxt, false, destroy, true);
            m_copyNameTxt = null;
            UIWrapperHelper.instance.dispose(m_starThreeAwardContainer, false, destroy, true);
            m_starThreeAwardContainer = null;
        }

        /// <summary>
        /// Hides everything; setDetails shows what the result needs.
        /// </summary>
        public void reset()
        {
            hideWrapper(m_winContainer);
            hideWrapper(m_loseContainer);
            hideWrapper(m_starThreeAwardContainer);
            hideWrapper(m_btnClose);
            hideWrapper(m_LoseBtnClose);
            if (m_starList != null)
            {
                for (int i = 0; i < m_starList.Count; i++)
                {
                    hideWrapper(m_starList[i]);
                }
            }
            if (m_awardList != null)
            {
                for (int i = 0; i < m_awardList.Count; i++)
                {
                    hideWrapper(m_awardList[i]);
                }
            }
        }

        public void setDetails(MessageCopyEndNoti endNoti)
        {
            if (endNoti == null)
            {
                return;
            }
            if (m_btnClose != null)
            {
                m_btnClose.setParam(endNoti.copyid);
            }
            if (m_LoseBtnClose != null)
            {
                m_LoseBtnClose.setParam(endNoti.copyid);
            }
            if (endNoti.sucess > 0)
            {
                setWin(endNoti);
            }
            else
            {
                showWrapper(m_loseContainer);
                showWrapper(m_LoseBtnClose);
            }
        }

        protected void setWin(MessageCopyEndNoti endNoti)
        {
            showWrapper(m_winContainer);
            showWrapper(m_btnClose);
            CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataPath.COPY_CONFIG, endNoti.copyid) as CopyConfigData;
            if (m_copyNameTxt != null && copyConfigData != null)
            {
                m_copyNameTxt.m_label.text = copyConfigData.getCopyName();
                m_copyNameTxt.show();
            }
            // One star per star entry the server sent with a positive value.
            int starIndex = 0;
            if (m_starList != null)
            {
                foreach (AttrKeyValue star in endNoti.stars)
                {
                    if (starIndex >= m_starList.Count)
                    {
                        break;
                    }
                    if (star.value > 0)
                    {
                        m_starList[starIndex].show();
                        starIndex++;
                    }
                }
            }
            // Awards fill the award slots in order; extra awards are not shown.
            if (m_awardList != null)
            {
                for (int i = 0; i < endNoti.vattr.Count && i < m_awardList.Count; i++)
                {
                    AttrKeyValue award = endNoti.vattr[i];
                    TextFieldWrapper field = m_awardList[i];
                    field.m_label.text = ConfigDataManagerCenter.getKeyName(award.key, true);
                    field.m_content.text = award.value.ToString();
                    field.show();
                }
            }
        }

        /// <summary>
        /// Called on SHOW_THREE_STAR: shows the award of a first three-star pass.
        /// </summary>
        public void playFirstThreeAwardScript()
        {
            showWrapper(m_starThreeAwardContainer);
        }

        /// <summary>
        /// Called on TWEEN_COIN_COMPLETE, once the coins have flown in: the close button (the win shows it already).
        /// </summary>
        public void onTweenCoinComplete()
        {
            showWrapper(m_btnClose);
        }

        private static void showWrapper(IUIWrapper wrapper)
        {
            if (wrapper != null)
            {
                wrapper.show();
            }
        }

        private static void hideWrapper(IUIWrapper wrapper)
        {
            if (wrapper != null)
            {
                wrapper.hide();
            }
        }
    }
}
