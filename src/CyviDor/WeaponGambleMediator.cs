/*
 * A PureMVC mediator for a full-screen gamble window set in a loaded "SceneHarp" 3D scene. The
 * scene asset is queued before the first open, HarpScene is located once it loads, and preparing
 * the window switches the terrain to UI mode, moves the player into the scene and adds a highlight
 * effect to the main camera. Hiding undoes these steps. After the window shows, a scene trigger
 * runs, then a tween queue whose completion sends "GET_WEAPON_GAMEBLE_DO". Most notifications
 * reach the view only while the window is visible, and award drops build a history list.
 */
using System;
using com.bridano.v2.character;
using com.bridano.v2.item;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    internal class WeaponGambleMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private WeaponGambleView m_view;
        public HarpScene m_scene;
        /// <summary>
        /// History of received awards. reset and hide do not clear it, so it keeps growing across
        /// openings.
        /// </summary>
        protected List<AttrKeyValue> m_awardDataList;
        private HighlightingSystem.HighlightingMobile m_cameraEffect;

        public WeaponGambleMediator()
            : base("WEAPON_GAMBLE_MEDIATOR", "WeaponGamblePF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0)
        {
        }

        /// <summary>
        /// Returns null until the first matching award notification arrives.
        /// </summary>
        public List<AttrKeyValue> getAwardDataList()
        {
            return m_awardDataList;
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<WeaponGambleView>();
            m_view.m_mediator = this;
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("TRY_OPEN_WEAPON_GAMBLE");
            listInnerNotifies.Add("WEAPON_GAMEBLE_INFO_NOTI");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
            listInnerNotifies.Add("WEAPON_GAMBLE_MOVE_IN");
            listInnerNotifies.Add("WEAPON_GAMBLE_MOVE_OUT");
            listInnerNotifies.Add("WEAPON_GAMBLE_ITEM_SHOW_OVER");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("TRY_OPEN_WEAPON_GAMBLE"))
            {
                // When system 39 is not open, a guide prompt shows the open condition. Otherwise
                // "WEAPON_DRAW_MEDIATOR" is shown, not this mediator.
                var isSysOpen = AppCC.instance.myPlayerController.isSysOpen(39);
                if (!isSysOpen)
                {
                    var openTip = ConfigDataManagerCenter.getOpenConditonStr(39, true);
                    AppCC.instance.promptController.showPromptGuideBox(openTip, true, PromptDefine.AudioStyle.Common);
                    return;
                }

                GameFunction.showMediator("WEAPON_DRAW_MEDIATOR");
            }
            else if (notification.Name.Equals("WEAPON_GAMEBLE_INFO_NOTI"))
            {
                if (isWindowVisibled() == false)
                    return;

                // The body is expected to be a list of ints, which is passed straight to the view.
                var gambleNoti = notification.Body as List<int>;

                m_view.updateBtnVisibleState(gambleNoti);
            }
            else if (notification.Name.Equals("ITEM_CHANGE_SHOW_NOTI"))
            {
                if (isWindowVisibled() == false)
                    return;

                var msg = notification.Body as MessageAwardDropNoti;

                // Drops from other systems are ignored. Only the first award of a matching drop is
                // added to the history.
                if (msg.system != 129)
                    return;

                m_view.showAward(msg);

                if (null == m_awardDataList)
                {
                    m_awardDataList = new List<AttrKeyValue>();
                }

                m_awardDataList.Add(msg.awards[0]);

                m_view.updateShowAwardHistory(m_awardDataList);
            }
            else if (notification.Name.Equals("WEAPON_GAMBLE_MOVE_IN"))
            {
                // Apart from the visibility check, this notification has no effect.
                if (isWindowVisibled() == false)
                    return;
            }
            else if (notification.Name.Equals("WEAPON_GAMBLE_MOVE_OUT"))
            {
                if (isWindowVisibled() == false)
                    return;

                m_view.onBestMoveOut();
            }
            else if (notification.Name.Equals("WEAPON_GAMBLE_ITEM_SHOW_OVER"))
            {
                if (isWindowVisibled() == false)
                    return;

                m_view.onItemShowOver();
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (isWindowVisibled() == false)
                    return;
                m_view.updateMyAttr();
            }
        }

        /// <summary>
        /// The steps run in order: activate the scene, switch the terrain to UI mode, move the
        /// player in, apply the born trigger and init the scene. All of this is skipped while
        /// m_scene is null.
        /// </summary>
        protected override void doPrepareWindow()
        {
            if (m_scene != null)
            {
                m_scene.gameObject.SetActive(true);

                ApplicationControllerCenter.getInstance()
                    .terrainApplicationController()
                    .switchUIMode(true, m_scene.m_sceneRegion, m_scene);
                ApplicationControllerCenter.getInstance()
                    .myPlayerApplicationController()
                    .moveToUIScene(Vector3.zero, new Vector3(1, 0, 0), false, true);
                TriggerManager.instance.applyUIBornTrigger(m_scene.m_bornTrigger);
                m_scene.init();
                m_scene.background.SetActive(true);
            }
            m_view.reset();
            m_view.updateMyAttr();

            if (m_tweener != null)
            {
                m_tweener.hideAll();
            }

            // The highlight component is added only once per showing. doHideWindowInner destroys
            // it and clears the field.
            if (null == m_cameraEffect)
            {
                m_cameraEffect = Camera.main.gameObject.AddComponent<HighlightingSystem.HighlightingMobile>();
            }
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected override bool onInitPreFirstLoadInner()
        {
            // Queues the scene package under this mediator's load id. onAssetLoaded later locates
            // the HarpScene object.
            ApplicationControllerCenter.getInstance()
                .loadApplicationController()
                .addPackageLoadAsset(this.m_loadId, LoadApplicationController.LoadAssetType.Scene,
                    "SceneHarp", "SceneHarp");
            return true;
        }

        protected override void onUnInitLoadAssetsInner()
        {
            ApplicationControllerCenter.getInstance().loadApplicationController().destroyAsset(
                LoadApplicationController.LoadAssetType.Scene, "SceneHarp");
        }

        protected void initData()
        {
            // Needs m_scene to be set. When the trigger finishes, onHarpBornTriggerComplete starts
            // the tween queue.
            TriggerManager.instance.startTrigger(9, m_scene.harpBornTrigger,
                onHarpBornTriggerComplete, null);
        }

        protected void onHarpBornTriggerComplete(SceneTriggerPoint point, object param)
        {
            // Passes this mediator as the queue listener with "GET_WEAPON_GAMEBLE_DO" as the
            // param. onUITweenerWrapperQueueComplete matches that param.
            UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 21, null, false, this,
                "GET_WEAPON_GAMEBLE_DO");
        }

        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }


        protected override void doPrepareHideWindow()
        {
            base.doPrepareHideWindow();
            // Undoes doPrepareWindow's player move and UI-mode switch.
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().
                moveBackFromUIScene(false, true);
            ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(false,
                m_scene.m_sceneRegion, m_scene);
        }

        protected override void doHideWindowInner()
        {
            m_view.reset();
            m_scene.gameObject.SetActive(false);
            // Destroys the camera component so it does not stay on the main camera while the
            // window is hidden.
            if (null != m_cameraEffect)
            {
                UIWrapperHelper.instance.destroy(m_cameraEffect, false, true);
                m_cameraEffect = null;
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow(false);
            }
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            if (m_scene != null)
            {
                // The scene is destroyed only when the window itself is destroyed, not when it is
                // hidden.
                UIWrapperHelper.instance.destroy(m_scene, true, true);
                m_scene = null;
            }

            m_view = null;
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        protected override void onAssetLoaded(ILoadAsset asset)
        {
            base.onAssetLoaded(asset);
            var item = asset as LoadAssetLevelItem;
            // The scene is searched for only once, on the first loaded level item, and then
            // reused.
            if (null != item && null == m_scene)
            {
                m_scene = UnityEngine.Object.FindObjectOfType<HarpScene>();
            }
        }

        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // Only this queue's completion sends the gamble request. Other completions go to the
            // base handler.
            if ("GET_WEAPON_GAMEBLE_DO".Equals(param))
            {
                this.SendNotification("GET_WEAPON_GAMEBLE_DO");
            }
            else
            {
                base.onUITweenerWrapperQueueComplete(player, param);
            }
        }
    }
}
