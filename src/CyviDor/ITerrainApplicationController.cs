/*
 * Declares the scene controller as an IApplicationController. It switches between city, copy,
 * sub-scene and building scenes, and it receives load results for terrain, parts, buildings and
 * prefabs through its onLoad methods. It holds players, NPCs, static NPCs, landing NPCs and open
 * cities. It also answers movement, path and height queries and scrolls the visible content inside
 * the scene bound. It reports events to ITerrainApplicationControllerEventListener instances
 * registered through the add and remove pair.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public interface ITerrainApplicationController : IApplicationController
    {
        void change2CityCamera();
        void change2BattleCamera();

        GameObject getTerrain();

        void showTerrain();

        void hideTerrain();
        bool isLegalMovePoint(Vector2 pos);
        void resetupCamera();
        void resetCamera();
        
        /// <summary>
        /// Checks a move from currentPoint to destPoint and returns an int rather than the bool
        /// that isLegalMovePoint gives.
        /// </summary>
        int isLegalMovePointByState(Vector2 currentPoint, Vector2 destPoint);
        
        bool isAutoScrolling();

        Vector2 getNearLegalBoundPoint(Vector2 pos);

        void addPlayer(IPlayer player);
        
        void removePlayer(IPlayer player);
        
        IPlayer getPlayer(int uid);
        
        List<IPlayer> getNPCs();

        List<ISceneNPCObject> getStaticNPCs();

        IPlayer getNPC(int npcId);

        IPlayer getNPCByUID(int uid);

        ISceneNPCObject getStaticNPC(int npcId);

        List<int> getMainCitySceneIds();

        List<int> getSeaSceneIds();
        
        /// <summary>
        /// Landing NPCs are addressed by landing id and then by landing index; getMainLandingIndex
        /// and getMainLandingNPC pick out a main entry for a landing id.
        /// </summary>
        void addLandingNPC(int landingId, IslandLandingNPCObject npc);
        
        List<IslandLandingNPCObject> getLandingNPCs(int landingId);
        
        IslandLandingNPCObject getLandingNPC(int landingId, int landingIndex);
        
        void sortLandingNPCs();
        
        void clearLandingNPCs();
        
        int getMainLandingIndex(int landingId);
        
        IslandLandingNPCObject getMainLandingNPC(int landingId);
        
        void addStaticNPC(ISceneNPCObject npc);

        void removeStaticNPC(ISceneNPCObject npc);
        
        void enterCopy(int nCopy);

        void enterSubScene(int nCopy, bool isBack = false);

        void enterScene(int scene);

        void enterSceneBuilding(int buildingType, bool isBack = false);
        
        void setMainPlayer(IPlayer player);

        void setSecondPlayer(IPlayer player);
        
        void addOpenCity(int cityID);
        
        void removeOpenCity(int cityID);
        
        void removeAllOpenCities();
        
        int[] getOpenCityList();

        bool canEnterCity(int cityID);

        /// <summary>
        /// Only setAutoScrollShowContentInfo takes the manual flag, which defaults to false; the
        /// manual and auto variants take the same start and end positions without it.
        /// </summary>
        void setAutoScrollShowContentInfo(Vector2 startPosition, Vector2 endPosition, bool manual = false);
        
        void manualScrollShowContentInfo(Vector2 startPosition, Vector2 endPosition);
        
        void autoScrollShowContentInfo(Vector2 startPosition, Vector2 endPosition);
        
        void setShowContentSize(int width, int hight);
        
        void setTotalContentSize(int width, int hight);
        
        void setShowContentInfo(Vector2 startPosition, Vector2 endPosition);

        void addTerrainApplicationControllerEventListener(ITerrainApplicationControllerEventListener pListener);
        
        void removeTerrainApplicationControllerEventListener(ITerrainApplicationControllerEventListener pListener);
        
        /// <summary>
        /// byDistance defaults to false here and on the listener's onClickNPC, so a plain click
        /// passes only the NPC id.
        /// </summary>
        void notifyListenersClickNPC(int npcID, bool byDistance = false);
        
        GameObject getEffectLayer();
        
        /// <summary>
        /// gotoCurrentPart takes both the directly and manually flags, gotoCurrentPartOnLoad
        /// returns a bool, and gotoCurrentPartBySubCopy takes only directly; all three default
        /// their flags to false.
        /// </summary>
        void gotoCurrentPart(int which, bool directly = false,bool manually = false);

        bool gotoCurrentPartOnLoad(int which, bool directly = false);

       void gotoCurrentPartBySubCopy(int which, bool directly = false);

        Rectangle2 getSceneBound();

        Rectangle2 getCurrentPartBound();

        List<IPlayer> getAllPlayer();
        
        /// <summary>
        /// These methods take load results: the whole terrain, a part by index, a building by its
        /// SceneBuildingConfig, and a prefab with its camera and an isEmpty flag, plus an
        /// all-complete call.
        /// </summary>
        void onLoadTerrainSuccess();
        
        void onLoadTerrainPartSuccess(int which);
        
        void onLoadBuildingSuccess(SceneBuildingConfig config);
        
        void onLoadPrefabSuccess(GameObject prefab,Camera cam,bool isEmpty);
        
        void onLoadAllComplete();
        
        void removeOldTerrain();

        Rectangle2 getShowBound();

        void switch2DefaultView();

        void switch2NearView();

        bool isDefaultView();

        void setSecondPersonView(bool bSet);

        /// <summary>
        /// getTerrainHeight returns the float directly, while tryGetTerrainHeight returns a bool
        /// and writes the height to an out parameter; both take x, y, z and an int walkableMask.
        /// </summary>
        float getTerrainHeight(float x, float y, float z, int walkableMask);

        bool tryGetTerrainHeight(float x, float y, float z, int walkableMask, out float height);

        IPlayer addMonsterDynamic(RoleSpriteConfig roleConfig, int copyID, 
            bool needShowTime, int energyLevel, List<com.bridano.v2.character.AttrKeyValue> attrs);

        /// <summary>
        /// The params array lets any number of values follow the ShowCondition, including none.
        /// </summary>
        void tryAddTerrainItem(RoleSpriteConfig.ShowCondition condition, params object[] values);

        /// <summary>
        /// Layout goals can be finished by magic id or by a trigger given as an id or a name, and
        /// each overload returns a bool.
        /// </summary>
        bool tryFinishLayoutGoalByMagic(int magicID);

        bool tryFinishLayoutGoalByTrigger(int triggerID);

	    bool tryFinishLayoutGoalByTrigger(string triggerName);

	    bool tryInitScenePart(ScenePartConfigData partConfig, ScenePartCharacterData characterData);

	    void tryDestroyScenePart(int partIndex);

	    bool isLastScenePart(int which);
        
        int getCurrentPartIndex();

        ScenePartConfigData getCurrentScenePartConfigData();

        Vector3 getSceneBornPosition(int index = 0);

        Vector3 getScene1PBornPositionAtPKMatch(int index = 0);

        Vector3 getScene2PBornPositionAtPKMatch(int index = 0);

        Vector3 getSceneEnemyBornPosition(int index = 0);
        
        List<Transform> getSceneBornPositionList();

        SceneRegionNPCObject getSceneRegionNpcByType(int type);

        int getCurrentScene();

        int getCurrentSceneType();
        
        int getCurrentCopyID();
        
        int getCurrentCopyType();

        int getCurrentBuildingType();
        
        int getLastScene();

        int getLastSceneType();
        
        int getLastCopyID();
        
        /// <summary>
        /// Writes position and rotation through ref parameters, taking team, band and pk band NPC
        /// lists along with the uid, group and city flag; bRandom defaults to false.
        /// </summary>
        void getPlayerBornPosition(ref Vector3 bornPosition, ref Vector3 bornRotation, int uid, int groupId, bool inCity, 
            List<com.bridano.v2.copy.TeamMemberInfo> teamMemberList, List<com.bridano.v2.pkmatch.ClientBandRoleInfo> bandMemberList, List<int> pkBandNPCList,
            bool bRandom = false);
        
        List<Vector3> findPathPoints(Vector3 from, Vector3 to);

        List<Vector3> findPathPoints(List<IPathPointData> pathPoints, Vector3 from, Vector3 to);

        SceneBuildingConfig getCurrentSceneBuildingConfig();

        SceneConfig getCurrentSceneConfig();

        BaseCopyConfigData getCurrentBaseCopyConfigData();

        void switchIslandMode(bool open, bool updateCamera = true);

        void switchUIMode(bool open, Vector3 pos);

        void switchUIMode(bool open, SceneRegionData region, UIWindowScene sceneScript);

        bool getSceneBuildingExitPoint(int buildingType, ref Vector3 point);
        
        /// <summary>
        /// The asset bundle list is passed by ref, so the method may replace the caller's list
        /// itself and not just its contents.
        /// </summary>
        void preLoadEffects(ref List<string> lsAssetbundles, List<int> audioBanks);

        void addCachedAniamtedSceneObject(SceneObject obj);
        
        void removeCachedAniamtedSceneObject(SceneObject obj);

        void updateBigSkillJumpZ(bool useJumpZ, float jumpZ);

        bool useCustomGroupConnections();
        
        bool getCustomGroupAttackConnection(int groupA, int subGroupA, int groupB, int subGroupB, bool isSyncMode);

        bool getCustomGroupSearchConnection(int groupA, int subGroupA, int groupB, int subGroupB, bool isSyncMode);

        /// <summary>
        /// Trigger points come in normal and special groups, and each group can be looked up by id
        /// or by name.
        /// </summary>
        SceneTriggerPoint getSceneTriggerPoint(int triggerId);

        SceneTriggerPoint getSceneTriggerPointByName(string triggerName);

        SceneTriggerPoint getSceneSpecialTriggerPoint(int triggerId);

        SceneTriggerPoint getSceneSpecialTriggerPointByName(string triggerName);

        bool isCurrentRandomMonsterBag(int bagID);

        int getCurrentRandomLittleMonsterBag();

        int getCurrentRandomBossBag();
    }
}
