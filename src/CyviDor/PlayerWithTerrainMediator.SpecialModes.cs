/*
 * Runs three special scene modes on shared operator state: an expedition gate flow, a ranked room
 * display, and secret-copy entry with a route back to a city or sea. In the expedition flow each
 * step hides the entry and control UI, starts a show, and the matching onCallback handler starts
 * the next step. The flow runs from the building show, to the NPC show animation, and then to the
 * fight trigger. Opening the box and clicking the award together lead to the pass show and then to
 * preparing the next gate. The room flow runs in this order: the rooms go down, their completion
 * caches fresh PK data and rebuilds my room and five opponent rooms, and the rooms come up, after
 * which the UI and the NPC AI are enabled. m_expeditionOperator, m_boatRoomOperator and
 * m_secretOperator hold all state between these steps, so the handlers only read and set flags on
 * them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using com.bridano.v2.copy;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator, ITerrainApplicationControllerEventListener, IGlobalTimerLocalListener, IGlobalTimerSyncListener
    {
        
		#region 特殊模式中的实用工具方法

		
        #region 资源运镖


        #endregion
        #region 原野除恶


        #endregion
        #region 密室

        #endregion
        #endregion
        #region 原野除恶
        #region 原野除恶流程节点

        /// <summary>
        /// Builds the dummy opponent only when npcObject is still null, gateStatus is 0, passConfig
        /// has an npcPosition and targetCharID is positive; in any other case it does nothing.
        /// Repeated calls therefore never create a second NPC, and the other handlers use a null
        /// npcObject to mean "no opponent". The role comes entirely from the operator's target*
        /// fields, not from a live player.
        /// </summary>
        protected void initExpeditionNPCObject()
        {
            if (m_expeditionOperator.npcObject == null)
            {
                if (m_expeditionOperator.gateStatus == 0)
                {
                    if (m_expeditionOperator.passConfig && m_expeditionOperator.passConfig.npcPosition != null)
                    {
                        if (m_expeditionOperator.targetCharID > 0)
                        {
                            #region new DoctorXNPCObject

                            // The NPC stands at npcPosition and is parented under that point's
                            // parent; the pet location is set only when the config has one.
                            DoctorXNPCObject npcObj = new DoctorXNPCObject();
                            npcObj.npcLoc = m_expeditionOperator.passConfig.npcPosition.transform;
                            if (null != m_expeditionOperator.passConfig.npcPetPosition)
                            {
                                npcObj.petLoc = m_expeditionOperator.passConfig.npcPetPosition.transform;
                            }

                            RoleData npcRole = new RoleData(RoleData.RoleType.TYPE_DUMMY, null);
                            //这里取新的数据
                            npcRole.uniqueID = m_expeditionOperator.targetCharID;
                            npcRole.setName(m_expeditionOperator.targetName);
                            npcRole.setLevel(m_expeditionOperator.targetLevel);
                            npcRole.setConfigID(m_expeditionOperator.targetCareer);
                            npcRole.setConfigData(ConfigDataManagerCenter.getInstance().getData(2, m_expeditionOperator.targetCareer) as RoleConfigData);
                            npcRole.weaponid = (m_expeditionOperator.targetWeaponID);
                            npcRole.setAvatarList(m_expeditionOperator.targetAvatars);
                            npcRole.setSubType(CopyItemConfig.ItemSubType.TYPE_GODDESS);
                            // Writes behavior 1 back into the shared passConfig, so setNPCPlayer,
                            // the idle-behavior replacement and the DoBehaviorAction below all
                            // receive the same id, overwriting whatever the config held.
                            m_expeditionOperator.passConfig.npcBehavior = 1;

                            npcObj.setNPCPlayer(npcRole, m_expeditionOperator.passConfig.npcPosition.transform.parent, m_expeditionOperator.passConfig.npcBehavior, null);
                            npcObj.getPlayer().getFighter().getPlayerDataMediator().setReplaceIdleBehavior(m_expeditionOperator.passConfig.npcBehavior);

                            // Starts the behavior right away rather than waiting for the idle
                            // cycle to pick it up.
                            DoBehaviorAction doThinkAction = new DoBehaviorAction();
                            doThinkAction.behaviorId = m_expeditionOperator.passConfig.npcBehavior;
                            npcObj.getPlayer().getFighter().doAction(doThinkAction);

                            // npcObject is assigned before the dissolve setup, so the instance is
                            // stored even when no scene building is present.
                            m_expeditionOperator.npcObject = npcObj;
                            // Only with a scene building is the slice texture taken and the NPC
                            // put into the dissolve state. Otherwise the NPC appears without that
                            // effect.
                            if (m_expeditionOperator.buildingConfigPair && m_expeditionOperator.buildingConfigPair.sceneBuilding)
                            {
                                m_expeditionOperator.targetPlayerSliceTexture = m_expeditionOperator.buildingConfigPair.sceneBuilding.getSliceTexture();
                                npcObj.change2DissolveState(m_expeditionOperator.targetPlayerSliceTexture);
                            }
                            // The NPC ends up active. prepare2ExpeditionNextGate deactivates it
                            // again right after creation, and
                            // onCallbackExpeditionShowSceneBuildingComplete reactivates it when
                            // the building show ends.
                            npcObj.activePlayer();
                            #endregion
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places the local player at the given point and faces it along the point's local Y
        /// rotation. The forward vector is Vector3.right turned about the up axis: y=0 faces +X and
        /// y=90 faces -Z. Because localEulerAngles is used, any rotation of the point's parent is
        /// ignored.
        /// </summary>
        protected void setMyPosition2ExpeditionPosition(Transform location)
        {
            IPlayer clientMe = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            clientMe.setInitPosition3(location.transform.position, true, false); 
            Vector3 rotation = location.localEulerAngles;
            Vector3 nextForward = Vector3.zero;
            nextForward = Quaternion.AngleAxis(rotation.y, Vector3.up) * Vector3.right;
            clientMe.turnRealDirection(nextForward);
        }

        /// <summary>
        /// Hides both the scene building and the battle building of every pair, skipping null
        /// slots. expeditionSceneConfig must already be set, because it is read without a check.
        /// </summary>
        protected void initExpeditionBuilidings()
        {
            for(int i=0,max=m_expeditionOperator.expeditionSceneConfig.buildingConfigPair.Count;i<max;i++)
            {
                ExpeditionBuildingConfigPair tmpPair = m_expeditionOperator.expeditionSceneConfig.buildingConfigPair[i];
                if (null != tmpPair.sceneBuilding)
                {
                    tmpPair.sceneBuilding.gameObject.SetActive(false);
                }
                if (null != tmpPair.battleBuilding)
                {
                    tmpPair.battleBuilding.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Fires trigger 9 with the config's initShowTime, and only when both the scene config and
        /// that field are present; otherwise no initial show starts.
        /// </summary>
        protected void initExpeditionTriggers()
        {
            if (m_expeditionOperator.expeditionSceneConfig != null)
            {
                if (m_expeditionOperator.expeditionSceneConfig.initShowTime)
                {
                    TriggerManager.instance.startTrigger(9, m_expeditionOperator.expeditionSceneConfig.initShowTime, null, null, false);
                }
            }
        }

        /// <summary>
        /// A negative targetCharID means there is no opponent, so the building show is skipped and
        /// the flow jumps to the final step, which restores the UI and enables the fight trigger. A
        /// targetCharID of 0 still shows the building, but initExpeditionNPCObject builds no NPC
        /// for 0, so onCallbackExpeditionShowSceneBuildingComplete takes its null-NPC shortcut to
        /// the same end.
        /// </summary>
        protected void showExpeditionSceneBuilding()
        {
            hideExpeditionUIs();
            if (m_expeditionOperator.targetCharID < 0)
            {
                onCallbackExpeditionShowPlayerComplete(null);
            }
            else
            {
                m_expeditionOperator.showSceneBuilding(false, onCallbackExpeditionShowSceneBuildingComplete);
            }
        }

        /// <summary>
        /// Shows the box (closed, or opened when isOpened is true) and brings the expedition UI
        /// back immediately, with no show in between.
        /// </summary>
        protected void initExpeditionBox(bool isOpened = false)
        {
            m_expeditionOperator.showExpeditionBox(true, isOpened);
            showExpeditionUIs();
        }

        /// <summary>
        /// The UI stays hidden until a later step calls showExpeditionUIs.
        /// </summary>
        protected void playExpeditionOpeningShow()
        {
            hideExpeditionUIs();
            m_expeditionOperator.playOpeningShow(false);
        }

        protected void playExpeditionEndingShow()
        {
            hideExpeditionUIs();
            m_expeditionOperator.playEndingShow(false);
        }

        /// <summary>
        /// Turns the enter trigger off before the show starts, then hides the UI.
        /// </summary>
        protected void playExpeditionEnterShow()
        {
            m_expeditionOperator.setEnterTriggerState(false);
            hideExpeditionUIs();
            m_expeditionOperator.playEnterShow();
        }

        /// <summary>
        /// The flag passed to the pass show is true for the same two cases (no opponent, or
        /// gateStatus 2) in which prepare2ExpeditionNextGate only restores the UI instead of
        /// building a new gate.
        /// </summary>
        protected void playExpeditionPassShow()
        {
            hideExpeditionUIs();
            m_expeditionOperator.playPassShow(m_expeditionOperator.targetCharID < 0 || m_expeditionOperator.gateStatus == 2);
        }

        /// <summary>
        /// Runs only when both the pass show has ended and the operator is in
        /// STATE_ALLREADY_NEXT_GATE; if either is missing, the call does nothing. Setting
        /// STATE_DATA_READY first makes a second call a no-op.
        /// </summary>
        protected void prepare2ExpeditionNextGate()
        {
            if (m_expeditionOperator.passShowOver && m_expeditionOperator.getState() == ExpeditionOperator.STATE_ALLREADY_NEXT_GATE)
            {
                m_expeditionOperator.setState(ExpeditionOperator.STATE_DATA_READY);
                // With no opponent (targetCharID < 0) or gateStatus 2 there is no next gate to set
                // up, so only the UI comes back.
                if (m_expeditionOperator.gateStatus == 2||m_expeditionOperator.targetCharID<0)
                {
                    showExpeditionUIs();
                }
                else
                {
                    // The order matters. Data is reset and cached before the passes and buildings
                    // are set up, and the opening show starts before the NPC is built.
                    // initExpeditionNPCObject builds only when npcObject is null, so a previous
                    // gate's NPC that survived the reset would be kept instead of replaced.
                    m_expeditionOperator.resetData();
                    cacheDoctorXData();
                    initAllExpeditionPass();
                    initExpeditionBuilidings();
                    playExpeditionOpeningShow();
                    initExpeditionNPCObject();
                    // Hides the freshly built NPC so it stays invisible until the building show
                    // completes and reactivates it.
                    if (m_expeditionOperator.npcObject != null )
                    {
                        m_expeditionOperator.npcObject.deactivePlayer();
                    }
                }
            }
        }
        #endregion
        #region 回调函数

        /// <summary>
        /// Two events share this handler: a non-null obj marks the box opened, and a null obj marks
        /// the award clicked. The pass show plays only once both flags are set, so the two can
        /// arrive in either order. For example, the first call with an object sets isBoxOpened and
        /// returns because isAwardClicked is false; the second call with null sets isAwardClicked
        /// and plays the show.
        /// </summary>
        protected void onCallbackExpeditionOpenBoxCompleted(object obj)
        {
            if (obj != null)
            {
                m_expeditionOperator.isBoxOpened = true;
            }
            else
            {
                m_expeditionOperator.isAwardClicked = true;
            }
            if (!m_expeditionOperator.isBoxOpened)
            {
                return;
            }
            if (!m_expeditionOperator.isAwardClicked)
            {
                return;
            }
            playExpeditionPassShow();
        }

        /// <summary>
        /// Deactivates the NPC first, then starts hiding the scene building. Its completion
        /// disables the building object and plays the ending show.
        /// </summary>
        protected void onCallbackExpeditionHidePlayerComplete(object obj)
        {
            if (m_expeditionOperator.npcObject!=null)
            {
                m_expeditionOperator.npcObject.deactivePlayer();
            }
            m_expeditionOperator.hideSceneBuilding(false, onCallbackExpeditionHideSceneBuilidingComplete);
        }

        /// <summary>
        /// Final step of the building or NPC show. It restores the UI, enables the fight trigger,
        /// shows the local player's followers, and turns the NPC's header info back on after it was
        /// hidden during the show animation.
        /// </summary>
        protected void onCallbackExpeditionShowPlayerComplete(object obj)
        {
            showExpeditionUIs();
            m_expeditionOperator.setFightTriggerState(true);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().showFollows(true, true);
            if (m_expeditionOperator.npcObject!=null && m_expeditionOperator.npcObject.getPlayer() != null )
            {
                m_expeditionOperator.npcObject.getPlayer().showHeaderInfo(true);
            }
        }

        /// <summary>
        /// Disables the scene building only after its hide animation has finished, then moves on to
        /// the ending show.
        /// </summary>
        protected void onCallbackExpeditionHideSceneBuilidingComplete(object obj)
        {
            if (null != m_expeditionOperator.buildingConfigPair && null != m_expeditionOperator.buildingConfigPair.sceneBuilding)
            {
                m_expeditionOperator.buildingConfigPair.sceneBuilding.gameObject.SetActive(false);
            }
            playExpeditionEndingShow();
        }

        /// <summary>
        /// Activates the NPC, then runs its show animation with
        /// onCallbackExpeditionShowPlayerComplete as the completion. Header info stays hidden until
        /// that completion turns it back on.
        /// </summary>
        protected void onCallbackExpeditionShowSceneBuildingComplete(object obj)
        {
            // When no npcObject was created, the flow goes straight to the completed state.
            if (m_expeditionOperator.npcObject == null)
            {
                onCallbackExpeditionShowPlayerComplete(null);
                return;
            }
            // The NPC must be active before doObjectsShowAnimation runs, because the animation
            // plays on the NPC's objects.
            m_expeditionOperator.npcObject.activePlayer();
            m_expeditionOperator.npcObject.doObjectsShowAnimation(onCallbackExpeditionShowPlayerComplete);
            if (m_expeditionOperator.npcObject.getPlayer()!=null)
            {
                m_expeditionOperator.npcObject.getPlayer().showHeaderInfo(false);
            }
        }

        /// <summary>
        /// The opening show, the enter show and the first-time show all continue into the same
        /// building-show step.
        /// </summary>
        protected void onCallbackExpeditionOpeningShowComplete(SceneTriggerPoint point, object param)
        {
            showExpeditionSceneBuilding();
        }

        /// <summary>
        /// Announces that the expedition box should be shown, then restores the UI the ending show
        /// had hidden.
        /// </summary>
        protected void onCallbackExpeditionEndingShowComplete(SceneTriggerPoint point, object param)
        {
            sendNotification("PLAY_SHOW_EXPEDITION_BOX", null, string.Empty);
            showExpeditionUIs();
        }

        protected void onCallbackExpeditionEnterShowComplete(SceneTriggerPoint point, object param)
        {
            showExpeditionSceneBuilding();
        }

        /// <summary>
        /// Sets passShowOver first, because prepare2ExpeditionNextGate requires it before doing any
        /// work.
        /// </summary>
        protected void onCallbackExpeditionPassShowComplete(SceneTriggerPoint point, object param)
        {
            m_expeditionOperator.passShowOver = true;
            prepare2ExpeditionNextGate();
        }

        protected void onCallbackFirstTimeShow(SceneTriggerPoint point, object param)
        {
            showExpeditionSceneBuilding();
        }
        #endregion
        #region 其他操作
        /// <summary>
        /// The two mediators hidden here are the same two that showExpeditionUIs brings back, so
        /// every hide in the flow has a matching show.
        /// </summary>
        protected void hideExpeditionUIs()
        {
            GameFunction.hideMediator("EXPEDITION_ENTRY_MEDIATOR");
            GameFunction.hideMediator("CONTROL_PANEL_MEDIATOR");
        }

        protected void showExpeditionUIs()
        {
            GameFunction.showMediator("EXPEDITION_ENTRY_MEDIATOR");
            GameFunction.showMediator("CONTROL_PANEL_MEDIATOR");
        }
        #endregion
        #endregion

        #region 资源运镖
        #region 流程节点
        /// <summary>
        /// Refreshes the room data from the PK proxy. myInfo is copied field by field, and its
        /// avatar list is cleared and refilled element by element, so it keeps its own list instead
        /// of sharing the proxy's. othersInfo and topInfo are cleared first so repeated calls don't
        /// duplicate entries. processDownRoomsAnimation compares this cached rank with the proxy's
        /// current rank.
        /// </summary>
        protected void cacheBoatRoomData()
        {
            m_boatRoomOperator.othersInfo.Clear();
            m_boatRoomOperator.topInfo.Clear();

            // Assumes the proxy always returns my info; every field below is read from it without
            // a check.
            ClientPKMatchPlayerInfo myInfo = PkMatchProxy.getMyPKInfoHelper();
            m_boatRoomOperator.myInfo.playerid = myInfo.playerid;
            m_boatRoomOperator.myInfo.playertype = myInfo.playertype;
            m_boatRoomOperator.myInfo.rank = myInfo.rank;
            m_boatRoomOperator.myInfo.conwincount = myInfo.conwincount;
            m_boatRoomOperator.myInfo.career = myInfo.career;
            m_boatRoomOperator.myInfo.level = myInfo.level;
            m_boatRoomOperator.myInfo.viplevel = myInfo.viplevel;
            m_boatRoomOperator.myInfo.power = myInfo.power;
            m_boatRoomOperator.myInfo.histscore = myInfo.histscore;
            m_boatRoomOperator.myInfo.petid = myInfo.petid;
            m_boatRoomOperator.myInfo.weaponid = myInfo.weaponid;
            m_boatRoomOperator.myInfo.avatarids.Clear();
            List<int> avatars = myInfo.avatarids;
            foreach (int t in avatars)
            {
                m_boatRoomOperator.myInfo.avatarids.Add(t);
            }
            m_boatRoomOperator.othersInfo.AddRange(PkMatchProxy.getOthersPKInfoHelper());
            // Only othersInfo is reversed, after it is filled; topInfo keeps the proxy's order.
            // For example, [a, b, c] becomes [c, b, a].
            m_boatRoomOperator.othersInfo.Reverse();
            m_boatRoomOperator.topInfo.AddRange(PkMatchProxy.getTopPKInfoHelper());

            //按照时间倒序生成列表，最对边上面就是最近的一个PK对手了
        }

        /// <summary>
        /// Hides the template rooms on both sides. With start != 0, left room 0 is left as it is,
        /// so my room stays visible while it was not taken down. For example, with start = 1 and
        /// four rooms, left rooms 1–3 and right rooms 0–3 are hidden. The loop bound comes from
        /// leftRooms, so rightRooms needs at least as many entries.
        /// </summary>
        protected void initAllRooms(int start = 0)
        {
            int _roomMax = m_boatRoomOperator.buildingConfig.leftRooms.Count;
            for (int i = 0; i < _roomMax; i++)
            {
                if (i == 0)
                {
                    if (start == 0)
                    {
                        m_boatRoomOperator.buildingConfig.leftRooms[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_boatRoomOperator.buildingConfig.leftRooms[i].gameObject.SetActive(false);
                }
                m_boatRoomOperator.buildingConfig.rightRooms[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Optionally builds my room on left hook 0 and labels it with my rank and my live PK power
        /// (not the cached myInfo.power), then optionally moves the player. The room index is the
        /// config room sequence for my rank minus one. getRoomCellBySeq falls back to room 0 when
        /// that index is out of range.
        /// </summary>
        protected void initMyBoatRoomData(bool isNewData = true, bool needSetMyPosition = true, bool initMyRoom = true)
        {
            ClientPKMatchPlayerInfo myInfo = m_boatRoomOperator.myInfo;
            BoatRoomCellConfig tmpRoom = null;

            if (initMyRoom)
            {
                int index = -1;
                index = ConfigDataManagerCenter.getPKRoomSeqByRank(myInfo.rank) - 1;
                tmpRoom = getRoomCellBySeq(index, m_boatRoomOperator.buildingConfig);
                iniBoatRoomCell(tmpRoom, m_boatRoomOperator.buildingConfig.leftRoomHookPoint[0]);
                int power = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getPKPower();
                initBoatRoomLabel(myInfo.rank, power, m_boatRoomOperator.buildingConfig.leftRoomLabels[0]);
            }
            // New data or a scene reset moves the player to the room's born point. The exception
            // is later entries (enterCount > 1) when no room was built: then a scene position
            // lookup is used, and the player stays put if it finds nothing. The born-point
            // branches read tmpRoom, which is set only when initMyRoom is true.
            if (isNewData || m_boatRoomOperator.isResetScene)
            {
                //第一次进入场景
                if (needSetMyPosition)
                {
                    if (isNewData && m_boatRoomOperator.enterCount > 1)
                    {
                        if (!initMyRoom)
                        {
                            // Vector3.zero is the "not found" value. If getScenePosition leaves
                            // the vector unchanged, the player is not moved here.
                            Vector3 findedLocation = Vector3.zero;
                            getScenePosition(ref findedLocation, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(), 7, 1);
                            if (findedLocation != Vector3.zero)
                            {
                                ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setInitPosition3(findedLocation, true, false);
                            }
                        }
                        else
                        {
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setInitPosition3(tmpRoom.bornPosition.transform.position, true, false);
                            Vector3 rotation = tmpRoom.bornPosition.localEulerAngles;
                            Vector3 nextForward = Vector3.zero;
                            nextForward = Quaternion.AngleAxis(rotation.y, Vector3.up) * Vector3.right;
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().turnRealDirection(nextForward);
                        }
                    }
                    else
                    {
                        // Same placement as setMyPosition2ExpeditionPosition: born-point position,
                        // facing Vector3.right turned by the point's local Y angle.
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setInitPosition3(tmpRoom.bornPosition.transform.position, true, false);
                        Vector3 rotation = tmpRoom.bornPosition.localEulerAngles;
                        Vector3 nextForward = Vector3.zero;
                        nextForward = Quaternion.AngleAxis(rotation.y, Vector3.up) * Vector3.right;
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().turnRealDirection(nextForward);
                    }
                }
            }
            else
            {
                if (needSetMyPosition)
                {
                    //在boat上改名字，头像等的时候的位置不变
                    Vector3 findedLocation = Vector3.zero;
                    getScenePosition(ref findedLocation, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(), 7, 1);
                    if (findedLocation != Vector3.zero)
                    {
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setInitPosition3(findedLocation, true, false);
                    }
                    else
                    {
                        // Fallback for when the scene lookup finds no point: the fixed
                        // myRankChangeBorn point and its facing are used instead.
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setInitPosition3(m_boatRoomOperator.buildingConfig.myRankChangeBorn.transform.position, true, false);
                        Vector3 rotation = m_boatRoomOperator.buildingConfig.myRankChangeBorn.localEulerAngles;
                        Vector3 nextForward = Vector3.zero;
                        nextForward = Quaternion.AngleAxis(rotation.y, Vector3.up) * Vector3.right;
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().turnRealDirection(nextForward);
                    }
                }

            }
        }

        /// <summary>
        /// Shows five opponents taken from a copy of topInfo, so removing my own entry does not
        /// change the operator's list. The copy must hold at least five entries after that removal.
        /// Left hook 0 belongs to my room, so opponents use right hooks 0–2 and left hooks 1–2.
        /// </summary>
        protected void initOthersBoatRoomData()
        {
            List<ClientPKMatchPlayerInfo> _otherInfos = m_boatRoomOperator.othersInfo;//全局的PK内容，从局部复制，因为局部内容要有变化
            List<ClientPKMatchPlayerInfo> _otherShowInfos = new List<ClientPKMatchPlayerInfo>();
            _otherShowInfos.AddRange(m_boatRoomOperator.topInfo);

            BoatRoomCellConfig tmpRoom = null;
            int index = -1;//index of room
            int dataIndex = 0;//遍历数据
            int rankIndex = 0;//几名用来计算房间号
            int hookIndex = 1;//挂点,对应instance中的index数据
            int firstInTopLeft = 0;
            bool outList = true;
            int zoneId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyZoneId();
            //从玩家PK数据中剔除自己的数据
            for (dataIndex = 0; dataIndex < _otherShowInfos.Count; dataIndex++)
            {
                ClientPKMatchPlayerInfo info = _otherShowInfos[dataIndex];
                // Removes only the first entry with my id. The break also stops the loop right
                // after RemoveAt, so no element is skipped by the shift.
                if (info.playerid == GameCommonInfo.MY_UID)
                {
                    _otherShowInfos.RemoveAt(dataIndex);
                    break;
                }
            }
            //data中的排序和id
            dataIndex = 0;

            // Visits entries in the order 0, 3, 1, 4, 2, alternating sides. Entries 0, 1 and 2 go
            // to right hooks 0, 1 and 2, and entries 3 and 4 go to left hooks 1 and 2.
            List<int> _dataSeqs = new List<int>() { 0, 3, 1, 4, 2 };
            foreach (int seq in _dataSeqs)
            {
                dataIndex = seq;
                ClientPKMatchPlayerInfo info = _otherShowInfos[dataIndex];
                // Each opponent's room type comes from the config room sequence for that
                // opponent's rank minus one, so the room shown depends on rank, not on list
                // position.
                index = ConfigDataManagerCenter.getPKRoomSeqByRank(info.rank) - 1;
                if (dataIndex == 0)
                {
                    tmpRoom = getRoomCellBySeq(index, m_boatRoomOperator.buildingConfig, false);
                    tmpRoom.gameObject.SetActive(true);
                    bindOthersCellObject2HookWithRoleData(tmpRoom, 0, info, zoneId);
                }
                else if (dataIndex == 3)
                {
                    tmpRoom = getRoomCellBySeq(index, m_boatRoomOperator.buildingConfig, true);
                    tmpRoom.gameObject.SetActive(true);
                    bindOthersCellObject2HookWithRoleData(tmpRoom, 1, info, zoneId);
                }
                else if (dataIndex == 1)
                {
                    tmpRoom = getRoomCellBySeq(index, m_boatRoomOperator.buildingConfig, false);
                    tmpRoom.gameObject.SetActive(true);
                    bindOthersCellObject2HookWithRoleData(tmpRoom, 1, info, zoneId);
                }
                else if (dataIndex == 4)
                {
                    tmpRoom = getRoomCellBySeq(index, m_boatRoomOperator.buildingConfig, true);
                    tmpRoom.gameObject.SetActive(true);
                    bindOthersCellObject2HookWithRoleData(tmpRoom, 2, info, zoneId);
                }
                else if (dataIndex == 2)
                {
                    tmpRoom = getRoomCellBySeq(index, m_boatRoomOperator.buildingConfig, false);
                    tmpRoom.gameObject.SetActive(true);
                    bindOthersCellObject2HookWithRoleData(tmpRoom, 2, info, zoneId);
                }
            }
        }

        /// <summary>
        /// Reparents the clone under the hook and zeroes its local position, activates it, and
        /// records it in rooms. Rotation and scale are not touched here; scale was already copied
        /// in getRoomCellBySeq.
        /// </summary>
        protected void iniBoatRoomCell(BoatRoomCellConfig cellConfig, Transform hook)
        {
            cellConfig.transform.parent = hook.transform;
            cellConfig.transform.localPosition = Vector3.zero;//clone中已经变为和hook本身的localPosition 和 localRotation一致了
            cellConfig.gameObject.SetActive(true);

            m_boatRoomOperator.rooms.Add(cellConfig);
        }

        /// <summary>
        /// Fills a room's label pair: "NO." combined with the rank, and the power number as plain
        /// text.
        /// </summary>
        protected void initBoatRoomLabel(int rank, int power, BoatRoomLabelConfig config)
        {
            config.label.text = StringUtils.combine("NO.",rank.ToString());
            config.power.text = power.ToString();
        }

        /// <summary>
        /// Builds a dummy role from the PK entry, with the display name passed through
        /// getServerMergeName, and attaches it to the cell. The cell is then parented and labelled
        /// at the hook for its side. If hookIndex is out of range for that side, that step is
        /// skipped, but the NPC is still created and listed. The NPC stands at the cell's born
        /// position and is parented under the cell's parent.
        /// </summary>
        protected void bindOthersCellObject2HookWithRoleData(BoatRoomCellConfig cellConfig, int hookIndex, ClientPKMatchPlayerInfo pkInfo, int zoneID)
        {
            RoleData tmpRoleData = new RoleData(RoleData.RoleType.TYPE_DUMMY, null);
            tmpRoleData.uniqueID = pkInfo.playerid;
            tmpRoleData.setName(GameFunction.getServerMergeName(pkInfo.name, 0, -1));
            tmpRoleData.setLevel(pkInfo.level);
            tmpRoleData.setConfigID(pkInfo.career);
            tmpRoleData.setConfigData(ConfigDataManagerCenter.getInstance().getData(2, pkInfo.career) as RoleConfigData);
            tmpRoleData.weaponid = pkInfo.weaponid;
            tmpRoleData.setAvatarList(pkInfo.avatarids);
            tmpRoleData.setSubType(CopyItemConfig.ItemSubType.TYPE_GODDESS);
            tmpRoleData.petid = pkInfo.petid;
            cellConfig.hookRoleData = tmpRoleData;
            //绑定到某位置                       
            if (cellConfig.isLeftRoom)
            {
                if (hookIndex >= 0 && hookIndex < m_boatRoomOperator.buildingConfig.leftRoomHookPoint.Count)
                {
                    iniBoatRoomCell(cellConfig, m_boatRoomOperator.buildingConfig.leftRoomHookPoint[hookIndex]);
                    initBoatRoomLabel(pkInfo.rank, pkInfo.power, m_boatRoomOperator.buildingConfig.leftRoomLabels[hookIndex]);
                }
            }
            else
            {
                if (hookIndex >= 0 && hookIndex < m_boatRoomOperator.buildingConfig.rightRoomHookPoint.Count)
                {
                    iniBoatRoomCell(cellConfig, m_boatRoomOperator.buildingConfig.rightRoomHookPoint[hookIndex]);
                    initBoatRoomLabel(pkInfo.rank, pkInfo.power, m_boatRoomOperator.buildingConfig.rightRoomLabels[hookIndex]);
                }
            }

            PKNPCObject pkObj = new PKNPCObject();
            pkObj.npcLoc = cellConfig.bornPosition;
            if (null != cellConfig.petBorn)
            {
                pkObj.petLoc = cellConfig.petBorn.transform;
            }
            // Passes the cell's aiBehavior to setNPCPlayer, then starts behavior 1 on the player.
            // Adding the NPC to pkNPCObjectList lets enablePkNPCAIs and disablePkNPCAIs reach it.
            pkObj.setNPCPlayer(tmpRoleData, cellConfig.transform.parent, 0, cellConfig.aiBehavior);
            pkObj.getPlayer().playBehavior(1, false);

            m_boatRoomOperator.pkNPCObjectList.Add(pkObj);
        }

        /// <summary>
        /// Picks the template room for the index on the requested side, falling back to room 0 when
        /// the index is out of range (for example, a rank with sequence 0 gives index -1). It then
        /// returns a clone of that template. Both side lists must be non-empty for the fallback to
        /// work.
        /// </summary>
        protected BoatRoomCellConfig getRoomCellBySeq(int index, BoatRoomBuildingConfig buildingConfig, bool isLeftRoom = true)
        {
            BoatRoomCellConfig _tmpRoom = null;
            if (isLeftRoom)
            {
                if (index >= 0 && index < buildingConfig.leftRooms.Count)
                {
                    // The side flag is written to the template before cloning, because
                    // bindOthersCellObject2HookWithRoleData reads isLeftRoom from the clone.
                    buildingConfig.leftRooms[index].isLeftRoom = isLeftRoom;
                    _tmpRoom = buildingConfig.leftRooms[index];
                }
                else
                {
                    buildingConfig.leftRooms[0].isLeftRoom = isLeftRoom;
                    _tmpRoom = buildingConfig.leftRooms[0];
                }
            }
            else
            {
                if (index >= 0 && index < buildingConfig.rightRooms.Count)
                {
                    buildingConfig.rightRooms[index].isLeftRoom = isLeftRoom;
                    _tmpRoom = buildingConfig.rightRooms[index];
                }
                else
                {
                    buildingConfig.rightRooms[0].isLeftRoom = isLeftRoom;
                    _tmpRoom = buildingConfig.rightRooms[0];
                }
            }

            GameObject cloned = UIWrapperHelper.instance.clone(_tmpRoom.gameObject, null);
            BoatRoomCellConfig clonedConfig = cloned.GetComponent<BoatRoomCellConfig>();
            // The clone is made without a parent, so the template's local scale is copied over
            // explicitly to keep its size.
            clonedConfig.transform.localScale = _tmpRoom.transform.localScale;
            return clonedConfig;
        }

        /// <summary>
        /// Hides the same three mediators that showBoatRoomUIs shows, and hides all rank info as
        /// well.
        /// </summary>
        protected void hideBoatRoomUIs()
        {
            GameFunction.hideMediator("PK_MATCH_MEDIATOR");
            GameFunction.hideMediator("TOP_MEDIATOR");
            GameFunction.hideMediator("CONTROL_PANEL_MEDIATOR");
            m_boatRoomOperator.hideAllRankInfo(true);
        }

        protected void showBoatRoomUIs()
        {
            GameFunction.showMediator("PK_MATCH_MEDIATOR");
            GameFunction.showMediator("TOP_MEDIATOR");
            GameFunction.showMediator("CONTROL_PANEL_MEDIATOR");
            m_boatRoomOperator.showAllRankInfo();
        }

        /// <summary>
        /// Null entries in the list are skipped, and an empty list returns at once. disablePkNPCAIs
        /// follows the same pattern.
        /// </summary>
        protected void enablePkNPCAIs()
        {
            if (m_boatRoomOperator.pkNPCObjectList.Count <= 0)
            {
                return;
            }
            int pkNPCObjectSum = m_boatRoomOperator.pkNPCObjectList.Count;

            for (int ii = 0; ii < pkNPCObjectSum; ii++)
            {
                if (m_boatRoomOperator.pkNPCObjectList[ii] == null)
                {
                    continue;
                }
                m_boatRoomOperator.pkNPCObjectList[ii].enablePlayerAI();
            }
        }

        protected void disablePkNPCAIs()
        {
            if (m_boatRoomOperator.pkNPCObjectList.Count <= 0)
            {
                return;
            }
            int pkNPCObjectSum = m_boatRoomOperator.pkNPCObjectList.Count;

            for (int ii = 0; ii < pkNPCObjectSum; ii++)
            {
                if (m_boatRoomOperator.pkNPCObjectList[ii] == null)
                {
                    continue;
                }
                m_boatRoomOperator.pkNPCObjectList[ii].disablePlayerAI();
            }
        }
        #endregion
        #region 回调函数

        /// <summary>
        /// Sends the find-start notification with common string 308, then plays the down animation
        /// for the other rooms. My room also goes down only when the proxy's current rank differs
        /// from the rank cached at the last cacheBoatRoomData.
        /// </summary>
        protected void processDownRoomsAnimation()
        {
            sendNotification("NPC_FIND_START", LanguageConfig.instance.getCommonString(308), string.Empty);
            //允许立即处理并中止上一条list指令，在今后这样的时间问题需要排除
            m_boatRoomOperator.playDownRoomsAnimation();
            ClientPKMatchPlayerInfo info = PkMatchProxy.getMyPKInfoHelper();
            if (info.rank != m_boatRoomOperator.myInfo.rank)
            {
                m_boatRoomOperator.playDownMyRoomAnimation();
            }
        }

        /// <summary>
        /// Finishes the room rise. Clearing isResetScene means the next initMyBoatRoomData call
        /// without new data keeps the player where they are. The AI starts only here, after the UI
        /// is back, and the guide is offered only while it is incomplete.
        /// </summary>
        protected void onCallbackUpRoomsComplete(SceneTriggerPoint point, object param)
        {
            sendNotification("NPC_FIND_END", null, string.Empty);
            m_boatRoomOperator.isResetScene = false;
            showBoatRoomUIs();
            //激活AI
            enablePkNPCAIs();

            if (!ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(GameCommonInfo.JJC_GUIDE_ID))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(GameCommonInfo.JJC_GUIDE_ID, false);
            }

            sendNotification("ENTER_JJC_SCENE_SUCCESS", null, string.Empty);
        }

        protected void onCallbackUpRoomsCompleteImmediately(SceneTriggerPoint point, object param)
        {
        }

        /// <summary>
        /// start becomes 1 when my room did not go down, so resetData and initAllRooms leave it in
        /// place and it is neither rebuilt nor raised again. For example, with an unchanged rank,
        /// myRoomIsDown stays false, and only the five opponent rooms are rebuilt.
        /// </summary>
        protected void onCallbackDownRoomsComplete(SceneTriggerPoint point, object param)
        {
            //在这里缓存玩家对手资料，以便隔开动作动画
            cacheBoatRoomData();
            int start = 0;
            if (!m_boatRoomOperator.myRoomIsDown)
            {
                start = 1;
            }
            m_boatRoomOperator.resetData(start);
            initAllRooms(start);
            if (m_boatRoomOperator.myRoomIsDown)
            {
                // needSetMyPosition is false, so the rebuilt room does not move the player.
                initMyBoatRoomData(m_boatRoomOperator.isNewData, false);
                m_boatRoomOperator.playUpMyRoomAnimation();
            }
            initOthersBoatRoomData();
            m_boatRoomOperator.playUpRoomsAnimation();
        }
        
        /// <summary>
        /// Raises the rooms without re-caching or rebuilding, so the cells already on the hooks are
        /// the ones shown.
        /// </summary>
        protected void onCallbackDownRoomsCompleteImmediately(SceneTriggerPoint point, object param)
        {
            m_boatRoomOperator.playUpRoomsAnimation();
        }

        /// <summary>
        /// myRoomIsDown is set only by this handler and the one below, and
        /// onCallbackDownRoomsComplete reads it to decide whether my room is rebuilt.
        /// </summary>
        protected void onCallbackUpMyRoomComplete(SceneTriggerPoint point, object param)
        {
            m_boatRoomOperator.myRoomIsDown = false;
        }

        protected void onCallbackDownMyRoomComplete(SceneTriggerPoint point, object param)
        {
            m_boatRoomOperator.myRoomIsDown = true;
        }
        #endregion
        #endregion

        #region 密室
        /// <summary>
        /// Passes the copy id as the notification body.
        /// </summary>
        protected void enterSecretCopy(int copyid)
        {
            sendNotification("SERVER_TOLD_ENTER_SCENE_NOTI", copyid, string.Empty);
        }

        protected void gotoCurrentSecretCopyPart()
        {
            m_secretOperator.gotoCurrentScenePart();
        }

        /// <summary>
        /// Reads the copy id from the copy controller's current secret copy info, which must not be
        /// null.
        /// </summary>
        protected void tellServerEnterCurrentSecretCopy()
        {
            MessageSecretCopyNoti msg = AppCC.instance.copyController.getSecretCopyInfo();
            int copyid = msg.copyid;
            sendNotification("ENTER_SINGLE_COPY_DO", copyid, string.Empty);
        }

        /// <summary>
        /// Picks a destination away from the current scene. For scene type 3 it sends a sea entry:
        /// the island's sea bag id if configured, otherwise the role's current sea, raised to 1 if
        /// not positive. For other types it resolves a scene id and path-finds to it. The current
        /// scene's config is read for types 3 and 1 without a check.
        /// </summary>
        protected void goBackMainCityOrSea()
        {
            int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
            int sceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
            SceneConfigData _sceneConfig = ConfigDataManagerCenter.getInstance().getData(10, sceneId) as SceneConfigData;
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            if (sceneType == 3)
            {
                IsLandBagConfigData _isLandBagConfig = ConfigDataManagerCenter.getInstance().getData(18, _sceneConfig.getSceneValue()) as IsLandBagConfigData;
                int seaId = 0;
                if (_isLandBagConfig != null)
                {
                    seaId = _isLandBagConfig.getSeaBagID();
                }
                else
                {
                    seaId = roleData.getCurSeaID();
                }
                if (seaId <= 0)
                {
                    seaId = 1;
                }
                sendNotification("ENTER_SEABAG", seaId, string.Empty);
            }
            else
            {
                int upperSceneId = 0;
                int firstCityScene = 0;
                int firstMainCityScene = 0;
                List<int> backSceneIds = null;
                if (sceneType == 1)
                {
                    CityConfigData _tmpCityConfig = ConfigDataManagerCenter.getInstance().getData(31, _sceneConfig.getSceneValue()) as CityConfigData;
                    // A city's up scene is used directly only when the city config exists, its
                    // city type is non-zero and the up scene is positive; otherwise the candidate
                    // lookup below runs.
                    if (_tmpCityConfig != null && _tmpCityConfig.getCityType() != 0 &&_tmpCityConfig.getUpScene()>0)
                    {
                        upperSceneId = _tmpCityConfig.getUpScene();
                    }
                    if (upperSceneId <= 0)
                    {
                        SeaBagConfigData _seaBagConfig = ConfigDataManagerCenter.getInstance().getData(19, roleData.getCurSeaID()) as SeaBagConfigData;
                        if (_seaBagConfig != null)
                        {
                            firstCityScene = _seaBagConfig.getSceneID();
                        }
                        SeaBagConfigData _mainSeaBagConfig = ConfigDataManagerCenter.getInstance().getData(19, 1) as SeaBagConfigData;
                        if (_mainSeaBagConfig != null)
                        {
                            firstMainCityScene = _mainSeaBagConfig.getSceneID();
                        }
                        else
                        {
                            // Fixed fallback scene id, used when the sea bag config with id 1 is
                            // missing.
                            firstMainCityScene = 100001;
                        }
                        backSceneIds = ApplicationControllerCenter.getInstance().terrainApplicationController().getSeaSceneIds();
                    }
                }
                else
                {
                    CityConfigData _tmpCityConfig = ConfigDataManagerCenter.getInstance().getData(31, roleData.getCurrentCity()) as CityConfigData;
                    if (_tmpCityConfig != null && _tmpCityConfig.getCityType() == 0)
                    {
                        firstCityScene = _tmpCityConfig.getFirstCityScene();
                    }
                    firstMainCityScene = 1;
                    backSceneIds = ApplicationControllerCenter.getInstance().terrainApplicationController().getMainCitySceneIds();
                }
                // Without a direct up scene, the first entry of the candidate list is used,
                // replaced by firstCityScene when that id appears in the list. For example, with
                // list [A, B]: firstCityScene B gives B, and an id not in the list gives A. An
                // empty or null list falls back to firstCityScene.
                if (upperSceneId <= 0)
                {
                    if (backSceneIds != null && backSceneIds.Count > 0)
                    {
                        upperSceneId = backSceneIds[0];
                        if (firstCityScene > 0)
                        {
                            int tmpIndex = backSceneIds.IndexOf(firstCityScene);
                            if (tmpIndex != -1)
                            {
                                upperSceneId = firstCityScene;
                            }
                        }
                    }
                    else
                    {
                        upperSceneId = firstCityScene;
                    }
                }
                // Last fallback is firstMainCityScene. If the result is still not positive, or the
                // destination has no scene config, nothing happens.
                if (upperSceneId <= 0)
                {
                    upperSceneId = firstMainCityScene;
                }
                if (upperSceneId > 0)
                {
                    SceneConfigData _backSceneConfig = ConfigDataManagerCenter.getInstance().getData(10, upperSceneId) as SceneConfigData;
                    if (_backSceneConfig != null)
                    {
                        // The path params object is created once and reused; setCustomConfig
                        // overwrites it on every call with the destination id, the current scene
                        // id and the destination's default path text.
                        if (m_currentBackPathParams == null)
                        {
                            m_currentBackPathParams = new PathParams();
                        }
                        m_currentBackPathParams.setCustomConfig(int.MaxValue, 5, upperSceneId, 0, sceneId, 0, 0, GameFunction.getDefaultFindPathTextBySceneConfig(_backSceneConfig));
                        int transId = 0;
                        // transId depends on the destination type: a city uses its configured
                        // transfer path, type 4 uses the sea bag's path for the scene being left,
                        // and any other type keeps 0.
                        if (_backSceneConfig.getSceneType() == 1)
                        {
                            CityConfigData _cityConfig=ConfigDataManagerCenter.getInstance().getData(31, _backSceneConfig.getSceneValue()) as CityConfigData;
                            if (_cityConfig != null)
                            {
                                transId = _cityConfig.getTransPath();
                            }
                        }
                        else if (_backSceneConfig.getSceneType() == 4)
                        {
                            SeaBagConfigData _seaConfig = ConfigDataManagerCenter.getInstance().getData(19, _backSceneConfig.getSceneValue()) as SeaBagConfigData;
                            if (_seaConfig != null)
                            {
                                transId = _seaConfig.getSceneTransPath(sceneId);
                            }
                        }
                        tryFindPath(m_currentBackPathParams, false, transId);
                    }
                }
            }
        }
        #endregion
    }
}
