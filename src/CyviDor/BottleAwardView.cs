/*
 * Fills the opened-bottle window from an open-bottle message. It shows the sender's name, level
 * and career head, the bottle's configured name, description and sprite, the award items, and the
 * daily count left. setAwardInfo stores the sender's char id on the head field and the add button,
 * and the bottle id on the pick and throw buttons. The click handler reads those params back. Pick
 * and throw send notifications and hide the mediator. Add opens a popup menu that reports back to
 * onClickPopUpMenu. updateFriendState depends on the char id that setAwardInfo stores on the head
 * field.
 */
using System.Collections.Generic;
using System;
using com.bridano.v2.social;
using com.bridano.v2.character;

namespace CyviDor
{
    class BottleAwardView : UIWindowWrapper, IUIButtonWrapperEventListener, IPopupEventListener
    {
        /// <summary>
        /// Award slots, filled in order by setAwardInfo and cleared by reset.
        /// </summary>
        public List<ButtonHookWrapper> m_awardList;
        public TextFieldWrapper m_bottleTxt;
        /// <summary>
        /// Head field; its param holds the sender's char id, which updateFriendState reads.
        /// </summary>
        public TextFieldWrapper m_headTxt;
        public UIImageButtonWrapper m_btnAdd;
        public UIImageButtonWrapper m_btnPick;
        public UIImageButtonWrapper m_btnThrow;
        public TextFieldWrapper m_leftCountTxt;
        public BottleAwardView() { }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            // Each wrapper is released through the helper and then its field is nulled.
            UIWrapperHelper.instance.dispose(m_bottleTxt, false, destroy);
            m_bottleTxt = null;

            UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy);
            m_leftCountTxt = null;

            UIWrapperHelper.instance.dispose(m_awardList, false, destroy);
            m_awardList = null;

            UIWrapperHelper.instance.dispose(m_headTxt, false, destroy);
            m_headTxt = null;

            UIWrapperHelper.instance.dispose(m_btnAdd, false, destroy);
            m_btnAdd = null;

            UIWrapperHelper.instance.dispose(m_btnPick, false, destroy);
            m_btnPick = null;

            UIWrapperHelper.instance.dispose(m_btnThrow, false, destroy);
            m_btnThrow = null;
        }

        protected override void onInitWrapper()
        {
            // The three buttons are told apart in onUIButtonWrapperClick by comparing the wrapper
            // against these fields.
            m_btnThrow.addListener(this);
            m_btnPick.addListener(this);
            m_btnAdd.addListener(this);
        }

        #region IPopupEventListener Members

        public void onClickPopUpMenu(PopbtnInfo info)
        {
            // Only popup entries of type 1 are handled; other types do nothing.
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }

        #endregion

        #region IUIButtonEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnAdd))
            {
                // The param is the sender's char id stored by setAwardInfo, so this cast needs
                // setAwardInfo to have run first.
                int charid = (int)wrapper.getParam();
                // Passing this as the listener routes the chosen entry back to onClickPopUpMenu.
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, charid.ToString());
            }
            else if (wrapper.Equals(m_btnPick))
            {
                int bottleid = (int)wrapper.getParam();
                // The bottle id comes from the param set in setAwardInfo, and the window closes
                // after the confirm is sent.
                ApplicationFacade.getInstance().SendNotification("SURE_OPEN_BOTTLE_DO", bottleid);
                 GameFunction.hideMediator("BOTTLE_AWARD_MEDIATOR");
            }
            else if (wrapper.Equals(m_btnThrow))
            {
                int bottleid = (int)wrapper.getParam();
                // Throwing sends the cancel notification, shows a prompt, then closes the window.
                ApplicationFacade.getInstance().SendNotification("CANCEL_OPEN_BOTTLE_DO", bottleid);
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(738), true, PromptDefine.AudioStyle.Common);
                GameFunction.hideMediator("BOTTLE_AWARD_MEDIATOR");
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) { }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }

        #endregion


        public void reset()
        {
            foreach (ButtonHookWrapper btn in m_awardList)
            {
                btn.reset();
            }
        }

        public void updateFriendState()
        {
            // Reads the char id that setAwardInfo stored; setAwardInfo sets it before calling this
            // method.
            int roleid = (int)m_headTxt.getParam();
            string name = RoleUtility.getNameIconSpriteName(roleid);
            // An empty sprite name hides the head background; any other name is applied and shown.
            if (!name.Equals(string.Empty))
            {
                m_headTxt.m_bgSP.spriteName = name;
                m_headTxt.m_bgSP.show();
            }
            else
            {
                m_headTxt.m_bgSP.hide();
            }
        }

        public void setAwardInfo(MessageOpenBottleNoti msg)
        {
            // The bottle's config row comes from table 184, keyed by the message's bottle type.
            BottleConfigData data = ConfigDataManagerCenter.getInstance().getData(
                    184, msg.bottle_type) as BottleConfigData;

            string name = GameFunction.getServerMergeName(msg.rolename, msg.charid);
            string textUsed = LanguageConfig.instance.getCommonString(742, name, string.Empty);
            m_headTxt.m_label.text = textUsed;
            m_headTxt.m_content.text = LanguageConfig.instance.getCommonString(873, msg.level);
            m_headTxt.m_SP.spriteName = RoleData.getCareerHeadStr(msg.modelid);
            m_headTxt.setParam(msg.charid);

            updateFriendState();

            m_bottleTxt.m_label.text = data.getName();
            m_bottleTxt.m_content.text = data.getDesc();
            // The sprite name joins a fixed prefix with the bottle type, and snap then resizes the
            // sprite to it.
            m_bottleTxt.m_SP.spriteName = StringUtils.combine("bottle_bottle", msg.bottle_type);
            m_bottleTxt.m_SP.snap();

            // These params are what the click handler casts back to int.
            m_btnAdd.setParam(msg.charid);
            m_btnPick.setParam(msg.bottleID);
            m_btnThrow.setParam(msg.bottleID);

            // Items fill slots in order and any extra is dropped: with 5 items and 3 slots, items
            // 0 to 2 are hooked and the loop breaks when index reaches 3.
            int index = 0;
            foreach (AttrKeyValue item in msg.vitem)
            {
                if (index == m_awardList.Count)
                    break;
                ButtonHookWrapper wrapper = m_awardList[index];
                UIUtility.hookLazyObject(item.key,item.value,wrapper);
                index++;
            }
        }

        public void updateLimit()
        {
            LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo(43);
            // The remainder is clamped at zero, so a total of 5 with 7 done shows 0 rather than
            // -2.
            int lefteCount = limitInfo.totleCount - limitInfo.doneCount;
            if (lefteCount < 0)
                lefteCount = 0;
            m_leftCountTxt.m_content.text = lefteCount.ToString();
        }
    }
}
