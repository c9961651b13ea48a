using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;

namespace CyviDor
{
	/// <summary>
	/// Declares the battle controller contract. It also extends IGlobalTimerSyncListener. Players
	/// are tracked by int id and by group and subgroup pairs. Copy and sub-copy navigation, the
	/// data-prepare, start-prepare and start sequence, time and pause control, and sync-mode
	/// queries sit alongside drops, revive, seeded random draws, missile caching, summons, lemmas
	/// and per-battle counters. Listeners of type IBattleApplicationControllerEventListener are
	/// registered and removed in pairs.
	/// </summary>
	public interface IBattleApplicationController : IApplicationController, IGlobalTimerSyncListener
	{
		void notifyPlayerIsReady(IPlayer player);
		/// <summary>
		/// asMainPlayer defaults to false, so only callers that pass true mark the main player.
		/// </summary>
		void addPlayer(IPlayer player, bool asMainPlayer = false);
		void removePlayerByID(int id);
		void removeAllPlayers();
		void destroyAllPlayers();
		List<IPlayer> getPlayerListByGroup(int group);
		List<IPlayer> getPlayerListByGroupDouble(int group, int subGroup);
		List<IPlayer> getPlayerListByEnemyTeam(int enemyTeam);
		int getPlayerCountByGroup(int group);
		/// <summary>
		/// The player moves from groupFrom to groupTo, and the subGroup argument is given
		/// alongside.
		/// </summary>
		void movePlayerGroup(IPlayer player, int groupFrom, int groupTo, int subGroup);
		List<IPlayer> getAllPlayer();
		int getSubCopyCount();
		int getCurrentSubCopyIndex();
		/// <summary>
		/// Returns a bool, read together with getSubCopyCount and getCurrentSubCopyIndex.
		/// </summary>
		bool enterTheNextSubCopy();
		BaseCopyConfigData getCurrentCopyConfig();
		int getCurrentCopyId();
		/// <summary>
		/// innerCopy defaults to false on enter, but leaveCopy requires it explicitly.
		/// </summary>
		void enterCopy(BaseCopyConfigData copy, bool innerCopy = false);
		void leaveCopy(BaseCopyConfigData copy, bool innerCopy);
		void enterSubCopy(BaseCopyConfigData copy);
		void enterBattleByPartInScene(int which, CopyPartConfigData part);
		/// <summary>
		/// directly defaults to false. enterBattleByPartInScene takes no such flag.
		/// </summary>
		void enterBattleByPart(int which, CopyPartConfigData part, bool directly = false);
		void prepareBattleData(BaseCopyConfigData config);
		/// <summary>
		/// The listener declares onPrepareBattleData, onPrepareBattleStart and onStartBattle with
		/// the same config types as these calls.
		/// </summary>
		void prepareBattleStart(BaseCopyConfigData config);
		void startBattle();
		void exitBattlePart();
		/// <summary>
		/// destroyBattle defaults to true, so exitBattle() takes that path unless the caller passes
		/// false.
		/// </summary>
		void exitBattle(bool destroyBattle = true);
		void startBattleTimer();
		void addBattleApplicationControllerEventListener(IBattleApplicationControllerEventListener listener);
		void removeBattleApplicationControllerEventListener(IBattleApplicationControllerEventListener listener);
		BattleStateDefine.BattleType getBattleType();
		BattleStateDefine.BattleState getBattleState();
		void resetBattleState();
		void setBattleType(BattleStateDefine.BattleType type);
		void startTime();
		void endTime();
		void pauseTime();
		void resumeTime();
		bool isTimeRunning();
		/// <summary>
		/// exceptUID defaults to -1.
		/// </summary>
		void pauseBattle(int exceptUID = -1);
		void resumeBattle();
		bool isBattlePaused();
		bool isFrameSyncMode();
		bool isSyncKeyMode();
		bool isForceSyncMode();
		bool canEnterInDuringMode();
		bool isClientSimulator();
		IPlayer getPlayerByID(int id);
		void killPlayer(int id, bool ignoreAction = false, bool ignoreEffect = false);
		/// <summary>
		/// Takes the same parameters and defaults as killPlayer.
		/// </summary>
		void killPlayerAndNoti(int id, bool ignoreAction = false, bool ignoreEffect = false);
		IPlayer getLastTargetPlayer();
		void touchAttack(IFightPlayer fighter, AttackDataVo vo);
		void startBigSkill(IFightPlayer fighter);
		void addTriggerActionComplete(IFightPlayer triggerPlayer, int id);
		/// <summary>
		/// box defaults to -1 on each position-drop overload. The custom form passes atlas, sprite
		/// and description strings in place of drop ids.
		/// </summary>
		void tryProcessPositionDropCustom(Vector3 position, string atlas, string sprite, string desc, int box = -1);
		void tryProcessPositionDropByDropID(Vector3 position, int dropId, int box = -1, bool dropSilenced = false);
		void tryProcessPositionDrop(Vector3 position, List<AttrKeyValue> drops, int box = -1, bool dropSilenced = false);
		void tryProcessSceneObjectDrop(SceneObject sceneObj, bool dropSilenced = false);
		void tryProcessThrowDrop(IFightPlayer throwPlayer, ThrowParams throwInfo);
		List<DropItemVO> getDropItemList();
		IPlayer getPlayerByType(RoleData.RoleType type, CopyItemConfig.ItemSubType subType);
		/// <summary>
		/// With the defaults, the revive state is PROTECT_TYPE_NONE and its time is 0.
		/// </summary>
		void revivePlayer(int id, RoleConfigData.ProtecType reviveState = RoleConfigData.ProtecType.PROTECT_TYPE_NONE, float reviveStateTime = 0f);
		/// <summary>
		/// The sync-mode variants take a bFromThread flag that their plain counterparts lack.
		/// </summary>
		void revivePlayerInSyncMode(int id, bool restartAI, bool bFromThread);
		void recoverHPPlayer(int id);
		BattleResultInfo getBattleResultInfo();
		void addBattleProgressDamage(int playerUID, int damage);
		void addBattleProgressKill(int playerUID, int kill);
		BattleProgressInfo getBattleProgressInfo();
		int getBattleMaxCombo();
		int getBattleBeAttackCount();
		bool getBattleTreasureFull();
		bool getBattleNoTrap();
		bool activeBattleAchieve(int achieveId);
		/// <summary>
		/// SaveRandomSerial stores a List&lt;int&gt; that getRandomSerial returns. resetRandomIndex
		/// and the ByIndex draws address positions in that serial.
		/// </summary>
		void SaveRandomSerial(List<int> ls);
		List<int> getRandomSerial();
		void resetRandomIndex();
		int getBattleRandomSeed();
		int getBattleRandom();
		/// <summary>
		/// The ByIndex variant takes an explicit index before min and max.
		/// </summary>
		int getBattleRandomIn(int min, int max);
		int getBattleRandomInByIndex(int index, int min, int max);
		int getRandomByIndex(int index);
		IPlayer getClosestPlayer(int id, Vector3 position);
		/// <summary>
		/// The fighter overload returns IFightPlayer and takes a facing flag. The position overload
		/// returns IPlayer and filters by group and subgroup.
		/// </summary>
		IFightPlayer getNearestEnemy(IFightPlayer myFighter, bool bFace);
		IPlayer getNearestEnemy(Vector3 myPos, int myGroup, int mySubGroup);
		void onPlayerDataChangeInSyncMode(IFightPlayer player, bool bFromThread);
		void onPlayerDataChange(IFightPlayer player);
		void onPlayerIsDeadInSyncMode(IFightPlayer player, bool bFromThread);
		Dictionary<int, List<int>> getKillMonsters();
		int getKillMonstersTotal();
		bool hasEnemyInBounds(Bounds bound, int myGroup, int mySubGroup);
		void releaseAllAliveMissileSystem();
		/// <summary>
		/// The callback type matches the one the listener receives in onEnterBigSkillMode.
		/// </summary>
		void enterBigSkillMode(EventDelegate.Callback callback);
		void leaveBigSkillMode();
		void increaseTreasureCount();
		void increaseTrapCount();
		void killSummon(int ownerId, int summonId);
		void killSummons(int ownerId);
		void killAndRemoveAllSummons(bool destroy);
		IMissileSystem createMissileBy(IFightPlayer fighter, MissileAction missileAction);
		bool isPassTriggerComplete(int id);
		/// <summary>
		/// Missiles are created per int id. The cached getter and count take the same id, and
		/// destroyAllCachedMissiles clears every id at once.
		/// </summary>
		IMissile createMissileInstance(int id, RoleData fighterData, RoleData data, Particle particle, MissileControlVO controlVo, int customSkillID);
		IMissile getCachedMissileInstance(int id);
		int getCachedMissileCount(int id);
		void destroyAllCachedMissiles();
		/// <summary>
		/// reason defaults to 0.
		/// </summary>
		void setBattleReviveCDTime(float cdTime, int reason = 0);
		float getBattleReviveCDTime();
		void addCopyLemma(int nLemmaID);
		void clearAllCopyLemma();
		float getCopyLemmaValueByType(int type);
		bool existCopyLemmaByType(int type);
		bool existCopyLemma();
		/// <summary>
		/// The lemma dictionary is keyed by int. Value queries look lemmas up by an int type.
		/// </summary>
		Dictionary<int, CopyLemmaConfigData> getCopyLemmas();
		List<BattleLemmaVO> getCopyLemmaVOList();
		void checkLemmaActiveStates();
		int getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType subType);
		bool containsMissileByOwnerID(int ownerID, int groupID);
		void addUseHPBottle();
		int getUseHPBottle();
		void addReviveCount();
		int getReviveCount();
		void resetReviveCount();
		void generateMonsters(Vector3 bornPosition, int configID, int count, int showTimeIndex, int energyLvType, float energyLvValue, float hpMultiValue, int groupID, int subGroupID);
		float getTimeCost();
		/// <summary>
		/// The parameter is named secs, and getTimeCost returns a float of the same quantity.
		/// </summary>
		void setTimeCost(float secs);
		void setBattleOver();
		bool isBattleOver();
	}
}
