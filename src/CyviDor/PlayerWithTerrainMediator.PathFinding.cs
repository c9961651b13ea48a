/*
 * Drives the player's automatic path-finding: a request arrives as a PathVO, a PathVOForNPC or a
 * PathParams, is checked against config and game state, may be prefixed by a chain of pre-paths,
 * and is then either carried out at once (scene transport, opening a mediator, sending a
 * notification) or expanded into named steps that are walked one at a time. All progress lives in
 * m_currentPathParams: the active vo, its config, the current startStep and the isStale flag,
 * where isStale true means no search is running. m_currentPausedPathVO holds a request deferred by
 * guide or story mode or by tryPausePathFind, and m_currentBackPathParams holds the return-trip
 * config. The usual flow is tryFindPath, then tryFindPathInner, then executeFindPathStep, then
 * tryFindPathStep repeatedly, and finally tryCompletePathFind, which either starts the next
 * chained PathVO or sends the end notifications.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ProtoBuf;
using CyviDor;

namespace CyviDor
{
    public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator,
            ITerrainApplicationControllerEventListener,
            IGlobalTimerLocalListener,
            IGlobalTimerSyncListener
    {
        /// <summary>
        /// Builds a return trip to the saved scene, or to the saved city-or-sea scene when
        /// cityOrSeaOnly is set, and starts it as a transport search. The path id passed to
        /// setCustomConfig is int.MaxValue, the same value tryFindPath(PathVO) treats as "reuse
        /// m_currentBackPathParams", so a paused back trip can be resumed through the normal entry
        /// point.
        /// </summary>
        protected void goBackLastScene(bool cityOrSeaOnly)
        {
            // A sceneId of zero or less means nothing was recorded, and the method then does
            // nothing.
            LastSceneVO vo = cityOrSeaOnly ? m_lastCityOrSeaVO : m_lastSceneVO;

            if (vo.sceneId > 0)
            {
                // The scene config type picks the path type written into the params. A missing
                // config, or scene type 2, abandons the return.
                SceneConfigData sceneData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, vo.sceneId) as SceneConfigData;
                if (sceneData != null && sceneData.getType() != 2)
                {
                    // Created lazily once and then reused; every call overwrites its whole config,
                    // so nothing from an earlier return leaks into the new one.
                    if (m_currentBackPathParams == null)
                    {
                        m_currentBackPathParams = new PathParams();
                    }

                    // Scene type 3 targets the scene value with path type 4. Other types use path
                    // type 9 when on a type-4 scene with a saved landing, path type 8 when a
                    // building was saved, and path type 5 (plain scene id) otherwise.
                    if (sceneData.getType() == 3)
                    {
                        m_currentBackPathParams.setCustomConfig(int.MaxValue, 4, sceneData.getSceneValue(), 0, 0, 0, 0, GameFunction.getDefaultFindPathTextBySceneConfig(sceneData));
                    }
                    else
                    {
                        // Lets a type-4 scene without a saved landing fall through to the building
                        // or plain-scene choice.
                        bool hasDone = false;
                        if (sceneData.getType() == 4 && vo.landingId != 0)
                        {
                            hasDone = true;
                            m_currentBackPathParams.setCustomConfig(int.MaxValue, 9, vo.landingId, vo.landingIndex, sceneData.getId(), vo.buildingType, 0, GameFunction.getDefaultFindPathTextBySceneConfig(sceneData));
                        }
                        if (!hasDone)
                        {
                            if (vo.buildingType != 0)
                            {
                                m_currentBackPathParams.setCustomConfig(int.MaxValue, 8, vo.buildingType, 0, sceneData.getId(), 0, 0, GameFunction.getDefaultFindPathTextBySceneConfig(sceneData));
                            }
                            else
                            {
                                m_currentBackPathParams.setCustomConfig(int.MaxValue, 5, sceneData.getId(), 0, 0, 0, 0, GameFunction.getDefaultFindPathTextBySceneConfig(sceneData));
                            }
                        }
                    }

                    // Passes true for transport, so tryFindPathInner skips pre-path insertion and
                    // takes the direct scene-entry branch instead of walking steps.
                    tryFindPath(m_currentBackPathParams, true);
                }
            }
        }

        //如果可以找最高级副本包没有打过，就自动跑副本
        private void tryfindMaxOpenCopyBag(int pathid)
        {
            // find max open bag
            PathConfigData pathConfig = CDMC.instance.getData(ConfigDataType.PATH, pathid) as PathConfigData;
            // Only a path whose param1 is 2 asks getMaxCanFightCopyBag to include the
            // island-appearance check; for any other param1 the flag stays false.
            bool hasShowIslandBag = false;
            //当param1是2的时候需要判断岛屿浮现，当参数是1和3的时候不需判断这一项

            if (pathConfig.getParam1() == 2)
            {
                hasShowIslandBag = true;
            }
            
            // The resulting id is looked up as a copy-bag config; if no config exists, the search
            // simply ends here with nothing started.
            int maxCanShootCopyBagID = AppCC.instance.copyController.getMaxCanFightCopyBag(hasShowIslandBag);

            CopyBagConfigData maxOpenCopyBagConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_COPY_BAG_SPOT, maxCanShootCopyBagID) as CopyBagConfigData;
            if (null == maxOpenCopyBagConfig)
            {
                if (DebugInfo.DEBUG)
                    UnityEngine.Debug.LogError("寻路还没有发现可以打的副本包ID：" + maxCanShootCopyBagID);
                return;
            }
            // Prefers a path configured for the copy bag itself, and otherwise falls back to the
            // path of the island bag that owns it. If neither exists, nothing is started.
            PathConfigData copybagPathConfig = PathConfigData.getCopyBagPathByID(maxCanShootCopyBagID);
            //如果没有对应副本包的配置，用副本包对应的岛屿包的来寻路
            if (null == copybagPathConfig)
            {
                copybagPathConfig = PathConfigData.getIslandPathByID(maxOpenCopyBagConfig.getIsLandBag());
            }
            if (copybagPathConfig == null)
            {
                if (DebugInfo.DEBUG)
                {
                    UnityEngine.Debug.LogError(string.Format("没有合适的寻路配置：{0}", maxCanShootCopyBagID));
                }
                return;
            }
            // Re-enters the public entry point with the resolved path, so duplicate detection and
            // guide or story deferral apply to it as well.
            PathVO findVO = PathVO.createVO(copybagPathConfig.getId());
            tryFindPath(findVO);
        }

        /// <summary>
        /// Ends any step-based search first, so a later step callback cannot redirect the player
        /// away from this raw position.
        /// </summary>
        protected void tryFindPosition(Vector3 pos)
        {
            stopFindPath();
            findPosition(pos);
        }

        protected void stopFindPosition()
        {
            // Position moves are driven directly by the player controller, so stopping them is a
            // single stopMove call.
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();
        }

        /// <summary>
        /// Main entry for a configured path. While a search is active, a request for the same
        /// pathID is dropped as a duplicate and a different one breaks the current search. Example:
        /// active path 12, request 12 returns at once; request 15 stops path 12 and continues.
        /// </summary>
        protected void tryFindPath(PathVO findVO)
        {
            if (!(m_currentPathParams.isStale))
            {
                if (m_currentPathParams.vo.pathID == findVO.pathID)
                {
                    return;
                }
                tryBreakPathFind();
            }
            // While a function guide or story mode is running, the request is only remembered in
            // m_currentPausedPathVO and must be restarted later through tryResumePathFind.
            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW))
            {
                m_currentPausedPathVO = findVO;
                return;
            }

            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_MODE))
            {
                m_currentPausedPathVO = findVO;
                return;
            }
            
            // Any earlier paused request is discarded once a new one is actually started.
            m_currentPausedPathVO = null;
            // int.MaxValue selects the stored back-trip params. The PathVO built by the PathParams
            // overload keeps only the transport flag, with no backup id and no nextPathVO, so a
            // chain hanging off this request is not followed.
            if (findVO.pathID == int.MaxValue)
            {
                m_currentPathParams.setConfig(null);
                tryFindPath(m_currentBackPathParams, findVO.transport, 0, null);
            }
            else
            {
                // The VO is set before the config so that tryFindPathInner sees both belonging to
                // the same request.
                m_currentPathParams.vo = findVO;
                m_currentPathParams.setConfig(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PATH, findVO.pathID) as PathConfigData);
                tryFindPathInner();
            }
        }

        /// <summary>
        /// 找到路径成功后，判断是否为直接跳转类型路径，自己谁也不管
        /// </summary>
        protected bool tryFindOtherPath(int pathID)
        {
            // Returns true only when the path config exists and is of type 6 or 7, after
            // performing its action on the spot (show the configured mediator, or send the
            // configured notification). int.MaxValue, unknown ids and every other type return
            // false and do nothing.
            if (pathID != int.MaxValue)
            {
                PathConfigData pathData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PATH, pathID) as PathConfigData;
                if (pathData != null)
                {
                    if (pathData.getType() == 6)
                    {
                        GameFunction.showMediator(pathData.getMediatorName(), pathData.getNotifyParam());
                        return true;
                    }
                    else if (pathData.getType() == 7)
                    {
                        this.sendNotification(pathData.getNotification(), pathData.getNotifyParam());
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Starts a search straight from a prepared PathParams. Unlike the PathVO overload it does
        /// not break an active search, check for duplicates or defer for guide or story mode; it
        /// overwrites the current vo and config and dispatches at once.
        /// </summary>
        protected void tryFindPath(PathParams param, bool isTransport = false, int backupPathID = 0, PathVO nextVO = null)
        {
            PathVO vo = new PathVO();
            vo.pathID = param.getConfigPathId();
            vo.transport = isTransport;
            vo.backupPathID = backupPathID;
            vo.nextPathVO = nextVO;

            m_currentPathParams.vo = vo;
            // Copies the config rather than keeping the caller's object, so later setConfig or
            // clearConfig calls on the current params leave the caller's PathParams unchanged.
            m_currentPathParams.copyConfigFrom(param);
            tryFindPathInner();
        }

        /// <summary>
        /// Decides how the current request is carried out. If canFindPath refuses, the search is
        /// only marked stale and no step is created.
        /// </summary>
        protected void tryFindPathInner()
        {
            if (!(m_currentPathParams.canFindPath()))
            {
                m_currentPathParams.isStale = true;
                return;
            }
            // Cleared up front so that branches which create no steps (types 6 and 7) reach
            // executeFindPathStep with a null step and are marked stale at once, making them
            // one-shot actions.
            m_currentPathParams.startStep = null;
            switch (m_currentPathParams.getConfigPathType())
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 8:
                case 9:
                    // Type 3 goes from copy bag to island bag to island state. A missing config
                    // aborts silently, and island state 0 shows a prompt and aborts. These early
                    // returns leave isStale as it was.
                    if (m_currentPathParams.getConfigPathType() == 3)
                    {
                        CopyBagConfigData bagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_COPY_BAG_SPOT, m_currentPathParams.getConfigPathParam1()) as CopyBagConfigData;
                        if (bagData == null)
                        {
                            return;
                        }
                        IsLandBagConfigData islandBagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ISLAND_BAG, bagData.getIsLandBag()) as IsLandBagConfigData;
                        if (islandBagData == null)
                        {
                            return;
                        }
                        int islandState = AppCC.instance.copyController.getIslandState(islandBagData.getId());
                        if (islandState == 0)
                        {
                            AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(668), false, PromptDefine.AudioStyle.Common);
                            return;
                        }
                    }
                    // Type 4 checks islands of island type 5 against system 31 being open instead
                    // of checking the island state; either failure shows the same prompt and
                    // aborts.
                    if (m_currentPathParams.getConfigPathType() == 4)
                    {
                        IsLandBagConfigData islandBagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ISLAND_BAG, m_currentPathParams.getConfigPathParam1()) as IsLandBagConfigData;
                        if (islandBagData == null)
                        {
                            return;
                        }
                        if (islandBagData.getIslandType() == 5)  
                        { 
                            if(!AppCC.instance.myPlayerApplicationController().isSysOpen(31))
                            { 
                                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(668), false, PromptDefine.AudioStyle.Common);
                                return; 
                            } 
                        }
                        else
                        {
                            int islandState = AppCC.instance.copyController.getIslandState(islandBagData.getId());
                            if (islandState == 0)
                            {
                                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(668), false, PromptDefine.AudioStyle.Common);
                                return;
                            }
                        }
                    }

                    // Only a prompt: when already on the target landing of a type-4 scene, the
                    // message is shown but the search still continues.
                    if (m_curSceneType == 4 && m_currentPathParams.getConfigPathType() == 9)
                    {
                        int landingId = AppCC.instance.myPlayerController.getMyLandingId();
                        int myPathLandingId = m_currentPathParams.getConfigPathParam1();
                        if (landingId == myPathLandingId)
                        {
                            AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(554), false, PromptDefine.AudioStyle.Common);
                        }
                    }
                    

                    // In a type-3 scene, a type-4 path whose scene is the current one ends
                    // silently without moving.
                    if (m_curSceneType == 3 && m_currentPathParams.getConfigPathType() == 4)
                    {
                        int fromId = AppCC.instance.myPlayerController.getRoleData().getCurrentScene();
                        int goId = m_currentPathParams.getConfigPathSceneId();
                        if (fromId == goId)
                        {
                            return;
                        }
                    }

                    // For a type-3 path while in a type-3 scene, nothing happens if the details
                    // window already shows this bag's first copy. If the current scene's value
                    // equals the bag's island bag, all windows are hidden, then the player walks
                    // to the bag and its details open through the callbacks.
                    if (m_curSceneType == 3 && m_currentPathParams.getConfigPathType() == 3)
                    {
                        int copyBagID = m_currentPathParams.getConfigPathParamCopyBagId();
                        CopyBagConfigData bagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_COPY_BAG_SPOT, copyBagID) as CopyBagConfigData;
                        if (bagData == null)
                        {
                            return;
                        }
                        //删除详情界面，不用找
                        CopyDetailsMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("COPY_DETAILS_MEDIATOR") as CopyDetailsMediator;
                        if (mediator.isWindowVisibled() && mediator.getCurCopyID() == bagData.getFirstCopyID())
                        {
                            return;
                        }

                        BaseCopyConfigData curBaseScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBaseCopyConfigData();

                        if (( curBaseScene as SceneConfigData).getSceneValue() == bagData.getIsLandBag())
                        {
                            ApplicationControllerCenter.getInstance().windowApplicationController().hideAllWindowAndFullScreen(onHideAllWindowAndFullScreenAtIslandCopyFindCopy);
                            return;
                        }
                    }

                    // For a type-5 path while in a type-1 scene that is already the target, the
                    // request is replaced by its nextPathVO and re-dispatched, or simply dropped
                    // when there is none. Example: chain A (scene 7) then B while in scene 7 runs
                    // B immediately.
                    if (m_curSceneType == 1 && m_currentPathParams.getConfigPathType() == 5)
                    {
                        int fromId = AppCC.instance.myPlayerController.getRoleData().getCurrentScene();
                        int goId = m_currentPathParams.getConfigPathParam1();
                        if (fromId == goId)
                        {
                            if (m_currentPathParams.vo.nextPathVO != null)
                            {
                                m_currentPathParams.vo = m_currentPathParams.vo.nextPathVO;
                                m_currentPathParams.setConfig(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PATH, m_currentPathParams.vo.pathID) as PathConfigData);
                                tryFindPathInner();
                            }
                            return;

                        }
                    }

                    // try insert pre path
                    if (m_currentPathParams.vo.transport == false && tryInsertPrePath(m_currentPathParams, 0))
                    {
                        return;
                    }

                    // The config notification is used only when the VO has none of its own; body
                    // is cleared because it belonged to no notification from the config.
                    if (string.IsNullOrEmpty(m_currentPathParams.vo.notification) && !string.IsNullOrEmpty(m_currentPathParams.getConfigPathNotification()))
                    {
                        m_currentPathParams.vo.notification = m_currentPathParams.getConfigPathNotification();
                        m_currentPathParams.vo.body = null;
                    }

                    // Any NPC or position move still in progress is cancelled before the new route
                    // starts.
                    stopFindNPC();
                    stopFindPosition();

                    // Transport skips step creation: the player is placed directly in the target
                    // scene or building, and the method always returns before executeFindPathStep.
                    if (m_currentPathParams.vo.transport)
                    {
                        int sceneId = 0;

                        // Marks the search active, which tryCompletePathFind requires before it
                        // will finish the search and send its notifications.
                        m_currentPathParams.isStale = false;
                        m_currentPathParams.startStep = new PathStepParams();

                        // Type 3: if the bag's island is in the current scene, the player is sent
                        // to the copy bag and the search completes with doNext false, so a chained
                        // VO is only stored in m_currentNextPathVO. Otherwise the island's scene
                        // becomes the target and the position is reset to the sea bag's scene with
                        // type 4.
                        if (m_currentPathParams.getConfigPathType() == 3)
                        {
                            CopyBagConfigData bagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_COPY_BAG_SPOT, m_currentPathParams.getConfigPathParamCopyBagId()) as CopyBagConfigData;
                            if (bagData != null)
                            {
                                IsLandBagConfigData islandBagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ISLAND_BAG, bagData.getIsLandBag()) as IsLandBagConfigData;
                                if (islandBagData != null)
                                {
                                    if (islandBagData.getSceneID() == ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
                                    {
                                        findCopyBag(bagData.getId());
                                        tryCompletePathFind(false);
                                        return;
                                    }
                                    else
                                    {
                                        sceneId = islandBagData.getSceneID();
                                        SeaBagConfigData seaBagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SEA_BAG, islandBagData.getSeaBagID()) as SeaBagConfigData;
                                        if (seaBagData != null)
                                        {
                                            resetScenePosition(seaBagData.getSceneID(), 4, 0);
                                        }
                                    }
                                }
                                // The island's landing id is recorded with index -1 so that scene
                                // entry places the player at that landing.
                                ApplicationControllerCenter.getInstance().myPlayerApplicationController().setMyLandingId(islandBagData.getLandingId(), -1);
                            }
                        }
                        else if (m_currentPathParams.getConfigPathType() == 4)
                        {
                            IsLandBagConfigData islandBagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ISLAND_BAG, m_currentPathParams.getConfigPathParamIslandId()) as IsLandBagConfigData;
                            if (islandBagData != null)
                            {
                                if (islandBagData.getSceneID() == ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
                                {
                                    tryCompletePathFind(false);
                                    return;
                                }
                                else
                                {
                                    // Same handling as type 3, except that arriving in the current
                                    // scene completes the search without any copy-bag move.
                                    sceneId = islandBagData.getSceneID();
                                    SeaBagConfigData seaBagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SEA_BAG, islandBagData.getSeaBagID()) as SeaBagConfigData;
                                    if (seaBagData != null)
                                    {
                                        resetScenePosition(seaBagData.getSceneID(), 4, 0);
                                    }
                                }
                            }
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().setMyLandingId(islandBagData.getLandingId(), -1);
                        }
                        else if (m_currentPathParams.getConfigPathType() == 5)
                        {
                            // For type 5, param1 is the scene id itself, as goBackLastScene writes
                            // it; every other type reads the scene from the config.
                            sceneId = m_currentPathParams.getConfigPathParam1();
                        }
                        else
                        {
                            sceneId = m_currentPathParams.getConfigPathSceneId();
                        }

                        // Already in the target scene: a different configured building is entered.
                        // When the configured building type is zero or less, enterSceneBuilding is
                        // called with the current building type and true. Same building: the
                        // current landing is processed and the search completes without chaining.
                        if (sceneId == ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
                        {
                            if (m_currentPathParams.getConfigPathBuildingType() != ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType())
                            {
                                if (m_currentPathParams.getConfigPathBuildingType() > 0)
                                {
                                    ApplicationControllerCenter.getInstance().terrainApplicationController().enterSceneBuilding(m_currentPathParams.getConfigPathBuildingType(), false);
                                }
                                else
                                {
                                    ApplicationControllerCenter.getInstance().terrainApplicationController().enterSceneBuilding(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType(), true);
                                }
                            }
                            else
                            {
                                processTransportSituationInner(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId(), ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingIndex());
                                tryCompletePathFind(false);
                            }
                        }
                        else
                        {
                            // Changing scene: the building to enter after arrival is stored
                            // globally, taken from param1 for type 8 and otherwise from the config
                            // building type when positive.
                            if (m_currentPathParams.getConfigPathType() == 8)
                            {
                                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEXT_SCENE_BUILDING, m_currentPathParams.getConfigPathParam1());
                            }
                            else if (m_currentPathParams.getConfigPathBuildingType() > 0)
                            {
                                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEXT_SCENE_BUILDING, m_currentPathParams.getConfigPathBuildingType());
                            }
                            // When the target scene's city has an upper scene, its landing (if
                            // non-zero) is recorded and the position is reset to that upper scene
                            // before the server request.
                            SceneConfigData scene = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, sceneId) as SceneConfigData;
                            if (scene != null)
                            {
                                CityConfigData cityConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CITY, scene.getSceneValue()) as CityConfigData;
                                if (cityConfigData != null && cityConfigData.getUpScene() > 0)
                                {
                                    if (cityConfigData.getUpLand() != 0)
                                    {
                                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().setMyLandingId(cityConfigData.getUpLand(), -1);
                                    }

                                    SceneConfigData upscene = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, cityConfigData.getUpScene()) as SceneConfigData;
                                    if (upscene != null)
                                    {
                                        resetScenePosition(upscene.getId(), upscene.getType(), 0);
                                    }
                                }
                            }

                            // Scene entry is requested from the server; the search stays active,
                            // since isStale was set false above.
                            SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, sceneId);
                        }
                        return;
                    }
                    else
                    {
                        // Walking: the step creator builds the step list from the params and sets
                        // startStep, which executeFindPathStep then checks.
                        m_pathStepCreator.createStepsByType(m_currentPathParams);
                    }
                    break;

                // Types 6 and 7 act immediately; startStep stays null, so executeFindPathStep
                // marks the search stale.
                case 6:
                    GameFunction.showMediator(m_currentPathParams.getConfigPathMediatorName(), m_currentPathParams.getConfigPathNotifyParam());
                    break;

                case 7:
                    this.sendNotification(m_currentPathParams.getConfigPathNotification(), m_currentPathParams.getConfigPathNotifyParam());
                    break;

                // Type 10 resolves the highest available copy bag into another path and starts
                // that instead, returning before executeFindPathStep.
                case 10:
                    tryfindMaxOpenCopyBag(m_currentPathParams.getConfigPathId());
                    return;
            }
            executeFindPathStep();
        }


        /// <summary>
        /// A created first step activates the search. Walking searches announce the hint, signal
        /// the run start and hide all windows with the step run as the callback; transport searches
        /// run the callback directly. With no step the search is marked stale.
        /// </summary>
        protected void executeFindPathStep()
        {
            if (m_currentPathParams.startStep != null)
            {
                m_currentPathParams.isStale = false;

                if (m_currentPathParams.vo.transport == false)
                {
                    string hintText = GameFunction.getFindPathText(m_currentPathParams.getConfigPathType(), m_currentPathParams.getConfigPathDesc(), m_currentPathParams.getConfigPathParam1());
                    sendNotification(ApplicationNotificationCenter.NPC_FIND_START, new PathHintVO(m_currentPathParams.getFinalConfig(), hintText));
                    sendNotification(ApplicationNotificationCenter.PLAYER_FIND_PATH_RUN_START);

                    ApplicationControllerCenter.getInstance().windowApplicationController().hideAllWindowAndFullScreen(onHideAllWindowAndFullScreen);
                }
                else
                {
                    onHideAllWindowAndFullScreen();
                }
            }
            else
            {
                m_currentPathParams.isStale = true;
            }
        }

        /// <summary>
        /// Opens the details of the bag's first copy once findCopyBag reports arrival; the bag id
        /// is read again from the current params at callback time.
        /// </summary>
        protected void onCallbackWhenFindCopyBagAtIslandBag()
        {
            int copyBagID = m_currentPathParams.getConfigPathParamCopyBagId();
            CopyBagConfigData bagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_COPY_BAG_SPOT, copyBagID) as CopyBagConfigData;
            sendNotification(ApplicationNotificationCenter.OPEN_COPY_DETAILS, bagData.getFirstCopyID());
        }

        /// <summary>
        /// Collects the configured pre-path ids for a scene and type, then builds and starts the
        /// chain the same way as for the params overload.
        /// </summary>
        protected bool tryInsertPrePath(int pathID, bool transport, PathVO nextVO, int sceneID, int type)
        {
            List<int> matchIDs = GameFunction.getPathIdsBySceneID(sceneID, type);
            return tryInsertPrePathInner(pathID, transport, nextVO, matchIDs);
        }

        /// <summary>
        /// VOs that were themselves inserted never insert again; the current VO becomes the tail,
        /// so the original request resumes after the pre-paths.
        /// </summary>
        protected bool tryInsertPrePath(PathParams param, int type)
        {
            if (param.vo.ignoreInsert)
            {
                return false;
            }
            List<int> matchIDs = GameFunction.getPathIdsByPathParams(param, type);
            return tryInsertPrePathInner(param.vo.pathID, param.vo.transport, param.vo, matchIDs);
        }

        /// <summary>
        /// Links every id in pathIds, except the current pathID, into a PathVO chain in list order,
        /// each with the caller's transport flag and ignoreInsert set, then appends nextVo and
        /// starts the head. Example: ids [3, 12, 5] with pathID 12 gives 3, then 5, then nextVo.
        /// Returns false, starting nothing, when the list is null, empty or holds only pathID.
        /// </summary>
        protected bool tryInsertPrePathInner(int pathID, bool transport, PathVO nextVo, List<int> pathIds)
        {
            PathVO head = null;
            PathVO tail = null;
            if (pathIds != null && pathIds.Count > 0)
            {
                PathVO vo = null;
                for (int i = 0, count = pathIds.Count; i < count; i++)
                {
                    if (pathID == pathIds[i])
                    {
                        continue;
                    }
                    vo = new PathVO();
                    vo.pathID = pathIds[i];
                    vo.transport = transport;
                    vo.ignoreInsert = true;
                    if (head == null)
                    {
                        head = vo;
                        tail = head;
                    }
                    else
                    {
                        tail.nextPathVO = vo;
                        tail = vo;
                    }
                }
            }
            if (head != null)
            {
                tail.nextPathVO = nextVo;
                // The chain is started through the public entry, which breaks the running search
                // because the head's id differs from it.
                tryFindPath(head);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the current step only if the search is still active and still has a VO when the
        /// window-hide callback fires.
        /// </summary>
        protected void onHideAllWindowAndFullScreen()
        {
            if (!(m_currentPathParams.isStale) && m_currentPathParams.vo != null)
            {
                tryFindPathStep();
            }
        }

        /// <summary>
        /// After windows close, walks to the copy bag from the current params, with the details
        /// window opened on arrival.
        /// </summary>
        protected void onHideAllWindowAndFullScreenAtIslandCopyFindCopy()
        {
            int copyBagID = m_currentPathParams.getConfigPathParamCopyBagId();
            findCopyBag(copyBagID, onCallbackWhenFindCopyBagAtIslandBag);
        }

        /// <summary>
        /// Starts an NPC search. Unlike tryFindPath it has no duplicate check and no guide or story
        /// deferral: an active search is always broken and any paused request is dropped. A null
        /// request does nothing.
        /// </summary>
        protected void tryFindPathForNPC(PathVOForNPC findVO)
        {
            if (findVO == null)
            {
                return;
            }

            if (!(m_currentPathParams.isStale))
            {
                tryBreakPathFind();
            }

            m_currentPausedPathVO = null;
            m_currentPathParams.vo = findVO;
            m_currentPathParams.setConfig(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PATH, findVO.pathID) as PathConfigData);
            m_currentPathParams.startStep = null;

            stopFindNPC();
            stopFindPosition();

            m_currentPathParams.isStale = false;
            // -1 stays as "not found" unless a direct id or a type lookup yields a positive NPC
            // id.
            int curNpcId = -1;

            if (findVO.npcId > 0)
            {
                if (tryFindNPC(findVO.npcId, findVO.transport))
                {
                    curNpcId = findVO.npcId;
                }
            }
            else if (findVO.npcType > 0)
            {
                tryFindNPCByType(findVO.npcType, findVO.npcParam, findVO.transport, ref curNpcId);
            }

            // On success the search stays active while the player moves. On failure the optional
            // failure notification is sent and the search is marked stale.
            if (curNpcId > 0)
            {
                if (findVO.transport == false)
                {
                    sendNotification(ApplicationNotificationCenter.NPC_FIND_START, new PathHintVO(m_currentPathParams.getFinalConfig(), GameFunction.getFindPathTextByNPCId(curNpcId)));
                }
            }
            else
            {
                if(!string.IsNullOrEmpty(findVO.failedNotification))
                {
                    sendNotification(findVO.failedNotification, findVO.failedBody);
                }
                  
                m_currentPathParams.isStale = true;
            }
        }

        /// <summary>
        /// Advances startStep to the step named in nextStep without running it. The name is cleared
        /// on the old step first so that link cannot be followed twice; with no name, startStep
        /// becomes null.
        /// </summary>
        protected void moveOnNextStep()
        {
            if (m_currentPathParams.startStep != null)
            {
                if (string.IsNullOrEmpty(m_currentPathParams.startStep.nextStep) == false)
                {
                    string nextStepName = m_currentPathParams.startStep.nextStep;
                    m_currentPathParams.startStep.nextStep = string.Empty;
                    m_currentPathParams.startStep = m_pathStepCreator.getStep(nextStepName);
                }
                else
                {
                    m_currentPathParams.startStep = null;
                }
            }
        }

        /// <summary>
        /// Rebuilds the step list for the current request and runs its first step, or completes the
        /// search (following any chain) when no step is produced.
        /// </summary>
        protected void tryFindPathByReCreate()
        {
            if (m_currentPathParams.vo.transport == false)
            {
                string hintText = GameFunction.getFindPathText(m_currentPathParams.getConfigPathType(), m_currentPathParams.getConfigPathDesc(), m_currentPathParams.getConfigPathParam1());
                sendNotification(ApplicationNotificationCenter.NPC_FIND_START, new PathHintVO(m_currentPathParams.getFinalConfig(), hintText));
            }
            m_pathStepCreator.createStepsByType(m_currentPathParams);
            if (m_currentPathParams.startStep != null)
            {
                tryFindPathStep();
            }
            else
            {
                tryCompletePathFind(true);
            }
        }

        /// <summary>
        /// Follows the current step's nextStep name and runs that step. If there is no name or the
        /// name resolves to no step, the search completes with doNext true, so a chained PathVO
        /// starts next.
        /// </summary>
        protected void tryFindPathNextStep(bool forSkip = false)
        {
            if (m_currentPathParams.startStep != null && string.IsNullOrEmpty(m_currentPathParams.startStep.nextStep) == false)
            {
                if (m_currentPathParams.vo.transport == false)
                {
                    string hintText = GameFunction.getFindPathText(m_currentPathParams.getConfigPathType(), m_currentPathParams.getConfigPathDesc(), m_currentPathParams.getConfigPathParam1());
                    sendNotification(ApplicationNotificationCenter.NPC_FIND_START, new PathHintVO(m_currentPathParams.getFinalConfig(), hintText));
                }

                string nextStepName = m_currentPathParams.startStep.nextStep;
                m_currentPathParams.startStep.nextStep = string.Empty;
                m_currentPathParams.startStep = m_pathStepCreator.getStep(nextStepName);
                if (m_currentPathParams.startStep != null)
                {
                    tryFindPathStep();
                    return;
                }
            }
            tryCompletePathFind();
        }

        /// <summary>
        /// Evaluates one step. Each case writes the name of one of the step's branches (notMatch,
        /// matchType, matchOne or stepNextTo) into nextStep. Condition cases continue at once
        /// through tryFindPathNextStep; cases that start a move, an NPC event or a server request
        /// leave nextStep set and return, so the walk resumes later.
        /// </summary>
        protected void tryFindPathStepInLandingMode(PathStepParams step, bool transport, bool landing, bool sceneLanding)
        {
            switch (step.type)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    // Types 1, 2 and 3 require current scene type 1, 4 and 3. Type 4 has no
                    // scene-type condition and only needs paramA > 0. Example: type 2 in a type-4
                    // scene with id 30 gives matchOne for paramA 30, matchType for paramA 31, and
                    // notMatch in a type-1 scene.
                    step.nextStep = step.notMatch;
                    int otherSceneType = -1;
                    if (step.type == 1)
                    {
                        otherSceneType = 1;
                    }
                    else if (step.type == 2)
                    {
                        otherSceneType = 4;
                    }
                    else if (step.type == 3)
                    {
                        otherSceneType = 3;
                    }

                    int sceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
                    if (otherSceneType != -1)
                    {
                        int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
                        if (sceneType == otherSceneType)
                        {
                            step.nextStep = step.matchType;
                            if (step.paramA == sceneId)
                            {
                                step.nextStep = step.matchOne;
                            }
                        }
                    }
                    else
                    {
                        // paramA 是指定的值
                        if (step.paramA > 0)
                        {
                            step.nextStep = step.matchType;

                            if (step.paramA == sceneId)
                            {
                                step.nextStep = step.matchOne;
                            }
                        }
                    }

                    tryFindPathNextStep(false);
                    break;

                case 21:

                    // matchType whenever paramA is positive, regardless of the current scene.
                    step.nextStep = step.notMatch;
                    // paramA 是指定的值
                    if (step.paramA > 0)
                    {
                        step.nextStep = step.matchType;
                    }

                    tryFindPathNextStep(false);
                    break;

                case 5:

                    // Inside any building gives matchType, inside the building type equal to
                    // paramA gives matchOne, and outside all buildings gives notMatch.
                    step.nextStep = step.notMatch;
                    int core = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
                    if (core > 0)
                    {
                        step.nextStep = step.matchType;
                        if (step.paramA == core)
                        {
                            step.nextStep = step.matchOne;
                        }
                    }
                    
                    tryFindPathNextStep(false);
                    break;

                case 6:

                    // The inverse test: matchType only when no building is entered (type zero or
                    // less).
                    step.nextStep = step.notMatch;
                    int bt = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
                    if (bt <= 0)
                    {
                        step.nextStep = step.matchType;
                    }

                    tryFindPathNextStep(false);
                    break;

                case 7:
                    // Landing id 0 means not on a landing. Any landing gives matchType, and the
                    // landing equal to paramA gives matchOne.
                    step.nextStep = step.notMatch;
                    int id = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId();
                    if (id != 0)
                    {
                        step.nextStep = step.matchType;
                        if (step.paramA == id)
                        {
                            step.nextStep = step.matchOne;
                        }
                    }

                    tryFindPathNextStep(false);
                    break;

                case 8:
                    // matchType only when the player is on no landing.
                    step.nextStep = step.notMatch;
                    int nullId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId();
                    if (nullId == 0)
                    {
                        step.nextStep = step.matchType;
                    }

                    tryFindPathNextStep(false);
                    break;

                case 11:
                    // When the NPC move starts, the walk waits with stepNextTo already queued; a
                    // non-positive paramA or a failed lookup moves straight on.
                    step.nextStep = step.stepNextTo;
                    // paramA must bigger than 0
                    if (step.paramA > 0)
                    {
                        if (tryFindNPC(step.paramA, transport))
                        {
                            break;
                        }
                    }
                    tryFindPathNextStep(false);
                    break;

                case 12:

                    // paramA 16 is handled through landing NPCs selected by paramB; any other
                    // positive paramA goes to tryFindNPCByType and, if nothing is found, to the
                    // next step.
                    step.nextStep = step.stepNextTo;

                    // paramA must bigger than 0
                    if (step.paramA > 0)
                    {
                        if (step.paramA == 16)
                        {
                            // If the current NPC event already has config type 16 with function
                            // parameter paramB, the move is skipped and the walk goes on.
                            int enemyID = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_NPC_EVENT);
                            if (enemyID > 0)
                            {
                                NPCConfigData enemyDat = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC, enemyID) as NPCConfigData;
                                if (enemyDat != null && enemyDat.getType() == 16 && enemyDat.getNPCFuncParam() == step.paramB)
                                {
                                    tryFindPathNextStep(false);
                                    break;
                                }
                            }
                            List<IslandLandingNPCObject> landingNPCs = ApplicationControllerCenter.getInstance().terrainApplicationController().getLandingNPCs(step.paramB);
                            if (landingNPCs != null && landingNPCs.Count > 0)
                            {
                                // A negative paramC is replaced by the player's own landing index
                                // when on a landing; it is written back into the step, so
                                // re-evaluating this step reuses that index.
                                if (step.paramC < 0 && ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() != 0)
                                {
                                    step.paramC = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingIndex();
                                }
                                int count = landingNPCs.Count;
                                // Still no index: the nearest NPC with autoLandingSpot is chosen,
                                // or index 0 when none has it. Example: distances 8 (not auto), 5
                                // (auto), 3 (auto) choose index 2.
                                if (step.paramC < 0)
                                {
                                    Vector3 myPos = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPosition();
                                    int minInxe = -1;
                                    float minDis = 0f;
                                    float curDis = 0f;
                                    for (int i = 0; i < count; i++)
                                    {
                                        if (landingNPCs[i].autoLandingSpot)
                                        {
                                            if (minInxe == -1)
                                            {
                                                minInxe = i;
                                                minDis = Vector3.Distance(myPos, landingNPCs[i].getPosition());
                                            }
                                            else
                                            {
                                                curDis = Vector3.Distance(myPos, landingNPCs[i].getPosition());
                                                if (curDis < minDis)
                                                {
                                                    minInxe = i;
                                                    minDis = curDis;
                                                }
                                            }

                                        }
                                    }
                                    if (minInxe == -1)
                                    {
                                        findNPC(landingNPCs[0], transport);
                                    }
                                    else
                                    {
                                        findNPC(landingNPCs[minInxe], transport);
                                    }
                                    return;
                                }
                                else
                                {
                                    // With an index, the NPC on that landing index is used; if
                                    // none matches, control falls through to the next step.
                                    for (int i = 0; i < count; i++)
                                    {
                                        if (landingNPCs[i].getLandingIndex() == step.paramC)
                                        {
                                            findNPC(landingNPCs[i], transport);
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No landing NPC for paramB shows prompt 2699 and stops the whole
                                // search.
                                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(2699), false, PromptDefine.AudioStyle.Common);
                                stopFindPath();
                                break;
                            }

                        }
                        else if (tryFindNPCByType(step.paramA, step.paramB, transport))
                        {
                            break;
                        }
                    }
                    tryFindPathNextStep(false);
                    break;

                case 13:
                    step.nextStep = step.stepNextTo;
                    // Only the server request is sent; the walk continues with stepNextTo later.
                    SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, step.paramA);
                    break;

                case 14:
                    step.nextStep = step.stepNextTo;

                    // A positive paramA runs that NPC event, otherwise the current NPC click is
                    // triggered. The walk continues at once only when the step has no stepNextTo.
                    if (step.paramA > 0)
                    {
                        sendNotification(ApplicationNotificationCenter.EXECUTE_NPC_EVENT, step.paramA);
                    }
                    else
                    {
                        sendNotification(ApplicationNotificationCenter.TRIGGER_CUR_NPC_CLICK);
                    }

                    if (string.IsNullOrEmpty(step.nextStep))
                    {
                        tryFindPathNextStep(false);
                    }
                    break;


                case 15:
                    step.nextStep = step.stepNextTo;

                    // The copy-bag move is started and the walk goes on immediately without
                    // waiting for arrival.
                    findCopyBag(step.paramA);
                    tryFindPathNextStep(false);
                    break;

                case 16:
                    // Unconditionally takes the matchType branch.
                    step.nextStep = step.matchType;
                    tryFindPathNextStep(false);
                    break;

                case 17:
                    // Branches on the landing and sceneLanding flags held in the current params
                    // rather than on live state.
                    step.nextStep = landing ? step.matchType : step.notMatch;
                    tryFindPathNextStep(false);
                    break;

                case 18:
                    step.nextStep = sceneLanding ? step.matchType : step.notMatch;
                    tryFindPathNextStep(false);
                    break;

                case 23:
                    // Queues stepNextTo and waits; something outside this method must continue the
                    // walk.
                    step.nextStep = step.stepNextTo;
                    break;

                case 24:
                    int SceneNow1 = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
                    // Unless paramB names the current scene, pre-paths for scene paramA with type
                    // 1 are inserted, with the current VO as the chain's tail; if any exist, they
                    // take over. Otherwise the walk continues.
                    if (step.paramB <= 0 || SceneNow1 != step.paramB)
                    {
                        if (tryInsertPrePath(m_currentPathParams.getConfigPathId(), m_currentPathParams.vo.transport, m_currentPathParams.vo, step.paramA, 1))
                        {
                            break;
                        }
                    }

                    step.nextStep = step.stepNextTo;
                    tryFindPathNextStep(false);
                    break;

                default:
                    step.nextStep = step.stepNextTo;
                    tryFindPathNextStep(false);
                    break;
            }
        }

        /// <summary>
        /// Requires a non-null startStep, since the evaluator reads its type immediately.
        /// </summary>
        protected void tryFindPathStep()
        {
            tryFindPathStepInLandingMode(m_currentPathParams.startStep, m_currentPathParams.vo.transport, m_currentPathParams.landing, m_currentPathParams.sceneLanding);
        }

        protected void tryBreakPathFind()
        {
            // Only an active search is stopped; stopFindPath receives false.
            if (m_currentPathParams.isStale == false)
            {
                stopFindPath(false);
            }
        }

        protected void tryStopAllPathFind()
        {
            // Also drops a deferred request, so nothing can resume afterwards.
            tryBreakPathFind();
            m_currentPausedPathVO = null;
        }

        protected void tryPausePathFind()
        {
            if (!(m_currentPathParams.isStale))
            {
                // Stores the active VO before stopping, so tryResumePathFind can reissue it from
                // its start.
                m_currentPausedPathVO = m_currentPathParams.vo;
                stopFindPath(false);
            }
        }

        protected void tryResumePathFind()
        {
            if (m_currentPausedPathVO != null)
            {
                // Reissues through tryFindPath, so duplicate and guide or story checks apply
                // again; the stored VO is cleared afterwards.
                tryFindPath(m_currentPausedPathVO);
                m_currentPausedPathVO = null;
            }
        }

        /// <summary>
        /// Finishes the active search; it does nothing when the search is already stale, so
        /// repeated completion calls have no effect.
        /// </summary>
        protected void tryCompletePathFind(bool doNext = true)
        {
            
            if (!(m_currentPathParams.isStale))
            {
                // Captured before the state is reset, because the chain and the notification are
                // read from it afterwards.
                PathVO vo = m_currentPathParams.vo;

                m_currentPathParams.isStale = true;
                m_currentPathParams.vo = null;
                m_currentPathParams.clearConfig();
                m_currentPathParams.startStep = null;

                // With doNext, a chained VO starts at once and the end notifications are skipped,
                // so they are sent only after the last link. Without doNext, the link is kept in
                // m_currentNextPathVO. Example: chain A then B completed with doNext true starts
                // B, and FIND_PATH_SUCCESS is later sent with B.
                if (vo.nextPathVO != null)
                {
                    if (doNext)
                    {
                        tryFindPath(vo.nextPathVO);
                        return;
                    }
                    
                    m_currentNextPathVO = vo.nextPathVO;
                }

                // The end notification comes first, then success with the finished VO, then the
                // VO's own notification if one was set.
                sendNotification(ApplicationNotificationCenter.NPC_FIND_END);
                sendNotification(ApplicationNotificationCenter.FIND_PATH_SUCCESS, vo);

                if (!string.IsNullOrEmpty(vo.notification))
                {
                    sendNotification(vo.notification);
                }
            }
        }
    }
}
