/*
 * Runs the full-screen daily-fight window: it binds a DayFightView when the UI is created,
 * refreshes it from game notifications, and closes it from its close button. Every notification
 * except OPEN_DAY_FIGHT is ignored while the window is hidden. OPEN_DAY_FIGHT instead asks
 * GameFunction to show this mediator by its key, or refreshes the details if the window is already
 * open. A list notification refills the view's selection wrapper and starts a tween queue whose
 * completion tells the guide system the list is ready. The guide system can also ask for a list
 * entry by index, through a handler registered at UI init and unregistered on destroy.
 */
using System.Collections.Generic;
using com.bridano.v2.character;
using PureMVC.Interfaces;
using UnityEngine;
namespace CyviDor
{
   internal class DayFightMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
   {
      /// <summary>
      /// Set in doInitUIs and cleared in doDestroyWindowInner; the handlers below dereference it,
      /// so they rely on being called between those two.
      /// </summary>
      private DayFightView m_view;
      
      public DayFightMediator()
            : base("DAY_FIGHT_MEDIATOR", "DayFightPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, true, 0.3f, false, true, false)
      {
      }
      
      protected override void doInitUIs(GameObject view)
      {
         m_view = view.GetComponent<DayFightView>();
         
         // The guide system calls onGetDayCopyFightByIndex with a target name for this key; the
         // matching unregister in doDestroyWindowInner keeps the handler from outliving the view.
         ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("DAY_COPY_FIGHT_BY_INDEX", onGetDayCopyFightByIndex);
      }
      
      /// <summary>
      /// Returns the grid entry at the index, or null when the selection wrapper is missing or the
      /// index is out of range (the wrapper does the range check).
      /// </summary>
      public GameObject getSelectItemByIndex(int index)
      {
         if(m_view.m_daySeletWrapper != null)
         {
            return m_view.m_daySeletWrapper.getItemByIndex(index);
         }
         return null;
      }
      
      /// <summary>
      /// Treats the guide target name as a decimal index, e.g. "2" gives the third list entry, and
      /// returns a GuideTarget on it; a non-numeric name or a missing entry gives null.
      /// </summary>
      protected GuideTarget onGetDayCopyFightByIndex(string targetName)
      {
         int index = 0;
         if (int.TryParse(targetName, out index))
         {
            GameObject item = getSelectItemByIndex(index);
            if(item != null)
            {
               GuideTarget guideTarget = item.GetComponent<GuideTarget>();
               // Reuses a GuideTarget already on the entry so repeated guide lookups do not stack
               // components.
               if(guideTarget == null)
               {
                  guideTarget = item.AddComponent<GuideTarget>();
               }
               guideTarget.targetType = GuideTarget.TargetType.Button;
               // Entries live in a scroll view, so the target keeps following the entry's
               // on-screen position.
               guideTarget.updatePositionAlways = true;
               return guideTarget;
            }
         }
         return null;
      }
      
      protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
      {
         listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
         listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_DAY_FIGHT);
         listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_DAY_FIGHT_LIST);
         listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_DAY_FIGHT_ONE_KEY);
         listInnerNotifies.Add(ApplicationNotificationCenter.CD_COUNT_DONW);
         listInnerNotifies.Add(ApplicationNotificationCenter.END_CD_COUNT_DONW);
         listInnerNotifies.Add(ApplicationNotificationCenter.VIP_LEVEL_UP);
         listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
      }

      protected override void handleNotificationInner(INotification notification)
      {
         if (notification.Name == ApplicationNotificationCenter.DAY_LIMIT_NOTI)
         {
            if (!isWindowVisibled()) 
            {
               return;
            }
            m_view.updateDetails();
         }
         else if (notification.Name.Equals(ApplicationNotificationCenter.CD_COUNT_DONW) || notification.Name.Equals(ApplicationNotificationCenter.END_CD_COUNT_DONW))
         {
            if (!isWindowVisibled()) 
            {
               return;
            }
            ClientCDInfo cdInfo = (ClientCDInfo)notification.Body;
            int cdtype = cdInfo.cdtype;
            // These are the CD types DayFightSelectWrapper.setLimit assigns for copy types 19, 20
            // and 21; the wrapper's updateCD further ignores any type other than the one it holds.
            if (cdtype == 56
                || cdtype == 57
                || cdtype == 58)
            {
               if (m_view.m_daySeletWrapper.visible)
               {
                  m_view.m_daySeletWrapper.updateCD(cdtype);
               }
               m_view.updateCD();
            }
         }
         else if (notification.Name.Equals(ApplicationNotificationCenter.VIP_LEVEL_UP) || notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
         {
            if (!isWindowVisibled()) 
            {
               return;
            }
            // Only the one-key panel shows cost and VIP-dependent text, so a VIP or value change
            // refreshes it only while that panel is open.
            if (m_view.m_oneWrapper.visible)
            {
               m_view.m_oneWrapper.setCostAndVip();
            }
         }
         else if (notification.Name == ApplicationNotificationCenter.OPEN_DAY_FIGHT_ONE_KEY)
         {
            if (!isWindowVisibled()) 
            {
               return;
            }
            // The body is the copy id; show comes before setDetails so the panel is active when
            // its texts and buttons are set.
            int copyid = (int)notification.Body;
            m_view.m_oneWrapper.show();
            m_view.m_oneWrapper.setDetails(copyid);
         }
         else if (notification.Name == ApplicationNotificationCenter.OPEN_DAY_FIGHT)
         {
            // OPEN_DAY_FIGHT is the one notification acted on while hidden; showing the mediator
            // runs doPrepareWindow, which already calls initData.
            if (!isWindowVisibled()) 
            {
               GameFunction.showMediator("DAY_FIGHT_MEDIATOR");
            }
            else
            {
               initData();
            }
         }
         else if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_DAY_FIGHT_LIST))
         {
            if (!isWindowVisibled()) 
            {
               return;
            }
            List<CopyConfigData> list = (List<CopyConfigData>)notification.Body;
            // The queue is played with this mediator as listener and the "DAY_FIGHT_LIST_PREPARED"
            // marker, which onUITweenerWrapperQueueComplete turns into a guide start.
            UITweenerWrapperManager.instance.playTweenerQueue("DayFightPF", 2, null, false, this, "DAY_FIGHT_LIST_PREPARED", false);
            
            // reset hides the action button, description and CD text left from the previous list
            // before createitem refills it; setCurCD then shows or hides the CD text for the new
            // copy type's CD.
            m_view.m_daySeletWrapper.reset();
            m_view.m_daySeletWrapper.createitem(list);
            m_view.m_daySeletWrapper.setCurCD();
            m_view.updateCD();
         }
      }
      
      protected override void doPrepareWindow()
      {
         // Clears the selection panel before refreshing, so a reopened window does not show the
         // previous list.
         m_view.reset();
         initData();
      }
      
      protected override void doShowWindowInner()
      {
      }
      
      protected void initData()
      {
         m_view.updateDetails();
      }
      
      protected override void addEvent()
      {
         m_view.m_btnClose.addListener(this);
      }
      
      protected override void removeEvent()
      {
         m_view.m_btnClose.removeListener(this);
      }
      
      protected override void doHideWindowInner()
      {
      }
      
      protected override void doDestroyWindowInner()
      {
         base.doDestroyWindowInner();
         // Unregisters the guide handler added in doInitUIs before the view reference is dropped.
         ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("DAY_COPY_FIGHT_BY_INDEX");
         m_view = null;
      }
      
      public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
      {
         if (wrapper.Equals(m_view.m_btnClose))
         {
            hideWindow();
         }
      }

      public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
      {
      }

      public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
      {

      }
      
      public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
      {
         // Only the list-prepared marker is handled here; other queue completions go to the base
         // class.
         if (param is string && "DAY_FIGHT_LIST_PREPARED".Equals(param))
         {
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("DAY_FIGHT_LIST_PREPARED");
         }
         else
         {
            base.onUITweenerWrapperQueueComplete(player, param);
         }
         
      }
      
   }
   
}
