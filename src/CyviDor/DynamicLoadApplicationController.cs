/*
 * Owns a set of timed processing threads for asynchronous loading and creation (players, follow
 * players, NPCs, weapons, and queued player and NPC additions), and routes each public add or
 * update call to the matching thread. doInitialize must run first: it builds the threads and sorts
 * m_threads by descending priority. start activates them and registers with GlobalTimer. Each
 * onGlobalTimerLocal tick then gives the threads turns in round-robin order until one reports true
 * from update. stop, which doResetController also uses, deactivates them and unregisters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 动态加载控制器
	/// </summary>
	public class DynamicLoadApplicationController : IApplicationController, IDynamicLoadApplicationController, IGlobalTimerLocalListener
	{
		/// <summary>
		/// Tracks registration with GlobalTimer, so listen and unlisten each act only once per
		/// change of state.
		/// </summary>
		protected bool m_listen = false;
		
		private DynamicLoadProcessThread m_loadThread;
		private DynamicPlayerProcessThread m_playerThread;
		private DynamicPlayerProcessThread m_followThread;
		private DynamicNPCProcessThread m_npcThread;
		private DynamicWeaponProcessThread m_weaponThread;
		private DynamicAddPlayerProcessThread m_playerAddThread;
		private DynamicAddNPCProcessThread m_npcAddThread;
		
		/// <summary>
		/// Holds every thread except m_loadThread, sorted by priority. The timer loop, start and
		/// stop reach threads only through this list, so they never activate or update
		/// m_loadThread.
		/// </summary>
		private List<IDynamicProcessThread> m_threads;
		/// <summary>
		/// Round-robin cursor into m_threads that persists across timer ticks.
		/// </summary>
		private int m_threadIndex = 0;
		
		public DynamicLoadApplicationController(){}
		
		/// <summary>
		/// 初始化
		/// </summary>
		public bool doInitialize(){
			//玩家时间间隔
			float playerTime = 0.03f;
			// The first value of config 93, divided by 1000, sets the player thread interval. A
			// value of 50 gives 0.05. Without the config, the default of 0.03 stays.
			ConstConfigData cData = ConfigDataManagerCenter.getConstConfig(93);
			if(cData != null){
				playerTime = cData.getValueBy(0) / 1000.0f;
			}
			//加载线程  PS:加载线程顺序不能变(太多顺序影响)
			m_loadThread = new DynamicLoadProcessThread(0, 10, 1);
			//武器线程
			m_weaponThread = new DynamicWeaponProcessThread(0.06f, 9, 1);
			//跟随线程必须在前(监听角色创建完成)
			m_followThread = new DynamicPlayerProcessThread(0.06f, 8, 1);
			//新增NPC动态线程
			m_npcAddThread = new DynamicAddNPCProcessThread(0.1f, 7, 10);
			//新增玩家线程
			m_playerAddThread = new DynamicAddPlayerProcessThread(0.03f, 6, 1);
			//NPC动态线程
			m_npcThread = new DynamicNPCProcessThread(0.1f, 5, 1);
			//玩家动态线程
			m_playerThread = new DynamicPlayerProcessThread(playerTime, 4, 1);
			
			// Insertion order does not matter, because Sort below reorders the list to weapon(9),
			// follow(8), NPC add(7), player add(6), NPC(5), player(4).
			m_threads = new List<IDynamicProcessThread>();
			m_threads.Add((IDynamicProcessThread)m_playerThread);
			m_threads.Add((IDynamicProcessThread)m_npcThread);
			m_threads.Add((IDynamicProcessThread)m_weaponThread);
			m_threads.Add((IDynamicProcessThread)m_playerAddThread);
			m_threads.Add((IDynamicProcessThread)m_npcAddThread);
			m_threads.Add((IDynamicProcessThread)m_followThread);
			
			m_threads.Sort(compareThread);
			return true;
		}
		
		//线程排序
		protected int compareThread(IDynamicProcessThread threadA, IDynamicProcessThread threadB) {
			// Higher priority sorts first. Example: A=4 and B=9 give 5, so B comes before A.
			return (threadB.getPriority()-threadA.getPriority());
		}
		
		/// <summary>
		/// 恢复控制器
		/// </summary>
		public void doResetController(){
			// Only deactivates and unregisters. The threads are not rebuilt, so start can be
			// called again without another doInitialize.
			this.stop();
		}
		
		/// <summary>
		/// 线程加载动态预设
		/// </summary>
		public void startLoadPrefabAsync(LoadApplicationController.LoadAssetType assetType, string url, object param, 
			UIStatic.UIDelegate<string,object,object> callback){
			// Goes to the load thread, which hands the request straight to the load controller
			// instead of queueing it for the timer.
			m_loadThread.addData(assetType, url, param, callback);
		}
		
		/// <summary>
		/// 线程加入动态新增玩家请求数据
		/// </summary>
		public void addDynamicAddPlayer(AddPlayerVO vo){
			m_playerAddThread.addData(vo);
		}
		
		/// <summary>
		/// 线程删除动态新增玩家数据
		/// </summary>
		public void removeDynamicAddPlayerByUID(int uid){
			m_playerAddThread.removeDataByUID(uid);
		}
		
		/// <summary>
		/// 线程更新某玩家新的位置(异步出生点数据)
		/// </summary>
		public void updateDynamicAddPlayerPosition(int uid, Vector3 pos){
			m_playerAddThread.updateDataPositionByUID(uid, pos);
		}
		
		/// <summary>
		/// 线程更新某玩家新的地标(PVP5v5异步地标数据)
		/// </summary>
		public void updateDynamicAddPlayerLanding(int uid, int landingID, int landingIndex){
			m_playerAddThread.updateDataLandingByUID(uid, landingID, landingIndex);
		}
		
		/// <summary>
		/// 线程加入动态新增NPC请求数据
		/// </summary>
		public void addDynamicAddNPC(AddNPCVO vo){
			m_npcAddThread.addData(vo);
		}
		
		/// <summary>
		/// 线程加入动态加载武器数据
		/// </summary>
		public void addDynamicWeapon(List<WeaponLoadAsyncVO> asyncVOs, IPlayerSprite playerSprite){
			m_weaponThread.addData(asyncVOs, playerSprite);
		}
		
		/// <summary>
		/// 线程加入动态加载NPC数据
		/// </summary>
		public void addDynamicNPC(string url, NPCConfigData.NPCResData resData, UIStatic.UIDelegate<GameObject,NPCConfigData.NPCResData> callback){
			m_npcThread.addData(url, resData, callback);
		}
		
		/// <summary>
		/// 线程加入动态创建角色
		/// </summary>
		/// <param name="modelId">人物模型数据ID</param>
		/// <param name="carrierModelId">座骑模型ID</param>
		/// <param name="roleData">玩家数据</param>
		/// <param name="sceneType">场景移动类型(位置数据判断)</param>
		/// <param name="sceneMoveType">服务器控制移动类型(走路还是轻功跑)</param>
		/// <param name="createCallback">返回异步结果</param>
		public void addDynamicCreatePlayer(int modelId, int carrierModelId, RoleData roleData, int sceneType, int sceneMoveType, string asyncKey, int defaultBehavior, UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer> createCallback, object createParam, UIStatic.UIDelegate<CreatePlayerAsyncVO> loadCallback){
			m_playerThread.addData(modelId, carrierModelId, roleData, sceneType, sceneMoveType, asyncKey, defaultBehavior, createCallback, createParam, loadCallback);
		}
		
		/// <summary>
		/// 线程加入动态创建跟随角色
		/// </summary>
		/// <param name="modelId">人物模型数据ID</param>
		/// <param name="carrierModelId">座骑模型ID</param>
		/// <param name="roleData">玩家数据</param>
		/// <param name="sceneType">场景移动类型(位置数据判断)</param>
		/// <param name="sceneMoveType">服务器控制移动类型(走路还是轻功跑)</param>
		/// <param name="createCallback">返回异步结果</param>
		public void addDynamicCreateFollowPlayer(int modelId, int carrierModelId, RoleData roleData, int sceneType, int sceneMoveType, string asyncKey, int defaultBehavior, UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer> createCallback, object createParam, UIStatic.UIDelegate<CreatePlayerAsyncVO> loadCallback){
			m_followThread.addData(modelId, carrierModelId, roleData, sceneType, sceneMoveType, asyncKey, defaultBehavior, createCallback, createParam, loadCallback);
		}
		
		/// <summary>
		/// 控制器启动
		/// </summary> 
		public void start(){
			for(int i=0, j=m_threads.Count; i<j; ++i){
				m_threads[i].active();
			}
			// Threads are activated before the timer listener is added, so the first tick finds
			// them active.
			listen();
		}
		
		/// <summary>
		/// 控制器停止
		/// </summary>
		public void stop(){
			for(int i=0, j=m_threads.Count; i<j; ++i){
				m_threads[i].deactive();
			}
			unlisten();
		}
		
		/// <summary>
		/// 控制器执行回调
		/// </summary>
		/// <returns>The global timer local.</returns>
		/// <param name="param">Parameter.</param>
		public bool onGlobalTimerLocal(GlobalTimerParam param) {
			// Tries at most Count threads per tick, starting at the cursor and wrapping to 0. The
			// cursor always moves past the thread just tried. Example with 6 threads and the
			// cursor at 4: thread 4 returns false and the cursor becomes 5; thread 5 returns true,
			// the cursor becomes 6 and the loop ends; the next tick wraps to thread 0.
			for(int i=m_threads.Count; i > 0; i-- ) {
				if(m_threadIndex >= m_threads.Count) {
					m_threadIndex = 0;
				}
				if(m_threads[m_threadIndex].update(param.deltaTime)) {
					++m_threadIndex;
					break;
				} else {
					++m_threadIndex;
				}
			}
			return false;
		}
		
		protected void listen(){
			if(m_listen){
				return;
			}
			m_listen = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}
		  
		protected void unlisten(){
			if(!m_listen){
				return;
			}
			m_listen = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}
	}
}
