/*
 * Drives the gang browsing window: it lists gangs from the gang controller, searches for one gang
 * by numeric id, and offers create, auto-join and my-gang buttons. Row wrappers are pooled in
 * m_mySelectList and created in m_myGrid only when a list outgrows the pool. resetWrapper
 * deactivates every row before a fill, so rows beyond the new count stay hidden. setBtnState runs
 * after each fill or refresh and uses the player's gang id to choose between showing create with
 * the right container or showing the my-gang button. Button actions are passed on as notifications
 * or mediator calls.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;

    internal class GangView : UIWindowWrapper, IUIButtonWrapperEventListener, IUITextInputWrapperEventListener, IPopupEventListener
    {
        public UIImageButtonWrapper m_btnBackList;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnCreate;
        public UIImageButtonWrapper m_btnMy;
        public UIImageButtonWrapper m_btnPrivate;
        public UIImageButtonWrapper m_btnSearch;
        public UIWrapper m_leftContainer;
        public UITextInputWrapper m_nameInputTxt;
        public TextFieldWrapper m_noGangTxt;
        public UIScrollItemGridWrapper m_myGrid;
        /// <summary>
        /// Pool of row wrappers where entry i is grid item i. It only grows, and setGangList and
        /// setSearchGangInfo reuse its entries by index.
        /// </summary>
        protected List<GangItemWrapper> m_mySelectList;
        public UIWrapper m_rightContainer;
        public UIScrollViewWrapper m_ScrollWrapper;

        public void onClickPopUpMenu(PopbtnInfo info)
        {
            // Only popup type 1 is acted on, by handing it to the nickname handler; every other
            // type is ignored.
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }

        protected override void onDispose(bool destroy)
        {
            // Base cleanup runs first. Each child wrapper and the pooled rows are then disposed,
            // and their fields cleared.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_btnMy, false, destroy, true);
            this.m_btnMy = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_leftContainer, false, destroy, true);
            this.m_leftContainer = null;
            UIWrapperHelper.instance.dispose(this.m_noGangTxt, false, destroy, true);
            this.m_noGangTxt = null;
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_myGrid, false, destroy, true);
            this.m_myGrid = null;
            UIWrapperHelper.instance.dispose<GangItemWrapper>(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;
            UIWrapperHelper.instance.dispose(this.m_rightContainer, false, destroy, true);
            this.m_rightContainer = null;
            UIWrapperHelper.instance.dispose(this.m_btnBackList, false, destroy, true);
            this.m_btnBackList = null;
            UIWrapperHelper.instance.dispose(this.m_btnPrivate, false, destroy, true);
            this.m_btnPrivate = null;
            UIWrapperHelper.instance.dispose(this.m_btnCreate, false, destroy, true);
            this.m_btnCreate = null;
            UIWrapperHelper.instance.dispose(this.m_btnMy, false, destroy, true);
            this.m_btnMy = null;
            UIWrapperHelper.instance.dispose(this.m_nameInputTxt, false, destroy, true);
            this.m_nameInputTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnSearch, false, destroy, true);
            this.m_btnSearch = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_btnCreate.addListener(this);
            this.m_btnPrivate.addListener(this);
            this.m_btnMy.addListener(this);
            this.m_btnSearch.addListener(this);
            this.m_btnBackList.addListener(this);
            // The pool must exist before any list fill, because setGangList and setSearchGangInfo
            // index it.
            this.m_mySelectList = new List<GangItemWrapper>();
            this.m_noGangTxt.m_content.text = LanguageConfig.instance.getCommonString(0x2b6, new object[0]);
            this.m_nameInputTxt.addListener(this);
            this.m_nameInputTxt.setSelect(false);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnCreate))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_MYGANG_WINDOW", 9);
            }
            else if (wrapper.Equals(this.m_btnMy))
            {
                GameFunction.showMediator("MY_GANG_MEDIATOR");
            }
            else if (wrapper.Equals(this.m_btnSearch))
            {
                // The field is cleared before the text is checked, so a rejected entry is
                // discarded too. Only text that parses as an int is searched: "1024" sends 1024,
                // while "" or "abc" shows the error prompt.
                string searchText = this.m_nameInputTxt.getText();
                this.m_nameInputTxt.setText(string.Empty);
                int gang_id;
                if (searchText.Equals(string.Empty) || !int.TryParse(searchText, out gang_id))
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x2ef, new object[0]), true, PromptDefine.AudioStyle.Error);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification("SEARCH_GANG_DO", gang_id);
                }
            }
            else if (wrapper.Equals(this.m_btnPrivate))
            {
                ApplicationFacade.getInstance().SendNotification("AUTO_JOIN_GANG_DO");
            }
            else if (wrapper.Equals(this.m_btnBackList))
            {
                // Rebuilds the full list from the controller's gangs, replacing a single search
                // result.
                this.setGangList();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void onUITextInputWrapperChange(IUITextInputWrapper wrapper, string text)
        {
        }

        public void onUITextInputWrapperSubmit(IUITextInputWrapper wrapper, string text)
        {
        }

        public void refreshGangListState()
        {
            // Only visible rows are refreshed, each from the gang info it already holds as its
            // parameter. Hidden pooled rows keep their old data until the next fill.
            foreach (GangItemWrapper item in this.m_mySelectList)
            {
                if (item.visible)
                {
                    com.bridano.v2.gang.ClientGangGeneralInfo param = (com.bridano.v2.gang.ClientGangGeneralInfo) item.getParam();
                    item.setDetails(param);
                }
            }
            this.setBtnState();
        }

        public void reset()
        {
            // Puts the window back in its opening state: rows cleared, the right panel, empty-list
            // text, my-gang and back buttons hidden. Create shows only when the gang id is 0 or
            // less.
            this.resetWrapper();
            this.m_rightContainer.hide();
            this.m_noGangTxt.hide();
            this.m_btnMy.hide();
            this.m_btnBackList.hide();
            this.m_btnPrivate.show();
            int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
            if (gangID > 0)
            {
                this.m_btnCreate.hide();
            }
            else
            {
                this.m_btnCreate.show();
            }
        }

        private void resetWrapper()
        {
            // Fills reactivate only the slots they use, so this step is what hides rows left over
            // from a longer earlier list.
            this.m_myGrid.deactiveItems();
            this.m_ScrollWrapper.scrollToTop(true);
        }

        public void setGangList()
        {
            this.m_btnBackList.hide();
            this.resetWrapper();
            List<com.bridano.v2.gang.ClientGangGeneralInfo> gangList = AppCC.instance.gangController.getGangList();
            for (int i = 0; i < gangList.Count; i++)
            {
                UnityEngine.GameObject gameObject = null;
                GangItemWrapper wrapper = null;
                // Grows the pool one row at a time when this list is longer than any earlier one.
                // For example, with a pool of 5 and 7 gangs, rows 5 and 6 are created and rows 0
                // to 4 are reused.
                if (i >= this.m_mySelectList.Count)
                {
                    gameObject = this.m_myGrid.createItem();
                    wrapper = gameObject.GetComponent<GangItemWrapper>();
                    wrapper.addListener(this);
                    wrapper.buttonKey = "gang";
                    this.m_mySelectList.Add(wrapper);
                }
                else
                {
                    wrapper = this.m_mySelectList[i];
                }
                com.bridano.v2.gang.ClientGangGeneralInfo info = null;
                if (i < gangList.Count)
                {
                    info = gangList[i];
                }
                wrapper.setDetails(info);
                wrapper.setParam(info);
                // Alternates two background sprites by row parity: rows 0, 2 and 4 get A, and rows
                // 1 and 3 get B.
                if ((i % 2) == 0)
                {
                    wrapper.m_btnIconSP.spriteName = "create-hengA";
                }
                else
                {
                    wrapper.m_btnIconSP.spriteName = "create-hengB";
                }
                // Reactivates this slot after resetWrapper; slots from gangList.Count upward stay
                // inactive.
                this.m_myGrid.activeItemAt(i);
            }
            // With no gangs, the loop adds no rows and the empty-list text explains the blank
            // grid.
            if (gangList.Count == 0)
            {
                this.m_noGangTxt.show();
            }
            else
            {
                this.m_noGangTxt.hide();
            }
            this.setBtnState();
        }

        public void setSearchGangInfo(com.bridano.v2.gang.ClientGangGeneralInfo gangInfo)
        {
            // A gang id of 0 or less means the search found nothing. A prompt is shown and the
            // current list is left as it is.
            if (gangInfo.gang_id <= 0)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x2b7, new object[0]), true, PromptDefine.AudioStyle.Common);
            }
            else
            {
                // A found gang replaces the list with a single row in slot 0. The back button then
                // lets the user return to the full list.
                this.m_btnBackList.show();
                this.resetWrapper();
                UnityEngine.GameObject gameObject = null;
                GangItemWrapper wrapper = null;
                int index = 0;
                if (index >= this.m_mySelectList.Count)
                {
                    gameObject = this.m_myGrid.createItem();
                    wrapper = gameObject.GetComponent<GangItemWrapper>();
                    wrapper.addListener(this);
                    wrapper.buttonKey = "gang";
                    this.m_mySelectList.Add(wrapper);
                }
                else
                {
                    wrapper = this.m_mySelectList[index];
                }
                com.bridano.v2.gang.ClientGangGeneralInfo info = gangInfo;
                wrapper.setDetails(info);
                wrapper.setParam(info);
                if ((index % 2) == 0)
                {
                    wrapper.m_btnIconSP.spriteName = "create-hengA";
                }
                else
                {
                    wrapper.m_btnIconSP.spriteName = "create-hengB";
                }
                this.m_myGrid.activeItemAt(index);
                this.setBtnState();
                this.m_noGangTxt.hide();
            }
        }

        private void setBtnState()
        {
            // Auto-join is shown in both cases. A gang id above 0 means the player has a gang, so
            // my-gang shows while create and the right container are hidden; otherwise it is the
            // reverse.
            this.m_btnPrivate.show();
            int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
            if (gangID > 0)
            {
                this.m_btnMy.show();
                this.m_rightContainer.hide();
                this.m_btnCreate.hide();
            }
            else
            {
                this.m_rightContainer.show();
                this.m_btnMy.hide();
                this.m_btnCreate.show();
            }
        }
    }
}
