/*
 * Shows the list of daily copies of one copy type and the controls for the selected one.
 * createitem sets the type's run limits through setLimit, fills up to the 15 grid entries made in
 * onInitWrapper, and scrolls toward a chosen entry. Clicking an entry marks it and, through
 * setBtnState, configures the challenge button with that copy's id; clicking that button enters
 * the copy if runs remain. The left-count text's param carries the remaining run count between
 * setLimit, setBtnState and the click handler, and the buy button's param carries the consume id
 * used for the purchase prompt. updateCD swaps the info text for a countdown while the type's CD
 * runs.
 */
using UnityEngine;

namespace CyviDor
{
   
   using com.bridano.v2.character;
   using System.Collections.Generic;
   internal class DayFightSelectWrapper : UIParamWrapper,IPromptEventListener,IUIButtonWrapperEventListener
   {
      public UIImageButtonWrapper m_btnClose;
      public UIScrollItemGridWrapper m_MyGrid;
      public UIScrollViewWrapper m_ScrollWrapper;
      /// <summary>
      /// Fixed pool of entries created once in onInitWrapper; createitem reuses them in order
      /// instead of creating more.
      /// </summary>
      protected List<DayFightItemWrapper> m_mySelectList;
      public UILabelWrapper m_nameTxt;
      
      public TextFieldWrapper m_leftCountTxt;
      
      public UIImageButtonWrapper m_btnBuy;
      public TextFieldWrapper m_copyDescTxt;
      public TextFieldWrapper m_infoTxt;
      public TextFieldWrapper m_cdTxt;
      public UIImageButtonWrapper m_btnFun;
      
      
      /// <summary>
      /// Copy type and its CD type, both set by setLimit; m_cdType is 0 until then and for other
      /// types, and updateCD checks incoming CD types against it.
      /// </summary>
      private int m_copyType;
      private int m_cdType;
      
      protected override void onDispose(bool destroy)
      {
         base.onDispose(destroy);
         UIWrapperHelper.instance.dispose(m_btnFun, false, destroy, true);
         m_btnFun = null;
         UIWrapperHelper.instance.dispose(m_infoTxt, false, destroy, true);
         m_infoTxt = null;
         UIWrapperHelper.instance.dispose(m_copyDescTxt, false, destroy, true);
         m_copyDescTxt = null;
         UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy, true);
         m_leftCountTxt = null;
         UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
         m_MyGrid = null;
         UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
         m_ScrollWrapper = null;
         UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
         m_mySelectList = null;
         UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
         m_nameTxt = null;
      }
      
      protected override void onInitWrapper()
      {
         base.onInitWrapper();
         m_mySelectList = new List<DayFightItemWrapper>();
         // Creates 15 entries up front, so createitem cuts off longer lists. Each entry gets the
         // "day" key so the shared click handler can tell entries from the other buttons.
         for (int i = 0; i < 15; i++)
         {

            DayFightItemWrapper item = null;
            GameObject go = null;
            go = m_MyGrid.createItem();
            item = go.GetComponent<DayFightItemWrapper>();
            item.buttonKey = "day";
            item.addListener(this);
            m_mySelectList.Add(item);
         }
         
         m_btnBuy.addListener(this);
         m_btnFun.addListener(this);
      }
      
      public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
      {
         if(buttonStyle == PromptDefine.ButtonStyle.Ok)
         {
            string tar =(string)param;
            // The prompt param is the "buy" string passed to showPromptCostBox; only Ok on it
            // sends the purchase request for the current copy type.
            if(tar.Equals("buy"))//购买
            {
               ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_COPY_COUNT_DO,m_copyType);
            }
         }
      }
      
      private void setCheck(int copyid)
      {
         foreach(DayFightItemWrapper item  in m_mySelectList)
         {
            // Hidden entries are skipped since they may still hold a previous list's config.
            if(!item.visible) continue;
            CopyConfigData configdata = item.getParam() as CopyConfigData;
            if(configdata.getId() == copyid)
            {
               item.m_noticeSP.show();
            }
            else
            {
               item.m_noticeSP.hide();
            }
         }
      }
      
      private void setBtnState(CopyConfigData config)
      {
         m_cdTxt.hide();
         m_infoTxt.hide();
         m_btnFun.show();
         int roleLvl = AppCC.instance.myPlayerController.getRoleData().getLevel();
         int openLvl = config.getOpenLevel();
         // Reads the remaining count stored by setLimit, so setLimit must have run for this list
         // before an entry is clicked.
         int leftCount = (int)m_leftCountTxt.getParam();
         m_copyDescTxt.m_label.text = config.getCopyName();
         m_copyDescTxt.show();
         // A role level below the open level takes priority over the run count when choosing the
         // button text and state.
         if(roleLvl < openLvl)
         {
            m_btnFun.isEnabled = false;
            m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(1787);
         }
         else if(leftCount <= 0)
         {
            m_btnFun.isEnabled = false;
            m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(1786);// 今日次数已用完
         }
         else
         {
            m_btnFun.isEnabled = true;
            m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(1788);// 挑战
         }
         // The copy id is stored on the button so the click handler can send it without tracking
         // the selection.
         m_btnFun.setParam(config.getId());
      }
      
      public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
      {        
         
         if(wrapper.buttonKey.Equals("day"))
         {
            // While the CD countdown is visible, entry clicks change nothing.
            if(m_cdTxt.visible) return;
            CopyConfigData config = ((IUIParamWrapper)wrapper).getParam() as CopyConfigData;
            setCheck(config.getId());
            setBtnState(config);
         }
         else if(wrapper.Equals(m_btnFun))
         {
            // The run count is rechecked at click time; with none left, a guide prompt is shown
            // instead of entering.
            int leftcount = (int)m_leftCountTxt.getParam();
            if(leftcount <= 0)
            {
               AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1454), true, PromptDefine.AudioStyle.Common);
               return;
            }
            int copyid = (int)((IUIParamWrapper)wrapper).getParam();
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, copyid);
         }
         else if(wrapper.Equals(m_btnBuy))
         {
            // The param is the consume id set in setLimit from the next purchase's config.
            int comsume = (int)((IUIParamWrapper)wrapper).getParam();
            KeyValueVO btnComsume = ConsumeUtility.getComsumeListFirstVO(comsume);
            string tips = LanguageConfig.instance.getCommonString(1769);
            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox(tips, btnComsume, "buy",this);
         }
      }

      public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
      {
      }

      public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
      {

      }

      public int getCopyType()
      {
         return m_copyType;
      }
      
      public void setCurCD()
      {
         updateCD(m_cdType);
      }
      
      public void updateCD(int updateCDType)
      {
         // The mediator forwards every tracked CD type; only the one matching this wrapper's copy
         // type updates the panel.
         if(updateCDType != m_cdType) return;
         
         ClientCDInfo cd = AppCC.instance.myPlayerController.getCDInfo(m_cdType);
         int lefttime = 0;
         // A missing CD record counts as no time left.
         if(cd != null)
         {
            lefttime = cd.lefttime;
         }
         if(lefttime > 0)//cd时间
         {
            string curcd = GameFunction.getCountDownWithoutHourStr(lefttime);
            m_cdTxt.m_label.text = LanguageConfig.instance.getCommonString(2026, curcd);
            // The text is refreshed on every tick, but show and hide are called only when the
            // countdown first appears.
            if(!m_cdTxt.visible)
            {
               m_cdTxt.show();
               m_infoTxt.hide();
            }
         }
         else 
         {
            m_cdTxt.hide();
            m_infoTxt.show();
         }
      }
      
      public void setLimit(int copyType)
      {
         m_copyType = copyType;
         LimitInfo copyInfo = null;
         LimitInfo buyInfo = null;
         int categoryType = 0;
         m_cdType = 0;
         // Copy types 19, 20 and 21 each map to a daily limit id, a bought-runs limit id, a
         // purchase-price category and a CD type; e.g. type 21 uses 58, 67, 11 and 58.
         if (copyType == 19)
         {
            copyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(56);
            buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(65);
            categoryType = 9;
            m_cdType = 56;
         }
         else if (copyType == 20)
         {
            copyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(57);
            buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(66);
            categoryType = 10;
            m_cdType = 57;
         }
         else if (copyType == 21)
         {
            copyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(58);
            buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(67);
            categoryType = 11;
            m_cdType = 58;
         }
         if (copyInfo.doneCount > copyInfo.totleCount)//越界
         {
            copyInfo.doneCount = copyInfo.totleCount;
         }
         // Bought runs extend the total, e.g. total 3, done 3, bought 1 gives a total of 4 and 1
         // run left; the left count is floored at 0.
         int totleCount = copyInfo.totleCount + buyInfo.doneCount;
         int lefCount = totleCount - copyInfo.doneCount;
         if(lefCount < 0) lefCount = 0;
         m_leftCountTxt.show();
         m_leftCountTxt.setParam(lefCount);
         // The label shows runs done and the content shows the extended total; the remaining count
         // is kept only as the param.
         m_leftCountTxt.m_label.text = copyInfo.doneCount.ToString();
         m_leftCountTxt.m_content.text = totleCount.ToString();
         int leftBuy = buyInfo.totleCount - buyInfo.doneCount;
         
         m_btnBuy.hide();
         // Buy is offered only when free runs are used up and purchases remain. The price config
         // is keyed by the next purchase number, e.g. after 1 purchase it looks up purchase 2, and
         // the button is hidden again if that config is missing.
         if(leftBuy > 0 && copyInfo.totleCount == copyInfo.doneCount) 
         {
            m_btnBuy.show();
            WantedComsumeConfigData buyCountConfig = ConfigDataManagerCenter.getConfig(buyInfo.doneCount + 1,categoryType);
            if(buyCountConfig != null)
            {
               m_btnBuy.setParam(buyCountConfig.getConsume());
               m_btnBuy.show();
            }
            else
            {
               m_btnBuy.hide();
            }
         }
      }
      
      public void createitem(List<CopyConfigData> list)
      {
         // The first entry's copy type decides the limits and title for the whole list; an empty
         // list only hides the count text.
         if(list.Count > 0)
         {
            CopyConfigData item = list[0];
            setLimit(item.getCopyType());
            string copyStr =ConfigDataManagerCenter.getCopyTypeName(item.getCopyType());
            m_nameTxt.text = copyStr;
         }
         else
         {
            m_leftCountTxt.hide();
         }
         
         int pos = 0;
         int curid = 0;
         resetList();
         CopyConfigData sc;
         int count = list.Count;
         for (int i = 0; i < count ; i++)
         {
            // Items past the 15-entry pool are not shown.
            if(i >= m_mySelectList.Count)
            {
               break;
            }
            sc = list[i];
            DayFightItemWrapper item = m_mySelectList[i];
            item.setParam(sc);
            item.m_noticeSP.hide();
            bool ret = item.setDetails(sc);
            // pos tracks the last entry whose setDetails returned true and whose id exceeds curid,
            // which stays 0.
            if(ret && sc.getId() > curid)
            {
               pos = i;
            }
            m_MyGrid.activeItemAt(i);
         }
         int totleNum = count;
         int OpenLimit = 4;//超过n个就边化
         // Scroll fraction: with 10 entries and pos 6, curidx is 3 and maxPos is 6, giving 0.5;
         // when pos is below 4 the view stays at the top.
         int curidx = pos - OpenLimit + 1;
         int maxPos = totleNum - OpenLimit;
         if(pos < OpenLimit)
         {
            m_ScrollWrapper.scrollToTop(true);
         }
         else
         {
            m_ScrollWrapper.scrollToDirectly(curidx / (float)maxPos,0);
         }
      }
      
      public void reset()
      {
         resetList();
         // Hides the selection controls so nothing shows until an entry is clicked.
         m_btnFun.hide();
         m_infoTxt.show();
         m_cdTxt.hide();
         m_copyDescTxt.hide();
      }
      
      private void resetList()
      {
          m_MyGrid.deactiveItems();
          m_ScrollWrapper.scrollToTop(true);
      }

      public GameObject getItemByIndex(int index)
      {
         // An out-of-range or negative index, or an uninitialised pool, gives null, which the
         // mediator's guide handler passes on.
         if(m_mySelectList != null && m_mySelectList.Count > 0 && index >= 0 && index < m_mySelectList.Count)
         {
            return m_mySelectList[index].gameObject;
         }
         return null;
      }
      
   }
   
}
