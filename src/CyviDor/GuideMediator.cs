/*
 * Drives the guide overlay window: it turns application notifications (scene loading, task accept,
 * complete and commit, level up, system open, battle and CG events) into trigger or activate
 * requests on the guide application controller. It also receives that controller's step callbacks
 * (start, end, skip, clear, pause, trigger and UI-trigger events). A step plays as a chain: an
 * optional pre-animation tween queue, then a tips tween, then target lookup and a display tween.
 * onUITweenerWrapperQueueComplete routes each finished tween by its param into the next stage. The
 * current step, target, display and trigger point are shared state; doClearGuideStep resets them.
 * A global timer listener watches mouse clicks while a skip is on offer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entry
/// 1.onGuideStart        引导触发，开始
/// 2.onGuideEnd          引导正常结束，执行触发引导时指定的回调
/// 3.onGuideSkip         引导跳过
/// 4.onGuideClear        引导清除，不会触发回调
/// 5.onGuidePause        引导暂停
/// </summary>
namespace CyviDor
{
    /// <summary>
    /// Registers itself as the guide controller's listener in the constructor, so step callbacks
    /// can arrive before the view is loaded. In that case the callbacks only store the step or UI
    /// triggers and ask for the mediator to be shown, and doInitUIs replays what was stored once
    /// the view exists.
    /// </summary>
    public class GuideMediator : BaseWindowApplicationViewMediator, IPromptEventListener, IGuideApplicationControllerEventListener, IUIButtonWrapperEventListener, IGlobalTimerLocalListener
    {
        /// <summary>
        /// Kind of the current step. None means idle, or only UI triggers are showing. Common is
        /// set by onGuideStart. Trigger is set by onGuideTriggerStart; such a step finishes through
        /// a scene trigger point callback instead of through mask clicks.
        /// </summary>
        public enum GuildeType
        {
            None,
            Common,
            Trigger,
        }
        //////////////////////////////////////
        public const string KEY_PRE = "kpre";
        /// <summary>
        /// Stored as the key of GuideTweenParam for border tweens started by UI triggers; when a
        /// hide tween with this key completes, the border display is stopped. KEY_PRE, by contrast,
        /// is passed as the raw tween param string for the pre-animation.
        /// </summary>
        public const string KEY_BORDER = "kbod";
        //////////////////////////////////////
        
        public GuideMediator() : base(WindowMediatorNameDefine.GUIDE_MEDIATOR, "GuidePF",
                UIWidget.Pivot.Center,
                CommonEnumDefine.WindowLayerIndex.Guide, -1, false, null, 0, 0, true, true, false)
        {
            // Registration happens here instead of in doInitUIs so that the controller can reach
            // this mediator while the window is still unloaded, which is why every callback checks
            // m_view for null.
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().setListener(this);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        protected override void doInitUIs(GameObject view)
        {
            // With no view nothing is set up, so the speeds stay 0 and no pending step or UI
            // trigger is replayed.
            if (null == view)
            {
                return;
            }
            // Const config 23 holds two integers read as milliseconds and scaled to seconds; for
            // example 50 and 20 become 0.05 and 0.02, the same values used when the entry is
            // missing.
            ConstConfigData tmp = ConfigDataManagerCenter.getConstConfig(23);
            if (tmp != null)
            {
                m_commonSpeed = tmp.getFirstIntValue() * 0.001f;
                m_fastSpeed = tmp.getSecondIntValue() * 0.001f;
            }
            else
            {
                m_commonSpeed = 0.05f;
                m_fastSpeed = 0.02f;
            }
            // The prefab must carry a GuideView, and init runs before any replay below, since both
            // replays draw through m_view.
            m_view = view.GetComponent<GuideView>();
            m_view.init();
            // Replays a step that onGuideStart or onGuideTriggerStart stored while m_view was
            // still null; those callbacks set the type and step and then showed the mediator,
            // which leads here.
            if(m_currentGuideType != GuildeType.None)
            {
                tryUpdateGuideStep();
            }
            // Applies UI triggers stored by onUITriggerStart while the view was missing.
            if(m_currentUITriggers != null)
            {
                updateUITriggers();
            }
            // In game (not the editor), LOAD_SCENE_PREPARED is sent only after the guide view is
            // initialised and any pending guide has been redrawn.
            if (!GameCommonInfo.bGameEditor)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.LOAD_SCENE_PREPARED);
            }
        }
        /// <summary>
        /// Nothing is attached in the editor; in game the window is placed on the guide layer.
        /// </summary>
        protected override void doAddDisplayChildInEditor()
        {
        }
        protected override void doAddDisplayChildInGame()
        {
            // Places the window on the guide layer at offset 0,0.
            UIRootWrapper.instance.showGuide(m_window, 0, 0);
        }
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // Each name listed here has a branch in handleNotificationInner; a new branch there
            // needs a matching entry here. "MRSCE" is listed because this mediator sends it to
            // itself.
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_BEFORE_START);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.ACCEPT_TASK_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.COMPLETE_TASK_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.COMMIT_TASK_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_LEVEL_UP);
            listInnerNotifies.Add(ApplicationNotificationCenter.FIRST_SCENE_RETURN);
            listInnerNotifies.Add(ApplicationNotificationCenter.REFRESH_COMON_ATTACK_GUIDE_INTRO);
            listInnerNotifies.Add(ApplicationNotificationCenter.HIDE_ALL_UI);
            listInnerNotifies.Add(ApplicationNotificationCenter.RESUME_ALL_UI);
            listInnerNotifies.Add(ApplicationNotificationCenter.NEW_SYS_OPEN_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.GUIDE_BATTLE_BOSS_SP_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.GUIDE_BATTLE_BIG_SKILL);
            listInnerNotifies.Add(ApplicationNotificationCenter.GUIDE_BATTLE_BIG_SKILL_ATTACK);
            listInnerNotifies.Add(ApplicationNotificationCenter.SCENE_WINDOW_SHOWN);
            listInnerNotifies.Add(ApplicationNotificationCenter.MULTI_ROLE_SECTION_CHANGE_START);
            listInnerNotifies.Add("MRSCE");
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_SEND_GUIDE_START_COND);
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_SEND_GUIDE_END_COND);
            listInnerNotifies.Add(ApplicationNotificationCenter.CG_CAN_COMPLETE);
            listInnerNotifies.Add(ApplicationNotificationCenter.CG_SKIP_SHOW);
            listInnerNotifies.Add(ApplicationNotificationCenter.CG_SKIP_HIDE);
            listInnerNotifies.Add(ApplicationNotificationCenter.CG_SKIP_RESTART);
            listInnerNotifies.Add(ApplicationNotificationCenter.RESET_GAME_NOTI);
            //在某些情况下由于载入顺序的原因，可能会错过LOADING_END的通知而错失第一个引导
            listInnerNotifies.Add(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1);
            // CopyBagNPCItem.animationEndNoti is set to this name by the deferred island branches,
            // so the deferred guide check comes back to this mediator through it.
            listInnerNotifies.Add(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_ISLAND_SCENE);
        }
        /// <summary>
        /// 这里一律是异步消息
        /// </summary>
        /// <param name="notification"></param>
        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            // Branches compare the notification name in turn. Each branch reads Body as the type
            // its sender is expected to attach; the direct casts such as (int) throw
            // InvalidCastException if Body has any other type.
            if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_BEFORE_START))
            {
                // Only a SceneConfigData body is acted on; it fires trigger type 505 with the
                // scene id and 0, and any other body is ignored.
                SceneConfigData targetData = notification.Body as SceneConfigData;
                if (targetData == null)
                {
                    return;
                }
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(505,
                        new object[] { targetData.getId(), 0 });
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.FIRST_SCENE_RETURN))
            {
                               
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.REFRESH_COMON_ATTACK_GUIDE_INTRO))
            {
                // Body is unboxed to int, so it must be a boxed int; the section index picks which
                // text section the common-attack tips show.
                int section = (int)notification.Body;
                refreshCommonAttack100001GuideTips(section);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_END))
            {
                // LOADING_END bodies are tried in order: CopyConfigData (trigger 502 with its
                // scene id), then SceneConfigData (first-entry and island handling), then
                // BuildingConfigData (current scene plus signed building id). Any other body does
                // nothing.
                CopyConfigData tmpCopy = notification.Body as CopyConfigData;
                if (tmpCopy != null)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(502,
                        new object[] { tmpCopy.getSceneID(), 0 });
                }
                else
                {
					SceneConfigData tmp = notification.Body as SceneConfigData;
					if(tmp != null)
                    {
                        // m_firstEnterAnyCity is true from construction and after RESET_GAME_NOTI.
                        // On the first load of a type-1 scene, key control is disabled and the
                        // lock flag is set. The lock is lifted in the
                        // GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1 branch.
                        if (m_firstEnterAnyCity)
                        {
                            if (tmp.getSceneType() == 1)
                            {
                                m_firstEnterAnyCityLock = true;
                                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                            }
                        }
                        //检测
                        ///////////////////////////////////////////////
                        bool check = false;
                        // Clearing the flag here, after the lock check above, takes the key lock
                        // once per reset; running this first would make the lock check never pass.
                        if (tmp.getSceneType() == 1 && m_firstEnterAnyCity)
                        {
                            m_firstEnterAnyCity = false;
                        }
                        // checkMain ends true only for a type-1 scene whose city config (table 31,
                        // keyed by the scene value) exists and has city type 0; a missing config
                        // counts as false.
                        bool checkMain = false;
                        checkMain = (tmp.getSceneType() == 1);
                        if (checkMain)
                        {
                            CityConfigData cityConfig = ConfigDataManagerCenter.getInstance().getData(31, tmp.getSceneValue()) as CityConfigData;
                            checkMain = cityConfig != null && cityConfig.getCityType() == 0;
                        }
                        ///////////////////////////////////////////////
                        if (check)
                        {
                            //检测是否是第一次进入任意主城
                            if (checkMain && m_firstEnterSceneMain && GameCommonInfo.bSkipGuide)
                            {
                                m_firstEnterSceneMain = false;
                                ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                            }
                        }
                        else
                        {
                            //由于小地图第一次弹出规则上是剧情引导中第一次自动弹出，而不是普通触发的方式
                            //故此处特别进行检测，自动弹出可能与提示消息重叠
                            bool checkNoticeguide = (tmp.getSceneType() == 1) && NewSmallMapMediator.judgeFirstPop();
                            if (!checkNoticeguide)
                            {
                                //验证孤岛NPC领取界面顺序
                                if (tmp.getSceneType() == 3)
                                {
                                    // With no CopyBagNPCItem animating, the island guide is
                                    // triggered at once. Otherwise it is deferred until the
                                    // animation ends; the animation end sends
                                    // GUIDE_TRIGGER_TYPE_ISLAND_SCENE back here.
                                    if (CopyBagNPCItem.animatingItem == null)
                                    {
                                        //孤岛NPC领取界面的资源载入和创建是异步的，不然第一次进孤岛会卡顿
                                        ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(502,
                                            new object[] { tmp.getId(), 0 });
                                    }
                                    else
                                    {
                                        // The disabled global event and the LOCK_SCENE_EVENT state
                                        // set here are both undone in the
                                        // GUIDE_TRIGGER_TYPE_ISLAND_SCENE branch; if either step
                                        // were dropped there, scene events would stay locked.
                                        UIRootWrapper.instance.disableGlobalEvent(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_ISLAND_SCENE);
                                        GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_SCENE_EVENT, true);
                                        CopyBagNPCItem.animationEndNoti = ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_ISLAND_SCENE;
                                    }
                                }
                                else
                                {
                                    // Scene types other than 3 trigger 502 directly with the scene
                                    // id and 0.
                                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(502,
                                        new object[] { tmp.getId(), 0 });
                                }
                            }
						    // Handles the first main-city entry. With bSkipGuide set, only key
						    // control is restored. Otherwise, when the small map is not about to
						    // pop, key control is restored and trigger 555 fires. Both paths clear
						    // m_firstEnterSceneMain, so this happens once until RESET_GAME_NOTI.
						    if(checkMain && m_firstEnterSceneMain)
                            {
							    if(GameCommonInfo.bSkipGuide)
                                {
								    m_firstEnterSceneMain = false;
								    ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
							    }
							    else if(!checkNoticeguide)
                                {
								    m_firstEnterSceneMain = false;
								    ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
								    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(555,
											    new object[]{tmp.getId(), 0});
							    }
						    }
					    }
				    }
				    else
                    {
					    // For a building body, the sign of the second argument separates the two
					    // cases: the id is positive when the current building type is above 0 and
					    // negated otherwise. For example, building 12 with type 0 sends {scene,
					    // -12}.
					    BuildingConfigData buildingConfig = notification.Body as BuildingConfigData;
					    if(buildingConfig != null)
	                    {
						    int tmpScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
						    int tmpBuildingType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
                            if (tmpBuildingType > 0)
                            {
                                //商业
                                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(502,
                                    new object[] { tmpScene, buildingConfig.getId() });
                            }
                            else
                            {
                                //复兴广场内部建筑
                                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(502,
                                    new object[] { tmpScene, -buildingConfig.getId() });
                            }
					    }
				    }
			    }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ACCEPT_TASK_END))
            {
                // The three task notifications unbox Body as an int task id and fire trigger types
                // 5, 7 and 6 for accept, complete and commit respectively.
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(
                    5, new object[] { (int)notification.Body });
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.COMPLETE_TASK_END))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(
                    7, new object[] { (int)notification.Body });
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.COMMIT_TASK_END))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(
                    6, new object[] { (int)notification.Body });
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ROLE_LEVEL_UP))
            {
                // Body must be a KeyValueVO; its m_value is passed as the single argument of
                // trigger type 1.
                KeyValueVO levelNotify = (KeyValueVO)notification.Body;
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(
                    1, new object[] { levelNotify.m_value });
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.HIDE_ALL_UI))
            {
                // HIDE_ALL_UI and RESUME_ALL_UI switch every window off or on through the window
                // controller.
                ApplicationControllerCenter.getInstance().windowApplicationController().switchAllWindows(false);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RESUME_ALL_UI))
            {
                ApplicationControllerCenter.getInstance().windowApplicationController().switchAllWindows(true);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.NEW_SYS_OPEN_END))
            {
                // Outside IN_CITY, opened system ids are queued without duplicates and replayed by
                // processCachedSystemIds on SCENE_WINDOW_SHOWN. Inside a city they are announced
                // at once.
                int systemId = (int)notification.Body;
                if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                {
                    if (!m_cachedSystemIds.Contains(systemId))
                    {
                        m_cachedSystemIds.Add(systemId);
                    }
                }
                else
                {
                    notifySystemOpen(systemId);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.GUIDE_BATTLE_BOSS_SP_END))
            {
                // These battle notifications activate guides by fixed id with a false flag,
                // instead of going through tryTriggerGuide.
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(
                    100015, false);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.GUIDE_BATTLE_BIG_SKILL))
            {
                // SHOW_BIG_SKILL_BUTTON is sent before guide 100016 is activated, so the button
                // show request goes out first.
                sendNotification(ApplicationNotificationCenter.SHOW_BIG_SKILL_BUTTON);
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(
                    100016, false);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.GUIDE_BATTLE_BIG_SKILL_ATTACK))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(
                    100017, false);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SCENE_WINDOW_SHOWN))
            {
                // Scene types 2, 6 and 7 keep queued system ids waiting; any other type flushes
                // them on the next window shown.
                int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
                if (sceneType != 2 &&
                    sceneType != 6 &&
                    sceneType != 7)
                {
                    processCachedSystemIds();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MULTI_ROLE_SECTION_CHANGE_START))
            {
                // The section data decides what runs. The current section's hideGuideID is
                // activated if positive; otherwise the next section's showGuideID; otherwise MRSCE
                // is sent right away. When a guide is activated, the stored RoleData stays set
                // until a MRSCE notification arrives.
                m_currentMultiRoleData = notification.Body as RoleData;
                if (m_currentMultiRoleData.getCurrentMultiRoleSection() != null &&
                    m_currentMultiRoleData.getCurrentMultiRoleSection().hideGuideID >0)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(
                        m_currentMultiRoleData.getCurrentMultiRoleSection().hideGuideID, false);
                }
                else if (m_currentMultiRoleData.getNextMultiRoleSection() != null &&
                    m_currentMultiRoleData.getNextMultiRoleSection().showGuideID > 0)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(
                        m_currentMultiRoleData.getNextMultiRoleSection().showGuideID, false);
                }
                else
                {
                    sendNotification("MRSCE");
                }
            }
            else if (notification.Name.Equals("MRSCE"))
            {
                // Tells the player with the stored uid that its section changed, then drops the
                // stored data, so a repeated MRSCE does nothing.
                if (m_currentMultiRoleData != null)
                {
                    IPlayer operateTarget = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(
                        m_currentMultiRoleData.getUID());
                    if (operateTarget != null)
                    {
                        operateTarget.notifySectionChange();
                    }
                    m_currentMultiRoleData = null;
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_SEND_GUIDE_START_COND))
            {
                // Body must be a string; null or empty strings are ignored, and non-empty ones go
                // to notifyGuideStart (here) or notifyGuideComplete (below).
                string startCondActive = (string)notification.Body;
                if (!string.IsNullOrEmpty(startCondActive))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(startCondActive);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_SEND_GUIDE_END_COND))
            {
                string endCondActive = (string)notification.Body;
                if (!string.IsNullOrEmpty(endCondActive))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(endCondActive);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CG_CAN_COMPLETE))
            {
                // Only sets a static flag on CGScene; this mediator does nothing else for this
                // notification.
                CGScene.completeNext = true;
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CG_SKIP_SHOW))
            {
                if (m_view != null)
                {
                    // Arms the full-screen skip mask; a click on it runs onSkipMaskClick, which
                    // swaps the mask for the "skip_cg" button.
                    m_view.skipMaskClickCallback = onSkipMaskClick;
                    m_view.showSkipMask();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CG_SKIP_HIDE))
            {
                if (m_view != null)
                {
                    // The callback is removed before the mask is hidden, so no late click can
                    // bring the skip button back.
                    m_view.skipMaskClickCallback = null;
                    m_view.hideSkipMask();
                    m_view.hideSkip(this, "skip_cg");
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CG_SKIP_RESTART))
            {
                // Restart is hide followed by show, which returns to the mask state even if the
                // "skip_cg" button was already showing.
                if (m_view != null)
                {
                    m_view.skipMaskClickCallback = null;
                    m_view.hideSkipMask();
                    m_view.hideSkip(this, "skip_cg");
                    m_view.skipMaskClickCallback = onSkipMaskClick;
                    m_view.showSkipMask();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RESET_GAME_NOTI))
            {
                // Re-arms both first-entry checks; m_firstEnterAnyCityLock is left as it is.
                m_firstEnterAnyCity = true;
                m_firstEnterSceneMain = true;
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1))
            {
                // Reads the scene from the terrain controller instead of Body. Type 3 uses the
                // same island deferral as LOADING_END, type 2 fires nothing, and other types fire
                // trigger 502.
                int tmpScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
                     int tmpSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();

                             if (tmpSceneType == 3)
                             {
                                 if (CopyBagNPCItem.animatingItem == null)
                                 {
                                     //孤岛NPC领取界面的资源载入和创建是异步的，不然第一次进孤岛会卡顿
                                     ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(502,
                                         new object[] { tmpScene, 0 });
                                 }
                                 else
                                 {
                                     UIRootWrapper.instance.disableGlobalEvent(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_ISLAND_SCENE);
                                     GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_SCENE_EVENT, true);
                                     CopyBagNPCItem.animationEndNoti = ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_ISLAND_SCENE;
                                 }
                             }
                             else if (tmpSceneType != 2)
                             {
                                 ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(502,
                                     new object[] { tmpScene, 0 });
                             }
                         // Releases the key lock taken in LOADING_END on the first type-1 scene,
                         // and only if that lock was taken.
                         if (m_firstEnterAnyCityLock)
                         {
                             m_firstEnterAnyCityLock = false;
                             ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                         }

                         // This is the second path to trigger 555, using the current base copy
                         // config and its getType. LOADING_END clears m_firstEnterSceneMain
                         // whenever it fires 555 or skips, so each reset yields at most one 555
                         // from the two paths together.
                         if (m_firstEnterSceneMain)
                         {
                             SceneConfigData tmpScene2 = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBaseCopyConfigData() as SceneConfigData;
                             bool checkMain = (tmpScene2 != null && tmpScene2.getType() == 1);
                             if (checkMain)
                             {
                                 CityConfigData cityConfig = ConfigDataManagerCenter.getInstance().getData(31, tmpScene2.getSceneValue()) as CityConfigData;
                                 checkMain = cityConfig != null && cityConfig.getCityType() == 0;
                             }

                             if (checkMain)
                             {
                                 m_firstEnterSceneMain = false;
                                 ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(555,
                                    new object[] { tmpScene, 0 });
                             }
                         }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_ISLAND_SCENE))
            {
                //理论上讲孤岛的中间的场景资源不会收到反常的UI消息影响（锁定输入什么的）
                //但是为了防止预料之外的场景载入顺序变化而导致孤岛NPC设定的一些反常状态无后续恢复而清理
                UIRootWrapper.instance.enableGlobalEvent(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_ISLAND_SCENE);
                // Clears the scene-event lock set when the island guide was deferred; the guide
                // fires only if the current scene is still type 3.
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_SCENE_EVENT, false);
                int tmpSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
                if (tmpSceneType == 3)
                {
                    int tmpScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();

                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(502,
                        new object[] { tmpScene, 0 });
                }
            }
        }
        /// <summary>
        /// Every mask and overlay widget recomputes its layout after a resize; the call is skipped
        /// while the view is unloaded.
        /// </summary>
        protected override void onScreenResize()
        {
            base.onScreenResize();
            if (m_view != null)
            {
                m_view.clickMask.updateLayouts();
                m_view.functionMask.updateLayouts();
                m_view.skipMask.updateLayouts();
                m_view.skipButton.updateLayouts();
                m_view.subtitle.updateLayouts();
                m_view.border.updateLayouts();
                m_view.headLeft.updateLayouts();
                m_view.headRight.updateLayouts();
            }
        }
        /////////////////////////////////////////
        protected void processCachedSystemIds()
        {
            // The ids are copied out and the field is cleared before any notification is sent. Any
            // id queued while notifying therefore lands in the emptied field for a later flush,
            // instead of in the list being looped over.
            if (m_cachedSystemIds.Count > 0)
            {
                List<int> cache = new List<int>();
                cache.AddRange(m_cachedSystemIds);
                m_cachedSystemIds.Clear();
                int count = cache.Count;
                for (int i = 0; i < count; ++i)
                {
                    notifySystemOpen(cache[i]);
                }
                cache.Clear();
            }
        }
        protected void notifySystemOpen(int systemId)
        {
            // Broadcasts NEW_SYS_OPEN_NOTI first, then fires trigger type 501 with the same system
            // id.
            sendNotification(ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI, systemId);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(
                                        501, new object[] { systemId });
        }
        ////////////////////////////////////////
        //CommonGuideStep/CopySceneGuideStep
        protected void tryUpdateGuideStep()
        {
                // Resets the masks for a new step: the click mask is shown at 0.1 alpha, the
                // function mask is hidden and both click callbacks are cleared. The zeroed pixel
                // cache makes the next onTargetPositionChanged redraw. Guide type 7 stops after
                // this reset. Other types run pre-animation, then tips, then display. m_view and
                // m_currentStep must be non-null.
                m_view.clickMask.show();
                m_view.clickMask.localAlpha = 0.1f;
            m_view.maskClickCallback = null;
            m_view.functionMask.hide();
            m_view.functionClickCallback = null;
            m_cachePixelPos = Vector3.zero;
            m_cachedPixelSize = Vector2.zero;
            if (m_currentStep.getGuideType() != 7)
            {
                if (!doPlayGuidePreAnimation(false))
                {
                    onGuidePreAnimationComplete();
                }
            }
        }
        /// <summary>
        /// 这里主要用于脚本载入时使用，和之后可能的非场景切换相关状态变化如FULLHD变化使用
        /// 不会使用GuidePreAnimation基础流程
        /// </summary>
        protected void tryUpdateGuideMaskStep()
        {
            // Performs the same mask reset as tryUpdateGuideStep but starts no pre-animation, tips
            // or display.
            m_view.clickMask.show();
            m_view.clickMask.localAlpha = 0.1f;
            m_view.maskClickCallback = null;
            m_view.functionMask.hide();
            m_view.functionClickCallback = null;
            m_cachePixelPos = Vector3.zero;
            m_cachedPixelSize = Vector2.zero;
        }
        protected bool doPlayGuidePreAnimation(bool skip = false)
        {
            // Needs a non-empty play name and a positive play id. With skip, the queue plays with
            // no listener and its last flag set, so no completion comes back. Without skip, this
            // mediator listens with KEY_PRE and the completion continues the chain. Returns true
            // when the caller must wait.
            if (!string.IsNullOrEmpty(m_currentStep.getPlayName()) && m_currentStep.getPlayID() > 0)
            {
                if (skip)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue(m_currentStep.getPlayName(),
                        m_currentStep.getPlayID(), 
                        null, false, null, null, false, true);
                }
                else
                {
                    UITweenerWrapperManager.instance.playTweenerQueue(m_currentStep.getPlayName(),
                        m_currentStep.getPlayID(),
                        null, false, this, KEY_PRE, false, false);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Advances to the tips stage; if no tips tween starts, the chain continues synchronously
        /// into onGuideTipsComplete.
        /// </summary>
        protected void onGuidePreAnimationComplete()
        {
            if (!doPlayGuideTips())
            {
                onGuideTipsComplete();
            }
        }

        /// <summary>
        /// Only for guide 100001: the step text is split into sections and one is picked by section
        /// against the common-attack count. With count 3: section 0 gives the first text with "[0]"
        /// replaced by "3", section 2 gives the last text, and section 1 gives text 1, clamped to
        /// the last index. Section 0 is tested first, so with count 1 section 0 still takes the
        /// first text.
        /// </summary>
        protected void refreshCommonAttack100001GuideTips(int section = 0)
        {
            if (m_currentStep != null && m_currentStep.getGuideId() == 100001)
            {
                var stepText = m_currentStep.getText();
                List<string> tmpTexts = new List<string>();
                ConfigDataUtility.parseMultiSection(stepText, ref tmpTexts);
                string realText = String.Empty;
                RoleData role = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                int count = role.getCommonAttackList().Count;
                if (section == 0)
                {
                    realText = tmpTexts[0].Replace("[0]", count.ToString());
                }
                else if (section == count - 1)
                {
                    realText = tmpTexts[tmpTexts.Count - 1];
                }
                else
                {
                    section = section >= tmpTexts.Count ? tmpTexts.Count - 1 : section;
                    realText = tmpTexts[section];
                }
                m_view.tips.setDisplayText(realText, m_currentStep.getGuideTipsLoc());
                m_view.tips.setDisplayImage(m_currentStep.getAtlas(), m_currentStep.getSprite(), m_currentStep.getGuideTipsLoc());
            }
        }

        /// <summary>
        /// Returns true only when a tips show tween started; its completion then calls
        /// onGuideTipsComplete. Any false return makes the caller continue at once, including tips
        /// with no tween id or a tween that fails to play.
        /// </summary>
        protected bool doPlayGuideTips()
        {
            if (m_currentStep.getNeedGuideTips())
            {
                m_view.tips.show();
                m_view.tips.setNeedContinue(m_currentStep.getNeedShowContinue());
                m_view.tips.setNeedClick(m_currentStep.getGuideTipsClick());
                m_view.tips.playShowAudio();
                if (m_currentStep.getGuideId() == 100001 && m_currentStep.getEndNoti().Equals(ApplicationNotificationCenter.GUIDE_BATTLE_ATTACK_ALL_END))
                {
                    refreshCommonAttack100001GuideTips();
                }
                else
                {
                    m_view.tips.setDisplayText(m_currentStep.getText(), m_currentStep.getGuideTipsLoc());
                    m_view.tips.setDisplayImage(m_currentStep.getAtlas(), m_currentStep.getSprite(), m_currentStep.getGuideTipsLoc());
                }
                //避免上次的还未播放完毕就强行改变了URL
                stopAllTipsTweens();
                // The show tween is chosen by the step's tips location, and canSkip rides in the
                // tween param to decide later whether skip waiting starts.
                int tipsTweenId = -1;
                if (m_view.tips.getShowTweenIdByLoc(m_currentStep.getGuideTipsLoc(), ref tipsTweenId))
                {
                    bool canSkip = ApplicationControllerCenter.getInstance().guideApplicationcontroller().canSkipGuide(m_currentStep.getGuideId());
                    if (playGuideTween(tipsTweenId, new GuideTweenParam(m_view.tips, null, true, false, null, null, null, canSkip)))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // A step without tips still stops leftover tips tweens and hides tips that are
                // still visible from an earlier step.
                stopAllTipsTweens();
                if (m_view.tips.visible)
                {
                    m_view.tips.hide();
                }
            }
            return false;
        }
        protected void stopAllTipsTweens()
        {
            // Stops the show and hide tweens for both tips locations 0 and 1, whatever the current
            // location, reusing one ref variable for each lookup.
            int tipsTweenId = -1;
            if (m_view.tips.getShowTweenIdByLoc(0, ref tipsTweenId))
            {
                stopGuideTween(tipsTweenId);
            }
            if (m_view.tips.getShowTweenIdByLoc(1, ref tipsTweenId))
            {
                stopGuideTween(tipsTweenId);
            }
            if (m_view.tips.getHideTweenIdByLoc(0, ref tipsTweenId))
            {
                stopGuideTween(tipsTweenId);
            }
            if (m_view.tips.getHideTweenIdByLoc(1, ref tipsTweenId))
            {
                stopGuideTween(tipsTweenId);
            }
        }
        /// <summary>
        /// Plays the step's talk audio, then shows the display; when no display tween is pending,
        /// clicks are armed at once. Trigger steps then start their scene trigger right away, even
        /// while a display tween is still running.
        /// </summary>
        protected void onGuideTipsComplete()
        {
            if (m_currentStep != null)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(m_currentStep.getAudio(), true);
            }
            if (!tryShowGuideDisplay())
            {
                onGuideDisplayComplete(false);
            }
            if (m_currentGuideType == GuildeType.Trigger)
            {
                bool skip = ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideSkipMode();
                doUpdateGuideTriggerStep(skip, onTriggerComplete);
            }
        }
        /// <summary>
        /// Arms click handling once the display is ready. Trigger steps arm nothing, since their
        /// trigger finishes them. With no target while a GuideTarget wait is pending, it returns
        /// and onTargetCreateComplete calls again. A CopySpot target first gets a camera focus;
        /// onCopySpotFocused then calls with forced true. The mask click is armed for targets that
        /// are neither Button nor CopySpot, and when there is no target.
        /// </summary>
        protected void onGuideDisplayComplete(bool forced = false)
        {
            if (m_currentGuideType != GuildeType.Trigger)
            {
                if (m_currentTarget == null && GuideTarget.isWaiting())
                {
                    return;
                }
                if (m_currentTarget != null)
                {
                    if (!forced && m_currentTarget.targetType == GuideTarget.TargetType.CopySpot)
                    {
                        CopyCamera.tryLookAtCopyItem(m_currentTarget.GetComponent<CopyBagNPCItem>(), onCopySpotFocused);
                        return;
                    }
                    if (m_view.functionMask.visible)
                    {
                        m_view.functionClickCallback = onFunctionClick;
                    }
                    if (m_currentTarget.getTargetType() != GuideTarget.TargetType.Button &&
                        m_currentTarget.getTargetType() != GuideTarget.TargetType.CopySpot)
                    {
                        m_view.maskClickCallback = onMaskClick;
                    }
                }
                else
                {
                    m_view.maskClickCallback = onMaskClick;
                }
            }
        }
        /// <summary>
        /// Installed as the target's positionChangeCallback; clicks are re-armed only when the move
        /// actually redrew the function mask.
        /// </summary>
        protected void onProcessTargetPositionChanged()
        {
            if (onTargetPositionChanged())
            {
                onGuideDisplayComplete(false);
            }
        }
        /// <summary>
        /// 该函数随时可能被调用，不可在判断中过度使用临时变量，以分配之后的垃圾回收
        /// </summary>
        /// <returns></returns>
        protected bool onTargetPositionChanged()
        {
            if (m_currentStep == null)
            {
                return false;
            }

            bool retBool = false;
            Vector3 pixelPos = Vector3.zero;
            Vector2 pixelSize = Vector2.zero;
            Vector3 displayPixelPos = Vector3.zero; 
            if (m_currentTarget != null)
            {
                m_currentTarget.setConfigTargetType(m_currentStep.getTargetType());
                IGuideSniper tmpSniper = m_currentTarget.GetComponent<GuideJoystickSniper>();
                if (tmpSniper != null)
                {
                    tmpSniper.update();
                }
                pixelPos = UIWrapperLayout.instance.globalToPixel(m_currentTarget.transform.position);
                pixelSize = calculateTargetSize(m_currentTarget, m_currentStep.getTargetRange(), ref pixelPos);
                displayPixelPos = calculateTargetPosition(pixelPos, pixelSize, (UIWidget.Pivot)m_currentStep.getTargetPivot(), m_currentStep.getTargetOffset());
                if (pixelSize.x != 0 && pixelSize.y != 0 && !m_currentStep.noShowFrame())
                {
                    if (m_cachePixelPos.x != displayPixelPos.x || m_cachePixelPos.y != displayPixelPos.y ||
                        m_cachedPixelSize.x != pixelSize.x || m_cachedPixelSize.y != pixelSize.y)
                    {
                        m_cachePixelPos.x = displayPixelPos.x;
                        m_cachePixelPos.y = displayPixelPos.y;
                        m_cachedPixelSize.x = pixelSize.x;
                        m_cachedPixelSize.y = pixelSize.y;
                        retBool = m_view.showFunctionMask(pixelPos, pixelSize, true);
                    }
                }
            }
            if (m_currentDisplay != null)
            {
                m_currentDisplay.setDisplay(displayPixelPos, pixelSize, m_currentStep.getGuideDisplayParam());
            }
            return retBool;
        }
        /// <summary>
        /// This is the wait callback registered by tryShowGuideDisplay. It acts only when the
        /// awaited container and target names still match the current step; otherwise the wait
        /// belonged to an earlier step and is just reset.
        /// </summary>
        protected void onTargetCreateComplete()
        {
            if (m_currentStep == null)
            {
                return;
            }
            string containerName = m_currentStep.getContainerName();
            string targetName = m_currentStep.getTargetName();
            if (containerName.Equals(GuideTarget.waitContainer) && targetName.Equals(GuideTarget.waitTarget))
            {
                m_currentTarget = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getGuideTarget(containerName, targetName, m_currentStep.getTargetHandler());
                GuideTarget.resetWait();
                //注意，由于getTarget的GuideTarget返回的时候Button可能刚创建，于是没注册事件，这里要更新一下位置（不需要显示，但是要更新）
                onTargetPositionChanged();

                onGuideDisplayComplete(false);
            }
            else
            {
                GuideTarget.resetWait();
            }
        }
        /// <summary>
        /// Runs after the camera has focused on a CopySpot; it refreshes the rectangle for the new
        /// camera view before arming clicks.
        /// </summary>
        protected void onCopySpotFocused()
        {
            if (m_currentStep == null)
            {
                return;
            }
            if (m_currentTarget != null)
            {
                onTargetPositionChanged();
                //这里加forced标志是为了避免再次触发CopySpot的镜头聚焦
                onGuideDisplayComplete(true);
            }
        }
        /// <summary>
        /// Resolves the display by name and clears the previous target and wait. Lookup runs when
        /// both names are set or a handler is set; the condition reads (container &amp;&amp;
        /// target) || handler. A missing target registers a wait instead. The old display is
        /// hidden, tweened or not, when the display changes. Returns true when a show tween
        /// started; a GuideIntro whose tween fails waits on "skip_intro" instead of "skip_func".
        /// </summary>
        protected bool tryShowGuideDisplay()
        {
            m_view.hideSkip(this);
            IGuideDisplay display = getGuideDisplay(m_currentStep.getGuideDisplay());
            string containerName = m_currentStep.getContainerName();
            string targetName = m_currentStep.getTargetName();
            m_currentTarget = null;
            GuideTarget.resetWait();
            Vector3 pixelPos = Vector3.zero;
            Vector2 pixelSize = Vector2.zero;
            Vector3 displayPixelPos = Vector3.zero; 
            if (!string.IsNullOrEmpty(containerName) && !string.IsNullOrEmpty(targetName)
                || !string.IsNullOrEmpty(m_currentStep.getTargetHandler()))
            {
                m_currentTarget = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getGuideTarget(containerName, targetName, m_currentStep.getTargetHandler());
                if (m_currentTarget != null)
                {
                    m_currentTarget.positionChangeCallback = onProcessTargetPositionChanged;
                    m_currentTarget.setConfigTargetType(m_currentStep.getTargetType());
                    m_currentTarget.activeTarget();
                    IGuideSniper tmpSniper = m_currentTarget.GetComponent<GuideJoystickSniper>(); 
                    if (tmpSniper != null)
                    {
                        tmpSniper.update();
                    }
                    pixelPos = UIWrapperLayout.instance.globalToPixel(m_currentTarget.transform.position);
                    pixelSize = calculateTargetSize(m_currentTarget, m_currentStep.getTargetRange(), ref pixelPos);
                    displayPixelPos = calculateTargetPosition(pixelPos, pixelSize, (UIWidget.Pivot)m_currentStep.getTargetPivot(), m_currentStep.getTargetOffset());
                    if (pixelSize.x != 0 && pixelSize.y != 0 && !m_currentStep.noShowFrame())
                    {
                        m_view.showFunctionMask(pixelPos, pixelSize, true);
                    }
                }
                else
                {
                    GuideTarget.waitContainer = containerName;
                    GuideTarget.waitTarget = targetName;
                    GuideTarget.waitCallback = onTargetCreateComplete;
                }
            }
            bool skip = ApplicationControllerCenter.getInstance().guideApplicationcontroller().canSkipGuide(m_currentStep.getGuideId());
            if (display != null)
            {
                display.setDisplayText(m_currentStep.getText());
                display.setDisplay(displayPixelPos, pixelSize, m_currentStep.getGuideDisplayParam());
                display.setTitle(m_currentStep.getTitle());
                if (m_currentDisplay != display)
                {
                    if (m_currentDisplay != null)
                    {
                        int tmpHideTweenId = -1;
                        if (m_currentDisplay.getHideTweenId(ref tmpHideTweenId))
                        {
                            if (!playGuideTween(tmpHideTweenId, new GuideTweenParam(null, m_currentDisplay, false, false, null, null, null, false)))
                            {
                                m_currentDisplay.hide();
                            }
                        }
                        else
                        {
                            m_currentDisplay.hide();
                        }
                    }
                    m_currentDisplay = display;
                }
                if (m_currentDisplay != null)
                {
                    m_currentDisplay.show();
                    int visibleTweenId = -1;
                    if (m_currentDisplay.getShowTweenId(ref visibleTweenId))
                    {
                        if (playGuideTween(visibleTweenId, new GuideTweenParam(null, m_currentDisplay, true, false, null, null, null, skip)))
                        {
                            return true;
                        }
                        else if (m_currentDisplay is GuideIntro)
                        {
                            skip = false;
                            onGuideWaitSkipStart("skip_intro");
                        }
                    }
                }
            }
            if(skip)
            {
                onGuideWaitSkipStart("skip_func");
            }
            return false;
        }
        /// <summary>
        /// Stops the step's talk audio, then tries the tips hide tween and then the display hide
        /// tween. Each tween param carries the step and callback, so the tween completion finishes
        /// the clear. Returns true in that case; false means the caller must call doClearGuideStep
        /// and the callback itself. With ignoreAnimation, the display hide tween is stopped and the
        /// display hidden at once.
        /// </summary>
        protected bool tryClearGuideStep(GuideStepConfigData step, UIStatic.UIDelegate<GuideStepConfigData> callback, bool ignoreAnimation = false)
        {
            ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(step.getAudio(), false);
            if (m_currentStep != null && m_view.tips.visible)
            {
                int clearTweenId = -1;
                //避免上次的还未播放完毕就强行改变了URL
                stopAllTipsTweens();
                if (!ignoreAnimation && m_view.tips.getHideTweenIdByLoc(m_currentStep.getGuideTipsLoc(), ref clearTweenId))
                {
                    if (playGuideTween(clearTweenId, new GuideTweenParam(m_view.tips, null, false, true, step, callback, false, false)))
                    {
                        return true;
                    }
                }
            }
            m_view.tips.hide();
            if (m_currentDisplay != null)
            {
                int tmpHideTweenId = -1;
                if (m_currentDisplay.getHideTweenId(ref tmpHideTweenId))
                {
                    if (!ignoreAnimation)
                    {
                        if (playGuideTween(tmpHideTweenId, new GuideTweenParam(null, m_currentDisplay, false, true, step, callback, false, false)))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        stopGuideTween(tmpHideTweenId);
                    }
                }
                m_currentDisplay.hide();
            }
            m_currentDisplay = null;
            return false;
        }
        /// <summary>
        /// Makes the step current, plays its pre-animation in skip mode (no completion callback),
        /// skips any running trigger or intro and hides the tips. It does not clear the step state.
        /// </summary>
        protected void trySkipGuideStep(GuideStepConfigData step)
        {
            if (step != null)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(step.getAudio(), false);
            }
            if (step != null)
            {
                m_currentStep = step;
                doPlayGuidePreAnimation(true);
                skipCurrentGuideContent();
            }
            m_view.tips.hide();
        }
        /// <summary>
        /// If a trigger point is active, it is skipped and the callback is invoked directly with
        /// the point and step. Otherwise the trigger is started in skip mode with the callback. The
        /// stored trigger point is cleared either way.
        /// </summary>
        protected void trySkipGuideTriggerStep(GuideStepConfigData step, UIStatic.UIDelegate<SceneTriggerPoint, object> callback)
        {
            if (step != null)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(step.getAudio(), false);
            }
            if (step != null)
            {
                m_currentStep = step;
                doPlayGuidePreAnimation(true);
                if (m_currentGuideTrigger != null)
                {
                    skipCurrentGuideContent();
                    if (callback != null)
                    {
                        callback(m_currentGuideTrigger, m_currentStep);
                    }
                }
                else
                {
                    doUpdateGuideTriggerStep(true, callback);
                }
                m_currentGuideTrigger = null;
            }
            m_view.tips.hide();
        }
        /// <summary>
        /// Camera trigger points skip without a fighter and other points skip with the local
        /// player's fighter, matching how doUpdateGuideTriggerStep started them; a GuideIntro
        /// display is also stopped.
        /// </summary>
        protected void skipCurrentGuideContent()
        {
            if (m_currentGuideTrigger != null)
            {
                if (m_currentGuideTrigger is SceneCameraTriggerPoint)
                {
                    TriggerManager.instance.skipTrigger(m_currentGuideTrigger as SceneCameraTriggerPoint, true);
                }
                else
                {
                    IPlayer tmpPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    TriggerManager.instance.skipTriggerWith(m_currentGuideTrigger, tmpPlayer.getFighter(), true);
                }
            }
            if (m_currentDisplay != null && m_currentDisplay is GuideIntro)
            {
                (m_currentDisplay as GuideIntro).stopDisplay();
            }
        }
        /// <summary>
        /// Ids of 0 or below mean no tween and return false. The queue is stopped before it is
        /// replayed, so a restart of the same id does not overlap a running one. The result is
        /// whatever playTweenerQueue reports.
        /// </summary>
        protected bool playGuideTween(int tweenId, GuideTweenParam param)
        {
            if (tweenId > 0)
            {
                UITweenerWrapperManager.instance.stopTweenerQueue(m_tweenKey, tweenId);
                if (UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, tweenId, null, false,
                    this, param, false, false))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Ids of 0 or below are ignored, matching playGuideTween.
        /// </summary>
        protected void stopGuideTween(int tweenId)
        {
            if (tweenId > 0)
            {
                UITweenerWrapperManager.instance.stopTweenerQueue(m_tweenKey, tweenId);
            }
        }
        /// <summary>
        /// Does nothing when the step names no container, target or handler. In BIG_SKILL_MODE, the
        /// trigger completes at once, which sends GUIDE_STEP_NEXT. Otherwise camera trigger points
        /// start without a fighter, and other points start with the local player's fighter, passing
        /// the step and skip flag. Missing targets or trigger points are only logged in debug
        /// builds.
        /// </summary>
        protected void doUpdateGuideTriggerStep(bool skip, UIStatic.UIDelegate<SceneTriggerPoint, object> customCallback)
        {
            if(string.IsNullOrEmpty(m_currentStep.getContainerName()) &&
                string.IsNullOrEmpty(m_currentStep.getTargetName()) &&
                string.IsNullOrEmpty(m_currentStep.getTargetHandler()))
            {
                return;
            }
            GuideTarget tmpTarget = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getGuideTarget(
                m_currentStep.getContainerName(), m_currentStep.getTargetName(), m_currentStep.getTargetHandler());
            if (tmpTarget != null)
            {
                //这里用realTarget，不然touchhooker的鼠标out事件可能在下次进场景的时候触发
                GameObject target = tmpTarget.realTarget != null? tmpTarget.realTarget : tmpTarget.gameObject;
                m_currentGuideTrigger = target.GetComponent<SceneTriggerPoint>();
                if (m_currentGuideTrigger != null)
                {
                    if (GlobalStateCenter.getInstance().getGlobalStateBool(
                            GlobalStateCenter.StateType.BIG_SKILL_MODE))
                    {
                        onTriggerComplete(m_currentGuideTrigger, null);
                    }
                    else
                    {
                        if (m_currentGuideTrigger is SceneCameraTriggerPoint)
                        {
                            TriggerManager.instance.startTrigger(
                                1, m_currentGuideTrigger as SceneCameraTriggerPoint,
                                customCallback, m_currentStep, skip);
                        }
                        else
                        {
                            IPlayer tmpPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                            TriggerManager.instance.startTriggerWith(
                                1, m_currentGuideTrigger, tmpPlayer.getFighter(), customCallback, m_currentStep, skip);
                        }
                    }
                }
                else if(DebugInfo.DEBUG)
                {
                    DebugInfo.LogError(string.Format(@"没有可执行的TriggerPoint"));
                }
            }
            else if(DebugInfo.DEBUG)
            {
                DebugInfo.LogError(string.Format(@"缺少引导对象: {0}.{1}",
                    m_currentStep.getContainerName(), m_currentStep.getTargetName()));
            }
        }
        /// <summary>
        /// Applies the stored triggers in list order, so a later entry of the same kind overrides
        /// an earlier one.
        /// </summary>
        protected void updateUITriggers()
        {
            if (m_currentUITriggers != null && m_currentUITriggers.Count > 0)
            {
                int count = m_currentUITriggers.Count;
                for (int i = 0; i < count; ++i)
                {
                    showUITrigger(m_currentUITriggers[i]);
                }
            }
        }
        /// <summary>
        /// Black overlay and border are closed only when forced, or when their last trigger used
        /// reverse mode (intValue1 of 1); subtitles are always cleared. onUITriggerEnd is not
        /// forced, so a non-reversed black overlay stays up.
        /// </summary>
        protected void clearUITriggers(bool forced = false)
        {
            if (m_view == null)
            {
                return;
            }
            if (forced || m_currentBlackReverse)
            {
                m_view.black.close();
                m_view.black.hideTexture();
            }
            if (forced || m_currentBorderReverse)
            {
                m_view.border.stopDisplay();
            }
            m_view.subtitle.clearText();
            m_view.subtitle.hide();
        }
        /// <summary>
        /// Dispatches on the trigger's key: 1 drives the black overlay, 2 the subtitle, 3 the
        /// border tween and 4 the headLeft/headRight sprites. Other keys, or a null res type, do
        /// nothing.
        /// </summary>
        protected void showUITrigger(UITriggerConfigData config)
        {
            if (config.getResType() == null)
            {
                return;
            }
            UITriggerVO type = config.getResType();
            switch (type.key)
            {
                case 1:
                    {
                        // intValue1 of 0 or 1 chooses the reverse flag, which is also the fourth
                        // argument to play; other values do nothing. intValue4 of 1 uses a screen
                        // snapshot as the backdrop. intValue3 is milliseconds, so 500 becomes 0.5
                        // seconds. The colour is built from two strings.
                        if (type.intValue1 == 0)
                        {
                            m_currentBlackReverse = false;
                            m_view.black.showTexture();
                            if(type.intValue4 == 1)
                            {
                                m_view.black.setSnapshot(UIRootWrapper.instance.getScreenSnapShot(false),
                                    GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                            }
                            else
                            {
                                m_view.black.setSnapshot(null, 
                                    GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                            }
                            m_view.black.play(type.intValue2, type.intValue3 * 0.001f,
                                ColorUtils.getColorByString(type.stringValue1, type.stringValue2), false, false, false);
                        }
                        else if (type.intValue1 == 1)
                        {
                            m_currentBlackReverse = true;
                            m_view.black.showTexture();
                            if (type.intValue4 == 1)
                            {
                                m_view.black.setSnapshot(UIRootWrapper.instance.getScreenSnapShot(false),
                                    GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                            }
                            else
                            {
                                m_view.black.setSnapshot(null,
                                    GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                            }
                            m_view.black.play(type.intValue2, type.intValue3 * 0.001f,
                                ColorUtils.getColorByString(type.stringValue1, type.stringValue2), true, false, false);
                        }
                    }
                    break;
                case 2:
                    {
                        if(m_view.subtitle != null)
                        {
                            // intValue1 of 0 shows the config text; any other value clears and
                            // hides the subtitle.
                            if (type.intValue1 == 0)
                            {
                                m_view.subtitle.show();
                                m_view.subtitle.setText(config.getText());
                            }
                            else
                            {
                                m_view.subtitle.clearText();
                                m_view.subtitle.hide();
                            }
                        }
                    }
                    break;
                case 3:
                    {
                        if (m_view.border != null)
                        {
                            // Show uses the border show tween. Hide uses the hide tween when there
                            // is one, and its completion stops the display through KEY_BORDER;
                            // otherwise the display is stopped right away.
                            int borderTweenId = 0;
                            if (type.intValue1 == 0)
                            {
                                m_currentBorderReverse = false;
                                if (m_view.border.getShowTweenId(ref borderTweenId))
                                {
                                    playGuideTween(borderTweenId, new GuideTweenParam(KEY_BORDER, null, true, false, null, null, null, false));
                                }
                            }
                            else
                            {
                                m_currentBorderReverse = true;
                                if (m_view.border.getHideTweenId(ref borderTweenId))
                                {
                                    playGuideTween(borderTweenId, new GuideTweenParam(KEY_BORDER, null, false, false, null, null, null, false));
                                }
                                else
                                {
                                    m_view.border.stopDisplay();
                                }
                            }
                        }
                    }
                    break;
                case 4:
                    {
                        // intValue1 of 0 shows one side: intValue2 of 0 uses headLeft and blanks
                        // headRight, other values the reverse. An empty atlas or sprite name
                        // blanks the shown side. Otherwise the atlas loads at once from the UI
                        // icon path. Any other intValue1 hides both sides.
                        if (type.intValue1 == 0)
                        {
                            UISpriteWrapper tmpDisplay = null;
                            if (type.intValue2 == 0)
                            {
                                tmpDisplay = m_view.headLeft;
                                if(m_view.headRight != null)
                                {
                                    m_view.headRight.atlas = null;
                                    m_view.headRight.hide();
                                }
                            }
                            else
                            {
                                tmpDisplay = m_view.headRight;
                                if(m_view.headLeft != null)
                                {
                                    m_view.headLeft.atlas = null;
                                    m_view.headLeft.hide();
                                }
                            }
                            if(tmpDisplay != null)
                            {
                                tmpDisplay.show();
                                if (string.IsNullOrEmpty(config.getAtlas()) || string.IsNullOrEmpty(config.getSprite()))
                                {
                                    tmpDisplay.atlas = null;
                                    tmpDisplay.spriteName = string.Empty;
                                }
                                else
                                {
                                    string atlasPath = ResourcePath.getUIIconPath(config.getAtlas());
                                    tmpDisplay.atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(
                                        LoadApplicationController.LoadAssetType.Atlas, atlasPath, atlasPath, false, false, false);
                                    tmpDisplay.spriteName = config.getSprite();
                                }
                            }
                        }
                        else
                        {
                            if(m_view.headLeft != null)
                            {
                                m_view.headLeft.atlas = null;
                                m_view.headLeft.hide();
                            }
                            if(m_view.headRight != null)
                            {
                                m_view.headRight.atlas = null;
                                m_view.headRight.hide();
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Called when the scene trigger finishes, or at once in big skill mode; it drops the
        /// trigger point and asks the controller for the next step.
        /// </summary>
        protected void onTriggerComplete(SceneTriggerPoint point, object param)
        {
            m_currentGuideTrigger = null;
            onGuideTriggerEnd();
        }
        protected void onGuideTriggerEnd()
        {
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_STEP_NEXT");
        }
        /// <summary>
        /// Maps a display name to its view component. Unknown names return null, so no display is
        /// shown but the target and skip handling in tryShowGuideDisplay still run.
        /// </summary>
        protected IGuideDisplay getGuideDisplay(string displayName)
        {
            switch (displayName)
            {
                case "arrow":
                    return m_view.arrow;
                case "hint":
                    return m_view.hint;
                case "intro":
                    return m_view.intro;
                case "finger":
                    return m_view.finger;
                case "finger_left":
                    return m_view.fingerLeft;
                case "boss_intro":
                    return m_view.bossIntro;
                case "border":
                    return m_view.border;
                // When the role's uid is MY_UID, career 2 gets the slider aim and other careers
                // the click aim; for any other uid both are left as they were.
                case "aim":
                    if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getUID() == GameCommonInfo.MY_UID)
                    {
                        if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCareer() == 2)
                        {
                            m_view.guideAim.sliderAim.gameObject.SetActive(true);
                            m_view.guideAim.clickAim.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_view.guideAim.sliderAim.gameObject.SetActive(false);
                            m_view.guideAim.clickAim.gameObject.SetActive(true);
                        }
                    }
                    return m_view.guideAim;
                case "slider2left":
                    return m_view.fingerSlider2Left;
                case "slider2right":
                    return m_view.fingerSlider2Right;
                case "slider2bottom":
                    return m_view.fingerSlider2Bottom;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Returns the target's pixel size and overwrites topLeft. World and CopySpot targets use
        /// topLeft/bottomRight markers, else the configured range around the target, else collider
        /// bounds; any failed projection returns zero size. UI targets get 15 pixels of padding.
        /// Example: a target at (400,300) with range (100,60) gives topLeft (350,330) and size
        /// (100,60).
        /// </summary>
        protected Vector2 calculateTargetSize(GuideTarget target, Vector2 targetRange, ref Vector3 topLeft)
        {
            Vector2 pixelSize = Vector2.zero;
            if (target.worldTarget || target.targetType == GuideTarget.TargetType.CopySpot)
            {
                if (target.topLeft != null && target.bottomRight != null)
                {
                    Vector3 topLeftPosition = Vector3.zero;
                    if (!UIUtility.worldToUIPosition(target.topLeft.position, ref topLeftPosition, false, true))
                    {
                        return Vector2.zero;
                    }
                    Vector3 bottomRightPosition = Vector3.zero;
                    if (!UIUtility.worldToUIPosition(target.bottomRight.position, ref bottomRightPosition, false, true))
                    {
                        return Vector2.zero;
                    }
                    topLeftPosition = UIWrapperLayout.instance.globalToPixel(topLeftPosition);
                    bottomRightPosition = UIWrapperLayout.instance.globalToPixel(bottomRightPosition);
                    pixelSize.x = Mathf.Abs(topLeftPosition.x - bottomRightPosition.x);
                    pixelSize.y = Mathf.Abs(topLeftPosition.y - bottomRightPosition.y);
                    topLeft.x = topLeftPosition.x;
                    topLeft.y = topLeftPosition.y;
                }
                else
                {
                    GameObject realTarget = target.realTarget != null? 
                        target.realTarget : target.gameObject;
                    if (targetRange.x > 0 && targetRange.y > 0)
                    {
                        Vector3 targetPosition = Vector3.zero;
                        if (!UIUtility.worldToUIPosition(realTarget.transform.position, ref targetPosition, false, true))
                        {
                            return Vector2.zero;
                        }
                        targetPosition = UIWrapperLayout.instance.globalToPixel(targetPosition);
                        topLeft.x = targetPosition.x - targetRange.x * 0.5f;
                        topLeft.y = targetPosition.y + targetRange.y * 0.5f;
                        pixelSize.x = targetRange.x;
                        pixelSize.y = targetRange.y;
                    }
                    else if (realTarget.collider != null)
                    {
                        Vector3 bounds_max = Vector3.zero;
                        if (!UIUtility.worldToUIPosition(realTarget.collider.bounds.max, ref bounds_max, false, true))
                        {
                            return Vector2.zero;
                        }
                        Vector3 bounds_min = Vector3.zero;
                        if (!UIUtility.worldToUIPosition(realTarget.collider.bounds.min, ref bounds_min, false, true))
                        {
                            return Vector2.zero;
                        }
                        bounds_max = UIWrapperLayout.instance.globalToPixel(bounds_max);
                        bounds_min = UIWrapperLayout.instance.globalToPixel(bounds_min);
                        pixelSize.x = Mathf.Abs(bounds_max.x - bounds_min.x);
                        pixelSize.y = Mathf.Abs(bounds_max.y - bounds_min.y);
                        topLeft.x = bounds_min.x;
                        topLeft.y = bounds_max.y;
                    }
                }
            }
            else
            {
                // The padding is split evenly: an 80x40 widget becomes 95x55, and the corner moves
                // out by 7.5 on each axis.
                float deltaX = 15.0f;
                float deltaY = 15.0f;
                IUIWrapper target2 = target.GetComponent<UIWrapper>();
                if (target2 == null)
                {
                    target2 = target.GetComponent<UISpriteWrapper>();
                }
                if (target2 == null)
                {
                    target2 = target.GetComponent<UILabelWrapper>();
                }
                if (target2 != null)
                {
                    pixelSize.x = target2.width + deltaX;
                    pixelSize.y = target2.height + deltaY;
                    topLeft = UIWrapperLayout.instance.getPositionTopLeft(topLeft, target2.pivot,
                            pixelSize, deltaX * 0.5f, deltaY * 0.5f);
                }
                else
                {
                    UIWidget tmpWidget = target.GetComponent<UIWidget>();
                    if (tmpWidget != null)
                    {
                        pixelSize.x = tmpWidget.width + deltaX;
                        pixelSize.y = tmpWidget.height + deltaY;
                        topLeft = UIWrapperLayout.instance.getPositionTopLeft(topLeft, tmpWidget.pivot,
                            pixelSize, deltaX * 0.5f, deltaY * 0.5f);
                    }
                    else
                    {
                        // With no wrapper or widget, the absolute NGUI bounds of the hierarchy are
                        // used, with no padding.
                        Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(target.transform);
                        pixelSize.x = Mathf.Abs(bounds.max.x - bounds.min.x);
                        pixelSize.y = Mathf.Abs(bounds.max.y - bounds.min.y);
                        topLeft.x = bounds.min.x;
                        topLeft.y = bounds.min.y;
                    }
                }
            }
            return pixelSize;
        }
        /// <summary>
        /// Moves from the rectangle's top-left to the pivot point, with y decreasing downward;
        /// Center and any unlisted pivot use the middle. Example: top-left (350,330), size
        /// (100,60), pivot Bottom gives (400,270), and then the offset is added.
        /// </summary>
        protected Vector3 calculateTargetPosition(Vector3 pixelPos, Vector2 pixelSize, UIWidget.Pivot pivot, Vector2 offset)
        {
            switch (pivot)
            {
                case UIWidget.Pivot.TopLeft:
                    break;
                case UIWidget.Pivot.Top:
                    pixelPos.x += pixelSize.x * 0.5f;
                    break;
                case UIWidget.Pivot.TopRight:
                    pixelPos.x += pixelSize.x;
                    break;
                case UIWidget.Pivot.Left:
                    pixelPos.y -= pixelSize.y * 0.5f;
                    break;
                case UIWidget.Pivot.Right:
                    pixelPos.x += pixelSize.x;
                    pixelPos.y -= pixelSize.y * 0.5f;
                    break;
                case UIWidget.Pivot.BottomLeft:
                    pixelPos.y -= pixelSize.y;
                    break;
                case UIWidget.Pivot.Bottom:
                    pixelPos.x += pixelSize.x * 0.5f;
                    pixelPos.y -= pixelSize.y;
                    break;
                case UIWidget.Pivot.BottomRight:
                    pixelPos.x += pixelSize.x;
                    pixelPos.y -= pixelSize.y;
                    break;
                default:
                    pixelPos.x += pixelSize.x * 0.5f;
                    pixelPos.y -= pixelSize.y * 0.5f;
                    break;
            }
            pixelPos.x += offset.x;
            pixelPos.y += offset.y;
            return pixelPos;
        }
        
        protected override void doShowWindowInner()
        {
        }
        protected override void addEvent()
        {

        }
        protected override void removeEvent()
        {

        }
        protected override void doHideWindowInner()
        {

        }
        /// <summary>
        /// The callback is cleared first, so a mask click counts once. Click audio plays unless the
        /// target is a Button. Both GUIDE_STEP_NEXT and GUIDE_STEP_NEXT_TEST are sent.
        /// </summary>
        protected void onMaskClick()
        {
            m_view.maskClickCallback = null;
            if (m_currentTarget == null || m_currentTarget.getTargetType() != GuideTarget.TargetType.Button)
            {
                if (m_currentDisplay != null)
                {
                    m_currentDisplay.playClickAudio();
                }
            }
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_STEP_NEXT");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_STEP_NEXT_TEST");
        }

        /// <summary>
        /// Relays a click on the function mask to the target underneath. While freshman guide
        /// 100001 is running, the callback stays armed for repeated clicks. Button targets send
        /// only GUIDE_STEP_NEXT_TEST. A CopySpot with a CopyBagNPCItem sends NOTI_COPYSPOT_CLICK.
        /// Anything else falls through to onMaskClick.
        /// </summary>
        protected void onFunctionClick()
        {
            bool checkFirst = GlobalStateCenter.getInstance().getGlobalStateBool(
                GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE) && 
                    GlobalStateCenter.getInstance().getGlobalStateInt(
                        GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == 100001;
            if (!checkFirst)
            {
                m_view.functionClickCallback = null;
            }
            if (m_currentTarget != null)
            {
                if (m_currentTarget.getTargetType() == GuideTarget.TargetType.Button)
                {
                    // clickAlways re-arms the callback, so the highlighted button can be pressed
                    // through the mask any number of times.
                    if (m_currentTarget.clickAlways)
                    {
                        m_view.functionClickCallback = onFunctionClick;
                    }
                    GameObject target = m_currentTarget.realTarget != null ? 
                        m_currentTarget.realTarget : m_currentTarget.gameObject;
                    UIImageButtonWrapper button = target.GetComponent<UIImageButtonWrapper>();
                    UIPlaySound plyaSound = target.GetComponent<UIPlaySound>();
                    if (null != plyaSound)
                    {
                        plyaSound.Play();
                    }
                    if (button != null)
                    {
                        UIButtonScale tmpScale = target.GetComponent<UIButtonScale>();
                        // The component checks run in a fixed order: image button (double click,
                        // press, then click, with a repeat button getting a single press), toggle,
                        // check, text, and finally hook button; the first match wins.
                        if (m_currentTarget.buttonClickType == GuideTarget.ButtonClickType.DoubleClick)
                        {
                            button.notifyDoubleClickButton();
                            if (tmpScale != null)
                            {
                                tmpScale.notifyClick();
                            }
                        }
                        else if (m_currentTarget.buttonClickType == GuideTarget.ButtonClickType.Press)
                        {
                            button.notifyPressButton();
                            if (tmpScale != null)
                            {
                                tmpScale.notifyClick();
                            }
                        }
                        else
                        {
                            if (button is UIRepeatImageButtonWrapper)
                            {
                                (button as UIRepeatImageButtonWrapper).notifyPressButtonOnce();
                            }
                            else
                            {
                                button.notifyClickButton(true);
                            }
                            if (tmpScale != null)
                            {
                                tmpScale.notifyClick();
                            }
                        }
                    }
                    else
                    {
                        UIToggleImageButtonWrapper toggleButton = target.GetComponent<UIToggleImageButtonWrapper>();
                        if (toggleButton != null)
                        {
                            toggleButton.notifyClickButton(true);
                            UIButtonScale tmpScale = target.GetComponent<UIButtonScale>();
                            if (tmpScale != null)
                            {
                                tmpScale.notifyClick();
                            }
                        }
                        else
                        {
                            UICheckButtonWrapper checkButton = target.GetComponent<UICheckButtonWrapper>();
                            if (checkButton != null)
                            {
                                checkButton.notifyClickButton();
                            }
                            else
                            {
                                UITextButtonWrapper textButton = target.GetComponent<UITextButtonWrapper>();
                                if (textButton != null)
                                {
                                    textButton.notifyClickButton(true);
                                }
                                else
                                {
                                    //类似于复兴广场的引导按钮
                                    ButtonHookWrapper hookButton = target.GetComponent<ButtonHookWrapper>();
                                    if (hookButton != null)
                                    {
                                        hookButton.notifyClick(true);
                                    }
                                }
                            }
                        }
                    }
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_STEP_NEXT_TEST");
                    return;
                }
                else if (m_currentTarget.getTargetType() == GuideTarget.TargetType.CopySpot)
                {
                    CopyBagNPCItem tmpSpot = m_currentTarget.GetComponent<CopyBagNPCItem>();
                    if (tmpSpot != null)
                    {
                        sendNotification(ApplicationNotificationCenter.NOTI_COPYSPOT_CLICK, tmpSpot);
                        ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_STEP_NEXT_TEST");
                        return;
                    }
                }
            }
            onMaskClick();
        }
        /// <summary>
        /// Replaces the full-screen skip mask with the "skip_cg" button, so the first click only
        /// reveals the button and a second click on it skips.
        /// </summary>
        protected void onSkipMaskClick()
        {
            m_view.hideSkipMask();
            m_view.skipMaskClickCallback = null;
            m_view.showSkip(this, "skip_cg");
        }
        #region IGuideApplicationControllerEventListener implement
        /// <summary>
        /// A step with no view only shows the mediator; doInitUIs then replays it. With a view, the
        /// previous step's view is cleared before the new step is drawn. A null step only clears
        /// the view.
        /// </summary>
        public void onGuideStart(GuideStepConfigData step)
        {
            m_currentStep = step;
            m_currentGuideType = GuildeType.Common;
            if (m_currentStep != null)
            {
                if (m_view == null)
                {
                    GameFunction.showMediator(WindowMediatorNameDefine.GUIDE_MEDIATOR);
                }
                else
                {
                    doClearGuideStepView();
                    tryUpdateGuideStep();
                }
            }
            else
            {
                doClearGuideStepView();
            }
        }
        /// <summary>
        /// When no hide tween runs, the state is cleared and the callback is invoked here.
        /// Otherwise the tween completion does both, in that order.
        /// </summary>
        public void onGuideEnd(GuideStepConfigData step, UIStatic.UIDelegate<GuideStepConfigData> callback)
        {
            if (!tryClearGuideStep(step, callback))
            {
                doClearGuideStep();
                if(callback != null)
                {
                    callback(step);
                }
            }
        }
        public void onGuideSkip(GuideStepConfigData step)
        {
            trySkipGuideStep(step);
        }
        /// <summary>
        /// Hides without animation and passes no callback, so a cleared guide never runs its end
        /// callback.
        /// </summary>
        public void onGuideClear(GuideStepConfigData step)
        {
            tryClearGuideStep(step, null, true);
            doClearGuideStep();
        }
        /// <summary>
        /// Same as onGuideEnd but without a callback; a hide tween may still play before the state
        /// is cleared.
        /// </summary>
        public void onGuidePause(GuideStepConfigData step)
        {
            if (!tryClearGuideStep(step, null))
            {
                doClearGuideStep();
            }
        }
        /// <summary>
        /// Ends any skip waiting (an empty key matches any key), clears the view and resets
        /// display, type and step. The trigger point and the UI triggers are left untouched.
        /// </summary>
        protected void doClearGuideStep()
        {
            onGuideWaitSkipEnd(string.Empty);
            doClearGuideStepView();
            m_currentDisplay = null;
            m_currentGuideType = GuildeType.None;
            m_currentStep = null;
        }
        /// <summary>
        /// The target is deactivated and its position callback detached, so later moves of that
        /// object no longer call into this mediator. The overlays are hidden and both click
        /// callbacks cleared; each view part is null-checked.
        /// </summary>
        protected void doClearGuideStepView()
        {
            if (m_currentTarget != null)
            {
                m_currentTarget.deactiveTarget();
                m_currentTarget.positionChangeCallback = null;
                m_currentTarget = null;
            }
            if (m_view != null)
            {
                m_view.hideSkip(this);
                if (m_view.tips != null)
                {
                    m_view.tips.hide();
                }
                m_view.functionClickCallback = null;
                if (m_view.arrow != null)
                {
                    m_view.arrow.hide();
                }
                if (m_view.functionMask != null)
                {
                    m_view.functionMask.hide();
                }
                if (m_view.finger != null)
                {
                    m_view.finger.hide();
                }
                if(m_view.fingerLeft != null)
                {
                    m_view.fingerLeft.hide();
                }
                if (m_view.fingerSlider2Left != null)
                {
                    m_view.fingerSlider2Left.hide();
                }
                if (m_view.fingerSlider2Right != null)
                {
                    m_view.fingerSlider2Right.hide();
                }
                if (m_view.fingerSlider2Bottom != null)
                {
                    m_view.fingerSlider2Bottom.hide();
                }
                if (m_view.bossIntro != null)
                {
                    m_view.bossIntro.hide();
                }
                if (m_view.guideAim != null)
                {
                    m_view.guideAim.hide();
                }
                m_view.maskClickCallback = null;
                if (m_view.clickMask != null)
                {
                    m_view.clickMask.hide();
                }
            }
        }
        /// <summary>
        /// Unlike onGuideStart, the previous step's view is not cleared before drawing; a null step
        /// changes only the fields.
        /// </summary>
        public void onGuideTriggerStart(GuideStepConfigData step)
        {
            m_currentStep = step;
            m_currentGuideType = GuildeType.Trigger;
            if (m_currentStep != null)
            {
                if (m_view == null)
                {
                    GameFunction.showMediator(WindowMediatorNameDefine.GUIDE_MEDIATOR);
                }
                else
                {
                    tryUpdateGuideStep();
                }
            }
        }
        public void onGuideTriggerSkip(GuideStepConfigData step, UIStatic.UIDelegate<SceneTriggerPoint, object> callback)
        {
            trySkipGuideTriggerStep(step, callback);
        }
        /// <summary>
        /// Ignored with no view or an empty key. Otherwise it records the key and start time,
        /// resets the click time and registers for timer ticks; registering again is harmless
        /// because listen checks m_listening.
        /// </summary>
        public void onGuideWaitSkipStart(string key)
        {
            if (m_view != null)
            {
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }
                m_waitingSkip = true;
                m_currentWaitSkipKey = key;
                m_currentWaitSkipStartTime = Time.time;
                m_currentWaitSkipClickTime = 0;
                listen();
            }
        }
        /// <summary>
        /// A non-empty key ends waiting only if it matches the current one; an empty key ends any
        /// waiting. m_currentWaitSkipKey must stay non-null for this Equals call.
        /// </summary>
        public void onGuideWaitSkipEnd(string key)
        {
            if (!string.IsNullOrEmpty(key) && !m_currentWaitSkipKey.Equals(key))
            {
                return;
            }
            m_waitingSkip = false;
            m_currentWaitSkipKey = string.Empty;
            m_currentWaitSkipStartTime = 0;
            m_currentWaitSkipClickTime = 0;
            unlisten();
        }
        public void onGuideShowSkip(GuideStepConfigData step, string key)
        {
            if (step != null && m_view != null)
            {
                m_view.showSkip(this, key);
            }
        }
        public void onGuideHideSkip(GuideStepConfigData step, string key)
        {
            if (step != null && m_view != null)
            {
                m_view.hideSkip(this, key);
            }
        }
        /// <summary>
        /// A null or empty list forces a full clear. With no view, the type is set to None so
        /// doInitUIs applies only the UI triggers and replays no step.
        /// </summary>
        public void onUITriggerStart(List<UITriggerConfigData> triggers)
        {
            m_currentUITriggers = triggers;
            if (m_currentUITriggers == null || m_currentUITriggers.Count <= 0)
            {
                m_currentUITriggers = null;
                clearUITriggers(true);
                return;
            }
            if (m_view == null)
            {
                m_currentGuideType = GuildeType.None;
                GameFunction.showMediator(WindowMediatorNameDefine.GUIDE_MEDIATOR);
            }
            else
            {
                updateUITriggers();
            }
        }
        /// <summary>
        /// A normal end clears only reversed overlays, while onUITriggerClear forces the black
        /// overlay and the border off.
        /// </summary>
        public void onUITriggerEnd()
        {
            clearUITriggers();
            m_currentUITriggers = null;
        }
        public void onUITriggerClear()
        {
            clearUITriggers(true);
            m_currentUITriggers = null;
        }
        /// <summary>
        /// The function mask is toggled only while its click callback is armed, so a step that
        /// never used it is not shown by mistake.
        /// </summary>
        public void onShowCurrentGuide()
        {
            if (m_currentDisplay != null)
            {
                m_currentDisplay.show();
            }
            if (m_view.functionClickCallback != null)
            {
                m_view.functionMask.show();
            }
        }

        public void onHideCurrentGuide()
        {
            if (m_currentDisplay != null)
            {
                m_currentDisplay.hide();
            }
            if (m_view.functionClickCallback != null)
            {
                m_view.functionMask.hide();
            }
        }

        #endregion

        #region IGuideTWeenerWrapperQueueEventListener implement
        /// <summary>
        /// Completion dispatcher for every tween queue this mediator starts. KEY_PRE ends the
        /// pre-animation. KEY_BORDER hides stop the border. Display tweens (key null) start skip
        /// waiting and arm clicks on show, and hide and optionally finish a clear on hide. Tips
        /// tweens continue to onGuideTipsComplete on show; on a clearing hide they chain the
        /// display hide tween, carrying the same step and callback.
        /// </summary>
        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            if (param != null)
            {
                if (KEY_PRE.Equals(param))
                {
                    onGuidePreAnimationComplete();
                }
                else
                {
                    GuideTweenParam tmpParam = param as GuideTweenParam;
                    if (tmpParam != null)
                    {
                        if (KEY_BORDER.Equals(tmpParam.key))
                        {
                            if (!tmpParam.showOrHide)
                            {
                                m_view.border.stopDisplay();
                            }
                        }
                        else if (tmpParam.key == null)
                        {
                            if (tmpParam.showOrHide)
                            {
                                if (tmpParam.display is GuideIntro)
                                {
                                    onGuideWaitSkipStart("skip_intro");
                                }
                                else if (tmpParam.skip)
                                {
                                    onGuideWaitSkipStart("skip_func");
                                }
                                onGuideDisplayComplete();
                            }
                            else
                            {
                                tmpParam.display.hide();
                                if (tmpParam.isClear)
                                {
                                    // The callback is taken from the param and invoked after
                                    // doClearGuideStep, so a step it starts is not wiped by the
                                    // clear.
                                    UIStatic.UIDelegate<GuideStepConfigData> cache = tmpParam.paramB as UIStatic.UIDelegate<GuideStepConfigData>;
                                    doClearGuideStep();
                                    if (cache != null)
                                    {
                                        cache(tmpParam.paramA as GuideStepConfigData);
                                    }
                                }
                            }
                        }
                        else if (tmpParam.key.Equals(m_view.tips))
                        {
                            if (!tmpParam.showOrHide)
                            {
                                m_view.tips.hide();
                                if (tmpParam.isClear)
                                {
                                    if (m_currentDisplay != null)
                                    {
                                        int tmpHideTweenId = -1;
                                        if (m_currentDisplay.getHideTweenId(ref tmpHideTweenId))
                                        {
                                            if (playGuideTween(tmpHideTweenId, new GuideTweenParam(null, m_currentDisplay, false, true,
                                                tmpParam.paramA, tmpParam.paramB, null, false)))
                                            {
                                                return;
                                            }
                                        }
                                        m_currentDisplay.hide();
                                        m_currentDisplay = null;
                                    }
                                    UIStatic.UIDelegate<GuideStepConfigData> cache = tmpParam.paramB as UIStatic.UIDelegate<GuideStepConfigData>;
                                    doClearGuideStep();
                                    if (cache != null)
                                    {
                                        cache(tmpParam.paramA as GuideStepConfigData);
                                    }
                                }
                            }
                            else
                            {
                                onGuideTipsComplete();
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region IUIButtonWrapperEventListener implement
        /// <summary>
        /// "skip_intro" skips the running trigger point and stops an intro display. "skip_cg" sets
        /// CGScene.skipNext and hides the button and subtitles. "skip_talk" asks the controller to
        /// skip the current guide.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("skip_intro"))
            {
                if (m_currentGuideTrigger != null)
                {
                    if (m_currentGuideTrigger is SceneCameraTriggerPoint)
                    {
                        TriggerManager.instance.skipTrigger(m_currentGuideTrigger as SceneCameraTriggerPoint, true);
                    }
                    else
                    {
                        IPlayer tmpPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                        TriggerManager.instance.skipTriggerWith(m_currentGuideTrigger, tmpPlayer.getFighter(), true);
                    }
                }
                if (m_currentDisplay != null && m_currentDisplay is GuideIntro)
                {
                    (m_currentDisplay as GuideIntro).stopDisplay();
                }
            }
            else if (wrapper.buttonKey.Equals("skip_cg"))
            {
                CGScene.skipNext = true;
                m_view.hideSkip(this, "skip_cg");
                m_view.subtitle.clearText();
                m_view.subtitle.hide();
            }
            else if (wrapper.buttonKey.Equals("skip_talk"))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().trySkipCurrentGuide();
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }
        #endregion
        #region IPromptEventListener implement
        /// <summary>
        /// For the "toolong" prompt, Ok skips the guide and ends waiting, while any other answer
        /// restarts the wait start time. For any other param, only Ok acts.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (param != null && param is string)
            {
                string tmp = (string)param;
                if (tmp.Equals("toolong"))
                {
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {
                        ApplicationControllerCenter.getInstance().guideApplicationcontroller().trySkipCurrentGuide();
                        onGuideWaitSkipEnd(string.Empty);
                    }
                    else
                    {
                        m_currentWaitSkipStartTime = Time.time;
                    }
                    return;
                }
            }
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().trySkipCurrentGuide();
                onGuideWaitSkipEnd(string.Empty);
            }
        }
        #endregion
        //try to skip desc
        protected void listen()
        {
            // m_listening keeps the mediator registered with GlobalTimer at most once.
            if (m_listening)
            {
                return;
            }
            m_listening = true;
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        }
        protected void unlisten()
        {
            if (!m_listening)
            {
                return;
            }
            m_listening = false;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }
        #region IGlobalTImerLocalListener implement
        /// <summary>
        /// While waiting on "skip_intro", every mouse-up shows the skip_intro button. For other
        /// keys, two mouse-downs within 0.35 seconds open an Ok/Cancel prompt. Example: downs at
        /// 10.0 and 10.3 give 0.3, so the prompt shows; downs at 10.0 and 10.5 give 0.5, so nothing
        /// shows. The click time resets after either pair. When waiting has ended, the next tick
        /// unregisters.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            if (m_waitingSkip)
            {
                if (m_currentWaitSkipKey.Equals("skip_intro"))
                {
                    //并不阻止guide的显示，不影响下一次的显示
                    if(MouseState.instance.isMouseUpRightNow())
                    {
                        m_view.showSkip(this, "skip_intro");
                    }
                }
                else
                {
                    if (MouseState.instance.isMouseDownRightNow())
                    {
                        if (m_currentWaitSkipClickTime <= 0)
                        {
                            m_currentWaitSkipClickTime = Time.time;
                        }
                        else
                        {
                            float lastClickTime = m_currentWaitSkipClickTime;
                            m_currentWaitSkipClickTime = Time.time;
                            if (m_currentWaitSkipClickTime - lastClickTime <= 0.35f)
                            {
                                // The confirmation prompt, common string 2246, is opened only
                                // while PromptMediator.CurrentPrompt is not Max, and this mediator
                                // receives its answer in onPromptResponse.
                                if (PromptMediator.CurrentPrompt != PromptDefine.DisplayType.Max)
                                {
                                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                                        LanguageConfig.instance.getCommonString(2246), string.Empty, null,
                                        PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
                                }
                            }
                            m_currentWaitSkipClickTime = 0;
                        }
                    }
                }
            }
            else
            {
                unlisten();
            }
            return false;
        }
        #endregion
        //////////////////////////////////////
        private static Dictionary<string, int> cs;
        //////////////////////////////////////
        private GuideView m_view;
        /// <summary>
        /// Seconds read from const config 23 in doInitUIs; 0.05 by default.
        /// </summary>
        private float m_commonSpeed;
        /// <summary>
        /// Seconds from the second value of const config 23; 0.02 by default.
        /// </summary>
        private float m_fastSpeed;
        // 显示数据
        private GuideStepConfigData m_currentStep;
        /// <summary>
        /// Target of the current step; it holds this mediator's position callback until
        /// doClearGuideStepView detaches it.
        /// </summary>
        private GuideTarget m_currentTarget;
        /// <summary>
        /// Set by onGuideStart and onGuideTriggerStart, reset to None by doClearGuideStep and by
        /// onUITriggerStart when the view is missing.
        /// </summary>
        private GuildeType m_currentGuideType;
        /// <summary>
        /// Display currently shown; tryShowGuideDisplay compares it with the new one to decide
        /// whether to hide the old display first.
        /// </summary>
        private IGuideDisplay m_currentDisplay;
        /// <summary>
        /// Trigger point started by doUpdateGuideTriggerStep; skip paths use it and
        /// onTriggerComplete clears it.
        /// </summary>
        private SceneTriggerPoint m_currentGuideTrigger;
        //多层黑幕和字幕
        private List<UITriggerConfigData> m_currentUITriggers;
        /// <summary>
        /// True when the last black-overlay trigger used reverse mode; non-forced clears close the
        /// overlay only then.
        /// </summary>
        private bool m_currentBlackReverse;
        /// <summary>
        /// True when the last border trigger was a hide; non-forced clears stop the border only
        /// then.
        /// </summary>
        private bool m_currentBorderReverse;
        /// <summary>
        /// System ids opened outside a city, waiting for processCachedSystemIds.
        /// </summary>
        private List<int> m_cachedSystemIds = new List<int>();
        /// <summary>
        /// Guards the one-time 555 trigger; re-armed by RESET_GAME_NOTI.
        /// </summary>
        protected bool m_firstEnterSceneMain = true;
        /// <summary>
        /// Guards the one-time key lock on the first type-1 scene load.
        /// </summary>
        protected bool m_firstEnterAnyCity = true;
        /// <summary>
        /// True while that key lock is held, until GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1 releases
        /// it.
        /// </summary>
        protected bool m_firstEnterAnyCityLock = false;
        /// <summary>
        /// Key of the skip currently on offer; empty when none.
        /// </summary>
        private string m_currentWaitSkipKey = string.Empty;
        // 控制变量
        private Vector3 m_cachePixelPos = new Vector3();
        /// <summary>
        /// Last drawn function-mask size, paired with m_cachePixelPos, so unchanged positions skip
        /// redrawing.
        /// </summary>
        private Vector2 m_cachedPixelSize = Vector2.zero;
        /// <summary>
        /// RoleData kept between MULTI_ROLE_SECTION_CHANGE_START and MRSCE.
        /// </summary>
        private RoleData m_currentMultiRoleData;
        ////////////////
        private bool m_listening = false;
        /// <summary>
        /// True between onGuideWaitSkipStart and onGuideWaitSkipEnd; the timer tick unregisters
        /// once it is false.
        /// </summary>
        private bool m_waitingSkip = false;
        /// <summary>
        /// Time.time when skip waiting began; a declined "toolong" prompt resets it.
        /// </summary>
        private float m_currentWaitSkipStartTime = 0;
        /// <summary>
        /// Time of the first click of a pending pair; 0 means no click is pending.
        /// </summary>
        private float m_currentWaitSkipClickTime = 0;
    }
}
