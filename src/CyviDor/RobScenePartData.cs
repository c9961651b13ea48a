/*
 * Runs the PVP dock ship scene. It keeps data for every cargo ship, shows a capped number of them
 * as NPC objects with UI headers, and reuses objects and boat models through pools. onInit reads
 * constants, sizes the z bands and focuses the camera. onPrepared shows headers and registers with
 * the global timer, whose tick drives updateNPCs, and onUnInit undoes both. addRobNPC and
 * removeRobNPC mostly edit data; updateNPCs turns data into visible objects, at most one request
 * per tick, and drops objects whose data is gone or whose updateMove returns true.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using com.bridano.v2.social;

using LitJson;

namespace CyviDor
{
	/// <summary>
	/// PVP码头相关
	/// </summary>
	public class RobScenePartData : MonoBehaviour, ISceneCustomPartData, IGlobalTimerLocalListener 
	{
		/// <summary>
		/// Depth of one row in world units. Z_SPLIT rows make one band 25 units deep.
		/// </summary>
		public const float Z_CELL = 2.5f;
		/// <summary>
		/// Rows per band. createNPC cycles m_counter through 0 to 9 to pick a row.
		/// </summary>
		public const int Z_SPLIT = 10;
		/// <summary>
		/// Most idle models kept per transport id. A model recycled beyond this count is destroyed.
		/// </summary>
		public const int MAX_MODEL_CACHE = 5;
		
		/// <summary>
		/// Cap on visible pooled NPC objects, read in initConstValues. If the config entry is
		/// missing it stays 0, and updateNPCs then never requests an NPC.
		/// </summary>
		static public int constModelTotalCount;
		/// <summary>
		/// Length of one timer segment passed to setTime. Each ship's lefttime is spent in pieces
		/// of this size.
		/// </summary>
		static public int constCDTime;
		
		/// <summary>
		/// Camera focus at init. Its position, with x replaced by the ship's x, is also the follow
		/// point for the own ship.
		/// </summary>
		public Transform focus = null;
		
		/// <summary>
		/// topLeft and bottomRight bound the area. Their x values are handed to each NPC, their z
		/// span sets the band count, and new NPCs are placed below topLeft.z.
		/// </summary>
		public Transform topLeft = null;
		
		public Transform bottomRight = null;
		
		public GameObject stormEffectContainer = null;
		public GameObject windEffectContainer = null;
		public GameObject vikingsEffectContainer = null;
		public GameObject sunEffectContainer = null;
		
		/// <summary>
		/// The own ship is kept apart from the pooled NPCs, so its timer is updated on every tick.
		/// </summary>
		RobNPCData m_myNPCData = null;
		
		SceneRobNPCObject m_myNPCObject = null;
		
		/// <summary>
		/// Row of the most recently created NPC, from 0 to Z_SPLIT - 1.
		/// </summary>
		protected int m_counter = 0;
		
		/// <summary>
		/// Number of whole 25-unit bands between topLeft and bottomRight.
		/// </summary>
		protected int m_zLine = 0;
		
		/// <summary>
		/// Char ids in the order they were first added. requestNPC walks this list round-robin.
		/// </summary>
		protected List<int> m_npcs = new List<int>();

		protected Dictionary<int, RobNPCData> m_npcDatas = new Dictionary<int, RobNPCData>();

		/// <summary>
		/// m_visibleNPCs and m_visibleNPCObjects are parallel lists: index i in one matches index i
		/// in the other, so entries are always added and removed in pairs.
		/// </summary>
		protected List<int> m_visibleNPCs = new List<int>();
		protected List<SceneRobNPCObject> m_visibleNPCObjects = new List<SceneRobNPCObject>();
		
		/// <summary>
		/// Idle models per transport id, plus idle NPC objects, kept for reuse.
		/// </summary>
		protected Dictionary<int, List<GameObject>> m_freeNPCModels = new Dictionary<int, List<GameObject>>();
		protected List<SceneRobNPCObject> m_freeNPCObjects = new List<SceneRobNPCObject>();
		
		protected bool m_listening = false;

		/// <summary>
		/// Collider size and center per transport id. They are filled the first time a model is
		/// built and read back when a pooled model is reused.
		/// </summary>
		protected Dictionary<int, Vector3> m_modelSizes = new Dictionary<int, Vector3>();
		protected Dictionary<int, Vector3> m_modelCenters = new Dictionary<int, Vector3>();
		
		/// <summary>
		/// Created by the first createNPC. Every ship header is parented under it.
		/// </summary>
		protected Transform m_headerContainer = null;

		/// <summary>
		/// 显示出的描边颜色的默认值(绿色的图块)
		/// </summary>
		protected Color32 m_outlineColor = new Color32(0, 255, 0, 255);

		
		#region ISceneCustomPartData Members
		
		public void onInit() 
		{
			initConstValues();
			m_counter = 0;
			
			// Counts whole bands only. For example, a z span of 120 gives 120 / 2.5 / 10 = 4.8,
			// which is truncated to 4.
			m_zLine = (int)(Mathf.Abs(topLeft.position.z - bottomRight.position.z) / Z_CELL / Z_SPLIT);
			
			if(ShipSceneCamera.instance != null) 
			{
	            ShipSceneCamera.setFocus(focus.position);
			}
			
			// Hides the player's character in this scene.
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().hide();
		}
		
		public void onPrepared() 
		{
			//创建header
			showOrHideAllHeaders(true);
			
			//监听
			listen();
		}
		
		public void onUnInit() 
		{
			//取消监听
			unlisten();
			
			showOrHideAllHeaders(false);
		}
		
		#endregion

	  /// <summary>
	  /// Cursor for requestNPC. It is static, so every instance shares it and it keeps its value
	  /// across scene loads. It wraps to 0 once it passes m_npcs.Count.
	  /// </summary>
	  public static int npcIDCounter = 0;
	  
		#region MonoBehaviour Functions
		
		void OnDestroy()
		{
			m_visibleNPCs.Clear();
			m_visibleNPCObjects.Clear();
			
			m_freeNPCModels.Clear();
			m_freeNPCObjects.Clear();
			
			m_modelSizes.Clear();
			m_modelCenters.Clear();
			
			m_myNPCObject = null;
		}
		
		#endregion	
		
		#region Header
		
		/// <summary>
		/// 显示隐藏所有的header
		/// </summary>
		/// <param name="showOrHide"></param>
		protected void showOrHideAllHeaders(bool showOrHide)
		{
			// Does nothing until the first createNPC has made the container.
			if(m_headerContainer != null)
			{
				if(showOrHide)
				{
					m_headerContainer.gameObject.SetActive(true);
				}
				else
				{
					m_headerContainer.gameObject.SetActive(false);
				}
			}
		}
		
		#endregion
		
		#region Data
		
		/// <summary>
		/// 初始化所有NPC
		/// </summary>
		protected void randomRobNPCs()
		{
			// Builds 100 local entries. Index 0 gets charid MY_UID, so addRobNPC treats the first
			// entry as the player's own ship.
			for(int i = 0, cnt = 100; i < cnt; i++)
			{
				randomRobNPC(i);
			}
		}
		
		protected void randomRobNPC(int index)
		{
			ClientCargoInfo info = new ClientCargoInfo();
			
			info.cargo_type = 1;
			info.cargoid = index + 1;
			info.charid = GameCommonInfo.MY_UID + index;
			info.charlevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLevel();
			info.charname = StringUtils.combine(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyName(), (index + 1).ToString());
	        info.foodstype = 1;
	        info.gang_lv = 1;
	        info.gangid = 1;
	        info.gangname = "gang";
	        info.left_travel = 1;
	        // Picks a random remaining time between 3600 and 7200 and a model id between 1 and 3.
	        info.lefttime = UtilityFunction.rangeInt(3600, 7200);
	        info.modelid = UtilityFunction.rangeInt(1,3);
	        info.power = 1;
	        info.robcount = 0;
	        info.start_shipping_role_level = 1;
	        info.state = 1;
			
			List<int> ships = new List<int>();
			ships.Add(901001);
			ships.Add(901002);
			ships.Add(901003);
			ships.Add(901004);
			ships.Add(901008);
			ships.Add(901010);
			
			// Index into the six ship ids. The upper bound is passed as Count - 1.
			int rand = UtilityFunction.rangeInt(0, ships.Count - 1);
			info.transportid = ships[rand];
			
			addRobNPC(info);
		}

		#endregion

		#region Model
		
		protected void initConstValues() 
		{
			ConstConfigData comConstCfgData = null;
			
			//可见模型总量
			comConstCfgData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.SHIP_MODEL_TOTAL);
			// Each static is overwritten only when its config entry exists. Otherwise it keeps its
			// earlier value.
			if(comConstCfgData != null) 
			{
				constModelTotalCount = comConstCfgData.getFirstIntValue();
			}
			
			//间隔时间
			comConstCfgData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.SHIP_VISUAL_CD);
			if(comConstCfgData != null) 
			{
				constCDTime = comConstCfgData.getFirstIntValue();
			}
		}
		
		/// <summary>
		/// 创建模型
		/// </summary>
		/// <returns>The model.</returns>
		public GameObject createModel(int modelID) 
		{
			// Loads the boat prefab for the model id. buildNPC treats a null result as a failed
			// load.
			string modelPath = ResourcePath.getNPCPath(string.Format("boat_{0}_s",  modelID));
			GameObject model = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject,modelPath,modelPath,true,false,false);
			return model;
		}
		
		/// <summary>
		/// 请求模型
		/// </summary>
		/// <returns>The model.</returns>
		protected GameObject requestModel(int transportid) 
		{
			List<GameObject> models = null;
			
			// Makes sure a pool list exists for the id even when nothing is pooled yet.
			if(!m_freeNPCModels.TryGetValue(transportid, out models)) 
			{
				models = new List<GameObject>();
				m_freeNPCModels.Add(transportid, models);
			}
			
			GameObject model = null;
			
			// Takes the last pooled model and reactivates it. A null return tells buildNPC it must
			// create a new model.
			if(models.Count > 0) 
			{
				model = models[models.Count - 1];
				models.RemoveAt(models.Count - 1);
	            model.SetActive(true);
				return model;
			}
			
			return model;
		}
		
		/// <summary>
		/// 回收模型
		/// </summary>
		/// <param name="model">Model.</param>
		protected void recycleModel(int transportid, GameObject model) 
		{
			if(model == null) return;
			
			// Deactivating and unparenting the model detaches it from the NPC object before
			// pooling.
			model.SetActive(false);
	        model.transform.parent = null;
			
			List<GameObject> models = null;
			if(!m_freeNPCModels.TryGetValue(transportid, out models)) 
			{
				models = new List<GameObject>();
				m_freeNPCModels.Add(transportid, models);
			}
			
			// A model already in the pool is not added twice. Once 5 models are pooled, a sixth is
			// destroyed immediately.
			int index = models.IndexOf(model);
			if(index == -1) 
			{
				if(models.Count >= MAX_MODEL_CACHE) 
				{
					UnityEngine.Object.DestroyImmediate(model);
				}
				else 
				{
					models.Add(model);
				}
			}
			model = null;
		}
		
		#endregion
		
		#region NPC
		
		/// <summary>
		/// 创建NPC
		/// </summary>
		/// <returns>The NPC.</returns>
		protected SceneRobNPCObject createNPC() 
		{
			//递增计数器
			m_counter++;
			// m_counter is incremented before use, so the first NPC takes row 1 and row 0 comes
			// after row 9.
			if(m_counter >= Z_SPLIT) 
			{
				m_counter = 0;
			}
			
			//创建NPC
			SceneRobNPCObject npcObj = NGUITools.AddChild<SceneRobNPCObject>(null);
			npcObj.getVisualObject().tag = GameCommonInfo.GAME_TAG_DEFINE_NPC;
			npcObj.initTransform();
			
			//创建头顶信息
			string headerPath = ResourcePath.getUIPath("ShipHeaderInfo");
			GameObject headerObj = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject,headerPath,headerPath,true,false,false);
			headerObj.SetActive(true);
			
			if(m_headerContainer == null) 
			{
				m_headerContainer = NGUITools.AddChild(null).transform;
				m_headerContainer.name = "ShipHeader";
				UIRootWrapper.instance.showBackgroundUI(m_headerContainer.gameObject);
			}
			
			headerObj.transform.parent = m_headerContainer;
			headerObj.transform.localPosition = Vector3.zero;
			headerObj.transform.localScale = Vector3.one;
			
			ShipHeaderInfoView header = headerObj.GetComponent<ShipHeaderInfoView>();
			
			npcObj.setHeader(header);
			// Starts with an empty timer; buildNPC sets the real values.
			npcObj.setTime(0.0f, constCDTime);
			//设置位置
			npcObj.setPosition(topLeft.position.x, bottomRight.position.x);
			
			Vector3 position = topLeft.position;
			// z = top edge minus row offset minus a random band offset. Example: row 3, band 2
			// gives top.z - 7.5 - 50 = top.z - 57.5.
			position.z = position.z - m_counter * Z_CELL - UtilityFunction.rangeInt(0, m_zLine - 1) * Z_CELL * Z_SPLIT;
			npcObj.setPosition(position);
			
			//header深度
			header.localDepth = - (int)position.z;
			
			return npcObj;
		}
		
		/// <summary>
		/// 构建NPC
		/// </summary>
		/// <param name="npcObj">NPC对象</param>
		/// <param name="info">相关数据</param>
		/// <param name="useRestTime">是否使用剩余时间</param>
		protected void buildNPC(SceneRobNPCObject npcObj, RobNPCData info, bool useRestTime) 
		{
			//默认值
			int modelid = 800;//小船模型编号
			// reset records that x and z came from config, so the CharacterController radius must
			// not overwrite them.
			bool reset = false;
			Vector3 size = Vector3.zero;
			Vector3 center = Vector3.zero;
			
			//碰撞器
			BoxCollider col = npcObj.gameObject.GetComponent<BoxCollider>();
			if(col == null)
			{
				col = npcObj.gameObject.AddComponent<BoxCollider>();
			}
			
			// A pooled model means its size and center were cached when it was first built, so the
			// else branch reads them with the indexer. Pools and caches are cleared together.
			GameObject model = requestModel(info.transportid);
			if(model == null) 
			{
				bool existSize = false;
				// Cached sizes take precedence over config and controller values.
				existSize = m_modelSizes.TryGetValue(info.transportid, out size);
				m_modelCenters.TryGetValue(info.transportid, out center);
				
				BoatModelConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.Boat, info.transportid) as BoatModelConfigData;
				
				if(config != null)
				{
					modelid = config.getModel();
					if(!existSize)
					{
						size.x = config.getSize().x;
						size.z = config.getSize().y;//太空是y,陆地上是z
						center.x = config.getOffset().x;
						center.z = config.getOffset().y;//太空是y,陆地上是z
						reset = true;
					}
				}
				
				model = createModel(modelid);
				
				if(model == null) 
				{
					Debug.LogError(string.Format("create faile: no ship's avatarid == {0}", info.transportid));
					return;
				}
				
				model.SetActive(true);
				
				// Strips character components from the loaded prefab. The CharacterController only
				// supplies height, center.y and, when config gave no size, its radius for x and z.
				RoleSpriteConfig config_temp = model.GetComponent<RoleSpriteConfig>();
				if(config_temp != null)
				{
					GameObject.Destroy(config_temp);
				}
				
				CharacterController ctr = model.GetComponent<CharacterController>();
				if(ctr != null) 
				{
					if(!existSize) 
					{
						size.y = ctr.height;
						center.y = ctr.center.y;
						if(!reset)
						{
							size.x = ctr.radius;
							size.z = ctr.radius;
						}
					}
					
					GameObject.Destroy(ctr);
				}
				
				if(!existSize) 
				{
					m_modelSizes.Add(info.transportid, size);
					m_modelCenters.Add(info.transportid, center);
				}
			} 
			else 
			{
				size = m_modelSizes[info.transportid];
				center = m_modelCenters[info.transportid];
			}
			col.center = center;
			col.size = size;
			
			npcObj.show();
			npcObj.setModelID(info.transportid);
			npcObj.setModel(model);
			npcObj.setId(info.cargoid);
			npcObj.setCharId(info.charid);
			npcObj.setData(info);
			npcObj.updateName(info.charname);
			// A new object starts partway through a segment. With lefttime 5000 and constCDTime
			// 1800, the remainder is 1400, so the timer gets 1400 and lefttime becomes 3600, a
			// whole number of segments. constCDTime must be nonzero here.
			if(useRestTime) 
			{
				int remainder = info.lefttime % constCDTime;
				info.lefttime -= remainder;
				npcObj.setTime(remainder, constCDTime);
			} 
			else 
			{
				// A reused object gets a full segment. With 5000 and 1800 the timer gets 1800 and
				// 3200 remains; at or below 1800 the rest is used and lefttime becomes 0.
				if(info.lefttime > constCDTime)
				{
					npcObj.setTime(constCDTime, constCDTime);
					info.lefttime = info.lefttime - constCDTime;
				}
				else
				{
					npcObj.setTime(info.lefttime, constCDTime);
					info.lefttime = 0;
				}
			}
			
			npcObj.updateMove(0.0f);
		}
		
		protected void moveNPCFaraway(SceneRobNPCObject npcObj) 
		{
			Vector3 position = npcObj.transform.position;
			
			// Moves the object to x = 1000 and keeps its y and z.
			position.x = 1000;
			
			npcObj.transform.position = position;
		}
		
		/// <summary>
		/// 请求展示NPC
		/// </summary>
		protected void requestNPC() 
		{
			// updateNPCs only calls this while m_npcs is not empty, so the index is valid after
			// wrapping.
			if(npcIDCounter >= m_npcs.Count) 
			{
				npcIDCounter = 0;
			}
			
			int charId = m_npcs[npcIDCounter];
			
			// Each call advances the cursor by one and shows at most one NPC. Ids that are already
			// visible, or whose data was removed, are skipped.
			if(m_visibleNPCs.IndexOf(charId) != -1) 
			{
				npcIDCounter++;
				return;
			}
			
			RobNPCData data = null;
			if(!m_npcDatas.TryGetValue(charId, out data)) 
			{
				npcIDCounter++;
				return;
			}
			m_visibleNPCs.Add(charId);
			
			bool createNothing = false;
			SceneRobNPCObject npcObj = null;
			
			if(m_freeNPCObjects.Count > 0) 
			{
				npcObj = m_freeNPCObjects[m_freeNPCObjects.Count - 1];
				m_freeNPCObjects.RemoveAt(m_freeNPCObjects.Count - 1);
			} 
			else 
			{
				// A new object (createNothing true) takes its timer from the remainder of
				// lefttime, while a reused object gets a full segment.
				createNothing = true;
				npcObj = createNPC();
			}
			
			m_visibleNPCObjects.Add(npcObj);

			buildNPC(npcObj, data, createNothing);
			
			npcIDCounter++;
		}
		
		protected void recycleNPC(SceneRobNPCObject npcObj) 
		{
			if(npcObj == null) return;
			
			// The model returns to the pool under the transport id that buildNPC stored. The
			// header stays on the object for its next use.
			recycleModel(npcObj.getModelID(), npcObj.getModel());
			
			npcObj.setModelID(0);
			npcObj.setModel(null);
			npcObj.setId(0);
			npcObj.setCharId(0);
			npcObj.setData(null);
			
			moveNPCFaraway(npcObj);
			
			npcObj.hide();
			
			if(m_freeNPCObjects.IndexOf(npcObj) == -1) 
			{
				m_freeNPCObjects.Add(npcObj);
			}
		}

		/// <summary>
		/// 验证NPC信息是否还存在
		/// </summary>
		/// <returns><c>true</c>, if NPC data was checked, <c>false</c> otherwise.</returns>
		/// <param name="charID">Char ID.</param>
		protected bool checkNPCData(int charID) 
		{
			RobNPCData data = null;
			if(!m_npcDatas.TryGetValue(charID, out data)) 
			{
				// Called only from the visible loop in updateNPCs, so a removed id leaves m_npcs
				// here only while it is visible.
				int index = m_npcs.IndexOf(charID);
				if(index != -1) 
				{
					m_npcs.RemoveAt(index);
				}
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// 更新NPC
		/// </summary>
		protected void updateNPCs(float deltaTime) 
		{
			//主角的更新需要严格按时，不能有延迟
			if(m_myNPCData != null && m_myNPCObject != null && m_myNPCObject.updateMove(deltaTime))
			{
				// The own ship refills its timer whenever updateMove returns true, using the same
				// segment rule as buildNPC without rest time.
				if(m_myNPCData.lefttime > constCDTime)
				{
					m_myNPCObject.setTime(constCDTime, constCDTime);
					m_myNPCData.lefttime = m_myNPCData.lefttime - constCDTime;
				}
				else
				{
					m_myNPCObject.setTime(m_myNPCData.lefttime, constCDTime);
					m_myNPCData.lefttime = 0;
				}
			}
			
			if(m_visibleNPCs.Count > 0) 
			{
				int cnt = m_visibleNPCs.Count;
				// Walking backwards keeps RemoveAt on both parallel lists from shifting entries
				// not yet visited.
				for(int i = cnt - 1; i >= 0; i--) 
				{
					if(!checkNPCData(m_visibleNPCs[i])) 
					{
						recycleNPC(m_visibleNPCObjects[i]);
						m_visibleNPCs.RemoveAt(i);
						m_visibleNPCObjects.RemoveAt(i);
						
					} 
					else if(m_visibleNPCObjects[i].updateMove(deltaTime)) 
					{	
						recycleNPC(m_visibleNPCObjects[i]);
						m_visibleNPCs.RemoveAt(i);
						m_visibleNPCObjects.RemoveAt(i);
					}
				}
			}
			
			// Requests at most one NPC per tick, only while under the cap and while some ids are
			// not yet visible.
			if(m_visibleNPCObjects.Count < constModelTotalCount && m_visibleNPCs.Count < m_npcs.Count) 
			{
				requestNPC();
			}
		}

		/// <summary>
		/// 添加PVP NPC
		/// </summary>
		/// <param name="info">Cargo info.</param>
		public void addRobNPC(ClientCargoInfo info)
		{
			// Null input and state 3 entries are dropped without touching stored data.
			if(info == null) return;
			
			if(info.state == 3)
			{
				//到家了
				return ;
			}
			
			// The own ship is rebuilt at once with a full segment, and the camera follows it at
			// the focus position with the ship's x.
			if(info.charid == GameCommonInfo.MY_UID)
			{
				if(m_myNPCData == null) 
				{
					m_myNPCData = new RobNPCData();
				}
				
				m_myNPCData.transportid = info.transportid;
				m_myNPCData.cargoid = info.cargoid;
				m_myNPCData.charid = info.charid;
				m_myNPCData.charname = info.charname;
				m_myNPCData.lefttime = info.lefttime;
				m_myNPCData.state = info.state;
				
				if(m_myNPCObject == null) 
				{
					m_myNPCObject = createNPC();
				}
				
				buildNPC(m_myNPCObject, m_myNPCData, false);
				
				Vector3 position = focus.transform.position;
				position.x = m_myNPCObject.getPosition().x;
				ShipSceneCamera.setFollow(position);
			}
			else
			{
				RobNPCData data = null;
				// Other ships only have their data stored or overwritten. A repeated charid keeps
				// its place in m_npcs, and it appears later through requestNPC.
				if(!m_npcDatas.TryGetValue(info.charid, out data)) 
				{
					data = new RobNPCData();
					m_npcDatas.Add(info.charid, data);
					m_npcs.Add(info.charid);
				}
				
				// Covers a key that exists with a null value.
				if(data == null) 
				{
					data = new RobNPCData();
					m_npcDatas[info.charid] = data;
				}
				
				data.transportid = info.transportid;
				data.cargoid = info.cargoid;
				data.charid = info.charid;
				data.charname = info.charname;
				data.lefttime = info.lefttime;
				data.state = info.state;
			}
		}

		/// <summary>
		/// 移除所有NPC
		/// </summary>
		public void removeAllRobNPCs() 
		{
			// Destroys the own and visible objects together with their headers, then empties every
			// list, pool and size cache.
			m_myNPCData = null;
			
			removeRobNPCObject(m_myNPCObject);
			m_myNPCObject = null;
			
			if(m_visibleNPCObjects.Count > 0) 
			{
				int cnt = m_visibleNPCObjects.Count;
				for(int i = cnt - 1; i >= 0; i--) 
				{					
					removeRobNPCObject(m_visibleNPCObjects[i]);
				}
			}
			
			m_npcs.Clear();
			m_npcDatas.Clear();
			
			m_visibleNPCs.Clear();
			m_visibleNPCObjects.Clear();
			
			m_freeNPCModels.Clear();
			m_freeNPCObjects.Clear();
			
			m_modelSizes.Clear();
			m_modelCenters.Clear();
		}

		/// <summary>
		/// 移除PVP npc
		/// </summary>
		/// <param name="charId">Char ID.</param>
		public void removeRobNPC(int charId) 
		{
	        
			// The own ship's object is kept, but it is hidden and stripped of model and data, so a
			// later addRobNPC for MY_UID can rebuild it.
			if(charId == GameCommonInfo.MY_UID) 
			{
				if(m_myNPCObject != null) 
				{
					recycleModel(m_myNPCObject.getModelID(), m_myNPCObject.getModel());
					m_myNPCObject.setModel(null);
					m_myNPCObject.setModelID(0);
					m_myNPCObject.setData(null);
					m_myNPCObject.hide();
				}
				m_myNPCData = null;
			}

			RobNPCData data = null;
			// Only the data is removed. A visible object for this id is recycled on the next
			// updateNPCs through checkNPCData.
			if(!m_npcDatas.TryGetValue(charId, out data)) 
			{
				return;
			}
			
			m_npcDatas.Remove(charId);
		}

		/// <summary>
		/// 移除Rob Object
		/// </summary>
		/// <param name="npcObj">Npc object.</param>
		protected void removeRobNPCObject(SceneRobNPCObject npcObj) 
		{
			// Unlike recycleNPC, this destroys the header and disposes of the object instead of
			// pooling it.
			if(npcObj == null) 
			{
				return;
			}
			
			npcObj.setData(null);
			npcObj.destroyHeader();
			
			UIWrapperHelper.instance.dispose(npcObj.gameObject, true, true, true);
			npcObj = null;
		}
		#endregion
		
		#region Effect
		
		/// <summary>
		/// Each show and hide pair toggles one inspector-assigned effect container, which must be
		/// set.
		/// </summary>
		public void showStormEffects()
		{
			stormEffectContainer.SetActive(true);
		}
		
		public void hideStormEffects()
		{
			stormEffectContainer.SetActive(false);
		}
		
		public void showWindEffects()
		{
			windEffectContainer.SetActive(true);
		}
		
		public void hideWindEffects()
		{
			windEffectContainer.SetActive(false);
		}
		
		public void showVikingsEffects()
		{
			vikingsEffectContainer.SetActive(true);
		}
		
		public void hideVikingsEffects()
		{
			vikingsEffectContainer.SetActive(false);
		}
		
		public void showSunEffects()
		{
			sunEffectContainer.SetActive(true);
		}
		
		public void hideSunEffects()
		{
			sunEffectContainer.SetActive(false);
		}
		
		#endregion
		
		#region IGlobalTimerLocalListener Members
		
		public bool onGlobalTimerLocal(GlobalTimerParam param) 
		{
			// Runs updateNPCs once per global timer tick with that tick's deltaTime.
			updateNPCs(param.deltaTime);
			return false;
		}
		
		protected void listen()
		{
			// m_listening keeps the listener from being added or removed twice.
			if(m_listening) return;
			
			m_listening = true;
			
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}
		
		protected void unlisten()
		{
			if(!m_listening) return;
			
			m_listening = false;
			
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}
		#endregion
		
		/// <summary>
		/// NPC数据.
		/// </summary>
		public class RobNPCData 
		{
			/// <summary>
			/// 使用时的船编号
			/// </summary>
			public int transportid = 0;
			
			public int cargoid = 0;
			
			public int charid = 0;
			
			public string charname = string.Empty;
			
			/// <summary>
			/// Remaining time, spent in constCDTime pieces by buildNPC and updateNPCs.
			/// </summary>
			public int lefttime = 0;

			/// <summary>
			/// Copied from the cargo info. State 3 never reaches here, because addRobNPC drops it.
			/// </summary>
			public int state = 0;
		}
	}
}
