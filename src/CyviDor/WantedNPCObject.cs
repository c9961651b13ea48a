/*
 * Turns a role model, loaded from a role config id, into a moving wanted NPC under this scene
 * object, and shows, hides, or drives it by wanted-task state. initWantedRole loads the model once
 * and reparents it here. It also moves the warning sprite and the trigger areas onto the model.
 * initWantedPlayer then wraps the model in an IPlayer registered with the timer controller; it
 * reads m_wantedRole.uniqueID, so the role must be loaded first. setWantedNpcData decides
 * visibility and starts or stops the AI. The header methods set m_runAwayNow, which stops Update
 * from toggling the warning sprite.
 */
using LitJson;
using UnityEngine;

using System;

using com.bridano.v2.quest;

namespace CyviDor
{
	public class WantedNPCObject : SceneNPCObject
	{
		//-***********临时写法SpriteNPC 用WantedNPC************-//
		public int							m_wantedRoleId;
		/// <summary>
		/// When set, initWantedRole copies the next three values onto the role's
		/// CharacterController.
		/// </summary>
		public bool							m_customCollider;
		public Vector3						m_customColliderCenter = Vector3.zero;
		public float						m_custsomColliderRadius;
		public float						m_custsomColliderHeight;

		/// <summary>
		/// When set, initWantedRole passes m_customHideDistance to setCustomHideDistance, with
		/// positive infinity as the first argument, and copies the projector distance onto the
		/// role.
		/// </summary>
		public bool							m_customHide;
		public float						m_customHideDistance;
		public float						m_customProjectHideDistance;

		public CityAIBehaviorPool			m_wantedAi;
		public RoleSpriteConfig				m_wantedRole;
		public MeshUIWrapper				m_wantedWarningSp;
		public SceneTriggerArea				m_wantedTriggerArea;

		/// <summary>
		/// Cleared at the start of every setWantedNpcData call, and set only when a wanted task is
		/// found for the copy bag's first copy.
		/// </summary>
		private bool						m_isTaskDoing = false;
		/// <summary>
		/// While true, Update leaves the warning sprite alone, so setRunAwayHeader's hide is not
		/// undone each frame.
		/// </summary>
		private bool						m_runAwayNow = false;

		/// <summary>
		/// Found or created lazily by initWantedPlayer, then reused; onDestroyInner destroys it
		/// only when m_wantedRoleId is positive.
		/// </summary>
		private IPlayer						m_wantedPlayer;

		//-******************************************-//

		override protected void onAwakeInner()
		{
			base.onAwakeInner();

			//临时替代脚本获取行为信息
			if (m_wantedAi == null)
			{
				m_wantedAi = this.GetComponent<CityAIBehaviorPool>();
			}
			
			if (m_wantedAi != null)
			{
				// Every RunAway behavior in the pool posts start and end notifications carrying
				// this object, so listeners can tell which wanted NPC started or stopped fleeing.
				for (int i = 0, icnt = m_wantedAi.behaviors.Count; i < icnt; ++i)
				{
					if (m_wantedAi.behaviors[i].type == CityAIBehavior.BehaviorType.RunAway)
					{
						m_wantedAi.behaviors[i].behaviorStartNotification = "WANTED_NPC_RUNAWAY_START";
						m_wantedAi.behaviors[i].behaviorStartParamType = CityAIBehavior.BehaviorEndParamType.Object;
						m_wantedAi.behaviors[i].behaviorStartParamObject = this;
						m_wantedAi.behaviors[i].behaviorEndNotification = "WANTED_NPC_RUNAWAY_END";
						m_wantedAi.behaviors[i].behaviorEndParamType = CityAIBehavior.BehaviorEndParamType.Object;
						m_wantedAi.behaviors[i].behaviorEndParamObject = this;
					}
				}
			}
		}

		override protected void onDestroyInner()
		{
			// The sprite may have been reparented under the role model, so it is disposed
			// explicitly before the references are dropped.
			UIWrapperHelper.instance.dispose(m_wantedWarningSp, false, true);
			m_wantedWarningSp = null;
			m_wantedAi = null;
			m_wantedRole = null;
			// Same id condition initWantedPlayer uses before creating a player, so only a player
			// this object may have created is removed and destroyed.
			if (m_wantedPlayer  != null 
			    &&(m_wantedRoleId > 0))
			{
				ApplicationControllerCenter.getInstance().timerController.removePlayer(m_wantedPlayer);
				ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_wantedPlayer);
			}
			m_wantedPlayer = null;
			base.onDestroyInner();
		}

		override protected void Update()
		{
			base.Update();
			if (m_wantedRole != null)
			{
				// The warning sprite follows the role's distance-hide flag each frame, except
				// while running away.
				if (!m_wantedRole.bHideInDistance)
				{
					// 显示
					if (m_runAwayNow)
					{
						
					}
					else if (m_wantedWarningSp != null)
					{
						m_wantedWarningSp.show();
					}
				}
				else
				{
					if (m_runAwayNow)
					{
						
					}
					else if (m_wantedWarningSp != null)
					{
						m_wantedWarningSp.hide();
					}
				}
			}
		}

		override protected void onShow()
		{
			base.onShow();
			// The role must be loaded first, because initWantedPlayer reads m_wantedRole.uniqueID.
			initWantedRole();
			if (m_wantedRole != null)
			{
				initWantedPlayer();
				if (m_wantedPlayer != null)
				{
					ApplicationControllerCenter.getInstance().timerController.addPlayer(m_wantedPlayer);
					m_wantedPlayer.show();
				}
			}
		}

		override protected void onHide()
		{
			base.onHide();
			if (m_wantedRole != null)
			{
				// Unlike the other callers, onHide does not call initWantedRole, so it does
				// nothing until the role has been loaded elsewhere.
				initWantedPlayer();
				if (m_wantedPlayer != null)
				{
					ApplicationControllerCenter.getInstance().timerController.removePlayer(m_wantedPlayer);
					m_wantedPlayer.hide();
				}
			}
		}

		public void setCommonHeader()
		{
			m_runAwayNow = false;
			if (m_wantedWarningSp != null)
			{
				m_wantedWarningSp.show();
			}
			showPrompt(6, true, this);
		}

		public void setRunAwayHeader()
		{
			m_runAwayNow = true;
			if (m_wantedWarningSp != null)
			{
				m_wantedWarningSp.hide();
			}
			showPrompt(3, true, this);
		}

		public void setWantedNpcData()
		{
			m_runAwayNow = false;
			m_isTaskDoing = false;
			// An early return here leaves both flags false and does not change visibility or the
			// AI.
			NPCConfigData			npcConfig = ConfigDataManagerCenter.getInstance().getData(8, getNPCID()) as NPCConfigData;
			if (npcConfig == null)
			{
				return;
			}
			
			CopyBagConfigData		copyBagData = ConfigDataManagerCenter.getInstance().getData(17, npcConfig.getCopyBagID()) as CopyBagConfigData;
			if (copyBagData == null)
			{
				return;
			}
			
			int copyState = AppCC.instance.taskController.getWantedCopySpotState(copyBagData.getID());
			// Any other state stops the AI and hides the NPC; state 2 shows it but can still hide
			// it again below when no wanted task exists.
			if (copyState == 2) // npc显示
			{
				this.show();
				int firstCopyId = copyBagData.getFirstCopyID();
				WantedTaskTarget wantedTask = AppCC.instance.taskController.getWantedTaskBy(firstCopyId);
				if (wantedTask == null)
				{
					this.stopNpcAI();
					this.hide();
				}
				else
				{
					this.show();
					TaskConfigData taskConfig = ConfigDataManagerCenter.getInstance().getData(53, wantedTask.taskid) as TaskConfigData;
					
					// 可以接取玩家通缉任务, 显示npc
					int wantedRank = taskConfig.getWantedRank();
					// Set before setCommonHeader and startNpcAI, so isTaskDoing reports true as
					// soon as the AI runs.
					m_isTaskDoing = true;
					this.setCommonHeader();
					this.startNpcAI();
				}
			}
			else // npc隐藏
			{
				this.stopNpcAI();
				this.hide();
			}
		}

		public void startNpcAI()
		{
			initWantedRole();
			if (m_wantedRole == null)
			{
				return;
			}
			if (m_wantedAi == null)
			{
				return;
			}
			initWantedPlayer();
			if (m_wantedPlayer != null)
			{
				// Reuses a CityNPCAI already on the visual object or adds one, then binds this
				// object's behavior pool and player before starting it.
				CityNPCAI ai = m_wantedPlayer.getVisualObject().GetComponent<CityNPCAI>();
				if (ai == null)
				{
					ai = m_wantedPlayer.getVisualObject().AddComponent<CityNPCAI>();
				}
				ai.behaviorPool = m_wantedAi;
				ai.setPlayer(m_wantedPlayer);
				ai.StartAI();
			}
		}
		
		public void stopNpcAI()
		{
			// Does not load the role, so stopping an NPC whose model never loaded does nothing.
			if (m_wantedRole == null)
			{
				return;
			}
			initWantedPlayer();
			if (m_wantedPlayer != null)
			{
				ApplicationControllerCenter.getInstance().aiApplicationController().switchCityAI(m_wantedPlayer, false);
				m_wantedPlayer.getFighter().stopMove();
			}
		}

		public bool isTaskDoing()
		{
			return m_isTaskDoing;
		}

		public void resetPlayerPosition()
		{
			initWantedRole();
			if (m_wantedRole == null)
			{
				return;
			}
			initWantedPlayer();
			if (m_wantedPlayer != null)
			{
				// Makes the player's initial position this object's current position.
				m_wantedPlayer.setInitPosition3(getPosition());
			}
		}

		protected void initWantedRole()
		{
			if (m_wantedRole == null)
			{
				if ((m_wantedRoleId > 0))
				{
					RoleConfigData cof = ConfigDataManagerCenter.getInstance().getData(2, m_wantedRoleId) as RoleConfigData;
					if (cof != null)
					{
						// The model is loaded synchronously; if the load or the RoleSpriteConfig
						// lookup fails, m_wantedRole stays null and a later call retries.
						GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getModelPath(cof.getModelID()), cof.getModelID().ToString(), true);
						if (go != null)
						{
							m_wantedRole = go.GetComponent<RoleSpriteConfig>();
						}
						
						if (m_wantedRole != null)
						{
							// The role's own AI is turned off and any AIBase destroyed, so only
							// the CityNPCAI added in startNpcAI moves it.
							m_wantedRole.needAI = false;
							m_wantedRole.igoreGround = true;
							AIBase ab = m_wantedRole.gameObject.GetComponent<AIBase>();
							if (ab != null)
							{
								UIWrapperHelper.instance.destroy(ab, false);
								ab = null;
							}

							// Prompts shown through showPrompt follow the moving role instead of
							// this static object.
							promptRole = m_wantedRole;
							promptMovable = true;
							//custom collider
							if (m_customCollider)
							{
								CharacterController cc = m_wantedRole.getCharacterController();
								if (cc == null)
								{
									cc = m_wantedRole.GetComponent<CharacterController>();
								}
								if (cc != null)
								{
									cc.center = m_customColliderCenter;
									cc.radius = m_custsomColliderRadius;
									cc.height = m_custsomColliderHeight;
								}
							}
							if (m_customHide)
							{
								m_wantedRole.setCustomHideDistance(float.PositiveInfinity, m_customHideDistance);
								m_wantedRole.m_fProjectorDistance = m_customProjectHideDistance;
							}

							m_wantedRole.transform.parent = this.transform;
							m_wantedRole.transform.localPosition = Vector3.zero;
							// A negative id keyed on the config id; for example, configID 1005
							// gives -1005, which initWantedPlayer uses to find an NPC already
							// registered for this model.
							m_wantedRole.uniqueID = -m_wantedRole.configID;
							Vector3 bubblePosition = Vector3.zero;
							// Each attached object is reparented with its world position saved and
							// restored, so it stays in place and then moves with the role.
							if (m_wantedWarningSp != null)
							{
								bubblePosition = m_wantedWarningSp.transform.position;
								m_wantedWarningSp.transform.parent = m_wantedRole.transform;
								m_wantedWarningSp.transform.position = bubblePosition;
							}
							m_wantedRole.npcArea = m_wantedTriggerArea;
							if (m_wantedTriggerArea != null)
							{
								bubblePosition = m_wantedTriggerArea.transform.position;
								m_wantedTriggerArea.transform.parent = m_wantedRole.transform;
								m_wantedTriggerArea.transform.position = bubblePosition;
								m_wantedTriggerArea.activeMovable();
							}
							if (enterArea != null)
							{
								bubblePosition = enterArea.transform.position;
								enterArea.transform.parent = m_wantedRole.transform;
								enterArea.transform.position = bubblePosition;
								enterArea.activeMovable();
							}
							// Skipped when it is the same object as enterArea, which is already
							// moved; the leave area is not given activeMovable.
							if ((leaveArea != null) && (leaveArea != enterArea))
							{
								bubblePosition = leaveArea.transform.position;
								leaveArea.transform.parent = m_wantedRole.transform;
								leaveArea.transform.position = bubblePosition;
							}
						}
					}
				}
			}
		}

		protected void initWantedPlayer()
		{
			if (m_wantedPlayer == null)
			{
				// Reuses an NPC already registered under the role's unique id before creating a
				// new one.
				m_wantedPlayer = ApplicationControllerCenter.getInstance().terrainApplicationController().getNPCByUID(m_wantedRole.uniqueID);
				if ((m_wantedPlayer == null) 
				    && (m_wantedRoleId > 0))
				{
					// Creates the player around the already-loaded model. It registers the player
					// with the timer controller and takes its current position as the initial
					// position.
					m_wantedPlayer = ApplicationControllerCenter.getInstance().playerApplicationController().createNpcWithGameobject(m_wantedRole.gameObject, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType());	
					m_wantedPlayer.setInCity();
					ApplicationControllerCenter.getInstance().timerController.addPlayer(m_wantedPlayer);
					m_wantedPlayer.setInitPosition3(m_wantedPlayer.getPosition3());
				}
			}
		}
	}
}
