/*
 * Runs one battle. It keeps registries of every participant, picks and drives a gate-pass
 * condition processor for each copy part, and advances missiles, summons, fighters and the battle
 * clock on each timer tick. It turns deaths into kill records, drops, slow motion and pass or fail
 * results. FightPlayerManager and the processors call back into the class; events flagged as
 * coming from a thread are only queued under m_syncPlayerlocker and replayed on the next main
 * tick. Results go out through the listener, typically after doInitialize, enterCopy,
 * enterBattleByPart, startBattle and startTime, with exitBattle ending the cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;

namespace CyviDor
{
	/// <summary>
	/// Acts as the listener for FightPlayerManager, for every pass processor registered in
	/// doInitialize and for monster show-time completion, so most state changes reach it as
	/// callbacks rather than direct calls.
	/// </summary>
	public class BattleApplicationController : ICopyGatePassConditionProcessorEventListener, IPlayerShowTimeEventListener, IFightPlayerManagerEventListener
	{
		/// <summary>
		/// Master roster of participants, searched linearly by fighter ID in getPlayerByID. In
		/// sync-key or force-sync mode entries are kept in ID order by addPlayerToList; otherwise
		/// they stay in arrival order.
		/// </summary>
		protected List<IPlayer> m_playerList;
		/// <summary>
		/// Participants keyed by groupID. Lists are created on first use and are only emptied when
		/// removeAllPlayers or destroyAllPlayers clears the whole map; getPlayerListByGroup hands
		/// out these live lists.
		/// </summary>
		protected Dictionary<int,List<IPlayer>> m_playerListByGroup;
		/// <summary>
		/// ENEMY-group participants split by PlayerGroupDefine.getEnemyTeam(subGroup); negative
		/// team numbers are never stored.
		/// </summary>
		protected Dictionary<int,List<IPlayer>> m_playerListByEnemyTeam;
		/// <summary>
		/// FRIEND-group participants split by friend team. Entries are added and removed only while
		/// sync-key mode is on, so in other modes this map stays empty.
		/// </summary>
		protected Dictionary<int,List<IPlayer>> m_playerListByFriendTeam;
		/// <summary>
		/// Running count of monster-type participants per sub type. It rises when a monster enters
		/// the group lists and falls, never below zero, when it leaves. Lemma activation and spawn
		/// protection read it as the number of living monsters of that kind.
		/// </summary>
		protected Dictionary<CopyItemConfig.ItemSubType,int> m_monsterCountBySubType;
		protected BattleStateDefine.BattleType	m_nBattleType;
		/// <summary>
		/// Copy entered through enterCopy. processCopyGatePassSuccess compares it by reference with
		/// m_currentCopyConfig to choose between sub-copy and normal part navigation.
		/// </summary>
		protected BaseCopyConfigData			m_copyConfig;
		/// <summary>
		/// Copy whose type and ID drive most rules here: copy type checks, drops and results.
		/// enterCopy sets it to the same object as m_copyConfig, and exitBattle with destroyBattle
		/// clears both.
		/// </summary>
		protected BaseCopyConfigData			m_currentCopyConfig;
		
		protected FightPlayerManager			m_fightPlayerManager;
		
		/// <summary>
		/// Seconds of battle time. updateAtSpecifiedTimeMode advances it only while m_timeRunning
		/// is true. It feeds the result time, star conditions and the time score.
		/// </summary>
		protected float							m_costTime;
		protected bool							m_timeRunning;

		/// <summary>
		/// Combo tracking state. It is -1 until a combo above zero arrives, then 1. It becomes 0
		/// for the rest of the battle once a combo lower than the best so far is reported. Tower
		/// results award the combo achievement only while it is still 1.
		/// </summary>
		protected int							m_comboKeep = -1;
		protected int							m_maxCombo;
		/// <summary>
		/// Times the local player was hit. startBattle resets it, and the less-beattack and tower
		/// no-hit conditions check it.
		/// </summary>
		protected int							m_beAttackCount;
		
		/// <summary>
		/// Phase of the battle. Many callbacks return early while it is TYPE_OUT_OF_BATTLE. Success
		/// and failure handling runs only when the state is first entered.
		/// </summary>
		protected BattleStateDefine.BattleState	m_battleState;
		/// <summary>
		/// Set when a gate reports success and cleared on failure. Challenge and calamity tower
		/// results use it instead of the battle state to decide a win.
		/// </summary>
		protected bool							m_copyPartSuccess;
		/// <summary>
		/// Index of the part passed to enterBattleByPart. Gate success moves the terrain to
		/// m_whichPart + 1 unless this is the scene's last part.
		/// </summary>
		protected int							m_whichPart;
		protected int							m_gateIndex;

		protected bool              			m_isActivite = false;
		protected int                   		m_syncTimeInt = 16;
		/// <summary>
		/// Fixed step for updateAtFixedSameTimeMode: m_syncTimeNumber seconds per logic step, with
		/// m_sameTimeDelta holding the time left over between calls.
		/// </summary>
		protected float                 		m_syncTimeNumber = 0.015f;
		protected float                 		m_sameTimeDelta = 0.0f;
		
		/// <summary>
		/// One-based sub-copy index. enterCopy sets it to 1, and enterTheNextSubCopy reads it as a
		/// position in the copy gate list.
		/// </summary>
		protected int							m_subCopyIndex;
		/// <summary>
		/// Processors registered by doInitialize, in a fixed order. The part-entry methods take the
		/// first one that matches and fall back to the entry at index 0.
		/// </summary>
		protected List<ICopyGatePassConditionProcessor> m_copyPassProcessorList;
		/// <summary>
		/// Processor chosen for the current part; it receives attack, trigger, update and death
		/// notifications. It is null before the first part is entered and after exitBattle with
		/// destroyBattle.
		/// </summary>
		protected ICopyGatePassConditionProcessor 		m_currentPassProcessor;
		
		protected IBattleApplicationControllerEventListener m_listener;
		
		/// <summary>
		/// Missile systems started through emitMissileBy. Each one is updated every tick and
		/// destroyed once it reports that it is no longer alive.
		/// </summary>
		protected List<IMissileSystem>		m_aliveMissileSystemList;
		protected MissileApplicationController	m_missileApplicationController;

		/// <summary>
		/// Last fighter that ended a boss or PK fight, or the latest non-missile death handled in
		/// processDeadFightPlayer. getLastTargetPlayer exposes it.
		/// </summary>
		protected IFightPlayer					m_targetFightPlayer;

		protected BattleProgressInfo			m_battleProgressInfo;
		protected BattleResultInfo				m_battleResultInfo;
		
		protected float								m_battleSuccessKeepTime;
		protected float								m_battleSuccessTotal;
		protected float								m_battleSuccessCounter;
		protected float								m_battleSuccessInterval;
		
		protected List<IPlayer>						m_destroyPlayerList;
		/// <summary>
		/// Every drop produced through processSingleDropInner since startBattle, silenced drops
		/// included. Custom drops, throw drops and direct key-value drops are not recorded here.
		/// </summary>
		protected List<DropItemVO>					m_dropItemList;
		
		/// <summary>
		/// Random sequence replayed in sync-key mode. getBattleRandomSeed walks it with
		/// randomIndex, while getRandomByIndex reads it without moving the cursor.
		/// </summary>
		protected List<int>							m_randomSerial;
		
		/// <summary>
		/// Kills per monster config ID, holding each victim's fighter ID once. m_killMonstersTotal
		/// counts the distinct victims across all configs.
		/// </summary>
		protected Dictionary<int,List<int>>			m_killMonsters;
		protected int								m_killMonstersTotal;
		
		//暂停
		protected bool								m_battlePause = false;
		/// <summary>
		/// Pause bookkeeping for the timer tick. 0 means the fighters have not been paused yet. 1
		/// means they were paused and must be resumed on the first tick after the pause ends.
		/// </summary>
		protected byte								m_battlePauseCount = 0;
		/// <summary>
		/// Fighter left running by pauseBattle. resumeBattle moves it to m_exceptResumeUID, so the
		/// resume pass skips the fighter it never paused. -1 means none.
		/// </summary>
		private int									m_exceptPauseUID = -1;
		private int									m_exceptResumeUID = -1;
		/// <summary>
		/// Setting the flag also flips the static paused switches of UITweener, EffectState and
		/// CameraBase, so tweens, effects and the camera stop together with the battle logic.
		/// </summary>
		protected bool 								battlePause
		{
			get { return m_battlePause; }
			set 
			{ 
				m_battlePause = value;
				UITweener.paused = m_battlePause;
				EffectState.paused = m_battlePause;
				CameraBase.paused = m_battlePause;
			}
		}
		public bool isBattlePaused()
		{
			return this.battlePause;
		}
		
		//时间放缓处理
		private int									m_timeScaleState = 0;		//0 is not in this logic; 1~3 is processing; default is not in
		/// <summary>
		/// Elapsed slow-motion time; any negative value means slow motion is off. onPlayerIsDead
		/// starts it at 0, and the death handlers set it back to -1.
		/// </summary>
		private float								m_timeScaleCount = -1f;		//-1f is default, cannot set 0f
		
		//召唤物
		protected Dictionary<int,Dictionary<int,SummonData>>	m_summonMap;
		/// <summary>
		/// Summons ticked by updateSummons; an entry leaves the list once its alive flag is false.
		/// </summary>
		protected List<SummonData>								m_summonUpdateList;
		
		//复活CD时间
		protected float								m_reviveCDTime = 0f;
		/// <summary>
		/// Reason recorded with a positive countdown. Only reason 0 grants revive invincibility in
		/// setBattleReviveCDTime, and the revive there always resets the reason to 0.
		/// </summary>
		protected int								m_reviveReason;
		
		//收集情况
		protected int								m_treasureTotal;
		/// <summary>
		/// Opened treasures compared against m_treasureTotal. enterCopy sets both from the copy's
		/// boxes plus the island's magic boxes.
		/// </summary>
		protected int								m_treasureCount;
		//触发陷阱情况
		protected int								m_trapCount;
		//复活
		protected int								m_freeReviveCount;
		protected int								m_reviveCount;
		//使用HP药瓶
		protected int								m_useHPBottle;

		//战斗特殊规则
		protected List<int>							m_copyLemmaList;						//lemma list; will not change positions
		protected Dictionary<int,CopyLemmaConfigData>	m_copyLemmaMap;						//lemma map
		/// <summary>
		/// Values of lemmas that share a type are summed here. getCopyLemmaValueByType returns 0
		/// for a type with no lemma.
		/// </summary>
		protected Dictionary<int,float>				m_copyLemmaEffectMap;					//lemma attr map (key is attr id; value is calced value)
		/// <summary>
		/// IDs of lemmas whose active condition currently holds; checkLemmaActiveState maintains
		/// the list.
		/// </summary>
		protected List<int>							m_copyLemmaActivatedList;				//lemma activing map (key lemma id)
		
		//SYNC
		protected object							m_syncPlayerlocker;
		protected object							m_syncRevivePlayerlocker;
		/// <summary>
		/// Fighter IDs queued from threads for death and data-change handling. An ID is queued at
		/// most once until the next drain.
		/// </summary>
		protected List<int>							m_syncDeadPlayerList;
		protected List<int>							m_syncNotiPlayerList;
		/// <summary>
		/// Queued revives. The key is the fighter ID; the value is 1 when AI should be restarted
		/// and 0 otherwise.
		/// </summary>
		protected List<KeyValuePair>				m_syncRevivePlayerList;
		
		//检测外挂，杀怪数量记录
		protected float m_timeCheck = 0;
		protected float m_totalTimeCheck = 0;

		//RECORD
		int randomIndex = 0;
		int randomnum = 0;

		/// <summary>
		/// Allocates every container and the missile controller, and registers the controller with
		/// a new FightPlayerManager. No pass processor exists until doInitialize runs.
		/// </summary>
		public BattleApplicationController(bool isMainBattle)
		{
			m_isActivite = false;
			
			m_sameTimeDelta = 0.0f;
			
			m_syncTimeInt = 16;
			m_syncTimeNumber = 0.015f;
			
			m_playerList = new List<IPlayer>();
			m_playerListByGroup = new Dictionary<int, List<IPlayer>>();
			m_playerListByEnemyTeam = new Dictionary<int, List<IPlayer>>();
			m_playerListByFriendTeam = new Dictionary<int, List<IPlayer>>();
			m_monsterCountBySubType = new Dictionary<CopyItemConfig.ItemSubType, int>();
			
			m_fightPlayerManager = new FightPlayerManager();
			m_fightPlayerManager.setFightPlayerManagerEventListener(this);
			m_copyPassProcessorList = new List<ICopyGatePassConditionProcessor>();
			
			m_aliveMissileSystemList = new List<IMissileSystem>();
			m_missileApplicationController = new MissileApplicationController();
			
			//
			m_destroyPlayerList = new List<IPlayer>();
			m_dropItemList = new List<DropItemVO>();
			m_randomSerial = new List<int>();
			m_killMonsters = new Dictionary<int, List<int>>();
			m_killMonstersTotal = 0;
			
			//
			m_summonMap = new Dictionary<int, Dictionary<int, SummonData>>();
			m_summonUpdateList = new List<SummonData>();
			m_reviveCDTime = 0f;
			
			//
			m_battlePause = false;
			
			//
			m_copyLemmaList = new List<int>();
			m_copyLemmaMap = new Dictionary<int, CopyLemmaConfigData>();
			m_copyLemmaEffectMap = new Dictionary<int, float>();
			m_copyLemmaActivatedList = new List<int>();
			
			//SYNC
			m_syncPlayerlocker = new object();
			m_syncDeadPlayerList = new List<int>();
			m_syncNotiPlayerList = new List<int>();
			m_syncRevivePlayerlocker = new object();
			m_syncRevivePlayerList = new List<KeyValuePair>();
		}
		
		/// <summary>
		/// Registers the pass processors and resets the combo and battle state. It has to run
		/// before any part is entered, because the part-entry methods use
		/// m_copyPassProcessorList[0] as the fallback. A second call would register every processor
		/// again. NonePassConditionProcessor sits at index 0 and is therefore the fallback.
		/// </summary>
		public bool doInitialize()
		{
			addPassProcessorInner(new NonePassConditionProcessor());
			addPassProcessorInner(new KillPassConditionProcessor());
			addPassProcessorInner(new ActionPassConditionProcessor());
			addPassProcessorInner(new TowerPassConditionProcessor());
			addPassProcessorInner(new PKPassConditionProcessor());
			addPassProcessorInner(new SecretPassConditionProcessor());
			addPassProcessorInner(new DynamicKillPassConditionProcessor());
			addPassProcessorInner(new DayCopyPassConditionProcessor());
			addPassProcessorInner(new MultiCopyPassConditionProcessor());
			addPassProcessorInner(new GVGCopyPassConditionProcessor());
			addPassProcessorInner(new ActivityPassConditionProcessor());
			addPassProcessorInner(new RandomMonsterPassConditionProcessor());
			addPassProcessorInner(new DynamicLittleMonsterPassConditionProcessor());
			m_timeRunning = false;
			m_maxCombo = 0;
			m_comboKeep = -1;
			m_beAttackCount = 0;
			m_nBattleType = BattleStateDefine.BattleType.BATTLE_TYPE_SINGLE_COPY;
			m_battleState = BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE;
			GenerateAutoIDDefine.reset();
			return true;
		}
		
		/// <summary>
		/// Drops all participants and summons and restarts auto ID generation. Lemmas, pass
		/// processors and the copy configs are left in place.
		/// </summary>
		public void doResetController()
		{
			removeAllPlayers();
			releaseAllSummons();
			GenerateAutoIDDefine.reset();
		}

		#region 导弹对象缓存管理
		/// <summary>
		/// 创建一个Missile的实例
		/// </summary>
		/// <returns>Instance of IMissile</returns>
		public IMissile createMissileInstance(int id, RoleData fighterData, RoleData data, Particle particle, MissileControlVO controlVo, int customSkillID)
		{
			// Creation, lookup and cache teardown of missiles are delegated to
			// MissileApplicationController. Removed missiles go back to it through
			// recycleMissileInstance.
			return m_missileApplicationController.createMissileInstance(id, fighterData, data, particle, controlVo, customSkillID);
		}
		
		public IMissile getCachedMissileInstance(int id)
		{
			return m_missileApplicationController.getCachedMissileInstance(id);
		}
		
		public int getCachedMissileCount(int id)
		{
			return m_missileApplicationController.getCachedMissileCount(id);
		}
		
		public void destroyAllCachedMissiles()
		{
			m_missileApplicationController.Destroy();
		}
		#endregion
		
		#region 复活操作
		/// <summary>
		/// Sets the battle revive CD time. 0 is end
		/// </summary>
		/// <param name='cdTime'>
		/// Cd time.
		/// </param>
		public void setBattleReviveCDTime(float cdTime, int reason = 0)
		{
			// A positive cdTime starts the countdown and records the reason; zero or less ends it
			// at once and revives the local player. Example: setBattleReviveCDTime(5, 2) starts a
			// 5 s countdown with reason 2. A later setBattleReviveCDTime(0) revives without
			// invincibility because the reason is not 0, then resets the reason to 0. The end path
			// needs m_listener to be set.
			this.m_reviveCDTime = cdTime;
			if(this.m_reviveCDTime > 0f)
			{
				this.m_reviveReason = reason;
			}
			if(this.m_reviveCDTime <= 0f)
			{
				this.m_reviveCDTime = 0f;
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnablePlayerControl();
				int type = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
				ConstConfigData dataInvincible = null;
				// Invincibility applies only for reason 0 and for the listed copy types. Its
				// duration is the first value of const config 104.
				if(this.m_reviveReason == 0)
				{
					//副本内可复活，就无敌2秒
					if(type == (int)(CopyDefine.COPY_TYPE_SINGLE) || type == (int)(CopyConfigData.COPY_TYPE_DIABLO) || type == (int)(CopyDefine.COPY_TYPE_TEAM_PVE) || type == (int)(CopyConfigData.COPY_TYPE_ACTIVITY_TEAM_PVE_HARD) || type == (int)(CopyConfigData.COPY_TYPE_DAY_COPY_TEAM) || type == (int)(CopyConfigData.COPY_TYPE_TEAM_COPY_DIABLO))
					{
						dataInvincible = ConfigDataManagerCenter.getConstConfig(104);
					}
				}
				this.m_reviveReason = 0;
				if(dataInvincible != null)
				{
					this.revivePlayer(GameCommonInfo.MY_UID, RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, (float)dataInvincible.getFirstIntValue());
				}
				else
				{
					this.revivePlayer(GameCommonInfo.MY_UID);
				}
				this.m_listener.onMyPlayerReviveEnd();
			}
		}

		/// <summary>
		/// 获取复活CD时间
		/// </summary>
		/// <returns>The battle revive CD time.</returns>
		public float getBattleReviveCDTime()
		{	
			return this.m_reviveCDTime;
		}
		#endregion
		
		#region 战斗规则
		/// <summary>
		/// 将战斗规则加入当前战斗(叠加)
		/// </summary>
		/// <remarks>
		/// <param id="nLemmaID">添加的战斗规则的编号（ConstConfig)
		/// <returns>返回状态</returns>
		public void addCopyLemma(int nLemmaID)
		{
			// Adds one lemma by config ID and folds its value into the per-type effect map.
			// Nothing happens when the ID is already present, when the config is missing, or when
			// an existing lemma lists the new lemma's type among its against IDs; only that
			// direction is checked. Example: two HP-type lemmas with values 0.2 and 0.3 leave 0.5
			// for that type.
			if (this.m_copyLemmaMap.ContainsKey(nLemmaID))
			{
				return;
			}
			CopyLemmaConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.TYPE_CONFIG_COPY_LEMMA, nLemmaID) as CopyLemmaConfigData;
			if (config == null)
			{
				return;
			}
			
			int totalCount = this.m_copyLemmaList.Count;
			// Walks the list backwards so that RemoveAt on IDs no longer in the map does not skip
			// entries.
			for (int i = totalCount - 1; i >= 0; i--)
			{
				//first, check exist
				if(!this.m_copyLemmaMap.ContainsKey(this.m_copyLemmaList[i]))
				{
					this.m_copyLemmaList.RemoveAt(i);
					continue;
				}
				//second, check repeat
				if(this.m_copyLemmaMap[this.m_copyLemmaList[i]].getAgainstIDs().Contains(config.getType()))
				{//有冲突规则
					return;
				}
			}
			
			if(config != null)
			{
				if(!this.m_copyLemmaEffectMap.ContainsKey(config.getType()))
				{
					this.m_copyLemmaEffectMap[config.getType()] = 0f;
				}
				this.m_copyLemmaEffectMap[config.getType()] += config.getValue();
				
				this.m_copyLemmaMap.Add(config.getId(), config);
				this.m_copyLemmaList.Add(config.getId());
			}
		}

		/// <summary>
		/// 移除所有战斗规则
		/// </summary>
		public void clearAllCopyLemma()
		{
			// exitBattle calls this on both of its paths, and enterCopy then adds the next copy's
			// lemmas.
			this.m_copyLemmaList.Clear();
			this.m_copyLemmaMap.Clear();
			this.m_copyLemmaEffectMap.Clear();
			this.m_copyLemmaActivatedList.Clear();
		}
		
		/// <summary>
		/// 获取战斗规则叠加效果
		/// </summary>
		/// <remarks>
		/// <param id="type">规则类型
		/// <returns>返回状态</returns>
		public float getCopyLemmaValueByType(int type)
		{
			// Returns the summed value for a lemma type, or 0 when no lemma of that type is
			// present.
			if(this.m_copyLemmaEffectMap.ContainsKey(type))
			{
				return this.m_copyLemmaEffectMap[type];
			}
			return 0f;
		}
		
		public bool existCopyLemmaByType(int type)
		{
			return this.m_copyLemmaEffectMap.ContainsKey(type);
		}
		
		/// <summary>
		/// True once any lemma has been added since the last clearAllCopyLemma.
		/// </summary>
		public bool existCopyLemma()
		{
			return this.m_copyLemmaEffectMap.Count > 0;
		}
		
		/// <summary>
		/// 战斗规则列表
		/// </summary>
		public Dictionary<int,CopyLemmaConfigData> getCopyLemmas()
		{
			// Returns the live map, so callers see later additions and clears.
			return this.m_copyLemmaMap;
		}
		
		/// <summary>
		/// 转换为VO列表, 给界面提示
		/// </summary>
		/// <remarks>
		/// <returns>返回状态</returns>
		public List<BattleLemmaVO> getCopyLemmaVOList()
		{
			// Builds one VO per lemma type for the UI by merging the map's lemmas through
			// addCopyLemmaVOToList.
			List<BattleLemmaVO> ret = new List<BattleLemmaVO>();
			foreach(KeyValuePair<int,CopyLemmaConfigData> kv in this.m_copyLemmaMap)
			{
				this.addCopyLemmaVOToList(kv.Value, ret);
			}
			return ret;
		}
		
		/// <summary>
		/// Merges a lemma into an existing VO of the same type by adding its visual value and
		/// recording its ID once. Otherwise it creates a VO whose name, icon, condition and
		/// language ID come from this first lemma of the type. Example: lemmas 7 and 9 of one type
		/// with visual values 10 and 15 yield one VO with totalValue 25 and ids [7, 9].
		/// </summary>
		protected void addCopyLemmaVOToList(CopyLemmaConfigData config, List<BattleLemmaVO> list)
		{
			if (list.Count > 0)
			{
				int count = list.Count;
				for(int i = 0; i < count; i++)
				{
					if(list[i].type == config.getType())
					{
						list[i].totalValue += config.getVisualValue();
						if(list[i].ids.IndexOf(config.getId()) == -1)
						{
							list[i].ids.Add(config.getId());
						}
						return;
					}
				}
			}
			BattleLemmaVO newVO = new BattleLemmaVO();
			newVO.type = config.getType();
			newVO.name = config.getName();
			newVO.totalValue = config.getVisualValue();
			newVO.activeCond = config.getActiveCondition();
			newVO.languageID = config.getLanguagenID();
			newVO.icon = config.getIcon();
			if(newVO.ids.IndexOf(config.getId()) == -1)
			{
				newVO.ids.Add(config.getId());
			}
			list.Add(newVO);
		}
		
		/// <summary>
		/// Re-evaluates every lemma's active condition and prunes IDs that are no longer in the
		/// map. It is called after deaths during fighting, on show-time completion, on monster
		/// spawn and when a failed battle resumes.
		/// </summary>
		public void checkLemmaActiveStates()
		{
			if(this.m_copyLemmaList.Count <= 0)
			{
				return;
			}
			int totalCount = this.m_copyLemmaList.Count;
			for(int i = totalCount - 1; i >= 0; i--)
			{
				//first, check exist
				if(!this.m_copyLemmaMap.ContainsKey(this.m_copyLemmaList[i]))
				{
					this.m_copyLemmaList.RemoveAt(i);
					continue;
				}
				this.checkLemmaActiveState(this.m_copyLemmaMap[this.m_copyLemmaList[i]]);
			}
		}

		/// <summary>
		/// Compares the lemma's current condition with its recorded state and acts only on a
		/// change. Condition 0 means no condition and is skipped; an unknown condition evaluates to
		/// inactive. On a change it updates the activated list, lets the invincibility lemmas
		/// re-apply protection to the affected monsters, and tells the listener.
		/// </summary>
		public void checkLemmaActiveState(CopyLemmaConfigData config)
		{
			if(config.getActiveCondition() == 0)
			{
				return;
			}
			// Index in the activated list, reused below to remove the entry. It is valid whenever
			// the lemma was active.
			int index = this.m_copyLemmaActivatedList.IndexOf(config.getId());
			bool active = index != -1;
			bool curActive = false;
			switch(config.getActiveCondition())
			{
			case CopyLemmaConfigData.ACTIVE_COND_HAS_MONSTER:
				curActive = this.getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON) > 0;
				break;
			case CopyLemmaConfigData.ACTIVE_COND_HAS_BOSS:
				curActive = this.getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER) > 0;
				break;
			case CopyLemmaConfigData.ACTIVE_COND_HAS_BOSS_AND_MONSTER:
				curActive = this.getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON) > 0 && this.getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER) > 0;
				break;
			}
			// Nothing happens when the state is unchanged, so the frequent re-checks cost only
			// this comparison.
			if(active != curActive)
			{//状态改变
				if(!curActive)
				{
					this.m_copyLemmaActivatedList.RemoveAt(index);
				}
				else
				{
					this.m_copyLemmaActivatedList.Add(config.getId());
				}
				
				//处理
				if(config.getType() == CopyLemmaConfigData.TYPE_WUDI_MONSTER)
				{
					// Monster-invincibility lemma: common monsters become invincible while it is
					// active. When it ends they drop back to Recovery if a BATI lemma exists, and
					// otherwise to no protection.
					IPlayer tmpPlayer = null;
					int totalCountPlayer = this.m_playerList.Count;
					for (int i = 0; i < totalCountPlayer; i++)
					{
						tmpPlayer = this.m_playerList[i];
						if(tmpPlayer == null)
						{
							continue;
						}
						if(tmpPlayer.getRoleData().getType() != RoleData.RoleType.TYPE_MONSTER)
						{
							continue;
						}
						if(tmpPlayer.getRoleData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON)
						{
							continue;
						}
						if(tmpPlayer.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_ENERGYBALL)
						{
							continue;
						}
						if(tmpPlayer.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MISSILE)
						{
							continue;
						}
						if(tmpPlayer.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON)
						{
							continue;
						}
						if(tmpPlayer.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MONSTER_CLONE)
						{
							continue;
						}
						if(curActive)
						{
							tmpPlayer.getFighter().setProtectedStateKeep(RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, false);
						}
						else
						{
							if(this.existCopyLemmaByType(CopyLemmaConfigData.TYPE_BATI))
							{
								tmpPlayer.getFighter().setProtectedStateKeep(RoleConfigData.ProtecType.Recovery, false);
							}
							else
							{
								tmpPlayer.getFighter().setProtectedStateKeep(RoleConfigData.ProtecType.PROTECT_TYPE_NONE, false);
							}
						}
					}
				}
				else if(config.getType() == CopyLemmaConfigData.TYPE_WUDI_BOSS)
				{
					// Boss-invincibility lemma: the same switching, applied to DUMMY_PLAYER
					// monsters.
					IPlayer tmpPlayer = null;
					int totalCountPlayer = this.m_playerList.Count;
					for (int i = 0; i < totalCountPlayer; i++)
					{
						tmpPlayer = this.m_playerList[i];
						if(tmpPlayer == null)
						{
							continue;
						}
						if(tmpPlayer.getRoleData().getType() != RoleData.RoleType.TYPE_MONSTER)
						{
							continue;
						}
						if(tmpPlayer.getRoleData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER)
						{
							continue;
						}
						if(curActive)
						{
							tmpPlayer.getFighter().setProtectedStateKeep(RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, false);
						}
						else
						{
							if(this.existCopyLemmaByType(CopyLemmaConfigData.TYPE_BATI))
							{
								tmpPlayer.getFighter().setProtectedStateKeep(RoleConfigData.ProtecType.Recovery, false);
							}
							else
							{
								tmpPlayer.getFighter().setProtectedStateKeep(RoleConfigData.ProtecType.PROTECT_TYPE_NONE, false);
							}
						}
					}
				}
				//通知外部
				if(this.m_listener != null)
				{
					this.m_listener.onBattleLemmaActiveStateChange(config.getId(), curActive);
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Reads m_monsterCountBySubType and returns 0 for sub types that were never counted.
		/// </summary>
		public int getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType subType)
		{
			if(this.m_monsterCountBySubType.ContainsKey(subType))
			{
				return this.m_monsterCountBySubType[subType];
			}
			return 0;
		}
		
		/// <summary>
		/// Looks for a missile in groupID whose owner info's parent role has uniqueID ownerID.
		/// Entries without owner info are skipped, and a missing group yields false.
		/// </summary>
		public bool containsMissileByOwnerID(int ownerID, int groupID)
		{
			List<IPlayer> missiles = this.getPlayerListByGroup(groupID);
			if(missiles != null && missiles.Count > 0)
			{
				for(int i = 0, count = missiles.Count; i < count; i++)
				{
					if(missiles[i].getRoleData().getType() != RoleData.RoleType.TYPE_MISSILE)
					{
						continue;
					}
					if(missiles[i].getRoleData().getMissileOwnInfo() == null)
					{
						continue;
					}
					if(missiles[i].getRoleData().getMissileOwnInfo().parentOwnRoleData().uniqueID == ownerID)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		#region 随机，用于战斗算法
		/// <summary>
		/// Keeps the caller's list itself rather than a copy, so later changes to it affect the
		/// draws. randomIndex is not reset here.
		/// </summary>
		public void SaveRandomSerial(List<int> ls)
		{
			m_randomSerial = ls;
		}
		/// <summary>
		/// 获取战斗录像当前随机数种子列表
		/// </summary>
		/// <returns>当前种子列表</returns>
		public List<int> getRandomSerial()
		{
			return m_randomSerial;
		}
		
		/// <summary>
		/// 重置战斗录像中随机种子
		/// </summary>
		public void resetRandomIndex()
		{
			this.randomIndex = 0;
		}
		
		/// <summary>
		/// 获取战斗随机数
		/// </summary>
		/// <returns>返回一个种子列表中的下一个种子</returns>
		public int getBattleRandomSeed()
		{
			// Returns the next serial value and advances the cursor, wrapping to the start. With
			// serial [7, 42, 90], successive calls return 7, 42, 90, 7. An empty serial falls back
			// to a local UtilityFunction.rangeInt(1,100) draw.
			if(m_randomSerial.Count == 0)
			{
				return UtilityFunction.rangeInt(1,100);
			}
			randomnum = m_randomSerial[this.randomIndex];
			randomIndex++;
			if (m_randomSerial.Count == randomIndex)
			{
				randomIndex = 0;
			}
			return randomnum;
		}
		
		/// <summary>
		/// 获取1到100的随机数，考虑是否使用录像
		/// </summary>
		/// <returns>返回[1,100]之间的整数</returns>
		public int getBattleRandom()
		{
			// In sync-key mode the draw follows the saved serial; otherwise it is a local draw.
			if(this.isSyncKeyMode())
			{
				return this.getBattleRandomSeed();
			}
			return UtilityFunction.rangeInt(1,100);
		}
		
		/// <summary>
		/// 获取1到100的随机数，考虑是否使用录像
		/// </summary>
		/// <returns>返回[1,100]区间的数</returns>
		public int getBattleRandomIn(int min, int max)
		{
			// In sync-key mode a serial value r is read as a percentage and mapped onto min + (max
			// - min) * r / 100, then truncated. Example: min 2, max 12 and r 55 give 2 + 10 * 0.55
			// = 7.5, returned as 7; r 100 gives exactly max.
			if(this.isSyncKeyMode())
			{
				//根据getBattleRandom返回的随机值进行处理，获得[min~max]之间的随机数
				float rnum = this.getBattleRandom() * 0.01f;
				float rndMonster = min + (max - min) * rnum;
				int index = (int)rndMonster;
				return index;
			}
			return UtilityFunction.rangeInt(min, max);
		}
		
		/// <summary>
		/// G Battle Random In.
		/// 获取指定种子的min to max随机数
		/// </summary>
		/// <returns>返回[min,max]范围并且是第index个种子的随机值</returns>
		/// <param name="index">Index.</param>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		public int getBattleRandomInByIndex(int index, int min, int max)
		{
			// Uses the same mapping as getBattleRandomIn but reads the serial at a fixed index.
			// The shared cursor does not move, and the same index gives the same result each time.
			if(this.isSyncKeyMode())
			{
				//根据getBattleRandom返回的随机值进行处理，获得[min~max]之间的随机数
				float rnum = this.getRandomByIndex(index) * 0.01f;
				float rndMonster = min + (max - min) * rnum;
				int rid = (int)rndMonster;
				return rid;
			}
			return UtilityFunction.rangeInt(min, max);
		}
		
		/// <summary>
		/// Indexes past the end wrap by modulo: with 3 values, index 7 reads position 1. An empty
		/// serial falls back to a local draw.
		/// </summary>
		public int getRandomByIndex(int index)
		{
			if(m_randomSerial.Count == 0)
			{
				return UtilityFunction.rangeInt(1,100);
			}
			if(index >= m_randomSerial.Count)
			{
				index %= m_randomSerial.Count;
			}
			return	m_randomSerial[index];
		}
		#endregion
		
		#region IBattleApplicationControllerEventListener
		/// <summary>
		/// Tracks the best combo and whether combos only grew. Example: combos 3, 5, 2 set
		/// m_comboKeep to 1 at 3 and leave it at 5, because 5 is not below the best of 3. At 2 it
		/// drops to 0, while m_maxCombo ends at 5. Needs m_listener to be set.
		/// </summary>
		public void onMyCombo(ComboVO vo)
		{
			if(this.m_comboKeep == -1)
			{
				if(vo.comboCount > 0)
				{
					this.m_comboKeep = 1;
				}
			}
			else
			{
				if(vo.comboCount < this.m_maxCombo)
				{
					this.m_comboKeep = 0;
				}
			}
			this.m_maxCombo = Mathf.Max(this.m_maxCombo, vo.comboCount);
			m_listener.onMyCombo(vo);
		}
		
		public void onMyBeAttack()
		{
			this.m_beAttackCount++;
		}
		
		public void onMyPlayerReleaseSkill(int skillID)
		{
			if(m_listener != null)
				m_listener.onMyPlayerReleaseSkill(skillID);
		}
		
		public void onMyPlayerReleaseUniqueSkill(int skillID)
		{
			
		}
		
		public void onMyPlayerReleaseFate(int fateID)
		{
			
		}
		
		public void onPlayerDataUpdateRelatedMyself(HPSyncData vo)
		{
		}
		
		public void playSound(int nSound,int key)
		{
		}
		
		public void doShake(int nShake)
		{
		}
		
		public void onWind(float nLevel, int nTime)
		{
		}
		
		#endregion IBattleApplicationControllerEventListener
		
		#region IFightPlayer callback
		/// <summary>
		/// Forwarded only to the current processor, so attacks before the first part are dropped.
		/// </summary>
		public void onOnceAttackEventListener(IFightPlayer fighter, List<IFightPlayer> destFighters)
		{
			if (m_currentPassProcessor != null)
			{
				m_currentPassProcessor.notifyOnceAttack(fighter, destFighters);
			}
		}
		
		/// <summary>
		/// This and the following CD callbacks look up the IPlayer by fighter ID and pass it to the
		/// listener, which must be set. The IPlayer is null if the fighter is no longer in
		/// m_playerList.
		/// </summary>
		public void onSkillCDInfoChange(IFightPlayer fightPlayer, List<SkillCDInfo> info)
		{
			this.m_listener.onSkillCDChange(this.getPlayerByID(fightPlayer.getID()), info);
		}

		public void onUniqueSkillCDInfoChange(IFightPlayer fightPlayer, UniqueSkillInfo info)
		{
			this.m_listener.onUniqueSkillCDChange(this.getPlayerByID(fightPlayer.getID()), info);
		}

		public void onCallSkillCDInfoChange(IFightPlayer fightPlayer, SkillCDInfo info)
		{
			this.m_listener.onCallSkillCDChange(this.getPlayerByID(fightPlayer.getID()), info);
		}
		
		public void onMagicSkillCDInfoChange(IFightPlayer fightPlayer, SkillCDInfo info)
		{
			this.m_listener.onMagicSkillCDChange(this.getPlayerByID(fightPlayer.getID()), info);
		}
		
		public void onDodgeSkillCDInfoChange(IFightPlayer fightPlayer, SkillCDInfo info)
		{
			this.m_listener.onDodgeSkillCDChange(this.getPlayerByID(fightPlayer.getID()), info);
		}
		
		public void onWeaponBuffCDInfoChange(IFightPlayer fightPlayer, float cdLeft, float cdTotal)
		{
			this.m_listener.onWeaponBuffCDChange(this.getPlayerByID(fightPlayer.getID()), cdLeft, cdTotal);
		}
		
		public void onMagicSkillBuffCDInfoChange(IFightPlayer fightPlayer, float cdLeft, float cdTotal)
		{
			this.m_listener.onMagicSkillBuffCDChange(this.getPlayerByID(fightPlayer.getID()), cdLeft, cdTotal);
		}
		
		/// <summary>
		/// Thread-side calls only queue the fighter ID, once per drain. The queued call comes back
		/// through updatePlayersInSyncMode with bFromThread false and runs the processor, data and
		/// listener updates on the main tick. Out-of-battle calls are ignored on both paths.
		/// </summary>
		public void onPlayerDataChangeInSyncMode(IFightPlayer fightPlayer, bool bFromThread)
		{
			if(this.m_battleState == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				return;
			}
			if(bFromThread)
			{
				lock(this.m_syncPlayerlocker)
				{
					if(this.m_syncNotiPlayerList.IndexOf(fightPlayer.getID()) == -1)
					{
						this.m_syncNotiPlayerList.Add(fightPlayer.getID());
					}
				}
			}
			else
			{//monitor player
				this.m_currentPassProcessor.notifyUpdateFighter(fightPlayer.getPlayerData());
				fightPlayer.processDataChange();
				this.m_listener.onBattleRoleDataUpdate(fightPlayer.getPlayerData());
			}
		}
		
		/// <summary>
		/// Main-thread version. Monster updates in team-activity battles are ignored; the rest
		/// reach the current processor, the fighter and the listener, in that order.
		/// </summary>
		public void onPlayerDataChange(IFightPlayer fightPlayer)
		{
			if(fightPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && this.getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
			{
				return;
			}
			if(this.m_battleState == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				return;
			}
			//monitor player
			this.m_currentPassProcessor.notifyUpdateFighter(fightPlayer.getPlayerData());
			fightPlayer.processDataChange();
			this.m_listener.onBattleRoleDataUpdate(fightPlayer.getPlayerData());
		}
		
		/// <summary>
		/// Thread-side deaths are queued like data changes. The replayed call kills the fighter in
		/// FightPlayerManager, then runs onPlayerIsDead with the first member of the opposite group
		/// as attacker. FRIEND victims take the ENEMY list and any other group takes FRIEND; an
		/// empty list gives a null attacker. The dead-player processing removes the player later.
		/// </summary>
		public void onPlayerIsDeadInSyncMode(IFightPlayer player, bool bFromThread)
		{
			if(this.m_battleState == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				return;
			}
			if(bFromThread)
			{
				lock(this.m_syncPlayerlocker)
				{
					if(this.m_syncDeadPlayerList.IndexOf(player.getID()) == -1)
					{
						this.m_syncDeadPlayerList.Add(player.getID());
					}
				}
			}
			else
			{//monitor player
				//死亡状态（实际死亡，其他数据）
				this.m_fightPlayerManager.killPlayer(player);
				List<IPlayer> tmps = this.getPlayerListByGroup(player.getPlayerData().groupID == PlayerGroupDefine.FRIEND ? PlayerGroupDefine.ENEMY : PlayerGroupDefine.FRIEND);
				IPlayer tmp = tmps != null && tmps.Count > 0 ? tmps[0] : null;
				this.onPlayerIsDead(player, tmp != null ? tmp.getFighter() : null);
			}
			//remove in remove logic
		}
		
		public void onMissileAttack(IFightPlayer fightPlayer, MissileAction missileAction)
		{
			this.emitMissileBy(missileAction);
		}
		
		public void onSummonAttack(IFightPlayer fightPlayer, SummonAction summonAction)
		{
			this.addSummon(fightPlayer, summonAction.summonId);
		}
		
		/// <summary>
		/// Shared death bookkeeping, reached from the fight manager and from killPlayerAndNoti. In
		/// order, it flags the victim's summons, destroys AI and records the kill for counted
		/// monster kinds, destroys AI of other players, starts slow motion on a finishing blow,
		/// starts the revive countdown for the local player in team activities, and finally tells
		/// the listener, which must be set.
		/// </summary>
		public void onPlayerIsDead(IFightPlayer fightPlayer, IFightPlayer attacker)
		{
			//召唤物
			if(fightPlayer.getPlayerData().getType() != RoleData.RoleType.TYPE_MISSILE && fightPlayer.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON)
			{
				// Missiles and character-skill summons skip this step; other victims have their
				// own summons marked dead, to be removed by updateSummons.
				this.killSummons(fightPlayer.getID());
			}
			
			if(fightPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
			{
				if(fightPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON || 
				   fightPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER || 
				   fightPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MONSTER_SUMMON ||
				   fightPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MONSTER_SLEEP)
				{
					ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(fightPlayer);
					int configID = fightPlayer.getPlayerData().getConfigID();
					// Each fighter ID is counted once per config, so repeated death callbacks do
					// not inflate m_killMonstersTotal. Example: two deaths of fighter 12 with
					// config 300 leave {300: [12]} and a total of 1.
					if(!this.m_killMonsters.ContainsKey(configID))
					{
						this.m_killMonsters.Add(configID, new List<int>());
						this.m_killMonsters[configID].Add(fightPlayer.getID());
						this.m_killMonstersTotal++;
					}
					else
					{
						if(!this.m_killMonsters[configID].Contains(fightPlayer.getID()))
						{
							this.m_killMonsters[configID].Add(fightPlayer.getID());
							this.m_killMonstersTotal++;
						}
					}
				}
			}
			else if(fightPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
			{
				if(fightPlayer.getID() != GameCommonInfo.MY_UID)
				{
					ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(fightPlayer);
				}
			}

			// No slow motion in calamity tower and PVP WCBT copies; the sync-key check below also
			// excludes synced battles.
			if(this.getCurrentCopyType() != (int)CopyConfigData.COPY_TYPE_CALAMITY_TOWER && this.getCurrentCopyType() != (int)CopyConfigData.COPY_TYPE_PVP_WCBT)
			{
				// A boss death, or a player death under the PK processor, is a finishing-blow
				// candidate. A boss death counts only if no other DUMMY_PLAYER participant still
				// reports being alive.
				if(fightPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER || ((this.m_currentPassProcessor is PKPassConditionProcessor) && (fightPlayer.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)))
				{
					bool cond = true;
					if(fightPlayer.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER)
					{
						int nTotalPassCount = 0;
						for(int i = 0; i < this.m_playerList.Count; i++)
						{
							IPlayer frdTarget = this.m_playerList[i];
							if (frdTarget.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER && frdTarget.getFighter().isAlive())
							{
								nTotalPassCount++;
							}
						}
						if(nTotalPassCount > 0)
						{
							cond = false;
						}
					}
					if(cond && !this.isSyncKeyMode())
					{
						this.m_targetFightPlayer = fightPlayer;
						this.m_timeScaleCount = 0f;
						this.m_timeScaleState = 0;
						if(this.m_listener != null)
						{
							this.m_listener.onLastHitPlayStart();
						}
						// Slows time to 0.1. updateAtSpecifiedTimeMode then raises it in steps,
						// and the dead-player processing restores 1 when this fighter is handled.
						ApplicationControllerCenter.getInstance().timerController.setTimeScale(0.1f, true);
					}
				}
			}
			
			// Local player death in a team activity disables key control. The countdown comes from
			// const config 91, or is 30 seconds if that config is missing, and the timer tick
			// counts it down.
			if(fightPlayer.getID() == GameCommonInfo.MY_UID && this.getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
			{
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
				ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(91);
				this.m_reviveCDTime = 30f;
				if(constData != null)
				{
					this.m_reviveCDTime = constData.getFirstIntValue();
				}
				this.m_listener.onMyPlayerReviveCountDown(this.m_reviveCDTime);
			}
			
			this.m_listener.onPlayerIsDead(this.getPlayerByID(fightPlayer.getID()));
		}
		
		public void onPlayerPositionUpdate(IFightPlayer fightPlayer, Vector3 position)
		{
			//no way here
		}
		
		public void onPlayerUserKeyDown(IFightPlayer fightPlayer, int userKeyDown)
		{
		}
		
		public void onPlayerUserKeyUp(IFightPlayer fightPlayer, int userKeyUp)
		{
		}
		
		public void onPlayerStateChange(IFightPlayer fighter)
		{
		}
		
		public void onPlayerAutoFight(IFightPlayer player, bool autoFight)
		{
		}
		
		public void onPlayerActionComplete(IFightPlayer player, IFightAction action)
		{
		}
		
		/// <summary>
		/// Trigger completion reported by a fighter. The processor is told with the fighter's
		/// group, and during fighting the terrain may add items tied to the trigger ID.
		/// </summary>
		public void onPlayerTriggerActionComplete(IFightPlayer player, int id)
		{
			if(this.m_battleState == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				return;
			}
			if(this.m_currentPassProcessor != null)
			{
				this.m_currentPassProcessor.notifyTriggerAction(player.getPlayerData().groupID, id);
			}
			//公共触发点效果
			if(this.m_battleState == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
			{
				ApplicationControllerCenter.getInstance().terrainApplicationController().tryAddTerrainItem(RoleSpriteConfig.ShowCondition.Trigger, id);
			}
		}
		
		public void onPlayerInvisibleInLogicChanged(IFightPlayer fightPlayer, bool invisible)
		{
			if(this.m_listener != null)
			{
				this.m_listener.onPlayerInvisibleInLogicChanged(fightPlayer, invisible);
			}
		}
		
		public void onPlayerCarrierGearsChanged(IFightPlayer fightPlayer, int gears)
		{
			if(this.m_listener != null)
			{
				this.m_listener.onPlayerCarrierGearsChanged(fightPlayer, gears);
			}
		}
		
		public void onPlayerCarrierAccGearsCDChanged(IFightPlayer fightPlayer, float cdLeft, float cdTotal)
		{
			if(this.m_listener != null)
			{
				this.m_listener.onPlayerCarrierAccGearsCDChanged(fightPlayer, cdLeft, cdTotal);
			}
		}
		#endregion IFightPlayer callback
		
		#region Battle
		/// <summary>
		/// Works like onPlayerTriggerActionComplete but also adds terrain items during
		/// TYPE_READY_FIGHT, and then offers the trigger to the guide system. The guide step is
		/// skipped while loading, and out of battle it runs only in city scenes. The processor is
		/// skipped when triggerPlayer is null.
		/// </summary>
		public void addTriggerActionComplete(IFightPlayer triggerPlayer, int id)
		{
			if(this.m_battleState != BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				if(triggerPlayer != null && this.m_currentPassProcessor != null)
				{
					this.m_currentPassProcessor.notifyTriggerAction(((IFightPlayer)triggerPlayer).getPlayerData().groupID, id);
				}
				
				//公共触发点效果
				if(this.m_battleState == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING || this.m_battleState == BattleStateDefine.BattleState.TYPE_READY_FIGHT)
				{
					ApplicationControllerCenter.getInstance().terrainApplicationController().tryAddTerrainItem(RoleSpriteConfig.ShowCondition.Trigger, id);
				}
			}
			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
			{
				return;
			}
			int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
			if(sceneType != BaseCopyConfigData.TYPE_CITY && this.m_battleState == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				return;
			}
			int curScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(GuideTriggerConfigData.TRIGGER_TYPE_SCENETRIGGER, curScene, id);
		}
		
		/// <summary>
		/// Kills through FightPlayerManager only, so death handling follows the manager's own
		/// callbacks. Unknown IDs are ignored.
		/// </summary>
		public void killPlayer(int id, bool ignoreAction = false, bool ignoreEffect = false)
		{
			IPlayer targetToKill = this.getPlayerByID(id);
			if(targetToKill != null)
			{
				this.m_fightPlayerManager.killPlayerByID(id, ignoreAction, ignoreEffect);
			}
		}
		
		/// <summary>
		/// Kills and runs onPlayerIsDead at once. The attacker is the first member of the opposite
		/// group, or the local player when that group is empty.
		/// </summary>
		public void killPlayerAndNoti(int id, bool ignoreAction = false, bool ignoreEffect = false)
		{
			IPlayer targetToKill = this.getPlayerByID(id);
			if(targetToKill != null)
			{
				this.m_fightPlayerManager.killPlayerByID(id, ignoreAction, ignoreEffect);
				
				IPlayer tmp = null;
				
				int killedGroup = targetToKill.getRoleData().groupID == PlayerGroupDefine.FRIEND ? PlayerGroupDefine.ENEMY : PlayerGroupDefine.FRIEND;
				List<IPlayer> tmps = this.getPlayerListByGroup(killedGroup);
				if(tmps != null && tmps.Count > 0)
				{
					tmp = tmps[0];
				}
				if(tmp == null)
				{
					tmp = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
				}
				this.onPlayerIsDead(targetToKill.getFighter(), tmp.getFighter());
			}
		}
		
		/// <summary>
		/// Handles a gate reported as passed, ignored once the state is TYPE_BATTLE_SUCCESS.
		/// Challenge and calamity tower copies stop after the listener call. Otherwise a part that
		/// is not the scene's last moves the terrain to the next part, while the last part sets
		/// TYPE_BATTLE_SUCCESS and reports the copy as passed.
		/// </summary>
		public void onCopyGatePassSuccess(CopyPartConfigData part, int groupID)
		{
			if(this.m_battleState != BattleStateDefine.BattleState.TYPE_BATTLE_SUCCESS)
			{
				this.m_copyPartSuccess = true;
				
				this.m_listener.onCopyGatePassSuccess(part);
				
				//公共触发点效果
				if(part != null)
				{
					if(this.m_battleState == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
					{
						ApplicationControllerCenter.getInstance().terrainApplicationController().tryAddTerrainItem(RoleSpriteConfig.ShowCondition.GatePassSuccess, part.partIndex);
					}
				}
				//
				CopyConfigData cconfig = this.m_currentCopyConfig as CopyConfigData;
				if(cconfig != null)
				{
					if(cconfig.getCopyType() == (int)(CopyConfigData.COPY_TYPE_CHALLENGE))
					{
						return;
					}
					else if(cconfig.getCopyType() == (int)(CopyConfigData.COPY_TYPE_CALAMITY_TOWER))
					{
						return;
					}
				}
				if(!ApplicationControllerCenter.getInstance().terrainApplicationController().isLastScenePart(this.m_whichPart))
				{//is not last part in scene && last watveform passed
					this.processCopyGatePassSuccess();
				}
				else
				{
					this.m_battleState = BattleStateDefine.BattleState.TYPE_BATTLE_SUCCESS;
					if(this.m_listener != null)
					{
						this.m_listener.onCopyPassSuccess(this.m_copyConfig);
					}
				}
			}
		}
		
		/// <summary>
		/// Sets TYPE_BATTLE_FAILED on the first report; repeats are ignored until resetBattleState
		/// leaves that state. Challenge and calamity tower copies report only the gate failure.
		/// Other copies also report the sub copy and the whole copy as failed.
		/// </summary>
		public void onCopyGatePassFailed(CopyPartConfigData part)
		{
			if(this.m_battleState != BattleStateDefine.BattleState.TYPE_BATTLE_FAILED)
			{
				this.m_battleState = BattleStateDefine.BattleState.TYPE_BATTLE_FAILED;
				this.m_copyPartSuccess = false;
				
				this.m_listener.onCopyGatePassFailed(part);
				
				CopyConfigData cconfig = this.m_currentCopyConfig as CopyConfigData;
				if(cconfig != null)
				{
					if(cconfig.getCopyType() == (int)(CopyConfigData.COPY_TYPE_CHALLENGE))
					{
						return;
					}
					else if(cconfig.getCopyType() == (int)(CopyConfigData.COPY_TYPE_CALAMITY_TOWER))
					{
						return;
					}
				}
				this.m_listener.onSubCopyPassFailed(this.m_currentCopyConfig);
				this.m_listener.onCopyPassFailed(this.m_copyConfig);
			}
		}
		
		/// <summary>
		/// Stops the battle clock and marks the fight manager's battle as over while a result is
		/// awaited.
		/// </summary>
		public void onNotifyWaitResult()
		{
			this.endTime();
			this.m_fightPlayerManager.setBattleOver(true);
		}

		/// <summary>
		/// Moves the terrain to the next part. When the current copy is not the same object as the
		/// entered one, the sub-copy route is used.
		/// </summary>
		public void processCopyGatePassSuccess()
		{
			if(this.m_copyConfig != this.m_currentCopyConfig)
			{//sub copy
				ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPartBySubCopy(this.m_whichPart + 1, false);
			}
			else
			{//normal
				ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(this.m_whichPart + 1, false, false);
			}
		}
		
		/// <summary>
		/// Many callbacks call the listener without a null check, so it needs to be set before a
		/// battle starts.
		/// </summary>
		public void setBattleApplicationControllerEventListener(IBattleApplicationControllerEventListener pListener)
		{
			this.m_listener = pListener;
		}
		
		/// <summary>
		/// onGlobalTimerEvent does nothing until the controller is activated.
		/// </summary>
		public void activite()
		{
			m_isActivite = true;
		}
		
		public void deactivite()
		{
			m_isActivite = false;
		}
		
		public void notifyPlayerIsReady(IPlayer player)
		{
			if(this.m_listener != null)
			{
				this.m_listener.onPlayerIsReady(player);
			}
		}
		
		/// <summary>
		/// Adds a participant, optionally keeping an order that depends only on uniqueID: positive
		/// IDs ascending, then zero, then negative IDs ascending. Same-sign IDs are inserted before
		/// the first larger one. A mixed-sign pair inserts before the first entry with a smaller
		/// ID, which keeps positives ahead. Example: adding 4, -2, 3, -5 gives [3, 4, -5, -2].
		/// </summary>
		protected void addPlayerToList(List<IPlayer> list, IPlayer player, bool sort)
		{
			if(!sort || list.Count <= 0)
			{
				list.Add(player);
			}
			else
			{
				bool has = false;
				int addid = player.getRoleData().uniqueID;
				int nowid = 0;
				for(int i = 0, count = list.Count; i < count; i++)
				{
					nowid = list[i].getRoleData().uniqueID;
					if((addid > 0 && nowid > 0) || (addid < 0 && nowid < 0))
					{
						if(nowid > addid)
						{
							has = true;
							list.Insert(i, player);
							break;
						}
					}
					else
					{
						if(nowid < addid)
						{
							has = true;
							list.Insert(i, player);
							break;
						}
					}
				}
				if(!has)
				{
					list.Add(player);
				}
			}
		}
		
		/// <summary>
		/// Registers a participant in the roster, the group and team lists, the monster counts,
		/// FightPlayerManager and the terrain. A null player, or one whose fighter ID is already
		/// present, is ignored. Players and bosses are also recorded in the UI controller.
		/// asMainPlayer makes the player the terrain's main player instead of a regular one.
		/// </summary>
		public void addPlayer(IPlayer player, bool asMainPlayer = false)
		{
			if(player == null)
			{
				return;
			}

			IPlayer tmpPlayer = this.getPlayerByID(player.getFighter().getID());
			if(tmpPlayer != null)
			{
				return;
			}
			
			if(player.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER)
			{
				ApplicationControllerCenter.getInstance().uiController.addJudgeUniqueID(player.getRoleData().uniqueID);
				ApplicationControllerCenter.getInstance().uiController.saveMonsterAttr(player.getRoleData());
				//player HP bottle
				ApplicationControllerCenter.getInstance().uiController.saveRoleCurHP((int)player.getRoleData().getCurrentHP(), player.getRoleData().uniqueID);
				//player MP bottle
				ApplicationControllerCenter.getInstance().uiController.saveRoleCurMP((int)player.getRoleData().getCurrentMP(), player.getRoleData().uniqueID);
			}
			else if(player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER)
			{
				ApplicationControllerCenter.getInstance().uiController.addJudgeUniqueID(player.getRoleData().uniqueID);
				ApplicationControllerCenter.getInstance().uiController.saveRoleCurHP((int)player.getRoleData().getCurrentHP(), player.getRoleData().uniqueID);
			}
			
			// The roster and group lists use sorted insertion in sync-key or force-sync mode.
			int playerID = player.getFighter().getID();
			//set player
			this.addPlayerToList(this.m_playerList, player, this.isSyncKeyMode() || this.isForceSyncMode());
			this.addToGroupPlayerList(player, player.getFighter().getPlayerData().groupID, player.getFighter().getPlayerData().subGroupID);
			
			this.m_fightPlayerManager.addFightPlayer(player.getFighter());
			
			if(!asMainPlayer)
			{
				ApplicationControllerCenter.getInstance().terrainApplicationController().addPlayer(player);
			}
			else
			{
				ApplicationControllerCenter.getInstance().terrainApplicationController().setMainPlayer(player);
			}

			//战斗规则
			if(player.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER)
			{
				// Spawn-time lemma protection. A boss becomes invincible under the boss lemma
				// while common monsters live, and a common monster under the monster lemma while
				// bosses live. Otherwise a BATI lemma gives Recovery. The counts already include
				// the new participant, but only the other sub type is read.
				if(player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON || player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER)
				{
					bool cond = false;
					if(player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER && this.existCopyLemmaByType(CopyLemmaConfigData.TYPE_WUDI_BOSS))
					{
						//存在怪物
						cond = this.getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON) > 0;
					}
					if(player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON && this.existCopyLemmaByType(CopyLemmaConfigData.TYPE_WUDI_MONSTER))
					{
						//存在BOSS
						cond = this.getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER) > 0;
					}
					if(cond)
					{
						player.getFighter().setProtectedStateKeep(RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, false);
					}
					else
					{
						if(this.existCopyLemmaByType(CopyLemmaConfigData.TYPE_BATI))
						{
							player.getFighter().setProtectedStateKeep(RoleConfigData.ProtecType.Recovery, false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes a participant from logic, the lists and the terrain, then disposes of its view.
		/// Monsters and players lose their AI first. In team copy and team PVE types the view is
		/// only hidden and missiles are recycled. Elsewhere views are moved far away, hidden,
		/// released, then recycled or destroyed. The local player, the listed special boss and
		/// missiles or energy balls owned by the local player are exempt.
		/// </summary>
		public void removePlayerByID(int id)
		{
			IPlayer player = this.getPlayerByID(id);
			if(player != null && player.getFighter() != null)
			{
				int fighterID = player.getFighter().getID();
				if(player.getFighter().getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER || player.getFighter().getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
				{
					ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(player.getFighter());
				}
				//in logic
				this.m_fightPlayerManager.removeFightPlayer(player.getFighter());
				if(this.m_playerList.Contains(player))
				{
					this.m_playerList.Remove(player);
				}
				this.removeFromGroupPlayerList(player, player.getRoleData().groupID, player.getRoleData().subGroupID);
				//condition
				if(this.m_battleState == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
				{
					if(this.m_fightPlayerManager.getAliveMonsterPlayerCount() <= 0)
					{
						ApplicationControllerCenter.getInstance().terrainApplicationController().tryAddTerrainItem(RoleSpriteConfig.ShowCondition.MonsterAllDead, string.Empty);
					}
				}
				ApplicationControllerCenter.getInstance().terrainApplicationController().removePlayer(player);


				
				//多人模式下，远征队伍中的导弹怪物是不会销毁的，要继续保留在战场中
				if( getCurrentCopyType() == (int)CopyConfigData.COPY_TYPE_TEAM_COPY
				  ||getCurrentCopyType() == (int)CopyDefine.COPY_TYPE_TEAM_PVE)
				{
					player.hide();
					if((player is IMissile))
					{
						this.m_missileApplicationController.recycleMissileInstance((IMissile)player);
					}
				}
				else
				{					
					//in view
					bool recycle = fighterID != GameCommonInfo.MY_UID;
					if(recycle)
					{//已经被销毁不需要回收
						if(player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER && player.getRoleData().getConfigID() == 1501 && getCurrentCopyId() == 12031)
						{//杀死牛爸爸的是牛妈妈
							recycle = false;
						}
						else if(player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MISSILE || player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_ENERGYBALL)
						{//友方的光球和导弹已经被销毁不需要回收
							if(player.getRoleData().getOwnerId() == GameCommonInfo.MY_UID)
							{
								recycle = false;
							}
						}
					}
					if(recycle)
					{
						player.setPosition3(GameCommonInfo.faraway);
						player.hide();
						player.releaseResource();
						if((player is IMissile))
						{
							this.m_missileApplicationController.recycleMissileInstance((IMissile)player);
						}
						else
						{
							ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player, true);
						}
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// Empties all rosters without touching the terrain or destroying players. Missiles are
		/// parked far away and recycled; other participants release resources and have their
		/// fighters cleared and reset.
		/// </summary>
		public void removeAllPlayers()
		{
			this.m_fightPlayerManager.removeAllFightPlayers();
			if(this.m_playerList.Count > 0)
			{
				for (int i = 0, count = this.m_playerList.Count; i < count; i++)
				{
					if (this.m_playerList[i] is IMissile)
					{
						this.m_playerList[i].setPosition3(GameCommonInfo.faraway);
						this.m_playerList[i].hide();
						this.m_playerList[i].releaseResource();
						this.m_missileApplicationController.recycleMissileInstance((IMissile)this.m_playerList[i]);
					}
					else
					{
						this.m_playerList[i].releaseResource();
						this.m_playerList[i].getFighter().clearOnRemove();
						this.m_playerList[i].getFighter().reset();
					}
				}
			}
			this.m_playerList.Clear();
			this.m_playerListByGroup.Clear();
			this.m_playerListByEnemyTeam.Clear();
			this.m_playerListByFriendTeam.Clear();
			this.m_monsterCountBySubType.Clear();
		}
		
		/// <summary>
		/// Removes only missile-type participants, walking backwards so RemoveAt keeps the
		/// remaining indices valid. Other participants stay registered.
		/// </summary>
		public void removeAllMissilePlayers()
		{
			this.m_fightPlayerManager.removeAllMissileFightPlayers();
			if(this.m_playerList.Count > 0)
			{
				int count = this.m_playerList.Count;
				for(int i = count - 1; i >= 0; i--)
				{//now remove missile player
					if(this.m_playerList[i].getRoleData().getType() != RoleData.RoleType.TYPE_MISSILE)
					{
						continue;
					}
					if (this.m_playerList[i] is IMissile)
					{
						this.m_playerList[i].setPosition3(GameCommonInfo.faraway);
						this.m_playerList[i].hide();
						this.m_playerList[i].releaseResource();
						this.m_missileApplicationController.recycleMissileInstance((IMissile)this.m_playerList[i]);
					}
					else
					{
						this.m_playerList[i].releaseResource();
						this.m_playerList[i].getFighter().clearOnRemove();
						this.m_playerList[i].getFighter().reset();
					}
					this.removeFromGroupPlayerList(this.m_playerList[i], this.m_playerList[i].getRoleData().groupID, this.m_playerList[i].getRoleData().subGroupID);
					this.tryRemoveFromMonsterCountList(this.m_playerList[i]);
					this.m_playerList.RemoveAt(i);
				}
			}
		}
		
		//deep
		public void destroyAllPlayers()
		{
			// Tears down every participant: missile systems are destroyed, and each player is
			// removed from the terrain and recycled or destroyed. The local player is only dropped
			// from the roster. Among monsters, missiles and energy balls owned by the local player
			// are left as they are.
			this.releaseAllAliveMissileSystem();
			this.m_fightPlayerManager.removeAllFightPlayers();
			if(this.m_playerList.Count > 0)
			{
				IPlayer player = null;
				int countplayer = this.m_playerList.Count;
				for (int i = countplayer - 1; i >= 0; i--)
				{
					player = this.m_playerList[i];
					this.m_playerList.RemoveAt(i);
					ApplicationControllerCenter.getInstance().terrainApplicationController().removePlayer(player);
					//destroy
					if(player.getRoleData().uniqueID != GameCommonInfo.MY_UID)
					{
						if(player.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER)
						{
							if((player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MISSILE || player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_ENERGYBALL)
								&& player.getRoleData().getOwnerId() == GameCommonInfo.MY_UID)
							{//友方的光球和导弹需要重玩才回收
							}
							else
							{
								if (player is IMissile)
								{
									player.setPosition3(GameCommonInfo.faraway);
									player.hide();
									player.releaseResource();
									this.m_missileApplicationController.recycleMissileInstance((IMissile)player);
								}
								else
								{
									ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player, false);
								}
							}
						}
						else
						{
							if (player is IMissile)
							{
								player.setPosition3(GameCommonInfo.faraway);
								player.hide();
								player.releaseResource();
								this.m_missileApplicationController.recycleMissileInstance((IMissile)player);
							}
							else
							{
								ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player, false);
							}
						}
					}
				}
			}
			this.m_playerList.Clear();
			this.m_playerListByGroup.Clear();
			this.m_playerListByEnemyTeam.Clear();
			this.m_playerListByFriendTeam.Clear();
			this.m_monsterCountBySubType.Clear();
		}
		
		/// <summary>
		/// Returns the live list for a group, or null when the group never had a member.
		/// </summary>
		public List<IPlayer> getPlayerListByGroup(int group)
		{
			if(this.m_playerListByGroup.ContainsKey(group))
			{
				return this.m_playerListByGroup[group];
			}
			return null;
		}
		
		/// <summary>
		/// Resolves ENEMY and FRIEND to their team lists through the sub group; any other group
		/// falls back to the whole group list.
		/// </summary>
		public List<IPlayer> getPlayerListByGroupDouble(int group, int subGroup)
		{
			if(group == PlayerGroupDefine.ENEMY)
			{
				return getPlayerListByEnemyTeam(PlayerGroupDefine.getEnemyTeam(subGroup));
			}
			if(group == PlayerGroupDefine.FRIEND)
			{
				return getPlayerListByFriendTeam(PlayerGroupDefine.getFriendTeam(subGroup));
			}
			return getPlayerListByGroup(group);
		}
		
		public List<IPlayer> getPlayerListByEnemyTeam(int enemyTeam)
		{
			if(this.m_playerListByEnemyTeam.ContainsKey(enemyTeam))
			{
				return this.m_playerListByEnemyTeam[enemyTeam];
			}
			return null;
		}
		
		public List<IPlayer> getPlayerListByFriendTeam(int friendTeam)
		{
			if(this.m_playerListByFriendTeam.ContainsKey(friendTeam))
			{
				return this.m_playerListByFriendTeam[friendTeam];
			}
			return null;
		}
		
		public int getPlayerCountByGroup(int group)
		{
			if(this.m_playerListByGroup.ContainsKey(group))
			{
				return this.m_playerListByGroup[group].Count;
			}
			return 0;
		}
		
		/// <summary>
		/// Adds the player to its group list once, to its enemy or friend team list, and raises the
		/// monster count. The count is raised on every call, even when the player was already in
		/// the group list.
		/// </summary>
		public void addToGroupPlayerList(IPlayer player, int group, int subGroup)
		{
			if(player == null)
			{
				return;
			}
			if(!this.m_playerListByGroup.ContainsKey(group))
			{
				this.m_playerListByGroup.Add(group, new List<IPlayer>());
			}
			if(!this.m_playerListByGroup[group].Contains(player))
			{
				this.addPlayerToList(this.m_playerListByGroup[group], player, this.isSyncKeyMode() || this.isForceSyncMode());
			}
			if(group == PlayerGroupDefine.ENEMY)
			{
				this.addToEnemyTeamList(player, PlayerGroupDefine.getEnemyTeam(subGroup));
			}
			else if(group == PlayerGroupDefine.FRIEND)
			{
				if(this.isSyncKeyMode())
				{
					this.addToFriendTeamList(player, PlayerGroupDefine.getFriendTeam(subGroup));
				}
			}
			this.tryAddToMonsterCountList(player);
		}
		
		/// <summary>
		/// Counts only monster-type participants; the first one of a sub type creates the entry
		/// with 1.
		/// </summary>
		public void tryAddToMonsterCountList(IPlayer player)
		{
			if(player.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER)
			{
				if(this.m_monsterCountBySubType.ContainsKey(player.getRoleData().getSubType()))
				{
					this.m_monsterCountBySubType[player.getRoleData().getSubType()] ++;
				}
				else
				{
					this.m_monsterCountBySubType[player.getRoleData().getSubType()] = 1;
				}
			}
		}
		
		/// <summary>
		/// Lowers the count but keeps it at zero or above, so lemma checks never see a negative
		/// number.
		/// </summary>
		public void tryRemoveFromMonsterCountList(IPlayer player)
		{
			if(player.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER)
			{
				if(this.m_monsterCountBySubType.ContainsKey(player.getRoleData().getSubType()))
				{
					this.m_monsterCountBySubType[player.getRoleData().getSubType()] --;
					if(this.m_monsterCountBySubType[player.getRoleData().getSubType()] < 0)
					{
						this.m_monsterCountBySubType[player.getRoleData().getSubType()] = 0;
					}
				}
			}
		}
		
		/// <summary>
		/// Mirror of addToGroupPlayerList: removes the player from the group list and the matching
		/// team list and lowers the monster count. Friend team lists are touched only in sync-key
		/// mode, matching how they were filled.
		/// </summary>
		public void removeFromGroupPlayerList(IPlayer player, int group, int subGroup)
		{
			if(player == null)
			{
				return;
			}
			if(this.m_playerListByGroup.ContainsKey(group))
			{
				int index = this.m_playerListByGroup[group].IndexOf(player);
				if(index != -1)
				{
					this.m_playerListByGroup[group].RemoveAt(index);
				}
			}
			if(group == PlayerGroupDefine.ENEMY)
			{
				this.removeFromEnemyTeamList(player, PlayerGroupDefine.getEnemyTeam(subGroup));
			}
			else if(group == PlayerGroupDefine.FRIEND)
			{
				if(this.isSyncKeyMode())
				{
					this.removeFromFriendTeamList(player, PlayerGroupDefine.getFriendTeam(subGroup));
				}
			}
			this.tryRemoveFromMonsterCountList(player);
		}
		
		protected void addToEnemyTeamList(IPlayer player, int enemyTeam)
		{
			if(enemyTeam < 0)
			{
				return;
			}
			if(!this.m_playerListByEnemyTeam.ContainsKey(enemyTeam))
			{
				this.m_playerListByEnemyTeam.Add(enemyTeam, new List<IPlayer>());
			}
			if(!this.m_playerListByEnemyTeam[enemyTeam].Contains(player))
			{
				this.addPlayerToList(this.m_playerListByEnemyTeam[enemyTeam], player, this.isSyncKeyMode() || this.isForceSyncMode());
			}
		}
		
		protected void removeFromEnemyTeamList(IPlayer player, int enemyTeam)
		{
			if(enemyTeam < 0)
			{
				return;
			}
			if(this.m_playerListByEnemyTeam.ContainsKey(enemyTeam))
			{
				int index = this.m_playerListByEnemyTeam[enemyTeam].IndexOf(player);
				if(index != -1)
				{
					this.m_playerListByEnemyTeam[enemyTeam].RemoveAt(index);
				}
			}
		}
		
		protected void addToFriendTeamList(IPlayer player, int friendTeam)
		{
			if(friendTeam < 0)
			{
				return;
			}
			if(!this.m_playerListByFriendTeam.ContainsKey(friendTeam))
			{
				this.m_playerListByFriendTeam.Add(friendTeam, new List<IPlayer>());
			}
			if(!this.m_playerListByFriendTeam[friendTeam].Contains(player))
			{
				this.addPlayerToList(this.m_playerListByFriendTeam[friendTeam], player, this.isSyncKeyMode() || this.isForceSyncMode());
			}
		}
		
		protected void removeFromFriendTeamList(IPlayer player, int friendTeam)
		{
			if(friendTeam < 0)
			{
				return;
			}
			if(this.m_playerListByFriendTeam.ContainsKey(friendTeam))
			{
				int index = this.m_playerListByFriendTeam[friendTeam].IndexOf(player);
				if(index != -1)
				{
					this.m_playerListByFriendTeam[friendTeam].RemoveAt(index);
				}
			}
		}
		
		/// <summary>
		/// Moves a participant between groups, keeping its sub group, then updates groupID. Nothing
		/// happens when both groups are equal.
		/// </summary>
		public void movePlayerGroup(IPlayer player, int groupFrom, int groupTo, int subGroup)
		{
			if(groupFrom == groupTo)
			{
				return;
			}
			this.removeFromGroupPlayerList(player, groupFrom, subGroup);
			this.addToGroupPlayerList(player, groupTo, subGroup);
			player.getRoleData().groupID = groupTo;
		}

		/// <summary>
		/// Registers the processor and makes this controller its listener, so gate success and
		/// failure come back here.
		/// </summary>
		protected void addPassProcessorInner(ICopyGatePassConditionProcessor processor)
		{
			this.m_copyPassProcessorList.Add(processor);
			processor.setCopyGatePassConditionProcessorEventListener(this);
		}
		
		public int getSubCopyCount()
		{
			return (int)1;
		}
		
		public int getCurrentSubCopyIndex()
		{
			return this.m_subCopyIndex;
		}

		/// <summary>
        /// 召唤一个导弹对象, 必须要保证角色不为空
        /// </summary>
        /// <param id="fighter"></param>
        /// <param id="missileAction"></param>
		public IMissileSystem createMissileBy(IFightPlayer fighter, MissileAction missileAction)
		{
			// Builds and positions a missile system without emitting it or adding it to the alive
			// list, so the caller owns its lifetime. Start position is replacedPos when
			// needReplacePos is set; otherwise it is the fighter named by missileFighterID,
			// falling back to fighter. The target is aimPosition, replaced by the main attack
			// target's position when that target exists. Returns null for a null fighter or a
			// failed creation.
			if(fighter == null)
			{
				return null;
			}
			IMissileSystem missileSystem = this.m_missileApplicationController.createMisslieSystemWithID(fighter, missileAction.skillID, missileAction.missileID, missileAction.groupID, missileAction.subGroupID, missileAction.uniqueID, missileAction.controlVo, 0);
			if(missileSystem == null)
			{
				return null;
			}
			
			
			missileSystem.setFaceRight(missileAction.faceRight);
			
			if(missileAction.needReplacePos)
			{
				missileSystem.setPosition(missileAction.replacedPos);
			}
			else
			{
				if(missileAction.missileFighterID != 0)
				{//如果服务器端发射位置是以某人为参考的必须用指定人员替代自己的位置
					IFightPlayer tmpFp = this.m_fightPlayerManager.getFightPlayer(missileAction.missileFighterID);
					if(tmpFp == null)
					{
						tmpFp =	fighter;
					}
					missileSystem.setPosition(tmpFp.getPosition());
				}
				else
				{										
					missileSystem.setPosition(fighter.getPosition());
				}
				
				
				if(missileSystem.needTargetPosition())
				{//需要目标点
					missileSystem.setTargetPosition(missileAction.aimPosition);
					if(fighter.getPlayerData().getMainAttackTarget() != 0)
					{
						IFightPlayer target = this.m_fightPlayerManager.getFightPlayer(fighter.getPlayerData().getMainAttackTarget());
						if(target != null)
						{
							missileSystem.setTargetPosition(target.getPosition());
						}
					}
				}
			}
			
			//look at
			if(missileAction.needLookAt)
			{
				missileSystem.setLookAt(missileAction.lookForward, missileAction.lookAngle);
			}
			else
			{
				missileSystem.setLookAt(new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity), float.PositiveInfinity);
			}
			
			return missileSystem;
		}

		/// <summary>
        /// 直接发射一个导弹系统
        /// </summary>
        /// <param id="missileAction"></param>
		protected void emitMissileBy(MissileAction missileAction, bool syncMode = false)
		{
			// Creates, positions and starts a missile system for a fighter's missile action, then
			// adds it to the alive list so each tick updates it. Nothing is emitted when the
			// battle type is NONE or the fighter is not in FightPlayerManager. syncMode calls
			// start instead of emitMissile. Unlike createMissileBy, it passes the action's
			// customSkillID through.
			if(this.m_nBattleType == BattleStateDefine.BattleType.BATTLE_TYPE_NONE)
			{
				return;
			}
			
			IMissileSystem missileSystem = this.getMissileSystem(missileAction);
			if(missileSystem == null)
			{
				return;
			}
			
			missileSystem.setFaceRight(missileAction.faceRight);
			
			IFightPlayer fighter = this.m_fightPlayerManager.getFightPlayer(missileAction.fighterID);
			if(fighter == null)
			{
				return;
			}
			if(missileAction.needReplacePos)
			{
				missileSystem.setPosition(missileAction.replacedPos);
			}
			else
			{
				if(missileAction.missileFighterID != 0)
				{//如果服务器端发射位置是以某人为参考的必须用指定人员替代自己的位置
					IFightPlayer tmpFp = this.m_fightPlayerManager.getFightPlayer(missileAction.missileFighterID);
					if(tmpFp == null)
					{
						tmpFp =	fighter;
					}
					missileSystem.setPosition(tmpFp.getPosition());
				}
				else
				{										
					missileSystem.setPosition(fighter.getPosition());
				}
				
				
				if(missileSystem.needTargetPosition())
				{//需要目标点
					missileSystem.setTargetPosition(missileAction.aimPosition);
					if(fighter.getPlayerData().getMainAttackTarget() != 0)
					{
						IFightPlayer target = this.m_fightPlayerManager.getFightPlayer(fighter.getPlayerData().getMainAttackTarget());
						if(target != null)
						{
							missileSystem.setTargetPosition(target.getPosition());
						}
					}
				}
			}
			//look at
			if(missileAction.needLookAt)
			{
				missileSystem.setLookAt(missileAction.lookForward, missileAction.lookAngle);
			}
			else
			{
				missileSystem.setLookAt(new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity), float.PositiveInfinity);
			}
			
			//
			if(!syncMode)
			{
				missileSystem.emitMissile();
			}
			else
			{
				missileSystem.start();
			}
			//加入到存活队列
			this.m_aliveMissileSystemList.Add(missileSystem);
		}
		
		/// <summary>
		/// Destroys every alive missile system through the missile controller and empties the list.
		/// </summary>
		public void releaseAllAliveMissileSystem()
		{
			if(this.m_aliveMissileSystemList.Count > 0)
			{
				int i = 0;
				int count = 0;
				count = this.m_aliveMissileSystemList.Count;
				for(i = 0; i < count; i++)
				{
					this.m_missileApplicationController.destroyMissileSystem(this.m_aliveMissileSystemList[i]);
				}
				this.m_aliveMissileSystemList.Clear();
			}
		}

		/// <summary>
		/// Linear scan by fighter ID, not uniqueID; returns null when the ID is absent.
		/// </summary>
		public IPlayer getPlayerByID(int id)
		{
			IPlayer ret = null;
			IPlayer tmp = null;
			int count = this.m_playerList.Count;
			for(int i = 0; i < count; i++)
			{
				tmp = this.m_playerList[i];
				if(tmp.getFighter().getID() == id)
				{
					return tmp;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the first roster entry with both the given type and sub type, or null.
		/// </summary>
		public IPlayer getPlayerByType(RoleData.RoleType type, CopyItemConfig.ItemSubType subType)
		{
			for(int i = 0, count = this.m_playerList.Count; i < count; i++)
			{
				if(this.m_playerList[i].getRoleData().getType() == type && this.m_playerList[i].getRoleData().getSubType() == subType)
				{
					return this.m_playerList[i];
				}
			}
			return null;
		}
		
		public BattleStateDefine.BattleType getBattleType()
		{
			return this.m_nBattleType;
		}
		
		
		/// <summary>
		/// The fight manager receives the same battle type, so both hold the same value.
		/// </summary>
		public void setBattleType(BattleStateDefine.BattleType type)
		{
			this.m_nBattleType = type;
			this.m_fightPlayerManager.setBattleType(type);
		}
		
		public List<IPlayer> getAllPlayer()
		{
			return this.m_playerList;
		}
		
		/// <summary>
		/// Returns the roster entry for the last target, or null when none was set or it has since
		/// been removed.
		/// </summary>
		public IPlayer getLastTargetPlayer()
		{
			if(this.m_targetFightPlayer != null)
			{
				return this.getPlayerByID(this.m_targetFightPlayer.getID());
			}
			return null;
		}

		#region 副本关卡 
		/// <summary>
		/// m_subCopyIndex is one-based. With index 1 and gate list [5, -1], entry 5 is read and the
		/// result is true; an entry of -1 means there is no next sub copy. An index beyond the list
		/// returns false, as does a missing copy.
		/// </summary>
		public bool enterTheNextSubCopy()
		{
			if (this.m_copyConfig == null)
			{
				return false;
			}
			int index = this.m_subCopyIndex;
			if (index > this.m_copyConfig.getCopyGateList().Count)
			{
				return false;
			}
			int value = this.m_copyConfig.getCopyGateList()[index - 1];
			return value != -1;
		}
		
		public BaseCopyConfigData getCurrentCopyConfig()
		{
			return this.m_currentCopyConfig;
		}
		
		/// <summary>
		/// Returns COPY_TYPE.NONE when no copy is set or the copy is not a CopyConfigData.
		/// </summary>
		public int getCurrentCopyType()
		{
			if(this.m_currentCopyConfig != null)
			{
				CopyConfigData resultConfig = this.m_currentCopyConfig as CopyConfigData;
				if(resultConfig != null)
				{
					return resultConfig.getCopyType();
				}
			}
			return (int)COPY_TYPE.NONE;
		}
		
		/// <summary>
		/// -1 stands for no current CopyConfigData.
		/// </summary>
		public int getCurrentCopyId()
		{
			if(this.m_currentCopyConfig != null)
			{
				CopyConfigData resultConfig = this.m_currentCopyConfig as CopyConfigData;
				if(resultConfig != null)
				{
					return resultConfig.getCopyID();
				}
			}
			return -1;
		}

		#region 副本记录管理
		/// <summary>
		/// Starts a copy: sets both configs, the ready state and sub-copy index 1, computes
		/// treasure progress, shows the copy to every processor, then adds the copy's lemmas. The
		/// copy must be a CopyConfigData, because the treasure lookups cast it without a check.
		/// Example: 2 opened copy boxes, island boxes [11, 12] with 11 open, and a box count of 4
		/// give treasure 3 of 6.
		/// </summary>
		public void enterCopy(BaseCopyConfigData copy, bool innerCopy)
		{
			this.m_battleState = BattleStateDefine.BattleState.TYPE_READY_FIGHT;
			this.m_copyConfig = copy;
			this.m_currentCopyConfig = copy;
			this.m_subCopyIndex = 1;
			//treasure count in copy
			this.m_treasureCount = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBoxOpenCount((this.m_currentCopyConfig as CopyConfigData).getCopyID());
			List<int> boxInIsland = (this.m_currentCopyConfig as CopyConfigData).getMagicBoxList();
			for(int i = 0, count = boxInIsland.Count; i < count; i++)
			{
				if(ApplicationControllerCenter.getInstance().copyApplicationController().isCopyMagicBoxOpen((this.m_currentCopyConfig as CopyConfigData).getIslandID(), boxInIsland[i]))
				{
					this.m_treasureCount++;
				}
			}
			this.m_treasureTotal = (this.m_currentCopyConfig as CopyConfigData).getBoxCount() + boxInIsland.Count;
			this.m_trapCount = 0;
			
			foreach(ICopyGatePassConditionProcessor processor in this.m_copyPassProcessorList)
			{
				processor.enterCopy(m_currentCopyConfig);
			}
			if(this.m_listener != null)
			{
				this.m_listener.onEnterBattleCopy(copy, innerCopy);
				this.m_listener.onTreasureCountChange(this.m_treasureCount, this.m_treasureTotal);
			}
			//战斗规则
			CopyConfigData ccd = this.m_copyConfig as CopyConfigData;
			if(ccd != null)
			{
				for(int i = 0; i < ccd.getCopyLemma().Count; i++)
				{
					this.addCopyLemma(ccd.getCopyLemma()[i]);
				}
			}
		}
		
		/// <summary>
		/// Clears treasure and trap progress and notifies the listener; participants and configs
		/// are left to exitBattle.
		/// </summary>
		public void leaveCopy(BaseCopyConfigData copy, bool innerCopy)
		{
			this.m_treasureCount = 0;
			this.m_treasureTotal = 0;
			this.m_trapCount = 0;
			if(this.m_listener != null)
			{
				this.m_listener.onLeaveBattleCopy(copy, innerCopy);
			}
		}
		#endregion

		public void addExistPlayer2Battle()
		{
			
		}
		
		public void enterSubCopy(BaseCopyConfigData copy)
		{
		}

		/// <summary>
		/// Chooses the processor for a part by its pass condition type alone, falls back to index
		/// 0, and starts the part. A null part selects index 0 without starting anything. Needs
		/// doInitialize to have run.
		/// </summary>
		public void enterBattleByPartInScene(int which, CopyPartConfigData part)
		{
			if(part != null)
			{
				this.m_whichPart = which;
				int countPass = this.m_copyPassProcessorList.Count;
				int index = 0;
				bool hasFound = false;
				if(!hasFound)
				{
					for(index = 0; index < countPass; index++)
					{
						this.m_currentPassProcessor = this.m_copyPassProcessorList[index];
						if(part.passConditionType.Equals(this.m_currentPassProcessor.getCanProcessPassType()))
						{
							hasFound = true;
							break;
						}
					}
				}
				if(!hasFound)
				{
					this.m_currentPassProcessor = this.m_copyPassProcessorList[0];
				}
				this.m_currentPassProcessor.startCopyPart(part);
			}
			else
			{
				this.m_currentPassProcessor = this.m_copyPassProcessorList[0];
			}
			if(this.m_listener != null)
			{
				this.m_listener.onStartCopyPart(part, this.m_currentPassProcessor);
			}
		}
		
		/// <summary>
		/// Processor choice for a part: first by the copy's type, or by battle type and copy type
		/// together; then by the part's pass condition type; else index 0. The first match in
		/// registration order wins. The chosen processor starts the part and the listener is told.
		/// Ignored when no copy is current; a null part selects index 0 without starting anything.
		/// </summary>
		public void enterBattleByPart(int which, CopyPartConfigData part, bool directly = false)
		{
			if(this.m_currentCopyConfig == null)
			{
				return;
			}
			if(part != null)
			{
				this.m_whichPart = which;
				int countPass = this.m_copyPassProcessorList.Count;
				int index = 0;
				
				bool hasFound = false;
				CopyConfigData config = this.m_currentCopyConfig as CopyConfigData;
				if(config != null)
				{
					//first find by current copy type
					for(index = 0; index < countPass; index++)
					{
						this.m_currentPassProcessor = this.m_copyPassProcessorList[index];
						if(this.m_currentPassProcessor.canProcessCopyTypes(config.getCopyType()))
						{
							hasFound = true;
							break;
						}
						else if(this.m_currentPassProcessor.canProcessBattleCopyTypes(this.getBattleType(), config.getCopyType()))
						{
							hasFound = true;
							break;
						}
					}
				}
				if(!hasFound)
				{
					//find by pass condition
					for(index = 0; index < countPass; index++)
					{
						this.m_currentPassProcessor = this.m_copyPassProcessorList[index];
						if(part.passConditionType.Equals(this.m_currentPassProcessor.getCanProcessPassType()))
						{
							hasFound = true;
							break;
						}
					}
				}
				if(!hasFound)
				{
					this.m_currentPassProcessor = this.m_copyPassProcessorList[0];
				}
				this.m_currentPassProcessor.startCopyPart(part);
			}
			else
			{
				this.m_currentPassProcessor = this.m_copyPassProcessorList[0];
			}
			if(this.m_listener != null)
			{
				this.m_listener.onStartCopyPart(part, this.m_currentPassProcessor);
			}
		}
		#endregion BattleApplicationController
		#endregion
		
		#region 状态
		public BattleStateDefine.BattleState getBattleState()
		{
			return this.m_battleState;
		}

		/// <summary>
		/// Only a failed battle can be resumed here. Fighting restarts, the processor resets, the
		/// clock runs again and lemma states are re-evaluated; any other state is left unchanged.
		/// </summary>
		public void resetBattleState()
		{
			if(this.m_battleState == BattleStateDefine.BattleState.TYPE_BATTLE_FAILED)
			{//战败后点击继续战斗
				this.m_battleState = BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING;
				this.m_fightPlayerManager.setBattleOver(false);
				if(this.m_currentPassProcessor != null)
				{
					this.m_currentPassProcessor.reset();
				}
				this.resumeTime();
				//战斗特殊条件重置
				this.checkLemmaActiveStates();
			}
		}
		#endregion
		
		public void prepareBattleData(BaseCopyConfigData config)
		{
			if(this.m_listener != null)
			{
				this.m_listener.onPrepareBattleData(config);
			}
		}

		public void prepareBattleStart(BaseCopyConfigData config)
		{
			if(this.m_listener != null)
			{
				this.m_listener.onPrepareBattleStart(config);
			}
		}

		/// <summary>
		/// Resets per-battle counters, pause and slow-motion state and the random cursor. It then
		/// starts every processor and the fight manager, notifies the listener (which must be set),
		/// and enables key control, AI and battle-start terrain items. The clock stays stopped
		/// until startTime.
		/// </summary>
		public void startBattle()
		{
			this.m_battleState = BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING;
            this.m_maxCombo = 0;
            this.m_comboKeep = -1;
			this.m_beAttackCount = 0;
			this.m_timeRunning = false;
			this.m_costTime = 0f;
			this.m_sameTimeDelta = 0f;
			this.m_dropItemList.Clear();
			this.m_killMonsters.Clear();
			this.m_killMonstersTotal = 0;
			this.randomIndex = 0;
			
			//
			this.battlePause = false;
			this.m_battlePauseCount = 0;
			this.m_timeScaleCount = -1f;
			this.m_timeScaleState = 0;
			this.m_freeReviveCount = 0;
			// In calamity tower copies the free revives are the day limit's total minus its done
			// count; for example 2 total and 1 done leave 1.
			if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == (int)CopyConfigData.COPY_TYPE_CALAMITY_TOWER)
			{//厄难之塔每日免费复活 2
				LimitInfo tmpInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo(ModelDefine.LIMIT_TOWER_RELIVE);
				if(tmpInfo != null)
				{
					this.m_freeReviveCount = tmpInfo.totleCount - tmpInfo.doneCount;
				}
			}
			foreach(ICopyGatePassConditionProcessor processor in this.m_copyPassProcessorList)
			{
				processor.start();
			}
			this.m_fightPlayerManager.startBattle();
			this.m_listener.onStartBattle(this.m_currentCopyConfig);
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableMemberKeyControl();
			ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
			ApplicationControllerCenter.getInstance().terrainApplicationController().tryAddTerrainItem(RoleSpriteConfig.ShowCondition.BattleStart, string.Empty);
		}

		/// <summary>
		/// Enters fighting for a following part without resetting counters or restarting
		/// processors.
		/// </summary>
		public void startSubBattle()
		{
			this.m_battleState = BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING;
			this.m_fightPlayerManager.startBattle();
		}

		/// <summary>
		/// Starts the clock from zero and draws a new check period; the current processor starts
		/// its own timing.
		/// </summary>
		public void startTime()
		{
			this.m_timeRunning = true;
			this.m_costTime = 0f;
			this.m_timeCheck = 0f;
			this.m_totalTimeCheck = UtilityFunction.rangeInt(8,13);//外挂检测随机时间
			
			//套头
			ApplicationControllerCenter.getInstance().uiController.decodeCopySecsAddOn((int)this.m_costTime);
			if(this.m_currentPassProcessor != null)
			{
				this.m_currentPassProcessor.startTime();
			}
		}
		
		public void endTime()
		{
			this.m_timeRunning = false;
		}
		
		/// <summary>
		/// pauseTime and resumeTime only stop or restart the clock; pauseBattle and resumeBattle
		/// also freeze and release the fighters.
		/// </summary>
		public void pauseTime()
		{
			this.m_timeRunning = false;
		}
		
		public void resumeTime()
		{
			this.m_timeRunning = true;
		}
		
		public bool isTimeRunning()
		{
			return this.m_timeRunning;
		}

		public bool isClientSimulator()
		{
			return false;
		}

		/// <summary>
		/// Sets the pause flag at once; the fighters are paused on the next timer tick, except the
		/// one named by exceptUID. Repeated calls while paused are ignored.
		/// </summary>
		public void pauseBattle(int exceptUID = -1)
		{
			if(this.battlePause)
			{
				return;
			}
			this.m_exceptPauseUID = exceptUID;
			this.battlePause = true;
			this.m_battlePauseCount = 0;
			this.m_exceptResumeUID = -1;
			this.pauseTime();
		}
		
		/// <summary>
		/// Clears the pause and restarts the clock. The fighters are resumed on the next tick,
		/// skipping the one that was exempt from the pause.
		/// </summary>
		public void resumeBattle()
		{
			if(!this.battlePause)
			{
				return;
			}
			this.battlePause = false;
			this.m_exceptResumeUID = this.m_exceptPauseUID;
			this.m_exceptPauseUID = -1;
			this.resumeTime();
		}
		
		public bool isSyncKeyMode()
		{
			return this.m_fightPlayerManager.isSyncKeyMode();
		}
		
		public bool isForceSyncMode()
		{
			return this.m_fightPlayerManager.isForceSyncMode();
		}
		
		/// <summary>
		/// Main tick. It returns false without work when deactivated, and returns false while
		/// paused after pausing the fighters once. On the first tick after a pause it resumes the
		/// fighters. It then advances the revive countdown and runs one logic step with the tick's
		/// delta.
		/// </summary>
		public bool onGlobalTimerEvent(GlobalTimerParam param)
		{
			if(!this.m_isActivite)
			{
				return false;
			}
			
			if(this.battlePause)
			{
				if(this.m_battlePauseCount == 0)
				{
					for(int i =0, count = this.m_playerList.Count; i < count; i++)
					{
						if(this.m_exceptPauseUID != -1 && this.m_exceptPauseUID == this.m_playerList[i].getFighter().getID())
						{
							continue;
						}
						this.m_playerList[i].getFighter().pause();
					}
					this.m_battlePauseCount++;
				}
				return false;
			}
			else
			{
				if(this.m_battlePauseCount > 0)
				{
					for(int i =0, count = this.m_playerList.Count; i < count; i++)
					{
						if(this.m_exceptResumeUID != -1 && this.m_exceptResumeUID == this.m_playerList[i].getFighter().getID())
						{
							continue;
						}
						this.m_playerList[i].getFighter().resume();
					}
					this.m_battlePauseCount = 0;
					this.m_exceptResumeUID = -1;
				}
			}
			
			// Example: 0.5 s left and a 0.3 s tick leave 0.2. The next 0.3 s tick clamps to 0,
			// reports 0 and posts the auto-revive notification. The notification is posted once,
			// because this branch needs a positive countdown.
			if(this.m_reviveCDTime > 0f)
			{//复活CD
				this.m_reviveCDTime -= param.deltaTime;
				if(this.m_reviveCDTime < 0f)
				{
					this.m_reviveCDTime = 0f;
				}
				this.m_listener.onMyPlayerReviveCountDown(this.m_reviveCDTime);
				if(this.m_reviveCDTime <= 0f)
				{
					ApplicationFacade.getInstance().SendNotification("TEAM_COPY_REVIVE_AUTO_DO");
				}
			}
			
			this.updateAtSpecifiedTimeMode(param.deltaTime);
			return true;
		}
		
		public bool onGlobalTimerSync(GlobalTimerParam param)
		{
			this.m_fightPlayerManager.updateSync(param.deltaMS, param.currentTimer);
			return false;
		}
		
		public void touchAttack(IFightPlayer fighter, AttackDataVo vo)
		{
			this.m_fightPlayerManager.onTouchAttack(fighter, vo);
		}

		/// <summary>
		/// Runs logic in fixed steps of m_syncTimeNumber and carries the remainder. FRAME_RECORD is
		/// on while at least two steps are pending. Example with 0.015 s steps: 0.04 s accumulated
		/// gives a first step with the flag on (0.04 &gt;= 0.03), a second with it off (0.025
		/// left), and keeps 0.01 for the next call.
		/// </summary>
		protected void updateAtFixedSameTimeMode(float deltaTime)
		{
			this.m_sameTimeDelta += deltaTime;
			while(this.m_sameTimeDelta >= this.m_syncTimeNumber)
			{
				if(this.m_sameTimeDelta >= this.m_syncTimeNumber + this.m_syncTimeNumber)
				{//record mode
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRAME_RECORD, true);
				}
				else
				{
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRAME_RECORD, false);
				}
				this.updateAtSpecifiedTimeMode(this.m_syncTimeNumber);
				this.m_sameTimeDelta -= this.m_syncTimeNumber;
			}
		}
		
		public void setCostTime(float cost)
		{
			this.m_costTime = cost;
		}
		
		/// <summary>
		/// One logic step, in this order: replay thread-queued events; update missiles, then
		/// summons, then fighters; advance the clock and the processor while time runs; give the
		/// processor its stillUpdate in any case; step the slow motion; and finally handle deaths,
		/// the regular list first and then the immediate one.
		/// </summary>
		protected void updateAtSpecifiedTimeMode(float deltaTime)
		{
			this.updatePlayersInSyncMode();
			this.updateMissileSystem(deltaTime);
			this.updateSummons(deltaTime);	//after updateMissileSystem
			this.m_fightPlayerManager.update(deltaTime);
			if(this.m_timeRunning)
			{
				//套头
				ApplicationControllerCenter.getInstance().uiController.judgeCopySecsAddOnWrong((int)this.m_costTime);
				this.m_costTime += deltaTime;
				//套头
				ApplicationControllerCenter.getInstance().uiController.decodeCopySecsAddOn((int)this.m_costTime);
				
				
				//
				if(this.m_currentPassProcessor != null)
				{
					this.m_currentPassProcessor.update(deltaTime);
					if(this.m_currentPassProcessor is TimePassConditionProcessor)
					{
						(this.m_currentPassProcessor as TimePassConditionProcessor).updateCostTime(this.m_costTime);
					}
				}
			}
			if(this.m_currentPassProcessor != null)
			{
				this.m_currentPassProcessor.stillUpdate(deltaTime);
			}
			// Slow-motion ramp after a finishing blow, counted in tick deltas: 0.1 from the start,
			// 0.2 after 0.2 s, 0.3 after 0.4 s and 0.4 after 0.7 s. m_timeScaleState makes each
			// stage apply once. The ramp ends when a death handler sets the count back to -1 and
			// restores scale 1.
			if(this.m_timeScaleCount >= 0f)
			{
				this.m_timeScaleCount += deltaTime;
				if(this.m_timeScaleCount >= 0.7f)
				{
					if(this.m_timeScaleState != 3)
					{
						this.m_timeScaleState = 3;
						ApplicationControllerCenter.getInstance().timerController.setTimeScale(0.4f, true);
					}
				}
				else if(this.m_timeScaleCount >= 0.4f)
				{
					if(this.m_timeScaleState != 2)
					{
						this.m_timeScaleState = 2;
						ApplicationControllerCenter.getInstance().timerController.setTimeScale(0.3f, true);
					}
				}
				else if(this.m_timeScaleCount >= 0.2f)
				{
					if(this.m_timeScaleState != 1)
					{
						this.m_timeScaleState = 1;
						ApplicationControllerCenter.getInstance().timerController.setTimeScale(0.2f, true);
					}
				}
			}
			this.processDeadFightPlayer();
			this.processDeadFightPlayerImmediately();
		}
		
		/// <summary>
		/// The whole drain runs under m_syncPlayerlocker, so threads cannot add entries while a
		/// list is replayed. Only the first count entries are removed. The revive list's adds take
		/// the same lock.
		/// </summary>
		protected void updatePlayersInSyncMode()
		{
			lock(this.m_syncPlayerlocker)
			{
				if(this.m_syncNotiPlayerList.Count > 0)
				{
					int count = this.m_syncNotiPlayerList.Count;
					for(int i =0; i < count; i++)
					{
						// Passing false sends each queued ID down the main-thread branch of the
						// handler.
						this.onPlayerDataChangeInSyncMode(this.m_fightPlayerManager.getFightPlayer(this.m_syncNotiPlayerList[i]), false);
					}
					this.m_syncNotiPlayerList.RemoveRange(0, count);
				}
				if(this.m_syncDeadPlayerList.Count > 0)
				{
					int count = this.m_syncDeadPlayerList.Count;
					for(int i =0; i < count; i++)
					{
						this.onPlayerIsDeadInSyncMode(this.m_fightPlayerManager.getFightPlayer(this.m_syncDeadPlayerList[i]), false);
					}
					this.m_syncDeadPlayerList.RemoveRange(0, count);
				}
				if(this.m_syncRevivePlayerList.Count > 0)
				{
					int count = this.m_syncRevivePlayerList.Count;
					for(int i =0; i < count; i++)
					{
						this.revivePlayerInSyncMode(this.m_syncRevivePlayerList[i].key, this.m_syncRevivePlayerList[i].value == 1, false);
					}
					this.m_syncRevivePlayerList.RemoveRange(0, count);
				}
			}
		}
		
		/// <summary>
		/// Finalizes each player queued in m_destroyPlayerList, then empties the queue.
		/// </summary>
		protected void processDestroyFightPlayer()
		{
			if(this.m_destroyPlayerList.Count > 0)
			{
				for(int i = 0, count = this.m_destroyPlayerList.Count; i < count; i++)
				{
					this.m_destroyPlayerList[i].finalize(false);
				}
				this.m_destroyPlayerList.Clear();
			}
		}
		
		/// <summary>
		/// Holds the list last fetched from FightPlayerManager by the death handlers.
		/// </summary>
		private List<IFightPlayer>		m_deadPlayerList;
		/// <summary>
		/// Message reused for each common or boss monster death. It is created once with a fixed
		/// type and key, and only param1 changes.
		/// </summary>
		private MessageCheckWaiGuaNoti	msgWG;
		/// <summary>
		/// Handles deaths reported by FightPlayerManager. Reversing the list and then walking it
		/// from the end visits the deaths in the order the manager returned them. The local player,
		/// and any player in sync-key mode, is handled once per death and stays registered. Other
		/// victims go through drops, removal, processor notification and lemma re-checks.
		/// </summary>
		protected void processDeadFightPlayer()
		{
			this.m_deadPlayerList = this.m_fightPlayerManager.getDeadFightPlayerList();
			if(this.m_deadPlayerList.Count <= 0)
			{
				return;
			}
			//copy sorted array
			this.m_deadPlayerList.Reverse();
			//
			bool deal = false;
			int deadID = 0;
			RoleData.RoleType type = RoleData.RoleType.TYPE_DUMMY;
			Vector3 deadPosition = Vector3.zero;
			IFightPlayer fp = null;
			int totalCount = this.m_deadPlayerList.Count;
			for(int i = totalCount - 1; i >= 0; i--)
			{
				deal = false;
				fp = this.m_deadPlayerList[i];
				deadID = fp.getID();
				type = fp.getPlayerData().getType();
				deadPosition = fp.getPosition();
				if(fp.getPlayerData().uniqueID == GameCommonInfo.MY_UID || (fp.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER && this.isSyncKeyMode()))
				{
					// hasClearOnDead stops the same death being handled again on later ticks;
					// revivePlayer calls flagClearOnDead(false) when the player comes back.
					if(fp.isDead() && !fp.hasClearOnDead())
					{
						fp.clearOnDead(true);
						IPlayer tmpPlayer = this.getPlayerByID(fp.getPlayerData().uniqueID);
						tmpPlayer.updateBattleStatus(1);
						if(this.m_currentPassProcessor is PKPassConditionProcessor)
						{
							this.m_timeScaleCount = -1f;
							if(this.m_listener != null)
							{
								this.m_listener.onLastHitPlayEnd();
							}
							ApplicationControllerCenter.getInstance().timerController.setTimeScale(1f, true);
						}
						this.m_currentPassProcessor.notifyRemoveFighter(deadID, type, deadPosition);
						if(this.isSyncKeyMode())
						{
							// In team PVE, team single and team GVG sync battles a dead player
							// goes idle, and the local player also loses key control.
							if(this.getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE || this.getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE || this.getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
							{//gather mode: go to idle to wait 
								fp.setState(PlayerStateDefine.IDLE);
								fp.doBehavior(PlayerBehaviorDefine.IDLE);
								if(fp.getID() == GameCommonInfo.MY_UID)
								{
									fp.enableKeyControl(false);
								}
							}
						}
					}
				}
				else
				{
					// A non-missile victim is flagged, becomes the last target and is reported to
					// the processor further down. Summons skip the rest: they are reported and
					// removed right away, with no drop or lemma check.
					if(this.m_currentPassProcessor != null)
					{//还没结束
						if(fp.getPlayerData().getType() != RoleData.RoleType.TYPE_MISSILE)
						{
							fp.clearOnDead(true);
							deal = true;
							this.m_targetFightPlayer = fp;
							if(fp.getPlayerData().getIsSummon())
							{
								deal = false;
								this.m_currentPassProcessor.notifyRemoveFighter(deadID, type, deadPosition);
								this.removePlayerByID(deadID);
								continue;
							}
							
							//公共死亡点效果
							if(this.m_battleState == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
							{
								ApplicationControllerCenter.getInstance().terrainApplicationController().tryAddTerrainItem(RoleSpriteConfig.ShowCondition.MonsterDead, deadID);
							}
						}
					}
					// A boss, or a player under the PK processor, ends the slow motion started in
					// onPlayerIsDead and restores scale 1. A boss kill also offers the kill-boss
					// guide trigger for the copy.
					if(fp.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER || ((this.m_currentPassProcessor is PKPassConditionProcessor) && (fp.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)))
					{//关底
						this.m_timeScaleCount = -1f;
						if(this.m_listener != null)
						{
							this.m_listener.onLastHitPlayEnd();
						}
						ApplicationControllerCenter.getInstance().timerController.setTimeScale(1f, true);
						if(fp.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && fp.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER)
						{//Customer:杀BOSS
							ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(GuideTriggerConfigData.TRIGGER_TYPE_KILL_BOSS, (this.m_currentCopyConfig as BaseCopyConfigData).getId());
						}
					}
					//drop
					this.processPlayerDrop(fp);
					
					//in view
					this.removePlayerByID(deadID);
					
					//in logic
					if(deal)
					{//都通知
						this.m_currentPassProcessor.notifyRemoveFighter(deadID, type, deadPosition);
					}
					
					// Lemma states are re-checked after a non-missile death during fighting, once
					// removal has lowered the monster count.
					if(fp.getPlayerData().getType() != RoleData.RoleType.TYPE_MISSILE)
					{
						//检查战斗成功条件
						if(this.m_battleState == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
						{
							this.checkLemmaActiveStates();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 立刻处理
		/// </summary>
		protected void processDeadFightPlayerImmediately()
		{
			// Second death pass, over the manager's immediate list and in the same visit order.
			// The local player's death is only reported to the processor. Other deaths are
			// reported unless they are missiles, with summons reported early. Each common or boss
			// monster death posts the reused message with the victim's unique ID. Nothing is
			// removed here.
			if(this.msgWG == null)
			{
				this.msgWG = new MessageCheckWaiGuaNoti();
				this.msgWG.type = CopyProxy.WG_KILL_MONSTER;
				this.msgWG.value = AppCC.instance.uiController.getWaiGuaKey();
			}
			this.m_deadPlayerList = this.m_fightPlayerManager.getDeadFightPlayerListImmediately();
			if(this.m_deadPlayerList.Count <= 0)
			{
				return;
			}
			//copy sorted array
			this.m_deadPlayerList.Reverse();
			//
			bool deal = false;
			int deadID = 0;
			RoleData.RoleType type = RoleData.RoleType.TYPE_DUMMY;
			IFightPlayer fp = null;
			int totalCount = this.m_deadPlayerList.Count;
			for(int i = totalCount - 1; i >= 0; i--)
			{
				deal = false;
				fp = this.m_deadPlayerList[i];
				deadID = fp.getID();
				type = fp.getPlayerData().getType();
				if(fp.getPlayerData().uniqueID == GameCommonInfo.MY_UID)
				{
					this.m_currentPassProcessor.notifyFighterDeadImmediately(deadID, type);
				}
				else
				{
					if(this.m_currentPassProcessor != null)
					{//还没结束
						if(fp.getPlayerData().getType() != RoleData.RoleType.TYPE_MISSILE)
						{
							deal = true;
							if(fp.getPlayerData().getIsSummon())
							{
								deal = false;
								this.m_currentPassProcessor.notifyFighterDeadImmediately(deadID, type);
								continue;
							}
						}
					}
					//挂
					if(fp.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON || fp.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER)
					{
						this.msgWG.param1 = fp.getPlayerData().uniqueID;
						ApplicationFacade.getInstance().SendNotification("CHECK_WAI_GUA_DO", this.msgWG);
					}
					//
					if(deal)
					{//都通知
						this.m_currentPassProcessor.notifyFighterDeadImmediately(deadID, type);
					}
				}
			}
		}
		
		/// <summary>
		/// Full teardown of participants, summons and missile systems; the missile controller is
		/// cleared as well.
		/// </summary>
		protected void prepareExitBattle()
		{
			this.removeAllPlayers();
			this.killAndRemoveAllSummons(true);
			this.releaseAllAliveMissileSystem();
			this.m_missileApplicationController.Clear();
		}

		/// <summary>
		/// Part-level teardown: only missile participants are removed, and other participants stay
		/// registered.
		/// </summary>
		public void exitBattlePart()
		{
			this.removeAllMissilePlayers();
			this.killAndRemoveAllSummons(true);
			this.releaseAllAliveMissileSystem();
			this.m_missileApplicationController.Clear();
		}
		
		/// <summary>
		/// Leaves the battle: clears the UI records, stops AI, marks the state out of battle and
		/// drops all lemmas. With destroyBattle, the current part and every processor are ended,
		/// and the listener is told the entered copy before both configs are cleared. Drop, kill
		/// and auto-ID state is reset too; without destroyBattle, configs and processors stay. Both
		/// paths tear down participants and reset pause, slow motion, revive and bottle counts.
		/// </summary>
		public void exitBattle(bool destroyBattle = true)
		{
			//UI	
			ApplicationControllerCenter.getInstance().uiController.clearMonsterAttr();
			//player HP bottle
			ApplicationControllerCenter.getInstance().uiController.clearRoleCurHP();
			//player MP bottle
			ApplicationControllerCenter.getInstance().uiController.clearRoleCurMP();
			//套头
			ApplicationControllerCenter.getInstance().uiController.clearCopySces();

			ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
			this.m_targetFightPlayer = null;
			this.m_battleState = BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE;
			this.clearAllCopyLemma();
			
			if(destroyBattle)
			{
				if(this.m_currentPassProcessor != null)
				{
					this.m_currentPassProcessor.endCurrentCopyPart();
					this.m_currentPassProcessor = null;
				}
				foreach(ICopyGatePassConditionProcessor processor in this.m_copyPassProcessorList)
				{
					processor.end();
				}
				this.prepareExitBattle();
				this.m_listener.onExitBattle(this.m_copyConfig);
				this.m_currentCopyConfig = null;
				this.m_copyConfig = null;
				this.m_dropItemList.Clear();
				this.m_killMonsters.Clear();
				this.m_killMonstersTotal = 0;
				
				//
				this.battlePause = false;
				this.m_timeScaleState = 0;
				this.m_timeScaleCount = -1f;
				this.m_reviveCDTime = 0f;
				this.m_reviveCount = 0;
				this.m_useHPBottle = 0;
				this.m_freeReviveCount = 0;
				GenerateAutoIDDefine.resetOnBattle();
			}
			else
			{
				this.prepareExitBattle();
				
				this.m_listener.onExitBattle(this.m_copyConfig);
				
				//
				this.battlePause = false;
				this.m_timeScaleState = 0;
				this.m_timeScaleCount = -1f;
				this.m_reviveCDTime = 0f;
				this.m_reviveCount = 0;
				this.m_useHPBottle = 0;
				this.m_freeReviveCount = 0;
			}
		}

		/// <summary>
		/// Creates the system for the action's fighter, passing its customSkillID; the fighter
		/// looked up here may be null.
		/// </summary>
		private IMissileSystem getMissileSystem(MissileAction missileAction)
		{
			IFightPlayer fighter = this.m_fightPlayerManager.getFightPlayer(missileAction.fighterID);
			//创建missile系统
			return this.m_missileApplicationController.createMisslieSystemWithID(fighter,
                missileAction.skillID,
                missileAction.missileID,
                missileAction.groupID,
                missileAction.subGroupID,
                missileAction.uniqueID,
                missileAction.controlVo,
                missileAction.customSkillID);
		}
		
		private List<IMissileSystem>	m_deadMissileSystemList = new List<IMissileSystem>();
		/// <summary>
		/// Updates every alive system, then removes and destroys the dead ones after the loop, so
		/// the list is not changed while it is being walked.
		/// </summary>
		protected void updateMissileSystem(float deltaTime)
		{
			this.m_deadMissileSystemList.Clear();
			
			int i = 0;
			int count = 0;
			count = this.m_aliveMissileSystemList.Count;
			for(i = 0; i < count; i++)
			{
				this.m_aliveMissileSystemList[i].update(deltaTime);
				//记录所有死去的missileSystem， 释放资源
				if(!this.m_aliveMissileSystemList[i].isAlive())
				{
					this.m_deadMissileSystemList.Add(this.m_aliveMissileSystemList[i]);
				}
			}
			//回收资源
			if(this.m_deadMissileSystemList.Count != 0)
			{
				count = this.m_deadMissileSystemList.Count;
				for(i = 0; i < count; i++)
				{
					this.m_aliveMissileSystemList.Remove(this.m_deadMissileSystemList[i]);
					this.m_missileApplicationController.destroyMissileSystem(this.m_deadMissileSystemList[i]);
				}
			}
		}
		
		protected void updateSummons(float deltaTime)
		{
			if(this.m_summonUpdateList.Count <= 0)
			{
				return;
			}
			int totalCount = this.m_summonUpdateList.Count;
			// Walks backwards so that RemoveAt leaves unvisited entries in place.
			for(int i = totalCount - 1; i >= 0; i--)
			{
				if(!this.m_summonMap.ContainsKey(this.m_summonUpdateList[i].ownerId) && !this.m_summonMap[this.m_summonUpdateList[i].ownerId].ContainsKey(this.m_summonUpdateList[i].id))
				{
					this.m_summonUpdateList[i].kill(onPlayerIsDead);
					this.m_summonUpdateList.RemoveAt(i);
					continue;
				}
				// A live summon ticks. Once its alive flag is false, from its own timer or from
				// killSummon or killSummons, removeSummon takes it out of m_summonMap, shows its
				// owner again and kills it with onPlayerIsDead as the death callback.
				this.m_summonUpdateList[i].update(deltaTime);
				if(!this.m_summonUpdateList[i].alive)
				{
					this.removeSummon(this.m_summonUpdateList[i]);
					this.m_summonUpdateList.RemoveAt(i);
				}
			}
		}
		
		/// <summary>
		/// Casts a summon for its owner. An unknown summon ID is ignored, and a summon that is
		/// still alive is not cast again. A dead entry is reused with its timer reset; a new entry
		/// is filled from the owner and the config. The config may hide the owner in logic. The
		/// entry joins the update list once. Creation uses the owner's copy config, or the current
		/// one, with notifyPlayerIsReady as callback.
		/// </summary>
		protected void addSummon(IFightPlayer player, int summonId)
		{
			SummonConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.TYPE_CONFIG_SUMMON, summonId) as SummonConfigData;
			if(config == null)
			{
				return;
			}
			int ownerId = player.getID();
			SummonData data = null;
			if(this.m_summonMap.ContainsKey(ownerId))
			{
				if(this.m_summonMap[ownerId].ContainsKey(summonId))
				{
					data = this.m_summonMap[ownerId][summonId];
					if(data.alive)
					{
						return;
					}
				}
				else
				{
					data = new SummonData();
					data.ownerId = ownerId;
					data.ownerGroup = player.getPlayerData().groupID;
					data.ownerSubGroup = player.getPlayerData().subGroupID;
					data.ownerBody = player.getPlayerSprite().getVisualObject();

					data.id = summonId;
					data.config = config;
					data.time = config.getTime();
					this.m_summonMap[ownerId].Add(summonId, data);
				}
			}
			else
			{
				this.m_summonMap.Add(ownerId, new Dictionary<int, SummonData>());
				data = new SummonData();
				data.ownerId = ownerId;
				data.ownerGroup = player.getPlayerData().groupID;
				data.ownerSubGroup = player.getPlayerData().subGroupID;
				data.ownerBody = player.getPlayerSprite().getVisualObject();

				data.id = summonId;
				data.config = config;
				data.time = config.getTime();
				this.m_summonMap[ownerId].Add(summonId, data);
			}
			player.getPlayerDataMediator().setInvisibleInLogic(config.getHideOwner(), data);
			data.timeCount = 0f;
			if(!this.m_summonUpdateList.Contains(data))
			{
				this.m_summonUpdateList.Add(data);
			}
			
			CopyConfigData copyConfig = player.getPlayerDataMediator().getCurrentCopyConfig();
			if(copyConfig == null)
			{
				copyConfig = this.m_currentCopyConfig as CopyConfigData;
			}
			
			data.create(player, copyConfig, this.notifyPlayerIsReady);
		}
		
		/// <summary>
		/// Drops the summon from m_summonMap, makes its owner visible in logic again if the owner
		/// is still registered, and kills it with onPlayerIsDead as the death callback.
		/// </summary>
		protected void removeSummon(SummonData summonData)
		{
			if(summonData == null)
			{
				return;
			}
			if(this.m_summonMap.ContainsKey(summonData.ownerId))
			{
				if(this.m_summonMap[summonData.ownerId].ContainsKey(summonData.id))
				{
					this.m_summonMap[summonData.ownerId].Remove(summonData.id);
				}
			}
			IPlayer player = this.getPlayerByID(summonData.ownerId);
			if(player != null)
			{
				player.getFighter().getPlayerDataMediator().setInvisibleInLogic(false, summonData);
			}
			summonData.kill(onPlayerIsDead);
		}
		
		/// <summary>
		/// Only marks the summon dead; updateSummons removes it on its next pass.
		/// </summary>
		public void killSummon(int ownerId, int summonId)
		{
			if(this.m_summonMap.ContainsKey(ownerId))
			{
				if(this.m_summonMap[ownerId].ContainsKey(summonId))
				{
					this.m_summonMap[ownerId][summonId].alive = false;
				}
			}
		}
		
		/// <summary>
		/// Marks every summon of the owner dead, for updateSummons to remove.
		/// </summary>
		public void killSummons(int ownerId)
		{
			if(this.m_summonMap.ContainsKey(ownerId))
			{
				foreach(int key in this.m_summonMap[ownerId].Keys)
				{
					if(this.m_summonMap[ownerId][key] == null)
					{
						continue;
					}
					this.m_summonMap[ownerId][key].alive = false;
				}
			}
		}
		
		/// <summary>
		/// 毁掉
		/// </summary>
		public void killAndRemoveAllSummons(bool destroy)
		{
			// Immediate teardown: each summon is marked dead and killed at once with destroy
			// passed through, then both maps are emptied without waiting for updateSummons.
			if(this.m_summonMap.Count > 0)
			{
				foreach(KeyValuePair<int, Dictionary<int,SummonData>> kv in this.m_summonMap)
				{
					foreach(KeyValuePair<int, SummonData> kv2 in kv.Value)
					{
						if(kv2.Value == null)
						{
							continue;
						}
						kv2.Value.alive = false;
						kv2.Value.killAndRemove(destroy);
					}
				}
			}
			this.releaseAllSummons();
		}
		
		public void releaseAllSummons()
		{
			this.m_summonMap.Clear();
			this.m_summonUpdateList.Clear();
		}
		
		#region 混沌
		public void startBigSkill(IFightPlayer fighter)
		{
		}

		protected void startMyBigSkill()
		{
			IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
		}
		
		#endregion
		#region drop logic		
		/// <summary>
		/// Rolls the copy's drop bags for the dead fighter's config and unique ID, at the fighter's
		/// position. Nothing drops outside a CopyConfigData copy or when there are no bags.
		/// </summary>
		protected void processPlayerDrop(IFightPlayer fightPlayer)
		{
			CopyConfigData copy = this.m_currentCopyConfig as CopyConfigData;
			if(copy == null)
			{
				return;
			}
			List<int> drops = copy.getDropBags(fightPlayer.getPlayerData().getConfigID(), fightPlayer.getPlayerData().uniqueID);
			if(drops == null)
			{
				return;
			}
			if(drops.Count <= 0)
			{
				return;
			}
			this.processDropInner(drops, fightPlayer.getPosition());
		}
		
		/// <summary>
		/// Drops for scene objects, placed at the real target's position when one is set, otherwise
		/// at the object's own. NPCs use the copy's NPC drop bags. Trigger action objects pass an
		/// empty list, so nothing drops. Other objects and unknown NPC configs drop nothing.
		/// </summary>
		public void processSceneObjectDrop(SceneObject sceneObj, bool dropSilenced = false)
		{
			CopyConfigData copy = this.m_currentCopyConfig as CopyConfigData;
			if(copy == null)
			{
				return;
			}
			List<int> drops = null;
			if(sceneObj is SceneNPCObject)
			{
				NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.TYPE_CONFIG_NPC, (sceneObj as SceneNPCObject).getNPCID()) as NPCConfigData;
				if(npcConfig == null)
				{
					return;
				}
				drops = copy.getNPCDropBags(npcConfig.getId(), sceneObj.id);
				this.processDropInner(
					drops,
                    sceneObj.realTarget != null ? sceneObj.realTarget.transform.position : sceneObj.transform.position,
                    dropSilenced);
			}
			else if(sceneObj is SceneTriggerActionObject)
			{
				SceneTriggerActionObject actionObj = sceneObj as SceneTriggerActionObject;
				drops = new List<int>();
				this.processDropInner(
					drops,
                    sceneObj.realTarget != null ? sceneObj.realTarget.transform.position : sceneObj.transform.position,
                    dropSilenced);
			}
		}
		
		/// <summary>
		/// Sends one custom item straight to the listener; it is not recorded in m_dropItemList.
		/// </summary>
		public void tryProcessPositionDropCustom(Vector3 position, string atlas, string sprite, string desc, int box = -1)
		{
			if(this.m_listener != null)
			{
				DropItemVO vo = new DropItemVO();
				vo.isItem = true;
				vo.isCustomItem = true;
				vo.isBattleProp = false;
				vo.atlas = atlas;
				vo.sprite = sprite;
				vo.desc = desc;
				vo.dropCount = 1;
				vo.dropPosition = position;
				vo.box = box;
				this.m_listener.onBattleDrop(vo);
			}
		}
		
		/// <summary>
		/// Rolls one drop bag at a position and reports the result unless silenced. The items are
		/// recorded in m_dropItemList either way.
		/// </summary>
		public void tryProcessPositionDropByDropID(Vector3 position, int dropId, int box = -1, bool dropSilenced = false)
		{
			List<DropItemVO> currentDropList = new List<DropItemVO>();
			this.processSingleDropInner(currentDropList, dropId, position, box, dropSilenced);
			if(currentDropList.Count > 0)
			{
				if(this.m_listener != null)
				{
					this.m_listener.onBattleDrop(currentDropList);
				}
			}
		}
		
		/// <summary>
		/// Turns key-value pairs directly into drops; keys at or above ITEM_START_INDEX mark items.
		/// These drops are reported but not recorded in m_dropItemList.
		/// </summary>
		public void tryProcessPositionDrop(Vector3 position, List<AttrKeyValue> drops, int box = -1, bool dropSilenced = false)
		{
			if(drops.Count <= 0)
			{
				return;
			}
			List<DropItemVO> currentDropList = new List<DropItemVO>();
			DropItemVO vo = null;
			for(int i = 0, count = drops.Count; i < count; i++)
			{
				vo = new DropItemVO();
				vo.dropType = drops[i].key;
				vo.dropCount = drops[i].value;
				vo.isItem = drops[i].key >= ItemConfigData.ITEM_START_INDEX;
				vo.dropPosition = position;
				vo.box = box;
				currentDropList.Add(vo);
			}
			if(currentDropList.Count > 0)
			{
				if(this.m_listener != null)
				{
					this.m_listener.onBattleDrop(currentDropList);
				}
			}
		}
		
		/// <summary>
		/// Finished throws report the item type as it is. Throws in flight negate it and add time
		/// and destination; for example, item 205 in flight is sent as -205. The drop starts half
		/// the thrower's height above its position.
		/// </summary>
		public void processThrowDrop(IFightPlayer throwPlayer, ThrowParams throwInfo)
		{
			if(this.m_listener != null)
			{
				DropItemVO vo = new DropItemVO();
				if(throwInfo.end)
				{
					vo.dropType = throwInfo.item;
				}
				else
				{
					vo.dropType = -1 * throwInfo.item;
					vo.dropTime = throwInfo.time;
					vo.dropDestination = throwInfo.destPosition;
				}
				vo.dropCount = throwInfo.num;
				vo.isBattleProp = throwInfo.isBattleProp;
				vo.dropGroup = throwPlayer.getPlayerData().groupID;
				vo.dropPosition = throwPlayer.getPosition() + new Vector3(0f, throwPlayer.getPlayerHeight() * 0.5f, 0f);
				vo.faceRight = throwPlayer.isFaceRight();
				this.m_listener.onBattleDrop(vo);
			}
		}
		
		/// <summary>
		/// Live list of drops since startBattle; exitBattle with destroyBattle clears it again.
		/// </summary>
		public List<DropItemVO> getDropItemList()
		{
			return this.m_dropItemList;
		}
		
		/// <summary>
		/// Rolls each bag, collects the unsilenced drops and reports them in one listener call.
		/// </summary>
		protected void processDropInner(List<int> dropIds, Vector3 dropPosition, bool dropSilenced = false)
		{
			List<DropItemVO> currentDropList = new List<DropItemVO>();
			for(int j = 0, jcount = dropIds.Count; j < jcount; j++)
			{
				this.processSingleDropInner(currentDropList, dropIds[j], dropPosition, -1, dropSilenced);
			}
			if(currentDropList.Count > 0)
			{
				if(this.m_listener != null)
				{
					this.m_listener.onBattleDrop(currentDropList);
				}
			}
		}
		
		/// <summary>
		/// Every rolled drop joins m_dropItemList; only unsilenced ones go into the batch that is
		/// reported.
		/// </summary>
		protected void processSingleDropInner(List<DropItemVO> currentDropList, int dropId, Vector3 dropPosition, int box = -1, bool dropSilenced = false)
		{
			List<DropItemVO> getList = new List<DropItemVO>();
			this.pickDropBag(dropId, getList, dropPosition, box);
			if(getList.Count > 0)
			{
				this.m_dropItemList.InsertRange(this.m_dropItemList.Count, getList);
				if(!dropSilenced)
				{
					currentDropList.InsertRange(currentDropList.Count, getList);
				}
			}
		}
		
		/// <summary>
		/// Uses the first config returned for the bag ID. Random bags pick weighted entries,
		/// all-bags give every entry, and any other drop type gives nothing.
		/// </summary>
		protected void pickDropBag(int dropId, List<DropItemVO> dropList, Vector3 dropPosition, int box = -1)
		{
			List<DropBagConfigData> dropConfig = ConsumeUtility.getCareerLevelDropBagConfig(dropId, -1, -1);
			if(dropConfig.Count == 0 || dropConfig[0] == null)
			{
				return;
			}
			DropBagConfigData config = dropConfig[0];
			if(config.getDropType() == DropBagConfigData.TYPE_RANDOM)
			{
				this.pickRandomDropBag(config, dropList, dropPosition, box);
			}
			else if(config.getDropType() == DropBagConfigData.TYPE_ALL)
			{//全包
				this.pickAllDropBag(config, dropList, dropPosition, box);
			}
		}
		
		/// <summary>
		/// Sums the entry rates once, then makes getDropCount independent draws, so the same entry
		/// can drop more than once.
		/// </summary>
		protected void pickRandomDropBag(DropBagConfigData config, List<DropItemVO> dropList, Vector3 dropPosition, int box = -1)
		{
			int rate = 0;
			List<KeyValueVO> kvList = config.getDropList();
			for(int i = 0, count = kvList.Count; i < count; i++)
			{
				rate += kvList[i].m_rate;
			}
			for(int i = 0, count = config.getDropCount(); i < count; i++)
			{
				this.pickRandomDropBagSingle(kvList, rate, dropList, dropPosition, box);
			}
		}
		
		/// <summary>
		/// Weighted pick over cumulative rates. Example: rates 50, 30, 20 and a draw of 65 pass 50
		/// and stop at 80, giving the second entry. Keys below ITEM_START_INDEX are non-item drops;
		/// others are items. A draw equal to or above the total adds nothing.
		/// </summary>
		protected void pickRandomDropBagSingle(List<KeyValueVO> kvList, int rateTotal, List<DropItemVO> dropList, Vector3 dropPosition, int box = -1)
		{
			int r = UtilityFunction.rangeInt(0, rateTotal);
			KeyValueVO kv = null;
			DropItemVO vo = null;
			int count = kvList.Count;
			int tmprate = 0;
			for(int i = 0; i < count; i++)
			{
				kv = kvList[i];
				tmprate += kv.m_rate;
				if(r < tmprate)
				{
					vo = new DropItemVO();
					//小于道具ID
					if (kv.m_key < ItemConfigData.ITEM_START_INDEX)
					{
						vo.dropType = kv.m_key;
						vo.isItem = false;
						vo.dropCount = kv.m_value;
					}
					else
					{
						vo.dropType = kv.m_key;
						vo.isItem = true;
						vo.dropCount = kv.m_value;
					}
					vo.dropPosition = dropPosition;
					vo.box = box;
					dropList.Add(vo);
					break;
				}
			}
		}
		
		/// <summary>
		/// Adds one drop per entry with the entry's count; keys below ITEM_START_INDEX are non-item
		/// drops.
		/// </summary>
		protected void pickAllDropBag(DropBagConfigData config, List<DropItemVO> dropList, Vector3 dropPosition, int box = -1)
		{
			List<KeyValueVO> kvList = config.getDropList();
			int level = kvList.Count;
			KeyValueVO kv = null;
			DropItemVO vo = null;
			for(int i = 0; i < level; i++)
			{
				kv = kvList[i];
				vo = new DropItemVO();
				if(kv.m_key < ItemConfigData.ITEM_START_INDEX)
				{
					vo.dropType = kv.m_key;
					vo.isItem = false;
					vo.dropCount = kv.m_value;
				}
				else
				{
					vo.dropType = kv.m_key;
					vo.isItem = true;
					vo.dropCount = kv.m_value;
				}
				vo.isBattleProp = false;
				vo.dropPosition = dropPosition;
				vo.box = box;
				dropList.Add(vo);
			}
		}
		
		#endregion drop
		
		#region 复活
		/// <summary>
		/// Restores a registered player: full HP and MP, SP 0, idle state and behaviour, a cleared
		/// death flag, and reset skill and magic CDs. Team PVE copies also reset call-skill CDs and
		/// tell the skill UI. The change is pushed through onPlayerDataChange, then an optional
		/// protection state is applied for reviveStateTime. Unknown IDs are ignored.
		/// </summary>
		public void revivePlayer(int id, RoleConfigData.ProtecType reviveState = RoleConfigData.ProtecType.PROTECT_TYPE_NONE, float reviveStateTime = 0f)
		{
			IPlayer player = this.getPlayerByID(id);
			if(player == null)
			{
				return;
			}
			player.getRoleData().setCurrentHP(player.getRoleData().getHP());
			player.getRoleData().setCurrentMP(player.getRoleData().getMP());
			player.getRoleData().setCurrentSP(0f);
			player.getRoleData().saveLastHP();
			player.updateHeadHPInfo();
			player.getFighter().setState(PlayerStateDefine.IDLE);
			player.playBehavior(PlayerBehaviorDefine.IDLE, false);
			player.updateBattleStatus(0);
			player.getFighter().flagClearOnDead(false);
			player.getFighter().continueOnRevive();
			player.getFighter().resetSkillCDInfo(true);
			player.getFighter().resetMagicSkillCDInfo(true);
			bool isMissileSkillBtn = false;
			int copyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
			if(copyType == (int)CopyDefine.COPY_TYPE_TEAM_PVE)
			{
				isMissileSkillBtn = true;
				player.getFighter().resetCallSkillCDInfo(true);
			}
			
			ApplicationFacade.getInstance().SendNotification("RESET_BATTLE_SKILL_VISUAL", isMissileSkillBtn);
			this.onPlayerDataChange(player.getFighter());
			if(reviveState != RoleConfigData.ProtecType.PROTECT_TYPE_NONE)
			{
				player.getFighter().setProtectedState(reviveState, reviveStateTime);
			}
			if(player.getRoleData().uniqueID == GameCommonInfo.MY_UID)
			{
				player.getFighter().enableKeyControl(false);
			}
		}
		
		/// <summary>
		/// Thread-side calls queue the revive unless that ID is already queued, storing restartAI
		/// as 1 or 0. The replayed call is ignored out of battle. Otherwise it revives with
		/// invincibility in the listed copy types and, in team PVE, recreates AI for players other
		/// than the local one.
		/// </summary>
		public void revivePlayerInSyncMode(int id, bool restartAI, bool bFromThread)
		{
			if(bFromThread)
			{
				lock(this.m_syncPlayerlocker)
				{
					bool has = true;
					for(int i = 0, count = this.m_syncRevivePlayerList.Count; i < count; i++)
					{
						if(this.m_syncRevivePlayerList[i].key == id)
						{
							has = false;
							break;
						}
					}
					if(has)
					{
						KeyValuePair data = new KeyValuePair();
						data.key = id;
						data.value = restartAI?1:0;
						this.m_syncRevivePlayerList.Add(data);
					}
				}
			}
			else
			{
				if(this.getBattleState() == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
				{
					return;
				}
				int type = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
				ConstConfigData dataInvincible = null;
				if(type == (int)(CopyDefine.COPY_TYPE_SINGLE) || type == (int)(CopyConfigData.COPY_TYPE_DIABLO) || type == (int)(CopyDefine.COPY_TYPE_TEAM_PVE) || type == (int)(CopyConfigData.COPY_TYPE_ACTIVITY_TEAM_PVE_HARD) || type == (int)(CopyConfigData.COPY_TYPE_DAY_COPY_TEAM) || type == (int)(CopyConfigData.COPY_TYPE_TEAM_COPY_DIABLO))
				{
					dataInvincible = ConfigDataManagerCenter.getConstConfig(104);
				}
				if(dataInvincible != null)
				{
					this.revivePlayer(id, RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, (float)dataInvincible.getFirstIntValue());
				}
				else
				{
					this.revivePlayer(id);
				}
				//连续战斗重启AI
				if(restartAI && id != GameCommonInfo.MY_UID && type == (int)(CopyDefine.COPY_TYPE_TEAM_PVE))
				{
					ApplicationControllerCenter.getInstance().aiApplicationController().createAI(this.m_fightPlayerManager.getFightPlayer(id));
				}
			}
		}

		/// <summary>
		/// Refills HP only and pushes the change through onPlayerDataChange.
		/// </summary>
		public void recoverHPPlayer(int id)
		{
			IPlayer player = this.getPlayerByID(id);
			if(player == null)
			{
				return;
			}
			player.getRoleData().setCurrentHP(player.getRoleData().getHP());
			player.getRoleData().saveLastHP();
			player.updateHeadHPInfo();
			this.onPlayerDataChange(player.getFighter());
		}
		#endregion
		
		#region IPlayerUtilitiesForSkill
		/// <summary>
		/// Nearest roster entry of any kind to position, skipping the one whose uniqueID is id.
		/// Ties keep the earlier entry, and null means nobody else is registered.
		/// </summary>
		public IPlayer getClosestPlayer(int id, Vector3 position)
		{
			int count = this.m_playerList.Count;
			IPlayer player = null;
			IPlayer result = null;
			float leftDist = 0f;
			float dist = 0f;
			for(int i = 0; i < count; i++)
			{
				player = this.m_playerList[i];
				if(player.getRoleData().uniqueID.Equals(id) == true)
				{
					continue;
				}
				if(result == null)
				{
					result = player;
					leftDist = Vector3.Distance(player.getPosition3(), position);
				}
				else
				{
					dist = Vector3.Distance(player.getPosition3(), position);
					if(dist < leftDist)
					{
						leftDist = dist;
						result = player;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Nearest participant of another group, leaving out sleeping and summoned monsters,
		/// defensive units, energy balls, missiles and skill summons. With bFace only those ahead
		/// count: facing right excludes smaller x, facing left excludes larger x, and an equal x
		/// counts either way.
		/// </summary>
		public IFightPlayer getNearestEnemy(IFightPlayer myFighter, bool bFace)
		{
			Vector3 copyMyPos = myFighter.getPosition();
			int myGroup = myFighter.getPlayerData().groupID;
			bool faceRight = myFighter.isFaceRight();
			int count = this.m_playerList.Count;
			IPlayer player = null;
			IPlayer result = null;
			float leftDist = 0f;
			float dist = 0f;
			for(int i = 0; i < count; i++)
			{
				player = this.m_playerList[i];
				if(player.getRoleData().groupID.Equals(myGroup) == true)
				{
					continue;
				}
				//将目标筛选成怪物和玩家
				if(player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MONSTER_SLEEP || 
				   player.getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MONSTER_SUMMON || 
				   player.getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_DEFENSIVE ||
				   player.getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_ENERGYBALL ||
				   player.getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MISSILE ||
				   player.getRoleData().getSubType () == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON)
				{
					continue;
				}
				//在玩家前方
				if(bFace)
				{
					if(faceRight)
					{
						if(player.getPosition3().x < copyMyPos.x)
						{
							continue;
						}
					}
					else
					{
						if(player.getPosition3().x > copyMyPos.x)
						{
							continue;
						}
					}
				}
				if(result == null)
				{
					result = player;
					leftDist = Vector3.Distance(player.getPosition3(), copyMyPos);
				}
				else
				{
					dist = Vector3.Distance(player.getPosition3(), copyMyPos);
					if(dist < leftDist)
					{
						leftDist = dist;
						result = player;
					}
				}
			}
			if(result != null)
			{
				return result.getFighter();
			}
			return null;
		}
		
		/// <summary>
		/// Nearest enemy across the group lists that count as hostile. With custom group
		/// connections, the terrain decides per group and per team (0 to 5) which lists are
		/// searched. Otherwise FRIEND searches ENEMY; other groups search FRIEND, and ENEMY also
		/// searches the other enemy teams from getEnemyTeamElse. All lists feed one running
		/// minimum.
		/// </summary>
		public IPlayer getNearestEnemy(Vector3 myPos, int myGroup, int mySubGroup)
		{
			bool syncMode = this.isSyncKeyMode();
			IPlayer minPlayer = null;
			float minDist = 0f;
			List<IPlayer> groupPlayers = null;
			if(ApplicationControllerCenter.getInstance().terrainApplicationController().useCustomGroupConnections())
			{
				if(syncMode)
				{
					for(int i = 0; i <= 5; i++) //MAX TEAM
					{
						if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(myGroup, mySubGroup, PlayerGroupDefine.FRIEND, i, syncMode))
						{
							groupPlayers = this.getPlayerListByGroupDouble(PlayerGroupDefine.FRIEND, i);
							getNearestEnemyFrom(groupPlayers, ref myPos, ref minPlayer, ref minDist);
						}
					}
				}
				else
				{
					if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(myGroup, mySubGroup, PlayerGroupDefine.FRIEND, (int)(-1), syncMode))
					{
						groupPlayers = this.getPlayerListByGroup(PlayerGroupDefine.FRIEND);
						getNearestEnemyFrom(groupPlayers, ref myPos, ref minPlayer, ref minDist);
					}
				}
				if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(myGroup, mySubGroup, PlayerGroupDefine.BOTH, (int)(-1), syncMode))
				{
					groupPlayers = this.getPlayerListByGroup(PlayerGroupDefine.BOTH);
					getNearestEnemyFrom(groupPlayers, ref myPos, ref minPlayer, ref minDist);
				}
				if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(myGroup, mySubGroup, PlayerGroupDefine.NEUTRAL, (int)(-1), syncMode))
				{
					groupPlayers = this.getPlayerListByGroup(PlayerGroupDefine.NEUTRAL);
					getNearestEnemyFrom(groupPlayers, ref myPos, ref minPlayer, ref minDist);
				}
				for(int i = 0; i <= 5; i++) //MAX TEAM
				{
					if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(myGroup, mySubGroup, PlayerGroupDefine.ENEMY, i, syncMode))
					{
						groupPlayers = this.getPlayerListByGroupDouble(PlayerGroupDefine.ENEMY, i);
						getNearestEnemyFrom(groupPlayers, ref myPos, ref minPlayer, ref minDist);
					}
				}
				//no more
			}
			else
			{
				if(myGroup == PlayerGroupDefine.FRIEND)
				{
					groupPlayers = this.getPlayerListByGroup(PlayerGroupDefine.ENEMY);
					getNearestEnemyFrom(groupPlayers, ref myPos, ref minPlayer, ref minDist);
				}
				else
				{
					groupPlayers = this.getPlayerListByGroup(PlayerGroupDefine.FRIEND);
					getNearestEnemyFrom(groupPlayers, ref myPos, ref minPlayer, ref minDist);
					if(myGroup == PlayerGroupDefine.ENEMY)
					{
						int[] arr = PlayerGroupDefine.getEnemyTeamElse(mySubGroup);
						if(arr != null)
						{
							for(int i = 0, count = arr.Length; i < count; i++)
							{
								groupPlayers = this.getPlayerListByEnemyTeam(arr[i]);
								getNearestEnemyFrom(groupPlayers, ref myPos, ref minPlayer, ref minDist);
							}
						}
					}
				}
			}
			return minPlayer;
		}
		
		/// <summary>
		/// Updates the caller's running minimum from one list. Null or empty lists are skipped,
		/// missiles and the excluded monster kinds are ignored, and ties keep the earlier
		/// candidate.
		/// </summary>
		protected void getNearestEnemyFrom(List<IPlayer> list, ref Vector3 pos, ref IPlayer minPlayer, ref float minDist)
		{
			if(list == null || list.Count <= 0)
			{
				return;
			}
			float dist = 0f;
			for(int i = 0, count = list.Count; i < count; i++)
			{
				//将目标筛选成怪物和玩家
				if(list[i].getRoleData().getType() == RoleData.RoleType.TYPE_MISSILE)
				{
					continue;
				}
				if(list[i].getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER)
				{
					if(list[i].getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MONSTER_SLEEP || 
					   list[i].getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MONSTER_SUMMON || 
					   list[i].getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_DEFENSIVE ||
					   list[i].getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_ENERGYBALL ||
					   list[i].getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MISSILE ||
					   list[i].getRoleData().getSubType () == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON)
					{
						continue;
					}
				}
				if(minPlayer == null)
				{
					minPlayer = list[i];
					minDist = Vector3.Distance(list[i].getPosition3(), pos);
				}
				else
				{
					dist = Vector3.Distance(list[i].getPosition3(), pos);
					if(dist < minDist)
					{
						minDist = dist;
						minPlayer = list[i];
					}
				}
			}
		}
		
		/// <summary>
		/// 获取击杀怪的怪物集合
		/// </summary>
		/// <returns>The kill monsters.</returns>
		public Dictionary<int,List<int>> getKillMonsters()
		{
			// Returns the live dictionary. startBattle clears it, and so does exitBattle with
			// destroyBattle.
			return this.m_killMonsters;
		}
		
		/// <summary>
		/// 获取击杀数目
		/// </summary>
		/// <returns>杀怪数目</returns>
		public int getKillMonstersTotal()
		{
			return this.m_killMonstersTotal;
		}
		#endregion IPlayerUtilitiesForSkill
		
		#region for battle vo
		/// <summary>
		/// Only an ActionPassConditionProcessor tracks triggers; any other processor yields false.
		/// </summary>
		public bool isPassTriggerComplete(int id)
		{
			if(this.m_currentPassProcessor is ActionPassConditionProcessor)
			{
				return (this.m_currentPassProcessor as ActionPassConditionProcessor).isPassTriggerComplete(id);
			}
			return false;
		}
		
		/// <summary>
		/// Caches an achievement for the next result. Negative IDs are rejected unless the copy is
		/// a tower copy or not a CopyConfigData.
		/// </summary>
		public bool activeBattleAchieve(int achieveId)
		{
			if(achieveId < 0)
			{
				CopyConfigData copyConfig = this.m_currentCopyConfig as CopyConfigData;
				if(copyConfig != null && copyConfig.getCopyType() != (int)(CopyDefine.COPY_TYPE_TOWER))
				{
					return false;
				}
			}
			if(this.m_battleResultInfo == null)
			{
				this.m_battleResultInfo = new BattleResultInfo();
			}
			this.m_battleResultInfo.setCachedAchieve(achieveId, 1);
			return true;
		}
		
		/// <summary>
		/// Builds the result, reusing one instance that is reset on later calls. Example: 12.345 s
		/// gives timeSec 12 and timeMSec 1234, and 750 of 1000 HP gives hpRemain 7500. Tower
		/// results read the cached achievements, and the cache is cleared at the end.
		/// </summary>
		public BattleResultInfo getBattleResultInfo()
		{
			if(this.m_battleResultInfo == null)
			{
				this.m_battleResultInfo = new BattleResultInfo();
			}
			else
			{
				this.m_battleResultInfo.reset();
			}
			
			this.m_battleResultInfo.star = this.getBattleStar();
			this.m_battleResultInfo.timeSec = (int)this.m_costTime;
			this.m_battleResultInfo.timeMSec = (int)(this.m_costTime * 100f);
			this.m_battleResultInfo.useHPBottle = this.m_useHPBottle;
			if(this.m_currentCopyConfig != null)
			{
				this.m_battleResultInfo.copyID = this.m_currentCopyConfig.getId();
			}
			// Win follows the success state. Challenge and calamity tower copies use the part
			// success flag instead, and team Diablo and team day copies always count as won.
			this.m_battleResultInfo.bWin = this.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_SUCCESS;
			
			//special: kill all boss,secret and gve copy
			CopyConfigData copyConfig = this.m_currentCopyConfig as CopyConfigData;
			if(copyConfig != null)
			{
				if(copyConfig.getCopyType() == (int)(CopyConfigData.COPY_TYPE_CHALLENGE))
				{
					if(this.m_copyPartSuccess)
					{
						this.m_battleResultInfo.bWin = true;
					}
					else
					{
						this.m_battleResultInfo.bWin = false;
					}
				}
				else if(copyConfig.getCopyType() == (int)(CopyConfigData.COPY_TYPE_CALAMITY_TOWER))
				{
					if(this.m_copyPartSuccess)
					{
						this.m_battleResultInfo.bWin = true;
					}
					else
					{
						this.m_battleResultInfo.bWin = false;
					}
				}
				else if(copyConfig.getCopyType() == (int)(CopyDefine.COPY_TYPE_DAY1) || copyConfig.getCopyType() == (int)(CopyDefine.COPY_TYPE_DAY2) || copyConfig.getCopyType() == (int)(CopyDefine.COPY_TYPE_DAY3))
				{
					if(this.m_currentPassProcessor is DayCopyPassConditionProcessor)
					{
						this.m_battleResultInfo.progressPass = (this.m_currentPassProcessor as DayCopyPassConditionProcessor).getProgressPass();
						this.m_battleResultInfo.progressTotal = (this.m_currentPassProcessor as DayCopyPassConditionProcessor).getProgressTotal();
					}
				}
				else if(copyConfig.getCopyType() == (int)(CopyConfigData.COPY_TYPE_TEAM_COPY_DIABLO) || copyConfig.getCopyType() == (int)(CopyConfigData.COPY_TYPE_DAY_COPY_TEAM))
				{
					//多人模式调到结算说明已经成功了
					this.m_battleResultInfo.bWin = true;
				}
			}
			
			//result map
			this.m_battleResultInfo.battleType = (int)(this.getBattleType());
			//
			this.m_battleResultInfo.hpRemain = (int)(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentHP() / ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getHP() * 10000f);
			this.m_battleResultInfo.maxCombo = this.m_maxCombo;
			//
			if(copyConfig != null)
			{
				List<KeyValueVO> conditionList = copyConfig.getPassConditionList();
				int countCondition = conditionList.Count;
				KeyValueVO kvv = null;
				for(int j = 0 ; j < countCondition; j++)
				{
					kvv = conditionList[j];
					// Left-blood compares the condition value with hpRemain on the same 0-10000
					// scale: a value of 5000 passes at 7500. A value of 0 or less passes outright,
					// as with the first time condition.
					if(kvv.m_key == CopyDefine.PASS_LEFT_BLOOD)
					{
						if(kvv.m_value <= 0)
						{
							this.m_battleResultInfo.setAchieve(CopyDefine.PASS_LEFT_BLOOD, (int)1);
						}
						else
						{
							this.m_battleResultInfo.setAchieve(CopyDefine.PASS_LEFT_BLOOD, kvv.m_value <= this.m_battleResultInfo.hpRemain ? (int)1 : (int)0);
						}
					}
					else if(kvv.m_key == CopyDefine.PASS_IN_TIME)
					{
						if(kvv.m_value <= 0)
						{
							this.m_battleResultInfo.setAchieve(CopyDefine.PASS_IN_TIME, (int)1);
						}
						else
						{
							this.m_battleResultInfo.setAchieve(CopyDefine.PASS_IN_TIME, kvv.m_value >= this.m_costTime ? (int)1 : (int)0);
						}
					}
					else if(kvv.m_key == CopyDefine.PASS_IN_TIME2)
					{
						this.m_battleResultInfo.setAchieve(CopyDefine.PASS_IN_TIME2, kvv.m_value >= this.m_costTime ? (int)1 : (int)0);
					}
					else if(kvv.m_key == CopyDefine.PASS_COMBO)
					{
						this.m_battleResultInfo.setAchieve(CopyDefine.PASS_COMBO, kvv.m_value <= this.m_maxCombo ? (int)1 : (int)0);
					}
					else if(kvv.m_key == CopyDefine.PASS_ALL_TREASURE)
					{
						this.m_battleResultInfo.setAchieve(CopyDefine.PASS_ALL_TREASURE, this.m_treasureCount >= this.m_treasureTotal ? (int)1 : (int)0);
					}
					else if(kvv.m_key == CopyDefine.PASS_PASS_COPY)
					{
						this.m_battleResultInfo.setAchieve(CopyDefine.PASS_PASS_COPY, this.m_battleResultInfo.bWin ? (int)1 : (int)0);
					}
					else if(kvv.m_key == CopyDefine.PASS_LESS_BEATTACK)
					{
						this.m_battleResultInfo.setAchieve(CopyDefine.PASS_LESS_BEATTACK, kvv.m_value >= this.m_beAttackCount ? (int)1 : (int)0);
					}
					else if(kvv.m_key == CopyDefine.PASS_USE_HPBOTTLE)
					{
						this.m_battleResultInfo.setAchieve(CopyDefine.PASS_USE_HPBOTTLE, kvv.m_value >= this.m_useHPBottle ? (int)1 : (int)0);
					}
				}
				// Tower achievements prefer a value cached through activeBattleAchieve. Otherwise
				// they require finishing within 10 s, never being hit, and combos that never
				// dropped (m_comboKeep is 1).
				if(copyConfig.getCopyType() == (int)(CopyDefine.COPY_TYPE_TOWER))
				{
					if(!this.m_battleResultInfo.getCachedAchieve(CopyDefine.TOWER_PASS_IN_TIME, ref this.m_battleResultInfo.tensecAchieve))
					{
						this.m_battleResultInfo.tensecAchieve = this.m_costTime <= 10f ? (int)1 : (int)0;
					}
					if(!this.m_battleResultInfo.getCachedAchieve(CopyDefine.TOWER_PASS_NO_HIT, ref this.m_battleResultInfo.nothitedAchieve))
					{
						this.m_battleResultInfo.nothitedAchieve = this.m_beAttackCount == 0 ? (int)1 : (int)0;
					}
					if(!this.m_battleResultInfo.getCachedAchieve(CopyDefine.TOWER_PASS_COMBO, ref this.m_battleResultInfo.conhitAchieve))
					{
						this.m_battleResultInfo.conhitAchieve = this.m_comboKeep == 1 ? (int)1 : (int)0;
					}
				}
			}
			
			this.m_battleResultInfo.clearCache();
			
			return this.m_battleResultInfo;
		}
		
		/// <summary>
		/// No-op while m_battleProgressInfo is null, as is addBattleProgressKill.
		/// </summary>
		public void addBattleProgressDamage(int playerUID, int damage)
		{
			if(this.m_battleProgressInfo != null)
			{
				this.m_battleProgressInfo.addPlayerDamage(playerUID, damage);
			}
		}
		
		public void addBattleProgressKill(int playerUID, int kill)
		{
			if(this.m_battleProgressInfo != null)
			{
				this.m_battleProgressInfo.addPlayerKill(playerUID, kill);
			}
		}
		
		public BattleProgressInfo getBattleProgressInfo()
		{
			return this.m_battleProgressInfo;
		}
		
		public int getBattleMaxCombo()
		{
			return this.m_maxCombo;
		}
		
		public int getBattleBeAttackCount()
		{
			return this.m_beAttackCount;
		}
		
		/// <summary>
		/// A copy with no treasures counts as full, since 0 &gt;= 0.
		/// </summary>
		public bool getBattleTreasureFull()
		{
			return this.m_treasureCount >= this.m_treasureTotal;
		}
		
		public bool getBattleNoTrap()
		{
			return this.m_trapCount <= 0;
		}
		
		/// <summary>
		/// Checks star condition sets from the highest down and returns the first that holds. With
		/// three sets where set 3 fails and set 2 holds, the result is 2. No copy, no
		/// CopyConfigData or no match gives 0.
		/// </summary>
		public int getBattleStar()
		{
			if(this.m_currentCopyConfig != null)
			{
				CopyConfigData copyConfig = this.m_currentCopyConfig as CopyConfigData;
				if(copyConfig != null)
				{
					List<List<KeyValuePair>> starList = copyConfig.getStarConditionList();
					int startCount = starList.Count;
					for(int i = startCount; i >= 1; i--)
					{
						List<KeyValuePair> info = starList[i - 1];
						if(this.ifSatisifyStarCondition(info))
						{
							return (int)i;
						}
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Every entry must hold, except that a STAR_JUDGE_NONE entry returns true at once. HP
		/// values are per mille, so 800 needs at least 80% HP. Combo values are a minimum best
		/// combo, time values a maximum in seconds, and score values a minimum of getBattleScore.
		/// An empty set holds.
		/// </summary>
		private bool ifSatisifyStarCondition(List<KeyValuePair> info)
		{
			foreach(KeyValuePair kv in info)
			{
				if(kv.key == CopyDefine.STAR_JUDGE_NONE)
				{
					return true;
				}
				if(kv.key == CopyDefine.STAR_JUDGE_HP)
				{
					RoleData player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
					float hpPercent = player.getCurrentHP() / player.getHP();
					if(((float)kv.value) / 1000f > hpPercent)
					{
						return false;
					}
				}
				else if(kv.key == CopyDefine.STAR_JUDGE_COMBO)
				{
					if(kv.value > this.m_maxCombo)
					{
						return false;
					}
				}
				else if(kv.key == CopyDefine.STAR_JUDGE_TIME)
				{
					if(this.m_costTime > kv.value)
					{
						return false;
					}
				}
				else if(kv.key == CopyDefine.STAR_JUDGE_SCORE)
				{
					if(this.getBattleScore() < kv.value)
					{
						return false;
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Sum of the HP and time scores; the combo part is 0.
		/// </summary>
		public int getBattleScore()
		{
			return this.hpScore + this.comboScore + this.timeScore;
		}
		
		/// <summary>
		/// 15000 scaled by the local player's HP fraction, truncated: 60% HP gives 9000.
		/// </summary>
		private int hpScore
		{
			get
			{
				float total = 15000f;
				RoleData player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
				float percent = player.getCurrentHP() / player.getHP();
				float a = (float)(total * percent);
				int temp = (int)a;
				return temp;
			}
		}
		
		private int comboScore
		{
			get
			{
				return 0;
			}
		}
		
		/// <summary>
		/// 15000 minus 25 for each whole second beyond the full time, never below 1000. The full
		/// time is 60 s, or the tower config's value in tower copies. Example: 100.7 s against 60
		/// gives 40 seconds over and a score of 14000. The floor is reached at 560 seconds over.
		/// </summary>
		private int timeScore
		{
			get
			{
				int total = 15000;
				int fulltime = 60;
				if(this.m_currentCopyConfig != null)
				{
					CopyConfigData copyConfig = this.m_currentCopyConfig as CopyConfigData;
					if(copyConfig != null && copyConfig.getCopyType() == (int)(CopyDefine.COPY_TYPE_TOWER))
					{
						TowerCopyConfigData tower = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.TYPE_CONFIG_TOWER_COPY, copyConfig.getCopyID()) as TowerCopyConfigData;
						if(tower != null)
						{
							fulltime = tower.getFullTime();
						}
					}
				}
				int overTime = (int)this.m_costTime - fulltime;
				int result = 0;
				if(overTime <= 0)
				{
					result = total;
				}
				else
				{
					result = total - overTime * 25;
				}
				if(result < 1000)
				{
					result = 1000;
				}
				return result;
			}
		}
		#endregion
		
		#region with skill support
		/// <summary>
		/// Scratch bounds reused by hasEnemyInBounds.
		/// </summary>
		private		Bounds	destbound;
		/// <summary>
		/// 判断目标范围内是否有敌人
		/// </summary>
		public bool hasEnemyInBounds(Bounds bound, int myGroup, int mySubGroup)
		{
			// True when any hostile participant's hit bounds meet the given bounds on all three
			// axes. Hostile means another group, or the ENEMY group in a different enemy team.
			// Each axis compares the centre gap with the sum of both Bounds.size values: sizes 2
			// and 2 pass with centres 3 apart but not 4 apart. Sleeping monsters, energy balls,
			// missiles and skill summons are ignored.
			int count = this.m_playerList.Count;
			IPlayer player = null;
			for(int i = 0; i < count; i++)
			{
				player = this.m_playerList[i];
				if(player == null)
				{
					continue;
				}
				if(player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MONSTER_SLEEP || 
				   player.getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_ENERGYBALL ||
				   player.getRoleData().getSubType () == CopyItemConfig.ItemSubType.ROLE_SUB_TYPE_MISSILE ||
				   player.getRoleData().getSubType () == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON)
				{
					continue;
				}
				if(player.getRoleData().groupID != myGroup || (player.getRoleData().groupID == PlayerGroupDefine.ENEMY && !PlayerGroupDefine.isInSameEnemyTeam(player.getRoleData().subGroupID, mySubGroup)))
				{
					destbound = player.beBeattackBounds();
					if(System.Math.Abs(bound.center.x - destbound.center.x) < (bound.size.x + destbound.size.x))
					{
						if(System.Math.Abs(bound.center.y - destbound.center.y) < (bound.size.y + destbound.size.y))
						{
							if(System.Math.Abs(bound.center.z - destbound.center.z) < (bound.size.z + destbound.size.z))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		#endregion

		#region Big Skill
		/// <summary>
		/// The listener handles big skill mode; without a listener nothing happens.
		/// </summary>
		public void enterBigSkillMode(EventDelegate.Callback callback)
		{
			if(this.m_listener != null)
			{
				this.m_listener.onEnterBigSkillMode(callback);
			}
		}
		
		public void leaveBigSkillMode()
		{
			if(this.m_listener != null)
			{
				this.m_listener.onLeaveBigSkillMode();
			}
		}
		
		#endregion
		
		#region Treasure Box
		
		/// <summary>
		/// Raises treasure progress up to the total and reports the new count; calls at the total
		/// are ignored.
		/// </summary>
		public void increaseTreasureCount()
		{
			if(this.m_treasureCount < this.m_treasureTotal)
			{
				this.m_treasureCount++;
				
				if(this.m_listener != null)
				{
					this.m_listener.onTreasureCountChange(this.m_treasureCount, this.m_treasureTotal);
				}
			}
		}
		#endregion
		
		#region Other
		public void increaseTrapCount()
		{
			this.m_trapCount ++;
		}
		
		/// <summary>
		/// 记录使用药水次数
		/// </summary>
		public void addUseHPBottle()
		{
			this.m_useHPBottle ++;
		}
		
		/// <summary>
		/// 获取次数
		/// </summary>
		public int getUseHPBottle()
		{
			return this.m_useHPBottle;
		}
		
		/// <summary>
		/// Free revives are used first. Example: with 2 free revives the first two calls only spend
		/// them, and the third makes m_reviveCount 1.
		/// </summary>
		public void addReviveCount()
		{
			if(this.m_freeReviveCount > 0)
			{
				this.m_freeReviveCount--;
				return;
			}
			this.m_reviveCount ++;
		}
		
		/// <summary>
		/// 获取复活次数
		/// </summary>
		public int getReviveCount()
		{
			return this.m_reviveCount;
		}
		
		/// <summary>
		/// 重置复活次数
		/// </summary>
		public void resetReviveCount()
		{
			this.m_reviveCount = 0;
		}
		
		/// <summary>
		/// 特效生成小怪接口
		/// </summary>
		public void generateMonsters(Vector3 bornPosition, int configID, int count, int showTimeIndex, int energyLvType, float energyLvValue, float hpMultiValue, int groupID, int subGroupID)
		{
			// Spawns count common monsters at one position; ignored out of battle or without a
			// CopyConfigData copy. A valid showTimeIndex picks the part's show-time script. The
			// constant level type takes energyLvValue as the level, falling back to the copy's
			// energy level when it is 0 or less. Other types scale the copy's level: 40 × 0.5
			// gives 20. An hpMultiValue of 0 or less means 1.
			if(this.getBattleState() == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				return;
			}
			if(this.m_currentCopyConfig == null)
			{
				return;
			}
			CopyConfigData copyConfig = this.m_currentCopyConfig as CopyConfigData;
			if(copyConfig == null)
			{
				return;
			}
			ShowTimeScriptBase scriptShowTimeStart = null;
			CopyPartConfigData partConfig = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
			if(partConfig != null && partConfig.copyCharacterData != null && showTimeIndex >= 0 && showTimeIndex < partConfig.copyCharacterData.scriptShowTimeList.Count)
			{
				scriptShowTimeStart = partConfig.copyCharacterData.scriptShowTimeList[showTimeIndex];
			}
			int copylevel = 0;
			if(energyLvType == (int)(CharacterDataConfig.EnergyLevelType.Constant))
			{//常数值等级，优先表现等级
				copylevel = (int)energyLvValue;
				if(copylevel <= 0)
				{
					copylevel = copyConfig.getEnergyLevel();
				}
			}
			else
			{//基于当前副本等级，折算
				float curlevel = copyConfig.getEnergyLevel() * energyLvValue;
				copylevel = (int)curlevel;
			}
			if(hpMultiValue <= 0f)
			{
				hpMultiValue = 1f;
			}
			for(int i = 0; i < count; i++)
			{
				this.generateMonster(bornPosition, configID, scriptShowTimeStart, copyConfig, copylevel, hpMultiValue, groupID, subGroupID);
			}
		}
		
		/// <summary>
		/// Creates one monster with the next auto role ID (the counter is decremented first); group
		/// 0 means ENEMY. HP is multiplied and truncated, so 1000 × 1.5 gives 1500. An HP lemma
		/// then replaces that with initial HP × (1 + summed lemma value), for example 1000 × 1.2 =
		/// 1200. Show time starts with this controller as listener before the monster is
		/// registered.
		/// </summary>
		protected void generateMonster(Vector3 bornPosition, int configID, ShowTimeScriptBase showTimeScript, CopyConfigData copyConfig, int energyLevel, float hpMultiValue, int groupID, int subGroupID)
		{
			if(groupID == 0)
			{
				groupID = PlayerGroupDefine.ENEMY;
			}
			IPlayer monster = ApplicationControllerCenter.getInstance().playerApplicationController().createMonster(--GenerateAutoIDDefine.ms_autoRoleID, configID, groupID, PlayerBehaviorDefine.IDLE, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, subGroupID);
			if(monster == null)
			{
				return;
			}
			RoleSpriteConfig roleSpriteConfig = monster.getPlayerScript();
			if(showTimeScript != null && roleSpriteConfig != null)
			{//showtime
				roleSpriteConfig.showTimeScript = showTimeScript;
			}
			monster.setInitPosition3(bornPosition);
			STerrainItemProcessor.initMonsterBattleInfoCommmon(monster, roleSpriteConfig, copyConfig, copyConfig.getCopyLevel(), energyLevel);
			
			int iHP = monster.getRoleData().getHP();
			float fHP = iHP * hpMultiValue;
			int fiHP = (int)fHP;
			monster.getRoleData().setHP(fiHP);
			monster.getRoleData().setCurrentHP(fiHP);
			monster.getRoleData().saveLastHP();
			
			if(ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(CopyLemmaConfigData.TYPE_HP))
			{
				float finalHP = monster.getRoleData().getInitHP() * (1f + ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(CopyLemmaConfigData.TYPE_HP));
				monster.getRoleData().setHP((int)finalHP);
				monster.getRoleData().setCurrentHP(monster.getRoleData().getHP());
				monster.getRoleData().saveLastHP();
			}
			
			ApplicationControllerCenter.getInstance().battleApplicationController().checkLemmaActiveStates();
			monster.showTime(this);
			ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(monster);
		}
		
		
		/// <summary>
		/// getTimeCost, setTimeCost and setCostTime all read or write the same m_costTime.
		/// </summary>
		public float getTimeCost()
		{
			return this.m_costTime;
		}
		
		public void setTimeCost(float secs)
		{
			this.m_costTime = secs;
		}
		
		/// <summary>
		/// The over flag lives in FightPlayerManager; isBattleOver reads it back from there.
		/// </summary>
		public void setBattleOver()
		{
			this.m_fightPlayerManager.setBattleOver(true);
		}
		
		public bool isBattleOver()
		{
			return this.m_fightPlayerManager.isBattleOVer();
		}

		/// <summary>
		/// After a spawned participant's show time ends, it is announced as ready, lemma states are
		/// re-checked and its AI is created. Nothing happens out of battle.
		/// </summary>
		public void onPlayerShowTimeComplete(IPlayer player)
		{
			if(this.getBattleState() == BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				return;
			}
			ApplicationControllerCenter.getInstance().battleApplicationController().notifyPlayerIsReady(player);
			ApplicationControllerCenter.getInstance().battleApplicationController().checkLemmaActiveStates();
			ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
		}
		#endregion
	}
}
