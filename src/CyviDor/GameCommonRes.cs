/*
 * A scene component that holds shared assets and audio ids assigned in the inspector, and exposes
 * itself through a static instance set in Awake. Some prefabs are loaded lazily through the
 * application load controller and cached the first time they are accessed. Prompt objects are
 * pooled per integer index. getPrompt loads the prefab "prompt_N" once, then hands out a recycled
 * object if one is available or clones a new one. recyclePrompt detaches an object and returns it
 * to that index's pool. clearPromptCache forgets the pooled objects while keeping the loaded
 * prefabs.
 */
using System;
using System.Collections.Generic;

using CyviDor;

using UnityEngine;

namespace CyviDor
{
	public class GameCommonRes : MonoBehaviour
	{
		public Material material_magicDot;
		public Shader shader_blur;
		
		public GameObject model_guideArrow;
		public GameObject model_roleDummy;
		
		public UIFont font_msyh;
		public UIAtlas atlas_common0;
		
		public int audioId_bgmLogin;
		public int audioId_bgmCreateRole;
		public int audioId_bgmCreateSelectRole;
		public int audioId_bgmVictorCommon;
		public int audioId_bgmVictorBoss;
		public int audioId_bgmLose;
		
		/// <summary>
		/// These string ids are hidden from the inspector, so they are not edited there and start
		/// as empty strings.
		/// </summary>
		[HideInInspector]
		public string audioId_effMonsterDie = string.Empty;
		
		[HideInInspector]
		public string audioId_uiEnterBattle = string.Empty;
		/**
		 * 通用NPC交互的对话语音。
		 */
		[HideInInspector]
		public string audioId_uiDefaultTalk = string.Empty;
		[HideInInspector]
		public string audioId_uiNumber = string.Empty;
		[HideInInspector]
		public string audioId_uiCoinDrop = string.Empty;
		[HideInInspector]
		public string audioId_uiCoinGet = string.Empty;
		[HideInInspector]
		public string audioId_uiAcceptTask = string.Empty;
		[HideInInspector]
		public string audioId_uiCompleteTask = string.Empty;
		[HideInInspector]
		public string audioId_uiCommitTask = string.Empty;
		[HideInInspector]
		public string audioId_uiNewTask = string.Empty;
		[HideInInspector]
		public string audioId_uiEquip = string.Empty;
		[HideInInspector]
		public string audioId_uiCreateRole = string.Empty;
		[HideInInspector]
		public string audioId_uiDeleteRole = string.Empty;
		[HideInInspector]
		public string audioId_uiCreateSelect = string.Empty;
		[HideInInspector]
		public string audioId_uiCreateClick = string.Empty;
		[HideInInspector]
		public string audioId_uiEnterCampus = string.Empty;
		[HideInInspector]
		public string audioId_uiEnterJJC = string.Empty;
		[HideInInspector]
		public string audioId_uiEnterDoctorX = string.Empty;
		[HideInInspector]
		public string audioId_uiBtnClose = string.Empty;
		[HideInInspector]
		public string audioId_uiBtnOk = string.Empty;
		[HideInInspector]
		public string audioId_uiBtnCancel = string.Empty;
		[HideInInspector]
		public string audioId_uiBtnSystemEntry = string.Empty;
		[HideInInspector]
		public string audioId_uiBtnFunctionChange = string.Empty;
		[HideInInspector]
		public string audioId_uiTabChange = string.Empty;
		[HideInInspector]
		public string audioId_uiItemSelect = string.Empty;
		[HideInInspector]
		public string audioId_uiTips = string.Empty;
		[HideInInspector]
		public string audioId_uiWeaponBuffSelect = string.Empty;

		// 实际是跟随怒气值变化
		public Texture2D m_tRoleAngryMaskTexture;
		// 实际是怒气光效特征图
		public Texture2D m_tRoleAngryLightTexture;
		public Shader m_sAngryShader;
		public Shader m_sTransparentAngryShader;
		
	    [HideInInspector]
	    public string audioId_effectMagicMove = string.Empty;
		[HideInInspector]
		public string audioId_effectOpenBox = string.Empty;
		[HideInInspector]
		public string audioId_effectOpenBoxAward = string.Empty;
		[HideInInspector]
		public string audioId_effectFallingDown = string.Empty;
		
		private string icon_task = "icon_taskEntry";
		
		public GameCommonRes () {
		}
		
		/// <summary>
		/// The instance stays null until some GameCommonRes runs Awake, and each later Awake
		/// replaces it with the newest component.
		/// </summary>
		private static GameCommonRes m_instance = null;
		public static GameCommonRes instance {
			get {
				return m_instance;
			}
		}
		
	    void Awake()
	    {
			m_instance = this;
	    }
		
		private GameObject m_prefab_dayCopyTrail;
		public GameObject prefab_dayCopyTrail {
			get {
				// The null check runs on every access. A failed load, or a destroyed Unity object
				// that compares equal to null, makes the next access try to load again.
				if (m_prefab_dayCopyTrail == null) {
					string path = ResourcePath.getUIPath ("daycopy_gain_trail");
					m_prefab_dayCopyTrail = ApplicationControllerCenter.getInstance ().loadApplicationController ().startLoadNow<GameObject> (LoadApplicationController.LoadAssetType.GameObject, path, path, false, false, true);
				}

				return m_prefab_dayCopyTrail;
			}
		}

		private BattleDropDataBag m_dropDataBag;
		public BattleDropDataBag dropDataBag {
			get {
				if (m_dropDataBag == null) {
					string path = ResourcePath.getUIPath ("DropDataBag");
					// The loaded object is moved under this component and reset to local origin
					// and unit scale before its BattleDropDataBag is cached. If the load fails, or
					// the object has no such component, the field stays null and a later access
					// retries the load.
					GameObject objectData = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, path, path, true, false, false);
					if (objectData != null) {
						objectData.transform.parent = this.transform;
						objectData.transform.localPosition = Vector3.zero;
						objectData.transform.localScale = Vector3.one;

						m_dropDataBag = objectData.GetComponent<BattleDropDataBag> ();
					}
				}

				return m_dropDataBag;
			}
		}

		/// <summary>
		/// A negative index returns null. Otherwise the prefab list is padded with nulls up to the
		/// index so the list can be indexed directly. For example, index 2 on an empty list adds
		/// three nulls, and slot 2 is then loaded from "prompt_3".
		/// </summary>
		public SceneObject getPrompt(int index, GameObject parent = null) {
			if (index < 0) {
				return null;
			}

			while (index >= m_promptPrefabs.Count) {
				m_promptPrefabs.Add(null);
			}

			if (m_promptPrefabs[index] == null) {
				// The path name is one-based: index 0 loads "prompt_1".
				string path = ResourcePath.getUIPath ("prompt_" + (index + 1));
				GameObject objectData = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, path, path, false, false, true);
				// If the load fails, the slot stays null, so a later call for the same index tries
				// again.
				if (objectData == null) {
					return null;
				}
				
				m_promptPrefabs[index] = objectData;
			}

			SceneObject clonedObj = null;
			// Pooled objects are taken from the front of the list. Entries that compare to null,
			// such as destroyed objects, are discarded until a live one is found or the list runs
			// out.
			if (m_cachedPromptMap.ContainsKey(index) && m_cachedPromptMap[index].Count > 0) {
				clonedObj = m_cachedPromptMap[index][0];
				m_cachedPromptMap[index].RemoveAt(0);
				
				while (clonedObj == null && m_cachedPromptMap[index].Count > 0) {
					clonedObj = m_cachedPromptMap[index][0];
					m_cachedPromptMap[index].RemoveAt(0);
				}
				
				// A pooled object is reparented only when a parent is given; without one it stays
				// detached as recyclePrompt left it. If every pooled entry was destroyed this
				// falls through to cloning a new one.
				if (clonedObj != null && parent != null) {
					clonedObj.transform.parent = parent.transform;
					clonedObj.transform.position = Vector3.zero;
					clonedObj.transform.localScale = Vector3.one;
				}
				if (clonedObj != null) {
					return clonedObj;
				}
			}
			
			// This is the clone path, used when the index has no pool or no live pooled object.
			// The new object is created under the given parent, and its world position is then set
			// to zero and its scale to one.
			GameObject cloned = UIWrapperHelper.instance.clone(m_promptPrefabs[index], parent);
			clonedObj = cloned.GetComponent<SceneObject>();
			clonedObj.transform.position = Vector3.zero;
			clonedObj.transform.localScale = Vector3.one;
			return clonedObj;
		}
		
		/// <summary>
		/// Detaches the object and adds it to the index's pool, creating the list on first use. An
		/// object already in the pool is not added again, so it cannot be handed out twice. The
		/// object is neither deactivated nor checked for null here.
		/// </summary>
		public void recyclePrompt(int index, SceneObject go) {
			go.transform.parent = null;
			if (!m_cachedPromptMap.ContainsKey(index)) {
				m_cachedPromptMap.Add(index, new List<SceneObject>());
				m_cachedPromptMap[index].Add(go);
			} else if (!m_cachedPromptMap[index].Contains(go)) {
				m_cachedPromptMap[index].Add(go);
			}
		}
		
		/// <summary>
		/// Drops only the pool's references; the objects themselves are not destroyed here. The
		/// loaded prefabs in m_promptPrefabs remain cached.
		/// </summary>
		public void clearPromptCache() {
			m_cachedPromptMap.Clear();
		}
		
		/// <summary>
		/// m_promptPrefabs holds the loaded prefab at each prompt index, with null meaning not
		/// loaded yet. m_cachedPromptMap holds the recycled instances for each index.
		/// </summary>
		private List<GameObject> m_promptPrefabs = new List<GameObject>();
		private Dictionary<int, List<SceneObject>> m_cachedPromptMap = new Dictionary<int, List<SceneObject>>();

	    public enum IconType
	    {
	        None = 0,
	        Task = 1,
	        Custom = 2,
	    }
	    /// <summary>
	    /// Only IconType.Task changes the sprite, setting the common atlas and the task icon name
	    /// and returning true. None and Custom return false and leave the sprite untouched. The
	    /// atlas is read from the static instance, not from this component.
	    /// </summary>
	    public bool setIcon(IconType iconType, UISpriteWrapper iconSpt)
	    {
	        if (iconType == IconType.Task)
	        {
	            iconSpt.atlas = instance.atlas_common0;
	            iconSpt.spriteName = icon_task;
	            return true;
	        }
	        return false;
	    }
	}
}
