/*
 * Turns one pathfinding request, a PathParams read from path config, into a graph of named steps
 * and hands back its entry step through pathParams.startStep. createStepsByType forwards to
 * createStepsByTypeInLandingMode. That method may first swap in a conditional city path, then
 * reads where the player is now and derives the current sea and parent scene. It then picks one
 * builder by the path type. Each builder writes confirm steps, which branch to one of three step
 * keys, and execute steps, which name one next key, into m_stepMap through addConfirmStep and
 * addExecuteStep. Builders share literal key names, so the map is one reused graph: each build
 * overwrites the nodes it names, and the copy, NPC and execute chains are attached afterwards by
 * rewriting the stepNextTo of a builder's end step.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class PathStepCreator
	{
		/// <summary>
		/// Step type codes stored as each PathStepParams' single type value, so the values must
		/// stay distinct. The builders below give confirm steps the SEA, ISLAND, SCENE, BUILDING_IN
		/// and LANDING codes from this group, plus LANDING_NEED, SCENE_LANDING_NEED and
		/// TARGET_SCENE from the next group.
		/// </summary>
		public const int STEP_CONFIRM_CITY = 1;
		public const int STEP_CONFIRM_SEA = 2;
		public const int STEP_CONFIRM_ISLAND = 3;
		public const int STEP_CONFIRM_SCENE = 4;
		public const int STEP_CONFIRM_BUILDING_IN = 5;
		public const int STEP_CONFIRM_BUILDING_OUT = 6;
		public const int STEP_CONFIRM_LANDING = 7;
		public const int STEP_CONFIRM_UNLANDING = 8;

		/// <summary>
		/// Codes 11 to 24, given mostly to execute steps. STEP_FIND_NPC_TYPE takes a type value in
		/// paramA and, in some uses, an id in paramB. STEP_TRANSPORT_SCENE takes a scene id.
		/// STEP_CONFIRM_PATH_FIND_SCENE takes a scene id and a parent scene id. The two landing-end
		/// codes take a landing id and an index.
		/// </summary>
		public const int STEP_FIND_NPC_ID = 11;//在当前scene找到NPCdata
		public const int STEP_FIND_NPC_TYPE = 12;//在当前scene 找入口
		public const int STEP_TRANSPORT_SCENE = 13;
		public const int STEP_EXECUTE_NPC = 14;
		public const int STEP_LOCATE_COPY = 15;
		public const int STEP_CONFIRM_LANDING_CHECK = 16;
		public const int STEP_CONFIRM_LANDING_NEED = 17;
		public const int STEP_CONFIRM_SCENE_LANDING_NEED = 18;
		public const int STEP_CONFIRM_LANDING_END = 19;
		public const int STEP_CONFIRM_UNLANDING_END = 20;
		public const int STEP_CONFIRM_TARGET_SCENE = 21;
		public const int STEP_PATH_END = 22;
		public const int STEP_PATH_WAIT = 23;//用于停住玩家需要等待的时候
		public const int STEP_CONFIRM_PATH_FIND_SCENE = 24;//寻路经过的scene

		/// <summary>
		/// Negative codes for the enter-wait steps, outside the positive range of every other step
		/// type. ENTER_SCENE carries the scene id to wait for in paramA, and ENTER_BUILDING carries
		/// the building type.
		/// </summary>
		public const int STEP_CONFIRM_ENTER_SCENE = -4;
		public const int STEP_CONFIRM_ENTER_BUILDING = -5;


		/// <summary>
		/// Every step built by this instance, keyed by step name. It is created once and never
		/// cleared, and builders reuse the same names ("pathEnd", "confirmSea", "backToSea" and
		/// others). A build therefore overwrites the nodes it names in place and leaves other nodes
		/// as an earlier build wrote them. Any key a builder links to must also be written by that
		/// same builder, or the link reaches a step left from an earlier path.
		/// </summary>
		private Dictionary<string, PathStepParams> m_stepMap;

		/// <summary>
		/// Starts with an empty map; steps exist only after a createSteps call has built them.
		/// </summary>
		public PathStepCreator()
		{
			m_stepMap = new Dictionary<string, PathStepParams>();
		}
		
		/// <summary>
		/// True only for NPC type TYPE_YUN_BIAO. The NPC case of createStepsByTypeInLandingMode
		/// checks this before chaining an executeNPC step after the NPC is found, so for that type
		/// the path stops at pathEndForNPC.
		/// </summary>
		public bool isNoExecuteNPC(int npcType)
		{
			if(npcType == NPCConfigData.TYPE_YUN_BIAO)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the stored step object itself, so a caller that changes its stepNextTo rewires
		/// the shared graph. An unknown key gives null. Dictionary.ContainsKey throws
		/// ArgumentNullException on a null key, so the key must not be null.
		/// </summary>
		public PathStepParams getStep(string key)
		{
			if(m_stepMap!=null && m_stepMap.ContainsKey(key))
			{
				return m_stepMap[key];
			}
			return null;
		}

		/// <summary>
		/// Writes a branching step. As the builders wire them, vMatchOne leads on when the current
		/// place already equals vParamA, vMatchType when the place is of the checked kind but not
		/// that one, and vNotMatch otherwise. An empty key leaves that branch without a successor.
		/// </summary>
		protected void addConfirmStep(string vKey
		    , int vType
		    , int vParamA
		    , int vParamB
		    , int vParamC
		    , string vMatchOne
		    , string vMatchType
		    , string vNotMatch)
		{
			if(null == m_stepMap)
			{
				return;
			}

			// An existing step under vKey is overwritten rather than replaced, so its object
			// identity survives rebuilds. A PathStepParams still reachable from an older
			// pathParams.startStep, or from another step, sees the new data.
			PathStepParams pathStepVO = getStep(vKey);
			if(null == pathStepVO)
			{
				pathStepVO = new PathStepParams();
				pathStepVO.setKey(vKey);
				m_stepMap.Add(vKey, pathStepVO);
			}
			// stepNextTo is passed empty, so a next link set earlier on this key is cleared
			// whenever the key is rewritten as a confirm step.
			pathStepVO.setData(vType, vParamA, vParamB, vParamC, vMatchOne, vMatchType, vNotMatch, string.Empty);
		}

		/// <summary>
		/// Writes a linear step of type vType with up to three parameters and a single successor
		/// key. An empty vStepNextTo makes it a last step, as for pathEnd, pathEndForNPC,
		/// locateCopy and executeNPC.
		/// </summary>
		protected void addExecuteStep(string vKey
		    , int vType
		    , int vParamA
		    , int vParamB
		    , int vParamC
		    , string vStepNextTo)
		{
			if(null == m_stepMap)
			{
				return;
			}
			
			PathStepParams pathStepVO = getStep(vKey);
			if(null == pathStepVO)
			{
				pathStepVO = new PathStepParams();
				pathStepVO.setKey(vKey);
				m_stepMap.Add(vKey, pathStepVO);
			}
			// The three branch keys are cleared, so a key that changes from confirm to execute
			// between builds keeps no old branches. Every builder rewrites its own end step, so a
			// link attached to pathEnd or pathEndForNPC by the previous build is reset here as
			// well.
			pathStepVO.setData(vType, vParamA, vParamB, vParamC, string.Empty, string.Empty, string.Empty, vStepNextTo);
		}

		/// <summary>
		/// Builds the step graph for one request. Each case of the switch calls one builder, which
		/// returns its first and last keys through ref. The case may then append further chains by
		/// rewriting the last step's stepNextTo. Finally pathParams.startStep is set from the first
		/// key. A path type not handled by the switch builds nothing and leaves startStep null.
		/// </summary>
		public void createStepsByTypeInLandingMode(PathParams pathParams)
		{
			// Scene id checked for a city path: param1 for a city path, the path's scene id for
			// building and NPC paths. Other types keep -1, and any value not above 0 skips the
			// check.
			int tmpIslandId = -1;
			if(pathParams.getConfigPathType() == PathConfigData.TYPE_CITY)
			{
				tmpIslandId = pathParams.getConfigPathParam1();
			}else if(pathParams.getConfigPathType() == PathConfigData.TYPE_BUILDING
			         || pathParams.getConfigPathType() == PathConfigData.TYPE_NPC)
			{
				tmpIslandId = pathParams.getConfigPathSceneId();
			}

			//如果是岛船就入口就是城市入口
			if(tmpIslandId > 0)
			{
				// Expects a Scene entry for this id. When the scene is a city, its path list goes
				// to applyCityPath, which may replace the request's path config before any step is
				// built.
				SceneConfigData tmpIslandConfig = ConfigDataManagerCenter.getInstance().getData(
				    (int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpIslandId) as SceneConfigData;
				if(tmpIslandConfig.getType() == BaseCopyConfigData.TYPE_CITY)
				{
					CityConfigData tmpCityConfig = ConfigDataManagerCenter.getInstance().getData(
					    (int)ConfigDataManagerCenter.ConfigDataType.City, tmpIslandConfig.getSceneValue()) as CityConfigData;
					if(null != tmpCityConfig)
					{
						// The getConfigPath* calls below run after this, so they see whatever
						// config applyCityPath installed on pathParams.
						applyCityPath(pathParams, tmpCityConfig.getPath());
					}
				}
			}


			// Both flags are set again by the case that runs. A case that does not touch them, or
			// an unknown path type, leaves them false.
			pathParams.landing = false;
			pathParams.sceneLanding = false;

			string tmpStartStep = string.Empty;
			string tmpEndStep = string.Empty;

			// Snapshot of the player's current scene, building type, landing id and landing index.
			// These values are baked into step parameters, so the graph fits the position the
			// player had at build time.
			int tmpCurSceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
			int tmpCurBuildingType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();

			int tmpCurLandingId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId();
			int tmpCurLandingIndex = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingIndex();
			// Passed to the builders as curSeaId, the target of their backToSea transport step. It
			// stays -1 unless the sea lookups below resolve.
			int tmpCurISLandId = -1;

			SceneConfigData tmpSceneConfig = ConfigDataManagerCenter.getInstance().getData(
			    (int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpCurSceneId) as SceneConfigData;

			// Expects a Scene entry for the current scene. For a sea-type scene, its scene value
			// is read as an IsLandBag id, and that bag's SeaBag gives the scene id stored in
			// tmpCurISLandId. A missing record at either lookup leaves it -1.
			if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_SEA)
			{
				//大船掉回小船时的使用 value是海船的sceneid
				IsLandBagConfigData isLandBagConfig = ConfigDataManagerCenter.getInstance().getData(
				    (int)ConfigDataManagerCenter.ConfigDataType.IsLandBag, tmpSceneConfig.getSceneValue()) as IsLandBagConfigData;
				if(null != isLandBagConfig)
				{
					SeaBagConfigData seaBagConfig = ConfigDataManagerCenter.getInstance().getData(
					    (int)ConfigDataManagerCenter.ConfigDataType.SeaBag, isLandBagConfig.getSeaBagID()) as SeaBagConfigData;
					if(null != seaBagConfig)
					{
						tmpCurISLandId = seaBagConfig.getSceneID();
					}
				}
			}
			// Parent scene of the current scene and the entry type used to reach it. Both stay -1
			// unless the player stands in a qualifying city. The builders use them for the
			// confirmUpSceneCur detour out through the current parent.
			int tmpCurUpSceneId = -1;
			int tmpCurUpSceneEntryType = -1;
			if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_CITY)
			{
				//找到海入口
				CityConfigData tmpCityConfigData = ConfigDataManagerCenter.getInstance().getData(
				    (int)ConfigDataManagerCenter.ConfigDataType.City, tmpSceneConfig.getSceneValue()) as CityConfigData;
				// Only a WUDAO-type city records its parent scene, and only when that parent has a
				// Scene entry.
				if(null != tmpCityConfigData && tmpCityConfigData.getCityType() == CityConfigData.CITY_TYPE_WUDAO)
				{
					SceneConfigData tmpList = ConfigDataManagerCenter.getInstance().getData(
					    (int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpCityConfigData.getUpScene()) as SceneConfigData;
					if(null != tmpList)
					{
						// The entry type is TYPE_SEA when the parent is itself a city and
						// TYPE_COPY for any other parent type. For example, a WUDAO city under a
						// city parent gives TYPE_SEA.
						if(tmpList.getType() == BaseCopyConfigData.TYPE_CITY)
						{
							tmpCurUpSceneEntryType = BaseCopyConfigData.TYPE_SEA;
						}else
						{
							tmpCurUpSceneEntryType = BaseCopyConfigData.TYPE_COPY;
						}
						tmpCurUpSceneId = tmpCityConfigData.getUpScene();
					}
				}
			}


			//cur_scene_type-citys, isMine, cur_scene_value
			//去向scene_type, scene_value,
			switch(pathParams.getConfigPathType())
			{
			// Landing and official paths both lead to an island bag. A landing path takes the bag
			// from its copy bag; an official path takes it directly from its island-bag parameter.
			// landing starts true here.
			case PathConfigData.TYPE_LANDING:
			case PathConfigData.TYPE_OFFICIAL:
				pathParams.landing = true;
				int tmpToIslandId= 0;
				CopyBagConfigData tmpCopyBagConfig=null;
				if(pathParams.getConfigPathType() == PathConfigData.TYPE_LANDING)
				{
					tmpCopyBagConfig = ConfigDataManagerCenter.getInstance().getData(
						(int)ConfigDataManagerCenter.ConfigDataType.CopyBag, pathParams.getConfigPathParamCopyBagId()) as CopyBagConfigData;
						
					if(null == tmpCopyBagConfig)
					{
						// A missing copy bag here, or a missing island bag or sea bag below,
						// returns before startStep is written. pathParams.startStep then keeps its
						// previous value, and landing stays true.
						return;
					}
					tmpToIslandId = tmpCopyBagConfig.getIsLandBag();
				}else
				{
					tmpToIslandId = pathParams.getConfigPathParamIslandId();
				}
				IsLandBagConfigData tmpNeedLandConfig = ConfigDataManagerCenter.getInstance().getData(
				    (int)ConfigDataManagerCenter.ConfigDataType.IsLandBag, tmpToIslandId) as IsLandBagConfigData;
				if(null == tmpNeedLandConfig)
				{
					return;
				}
				SeaBagConfigData tmpSeaBagConfigData = ConfigDataManagerCenter.getInstance().getData(
				    (int)ConfigDataManagerCenter.ConfigDataType.SeaBag, tmpNeedLandConfig.getSeaBagID()) as SeaBagConfigData;
				if(null == tmpSeaBagConfigData)
				{
					return;
				}
				// landing is cleared by the island bag's own landing id, while the landing id
				// given to createIslandFindStep below comes from the path config.
				if(tmpNeedLandConfig.getLandingId() == 0)
				{
					pathParams.landing = false;
				}
				// The new-map view is hidden only after the config checks pass. Every other
				// handled case hides it first thing.
				GameFunction.hideMediator(NewMapMediator.NAME);
				// The arguments are: the island bag id; the sea bag's scene id as the sea to
				// reach; no parent scene; the island bag's scene id as the final scene; the path's
				// landing id; then the current-position snapshot.
				createIslandFindStep(tmpToIslandId
				                          , tmpSeaBagConfigData.getSceneID()
				                          , -1
				                          , tmpNeedLandConfig.getSceneID()
				                          , pathParams.getConfigPathLandingId()
				                          , tmpCurSceneId
				                          , tmpCurISLandId
				                          , tmpCurUpSceneId
				                          , tmpCurUpSceneEntryType
				                          , tmpCurLandingId
				                          , tmpCurLandingIndex
				                          , ref tmpStartStep
				                          , ref tmpEndStep);
				// For a landing path the route continues into a copy: a locateCopy step carrying
				// the copy bag id is linked after pathEnd. createCopyFindStep overwrites
				// tmpEndStep through ref, so pathEnd is fetched first. tmpCopyBagConfig is not
				// null here, because the same type check above returned on null.
				if(pathParams.getConfigPathType() == PathConfigData.TYPE_LANDING)
				{
					PathStepParams pathStepParams = getStep(tmpEndStep);
					if(null != pathStepParams)
					{
						createCopyFindStep(tmpCopyBagConfig.getId(), ref tmpEndStep);
						pathStepParams.stepNextTo = tmpEndStep;
					}
				}
				break;
			// City path: param1 is the destination scene. tmpSceneConfig is reused for the
			// destination from here on.
			case PathConfigData.TYPE_CITY:
				GameFunction.hideMediator(NewMapMediator.NAME);
				int tmpToSceneId = pathParams.getConfigPathParam1();
				tmpSceneConfig = ConfigDataManagerCenter.getInstance().getData(
				    (int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpToSceneId) as SceneConfigData;

				if(null != tmpSceneConfig)
				{
					// A scene whose getSceneType is TYPE_COPY is reached with the gang chain, a
					// direct transport. Every other scene goes through createSceneFindStep, where
					// getType, not getSceneType, decides the entry type.
					if(tmpSceneConfig.getSceneType() == BaseCopyConfigData.TYPE_COPY)
					{
						createGangFindStep(tmpToSceneId
						                    , ref tmpStartStep
						                    , ref tmpEndStep);
					}else
					{
						// hasFindUp records whether the destination has a usable parent scene.
						// createSceneFindStep is called exactly once: with that parent if there is
						// one, otherwise without one.
						bool hasFindUp = false;
						int tmpEntryType = -1;
						// Entry type for the destination itself: TYPE_SEA for a city, TYPE_COPY
						// for a copy. Any other type keeps -1.
						if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_CITY)
						{
							tmpEntryType = BaseCopyConfigData.TYPE_SEA;
						}else if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_COPY)
						{
							tmpEntryType = BaseCopyConfigData.TYPE_COPY;
						}
						if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_CITY)
						{
							CityConfigData tmpCityConfig = ConfigDataManagerCenter.getInstance().getData(
							    (int)ConfigDataManagerCenter.ConfigDataType.City, tmpSceneConfig.getSceneValue()) as CityConfigData;
							
							// Only a WUDAO-type city with an existing parent scene is routed
							// through its parent. sceneLanding becomes true when the city's
							// up-land value is non-zero. The parent's entry type follows the same
							// city/other rule used for the current scene.
							if(null != tmpCityConfig && tmpCityConfig.getCityType() == CityConfigData.CITY_TYPE_WUDAO)
							{
								SceneConfigData tmpList = ConfigDataManagerCenter.getInstance().getData(
								    (int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpCityConfig.getUpScene()) as SceneConfigData;
								if(null != tmpList)
								{
									pathParams.sceneLanding = tmpCityConfig.getUpLand()!=0;
									hasFindUp = true;
									
									int tmpEntryId;
									if(tmpList.getType() == BaseCopyConfigData.TYPE_CITY)
									{
										tmpEntryId = BaseCopyConfigData.TYPE_SEA;
									}else
									{
										tmpEntryId = BaseCopyConfigData.TYPE_COPY;
									}
									
									// Route through the parent. tmpEntryType is the destination's
									// own entry and tmpEntryId the parent's entry. getUpLand() is
									// the landing to reach in the parent, with landing index -1.
									createSceneFindStep(tmpToSceneId
									                     , tmpEntryType//岛和野外
									                     , tmpCityConfig.getUpScene()
									                     , tmpEntryId
									                     , tmpCityConfig.getUpLand()
									                     , -1
									                     , tmpCurSceneId
									                     , tmpCurISLandId
									                     , tmpCurUpSceneId
									                     , tmpCurUpSceneEntryType
									                     , tmpCurLandingId
									                     , tmpCurLandingIndex
									                     , ref tmpStartStep
									                     , ref tmpEndStep);
								}
							}
						}
						//如果是一岛一和大的处理
						if(tmpCurUpSceneId > 0 && tmpCurUpSceneId == tmpToSceneId)
						{
							// When the current parent scene is the destination itself, both
							// current-parent values become 0 before the builder runs. The
							// confirmUpSceneCur and findUpSceneEntryCur steps are then built with
							// 0 instead of the destination id.
							tmpCurUpSceneId = 0;
							tmpCurUpSceneEntryType = 0;
						}

						// Without a usable parent the destination is reached directly: parent
						// scene and parent entry -1, landing 0, landing index -1.
						if(!hasFindUp)
						{
							createSceneFindStep(tmpToSceneId
							                     , tmpEntryType//岛和野外
							                     , -1
							                     , -1
							                     , 0
							                     , -1
							                     , tmpCurSceneId
							                     , tmpCurISLandId
							                     , tmpCurUpSceneId
							                     , tmpCurUpSceneEntryType
							                     , tmpCurLandingId
							                     , tmpCurLandingIndex
							                     , ref tmpStartStep
							                     , ref tmpEndStep);
						}
					}
				}
				break;
			// Building path: the destination scene comes from the path's scene id and the building
			// from its building type. landing is true whenever the path names a non-zero landing
			// id. tmpUpSceneId, the destination city's parent, only feeds the path-find-scene
			// step.
			case PathConfigData.TYPE_BUILDING:
				GameFunction.hideMediator(NewMapMediator.NAME);
				int tmpToBuildingSceneId = pathParams.getConfigPathSceneId();
				tmpSceneConfig = ConfigDataManagerCenter.getInstance().getData(
				    (int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpToBuildingSceneId) as SceneConfigData;
				
				if(null != tmpSceneConfig)
				{
					int tmpLandingId = pathParams.getConfigPathLandingId();
					pathParams.landing = tmpLandingId != 0;
					
					int tmpEntryType = -1;
					int tmpUpSceneId = -1;
					if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_CITY)
					{
						tmpEntryType = BaseCopyConfigData.TYPE_SEA;
						CityConfigData tmpCityConfig = ConfigDataManagerCenter.getInstance().getData(
						    (int)ConfigDataManagerCenter.ConfigDataType.City, tmpSceneConfig.getSceneValue()) as CityConfigData;
						if(null != tmpCityConfig)
						{
							tmpUpSceneId = tmpCityConfig.getUpScene();
						}
					}else if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_COPY)
					{
						tmpEntryType = BaseCopyConfigData.TYPE_COPY;
					}
					
					createBuildingFindStep(tmpToBuildingSceneId
					                        , tmpEntryType
					                        , tmpUpSceneId
					                        , pathParams.getConfigPathBuildingType()
					                        , tmpLandingId
					                        , tmpCurSceneId
					                        , tmpCurISLandId
					                        , tmpCurUpSceneId
					                        , tmpCurUpSceneEntryType
					                        , tmpCurLandingId
					                        , tmpCurLandingIndex
					                        , ref tmpStartStep
					                        , ref tmpEndStep);
				}
				break;
			// NPC path: first a route to the NPC's scene is built, then the NPC chain is appended
			// after pathEnd. A copy-type scene uses the gang chain and forces both the landing id
			// passed to the NPC chain and landing to 0/false.
			case PathConfigData.TYPE_NPC:
				GameFunction.hideMediator(NewMapMediator.NAME);
				int tmpToNPCSceneId = pathParams.getConfigPathSceneId();
				tmpSceneConfig = ConfigDataManagerCenter.getInstance().getData(
				    (int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpToNPCSceneId) as SceneConfigData;
				if(null != tmpSceneConfig)
				{
					int tmpLandingId = pathParams.getConfigPathLandingId();

					if(tmpSceneConfig.getSceneType() == BaseCopyConfigData.TYPE_COPY)
					{
						tmpLandingId = 0;
						pathParams.landing = false;
						createGangFindStep(tmpToNPCSceneId
						                    , ref tmpStartStep
						                    , ref tmpEndStep);
					}else
					{
						// Outside a copy scene, landing follows the path's landing id, as in the
						// building case.
						pathParams.landing = tmpLandingId != 0;
						int tmpEntryType = -1;
						int tmpUpSceneId = -1;
						if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_CITY)
						{
							tmpEntryType = BaseCopyConfigData.TYPE_SEA;
							CityConfigData tmpCityConfig = ConfigDataManagerCenter.getInstance().getData(
							    (int)ConfigDataManagerCenter.ConfigDataType.City, tmpSceneConfig.getSceneValue()) as CityConfigData;
							if(null != tmpCityConfig)
							{
								tmpUpSceneId = tmpCityConfig.getUpScene();
							}
						}else if(tmpSceneConfig.getType() == BaseCopyConfigData.TYPE_COPY)
						{
							tmpEntryType = BaseCopyConfigData.TYPE_COPY;
						}
						// With a building type above 0 the scene route is the building route.
						// Otherwise it is built like the city case, including the WUDAO parent
						// detour.
						if(pathParams.getConfigPathBuildingType()>0)
						{
							createBuildingFindStep(tmpToNPCSceneId
							                              , tmpEntryType
							                              , tmpUpSceneId
							                              , pathParams.getConfigPathBuildingType()
							                              , tmpLandingId
							                              , tmpCurSceneId
							                              , tmpCurISLandId
							                              , tmpCurUpSceneId
							                              , tmpCurUpSceneEntryType
							                              , tmpCurLandingId
							                              , tmpCurLandingIndex
							                              , ref tmpStartStep
							                              , ref tmpEndStep);
						}else
						{
							bool hasFindUp = false;
							CityConfigData tmpCityConfig = ConfigDataManagerCenter.getInstance().getData(
							    (int)ConfigDataManagerCenter.ConfigDataType.City, tmpSceneConfig.getSceneValue()) as CityConfigData;
							if(null != tmpCityConfig && tmpCityConfig.getCityType() == CityConfigData.CITY_TYPE_WUDAO)
							{
								SceneConfigData tmpList = ConfigDataManagerCenter.getInstance().getData(
								                      (int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpCityConfig.getUpScene()) as SceneConfigData;
								if(null != tmpList)
								{
									pathParams.sceneLanding = tmpCityConfig.getUpLand()!=0;
									hasFindUp = true;

									int tmpEntryId;
									if(tmpList.getType() == BaseCopyConfigData.TYPE_CITY)
									{
										tmpEntryId = BaseCopyConfigData.TYPE_SEA;
									}else
									{
										tmpEntryId = BaseCopyConfigData.TYPE_COPY;
									}
									
									createSceneFindStep(tmpToNPCSceneId
									                     , tmpEntryType//岛和野外
									                     , tmpCityConfig.getUpScene()
									                     , tmpEntryId
									                     , tmpCityConfig.getUpLand()
									                     , -1
									                     , tmpCurSceneId
									                     , tmpCurISLandId
									                     , tmpCurUpSceneId
									                     , tmpCurUpSceneEntryType
									                     , tmpCurLandingId
									                     , tmpCurLandingIndex
									                     , ref tmpStartStep
									                     , ref tmpEndStep);
								}
							}
							
							if(!hasFindUp)
							{
								createSceneFindStep(tmpToNPCSceneId
								                     , tmpEntryType
								                     , -1
								                     , -1
								                     , 0
								                     , -1
								                     , tmpCurSceneId
								                     , tmpCurISLandId
								                     , tmpCurUpSceneId
								                     , tmpCurUpSceneEntryType
								                     , tmpCurLandingId
								                     , tmpCurLandingIndex
								                     , ref tmpStartStep
								                     , ref tmpEndStep);
							}
						}
					}
					
					// tmpEndStep is pathEnd after every branch above. The route's last step is
					// pointed at the NPC chain's first step, confirmLandingNeedForNPC.
					PathStepParams tmpEndStepVO = getStep(tmpEndStep);
					if(null != tmpEndStepVO)
					{
						string tmpNPCStartStep = string.Empty;
						string tmpNPCEndStep = string.Empty;
						int tmpNPCId = pathParams.getConfigPathParamNPCId();
						// The NPC chain uses its own key names, so building it does not overwrite
						// the route just written. Its first and last keys come back through ref.
						createNPCFindStep(tmpLandingId
						                  , tmpNPCId
						                  , tmpCurLandingId
						                  , tmpCurLandingIndex
						                  , ref tmpNPCStartStep
						                  , ref tmpNPCEndStep);
						tmpEndStepVO.stepNextTo = tmpNPCStartStep;
						// When param2 is 1, the NPC id is above 0, the NPC config exists and
						// isNoExecuteNPC is false for its type, an executeNPC step carrying the
						// NPC id is linked after pathEndForNPC. tmpNPCStartStep is reused to
						// receive that step's key.
						if(pathParams.getConfigPathParam2() == 1)
						{
							tmpEndStepVO = getStep(tmpNPCEndStep);
							if(null != tmpEndStepVO)
							{
								if(tmpNPCId > 0)
								{
									NPCConfigData tmpNPCConfig = ConfigDataManagerCenter.getInstance().getData(
										(int)ConfigDataManagerCenter.ConfigDataType.NPC, tmpNPCId) as NPCConfigData;
									if(null != tmpNPCConfig)
									{
										if(!isNoExecuteNPC(tmpNPCConfig.getType()))
										{
											createNPCExecuteStep(tmpNPCId, ref tmpNPCStartStep);
											tmpEndStepVO.stepNextTo = tmpNPCStartStep;
										}
									}
								}
							}
						}
					}
				}
				break;
			// Island path: the path's scene id is the sea scene checked and travelled to, and
			// param1 is the landing id. landing is set true unconditionally.
			case PathConfigData.TYPE_ISLAND:
				GameFunction.hideMediator(NewMapMediator.NAME);
				int tmpLandingToIslandId = pathParams.getConfigPathSceneId();
				int tmpToLandingId = pathParams.getConfigPathParam1();
				pathParams.landing = true;
				tmpSceneConfig = ConfigDataManagerCenter.getInstance().getData(
					(int)ConfigDataManagerCenter.ConfigDataType.Scene, tmpLandingToIslandId) as SceneConfigData;

				if(null != tmpSceneConfig)
				{
					// Arguments: the sea scene, the landing id, then the current scene, sea and
					// landing snapshot. The current-parent values are not used by this route.
					createLandingFindStep(tmpLandingToIslandId
					                       , tmpToLandingId
					                       , tmpCurSceneId
					                       , tmpCurISLandId
					                       , tmpCurLandingId
					                       , tmpCurLandingIndex
					                       , ref tmpStartStep
					                       , ref tmpEndStep);
				}
				break;
			}

			// startStep is the only step handed back; every other step is reachable through the
			// keys the steps hold. An empty start key leaves it null.
			if(!string.IsNullOrEmpty(tmpStartStep))
			{
				pathParams.startStep = getStep(tmpStartStep);
			}else
			{
				pathParams.startStep = null;
			}
		}


		/// <summary>
		/// Single-step chain: a STEP_LOCATE_COPY step carrying the copy id, with no successor, so
		/// it ends the path. Its key is returned through startStep for linking.
		/// </summary>
		protected void createCopyFindStep(int copyId
		                                , ref string startStep)
		{
			startStep = "locateCopy";

			addExecuteStep(startStep
			               , PathStepCreator.STEP_LOCATE_COPY
			               , copyId
			               , -1
			               , -1
			               , string.Empty);
		}

		/// <summary>
		/// Builds the route to an island scene entered through an island-bag spot NPC. Entry is
		/// confirmIsland: on the target island scene the path ends at once; on another island the
		/// player is first transported back to curSeaId; anywhere else it continues at confirmSea.
		/// confirmSea splits three ways: on the target sea, building and landing are handled; on
		/// another sea, building and landing are left and the player travels there; off any sea, a
		/// building and the current parent scene are left first. Every branch except the first
		/// converges on findIslandEntry.
		/// </summary>
		protected void createIslandFindStep(int islandId
		                                    , int sceneId
		                                    , int upSceneId
		                                    , int islandSceneId
		                                    , int landingId
		                                    , int curSceneId
		                                    , int curSeaId
		                                    , int curUpSceneId
		                                    , int curUpSceneEntryType
		                                    , int curLandingId
		                                    , int curLandingIndex
		                                    , ref string startStep
		                                    , ref string endStep)
		{
			startStep = "confirmIsland";
			endStep = "pathEnd";
			
			addConfirmStep(startStep
			               , PathStepCreator.STEP_CONFIRM_ISLAND
			               , islandSceneId
			               , -1
			               , -1
			               , endStep
			               , "backToSea"
			               , "confirmSea");
			
			addExecuteStep(endStep
			               , PathStepCreator.STEP_PATH_END
			               , -1
			               , -1
			               , -1
			               , string.Empty);
			
			// Reached only from confirmIsland on a different island. It transports to curSeaId,
			// waits to enter it, and then re-checks the sea.
			addExecuteStep("backToSea"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , curSeaId
			               , -1
			               , -1
			               , "waitEnterSea");
			
			addExecuteStep("waitEnterSea"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSeaId
			               , -1
			               , -1
			               , "confirmSea");
			
			//海域
			addConfirmStep("confirmSea"
			               , PathStepCreator.STEP_CONFIRM_SEA
			               , sceneId
			               , -1
			               , -1
			               , "confirmBuilding"
			               , "confirmBuildingOther"
			               , "confirmBuildingAny");
			
			//在建筑物内，先退出
			addConfirmStep("confirmBuilding"
			               , PathStepCreator.STEP_CONFIRM_BUILDING_IN
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "leaveBuilding"
			               , "confirmLandingNeed");
			
			// Leaving a building: an NPC of type 4 is found, then the step waits until the current
			// scene is entered again before the landing check.
			addExecuteStep("leaveBuilding"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 4
			               , -1
			               , -1
			               , "waitLeaveBuilding");
			
			addExecuteStep("waitLeaveBuilding"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSceneId
			               , -1
			               , -1
			               , "confirmLandingNeed");
			
			// Landing check on the target sea: matchType goes to confirmLanding and notMatch to
			// confirmLandingElse. Which branch applies is decided when the step is evaluated, not
			// here.
			addConfirmStep("confirmLandingNeed"
			               , PathStepCreator.STEP_CONFIRM_LANDING_NEED
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "confirmLanding"
			               , "confirmLandingElse");

			// On the target sea: already on landingId goes straight to the island entry. On
			// another landing, it is exited first (find the exit NPC, execute, wait for unlanding
			// of curLandingId/curLandingIndex) and then landingId is entered. On no landing,
			// landingId is entered directly, and the entry wait uses index 0.
			addConfirmStep("confirmLanding"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , landingId
			               , -1
			               , -1
			               , "findIslandEntry"
			               , "findLandingExit"
			               , "findLandingEntry");

			//1、先退，2，入内部的退，3内部入
			//找内的退
			addExecuteStep("findLandingExit"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExit");

			addExecuteStep("executeLandingExit"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingExit");
			
			addExecuteStep("waitLandingExit"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "findLandingEntry");

			//找内的入
			addExecuteStep("findLandingEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , landingId
			               , -1
			               , "executeLandingEnter");
			
			addExecuteStep("executeLandingEnter"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingEnter");
			
			addExecuteStep("waitLandingEnter"
			               , PathStepCreator.STEP_CONFIRM_LANDING_END
			               , landingId
			               , 0
			               , -1
			               , "findIslandEntry");

			// Every landing branch meets here. islandId is the island bag id given to the spot NPC
			// search, while the arrival check below uses islandSceneId, the bag's scene.
			addExecuteStep("findIslandEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , NPCConfigData.TYPE_ISLAND_BAG_SPOT
			               , islandId
			               , -1
			               , "waitGotoIslandScene");

			//这里等寻路服务器给最后一个ScenePath的客户端的指令
			//再走
			addExecuteStep("waitGotoIslandScene"
			               , PathStepCreator.STEP_PATH_WAIT
			               , -1
			               , -1
			               , -1
			               , "waitEnterIslandScene");
			
			addExecuteStep("waitEnterIslandScene"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , islandSceneId
			               , -1
			               , -1
			               , "pathEnd");

			//自己的退
			//外部自己注意不退
			addConfirmStep("confirmLandingElse"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "findLandingExitElse"
			               , "findIslandEntry");
			
			// Exit chain for confirmLandingElse's landed branch. It goes on to findIslandEntry
			// without entering any landing, unlike the confirmLanding branch.
			addExecuteStep("findLandingExitElse"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExitElse");
			
			addExecuteStep("executeLandingExitElse"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingExitElse");
			
			addExecuteStep("waitLandingExitElse"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "findIslandEntry");

			
			//find other
			//在建筑物内，先退出
			addConfirmStep("confirmBuildingOther"
			               , PathStepCreator.STEP_CONFIRM_BUILDING_IN
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "leaveBuildingOther"
			               , "confirmLandingOther");
			
			// Other-sea branch: a building is left if the player is inside one, then any landing
			// is exited. Both outcomes meet at confirmSeaFindType.
			addExecuteStep("leaveBuildingOther"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 4
			               , -1
			               , -1
			               , "waitLeaveBuildingOther");
			
			addExecuteStep("waitLeaveBuildingOther"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSceneId
			               , -1
			               , -1
			               , "confirmLandingOther");
			
			// On another sea, the current landing is exited before the path scene is recorded and
			// the sea entry is used. A player on no landing goes straight to confirmSeaFindType.
			addConfirmStep("confirmLandingOther"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "findLandingExitOther"
			               , "confirmSeaFindType");

			//找内的退
			addExecuteStep("findLandingExitOther"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExitOther");
			
			addExecuteStep("executeLandingExitOther"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingExitOther");
			
			// Waits until leaving the current landing has finished before recording the path scene.
			addExecuteStep("waitLandingExitOther"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "confirmSeaFindType");


			// Records sceneId and upSceneId as the scene path; the only caller passes -1 for
			// upSceneId. It then finds a SEA_ENTER NPC and transports to sceneId. After arrival
			// the flow rejoins confirmLandingNeed, the same point the on-target-sea branch uses.
			addExecuteStep("confirmSeaFindType"
			               , PathStepCreator.STEP_CONFIRM_PATH_FIND_SCENE
			               , sceneId
			               , upSceneId
			               , -1
			               , "findSeaEntryOther");

			//找到海的入口 或者scene海的入口
			addExecuteStep("findSeaEntryOther"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , NPCConfigData.SEA_ENTER
			               , -1
			               , -1
			               , "transportSeaOther");

			addExecuteStep("transportSeaOther"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "waitEnterSeaOther");

			addExecuteStep("waitEnterSeaOther"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "confirmLandingNeed");

			//在海里
			//找大海
			//其他情况，自己有scene上
			addConfirmStep("confirmBuildingAny"
			               , PathStepCreator.STEP_CONFIRM_BUILDING_IN
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "leaveBuildingAny"
			               , "confirmSeaFindType");
			
			// Off any sea: after leaving a building, the current parent scene is checked. Without
			// a building, confirmBuildingAny goes straight to confirmSeaFindType and skips that
			// parent check.
			addExecuteStep("leaveBuildingAny"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 4
			               , -1
			               , -1
			               , "waitLeaveBuildingAny");
			
			addExecuteStep("waitLeaveBuildingAny"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSceneId
			               , -1
			               , -1
			               , "confirmUpSceneCur");
			
			//外海，scene还在scene上 有upscene 或岛或小支岛的状况需回scene上
			addConfirmStep("confirmUpSceneCur"
			               , PathStepCreator.STEP_CONFIRM_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , string.Empty
			               , "findUpSceneEntryCur"
			               , "confirmSeaFindType");
			
			// confirmUpSceneCur is stored here as STEP_CONFIRM_SCENE, while createSceneFindStep
			// stores the same key as STEP_CONFIRM_TARGET_SCENE; the builder that ran last decides.
			// The detour uses an entry NPC of curUpSceneEntryType and transports to curUpSceneId,
			// and both outcomes meet at confirmSeaFindType.
			addExecuteStep("findUpSceneEntryCur"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , curUpSceneEntryType
			               , -1
			               , -1
			               , "transportUpSceneCur");
			
			addExecuteStep("transportUpSceneCur"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , "waitTransportUpSceneCur");
			
			addExecuteStep("waitTransportUpSceneCur"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , "confirmSeaFindType");
		}


		/// <summary>
		/// Builds the route to a city or field scene, optionally through a parent scene upSceneId.
		/// Entry is confirmScene: on sceneId only a building exit may remain before pathEnd.
		/// Otherwise confirmUpScene checks for the parent. Inside the parent, confirmUpSea handles
		/// its landing and then the scene entry. Elsewhere, the player leaves an island or building
		/// and the current parent scene, exits any landing on a sea, and travels to the parent via
		/// confirmHasUpScene. The destination is entered through an NPC of sceneEntryType.
		/// </summary>
		protected void createSceneFindStep(int sceneId
		                                 , int sceneEntryType
		                                 , int upSceneId
		                                 , int upSceneEntryType
		                                 , int landingId
		                                 , int landingIndex
		                                 , int curSceneId
		                                 , int curSeaId
		                                 , int curUpSceneId
		                                 , int curUpSceneEntryType
		                                 , int curLandingId
		                                 , int curLandingIndex
		                                 , ref string startStep
		                                 , ref string endStep)
		{
			startStep = "confirmScene";
			endStep = "pathEnd";
			
			//目标地图
			addConfirmStep(startStep
			               , PathStepCreator.STEP_CONFIRM_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "confirmBuilding"
			               , "confirmUpScene"
			               , string.Empty);
			
			//建筑物
			addConfirmStep("confirmBuilding"
			               , PathStepCreator.STEP_CONFIRM_BUILDING_IN
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "leaveBuilding"
			               , "pathEnd");

			addExecuteStep("leaveBuilding"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 4
			               , -1
			               , -1
			               , "waitLeaveBuilding");
			
			addExecuteStep("waitLeaveBuilding"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSceneId
			               , -1
			               , -1
			               , "pathEnd");

			addExecuteStep("pathEnd"
			               , PathStepCreator.STEP_PATH_END
			               , -1
			               , -1
			               , -1
			               , string.Empty);

			// vMatchType and vNotMatch name the same key, so only being in upSceneId itself
			// differs: it goes to confirmUpSea, and every other place goes to confirmIsland.
			addConfirmStep("confirmUpScene"
			               , PathStepCreator.STEP_CONFIRM_SCENE
			               , upSceneId
			               , -1
			               , -1
			               , "confirmUpSea"
			               , "confirmIsland"
			               , "confirmIsland");
			
			// In the parent scene: on a sea, comfirnUpLandingNeed decides whether a landing must
			// be reached before the scene entry. Off a sea, the scene entry is looked up directly.
			addConfirmStep("confirmUpSea"
			               , PathStepCreator.STEP_CONFIRM_SEA
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "comfirnUpLandingNeed"
			               , "comfirmSceneFindType");
			
			addConfirmStep("comfirnUpLandingNeed"
			               , PathStepCreator.STEP_CONFIRM_SCENE_LANDING_NEED
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "confirmUpLanding"
			               , "comfirmSceneFindType");
			
			// landingId is the WUDAO city's up-land value, or 0 with no parent, and landingIndex
			// is -1 from every caller here. Already on it goes on to the scene entry. The exit and
			// entry steps mirror createIslandFindStep, except that waitUpLandingEnter waits with
			// landingIndex rather than 0.
			addConfirmStep("confirmUpLanding"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , landingId
			               , -1
			               , -1
			               , "comfirmSceneFindType"
			               , "findUpLandingExit"
			               , "findUpLandingEntry");
			
			addExecuteStep("findUpLandingExit"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeUpLandingExit");
			
			addExecuteStep("executeUpLandingExit"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitUpLandingExit");
			
			addExecuteStep("waitUpLandingExit"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "findUpLandingEntry");
			
			addExecuteStep("findUpLandingEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , landingId
			               , landingIndex
			               , "executeUpLandingEnter");
			
			addExecuteStep("executeUpLandingEnter"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitUpLandingEnter");
			
			addExecuteStep("waitUpLandingEnter"
			               , PathStepCreator.STEP_CONFIRM_LANDING_END
			               , landingId
			               , landingIndex
			               , -1
			               , "comfirmSceneFindType");

			// Records sceneId with upSceneId as the scene path, finds the entry NPC of
			// sceneEntryType for sceneId, transports there and waits for arrival before pathEnd.
			// The in-parent branch and the parent-less branch share this tail.
			addExecuteStep("comfirmSceneFindType"
			               , PathStepCreator.STEP_CONFIRM_PATH_FIND_SCENE
			               , sceneId
			               , upSceneId
			               , -1
			               , "findSceneEntry");
			
			//找到scene入口
			addExecuteStep("findSceneEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , sceneEntryType
			               , sceneId
			               , -1
			               , "transportScene");
			
			addExecuteStep("transportScene"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "waitEnterScene");
			
			addExecuteStep("waitEnterScene"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "pathEnd");
			
			//岛
			addConfirmStep("confirmIsland"
			               , PathStepCreator.STEP_CONFIRM_ISLAND
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "backToSea"
			               , "confirmBuildingOther");
			
			// From an island the player returns to curSeaId and continues at confirmUpSceneCur.
			// From a non-island scene, confirmBuildingOther leaves a building first and reaches
			// the same step.
			addExecuteStep("backToSea"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , curSeaId
			               , -1
			               , -1
			               , "waitEnterSea");
			
			addExecuteStep("waitEnterSea"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSeaId
			               , -1
			               , -1
			               , "confirmUpSceneCur");
			
			//非岛
			addConfirmStep("confirmBuildingOther"
			               , PathStepCreator.STEP_CONFIRM_BUILDING_IN
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "leaveBuildingOther"
			               , "confirmUpSceneCur");
			
			addExecuteStep("leaveBuildingOther"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 4
			               , -1
			               , -1
			               , "waitLeaveBuildingOther");
			
			addExecuteStep("waitLeaveBuildingOther"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSceneId
			               , -1
			               , -1
			               , "confirmUpSceneCur");
			
			// STEP_CONFIRM_TARGET_SCENE on curUpSceneId. Its matchType branch leaves through the
			// current parent's entry NPC of curUpSceneEntryType, with curUpSceneId as paramB, and
			// transports there. Both outcomes reach confirmSea.
			addConfirmStep("confirmUpSceneCur"
			               , PathStepCreator.STEP_CONFIRM_TARGET_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , string.Empty
			               , "findUpSceneEntryCur"
			               , "confirmSea");
			
			addExecuteStep("findUpSceneEntryCur"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , curUpSceneEntryType
			               , curUpSceneId
			               , -1
			               , "transportUpSceneCur");
			
			addExecuteStep("transportUpSceneCur"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , "waitTransportUpSceneCur");
			
			addExecuteStep("waitTransportUpSceneCur"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , "confirmSea");
			
			//海域
			addConfirmStep("confirmSea"
			               , PathStepCreator.STEP_CONFIRM_SEA
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "confirmLanding"
			               , "confirmHasUpScene");
			
			// On the way to the parent: on a sea, any current landing is exited, and upSceneId is
			// recorded as the path scene before confirmHasUpScene. Off a sea, or on no landing,
			// the flow goes straight to confirmHasUpScene.
			addConfirmStep("confirmLanding"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "findLandingExit"
			               , "confirmHasUpScene");
			
			addExecuteStep("findLandingExit"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExit");
			
			addExecuteStep("executeLandingExit"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingExit");
			
			addExecuteStep("waitLandingExit"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "comfirmUpSceneFindType");

			addExecuteStep("comfirmUpSceneFindType"
			               , PathStepCreator.STEP_CONFIRM_PATH_FIND_SCENE
			               , upSceneId
			               , -1
			               , -1
			               , "confirmHasUpScene");

			//有中转scene
			addConfirmStep("confirmHasUpScene"
			               , PathStepCreator.STEP_CONFIRM_TARGET_SCENE
			               , upSceneId
			               , -1
			               , -1
			               , string.Empty
			               , "findUpSceneEntry"
			               , "comfirmSceneFindType");
			
			// confirmHasUpScene's matchType branch travels to upSceneId through an entry NPC of
			// upSceneEntryType. Its notMatch branch skips the parent and goes to the scene entry.
			addExecuteStep("findUpSceneEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , upSceneEntryType
			               , upSceneId
			               , -1
			               , "transportUpScene");
			
			addExecuteStep("transportUpScene"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , upSceneId
			               , -1
			               , -1
			               , "waitEnterUpScene");
			
			// Arrival in the parent loops back to confirmUpSea, so the parent's landing handling
			// runs once the player is there.
			addExecuteStep("waitEnterUpScene"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , upSceneId
			               , -1
			               , -1
			               , "confirmUpSea");
		}

		/// <summary>
		/// Builds the route into a building of buildingType inside sceneId. On sceneId: inside that
		/// building the path ends; inside another building it is left; then on a sea the landing
		/// steps run before findBuildingEntry, and off a sea the entry is looked up directly. Away
		/// from sceneId: an island is left for curSeaId, continuing with the landing check.
		/// Otherwise a building and the current parent scene are left, any landing on a sea is
		/// exited, and the scene entry transports to sceneId, after which the flow restarts at
		/// confirmSea.
		/// </summary>
		protected void createBuildingFindStep(int sceneId
		                                      , int sceneEntryType
		                                      , int upSceneId
		                                      , int buildingType
		                                      , int landingId
		                                      , int curSceneId
		                                      , int curSeaId
		                                      , int curUpSceneId
		                                      , int curUpSceneEntryType
		                                      , int curLandingId
		                                      , int curLandingIndex
		                                      , ref string startStep
		                                      , ref string endStep)
		{
			startStep = "confirmScene";
			endStep = "pathEnd";

			//目标地图
			addConfirmStep(startStep
			               , PathStepCreator.STEP_CONFIRM_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "confirmBuilding"
			               , "confirmIsland"
			               , string.Empty);
			
			// paramA is the wanted building type here, so only being inside that building ends the
			// path. The general building checks elsewhere pass -1.
			addConfirmStep("confirmBuilding"
			               , PathStepCreator.STEP_CONFIRM_BUILDING_IN
			               , buildingType
			               , -1
			               , -1
			               , "pathEnd"
			               , "leaveBuilding"
			               , "confirmSea");

			addExecuteStep("leaveBuilding"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 4
			               , -1
			               , -1
			               , "waitLeaveBuilding");
			
			addExecuteStep("waitLeaveBuilding"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSceneId
			               , -1
			               , -1
			               , "confirmSea");
			
			addConfirmStep("confirmSea"
			               , PathStepCreator.STEP_CONFIRM_SEA
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "confirmLandingNeed"
			               , "findBuildingEntry");
			
			addConfirmStep("confirmLandingNeed"
			               , PathStepCreator.STEP_CONFIRM_LANDING_NEED
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "confirmLanding"
			               , "confirmLandingElse");
			
			// Already on landingId goes to the building entry. Otherwise the landing is exited
			// and/or entered as in the island builder, with index 0 on the entry wait.
			addConfirmStep("confirmLanding"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , landingId
			               , -1
			               , -1
			               , "findBuildingEntry"
			               , "findLandingExit"
			               , "findLandingEntry");
			
			//1、先退，2，入内部的退，3内部入
			
			//找内的退
			addExecuteStep("findLandingExit"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExit");
			
			addExecuteStep("executeLandingExit"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLnadingExit");
			
			addExecuteStep("waitLnadingExit"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "findLandingEntry");
			
			//找内的入
			addExecuteStep("findLandingEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , landingId
			               , -1
			               , "executeLandingEnter");
			
			addExecuteStep("executeLandingEnter"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingEnter");
			
			addExecuteStep("waitLandingEnter"
			               , PathStepCreator.STEP_CONFIRM_LANDING_END
			               , landingId
			               , 0
			               , -1
			               , "findBuildingEntry");

			// Every landing branch converges on findBuildingEntry. The entry NPC is found with
			// buildingType as paramB, and waitTranportBuilding waits to be inside buildingType
			// before pathEnd.
			addExecuteStep("findBuildingEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 3//建筑物
			               , buildingType
			               , -1
			               , "waitTranportBuilding");

			//执行走入建筑物
			addExecuteStep("waitTranportBuilding"
			               , PathStepCreator.STEP_CONFIRM_ENTER_BUILDING
			               , buildingType
			               , -1
			               , -1
			               , "pathEnd");
			
			addExecuteStep("pathEnd"
			               , PathStepCreator.STEP_PATH_END
			               , -1
			               , -1
			               , -1
			               , string.Empty);
			
			//自己的退
			//外部自己注意不退
			addConfirmStep("confirmLandingElse"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "findLandingExitElse"
			               , "findBuildingEntry");
			
			addExecuteStep("findLandingExitElse"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExitElse");
			
			addExecuteStep("executeLandingExitElse"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingExitElse");
			
			addExecuteStep("waitLandingExitElse"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "findBuildingEntry");
			
			//find other
			addConfirmStep("confirmIsland"
			               , PathStepCreator.STEP_CONFIRM_ISLAND
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "backToSea"
			               , "confirmBuildingOther");
			
			// From an island the player returns to curSeaId and continues at confirmLandingNeed
			// directly, not at confirmScene.
			addExecuteStep("backToSea"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , curSeaId
			               , -1
			               , -1
			               , "waitEnterSea");
			
			addExecuteStep("waitEnterSea"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSeaId
			               , -1
			               , -1
			               , "confirmLandingNeed");
			
			addConfirmStep("confirmBuildingOther"
			               , PathStepCreator.STEP_CONFIRM_BUILDING_IN
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "leaveBuildingOther"
			               , "confirmUpSceneCur");
			
			addExecuteStep("leaveBuildingOther"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 4
			               , -1
			               , -1
			               , "waitLeaveBuildingOther");
			
			addExecuteStep("waitLeaveBuildingOther"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSceneId
			               , -1
			               , -1
			               , "confirmUpSceneCur");
			
			// STEP_CONFIRM_SCENE on the current parent; createSceneFindStep writes this key as
			// STEP_CONFIRM_TARGET_SCENE. Either outcome reaches confirmSeaOther.
			addConfirmStep("confirmUpSceneCur"
			               , PathStepCreator.STEP_CONFIRM_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , string.Empty
			               , "findUpSceneEntryCur"
			               , "confirmSeaOther");
			
			addExecuteStep("findUpSceneEntryCur"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , curUpSceneEntryType
			               , curUpSceneId
			               , -1
			               , "transportUpSceneCur");
			
			addExecuteStep("transportUpSceneCur"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , "waitTransportUpSceneCur");
			
			addExecuteStep("waitTransportUpSceneCur"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curUpSceneId
			               , -1
			               , -1
			               , "confirmSeaOther");
			
			// On a sea, any landing is exited before the scene entry. Off a sea, the scene entry
			// follows directly.
			addConfirmStep("confirmSeaOther"
			               , PathStepCreator.STEP_CONFIRM_SEA
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "confirmLandingOther"
			               , "comfirmSceneFindType");

			addConfirmStep("confirmLandingOther"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "findLandingExitOther"
			               , "comfirmSceneFindType");

			addExecuteStep("findLandingExitOther"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExitOther");
			
			addExecuteStep("executeLandingExitOther"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingExitOther");
			
			addExecuteStep("waitLandingExitOther"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "comfirmSceneFindType");

			// Records sceneId and upSceneId as the path scene and enters sceneId through its entry
			// NPC. After arrival the flow restarts at confirmSea, so the building and landing
			// checks run inside the destination.
			addExecuteStep("comfirmSceneFindType"
			               , PathStepCreator.STEP_CONFIRM_PATH_FIND_SCENE
			               , sceneId
			               , upSceneId
			               , -1
			               , "findSceneEntry");

			addExecuteStep("findSceneEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , sceneEntryType
			               , sceneId
			               , -1
			               , "transportScene");

			addExecuteStep("transportScene"
			                , PathStepCreator.STEP_TRANSPORT_SCENE
			                , sceneId
			                , -1
			                , -1
			                , "waitTransportScene");

			addExecuteStep("waitTransportScene"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "confirmSea");
		}

		/// <summary>
		/// Builds the last leg inside the NPC's scene: landingId is reached if the landing check
		/// applies, then the NPC is located by id and the chain stops at pathEndForNPC. The keys
		/// carry the ForNPC suffix, and findNPC is used by no other builder, so writing them leaves
		/// the route chain that links into them intact. landingId is 0 for a copy-type scene.
		/// </summary>
		protected void createNPCFindStep(int landingId
		                                 , int npcId
		                                 , int curLandingId
		                                 , int curLandingIndex
		                                 , ref string startStep
		                                 , ref string endStep)
		{
			startStep = "confirmLandingNeedForNPC";
			endStep = "pathEndForNPC";

			addConfirmStep(startStep
			               , PathStepCreator.STEP_CONFIRM_LANDING_NEED
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "confirmLandingForNPC"
			               , "findNPC");
			
			// On landingId it goes straight to findNPC. On another landing, that landing is exited
			// first; on none, landingId is entered directly. The entry wait uses index 0.
			addConfirmStep("confirmLandingForNPC"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , landingId
			               , -1
			               , -1
			               , "findNPC"
			               , "findLandingExitForNPC"
			               , "findLandingEntryForNPC");

			//找退
			addExecuteStep("findLandingExitForNPC"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExitForNPC");
			
			addExecuteStep("executeLandingExitForNPC"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingExitForNPC");
			
			addExecuteStep("waitLandingExitForNPC"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "findLandingEntryForNPC");
			
			//找内的入
			addExecuteStep("findLandingEntryForNPC"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , landingId
			               , -1
			               , "executeLandingEnterForNPC");
			
			addExecuteStep("executeLandingEnterForNPC"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingEnterForNPC");
			
			addExecuteStep("waitLandingEnterForNPC"
			               , PathStepCreator.STEP_CONFIRM_LANDING_END
			               , landingId
			               , 0
			               , -1
			               , "findNPC");
			
			// STEP_FIND_NPC_ID with the configured NPC id. The NPC case may later link
			// pathEndForNPC on to an executeNPC step.
			addExecuteStep("findNPC"
			               , PathStepCreator.STEP_FIND_NPC_ID
			               , npcId
			               , -1
			               , -1
			               , "pathEndForNPC");
			
			addExecuteStep("pathEndForNPC"
			               , PathStepCreator.STEP_PATH_END
			               , -1
			               , -1
			               , -1
			               , string.Empty);
		}

		/// <summary>
		/// Builds the route onto landing landingId in sea scene sceneId. Entry is confirmSea: on
		/// sceneId the landing is reached, after exiting another landing if needed. On another sea,
		/// any landing is left, a SEA_ENTER NPC transports to sceneId, and the landing is entered.
		/// Off any sea, an island is left for curSeaId and checked again at confirmSea, or a
		/// building is left before the SEA_ENTER transport.
		/// </summary>
		protected void createLandingFindStep(int sceneId
		                                      , int landingId
		                                      , int curSceneId
		                                      , int curSeaId
		                                      , int curLandingId
		                                      , int curLandingIndex
		                                      , ref string startStep
		                                      , ref string endStep)
		{
			startStep = "confirmSea";
			endStep = "pathEnd";

			//目标地图
			addConfirmStep(startStep
			               , PathStepCreator.STEP_CONFIRM_SEA
			               , sceneId
			               , -1
			               , -1
			               , "confirmLanding"
			               , "confirmLandingOther"
			               , "confirmIsland");
			
			// Already on landingId ends the path. On another landing, it is exited before
			// entering; on none, the landing is entered directly.
			addConfirmStep("confirmLanding"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , landingId
			               , -1
			               , -1
			               , "pathEnd"
			               , "findLandingExit"
			               , "findLandingEntry");
			
			addExecuteStep("pathEnd"
			               , PathStepCreator.STEP_PATH_END
			               , -1
			               , -1
			               , -1
			               , string.Empty);
			
			//找内的退
			addExecuteStep("findLandingExit"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExit");
			
			addExecuteStep("executeLandingExit"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLnadingExit");
			
			addExecuteStep("waitLnadingExit"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "findLandingEntry");
			
			//找内的入
			addExecuteStep("findLandingEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , landingId
			               , -1
			               , "executeLandingEnter");
			
			addExecuteStep("executeLandingEnter"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingEnter");
			
			addExecuteStep("waitLandingEnter"
			               , PathStepCreator.STEP_CONFIRM_LANDING_END
			               , landingId
			               , 0
			               , -1
			               , "pathEnd");
			
			//自己的退
			//外部自己注意不退
			addConfirmStep("confirmLandingOther"
			               , PathStepCreator.STEP_CONFIRM_LANDING
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "findLandingExitOther"
			               , "findSceneEntry");

			addExecuteStep("findLandingExitOther"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , PathStepCreator.STEP_CONFIRM_LANDING_CHECK
			               , curLandingId
			               , curLandingIndex
			               , "executeLandingExitOther");
			
			addExecuteStep("executeLandingExitOther"
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , -1
			               , -1
			               , -1
			               , "waitLandingExitOther");
			
			addExecuteStep("waitLandingExitOther"
			               , PathStepCreator.STEP_CONFIRM_UNLANDING_END
			               , curLandingId
			               , curLandingIndex
			               , -1
			               , "findSceneEntry");

			//找到海的入口 或者scene海的入口
			addExecuteStep("findSceneEntry"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , NPCConfigData.SEA_ENTER
			               , -1
			               , -1
			               , "transportScene");
			
			// After arriving in sceneId, the flow continues at findLandingEntry without checking
			// confirmSea again.
			addExecuteStep("transportScene"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "waitTransportScene");
			
			addExecuteStep("waitTransportScene"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "findLandingEntry");

			//岛，先退出岛，回到海
			addConfirmStep("confirmIsland"
			               , PathStepCreator.STEP_CONFIRM_ISLAND
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "backToSea"
			               , "confirmBuildingOther");
			
			// From an island the player returns to curSeaId, and the whole check restarts at
			// confirmSea.
			addExecuteStep("backToSea"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , curSeaId
			               , -1
			               , -1
			               , "waitEnterSea");
			
			addExecuteStep("waitEnterSea"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSeaId
			               , -1
			               , -1
			               , "confirmSea");

			//海域，如果有building，先退建筑物
			addConfirmStep("confirmBuildingOther"
			               , PathStepCreator.STEP_CONFIRM_BUILDING_IN
			               , -1
			               , -1
			               , -1
			               , string.Empty
			               , "leaveBuildingOther"
			               , "findSceneEntry");
			
			// Leaving a building waits to re-enter the current scene before the SEA_ENTER
			// transport.
			addExecuteStep("leaveBuildingOther"
			               , PathStepCreator.STEP_FIND_NPC_TYPE
			               , 4
			               , -1
			               , -1
			               , "waitLeaveBuildingOther");
			
			addExecuteStep("waitLeaveBuildingOther"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , curSceneId
			               , -1
			               , -1
			               , "findSceneEntry");
		}

		/// <summary>
		/// Shortest route, used for copy-type scenes: already in sceneId ends the path; otherwise
		/// it transports straight to sceneId and waits to enter it. No entry NPC, building or
		/// landing step is involved.
		/// </summary>
		protected void createGangFindStep(int sceneId
		                                  , ref string startStep
		                                  , ref string endStep)
		{
			startStep = "confirmScene";
			endStep = "pathEnd";
			
			addConfirmStep(startStep
			               , PathStepCreator.STEP_CONFIRM_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "pathEnd"
			               , "transportGang"
			               , string.Empty);
			
			addExecuteStep("pathEnd"
			               , PathStepCreator.STEP_PATH_END
			               , -1
			               , -1
			               , -1
			               , string.Empty);
			
			addExecuteStep("transportGang"
			               , PathStepCreator.STEP_TRANSPORT_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "waitEnterGang");
			
			addExecuteStep("waitEnterGang"
			               , PathStepCreator.STEP_CONFIRM_ENTER_SCENE
			               , sceneId
			               , -1
			               , -1
			               , "pathEnd");
		}



		/// <summary>
		/// Single terminal STEP_EXECUTE_NPC step under the key executeNPC; the NPC case passes the
		/// NPC id as executeType. The key is returned through startStep so it can be linked after
		/// pathEndForNPC.
		/// </summary>
		protected void createNPCExecuteStep(int executeType
		                                 , ref string startStep)
		{
			startStep = "executeNPC";
			
			addExecuteStep(startStep
			               , PathStepCreator.STEP_EXECUTE_NPC
			               , executeType
			               , -1
			               , -1
			               , string.Empty);
		}

		/// <summary>
		/// Public entry point; every request goes through the landing-mode builder.
		/// </summary>
		public void createStepsByType(PathParams pathParams)
		{
			createStepsByTypeInLandingMode(pathParams);
		}

		/// <summary>
		/// Looks for a conditional replacement in a city's path list. If one is found, it becomes
		/// the current path and the original is kept as the next one. Returns true only when a
		/// replacement was installed.
		/// </summary>
		protected bool applyCityPath(PathParams pathParams, List<int> cityPath)
		{
			int tmpPathID = -1;
			//检测路径
			if(null != cityPath
			   && cityPath.Count > 0)
			{
				PathConfigData pathConfigData = null;
				int tmpCount = cityPath.Count;
				// Every listed path is tested, and tmpPathID is overwritten on each pass, so the
				// last entry whose conditions pass wins; ids without config are skipped. Example:
				// a list of 101, 102 and 103 where 101 and 103 pass gives 103. If none passes,
				// tmpPathID stays -1 and nothing changes.
				for(int i=0;i<tmpCount;i++)
				{
					pathConfigData = ConfigDataManagerCenter.getInstance().getData(
						(int)ConfigDataManagerCenter.ConfigDataType.Path, cityPath[i]) as PathConfigData;
					if(null == pathConfigData)
					{
						continue;
					}
					if(GameFunction.checkPathCondition(pathConfigData.getConditions()))
					{
						tmpPathID = cityPath[i];
					}
				}
			}
			if(tmpPathID != -1)
			{
				// The copy takes the original path id and next link, then becomes the next link
				// itself, so the chain runs replacement, then original, then the old next.
				// Example: pathID 7 with next N and replacement 103 gives 103 → 7 → N.
				PathVO vo = new PathVO();
				vo.copyFrom(pathParams.vo);
				vo.pathID = pathParams.vo.pathID;
				vo.nextPathVO = pathParams.vo.nextPathVO;
				pathParams.vo.nextPathVO = vo;

				
				// The existing vo object now carries the replacement id, and the replacement's
				// config is set on pathParams.
				pathParams.vo.pathID = tmpPathID;
				pathParams.setConfig(ConfigDataManagerCenter.getInstance().getData(
					(int)ConfigDataManagerCenter.ConfigDataType.Path, tmpPathID) as PathConfigData);

				// startStep is cleared; createStepsByTypeInLandingMode sets it again at its end,
				// after building the new steps.
				pathParams.startStep = null;
				return true;
			}
			return false;
		}
	}
}
