/*
 * Handles scene transitions and NPC interaction for the player-with-terrain view mediator. It
 * picks where the player stands when leaving a city, reacts to entering and leaving city parts,
 * copies and buildings, routes NPC clicks, and keeps two NPC lookups. `onAddNewNPCSuccess` fills
 * `m_npcFindMap`, keyed by NPC id, and `m_npcTypeMap`, keyed by NPC type.
 * `processLeaveCityPosition` turns the source and destination scene into an NPC type and
 * parameter, then reads the stored leave position back through `getNPCLeavePositionByTypeValue` or
 * `getNPCLeavePositionByType`. `clearNPCsMap` empties both lookups when a copy other than a world
 * boss copy is entered. Most listener callbacks do their full work only when `changeType` is
 * `None`.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PureMVC.Patterns;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 带主角的地图的的视图中介器
    /// </summary>
    public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator, ITerrainApplicationControllerEventListener,IGlobalTimerLocalListener,IGlobalTimerSyncListener
    {
        /// <summary>
        /// Finds the position and rotation the player should take when leaving the current scene
        /// for `configGoto`, or for `copyGoto` when `configGoto` is null. It maps the source and
        /// destination scene types to an NPC type and an optional parameter, then looks up that
        /// NPC's stored leave position. It returns true only when a position was found. `savePos`
        /// and `saveRotation` are written only on success, so callers keep their own values
        /// otherwise.
        /// </summary>
        protected bool processLeaveCityPosition( SceneConfigData config,
                                                    SceneConfigData configGoto,CopyConfigData copyGoto,
                                                    ref Vector3 savePos,
                                                    ref Vector3 saveRotation )
        {
            // `type` and `param` start at -1 as "not chosen". A lookup happens only when `type`
            // ends up above zero, and `param` above zero selects the value-matched lookup instead
            // of the first-NPC-of-type lookup.
            bool isFound = false;
            int type = -1;
            int param = -1;

            if( null != configGoto )
            {
                // Only a city or a sea source scene produces a type. Any other source scene with a
                // non-null `configGoto` leaves `type` at -1, so the method returns false.
                if( ( config.getSceneType() == BaseCopyConfigData.TYPE_CITY ) )
                {
                    // Sea bag of the city being left. It stays 0 when the city config is missing,
                    // which switches off every sea-scene reset below, because they all require
                    // `lastBagID > 0`.
                    int lastBagID = 0;

                    CityConfigData cityConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CITY, config.getSceneValue() ) as CityConfigData;
                    if( null != cityConfig )
                    {
                        lastBagID = cityConfig.getSeaBagId();

                        //传送到港口时点击传送他判断下一个场景是否为海洋场景
                        if(cityConfig.getUpScene() > 0 && configGoto.getId() != cityConfig.getUpScene())
                        {
                            SceneConfigData upSceneCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, cityConfig.getUpScene()) as SceneConfigData ;
                            resetScenePosition(upSceneCfg.getId(), upSceneCfg.getSceneType(), 0);
                            if(upSceneCfg.getType() == 1)
                            {
                                type = 98;
                                param = upSceneCfg.getSceneValue();
                            }
                            else if (upSceneCfg.getType() == 4)
                            {
                                type = 97;
                                param = upSceneCfg.getSceneValue();
                            }
                            else
                                return false;
                        }
                    }

                    // City to city: type 98 with the destination city's scene value as the
                    // parameter, unless the destination's own up scene changes it below.
                    if ( configGoto.getSceneType() == BaseCopyConfigData.TYPE_CITY )
                    {
                        type = 98;
                        param = configGoto.getSceneValue();

                        // `cityConfig` is reused here for the destination city. `lastBagID` still
                        // holds the sea bag of the city being left.
                        cityConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CITY, configGoto.getSceneValue() ) as CityConfigData;
                        if( null != cityConfig )
                        {                            
                            // 进入小岛前，清除上一岛港口所在海域
                            // 当前可到达的海域只能是上一岛屿可到达的海域
                            if( (lastBagID > 0) && (lastBagID != cityConfig.getSeaBagId()) )
                            {
                                SeaBagConfigData lastBagConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.SEA_BAG, lastBagID ) as SeaBagConfigData;
                                if( null != lastBagConfig )
                                {
                                    resetScenePosition( lastBagConfig.getSceneID(), BaseCopyConfigData.TYPE_SEA, 0 );
                                }

                                SeaBagConfigData toPortBagConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.SEA_BAG, cityConfig.getSeaBagId() ) as SeaBagConfigData;
                                if( null != toPortBagConfig )
                                {
                                    resetScenePosition( toPortBagConfig.getSceneID(), BaseCopyConfigData.TYPE_SEA, 0 );
                                }
                            }

                            // The destination city's up scene also has its saved position reset.
                            // When that up scene's type is 4, the choice switches from 98 to 97
                            // with the up scene's value, so the leave NPC is chosen by the
                            // sea-side entry rather than the city entry.
                            if(cityConfig.getUpScene() > 0)
                            {
                                SceneConfigData upSceneCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, cityConfig.getUpScene()) as SceneConfigData ;
                                if(null != upSceneCfg)
                                {
                                    resetScenePosition(upSceneCfg.getId(), upSceneCfg.getSceneType(), 0);
                                    if(upSceneCfg.getType() == 4)
                                    {
                                        type = 97;
                                        param = upSceneCfg.getSceneValue();
                                    }
                                }
                            }
                        }
                    }
                    else if ( configGoto.getSceneType() == BaseCopyConfigData.TYPE_SEA )
                    {
                        // City to sea: type 97 keyed by the destination sea scene's value.
                        type = 97;
                        param = configGoto.getSceneValue();

                        // The destination's scene value is compared directly with `lastBagID`, so
                        // for a sea destination it is treated as a sea bag id. When they differ,
                        // the old bag's sea scene and the destination sea scene both lose their
                        // saved positions.
                        if( (lastBagID > 0) && (lastBagID != configGoto.getSceneValue()) )
                        {
                            SeaBagConfigData lastBagConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.SEA_BAG, lastBagID ) as SeaBagConfigData;
                            if( null != lastBagConfig )
                            {
                                resetScenePosition( lastBagConfig.getSceneID(), BaseCopyConfigData.TYPE_SEA, 0 );
                            }

                            resetScenePosition( configGoto.getId(), configGoto.getSceneType(), 0 );
                        }
                    }
                    else if( configGoto.getSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND )
                    {
                        // Stays -1 unless the island bag names a sea bag whose config exists. In
                        // that case it becomes the scene id of that sea bag.
                        int seaSceneId = -1;

                        IsLandBagConfigData wildsBagConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.ISLAND_BAG, configGoto.getSceneValue() ) as IsLandBagConfigData;
                        if( (null != wildsBagConfig) && (wildsBagConfig.getSeaBagID() > 0) )
                        {
                            SeaBagConfigData seaBagConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.SEA_BAG, wildsBagConfig.getSeaBagID() ) as SeaBagConfigData;
                            if( null != seaBagConfig )
                            {
                                seaSceneId = seaBagConfig.getSceneID();
                            }
                            else
                            {
                                seaSceneId = -1;
                            }
                        }

                        // Island copy destination always uses type 97. The parameter is set only
                        // when a sea scene was found; otherwise `param` keeps its earlier value,
                        // which is -1 unless the up-scene step above set it.
                        type = 97;
                        if( seaSceneId > 0 )
                        {
                            param = seaSceneId;
                        }
                    }
                    else if ( configGoto.getSceneType() == BaseCopyConfigData.TYPE_CAMPUS )
                    {
                        // The campus destinations from here on set only `type`. `param` is left as
                        // it was, so a positive value from the up-scene step still routes the
                        // lookup through parameter matching.
                        type = NPCConfigData.TYPE_ENTER_CAMPUS_SPOT;
                    }
                    else if ( configGoto.getSceneType() == CommonHead.SCENE_TYPE_CAMPUS_SUB )
                    {
                        type = CommonEnumDefine.NPCType.BATTLE_ENTER_DISCUSS_SCHOOL;
                    }
                    else if ( configGoto.getSceneType() == CommonHead.SCENE_TYPE_CAMPUS_GAME )
                    {
                        type = NPCConfigData.TYPE_CAMPUS_SMALLGAME_NEW;
                    }
                }
                else if ( config.getSceneType() == BaseCopyConfigData.TYPE_SEA )
                {
                    // From sea, only an island copy (type 100) or a city (type 98) destination
                    // selects an NPC. Any other destination leaves `type` at -1.
                    if ( configGoto.getSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND )
                    {
                        type = 100;
                        param = configGoto.getSceneValue();
                    }
                    else if( configGoto.getSceneType() == BaseCopyConfigData.TYPE_CITY )
                    {
                        type = 98;
                        param = configGoto.getSceneValue();
                    }
                }
            }
            else if( null != copyGoto )
            {
                // Copy destination, used only when no scene destination was given: type 111 keyed
                // by the target copy id.
                type = 111;
                param = copyGoto.getCopyID();
            }

            // Example: type 98 with param 7 first looks for a type-98 NPC whose parameter is 7,
            // falling back to one registered with -1. Type 97 with param -1 takes the first
            // type-97 NPC stored.
            if ( type > 0 )
            {
                if ( param > 0 )
                {
                    if ( getNPCLeavePositionByTypeValue( type, param, ref savePos, ref saveRotation ) )
                    {
                        isFound = true;
                    }
                }
                else
                {
                    if ( getNPCLeavePositionByType( type, ref savePos, ref saveRotation ) )
                    {
                        isFound = true;
                    }
                }
            }

            return isFound;
        }

        #region ITerrainApplicationControllerEventListener implement
        /// <summary>
        /// 进入地图的部分
        /// </summary>
        /// <param name="part">所进入的部分</param>
        public void onEnterCityPart( int which, ScenePartConfigData part, CommonEnumDefine.SceneChangeType changeType )
        {
            // A non-`None` change type only refreshes campus NPCs and runs the campus entry
            // handling, then stops. The city NPC, transport and full entry processing below run
            // only for a `None` change.
            if( changeType != CommonEnumDefine.SceneChangeType.None )
            {
                this.refreshCampusNPCStateAtSceneChangeType();

                //进入校园场景此时显示
                this.processEnterCampusScene(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType());

                return;
            }

            // NPC states are settled before transport handling and the campus entry step.
            // `processCityNPCStates` also restores the saved player position for the scene.
            this.processCityNPCStates();
            this.processTransportSituation();

            this.processEnterScene();
        }

        /// <summary>
        /// 进入副本的部分
        /// </summary>
        /// <param name="part">所进入的部分</param>
        public void onEnterCopyPart( int which, CopyPartConfigData part ,CommonEnumDefine.SceneChangeType changeType)
        {
            // Copy parts entered through a change type other than `None` skip every step below,
            // including the timer reset and listener registration at the end.
            if( changeType != CommonEnumDefine.SceneChangeType.None )
            {
                return;
            }
            this.processCopyNPCStates();

            int copyType =  ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
            // An MP cost lemma in the current copy sets `mpCostInc` and refreshes skill cooldown
            // info. In an infinity copy fought as a team single battle, this applies to every
            // battle participant whose role type is player; otherwise it applies only to the local
            // player.
            if(ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(CopyLemmaConfigData.TYPE_MP_COST) )
            {
                if( copyType == CopyConfigData.COPY_TYPE_INFINITY && ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE )
                {
                    List<IPlayer> allPlayers = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();
                    int btlTotal = allPlayers.Count;
                    for( int j = 0; j < btlTotal; j++ )
                    {
                        // Only player roles get the MP cost increase; other roles in the battle
                        // list are skipped.
                        if( allPlayers[j].getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER )
                        {
                            continue;
                        }
                        allPlayers[j].getRoleData().mpCostInc = ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType( CopyLemmaConfigData.TYPE_MP_COST );
                        // Cooldown info is reset right after `mpCostInc` changes, so the fighter's
                        // skill data reflects the new cost.
                        allPlayers[j].getFighter().resetSkillCDInfo( false );
                    }
                }
                else
                {
                    IPlayer ip = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    if(ip != null)
                    {
                        ip.getRoleData().mpCostInc = ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType( CopyLemmaConfigData.TYPE_MP_COST );
                        ip.getFighter().resetSkillCDInfo( false );
                    }
                }
            }
            else
            {
                // Without the lemma, the local player's increase is set back to 0, so a value set
                // in an earlier copy does not remain.
                IPlayer ip = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                if(ip != null)
                {
                    ip.getRoleData().mpCostInc = 0;
                }
            }


            // For copy type 13, the local fighter gets `flagDeadUpdate(true)`. Other copy types
            // leave that flag as it was.
            if (copyType == 13) 
            {
                IPlayer myplayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                if(myplayer != null)
                {
                    myplayer.getFighter().flagDeadUpdate(true);
                }
            }
            else if (copyType == CopyDefine.COPY_TYPE_FRESHMAN) 
            {
                // In the freshman copy, the model of each pet role in battle is attached under a
                // static NPC, one pet per NPC in list order.
                List<int> roleIDs = PetCopyMediator.getCopyPetRoleIDsInBattle();
                if (roleIDs.Count > 0) 
                {
                    List<ISceneNPCObject> staticNpcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
                    if(staticNpcs.Count > 0)
                    {
                        RoleConfigData roleCfg = null;
                        GameObject roleVisualObj = null;
                        RoleSpriteConfig realRoleConfig = null;
                        string path = string.Empty;
                        int k_2 = 0;
                        // `k_2` is the next free static NPC and advances only after a model is
                        // attached. A role id of 0, a missing role config or a failed load skips
                        // the role without using up an NPC. Example: role ids [0, 12, 15] with two
                        // NPCs put role 12 on NPC 0 and role 15 on NPC 1. The loop stops once
                        // every NPC is used.
                        for(int i_2 = roleIDs.Count,j_2 = 0; j_2 < i_2; j_2++)
                        {
                            if(k_2 >= staticNpcs.Count) 
                            {
                                break;
                            }
                            if ( roleIDs[j_2] == 0 )
                            {
                                continue;
                            }
                            roleCfg = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_DATA_ROLE, roleIDs[j_2] ) as RoleConfigData;
                            if( null == roleCfg )
                            {
                                continue;
                            }
                            path = ResourcePath.getModelPath( roleCfg.getModelID() );
                            // The model is loaded at once by its model path. A null result skips
                            // this role.
                            roleVisualObj = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, path, path, true, false, false );
                            if ( null == roleVisualObj )
                            {
                                continue;
                            }
                            
                            // Parenting, then zeroing the local position and rotation and setting
                            // unit scale, makes the pet model sit exactly at the NPC's origin.
                            roleVisualObj.transform.parent = staticNpcs[k_2].getVisualObject().transform;
                            roleVisualObj.transform.localPosition = Vector3.zero;
                            roleVisualObj.transform.localScale = Vector3.one;
                            roleVisualObj.transform.localEulerAngles = Vector3.zero;
                            realRoleConfig = roleVisualObj.GetComponent<RoleSpriteConfig>();
                            // The attached model is expected to carry a `RoleSpriteConfig`, which
                            // starts the idle animation.
                            realRoleConfig.playAnimation( "idle" );
                            k_2++;
                        }
                    }
                }
            }

            // The two const configs 123 and 124 are fetched once and kept in fields. Later copy
            // entries reuse them. Only `m_serverConst` is checked, so both are reloaded together.
            if(null == m_serverConst)
            {
                m_serverConst = CDMC.instance.getData(ConfigDataType.CONST, 123) as ConstConfigData;
                m_myConst = CDMC.instance.getData(ConfigDataType.CONST, 124 ) as ConstConfigData;
            }

            //重置定时器
            RoleData mIPlayer = AppCC.instance.myPlayerController.getRoleData();
            // Both counters restart at zero on each copy part entry, so the trigger times below
            // are measured from entering the part.
            f_CurTime = 0;

            if(null != m_serverConst)
            {
                // Each trigger time is drawn from the const's values 0 and 1 as the range. Without
                // `m_serverConst`, both ranges fall back to 5 and 8.
                f_TriggerTime = UtilityFunction.rangeInt(m_serverConst.getValueBy(0),m_serverConst.getValueBy(1));

                my_TriggerTime = UtilityFunction.rangeInt(m_myConst.getValueBy(0),m_myConst.getValueBy(1));
            }
            else
            {
                f_TriggerTime = UtilityFunction.rangeInt(5,8);

                my_TriggerTime = UtilityFunction.rangeInt(5,8);
            }

            my_CurTime = 0;
            // Registers this mediator as a local global timer listener on every copy part entry
            // that reaches this point.
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        }

        /// <summary>
        /// 处理调动
        /// </summary>
        private void processEnterScene()
        {
            // Reads the current scene type from the terrain controller, so it must run after the
            // scene has been set.
            int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
            //进入校园场景此时显示
            this.processEnterCampusScene(sceneType);
        }

        /// <summary>
        /// Acts only when the scene type is campus.
        /// </summary>
        private void processEnterCampusScene(int curSceneType)
        {
            if (curSceneType == BaseCopyConfigData.TYPE_CAMPUS)
            {
                bool isLevel = AppCC.instance.campusApplicationcontroller().getIsGradeLevelUp();
                // A pending grade level-up is announced with the highest player grade id, and the
                // flag is cleared, so the notification is sent once per level-up.
                if (isLevel == true)
                {
                    int maxPlayerID = AppCC.instance.campusApplicationcontroller().getMaxPlayerGradeId();
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI, maxPlayerID);
                    AppCC.instance.campusApplicationcontroller().setIsGradeLevelUp(false);
                }

                int upOrDownCampus = AppCC.instance.campusApplicationcontroller().getUpOrDownCampus();
                // A nonzero up/down value moves the player's initial position to a scene born
                // point: -1 uses born point 2, and any other nonzero value uses born point 1. The
                // value is then reset to 0, so later entries keep the default position.
                if (upOrDownCampus != 0)
                {
                    List<Transform> sceneBornTransList = ApplicationControllerCenter.getInstance().terrainApplicationController().getSceneBornPositionList();

                    IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    if (upOrDownCampus == -1)
                    {
                        player.setInitPosition3(sceneBornTransList[2].position);
                    }
                    else
                    {
                        player.setInitPosition3(sceneBornTransList[1].position);
                    }

                    AppCC.instance.campusApplicationcontroller().setUpOrDownCampus(0);
                }
            }
        }

        public void onEnterCopy(CopyConfigData config,bool isInnerCopy,CommonEnumDefine.SceneChangeType changeType)
        {
            // The current scene type and move type are filled from the copy's scene config only
            // while `m_curSceneType` is still 0. Once set, they are not overwritten here.
            if( m_curSceneType == 0 )
            {
                SceneConfigData scene = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, config.getSceneID()) as SceneConfigData;
                m_curSceneType = scene.getSceneType();
                m_curSceneMoveType = scene.getSceneMoveType();
            }
            

            // A change type other than `None` returns here, which also skips loading the const
            // configs at the end of this method.
            if( changeType != CommonEnumDefine.SceneChangeType.None )
            {
                return;
            }else
            {
                // A world boss copy only sends `NPC_EVENT_ALL_END` and keeps the existing NPC
                // lookups. Every other copy clears the hidden NPC list and both NPC maps,
                // reprocesses cached data, and then reports success.
                if ( config.getCopyType() == CopyDefine.COPY_TYPE_WORLD_BOSS )
                {
                    sendNotification( ApplicationNotificationCenter.NPC_EVENT_ALL_END, null, string.Empty );
                }
                else
                {
                    m_hidenNPCList.Clear();
                    this.clearNPCsMap();
                    this.processCacheDatas( false );

                    if ( config.getCopyType() == CopyDefine.COPY_TYPE_SECRET )
                    {
                        // In a secret copy, the operator is initialised with the current scene
                        // config before a part index is generated. The index is published through
                        // the global state `SECRET_PART_INDEX`.
                        m_secretOperator.initCurrentSceneConfig( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneConfig() );
                        int partIndex = m_secretOperator.generateCurrentScenePartIndex();
                        GlobalStateCenter.getInstance().setGlobalState( GlobalStateCenter.StateType.SECRET_PART_INDEX, partIndex );
                    }

                    // Sent after the maps are cleared and the secret part index is stored, so
                    // listeners see the new copy state.
                    sendNotification( ApplicationNotificationCenter.ENTER_COPY_SUCCESS, config, string.Empty );
                }
            }

            

            if(null == m_serverConst)
            {
                m_serverConst = CDMC.instance.getData(ConfigDataType.CONST, 123) as ConstConfigData;
                m_myConst = CDMC.instance.getData(ConfigDataType.CONST, 124 ) as ConstConfigData;
            }
        }
        /// <summary>
        /// Decides how much battle cache to drop on leaving a copy, closes the relay connection
        /// unless the next copy is an arena or infinity copy, and then always stops pathing,
        /// removes specified players and clears magic effects.
        /// </summary>
        public void onLeaveCopy(CopyConfigData config,SceneConfigData configGoto,CopyConfigData copyGoto,bool isInnerCopy,CommonEnumDefine.SceneChangeType changeType)
        {
            if ( changeType != CommonEnumDefine.SceneChangeType.None )
            {
                return;
            }

            if ( null != config )
            {
                bool bIsFlushAll = false;
                bool bIsDecreace = false;

                // At memory level `Level_1` or lower, the cache is at least decreased whatever the
                // destination.
                if((int)GameCommonInfo.nMemoryLevel <= (int)GameCommonInfo.MemorySetting.Level_1)
                {
                    bIsDecreace = true;
                }

                // Leaving to a plain scene. A non-island destination flushes everything, except
                // that copies of sub type 2, 3 or 4 flush only when the destination is not a city
                // and its scene value is not 2. An island destination flushes only when it is a
                // different island from the copy's.
                if( (null != configGoto) && (null == copyGoto) )
                {
                    if ( configGoto.getType() != BaseCopyConfigData.TYPE_COPY_ISLAND )
                    {
                        if( (config.getSubType() == 2)
                            || (config.getSubType() == 4)
                            || (config.getSubType() == 3) )
                        {
                            if( (configGoto.getType() != BaseCopyConfigData.TYPE_CITY) && (configGoto.getSceneValue() != 2) )
                            {
                                bIsFlushAll = true;
                            }
                        }
                        else
                        {
                            bIsFlushAll = true;
                        }
                    }
                    else
                    {
                        if( config.getIslandID() != configGoto.getSceneValue() )
                        {
                            bIsFlushAll = true;
                        }
                    }
                }
                else if ( null != copyGoto )
                {
                    // Leaving for another copy. A PVE copy flushes when its island differs.
                    // Infinity to infinity flushes at memory level `Level_1` or lower and
                    // decreases at `Level_3` or lower. Arena to arena decreases. Other pairs keep
                    // the default.
                    if ( copyGoto.getCopyType() == CopyConfigData.COPY_TYPE_PVE )
                    {
                        if( config.getIslandID() != copyGoto.getIslandID() )
                        {
                            bIsFlushAll = true;
                        }
                    }
                    else if( copyGoto.getCopyType() == CopyConfigData.COPY_TYPE_INFINITY )
                    {
                        if( config.getCopyType() == CopyConfigData.COPY_TYPE_INFINITY )
                        {
                            if((int)GameCommonInfo.nMemoryLevel <= (int)GameCommonInfo.MemorySetting.Level_1)
                            {
                                bIsFlushAll = true;
                            }
                            else if((int)GameCommonInfo.nMemoryLevel <= (int)GameCommonInfo.MemorySetting.Level_3)
                            {
                                bIsDecreace = true;
                            }
                        }
                    }
                    else if( copyGoto.getCopyType() == CopyConfigData.COPY_TYPE_ARENA )
                    {
                        if( config.getCopyType() == CopyConfigData.COPY_TYPE_ARENA )
                        {
                            bIsDecreace = true;
                        }
                    }
                }

                // A full flush takes precedence over a decrease; at most one of the two runs.
                if ( bIsFlushAll )
                {
                    CacheManager.instance.removeAllBattleCache();
                }
                else if( bIsDecreace)
                {
                    CacheManager.instance.decreaseBattleCache();
                }
                // Example: leaving to a scene (`copyGoto` null) closes the relay connection,
                // leaving for a PVE copy closes it, and leaving for an arena or infinity copy
                // keeps it open.
                bool closeConnection = null == copyGoto;
                if (!closeConnection && copyGoto.getCopyType() != CopyConfigData.COPY_TYPE_ARENA && copyGoto.getCopyType() != CopyConfigData.COPY_TYPE_INFINITY)
                {
                    closeConnection = true;
                }
                if (closeConnection)
                {
                    ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().closeConnection();
                }
            }            

            // These clean-up steps run even when `config` is null, for every `None` change type.
            this.stopFindPath(true);
            this.removeAllSpecitiedPlayers( false );
            //退出副本时进行效果槽清理
            this.clearMagicEffects();
        }

        public void onEnterSceneBuilding( BuildingConfigData config,SceneBuildingConfig sceneConfig,CommonEnumDefine.SceneChangeType changeType )
        {
            // A non-`None` change type still reports building entry success but skips NPC, camera,
            // transport and position handling.
            if( changeType != CommonEnumDefine.SceneChangeType.None )
            {
                sendNotification( ApplicationNotificationCenter.ENTER_BUILDING_SUCCESS, config, string.Empty );
                return;
            }

            this.processBuildingNPCStates();

            // Marks the camera dummy position dirty before transport handling, since entering a
            // building moves the view.
            TargetCameraBase.DummyPosDirty = true;
            this.processTransportSituation();

            sendNotification( ApplicationNotificationCenter.ENTER_BUILDING_SUCCESS, config, string.Empty );

            // In city and sea scenes, the fighter's current position is synced after the success
            // notification.
            if ( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_CITY
                || ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_SEA )
            {
                IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                if ( null != player )
                {
                    player.getFighter().syncCurrentPosition();
                }
            }
        }
        public void onLeaveSceneBuilding( BuildingConfigData config,CommonEnumDefine.SceneChangeType changeType )
        {
            // As on entry, a non-`None` change type only sends the leave notification.
            if( changeType != CommonEnumDefine.SceneChangeType.None )
            {
                sendNotification( ApplicationNotificationCenter.LEAVE_BUILDING_SUCCESS, config, string.Empty );
                return;
            }

            TargetCameraBase.DummyPosDirty = true;

            int scene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
            // Hides the windows of the current scene that belong to this building's type before
            // announcing the leave.
            ApplicationControllerCenter.getInstance().windowApplicationController().hideSceneWindows( scene, config.getType() );

            sendNotification( ApplicationNotificationCenter.LEAVE_BUILDING_SUCCESS, config, string.Empty );

            if ( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_CITY
                || ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_SEA )
            {
                IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                if ( null != player )
                {
                    player.getFighter().syncCurrentPosition();
                }
            }
        }
        #endregion

        public void onReturnScene(BaseCopyConfigData config )
        {
            //刷新静态NPC任务通知
            this.refreshTaskStaticNpcCity();

            // As after entering or leaving a building, the fighter's position is synced only in
            // city and sea scenes.
            if ( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_CITY
                || ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_SEA )
            {
                IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                if ( null != player )
                {
                    player.getFighter().syncCurrentPosition();
                }
            }
        }

        /// <summary>
        /// 点击了人物
        /// </summary>
        /// <param name="player">设置的人物</param>
        public void onClickNPC( IPlayer player ,bool byDistance = false)
        {
            // The NPC id comes from the `RoleSpriteConfig` on the player's visual object. Without
            // that component, the click is ignored.
            GameObject npcGameObject = player.getVisualObject();
            RoleSpriteConfig roleSpriteConfig = npcGameObject.GetComponent<RoleSpriteConfig>();
            if ( null == roleSpriteConfig )
            {
                return;
            }
            NPCConfigData npcConfig = (NPCConfigData)ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_NPC, roleSpriteConfig.npcID );
            processClickNPC( npcConfig, player.getVisualObject() );          
        }

        /// <summary>
        /// 点击了静态的npc
        /// </summary>
        /// <param name="npcObj">所点击的NPC</param>
        public void onClickStaticNPC( ISceneNPCObject npcObj )
        {
            // A rob ship object opens the rob ship pop-up with its id. Every other static NPC is
            // routed through `processClickNPC` using its configured NPC id.
            if(npcObj is SceneRobNPCObject)
            {
                AppCC.instance.popUpController.showPopInfo(PopInfoDefine.TYPE_ROB_SHIP, (npcObj as SceneRobNPCObject).getId());
            }
            else
            {
                NPCConfigData npcConfig = (NPCConfigData)ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_NPC, npcObj.getNPCID() );
                processClickNPC( npcConfig, npcObj.getVisualObject() );  
            }
        }

        /// <summary>
        /// Acts only for copy bags of the single type; other bag types fall through with no effect.
        /// A copy bag state of 0 shows the "cannot enter" prompt and stops.
        /// </summary>
        private void onClickCopySpot( int copybagid )
        {
            CopyBagConfigData bagConfigData = (CopyBagConfigData)ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_COPY_BAG_SPOT, copybagid );
            if ( null == bagConfigData )
            {
                return;
            }

            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete( "COPY_CLICK_ITEM" );
            if( bagConfigData.getBagType() == CommonHead.COPY_BAG_TYPE_SINGLE )
            {
                int bosSmallCopyState = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBagState( copybagid );

                if( bosSmallCopyState == 0 )
                {
                    string describeMessage = LanguageConfig.instance.getCommonString( CommonFormatString.STR_CANNOT_ENTER_BOSS_COPY );
                    ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox( describeMessage, PromptDefine.AudioStyle.None );
                    return;
                }

                List<ISceneNPCObject> staticNpcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
                // Among static NPCs of type 99, only the one whose copy bag matches the clicked
                // bag shows the player marker, and the camera looks at it. Every other type-99 NPC
                // has its marker turned off. These NPCs are cast to `CopyBagNPCItem`, so type-99
                // static NPCs must be of that class.
                for(int i = staticNpcs.Count ,j = 0; j < i; j++)
                {
                    NPCConfigData npcConfig = (NPCConfigData)(ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_NPC, staticNpcs[j].getNPCID() ) as NPCConfigData);
                    if(null == npcConfig)
                    {
                        continue;
                    }
                    
                    if (npcConfig.getType() != 99)
                    {
                        continue;
                    }

                    int curCopyBagID = npcConfig.getCopyBagID();
                    CopyBagNPCItem mine = (CopyBagNPCItem)staticNpcs[j];
                    if (curCopyBagID == copybagid)
                    {
                        mine.m_myPlayerImage.SetActive(true);
                        CopyCamera.instance.onLookAtCopyItem(mine);
                    }
                    else
                    {
                        mine.m_myPlayerImage.SetActive(false);
                    }
                }
                // Opens the details for the bag's first copy after the markers are updated.
                ApplicationFacade.getInstance().SendNotification( ApplicationNotificationCenter.OPEN_COPY_DETAILS, bagConfigData.getFirstCopyID() );
            }
        }

        protected void processClickNPC( NPCConfigData cfg, GameObject npcObj )
        {
            // A missing NPC config, for example an unknown id from a click, ends the call here.
            // Only copy spot and elite spot types react; other types are ignored.
            if ( null == cfg )
            {
                return;
            }

            int type = cfg.getType();
            if ( type == NPCConfigData.TYPE_COPYSPOT )
            {
                this.onClickCopySpot( cfg.getCopyBagID() );
            }
            else if ( type == NPCConfigData.TYPE_ELITE_SPOT )
            {
                ApplicationFacade.getInstance().SendNotification( ApplicationNotificationCenter.TRY_ENTER_ELITE_COPY, cfg.getEliteSpot() );
            }
        }

        protected void onClickMoveComplete( object param )
        {
            // `param` must be a boxed int copy id; any other object makes the unboxing cast throw.
            ApplicationFacade.getInstance().SendNotification( ApplicationNotificationCenter.OPEN_COPY_DETAILS, (int)param );
        }

        /// <summary>
        /// 点击了玩家
        /// </summary>
        /// <param name="player">设置的人物</param>
        public void onClickFighter( IPlayer player )
        {
        }

        public void onClickPlayer( IPlayer player )
        {
            // Sends the clicked player's unique id so other views can open that player's details.
            if( player == null )
            {
                return;
            }
            ApplicationFacade.getInstance().SendNotification( ApplicationNotificationCenter.ON_CLICK_OTHER_PLAYER, player.getRoleData().uniqueID );
        }

        /// <summary>
        /// 点击了地图
        /// </summary>
        /// <param name="localPoint">点击的地图点</param>
        public void onClickTerrainAtPoint( Vector2 localPoint )
        {

        }

        /// <summary>
        /// 收到了可打开地图更新的通知
        /// </summary>
        /// <param name="list">可以打开的地图的列表</param>
        public void onOpenCitysUpdate( List<int> list )
        {

        }
        /// <summary>
        /// 增加地图角色
        /// </summary>
        /// <param name="player"></param>
        public void onAddTerrainPlayer( IPlayer player )
        {
        }
        /// <summary>
        /// 移除地图角色
        /// </summary>
        /// <param name="player"></param>
        public void onRemoveTerrainPlayer(IPlayer player)
        {

        }
        /// <summary>
        /// 当显示区域发生改变时，子类重写此方法处理显示区域改变后的更新逻辑
        /// </summary>
        /// <param name="showBound"></param>
        public void onShowBoundUpdate(Rectangle2 showBound)
        {
        }

        public void onNPCLocationComplete()
        {

        }

        public void onClickPlayerHeadTitle()
        {
        }

        protected void processCityDatas(SceneConfigData config)
        {
            // An elite island bag triggers the elite copy request, and the `ISLAND_OTHER` sea
            // requests copy bag progress for that island. Other scene types send nothing.
            int sceneType = config.getSceneType();
            if (sceneType == BaseCopyConfigData.TYPE_COPY_ISLAND)
            {
                IsLandBagConfigData tempBagConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ISLAND_BAG, config.getSceneValue()) as IsLandBagConfigData;

                if (tempBagConfigData.getIslandType() == CommonHead.COPY_BAG_TYPE_ELITE)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_ELITE_COPY_DO);
                }
            }
            else if (sceneType == BaseCopyConfigData.TYPE_SEA)
            {
                if (config.getSceneValue() == IsLandBagConfigData.ISLAND_OTHER)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_COPY_BAG_PROGRESS_DO, IsLandBagConfigData.ISLAND_OTHER);
                }
            }
        }

        /// <summary>
        /// After this, every leave-position lookup returns false until NPCs are registered again
        /// through `onAddNewNPCSuccess`.
        /// </summary>
        protected void clearNPCsMap()
        {
            m_npcTypeMap.Clear();
            m_npcFindMap.Clear();
        }

        /// <summary>
        /// Registers an NPC in both lookups used by the leave-position queries. The id map keeps
        /// the first entry per NPC id, so a repeated registration does not update its positions.
        /// The type map keeps one entry per id within a type. Example: adding NPC 40 of type 98
        /// twice leaves one entry in each map.
        /// </summary>
        protected void onAddNewNPCSuccess( NPCConfigData npcConfig, Vector3 findPosition, Vector3 leavePosition, Vector3 leaveRotation )
        {
            if ( !m_npcFindMap.ContainsKey( npcConfig.getId() ) )
            {
                m_npcFindMap.Add( npcConfig.getId(), new PathNPCVO( npcConfig.getId(), findPosition, leavePosition, leaveRotation ) );
            }

            List<PathTypeNPCVO> typeNPC = null; 
            if ( !m_npcTypeMap.ContainsKey( npcConfig.getType() ) )
            {
                typeNPC = new List<PathTypeNPCVO>();
                m_npcTypeMap.Add( npcConfig.getType(), typeNPC );
            }
            else
            {
                typeNPC = m_npcTypeMap[npcConfig.getType()];
                int size = typeNPC.Count;
                for ( int i = 0; i < size; i++ )
                {
                    if ( typeNPC[i].npcId == npcConfig.getId())
                    {
                        return;
                    }
                }
            }
            // Each type entry carries the NPC function parameter, which
            // `getNPCLeavePositionByTypeValue` matches against, with -1 meaning the default for
            // the type.
            typeNPC.Add( new PathTypeNPCVO( npcConfig.getType(), npcConfig.getId(), npcConfig.getNPCFuncParam() ) );
        }

        protected void refreshCampusNPCStateAtSceneChangeType()
        {
            // Only a campus scene is refreshed: every static NPC is hidden first, then campus NPC
            // states are applied again, so NPCs left over from the previous state stay hidden.
            if ( m_curSceneType == BaseCopyConfigData.TYPE_CAMPUS )
            {
                List<ISceneNPCObject> staticNpcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();

                for( int i = staticNpcs.Count, j = 0; j < i; j++ )
                {
                    staticNpcs[j].hide();
                }
                this.processCampusNPCStates();
            }
        }


        /// <summary>
        /// 处理城市NPC
        /// </summary>
        protected void processCityNPCStates()
        {
            // Applies NPC states for the current scene type and, for some types, restores the
            // saved player position. Scene types not listed here are left untouched.
            switch ( m_curSceneType )
            {
                case BaseCopyConfigData.TYPE_CITY:
                {
                    this.processCommonCityNPCStates();

                    // When no position was saved for the current scene, the position is restored
                    // based on the last scene and its type instead.
                    if ( !this.loadScenePosition( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(), m_curSceneType ) )
                    {
                        this.loadScenePositionByLastScene( ApplicationControllerCenter.getInstance().terrainApplicationController().getLastScene(), ApplicationControllerCenter.getInstance().terrainApplicationController().getLastSceneType() );
                    }
                }
                break;
                case BaseCopyConfigData.TYPE_COPY_ISLAND:
                {
                    this.processIslandSingleCopyNPCStates();
                    this.processIslandEliteCopyBagStates();
                }
                break;
                case BaseCopyConfigData.TYPE_SEA:
                {
                    // The wanted operator's flag is 1 only when the wanted task is completed, and
                    // it must be set before `init` reads the scene's wanted enemy born points.
                    int islandTaskState = ApplicationControllerCenter.getInstance().taskController.getTaskState( GameCommonInfo.WANTED_TASK_ID );
                    if ( islandTaskState == TaskController.STATE_COMPLETED )
                    {
                        m_wantedOpereator.wantedTaskFlag = 1;
                    }
                    else
                    {
                        m_wantedOpereator.wantedTaskFlag = 0;
                    }

                    m_wantedOpereator.init( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneConfig().wantedEnemyBorns );

                    this.processSeaNPCStates();
                    this.processIslandWantedCopyBagStates( true );

                    IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    // A player with a valid landing id is put back on a landing spot. The stored
                    // landing index is used when it lies in range; otherwise the first main
                    // landing spot is used, or the first spot if none is main. Example: index 5
                    // with three spots falls back to the main spot search.
                    if ( null != myPlayer && myPlayer.getLandingId() != CommonHead.ISLAND_LANDING_ID_INVALID )
                    {
                        IslandLandingNPCObject landingNPC = null;
                        List<IslandLandingNPCObject> landingSpots = ApplicationControllerCenter.getInstance().terrainApplicationController().getLandingNPCs( myPlayer.getLandingId() );
                        if ( null != landingSpots && landingSpots.Count > 0 )
                        {
                            if ( myPlayer.getLandingIndex() >= 0 && myPlayer.getLandingIndex() < landingSpots.Count )
                            {
                                landingNPC = landingSpots[myPlayer.getLandingIndex()];
                            }
                            else
                            {
                                for( int i = landingSpots.Count, j = 0; j < i; j++ )
                                {
                                    IslandLandingNPCObject landing = landingSpots[j];
                                    if( landing.mainLandingSpot )
                                    {
                                        landingNPC = landingSpots[j];
                                        break;
                                    }
                                }

                                if( null == landingNPC )
                                {
                                    landingNPC = landingSpots[0];
                                }
                            }


                            if ( null != landingNPC )
                            {
                                // Distance viewers are hidden before the landing spot and the
                                // fighter are switched into landing.
                                DistanceViewerManagerCenter.instance.hideDistanceViewers();

                                landingNPC.landing( myPlayer );
                                myPlayer.getFighter().onLanding( true, myPlayer.getLandingId(), myPlayer.getLandingIndex() );
                            }
                        }
                    }

                    if ( !this.loadScenePosition( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(), m_curSceneType ) )
                    {
                        this.loadScenePositionByLastScene( ApplicationControllerCenter.getInstance().terrainApplicationController().getLastScene(), ApplicationControllerCenter.getInstance().terrainApplicationController().getLastSceneType() );
                    }
                }
                break;
                case BaseCopyConfigData.TYPE_CAMPUS:
                {
                    this.processCampusNPCStates();
                    this.loadScenePosition( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(), m_curSceneType );
                }
                break;
                // Scene type 11 gets the common city NPC states and a saved-position load, but no
                // fallback to the last scene.
                case 11:
                {
                    this.processCommonCityNPCStates();
                    this.loadScenePosition( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(), m_curSceneType );
                }
                break;
                case CommonHead.SCENE_TYPE_CAMPUS_SUB:
                {
                    // The campus sub scene applies only the common NPC states, with no position
                    // restore.
                    this.processCommonCityNPCStates();
                }
                break;

            }

        }

        /// <summary>
        /// 处理副本NPC
        /// </summary>
        protected void processCopyNPCStates()
        {
            List<ISceneNPCObject> staticNpcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
            if(staticNpcs.Count > 0)
            {
                for(int i = staticNpcs.Count, j = 0; j < i; j++)
                {
                    // Each static NPC is updated on its own; the return value of the single update
                    // is not used here.
                    this.processSingleCopyNPCState( staticNpcs[j] );
                }
            }
        }

        /// <summary>
        /// Sets the visibility and state of one copy NPC from its type. The result is false only
        /// for a condition-checked type whose conditions did not hide it, meaning it stays active.
        /// A missing id, a missing config, an unchecked type, or a condition-hidden NPC all return
        /// true.
        /// </summary>
        protected bool processSingleCopyNPCState( ISceneNPCObject npcObj )
        {
            if( npcObj.getNPCID() > 0 )
            {
                NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_NPC, npcObj.getNPCID() ) as NPCConfigData;
                if( null == npcConfig )
                {
                    return true;
                }

                bool npcActive = false;
                if ( npcConfig.getType() == NPCConfigData.TYPE_TREASURE )
                {
                    CopyConfigData curConfig = ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyConfig() as CopyConfigData;
                    if ( null != curConfig )
                    {
                        int boxParam = npcObj.getNPCParam();
                        int bozIndex = -1;
                        bool boxOpen = false;
                        // Treasure parameters below 10 name a normal box and 10 or more a magic
                        // box. Example: parameter 3 reads box slot 2 and parameter 12 reads magic
                        // box slot 1. An index of -1 leaves the box shown as closed.
                        if ( boxParam < 10 )
                        {
                            bozIndex = curConfig.getBoxId( boxParam - 1 );
                            if ( bozIndex != -1 )
                            {
                                boxOpen = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyBoxOpen( curConfig.getCopyID(), bozIndex );
                            }
                        }
                        else
                        {
                            bozIndex = curConfig.getMagicBoxId( boxParam - 11 );
                            if ( bozIndex != -1 )
                            {
                                CopyBagConfigData bagConfig = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.CONFIG_COPY_BAG_SPOT, curConfig.getCopyBag() ) as CopyBagConfigData;
                                if ( null != bagConfig )
                                {
                                    boxOpen = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyMagicBoxOpen( bagConfig.getIsLandBag(), bozIndex );
                                }
                            }
                        }

                        // State 1 marks an opened box and 0 a closed one. The box index is passed
                        // along with it, and the box is shown only when a current copy config
                        // exists.
                        npcObj.setNPCState( ( boxOpen ? 1 : 0 ), bozIndex );
                        npcObj.show();
                    }
                    else
                    {
                        npcObj.hide();
                    }
                }
                else if ( npcConfig.getType() == NPCConfigData.TYPE_ELITE_SPOT )
                {
                    npcObj.hide();

                    npcActive = true;
                }
                else if ( npcConfig.getType() == NPCConfigData.TYPE_TRANSPORT_SPOT )
                {
                    npcObj.hide();

                    npcActive = true;
                }
                else if ( npcConfig.getType() == NPCConfigData.TYPE_MAGIC_PATH_POINT )
                {
                    npcObj.hide();

                    npcActive = true;
                }
                else if ( npcConfig.getType() == CommonEnumDefine.NPCType.VIP_SPOT )
                {
                    npcObj.setNPCState( 0, npcConfig.getNPCFuncParam() );
                    npcObj.show();
                }
                else if ( npcConfig.getType() == NPCConfigData.TYPE_TASK_NPC )
                {
                    npcObj.hide();
                    
                    npcActive = true;

                    this.refreshSingleDynamicNPCTaskState( npcObj, npcConfig );
                }
                else if ( npcConfig.getType() == CommonEnumDefine.NPCType.NPC_IN_COPY_BOX )
                {
                    npcObj.hide();

                    npcActive = true;
                }
                else if ( npcConfig.getType() == CommonEnumDefine.NPCType.NPC_TASK_SPAWN_IN_NORMAL_COPY
                         || npcConfig.getType() == CommonEnumDefine.NPCType.NPC_TASK_SPAWN_IN_HARD_COPY )
                {
                    // The NPC parameter holds the copy task id whose show flag decides whether
                    // this spawned task NPC appears, with state 1 when shown.
                    int copyTaskId = npcObj.getNPCParam();

                    bool state = AppCC.instance.taskController.isCopyNpcShow(copyTaskId);
                    if ( state )
                    {
                        npcObj.show();
                        npcObj.setNPCState( 1, null );
                    }
                    else
                    {
                        npcObj.hide();
                    }
                    
                }
                else if ( npcConfig.getType() == NPCConfigData.NPC_TYPE_WANTED )
                {
                    npcObj.hide();

                    npcActive = true;
                }


                if ( npcActive )
                {
                    // Condition-checked types start hidden. When the conditions report hidden, the
                    // NPC is added once to `m_hidenNPCList` and treated as inactive. The display
                    // flag alone decides whether it is finally shown.
                    bool active = true;
                    bool hidden = false;
                    bool display = false;
                    if ( this.checkNPCShowConditions( npcObj.getActiveCondition(), npcObj.getShowCondition(), ref hidden, ref display ) && hidden )
                    {
                        if ( !m_hidenNPCList.Contains( npcObj ) )
                        {
                            m_hidenNPCList.Add( npcObj );
                        }

                        active = false;
                    }

                    if ( !display )
                    {
                        npcObj.hide();
                    }
                    else
                    {
                        npcObj.show();
                    }

                    return !active;
                }
            }

            return true;
        }

        /// <summary>
        /// 处理建筑物NPC
        /// </summary>
        protected void processBuildingNPCStates()
        {
            this.processCommonCityNPCStates();
        }


        /// <summary>
        /// 以NPC的类型取得NPC的离开位置和朝向
        /// <param name="type">NPC类型</param>
        /// <param name="pos">NPC所对应的位置</param>
        /// <returns>
        /// true - 取得成功
        /// false - 取得失败
        /// </returns>
        /// </summary>
        protected bool getNPCLeavePositionByType( int type, ref Vector3 pos, ref Vector3 rotation )
        {
            if ( m_npcTypeMap.ContainsKey( type ) && m_npcTypeMap[type].Count > 0 )
            {
                int npcId = m_npcTypeMap[type][0].npcId;
                if ( m_npcFindMap.ContainsKey( npcId ) )
                {
                    pos = m_npcFindMap[npcId].leavePosition;
                    rotation = m_npcFindMap[npcId].leaveRotation;

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Picks the NPC of the given type whose parameter equals `param`, stopping at the first
        /// match. Otherwise it uses the last entry with parameter -1 seen in the scan. Example:
        /// entries (-1, A) and (5, B) give B for param 5 and A for param 7. With no match and no
        /// default, it returns false and leaves the outputs unchanged.
        /// </summary>
        protected bool getNPCLeavePositionByTypeValue( int type, int param, ref Vector3 pos, ref Vector3 rotation )
        {
            if ( m_npcTypeMap.ContainsKey( type ) )
            {
                List<PathTypeNPCVO> typeNpcList = m_npcTypeMap[type];
                if ( typeNpcList.Count > 0 )
                {
                    PathTypeNPCVO defaultNpc = null;
                    PathTypeNPCVO npc = null;
                    for ( int i = typeNpcList.Count, j = 0; j < i; j++ )
                    {
                        if ( typeNpcList[j].npcParam == -1 )
                        {
                            defaultNpc = typeNpcList[j];
                        }
                        else if ( param == typeNpcList[j].npcParam )
                        {
                            npc = typeNpcList[j];
                            break;
                        }
                    }

                    if ( null == npc )
                    {
                        npc = defaultNpc;
                    }

                    if ( null != npc )
                    {
                        if ( m_npcFindMap.ContainsKey( npc.npcId ) )
                        {
                            pos = m_npcFindMap[npc.npcId].leavePosition;
                            rotation = m_npcFindMap[npc.npcId].leaveRotation;

                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
