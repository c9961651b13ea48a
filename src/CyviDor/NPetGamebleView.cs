/*
 * Drives the pet gamble window: it lists the gamble wheels, shows the player's count of one
 * consumable and a scrollable log of recent draws. The history panel toggles with the out button:
 * pressing m_btnOut shows m_LabelContain and hides the button, and clicking any log line hides the
 * panel and shows the button again. A scene script is attached through setWeaponScript and read
 * back with getScript. The refresh methods here pass each call on to every NPetGambleWrapper in
 * m_gambleList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;

namespace CyviDor
{
    class NPetGamebleView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        //------------------------------
        //Inspect参数          begin
        //------------------------------

        //关闭window按钮
        public UIImageButtonWrapper m_btnClose;
        /// <summary>
        /// Wheel wrappers; reset, updateMyAttr, updateBtnState and updateCD each walk this whole
        /// list.
        /// </summary>
        public List<NPetGambleWrapper> m_gambleList;
        NPetGambleScene m_SceneScript;

        public TextFieldWrapper m_myNumTxt;
        public UIImageButtonWrapper m_btnShop;
        public UIWrapper m_historyContain;
        public UIImageButtonWrapper m_btnOut;
        public UIWrapper m_LabelContain;
        public UIScrollLabelWrapper m_LabelSystemContent;


        //------------------------------
        //Inspect参数          end
        //------------------------------
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            UIWrapperHelper.instance.dispose(m_gambleList, false, destroy);
            UIWrapperHelper.instance.dispose(m_myNumTxt, false, destroy);
            UIWrapperHelper.instance.dispose(m_btnShop, false, destroy);
            UIWrapperHelper.instance.dispose(m_LabelContain, false, destroy);
            UIWrapperHelper.instance.dispose(m_LabelSystemContent, false, destroy);
            UIWrapperHelper.instance.dispose(m_historyContain, false, destroy);
            UIWrapperHelper.instance.dispose(m_btnOut, false, destroy);
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Only the shop and out buttons are wired to this listener; clicks on log lines arrive
            // through the scroll label's callback instead.
            m_btnShop.addListener(this);
            m_LabelSystemContent.textListClickCallback = onClickText;
            m_btnOut.addListener(this);
        }
        public void onClickText(UIScrollLabelWrapper wrapper)
        {
            // Collapses the history panel and brings back the button that reopens it, the reverse
            // of the m_btnOut click.
            m_LabelContain.hide();
            m_btnOut.show();
           
        }
        public void setWeaponScript(NPetGambleScene script)
        {
            this.m_SceneScript = script;
        }
        public NPetGambleScene getScript()
        {
            return this.m_SceneScript;
        }
        public void updateHistory(List<ClientRecentWeaponDrawInfo> infos)
        {

            // The log is rebuilt from scratch on each call, so the full recent list must be
            // passed; an empty list just leaves it cleared.
            m_LabelSystemContent.clearScrollText();
            // Walks the list backwards, so the last record is appended first: with three records,
            // indices 2, 1 and 0 are appended in that order.
            for (int i = infos.Count -1; i >= 0; i--)
            {
                ClientRecentWeaponDrawInfo info = infos[i];
                string name = GameFunction.getServerMergeName(info.char_name, info.char_id);
                // The player's own records use common string 1644 in place of the merged server
                // name.
                if (info.char_id == GameCommonInfo.MY_UID)
                {
                    name = LanguageConfig.instance.getCommonString(1644);
                }
                string time = GameFunction.getDateFromNowOn(info.time);
                string itemNmae = ConfigDataManagerCenter.getItemHtmlName(info.get_item);
                // String 1643 is filled with the relative time, the player name and the item name,
                // in that order.
                string logText = LanguageConfig.instance.getCommonString(1643, time, name, itemNmae);
                m_LabelSystemContent.appendScrollText(logText, true);
            }
            m_LabelSystemContent.scrollToTop();
         
        }
        public void updateMyAttr()
        {
            // Shows the player's count for consume type 16, then asks each wheel to refresh its
            // sub-item count.
            int myCount = ConsumeUtility.getMyCountBy(16);
            m_myNumTxt.m_label.text = myCount.ToString();
            //更新转盘数目
            foreach (NPetGambleWrapper wrapper in m_gambleList)
            {
                wrapper.updateSubItemCount();
            }
        }
        public void reset()
        {
            // Hides and resets every wheel and returns the history panel to its collapsed state,
            // with the button that opens it visible.
            foreach (NPetGambleWrapper wrapper in m_gambleList)
            {
                wrapper.hide();
                wrapper.reset();
            }
            m_btnOut.show();
            m_LabelContain.hide();
        }
        public void updateBtnState()
        {
            // Runs updateCD on all wheels first, then updateState on each, so the state pass comes
            // after every wheel's cooldown has been refreshed.
            updateCD();
            foreach (NPetGambleWrapper wrapper in m_gambleList)
            {
                wrapper.updateState();
            }
        }
        public void updateCD()
        {
            foreach (NPetGambleWrapper wrapper in m_gambleList)
            {
                wrapper.updateCD();
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
           
            // The shop button opens the exchange mediator by name; the out button expands the
            // history panel.
            if (wrapper.Equals(m_btnShop))
            {
                GameFunction.showMediator("NPET_EXCHANGE_MEDIATOR");
            }
            else if (wrapper.Equals(m_btnOut))
            {
                m_LabelContain.show();
                m_btnOut.hide();
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) { }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }
    }
}
