/*
 * Drives the one-key sweep panel for a daily copy. setDetails reads the copy's config and the
 * player's daily and bought run counts, and stores the remaining count on m_countTxt.
 * setCostAndVip then derives the total cost, finds the next cheaper VIP tier and chooses which
 * button to show. setCostAndVip stores 0 or 1 on the gold label to mark whether the player can
 * afford the cost, and the click handler reads that flag to either send the sweep request or ask
 * to open VIP. Both sweep buttons send DAILY_COPY_ONE_KEY_DO with the copy type and hide the
 * panel.
 */
using UnityEngine;

namespace CyviDor
{
   
   using com.bridano.v2.character;
   
   internal class DayFightOneKeyWrapper : UIParamWrapper,IUIButtonWrapperEventListener
   {
      public TextFieldWrapper m_NanDuTxt;
      public TextFieldWrapper m_countTxt;
      public TextFieldWrapper m_goldTxt;
      public TextFieldWrapper m_NoticeTxt;

      public UIImageButtonWrapper m_btnOneKey;
      public UIImageButtonWrapper m_btnClose;
      public UIImageButtonWrapper m_btnFree;
      
      /// <summary>
      /// Copy type from the last setDetails call; it is what the sweep notification carries, not
      /// the copy id.
      /// </summary>
      private int m_copyType = 0;
      [HideInInspector]
      public int m_copyid;
      
      protected override void onDispose(bool destroy)
      {
         base.onDispose(destroy);
         UIWrapperHelper.instance.dispose(m_NoticeTxt, false, destroy, true);
         m_NoticeTxt = null;
         UIWrapperHelper.instance.dispose(m_NanDuTxt, false, destroy, true);
         m_NanDuTxt = null;
         UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
         m_countTxt = null;
         UIWrapperHelper.instance.dispose(m_goldTxt, false, destroy, true);
         m_goldTxt = null;
         UIWrapperHelper.instance.dispose(m_btnOneKey, false, destroy, true);
         m_btnOneKey = null;
         UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
         m_btnClose = null;
         UIWrapperHelper.instance.dispose(m_btnFree, false, destroy, true);
         m_btnFree = null;
      }
      
      protected override void onInitWrapper()
      {
         base.onInitWrapper();
         m_btnOneKey.addListener(this);
         m_btnClose.addListener(this);
         m_btnFree.addListener(this);
      }
      
      public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
      {
         if(wrapper.Equals(m_btnOneKey))
         {
            // The gold label's param is 0 when setCostAndVip found the player short of the
            // currency, so the click becomes a VIP prompt instead of a sweep.
            int count = (int)m_goldTxt.m_label.getParam();
            if(count == 0)
            {
               ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_OPEN_VIP);
               return;
            }
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DAILY_COPY_ONE_KEY_DO,m_copyType);
            hide();
         }
         else if(wrapper.Equals(m_btnFree))
         {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DAILY_COPY_ONE_KEY_DO, m_copyType);
            hide();
         }
         else if(wrapper.Equals(m_btnClose))
         {
            hide();
         }
      }

      public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
      {
      }

      public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
      {

      }
      public void setDetails(int copyid)
      {
         m_copyid = copyid;
         CopyConfigData configdata = CDMC.instance.getData(9,copyid) as CopyConfigData;
         string copyStr = ConfigDataManagerCenter.getCopyTypeName(configdata.getCopyType());
         m_NanDuTxt.m_content.text = StringUtils.combine(copyStr, " ", configdata.getTitle());
         m_NoticeTxt.m_label.text = LanguageConfig.instance.getCommonString(2348, configdata.getTitle());
         int type = configdata.getCopyType();
         m_copyType = type;
         LimitInfo copyInfo = null;
         LimitInfo buyInfo = null;
         // Each copy type reads its own pair of limit records, the daily run limit and the
         // bought-runs limit, e.g. type 20 reads 57 and 66.
         if (type == 19)
         {
            copyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(56);
            buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(65);
         }
         else if (type == 20)
         {
            copyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(57);
            buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(66);
         }
         else if (type == 21)
         {
            copyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(58);
            buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(67);
         }
         // Clamps the done count so a done count above the total cannot make the free remaining
         // runs negative; the clamp assigns to the LimitInfo returned by the controller.
         if (copyInfo.doneCount > copyInfo.totleCount)//越界
         {
            copyInfo.doneCount = copyInfo.totleCount;
         }
         
         // Remaining runs are free runs left plus bought runs, e.g. total 3, done 1, bought 2
         // gives 4.
         int curCount = copyInfo.totleCount - copyInfo.doneCount + buyInfo.doneCount;
         
         m_countTxt.m_content.text = LanguageConfig.instance.getCommonString(557, curCount);
         // Stored as the param that setCostAndVip reads; the displayed text is not used for the
         // count.
         m_countTxt.setParam(curCount);
         setCostAndVip();
      }
      
      public void setCostAndVip()
      {
         // Starts with both buttons hidden and the notice empty so each branch below shows only
         // what applies to it.
         m_btnFree.hide();
         m_btnOneKey.hide();
         m_NoticeTxt.m_content.text = string.Empty;
         
         // Before the first setDetails there is no count to cost, so the panel is left with no
         // button.
         if(m_countTxt.getParam() == null)
         {
            return;
         }
         int count = (int)m_countTxt.getParam();
         // With no runs left the cost is hidden and the one-key button is shown disabled.
         if(count <= 0)
         {
            m_goldTxt.hide();
            m_btnOneKey.isEnabled = false;
            m_btnOneKey.show();
         }
         else
         {
            m_goldTxt.show();
            int myVip = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            
            //一键扫荡消耗
            VipConfigData viplvlConfigData = CDMC.instance.getData(56, myVip) as VipConfigData;
            KeyValueVO comsumelist = ConsumeUtility.getComsumeListFirstVO(viplvlConfigData.getOneKeyConsume());
            
            //下一档Vip
            int nextVipNum = -1;
            int nextValue = 0;
            // Scans higher VIP levels, stopping before 20 or at the first missing config, for the
            // first level whose per-run cost is lower than the current one; e.g. at VIP 3 with
            // cost 10, if VIP 4 costs 10 and VIP 5 costs 5, nextVipNum becomes 5.
            for(int i = myVip + 1;i < 20;i ++)
            {
               VipConfigData nextViplvl = CDMC.instance.getData(56, i) as VipConfigData;
               if(nextViplvl == null) break;
               KeyValueVO comsume = ConsumeUtility.getComsumeListFirstVO(nextViplvl.getOneKeyConsume());
               if(comsume.m_value < comsumelist.m_value)
               {
                  nextVipNum = i;
                  break;
               }
            }
            
            // When no cheaper level was found nextVipNum is -1; the notice is set only if a config
            // comes back for the looked-up level.
            VipConfigData nextconfig = CDMC.instance.getData(56, nextVipNum) as VipConfigData;
            if(nextconfig != null)
            {
               KeyValueVO nextcost = ConsumeUtility.getComsumeListFirstVO(nextconfig.getOneKeyConsume());
               // A positive next cost names the level and its cost; a zero cost uses the text that
               // names only the level.
               if(nextcost.m_value > 0)
               {
                  m_NoticeTxt.m_content.text = LanguageConfig.instance.getCommonString(2384, nextVipNum, nextcost.m_value);
               }
               else
               {
                  m_NoticeTxt.m_content.text = LanguageConfig.instance.getCommonString(2385, nextVipNum);
               }
            }
            
            // Total cost is per-run cost times remaining runs, e.g. 5 per run and 4 runs gives 20,
            // shown on the gold label.
            int consumeValue = comsumelist.m_value * count;
            m_goldTxt.m_label.text = StringUtils.combine(" ",consumeValue.ToString());
            int myCost = ConsumeUtility.getMyCountBy(comsumelist.m_key);
            // Not enough currency still shows an enabled one-key button, but the 0 param makes its
            // click open the VIP prompt.
            if(myCost < consumeValue)
            {
               m_btnOneKey.show();
               m_btnOneKey.isEnabled = true;
               m_goldTxt.m_label.startErrorFlash();
               m_goldTxt.m_label.setParam(0);
            }
            else
            {
               if(consumeValue > 0)
               {
                  m_btnOneKey.isEnabled = true;
                  m_btnOneKey.show();
               }
               else
               {
                  // A zero total cost shows the free button instead of the one-key button.
                  m_btnFree.isEnabled = true;
                  m_btnFree.show();
               }
               m_goldTxt.m_label.setOrignalColor();
               m_goldTxt.m_label.setParam(1);
            }
         }
      }
      
      public void reset()
      {
      }
      

   }
   
}
