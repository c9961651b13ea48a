/*
 * Runs the full-screen pet draw window, keeping the NPetGamebleView and the 3D NPetGambleScene in
 * step with draw, cooldown, item and attribute notifications. A draw runs as a chain of steps.
 * WEAPON_DRAW_DO raises m_isPlayAni so button refreshes are held back, and WEAPON_DRAW_END stores
 * the request and plays tween queue 3. NPET_DRAW_TWEEN_OUT_END then starts a scene trigger chain
 * that ends in SHOW_PET_DRAW_AWARD, and HIDE_PET_DRAW_AWARD runs the matching callback trigger and
 * the closing tween. Global UI events for this mediator are disabled while each trigger runs and
 * re-enabled in its completion callback. The scene object is found once its level asset loads, and
 * the terrain and player are switched into it only when it exists.
 */
using System;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
    public class NPetGambleMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private NPetGamebleView m_view = null;
        private NPetGambleScene m_scene = null;
        private MessageAwardDropNoti m_msg = null;
        /// <summary>
        /// True from WEAPON_DRAW_DO until the draw animation completes, the tween-out ends or the
        /// award is hidden. While it is set, draw info, item, character value and cooldown
        /// notifications leave the buttons alone, so they are not refreshed in the middle of a
        /// draw.
        /// </summary>
        private bool m_isPlayAni = false;
        /// <summary>
        /// The last draw request taken from WEAPON_DRAW_END. When times is 1, type picks the common
        /// path (type 1) or the advanced path (any other type); any other times value picks the
        /// auto path, for effects and for trigger chains alike.
        /// </summary>
        private MessageWeaponDrawReq message;
        /// <summary>
        /// Attribute gains from the last ROLE_ATTR_CHANGE, excluding power, kept until
        /// PET_DRAW_EFFECT_COMPLETE shows them in the float-up prompt.
        /// </summary>
        private List<KeyValueVO> m_attrvoList;
        /// <summary>
        /// Pending power gain; 0 means there is nothing to show.
        /// </summary>
        private int m_addPower = 0;

        /// <summary>
        /// NPET_GAMBLE_MEDIATOR is also the key passed to disable/enableGlobalEvent, and
        /// NPetGamblePF is the prefab name that every tween queue call here refers to.
        /// </summary>
        public NPetGambleMediator() : base("NPET_GAMBLE_MEDIATOR", "NPetGamblePF",
            CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0, false, true, false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<NPetGamebleView>();
            // Hands the view the scene reference that onAssetLoaded found, if it has found one;
            // the trigger points and effects are read back later through m_view.getScript().
            m_view.setWeaponScript(m_scene);
            m_attrvoList = new List<KeyValueVO>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("WEAPON_DRAW_INFO_NOTI");
            listInnerNotifies.Add("END_CD_COUNT_DONW");
            listInnerNotifies.Add("CD_COUNT_DONW");
            listInnerNotifies.Add("WEAPON_DRAW_END");
            listInnerNotifies.Add("ITEM_INFO_NOTI");
            listInnerNotifies.Add("BACK_ONLINE_NOTI");
            listInnerNotifies.Add("NPET_DRAW_ANIMATION_COMPLETE");
            listInnerNotifies.Add("NPET_DRAW_TWEEN_OUT_END");
            listInnerNotifies.Add("HIDE_PET_DRAW_AWARD");
            listInnerNotifies.Add("NPET_BAG_FULL");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");

            listInnerNotifies.Add("NPET_HISTORY_NOTI");
            listInnerNotifies.Add("WEAPON_DRAW_DO");
            listInnerNotifies.Add("ROLE_ATTR_CHANGE");
            listInnerNotifies.Add("PET_DRAW_EFFECT_COMPLETE");
        }

        /// <summary>
        /// Nearly every branch returns first when the window is hidden, so the closed view and
        /// scene are never touched. The branches that only refresh buttons or costs also return
        /// while m_isPlayAni is set.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("WEAPON_DRAW_INFO_NOTI"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                if (m_isPlayAni)
                {
                    return;
                }
                m_view.updateBtnState();
            }
            else if (notification.Name.Equals("PET_DRAW_EFFECT_COMPLETE"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                playPowerNum();
            }
            else if (notification.Name.Equals("ROLE_ATTR_CHANGE"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // Cleared only after the visibility check, so gains from an earlier change are not
                // shown a second time.
                m_attrvoList.Clear();
                List<KeyValueVO> list = (List<KeyValueVO>)notification.Body;
                foreach(KeyValueVO vo in list)
                {
                    // The power entry is kept apart, and if several arrive the last one wins.
                    // Example: [power 120, attack 15] gives m_addPower 120 and a list holding only
                    // the attack entry.
                    if (vo.m_key == UserInfoProxy.POWER_KEY)
                    {
                        m_addPower = vo.m_value;
                    }
                    else
                    {
                        m_attrvoList.Add(vo);
                    }
                }
            }
            else if (notification.Name.Equals("NPET_HISTORY_NOTI"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // The body is cast without a check, so the sender must pass this list type.
                List<ClientRecentWeaponDrawInfo> lists = (List<ClientRecentWeaponDrawInfo>)notification.Body;
                m_view.updateHistory(lists);
            }
            else if (notification.Name.Equals("NPET_BAG_FULL"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // Bag-full is not gated by m_isPlayAni, so it refreshes the buttons even during a
                // draw.
                m_view.updateBtnState();
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                if (m_isPlayAni)
                {
                    return;
                }
                m_view.updateBtnState();
            }
            else if (notification.Name.Equals("CD_COUNT_DONW"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                if (m_isPlayAni)
                {
                    return;
                }
                ClientCDInfo cdInfo = (ClientCDInfo)notification.Body;
                // Only cooldown types 1004 and 1005 concern this window; these are the same two
                // types NPetGambleWrapper.updateCD reads.
                if (cdInfo.cdtype == 1004 || cdInfo.cdtype == 1005)
                {
                    m_view.updateCD();
                }
            }
            else if (notification.Name.Equals("END_CD_COUNT_DONW"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                if (m_isPlayAni)
                {
                    return;
                }
                ClientCDInfo cdInfo = (ClientCDInfo)notification.Body;
                if (cdInfo.cdtype == 1004 || cdInfo.cdtype == 1005)
                {
                    m_view.updateBtnState();
                }
            }
            else if (notification.Name.Equals("BACK_ONLINE_NOTI"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // After a reconnect, attributes, draw info and history are requested again, as on
                // opening.
                initData();
            }
            else if (notification.Name.Equals("ITEM_INFO_NOTI"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                if (m_isPlayAni)
                {
                    return;
                }
                m_view.updateMyAttr();
            }
            else if (notification.Name.Equals("NPET_DRAW_ANIMATION_COMPLETE"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                m_isPlayAni = false;
                m_view.updateBtnState();
            }
            else if (notification.Name.Equals("HIDE_PET_DRAW_AWARD"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // Closing the award ends the draw: attributes, buttons and history are refreshed
                // before the callback trigger plays.
                m_isPlayAni = false;
                m_view.updateMyAttr();
                m_view.updateBtnState();
                SendNotification("NPET_HISTORY_DO");

                // Disabled before the callback trigger starts; onNPetCallBackComplete turns events
                // back on.
                UIRootWrapper.instance.disableGlobalEvent("NPET_GAMBLE_MEDIATOR");
                if (message.times == 1)
                {
                    if (message.type == 1)
                    {
                        // The same times/type selection as onUIOut, so the callback trigger
                        // matches the start trigger that ran.
                        TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, m_view.getScript().nPetCommonCallBackTrigger, onNPetCallBackComplete, null, false, false, false);
                    }
                    else
                    {
                        TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, m_view.getScript().nPetAdvCallBackTrigger, onNPetCallBackComplete, null, false, false, false);
                    }
                }
                else
                {
                    TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, m_view.getScript().nPetAutoCallBackTrigger, onNPetCallBackComplete, null, false, false, false);
                }
            }
            else if (notification.Name.Equals("NPET_DRAW_TWEEN_OUT_END"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }

                // Starts the scene trigger chain first, then unlocks and refreshes the buttons
                // right after starting it.
                onUIOut();
                m_isPlayAni = false;
                m_view.updateBtnState();
            }
            else if (notification.Name.Equals("WEAPON_DRAW_END"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // While CommonWindow3 is open, this draw end is ignored: message keeps its
                // previous value and no tween plays.
                CommonWindow3Mediator cw3 = ApplicationFacade.getInstance().RetrieveMediator("COMMON_WINDOW3_MEDIATOR") as CommonWindow3Mediator;
                if (cw3.isWindowVisibled())
                {
                    return;
                }
                message = (MessageWeaponDrawReq)notification.Body;
                // Tween queue 3 on the window prefab; its param is not "eat_end", so completion
                // falls through to the base handler.
                UITweenerWrapperManager.instance.playTweenerQueue("NPetGamblePF", 3);
            }
            else if (notification.Name.Equals("WEAPON_DRAW_DO"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // WEAPON_DRAW_DO is sent by NPetGambleWrapper when a draw button is clicked, so
                // the lock is in place before the result arrives.
                m_isPlayAni = true;
            }
        }

        /// <summary>
        /// Shows the gains gathered by ROLE_ATTR_CHANGE once the draw effect is done. Resetting
        /// m_addPower to 0 stops a repeat on the next effect completion. The attribute list is left
        /// as it is until the next ROLE_ATTR_CHANGE clears it.
        /// </summary>
        private void playPowerNum()
        {
            if(m_addPower == 0)
            {
                return;
            }

            SendNotification("ADD_PK_POWER", m_addPower);
            AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList, PromptDefine.AudioStyle.Item);
            m_addPower = 0;
        }

        /// <summary>
        /// First stage of the scene chain. The common and advanced start triggers lead on to
        /// callBack for an end trigger, while the auto trigger's completion goes straight to the
        /// award.
        /// </summary>
        protected void onUIOut()
        {
            UIRootWrapper.instance.disableGlobalEvent("NPET_GAMBLE_MEDIATOR");
            if (message.times == 1)
            {
                if (message.type == 1)
                {
                    TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, m_view.getScript().nPetCommonCallStartTrigger, onNPetCommonCallStartComplete, null, false, false, false);
                }
                else 
                {
                    TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, m_view.getScript().nPetAdvCallStartTrigger, onNPetAdvCallStartComplete, null, false, false, false);
                }
            }
            else 
            {
                TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, m_view.getScript().nPetAutoCallTrigger, onNPetAutoCallComplete, null, false, false, false);
            }
        }

        /// <summary>
        /// Second stage: the end trigger is picked by type only. The effect argument is not read,
        /// so trigger callbacks pass null and effect completion passes its effect.
        /// </summary>
        private void callBack(SceneEffectObject effect)
        {
            if (message.type == 1)
            {
                TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, m_view.getScript().nPetCommonCallEndTrigger, onNPetCommonCallEndComplete, null, false, false, false);
            }
            else
            {
                TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, m_view.getScript().nPetAdvCallEndTrigger, onNPetAdvCallEndComplete, null, false, false, false);
            }
        }

        #region trigger Callback

        protected void onNPetCommonCallStartComplete(SceneTriggerPoint point, object param)
        {
            callBack(null);
        }

        /// <summary>
        /// End of the common chain: input is restored, then the award panel is asked for.
        /// </summary>
        protected void onNPetCommonCallEndComplete(SceneTriggerPoint point, object param)
        {
            UIRootWrapper.instance.enableGlobalEvent("NPET_GAMBLE_MEDIATOR");
            SendNotification("SHOW_PET_DRAW_AWARD");
        }

        protected void onNPetAdvCallStartComplete(SceneTriggerPoint point, object param)
        {
            callBack(null);
        }

        protected void onNPetAdvCallEndComplete(SceneTriggerPoint point, object param)
        {
            UIRootWrapper.instance.enableGlobalEvent("NPET_GAMBLE_MEDIATOR");
            SendNotification("SHOW_PET_DRAW_AWARD");
        }

        /// <summary>
        /// The auto path has no separate end stage, so its single trigger both restores input and
        /// shows the award.
        /// </summary>
        protected void onNPetAutoCallComplete(SceneTriggerPoint point, object param)
        {
            UIRootWrapper.instance.enableGlobalEvent("NPET_GAMBLE_MEDIATOR");
            SendNotification("SHOW_PET_DRAW_AWARD");
        }


        protected void onNPetCallBackComplete(SceneTriggerPoint point, object param)
        {
            UIRootWrapper.instance.enableGlobalEvent("NPET_GAMBLE_MEDIATOR");
            // The "eat_end" param lets onUITweenerWrapperQueueComplete tell this closing tween
            // apart from the plain queue 2 played on show.
            UITweenerWrapperManager.instance.playTweenerQueue("NPetGamblePF", 2, null, false, this, "eat_end");
        }
        #endregion

        /// <summary>
        /// Picks one of four effects: type 1 uses the common effects and any other type the
        /// advanced ones; times 1 uses the small variant. Each effect ends in callBack, as the
        /// start triggers do.
        /// </summary>
        protected void playEffect()
        {
            if (message.type == 1)
            {
                if (message.times == 1)
                {
                    m_view.getScript().m_effectSmall1.play(callBack, 0);
                }
                else
                {
                    m_view.getScript().m_effect1.play(callBack, 0);
                }
            }
            else
            {
                if (message.times == 1)
                {
                    m_view.getScript().m_effectSmall2.play(callBack, 0);
                }
                else
                {
                    m_view.getScript().m_effect2.play(callBack, 0);
                }
            }
        }

        protected override void doPrepareWindow()
        {
            // The scene exists only after its level asset has loaded, so the first open may have
            // no scene to enter.
            if (m_scene != null)
            {
                m_scene.gameObject.SetActive(true);

                //切换到UI模式，这里要切换地图
                ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(true, null, m_view.getScript());
                // Puts the player at the UI scene origin facing +x.
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().moveToUIScene(Vector3.zero, new Vector3(1, 0, 0), false, true);
                TriggerManager.instance.applyUIBornTrigger(m_scene.m_bornTrigger);
            }

            // The lock and view are reset before initData requests fresh data, so leftovers from
            // an interrupted draw don't block the buttons.
            m_isPlayAni = false;
            m_view.reset();
            initData();
        }


        protected override void doShowWindowInner()
        {
            // Opening tween with no param, so its completion goes to the base handler.
            UITweenerWrapperManager.instance.playTweenerQueue("NPetGamblePF", 2);
        }

        protected override bool onInitPreFirstLoadInner()
        {
            // Registers the scene package under m_loadId, so it loads with the window's other
            // assets; onUnInitLoadAssetsInner destroys it by the same name.
            ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(m_loadId, LoadApplicationController.LoadAssetType.Scene, "SceneNPetGamble", "SceneNPetGamble");
            return true;
        }

        protected override void onUnInitLoadAssetsInner()
        {
            ApplicationControllerCenter.getInstance().loadApplicationController().destroyAsset(LoadApplicationController.LoadAssetType.Scene, "SceneNPetGamble");
        }

        protected override void doPrepareHideWindow()
        {
            // Undoes doPrepareWindow in reverse order: the player leaves the UI scene before the
            // terrain leaves UI mode.
            base.doPrepareHideWindow();
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().moveBackFromUIScene(false, true);
            ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(false, null, m_view.getScript());
        }

        protected override void doHideWindowInner()
        {
            m_isPlayAni = false;
            // As in doPrepareWindow, the scene is only touched once its asset has loaded.
            if (m_scene != null)
            {
                m_scene.gameObject.SetActive(false);
            }
        }

        protected override void doDestroyWindowInner()
        {
            // The scene is destroyed and cleared so that a later asset load can find a new
            // instance in onAssetLoaded.
            base.doDestroyWindowInner();
            if (m_scene != null)
            {
                UIWrapperHelper.instance.destroy(m_scene, true);
                m_scene = null;
            }
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("FIRST_CANEQUIP_AVATAR");
            m_view = null;
        }

        /// <summary>
        /// Shared by opening and reconnect: refreshes attributes locally and requests draw info and
        /// history.
        /// </summary>
        protected void initData()
        {
            m_view.updateMyAttr();
            SendNotification("GET_WEAPON_DRAW_DO");
            SendNotification("NPET_HISTORY_DO");
        }

        #region IUIButtonWrapperEventListener implementations

        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only the close button is listened to here; the draw buttons belong to
            // NPetGambleWrapper.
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

        #endregion

        protected override void onAssetLoaded(ILoadAsset asset)
        {
            base.onAssetLoaded(asset);

            LoadAssetLevelItem levelAsset = asset as LoadAssetLevelItem;
            // Only a level asset triggers the search, and only while no scene is held, so the
            // first NPetGambleScene found is kept until the window is destroyed.
            if (levelAsset != null && m_scene == null)
            {
                m_scene = UnityEngine.Object.FindObjectOfType<NPetGambleScene>();
            }
        }

        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // The closing tween started by onNPetCallBackComplete starts the pet-award-closed
            // guide step instead of the base handling.
            if ((param is string) && "eat_end".Equals((string)param))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("WINDOW_PETAWARD_CLOSED");
            }
            else
            {
                base.onUITweenerWrapperQueueComplete(player, param);
            }
        }
    }
}
