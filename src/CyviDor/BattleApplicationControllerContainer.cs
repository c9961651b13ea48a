/*
 * Puts a list of BattleApplicationController instances behind one battle-controller interface, so
 * callers talk to one object while the work is done by whichever controller is current.
 * doInitialize must run first: it builds the default (main) controller, adds it to the list and
 * makes it current, and most public methods forward straight to m_currentController without a null
 * check. Each child controller gets the container as its event listener. Child events come back
 * through the on* methods and go out to the container's own listeners, but copy and gate pass
 * results go out only while the default controller is current. startBattle and startBattleTimer
 * hook the container into GlobalTimer; exitBattle removes those hooks, cuts the list back to the
 * default controller and announces the exit.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;

namespace CyviDor
{
	/// <summary>
	/// 战斗管理容器
	/// 最底层用于支持同时存在多个战斗地图
	/// </summary>
	public class BattleApplicationControllerContainer : IApplicationController, IBattleApplicationController, IBattleApplicationControllerEventListener, IGlobalTimerEventListener, IGlobalTimerSyncListener
	{
		/// <summary>
		/// Every controller the container manages. exitBattle calls exitBattle on each entry and
		/// then leaves only the default controller in it. The field is protected, so derived
		/// classes can reach it as well.
		/// </summary>
		protected List<BattleApplicationController> m_controllerList;
		/// <summary>
		/// Target of nearly every forwarding call. In this class it is set only by
		/// resume2DefaultController, so it stays null until doInitialize runs. getLastTargetPlayer
		/// and doResetController check for null; the other forwarders do not and will throw.
		/// </summary>
		private BattleApplicationController m_currentController;
		/// <summary>
		/// The main-battle controller, created once by doInitialize with isMainBattle true and kept
		/// through exitBattle. Copy and gate pass events reach listeners only while it is the
		/// current controller.
		/// </summary>
		private BattleApplicationController m_defaultController;
		/// <summary>
		/// Outside subscribers to battle events. Each broadcast gets the list through
		/// getListenersList(true) and ends with unlockListeners(); any new broadcast should keep
		/// that pairing.
		/// </summary>
		private ListenersManager<IBattleApplicationControllerEventListener> m_listeners;

		/// <summary>
		/// Only allocates the collections; no controller exists until doInitialize is called.
		/// </summary>
		public BattleApplicationControllerContainer()
		{
			m_controllerList = new List<BattleApplicationController>();
			m_listeners = new ListenersManager<IBattleApplicationControllerEventListener>(false);
		}

		/// <summary>
		/// Builds a child controller, runs its own doInitialize, then registers this container as
		/// its event listener, so the child's notifications arrive at the on* methods below and are
		/// passed on. The child is not added to m_controllerList here; the caller does that, as
		/// doInitialize shows.
		/// </summary>
		protected BattleApplicationController createBattleController(bool isMainBattle = false)
		{
			BattleApplicationController bc = new BattleApplicationController(isMainBattle);
			bc.doInitialize();
			bc.setBattleApplicationControllerEventListener(this);
			return bc;
		}

		/// <summary>
		/// Makes the default controller current. The previous controller is deactivated only if it
		/// is non-null and not the default, so the default is never deactivated here. activite is
		/// called on the default every time, even when it was already current. m_defaultController
		/// must be set first, and doInitialize does that before calling this.
		/// </summary>
		protected void resume2DefaultController()
		{
			if(m_currentController != m_defaultController && m_currentController != null)
			{
				m_currentController.deactivite();
			}
			
			m_currentController = m_defaultController;
			m_currentController.activite();
		}

		/// <summary>
		/// Missile creation and the missile cache lookups below all go to whichever controller is
		/// current at the time of the call.
		/// </summary>
		public IMissile createMissileInstance(int id, RoleData fighterData, RoleData data, Particle particle, MissileControlVO controlVo, int customSkillID)
		{
			return m_currentController.createMissileInstance(id, fighterData, data, particle, controlVo, customSkillID);
		}

		public IMissile getCachedMissileInstance(int id)
		{
			return m_currentController.getCachedMissileInstance(id);
		}

		public int getCachedMissileCount(int id)
		{
			return m_currentController.getCachedMissileCount(id);
		}

		public void destroyAllCachedMissiles()
		{
			m_currentController.destroyAllCachedMissiles();
		}

		/// <summary>
		/// The revive cooldown is held by the current controller; reason is passed through
		/// unchanged and defaults to 0.
		/// </summary>
		public void setBattleReviveCDTime(float cdTime, int reason = 0)
		{
			m_currentController.setBattleReviveCDTime(cdTime, reason);
		}

		public float getBattleReviveCDTime()
		{
			return m_currentController.getBattleReviveCDTime();
		}

		/// <summary>
		/// Copy lemma entries are added, cleared and queried on the current controller only.
		/// </summary>
		public void addCopyLemma(int nLemmaID)
		{
			m_currentController.addCopyLemma(nLemmaID);
		}

		public void clearAllCopyLemma()
		{
			m_currentController.clearAllCopyLemma();
		}

		public float getCopyLemmaValueByType(int type)
		{
			return m_currentController.getCopyLemmaValueByType(type);
		}

		public bool existCopyLemmaByType(int type)
		{
			return m_currentController.existCopyLemmaByType(type);
		}

		public bool existCopyLemma()
		{
			return m_currentController.existCopyLemma();
		}

		public Dictionary<int, CopyLemmaConfigData> getCopyLemmas()
		{
			return m_currentController.getCopyLemmas();
		}

		public List<BattleLemmaVO> getCopyLemmaVOList()
		{
			return m_currentController.getCopyLemmaVOList();
		}

		public void checkLemmaActiveStates()
		{
			m_currentController.checkLemmaActiveStates();
		}

		public int getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType subType)
		{
			return m_currentController.getAliveMonsterCountBySubType(subType);
		}

		public bool containsMissileByOwnerID(int ownerID, int groupID)
		{
			return m_currentController.containsMissileByOwnerID(ownerID, groupID);
		}

		protected void notifyListenersPickDropPlayer(IPlayer player)
		{

		}

		public void notifyPlayerIsReady(IPlayer player)
		{
			m_currentController.notifyPlayerIsReady(player);
		}

		/// <summary>
		/// Player membership, grouping and lookup below all act on the current controller's roster.
		/// </summary>
		public void addPlayer(IPlayer player, bool asMainPlayer = false)
		{
			m_currentController.addPlayer(player,asMainPlayer);
		}

		public void removePlayerByID(int id)
		{
			m_currentController.removePlayerByID(id);
		}

		public void removeAllPlayers()
		{
			m_currentController.removeAllPlayers();
		}

		public void destroyAllPlayers()
		{
			m_currentController.destroyAllPlayers();
		}

		/// <summary>
		/// Group queries take group numbers as given; the container does no filtering of its own.
		/// </summary>
		public List<IPlayer> getPlayerListByGroup(int group)
		{
			return m_currentController.getPlayerListByGroup(group);
		}

		public List<IPlayer> getPlayerListByGroupDouble(int group, int subGroup)
		{
			return m_currentController.getPlayerListByGroupDouble(group, subGroup);
		}

		public List<IPlayer> getPlayerListByEnemyTeam(int enemyTeam)
		{
			return m_currentController.getPlayerListByEnemyTeam(enemyTeam);
		}

		public int getPlayerCountByGroup(int group)
		{
			return m_currentController.getPlayerCountByGroup(group);
		}

		public void movePlayerGroup(IPlayer player, int groupFrom, int groupTo, int subGroup)
		{
			m_currentController.movePlayerGroup(player, groupFrom, groupTo, subGroup);
		}

		public IPlayer getPlayerByID(int id)
		{
			return m_currentController.getPlayerByID(id);
		}

		/// <summary>
		/// ignoreAction and ignoreEffect both default to false and are passed on untouched.
		/// </summary>
		public void killPlayer(int id,bool ignoreAction = false,bool ignoreEffect = false)
		{
			m_currentController.killPlayer(id, ignoreAction, ignoreEffect);
		}

		public void killPlayerAndNoti(int id, bool ignoreAction = false, bool ignoreEffect = false)
		{
			m_currentController.killPlayerAndNoti(id, ignoreAction, ignoreEffect);
		}

		/// <summary>
		/// The one player query that tolerates a missing current controller: before doInitialize it
		/// returns null instead of throwing.
		/// </summary>
		public IPlayer getLastTargetPlayer()
		{
			if(m_currentController != null)
			{
				return m_currentController.getLastTargetPlayer();
			}
			return null;
		}

		public List<IPlayer> getAllPlayer()
		{
			return m_currentController.getAllPlayer();
		}

		/// <summary>
		/// The sub-copy count and index are those of the current controller.
		/// </summary>
		public int getSubCopyCount()
		{
			return m_currentController.getSubCopyCount();
		}

		public int getCurrentSubCopyIndex()
		{
			return m_currentController.getCurrentSubCopyIndex();
		}

		public bool enterTheNextSubCopy()
		{
			return m_currentController.enterTheNextSubCopy();
		}

		public BaseCopyConfigData getCurrentCopyConfig()
		{
			return m_currentController.getCurrentCopyConfig();
		}
		
		public int getCurrentCopyId()
		{
			return m_currentController.getCurrentCopyId();
		}

		/// <summary>
		/// Entering the copy the current controller already holds does not restart it. The config
		/// is compared with != (by reference unless the type overloads it). On a match, only
		/// addExistPlayer2Battle runs and innerCopy is not used. For example, two calls with the
		/// same config object enter the copy on the first call and only call addExistPlayer2Battle
		/// on the second.
		/// </summary>
		public void enterCopy(BaseCopyConfigData copy, bool innerCopy = false)
		{
			if(m_currentController.getCurrentCopyConfig() != copy)
			{	
				m_currentController.enterCopy(copy, innerCopy);
			}
			else
			{
				m_currentController.addExistPlayer2Battle();
			}
		}

		/// <summary>
		/// A null config is ignored. So is any config other than the one the current controller
		/// holds, so leaving a copy that was never entered, or that was already replaced, does
		/// nothing.
		/// </summary>
		public void leaveCopy(BaseCopyConfigData copy, bool innerCopy = false)
		{
			if(copy == null)
			{
				return;
			}


			if(m_currentController.getCurrentCopyConfig() == copy)
			{
				m_currentController.leaveCopy(copy, innerCopy);
			}
		}

		public void enterSubCopy(BaseCopyConfigData copy)
		{
			m_currentController.enterSubCopy(copy);
		}

		public void enterBattleByPartInScene(int which, CopyPartConfigData part)
		{
			m_currentController.enterBattleByPartInScene(which, part);
		}

		public void enterBattleByPart(int which, CopyPartConfigData part,bool directly = false)
		{
			m_currentController.enterBattleByPart(which, part, false);
		}

		public void prepareBattleData(BaseCopyConfigData config)
		{
			m_currentController.prepareBattleData(config);
		}

		public void prepareBattleStart(BaseCopyConfigData config)
		{
			m_currentController.prepareBattleStart(config);
		}

		/// <summary>
		/// If the current controller is waiting between sub-copies, only the next sub-battle is
		/// started and the timer hooks are left alone. Otherwise the battle is started first and
		/// then the container registers with GlobalTimer, so onGlobalTimerEvent passes ticks on to
		/// the controller. Example: state TYPE_BATTLE_WAIT_TO_NEXT_SUBCOPY leads to startSubBattle
		/// with no listener added; any other state leads to startBattle plus the listener.
		/// </summary>
		public void startBattle()
		{
			if(m_currentController.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_WAIT_TO_NEXT_SUBCOPY)
			{
				m_currentController.startSubBattle();
			}
			else
			{
				m_currentController.startBattle();
				
				GlobalTimer.getInstance().addGlobalTimerEventListener(this);
				// In sync-key mode, only the Host switches TimerMono to fixed timing and also
				// receives sync ticks through onGlobalTimerSync. Other sync modes, and battles
				// outside sync-key mode, keep only the event listener.
				if(isSyncKeyMode())
				{
					if(BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host)
					{
						TimerMono.switchToFixedMono();
						GlobalTimer.getInstance().addGlobalTimerSyncListener(this);
					}
				}		
			}
		}

		public void exitBattlePart()
		{
			m_currentController.exitBattlePart();
		}

		/// <summary>
		/// Shuts down every managed controller and returns to the single default one. The order is:
		/// read the default controller's copy config, exit every controller, rebuild the list with
		/// only the default, make the default current, remove the timer hooks, restore frame
		/// timing, and only then send listeners onExitBattle with the saved config. destroyBattle
		/// goes to every controller, the default included.
		/// </summary>
		public void exitBattle(bool destroyBattle = true)
		{
			
			// Read before any controller's exitBattle runs, so listeners get the config that was
			// in use whatever those calls change afterwards.
			BaseCopyConfigData cf = m_defaultController.getCurrentCopyConfig();
			
			for(var i = 0;i < m_controllerList.Count;i++)
			{
				BattleApplicationController bc = m_controllerList[i];
				bc.exitBattle(destroyBattle);
			}
			
			// Clearing and then re-adding keeps the default controller as the only entry left. It
			// was exited above like the others, but it is reused, not recreated.
			m_controllerList.Clear();
			m_controllerList.Add(m_defaultController);

			resume2DefaultController();
			
			// Both removals run every time, whichever of the two listeners startBattle or
			// startBattleTimer actually registered.
			GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
			GlobalTimer.getInstance().removeGlobalTimerSyncListener(this);
			
			// Undoes the switchToFixedMono done by a host sync battle; it runs even when no switch
			// took place.
			TimerMono.swithToFrameMono();

			// The count is fixed before the loop and null entries are skipped; unlockListeners
			// must follow the loop.
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onExitBattle(cf);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// The timer-registration half of startBattle without starting the battle. It has the same
		/// skip when the state is TYPE_BATTLE_WAIT_TO_NEXT_SUBCOPY and the same Host-only switch to
		/// the fixed timer.
		/// </summary>
		public void startBattleTimer()
		{
			if(m_currentController.getBattleState() != BattleStateDefine.BattleState.TYPE_BATTLE_WAIT_TO_NEXT_SUBCOPY)
			{
				GlobalTimer.getInstance().addGlobalTimerEventListener(this);
				if(isSyncKeyMode())
				{
					if(BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host)
					{
						TimerMono.switchToFixedMono();
						GlobalTimer.getInstance().addGlobalTimerSyncListener(this);
					}
				}		
			}
		}

		/// <summary>
		/// Listeners added here receive the events passed on below and the onExitBattle sent by
		/// exitBattle.
		/// </summary>
		public void addBattleApplicationControllerEventListener(IBattleApplicationControllerEventListener listener)
		{
			m_listeners.addListenerObject(listener,0);
		}

		public void removeBattleApplicationControllerEventListener(IBattleApplicationControllerEventListener listener)
		{
			m_listeners.removeListenerObject(listener);
		}

		/// <summary>
		/// Battle type and state are read from the current controller. startBattle and
		/// startBattleTimer use getBattleState to detect the between-sub-copies state.
		/// </summary>
		public BattleStateDefine.BattleType getBattleType()
		{
			return m_currentController.getBattleType();
		}

		public BattleStateDefine.BattleState getBattleState()
		{
			return m_currentController.getBattleState();
		}

		public void resetBattleState()
		{
			m_currentController.resetBattleState();
		}

		public void setBattleType(BattleStateDefine.BattleType type)
		{
			m_currentController.setBattleType(type);
		}

		/// <summary>
		/// These time controls act on the current controller; they are separate from the
		/// container's own GlobalTimer registration.
		/// </summary>
		public void startTime()
		{
			m_currentController.startTime();
		}

		public void endTime()
		{
			m_currentController.endTime();
		}

		public void pauseTime()
		{
			m_currentController.pauseTime();
		}

		public void resumeTime()
		{
			m_currentController.resumeTime();
		}

		public bool isTimeRunning()
		{
			return m_currentController.isTimeRunning();
		}

		/// <summary>
		/// exceptUID defaults to -1 and is passed to the controller as is.
		/// </summary>
		public void pauseBattle(int exceptUID = -1)
		{
			m_currentController.pauseBattle(exceptUID);
		}

		public void resumeBattle()
		{
			m_currentController.resumeBattle();
		}

		public bool isBattlePaused()
		{
			return m_currentController.isBattlePaused();
		}

		/// <summary>
		/// Returns false for the container whatever the controllers are doing, unlike isSyncKeyMode
		/// and isForceSyncMode, which ask the current controller.
		/// </summary>
		public bool isFrameSyncMode()
		{
			return false;
		}

		/// <summary>
		/// startBattle and startBattleTimer read this to decide whether the Host timer switch is
		/// needed.
		/// </summary>
		public bool isSyncKeyMode()
		{
			return m_currentController.isSyncKeyMode();
		}

      public bool isForceSyncMode()
      {
          return m_currentController.isForceSyncMode();
      }

		/// <summary>
		/// Also a fixed false, not taken from any controller.
		/// </summary>
		public bool canEnterInDuringMode()
		{
			return false;
		}

		/// <summary>
		/// Creates the default controller only on the first call, but makes it current on every
		/// call. Calling it again after a battle therefore reactivates the existing default instead
		/// of building a new one. It returns true in every case.
		/// </summary>
		public bool doInitialize()
		{
			if(m_defaultController == null)
			{
				m_defaultController = createBattleController(true);
				m_controllerList.Add(m_defaultController);
			}

			resume2DefaultController();
			
			return true;
		}

		/// <summary>
		/// Does nothing before doInitialize, while no controller is current.
		/// </summary>
		public void doResetController()
		{
			if(m_currentController != null)
			{
				m_currentController.doResetController();
			}
		}

		public bool isClientSimulator()
		{
			return m_currentController.isClientSimulator();
		}

		/// <summary>
		/// Receives GlobalTimer ticks once startBattle or startBattleTimer has registered the
		/// container, and hands each tick to the current controller; the controller's return value
		/// goes back to GlobalTimer unchanged.
		/// </summary>
		public bool onGlobalTimerEvent(GlobalTimerParam param)
		{
			return m_currentController.onGlobalTimerEvent(param);
		}

		/// <summary>
		/// Reached only after the container has registered as a sync listener, which happens only
		/// for the Host in sync-key mode; the result passes through the same way.
		/// </summary>
		public bool onGlobalTimerSync(GlobalTimerParam param)
		{
			return m_currentController.onGlobalTimerSync(param);
		}

		/// <summary>
		/// Called by a child controller. Results are dropped while any controller other than the
		/// default is current, so only the main battle's sub-copy outcomes reach listeners. The
		/// same check guards the failure, gate and whole-copy results below.
		/// </summary>
		public void onSubCopyPassSuccess(BaseCopyConfigData copy)
		{
			if (m_currentController != m_defaultController) return;
			var l = m_listeners.getListenersList(true);
			for (int i = 0, count = l.Count; i < count; i++)
			{
				if (l[i] != null)
				{
					l[i].onSubCopyPassSuccess(copy);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onSubCopyPassFailed(BaseCopyConfigData copy)
		{
			if (m_currentController != m_defaultController) return;
			var l = m_listeners.getListenersList(true);
			for (int i = 0, count = l.Count; i < count; i++)
			{
				if (l[i] != null)
				{
					l[i].onSubCopyPassFailed(copy);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// Gate results follow the same rule: they reach listeners only while the default
		/// controller is current.
		/// </summary>
		public void onCopyGatePassSuccess(CopyPartConfigData part)
		{
			if (m_currentController != m_defaultController) return;
			var l = m_listeners.getListenersList(true);
			for (int i = 0, count = l.Count; i < count; i++)
			{
				if (l[i] != null)
				{
					l[i].onCopyGatePassSuccess(part);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onCopyGatePassFailed(CopyPartConfigData part)
		{
			if (m_currentController != m_defaultController) return;
			var l = m_listeners.getListenersList(true);
			for (int i = 0, count = l.Count; i < count; i++)
			{
				if (l[i] != null)
				{
					l[i].onCopyGatePassFailed(part);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// Whole-copy success, dropped unless the default controller is current.
		/// </summary>
		public void onCopyPassSuccess(BaseCopyConfigData copy)
		{
			if(m_currentController != m_defaultController)
			{
				return;
			}
			
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onCopyPassSuccess(copy);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onCopyPassFailed(BaseCopyConfigData copy)
		{
			if (m_currentController != m_defaultController) return;
			
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onCopyPassFailed(copy);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// From here on, events are passed to listeners without the default-controller check, so
		/// they go out whichever controller is current.
		/// </summary>
		public void onSkillCDChange(IPlayer player, List<SkillCDInfo> info)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onSkillCDChange(player, info);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onUniqueSkillCDChange(IPlayer player, UniqueSkillInfo info)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onUniqueSkillCDChange(player, info);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onCallSkillCDChange(IPlayer player, SkillCDInfo info)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onCallSkillCDChange(player, info);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onMagicSkillCDChange(IPlayer player, SkillCDInfo info)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onMagicSkillCDChange(player, info);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onDodgeSkillCDChange(IPlayer player, SkillCDInfo info)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onDodgeSkillCDChange(player, info);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// cdLeft and cdTotal go to listeners unchanged; no ratio is worked out here.
		/// </summary>
		public void onWeaponBuffCDChange(IPlayer player, float cdLeft, float cdTotal)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onWeaponBuffCDChange(player, cdLeft, cdTotal);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onMagicSkillBuffCDChange(IPlayer player, float cdLeft, float cdTotal)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onMagicSkillBuffCDChange(player, cdLeft, cdTotal);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onMyCombo(ComboVO combo)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onMyCombo(combo);
				}
			}
			m_listeners.unlockListeners();
			
		}

		/// <summary>
		/// Passes on a child's start notice; the container's own startBattle does not call this.
		/// </summary>
		public void onStartBattle(BaseCopyConfigData config)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onStartBattle(config);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// Exit notices from child controllers stop here. Listeners get onExitBattle once, from
		/// exitBattle, after every controller has exited and the default is current again.
		/// </summary>
		public void onExitBattle(BaseCopyConfigData config)
		{

		}

		public void onBattleRoleDataUpdate(RoleData roleData)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onBattleRoleDataUpdate(roleData);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onStartCopyPart(CopyPartConfigData copyPart ,ICopyGatePassConditionProcessor processor)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onStartCopyPart(copyPart,processor);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onPlayerIsDead(IPlayer player)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onPlayerIsDead(player);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onMyPlayerReviveCountDown(float cdTime)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onMyPlayerReviveCountDown(cdTime);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onMyPlayerReviveEnd()
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onMyPlayerReviveEnd();
				}
			}
			m_listeners.unlockListeners();
		}

		public void onPlayerIsReady(IPlayer player)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onPlayerIsReady(player);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onLastHitPlayStart()
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onLastHitPlayStart();
				}
			}
			m_listeners.unlockListeners();
		}

		public void onLastHitPlayEnd()
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onLastHitPlayEnd();
				}
			}
			m_listeners.unlockListeners();
		}

		public void onMyPlayerReleaseSkill(int skillID)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onMyPlayerReleaseSkill(skillID);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// Two overloads, one for a single drop and one for a list, each passed to the listener
		/// overload with the same parameters.
		/// </summary>
		public void onBattleDrop(DropItemVO vo)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onBattleDrop(vo);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onBattleDrop(List<DropItemVO> voList)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onBattleDrop(voList);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// innerCopy goes to listeners unchanged, together with the config.
		/// </summary>
		public void onEnterBattleCopy(BaseCopyConfigData config,bool innerCopy)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onEnterBattleCopy(config, innerCopy);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onLeaveBattleCopy(BaseCopyConfigData config,bool innerCopy)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onLeaveBattleCopy(config, innerCopy);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onPrepareBattleData(BaseCopyConfigData config)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onPrepareBattleData(config);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onPrepareBattleStart(BaseCopyConfigData config)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onPrepareBattleStart(config);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// The same callback delegate is handed to every listener in turn.
		/// </summary>
		public void onEnterBigSkillMode(EventDelegate.Callback callback)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onEnterBigSkillMode(callback);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onLeaveBigSkillMode()
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onLeaveBigSkillMode();
				}
			}
			m_listeners.unlockListeners();
		}

		public void onTreasureCountChange(int treasureCount, int treasureTotal)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onTreasureCountChange(treasureCount,treasureTotal);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onPlayerInvisibleInLogicChanged(IFightPlayer fightPlayer, bool invisible)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onPlayerInvisibleInLogicChanged(fightPlayer, invisible);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onPlayerCarrierGearsChanged(IFightPlayer fightPlayer, int gears)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onPlayerCarrierGearsChanged(fightPlayer, gears);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onPlayerCarrierAccGearsCDChanged(IFightPlayer fightPlayer, float cdLeft, float cdTotal)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for(int i = 0, count = l.Count; i < count; i++)
			{
				if(l[i] != null)
				{
					l[i].onPlayerCarrierAccGearsCDChanged(fightPlayer,cdLeft,cdTotal);
				}
			}
			m_listeners.unlockListeners();
		}

		public void onBattleLemmaActiveStateChange(int lemmaID, bool activateOrNot)
		{
			List<IBattleApplicationControllerEventListener> l = m_listeners.getListenersList(true);
			for (int i = 0, count = l.Count; i < count; i++)
			{
				if (l[i] != null)
				{
					l[i].onBattleLemmaActiveStateChange(lemmaID, activateOrNot);
				}
			}
			m_listeners.unlockListeners();
		}

		/// <summary>
		/// Combat actions and drop handling below run on the current controller.
		/// </summary>
		public void touchAttack(IFightPlayer fighter, AttackDataVo vo)
		{
			m_currentController.touchAttack(fighter, vo);
		}

		public void startBigSkill(IFightPlayer fighter)
		{
			m_currentController.startBigSkill(fighter);
		}

		public void addTriggerActionComplete(IFightPlayer triggerPlayer, int id)
		{
			m_currentController.addTriggerActionComplete(triggerPlayer, id);
		}

		public void tryProcessPositionDropCustom(Vector3 position, string atlas, string sprite, string desc, int box = -1)
		{
            m_currentController.tryProcessPositionDropCustom(position,atlas,sprite,desc, box);
		}

		public void tryProcessPositionDropByDropID(Vector3 position, int dropId, int box = -1, bool dropSilenced = false)
		{
			m_currentController.tryProcessPositionDropByDropID(position, dropId, box, dropSilenced);
		}

		public void tryProcessPositionDrop(Vector3 position, List<AttrKeyValue> drops, int box = -1, bool dropSilenced = false)
		{
			m_currentController.tryProcessPositionDrop(position, drops, box, dropSilenced);
		}

		/// <summary>
		/// Forwards to processSceneObjectDrop rather than a method with a try prefix;
		/// tryProcessThrowDrop does the same with processThrowDrop.
		/// </summary>
		public void tryProcessSceneObjectDrop(SceneObject sceneObj, bool dropSilenced = false)
		{
			m_currentController.processSceneObjectDrop(sceneObj, dropSilenced);
		}

		public void tryProcessThrowDrop(IFightPlayer throwPlayer, ThrowParams throwInfo)
		{
			m_currentController.processThrowDrop(throwPlayer, throwInfo);
		}

		public List<DropItemVO> getDropItemList()
		{
			return m_currentController.getDropItemList();
		}

		public IPlayer getPlayerByType(RoleData.RoleType type,CopyItemConfig.ItemSubType subType)
		{
			return m_currentController.getPlayerByType(type, subType);
		}

		/// <summary>
		/// reviveState defaults to PROTECT_TYPE_NONE and reviveStateTime to 0; both are passed on
		/// as given.
		/// </summary>
		public void revivePlayer(int id, RoleConfigData.ProtecType reviveState = RoleConfigData.ProtecType.PROTECT_TYPE_NONE, float reviveStateTime = 0)
		{
			m_currentController.revivePlayer(id, reviveState, reviveStateTime);
		}

		public void revivePlayerInSyncMode(int id, bool restartAI, bool bFromThread)
		{
			m_currentController.revivePlayerInSyncMode(id, restartAI, bFromThread);
		}

        public void recoverHPPlayer(int id)
        {
            m_currentController.recoverHPPlayer(id);
        }

        public BattleResultInfo getBattleResultInfo()
		{
			return m_currentController.getBattleResultInfo();
		}

		/// <summary>
		/// Damage and kill progress go to the current controller, keyed by the player UID as given.
		/// </summary>
		public void addBattleProgressDamage(int playerUID, int damage)
		{
			m_currentController.addBattleProgressDamage(playerUID, damage);
		}

		public void addBattleProgressKill(int playerUID, int kill)
		{
			m_currentController.addBattleProgressKill(playerUID, kill);
		}

		public BattleProgressInfo getBattleProgressInfo()
		{
			return m_currentController.getBattleProgressInfo();
		}

		public int getBattleMaxCombo()
		{
			return m_currentController.getBattleMaxCombo();
		}

		public int getBattleBeAttackCount()
		{
			return m_currentController.getBattleBeAttackCount();
		}

		public bool getBattleTreasureFull()
		{
			return m_currentController.getBattleTreasureFull();
		}

		public bool getBattleNoTrap()
		{
			return m_currentController.getBattleNoTrap();
		}
		
		public bool activeBattleAchieve(int achieveId)
		{
			return m_currentController.activeBattleAchieve(achieveId);
		}
        /// <summary>
        /// The random serial, seed and indexed lookups all live on the current controller, so the
        /// random sequence used belongs to whichever controller is current.
        /// </summary>
        public void SaveRandomSerial(List<int> ls)
        {
            m_currentController.SaveRandomSerial(ls);
        }

        public List<int> getRandomSerial()
        {
            return m_currentController.getRandomSerial();
        }

        public void resetRandomIndex()
        {
            m_currentController.resetRandomIndex();
        }
        
        public int getBattleRandomSeed()
		{
			return m_currentController.getBattleRandomSeed();
		}

		public int getBattleRandom()
		{
			return m_currentController.getBattleRandom();
		}

		/// <summary>
		/// min and max go through unchanged; whether max is inclusive is up to the controller.
		/// </summary>
		public int getBattleRandomIn(int min, int max)
		{
			return m_currentController.getBattleRandomIn(min, max);
		}

        public int getBattleRandomInByIndex(int index,int min, int max)
        {
            return m_currentController.getBattleRandomInByIndex(index,min, max);
        }
        
        public int getRandomByIndex(int index)
        {
            return m_currentController.getRandomByIndex(index);
        }

		public IPlayer getClosestPlayer(int id, Vector3 position)
		{
			return m_currentController.getClosestPlayer(id, position);
		}

		/// <summary>
		/// bFromThread is forwarded as given; the container does no thread handling of its own.
		/// </summary>
		public void onPlayerDataChangeInSyncMode(IFightPlayer player,bool bFromThread)
		{
			m_currentController.onPlayerDataChangeInSyncMode(player, bFromThread);
		}

        public void onPlayerDataChange(IFightPlayer player)
        {
            m_currentController.onPlayerDataChange(player);
        }
        
        public void onPlayerIsDeadInSyncMode(IFightPlayer player,bool bFromThread)
		{
			m_currentController.onPlayerIsDeadInSyncMode(player, bFromThread);
		}
        
        public Dictionary<int, List<int>> getKillMonsters()
        {
            return m_currentController.getKillMonsters();
        }

        public int getKillMonstersTotal()
        {
            return m_currentController.getKillMonstersTotal();
        }

        public bool hasEnemyInBounds(Bounds bound, int myGroup, int mySubGroup)
        {
            return m_currentController.hasEnemyInBounds(bound, myGroup, mySubGroup);
        }

        /// <summary>
        /// Missile systems, big-skill mode, treasure and trap counts below all belong to the
        /// current controller.
        /// </summary>
        public void releaseAllAliveMissileSystem()
		{
			m_currentController.releaseAllAliveMissileSystem();
		}

		public void enterBigSkillMode(EventDelegate.Callback callback)
		{
			m_currentController.enterBigSkillMode(callback);
		}

		public void leaveBigSkillMode()
		{
			m_currentController.leaveBigSkillMode();
		}

		public void increaseTreasureCount()
		{
			m_currentController.increaseTreasureCount();
		}

		public void increaseTrapCount()
		{
			m_currentController.increaseTrapCount();
		}

		public void killSummon(int ownerId, int summonId)
		{
			m_currentController.killSummon(ownerId, summonId);
		}

		public void killSummons(int ownerId)
		{
			m_currentController.killSummons(ownerId);
		}

		public void killAndRemoveAllSummons(bool destroy)
		{
			m_currentController.killAndRemoveAllSummons(destroy);
		}

		public IMissileSystem createMissileBy(IFightPlayer fighter, MissileAction missileAction)
		{
			return m_currentController.createMissileBy(fighter, missileAction);
		}

		public bool isPassTriggerComplete(int id)
		{
			return m_currentController.isPassTriggerComplete(id);
		}

		/// <summary>
		/// Two overloads: one takes a fighter and a facing flag, the other a position and a group
		/// pair; both forward.
		/// </summary>
		public IFightPlayer getNearestEnemy(IFightPlayer myFighter, bool bFace)
		{
			return m_currentController.getNearestEnemy(myFighter, bFace);
		}

		public IPlayer getNearestEnemy(Vector3 myPos, int myGroup, int mySubGroup)
		{
			return m_currentController.getNearestEnemy(myPos, myGroup, mySubGroup);
		}

		/// <summary>
		/// HP-bottle and revive counters are kept on the current controller, not on the container.
		/// </summary>
		public void addUseHPBottle()
		{
			m_currentController.addUseHPBottle();
		}

		public int getUseHPBottle()
		{
			return m_currentController.getUseHPBottle();
		}

		public void addReviveCount()
		{
			m_currentController.addReviveCount();
		}

		public int getReviveCount()
		{
			return m_currentController.getReviveCount();
		}

		public void resetReviveCount()
		{
			m_currentController.resetReviveCount();
		}

		/// <summary>
		/// All nine spawn parameters go straight to the current controller.
		/// </summary>
		public void generateMonsters(Vector3 bornPosition, int configID, int count, int showTimeIndex, int energyLvType, float energyLvValue, float hpMultiValue, int groupID, int subGroupID)
		{
			m_currentController.generateMonsters(bornPosition, configID, count, showTimeIndex, energyLvType, energyLvValue, hpMultiValue, groupID, subGroupID);
		}

		public float getTimeCost()
		{
			return m_currentController.getTimeCost();
		}

		public void setTimeCost(float secs)
		{
			m_currentController.setTimeCost(secs);
		}

		/// <summary>
		/// The battle-over flag is held by the current controller; exitBattle does not read it.
		/// </summary>
		public void setBattleOver()
		{
			m_currentController.setBattleOver();
		}

		public bool isBattleOver()
		{
			return m_currentController.isBattleOver();
		}
	}
}
