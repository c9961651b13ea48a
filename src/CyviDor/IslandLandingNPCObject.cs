/*
 * Moves players onto and off an island through this NPC, driving both trips through the same two
 * stages. landing and leave skip non-player roles. For the local player they set a re-entry flag,
 * send notifications and, when an animated action will play, lock input. Then they either start a
 * trigger action or finish at once. onActionCompleted routes a finished action back to
 * onLandingComplete or onLeaveComplete, which call onLandingAllComplete or onLeaveAllComplete. For
 * the local player, those may start a camera trigger whose end callback unlocks input and runs the
 * island guide. Guide entries sit in static lists shared by every instance and are filled once
 * from config table 108.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
    public class IslandLandingNPCObject : SceneNPCObject, IFightActionEventListener
    {
        /// <summary>
        /// Returned by getLandingIndex, compared with the local player's landing index in
        /// canBeTriggered and leave, and packed into the LANDING_ISLAND_DO value.
        /// </summary>
        public int configLandingIndex = 0;
        
        /// <summary>
        /// End point of the landing trigger action, camera target when no completion trigger
        /// exists, and the spot the player and followers are placed at when no action plays.
        /// </summary>
        public Transform landingBorn;
        /// <summary>
        /// Moved on every animated leave to the boat position plus half the boat height, then used
        /// as the leave trigger's end transform.
        /// </summary>
        public Transform landingLeave;

        public int maxLanding;

        public SceneActionTriggerPoint landingTrigger;
        public SceneActionTriggerPoint leaveTrigger;

        /// <summary>
        /// When set, these are started after arrival and their end callback finishes the trip; when
        /// null, the end callback runs at once and landing or leave starts the camera follow
        /// itself.
        /// </summary>
        public SceneCameraTriggerPoint landingCompleteTrigger;
        public SceneCameraTriggerPoint leaveCompleteTrigger;
		public bool autoLandingSpot = false;
        public bool mainLandingSpot = false;

        /// <summary>
        /// Filled only by setNPCState with state 0; the player gets it through setLandingId when a
        /// landing completes.
        /// </summary>
        private int m_landingId = 0;
        /// <summary>
        /// Local-player re-entry guards: set before anything else in landing or leave and cleared
        /// at the end of the matching AllComplete method, so a repeat call before completion
        /// returns early.
        /// </summary>
        private bool m_hostLanding = false;
        private bool m_hostLeaving = false;

        /// <summary>
        /// Runs its body when forced or when the object is not yet movable, making it and both
        /// areas movable; m_initChanged records that it had been immovable, and each such change
        /// bumps m_initChangeCount.
        /// </summary>
        protected override void doChildInitialize(bool forced = false)
        {
            base.doChildInitialize(forced);

            if (forced || !movable)
            {
                m_initChanged = !movable;
                movable = true;

                if (enterArea != null)
                {
                    enterArea.movable = true;
                    enterArea.updateMovable(forced);
                }
                // A leave area that is the same object as the enter area is skipped so it is not
                // updated twice.
                if (leaveArea != null && leaveArea != enterArea)
                {
                    leaveArea.movable = true;
                    leaveArea.updateMovable(forced);
                }
                if (m_initChanged)
                {
                    m_initChangeCount++;
                }
            }
        }

        protected override void onAwakeInner()
        {
            // Set before the base runs so the base awake logic already sees the object as movable.
            movable = true;
            base.onAwakeInner();
        }

        public override void setNPCState(int state, object param)
        {
            base.setNPCState(state, param);

            // State 0 carries the landing id as a boxed int in param; the cast throws if param is
            // null or another type.
            if (state == 0)
            {
                m_landingId = (int)param;
            }
        }

        public int getLandingId()
        {
            return m_landingId;
        }

        public int getLandingIndex()
        {
            return configLandingIndex;
        }

        /// <summary>
        /// While the local player is landed, meaning the landing id is nonzero, only the NPC whose
        /// index matches the player's can trigger; otherwise the base decides.
        /// </summary>
        protected override bool canBeTriggered()
        {
            // 已登岛的时候，只允许走向当前岛
            if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() != 0)
            {
                return (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingIndex() == getLandingIndex());
            }

            return base.canBeTriggered();
        }

        public bool canLanding(IPlayer player)
        {
            return isInEnterArea(player.getFighter());
        }

        public bool canLeave(IPlayer player)
        {
            return isInEnterArea(player.getFighter());
        }

        public void landing(IPlayer player, bool skipAction = false, bool forced = false)
        {
            // 非玩家类型的角色不允许登岛（跟随的角色）
            if (player.getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER)
            {
                return;
            }

            // Only the local player goes through the guard, notifications and input lock; other
            // players go straight to positioning.
            if (player.getRoleData().uniqueID == GameCommonInfo.MY_UID)
            {
                if (m_hostLanding)
                {
                    return;
                }
                m_hostLanding = true;

                // Packs both values into one int, e.g. landing id 3 and index 2 give 3 * 1000 + 2
                // = 3002.
                int index = getLandingId() * 1000 + getLandingIndex();
                ApplicationFacade.getInstance().SendNotification("LANDING_ISLAND_DO", index);
                ApplicationFacade.getInstance().SendNotification("LANDING_START", getLandingId());
                if (!skipAction)
                {
                    // Input is locked only when an animated action will play, and it is unlocked
                    // again in onLandingCompleteTriggerEnd.
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LANDING_NOW, true);
                    ApplicationFacade.getInstance().SendNotification("LANDING_LOCK", getLandingId());
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                    UIRootWrapper.instance.disableGlobalEvent(this);
                    player.flagLandingAction(true);
                }
            }

            // Without the action, the player is placed at its stored landing position if that lies
            // inside the enter area, otherwise at this NPC's position.
            if (skipAction)
            {
                Vector3 p = player.getLandingPosition();
                if (!enterArea.containsPoint(p.x, p.z))
                {
                    player.setPosition3Directly(getPosition(), 0, true);
                }
                else
                {
                    player.setPosition3Directly(p, 0, true);
                }
            }

            // Landing is activated at half the player height above its position.
            Vector3 playerPos = player.getPosition3() + new Vector3(0, player.getPlayerHeight() * 0.5f, 0);
            player.activeLanding(playerPos);

            if (!skipAction && landingTrigger != null)
            {
                // The camera is started here only when no completion trigger will take over the
                // camera later.
                if (player.getRoleData().uniqueID == GameCommonInfo.MY_UID && landingCompleteTrigger == null)
                {
					HostCameraBase cameraBase = Camera.main.GetComponent<HostCameraBase>();
					if (cameraBase != null)
					{
						cameraBase.startFollowStateBack(landingBorn.transform.position);
					}
                }

                // 设置当前触发点的结束坐标
                landingTrigger.config.endTransform = landingBorn;
                // The result comes back through onActionCompleted once this trigger point's action
                // finishes.
                player.doLandingAction(landingTrigger, this, true);
            }
            else
            {
                // The behaviour id depends on whether the player is in a copy; with no action,
                // completion runs at once.
                player.playBehavior(player.isInCopy() ? 1 : 7, true);
                if (landingBorn != null)
                {
                    player.setPosition3Directly(landingBorn.position, 0, true);
                    player.setFollowsInitPosition(landingBorn.position);
                }
                onLandingAllComplete(player, skipAction);
            }
        }

        public void leave(IPlayer player, bool skipAction = false, bool forced = false)
        {
            // 非玩家类型的角色不允许登岛（跟随的角色）
            if (player.getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER)
            {
                return;
            }

            // Local-player checks run in order: the fairy story state, then the index match unless
            // forced, then the re-entry flag.
            if (player.getRoleData().uniqueID == GameCommonInfo.MY_UID)
            {
                
                //神仙指路临时屏蔽
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_FAIRY_ON))
                {
                    return;
                }
                
                if (!forced)
                {
                    if (getLandingIndex() != ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingIndex())
                    {
                        return;
                    }
                }

                if (m_hostLeaving)
                {
                    return;
                }
                m_hostLeaving = true;

                // Sending 0 instead of a packed landing value marks the island as left.
                ApplicationFacade.getInstance().SendNotification("LANDING_ISLAND_DO", 0);
                ApplicationFacade.getInstance().SendNotification("UNLANDING_START", getLandingId());
                if (!skipAction)
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.UNLANDING_NOW, true);
                    ApplicationFacade.getInstance().SendNotification("LANDING_LOCK", getLandingId());
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                    UIRootWrapper.instance.disableGlobalEvent(this);
                    player.flagLandingAction(true);
                }
            }
            
            if (!skipAction && leaveTrigger != null)
            {
                if (player.getRoleData().uniqueID == GameCommonInfo.MY_UID && leaveCompleteTrigger == null)
                {
                    HostCameraBase cameraBase = Camera.main.GetComponent<HostCameraBase>();
                    if (cameraBase != null)
                    {
                        cameraBase.startFollowStateReady(player.getBoatVisualObject().transform.eulerAngles, player.getBoatPosition3());
                    }
                }

                // 设置当前触发点的结束坐标
                Vector3 playerPos = player.getBoatPosition3() + new Vector3(0, player.getBoatHeight() * 0.5f, 0);
                landingLeave.position = playerPos;
                leaveTrigger.config.endTransform = landingLeave;
                player.doLandingAction(leaveTrigger, this, false);
            }
            else
            {
                onLeaveAllComplete(player, skipAction);
            }
        }

        /// <summary>
        /// Called from onActionCompleted with the action's "landing" object; only a main player
        /// finishes the landing.
        /// </summary>
        protected void onLandingComplete(SceneTriggerPoint point, object paramMain, object paramExtra)
        {
            IPlayer playerMain = paramMain as IPlayer;
            IPlayer playerExtra = paramExtra as IPlayer;

            if (playerMain != null)
            {
                onLandingAllComplete(playerMain, false);
            }
        }

        /// <summary>
        /// Records this island on the player and shows followers; for the local player it switches
        /// island mode and either starts the completion trigger or finishes at once.
        /// </summary>
        protected void onLandingAllComplete(IPlayer playerMain, bool skipAction = false)
        {
            playerMain.showFollows(true, true);
            playerMain.setLandingId(getLandingId(), getLandingIndex());

            if (playerMain.getRoleData().uniqueID == GameCommonInfo.MY_UID)
            {
				// The second argument is true unless skipAction is set and a completion trigger
				// exists.
				ApplicationControllerCenter.getInstance().terrainApplicationController().switchIslandMode(true, skipAction ? landingCompleteTrigger == null : true);
                if (!skipAction)
                {
                    playerMain.flagLandingAction(false);
                    if (landingCompleteTrigger != null)
                    {
                        // Trigger type 9 is passed as it stands; onLandingCompleteTriggerEnd runs
                        // when the trigger ends.
                        TriggerManager.instance.startTrigger(9, landingCompleteTrigger, onLandingCompleteTriggerEnd);
                    }
                    else
                    {
                        onLandingCompleteTriggerEnd(null, null);
                    }
                }
                else
                {
					// The skip path runs no end callback, so it shows the control panel and
					// processes the guide itself.
					if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(110))
					{
						GameFunction.showMediator("CONTROL_PANEL_MEDIATOR");
					}
					processLandingIslandGuide(getLandingId());
                }
            }

            // Cleared for every player, which also ends the local player's landing guard.
            m_hostLanding = false;
        }

        /// <summary>
        /// Reverses the landing lock: restores key control and global events, sends unlock and
        /// completion notifications, clears LANDING_NOW and runs the landing guide.
        /// </summary>
        protected void onLandingCompleteTriggerEnd(SceneTriggerPoint point, object param)
        {
			if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(110))
			{
				GameFunction.showMediator("CONTROL_PANEL_MEDIATOR");
			}
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
            UIRootWrapper.instance.enableGlobalEvent(this);
			ApplicationFacade.getInstance().SendNotification("LANDING_UNLOCK", getLandingId());
            ApplicationFacade.getInstance().SendNotification("LANDING_COMPLETE", this);
            ApplicationFacade.getInstance().SendNotification("PLAYER_LANDING_END");
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LANDING_NOW, false);
			processLandingIslandGuide(getLandingId());
        }

        /// <summary>
        /// The extra player is deactivated with true before the main player finishes leaving.
        /// </summary>
        protected void onLeaveComplete(SceneTriggerPoint point, object paramMain, object paramExtra)
        {
            IPlayer playerMain = paramMain as IPlayer;
            IPlayer playerExtra = paramExtra as IPlayer;

            if (playerExtra != null)
            {
                playerExtra.deactiveLanding(true);
            }

            if (playerMain != null)
            {
                onLeaveAllComplete(playerMain, false);
            }
        }

        /// <summary>
        /// Resets the player to landing id 0 and index -1, the values canBeTriggered reads as not
        /// landed.
        /// </summary>
        protected void onLeaveAllComplete(IPlayer playerMain, bool skipAction = false)
        {
            playerMain.setLandingId(0, -1);
            playerMain.deactiveLanding(false);

            if (playerMain.getRoleData().uniqueID == GameCommonInfo.MY_UID)
            {
                // Here the second argument is true when skipping, otherwise only when no
                // completion trigger exists.
                ApplicationControllerCenter.getInstance().terrainApplicationController().switchIslandMode(false, skipAction ? true : leaveCompleteTrigger == null);
                if (!skipAction)
                {
                    playerMain.flagLandingAction(false);
                    if (leaveCompleteTrigger != null)
                    {
                        TriggerManager.instance.startTrigger(9, leaveCompleteTrigger, onLeaveCompleteTriggerEnd);
                    }
                    else
                    {
                        onLeaveCompleteTriggerEnd(null, null);
                    }
                }
                else
                {
                    processLeaveIslandGuide(getLandingId());
                }
            }

            m_hostLeaving = false;
        }

        /// <summary>
        /// Mirrors onLandingCompleteTriggerEnd for leaving, except the control panel is hidden
        /// rather than shown.
        /// </summary>
        protected void onLeaveCompleteTriggerEnd(SceneTriggerPoint point, object param)
        {
			if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(110))
			{
				GameFunction.hideMediator("CONTROL_PANEL_MEDIATOR");
			}
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
            UIRootWrapper.instance.enableGlobalEvent(this);
			ApplicationFacade.getInstance().SendNotification("LANDING_UNLOCK", getLandingId());
            ApplicationFacade.getInstance().SendNotification("UNLANDING_COMPLETE", this);
            ApplicationFacade.getInstance().SendNotification("PLAYER_UNLANDING_END");
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.UNLANDING_NOW, false);
            processLeaveIslandGuide(getLandingId());
        }

        /// <summary>
        /// Picks the normal prompt type while the player's data reports boat movement, otherwise
        /// the reverse type.
        /// </summary>
        protected override int getPromptType(NPCConfigData npcConfig, IFightPlayer player)
        {
            if (PlayerDataMediator.isBoatMove(player.getPlayerDataMediator()))
            {
                return npcConfig.getNpcPromptType();
            }
            else
            {
                return npcConfig.getNpcPromptTypeReverse();
            }
        }

        /// <summary>
        /// Reports that no update is needed, whatever the base would return.
        /// </summary>
        protected override bool checkNeedUpdate()
        {
            return false;
        }

        /// <summary>
        /// Static, so all instances share one pair of lists, filled by initGuideTriggerConfigData.
        /// </summary>
        public static List<GuideTriggerConfigData> ms_landingIslandGuideList;
        public static List<GuideTriggerConfigData> ms_leaveIslandGuideList;
        public static bool ms_hasInitGuide = false;
        /// <summary>
        /// Fills the lists only once per process; entries that are not GuideTriggerConfigData are
        /// skipped, only types 600 and 601 are kept, and a null table leaves both lists empty.
        /// </summary>
        public static void initGuideTriggerConfigData()
        {
            if(!ms_hasInitGuide)
            {
                ms_hasInitGuide = true;
                ms_landingIslandGuideList = new List<GuideTriggerConfigData>();
                ms_leaveIslandGuideList = new List<GuideTriggerConfigData>();
                Dictionary<int, BaseConfigData> guideTriConfigs = ConfigDataManagerCenter.getInstance().getDataArray(108);
                if(guideTriConfigs != null)
                {
                    GuideTriggerConfigData gt = null;
                    foreach(int key in guideTriConfigs.Keys)
                    {
                        gt = guideTriConfigs[key] as GuideTriggerConfigData;
                        if(gt == null)
                        {
                            continue;
                        }
                        if(gt.getType() == 600)
                        {
                            ms_landingIslandGuideList.Add(gt);
                        }else if(gt.getType() == 601)
                        {
                            ms_leaveIslandGuideList.Add(gt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Activates the first entry whose first int value equals the island id and whose
        /// conditions pass, then stops and returns true; returns false if none match.
        /// </summary>
        protected static bool processIslandGuideInner(int islandID, List<GuideTriggerConfigData> list)
        {
            int cnt = list.Count;
            for(int i = 0 ; i < cnt ; i ++)
            {
                GuideTriggerConfigData gt = list[i];
                if(gt.getIntValue1() == islandID && ApplicationControllerCenter.getInstance().guideApplicationcontroller().judgeGuideConditions(gt))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(gt.getGuideId(), false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both public helpers initialise the lists first, so they work before any other call has
        /// filled them.
        /// </summary>
        public static bool processLandingIslandGuide(int islandID)
        {
            initGuideTriggerConfigData();
            return processIslandGuideInner(islandID, ms_landingIslandGuideList);
        }

        public static bool processLeaveIslandGuide(int islandID)
        {
            initGuideTriggerConfigData();
            return processIslandGuideInner(islandID, ms_leaveIslandGuideList);
        }

        /// <summary>
        /// Non-player roles get their follow AI unlocked, then the finished action is routed by the
        /// trigger point it ran on.
        /// </summary>
        public void onActionCompleted(IFightPlayer player, IFightAction action = null)
        {
            if (action is DoBehaviorAction)
            {
                if (player.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
                {
                    CityFollowAI ai = player.getPlayerSprite().getVisualObject().GetComponent<CityFollowAI>();
                    if (ai != null)
                    {
                        ai.UnLockAI();
                    }
                }

                DoBehaviorAction dba = action as DoBehaviorAction;

                // The leave trigger is checked first, so a point used for both directions is
                // treated as leaving.
                if (dba.point.Equals(leaveTrigger))
                {
                    onLeaveComplete(dba.point, dba.getUserObject("landing"), dba.getUserObject("landing_ex"));
                }
                else if (dba.point.Equals(landingTrigger))
                {
                    onLandingComplete(dba.point, dba.getUserObject("landing"), dba.getUserObject("landing_ex"));
                }
            }
        }
    }
}
