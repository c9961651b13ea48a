/*
 * Shows a level-up popup when OPEN_LEVEL_UP arrives with a KeyValueVO. While a guide is running,
 * the notice is dropped. Otherwise it may first request a resource update, then stores the VO and
 * opens the popup. On prepare, the view is reset and filled from m_levelVO.m_key. A click on the
 * mask runs goBack. goBack picks a copy exit from the copy type behind m_value2, clears m_value2,
 * and hides the popup. Every hide sends LEVEL_UP_CLOSE. DayFightResultMediator fills m_value2 and
 * handles PROCESS_END_DAY_FIGHT_COPY.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Level-up popup. m_key holds the level before the gain, m_value2 holds the copy id to leave
    /// when the popup closes, with 0 meaning none.
    /// </summary>
    public class LevelUpMediator : BasePromptApplicationViewMediator
    {
        /// <summary>
        /// Resolved in doInitUIs and nulled in doDestroyWindowInner.
        /// </summary>
        private LevelUpView m_view;
        /// <summary>
        /// The VO from the latest OPEN_LEVEL_UP. goBack writes to it, so the object passed in the
        /// notification is changed by closing the popup.
        /// </summary>
        protected KeyValueVO m_levelVO;

        public LevelUpMediator() : base("LEVEL_UP_MEDIATOR", "LevelUpPF", CommonEnumDefine.PromptLevel.Common, -1, false, false, false, false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<LevelUpView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_LEVEL_UP");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_LEVEL_UP"))
            {
                int getCurrentGuideID = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getCurrentGuideID();
                // No popup while a guide runs; the notice is dropped, not queued.
                if (getCurrentGuideID > 0)
                {
                    return;
                }

                // Asks for the resource pack update only once the role reaches the configured
                // level, and never during loading.
                if (GameCommonInfo.turn_on_updater && !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING)
                    && updater.GetInstance().ResourcePackDownloaded == false)
                {
                    // Update config table 190, key 1. If that row is missing, the update request
                    // is skipped and the popup still opens.
                    UpdateConfig updateConfig = ConfigDataManagerCenter.getInstance().getData(190, 1) as UpdateConfig;
                    if (updateConfig != null)
                    {
                        RoleData curRoleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                        // Example: with nLevel 20, a role at level 20 or higher sends
                        // RESOURCE_UPDATE_TRY, and a role at 19 does not.
                        if (curRoleData.getLevel() >= updateConfig.nLevel)
                        {
                            this.sendNotification("RESOURCE_UPDATE_TRY");
                        }
                    }
                }

                // Stored before showing; doPrepareWindow builds the view from it.
                this.m_levelVO = (KeyValueVO)notification.Body;
                GameFunction.showMediator("LEVEL_UP_MEDIATOR");
            }
        }

        protected override void doPrepareWindow()
        {
            // reset hides the attribute fields and level hook, so it must run before initData,
            // whose setDetails shows them again.
            this.m_view.reset();
            this.initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
            // Fires on every hide, including the hide at the end of goBack, so listeners learn of
            // each close.
            this.sendNotification("LEVEL_UP_CLOSE");
        }

        protected void initData()
        {
            // Only m_key, the old level, reaches the view; the view reads the new level from the
            // current role data.
            this.m_view.setDetails(this.m_levelVO.m_key);
        }

        protected override void addEvent()
        {
            UIEventListener uIEventListener = UIEventListener.Get(this.m_view.m_clickMask.gameObject);
            // The same gameObject is looked up in removeEvent, which sets onClick back to null.
            if (uIEventListener != null)
            {
                uIEventListener.onClick = new UIEventListener.VoidDelegate(this.onMaskClick);
            }
        }

        protected override void removeEvent()
        {
            UIEventListener uIEventListener = UIEventListener.Get(this.m_view.m_clickMask.gameObject);
            if (uIEventListener != null)
            {
                uIEventListener.onClick = null;
            }
        }

        protected void goBack()
        {
            // Routes back out of the copy that gave the level-up: type 1 goes to the single-copy
            // exit, types 19 to 21 to the day-fight exit.
            if (this.m_levelVO.m_value2 > 0)
            {
                // If the stored copy id has no config, no exit notification is sent, but m_value2
                // is still cleared and the popup still hides.
                CopyConfigData copyConfigData = CDMC.instance.getData(9, this.m_levelVO.m_value2) as CopyConfigData;
                if (copyConfigData != null)
                {
                    // Copy types other than 1 and 19 to 21 send no exit notification; the popup
                    // only closes.
                    if (copyConfigData.getCopyType() == 1)
                    {
                        this.SendNotification("PROCESS_END_SINGLE_COPY", this.m_levelVO.m_value2);
                    }
                    else if (copyConfigData.getCopyType() == 19
                        || copyConfigData.getCopyType() == 20
                        || copyConfigData.getCopyType() == 21)
                    {
                        this.SendNotification("PROCESS_END_DAY_FIGHT_COPY", this.m_levelVO.m_value2);
                    }
                }
            }
            // Cleared so that closing again cannot run the copy exit a second time.
            this.m_levelVO.m_value2 = 0;
            // hideWindow leads to doHideWindowInner, which sends LEVEL_UP_CLOSE after any copy
            // exit has been requested.
            this.hideWindow();
        }

        protected void onMaskClick(GameObject go)
        {
            this.goBack();
        }

        private void downloadResources()
        {
            // Reads table 141 by the role's current level and, if a row exists, asks the updater
            // for each asset bundle listed in it, with no callback.
            ResourceDownloadConfig resourceDownloadConfig = ConfigDataManagerCenter.getInstance().getData(141, AppCC.instance.myPlayerController.getRoleData().getLevel()) as ResourceDownloadConfig;
            if (resourceDownloadConfig != null)
            {
                int count = resourceDownloadConfig.m_lAssetbundle.Count;
                for (int i = 0; i < count; i++)
                {
                    updater.GetInstance().downloadAssetbundle(resourceDownloadConfig.m_lAssetbundle[i], null);
                }
            }
        }
    }
}
