/*
 * Builds, starts, stops and tears down the AI components that drive battle fighters and city
 * characters, and tracks which AIs may run. createAI and createCityAI clear the fighter's AI
 * script and pick a component from the role type and subtype through createRealAI or
 * createRealCityAI. The chosen component is reused if the visual GameObject already has one, then
 * registered on the fighter and started. A global stop flag and a per-uid stop set are changed by
 * the switchAI overloads, clearAI and doResetController and read through aiAvailable; doInitialize
 * must run first because it allocates the set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class AIApplicationController : IApplicationController, IAIApplicationController
	{
		/// <summary>
		/// When true, aiAvailable returns false for every uid, whatever the per-uid set holds.
		/// </summary>
		private bool m_aiAllNeedStop = false;
		/// <summary>
		/// Uids whose AI is switched off; only whether a key is present is read, and the stored
		/// value is always false. It stays null until doInitialize, so every method that touches it
		/// needs that call first.
		/// </summary>
		Dictionary<int, bool> m_aiStopMap = null;
		
		public AIApplicationController()
		{
		}

		//对象初始化必须实现的方法
		public bool doInitialize()
		{
			m_aiStopMap = new Dictionary<int, bool>();
			
			return true;
			
		}
		/// <summary>
		/// 根据临时集合的某对象，创建ai
		/// </summary>
		public IAIBase createAI(IFightPlayer fightPlayer)
		{
			//先保证ai物体是全新的
			fightPlayer.setAIScript(null);

			// The AI script was cleared just above, so each early null return here and below
			// leaves the fighter with no AI at all.
			if (fightPlayer.getPlayerSprite() == null)
			{
				return null;
			}

			GameObject go = fightPlayer.getPlayerSprite().getVisualObject();
			if (go == null)
			{
				return null;
			}

			int aiId = fightPlayer.getPlayerData().getAIid();

			//根据type和subtype创建ai
			IAIBase ai = createRealAI (fightPlayer, aiId);
			if (ai == null)
			{
				return null;
			}

			((MonoBehaviour)ai).enabled = true;

			// The component is enabled and registered on the fighter before StartAI, so the
			// fighter already refers to it when it starts.
			fightPlayer.setAIScript(ai);

			ai.StartAI();
			
			return ai;
		}
		
		/// <summary>
		/// Same flow as createAI but for city scenes, keyed on the player's role type, subtype and
		/// the follow flag. The chosen component is not explicitly enabled, and only CityAI and
		/// CityFollowAI are given the player.
		/// </summary>
		public IAIBase createCityAI(IPlayer player, bool follow = false)
		{
			//先保证ai物体是全新的
			player.getFighter().setAIScript(null);

			GameObject go = player.getVisualObject();
			if (go == null)
			{
				return null;
			}

			//根据type和subtype创建ai
			IAIBase ai = createRealCityAI(go, player.getRoleData().getType(), player.getRoleData().getSubType(), follow);
			if (ai == null)
			{
				return null;
			}


			//cityai的setplayer
			if (ai is CityAI)
			{
				(ai as CityAI).setPlayer(player);
			}
			else if (ai is CityFollowAI)
			{
				(ai as CityFollowAI).setPlayer(player);
			}

			player.getFighter().setAIScript(ai);

			ai.StartAI();
			
			return ai;
		}
		
		/// <summary>
		/// Players get PlayerAttackAI, monster pets and skill pets get AIPet bound to this fighter,
		/// bosses get BossAI1, SUBTYPE_CALL1 gets LittleSummonAI and other monsters get
		/// LittleMonsterAITemplate. Each is reused from the GameObject if present, otherwise added,
		/// and is handed the battle controller's random serial.
		/// </summary>
		protected IAIBase createRealAI(IFightPlayer player, int aiId)
		{
			// Non-player roles whose sprite reports needAI false get no AI; players pass this
			// check whatever needAI says.
			if (player.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER && player.getPlayerSprite().needAI() == false)
			{
				return null;
			}
		
			GameObject ptObject = player.getPlayerSprite().getVisualObject();

			//根据type和subtype创建ai
			AIRandomSerial ai = null;

			//player类型
			if (player.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
			{
				ai = ptObject.GetComponent<PlayerAttackAI>();
				
				if (ai == null)
				{
					ai = ptObject.AddComponent<PlayerAttackAI>();
				}

				ai.SetRandomSerial(ApplicationControllerCenter.getInstance().battleApplicationController().getRandomSerial());
			}
			//非player类型
			else
			{
				//consider the npc pet
				if (player.getPlayerData().getType()==RoleData.RoleType.TYPE_MONSTER 
				     && (player.getPlayerData().getSubType()==CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET 
				    ||player.getPlayerData().getSubType()==CopyItemConfig.ItemSubType.SUBTYPE_SKILLPET))
				{			
					ai = ptObject.GetComponent<AIPet>();
					if (ai == null)
					{
						ai = ptObject.AddComponent<AIPet>();
					}

					(ai as AIPet).SetSelfFighter(player);
					(ai as AIPet).m_init_self = false;
					ai.SetRandomSerial(ApplicationControllerCenter.getInstance().battleApplicationController().getRandomSerial());
				}
				else
				{
				//怪物类型
				if (player.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
				{
					// These monster subtypes never get an AI; for example a trap returns null
					// here, and createAI then returns null too.
					if (player.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.SUBTYPE_PLANT 
						|| player.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_TRAP
						|| player.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.SUBTYPE_CALL
						|| player.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.SUBTYPE_TEAMID
						|| player.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.SUBTYPE_WORLD_PET)
					{
						return null;
					}
					else if (player.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
					{
						ai = ptObject.GetComponent<BossAI1>();

						if (ai == null)
						{
							ai = ptObject.AddComponent<BossAI1>();
						}

						ai.SetRandomSerial(ApplicationControllerCenter.getInstance().battleApplicationController().getRandomSerial());
					}
					else if (player.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.SUBTYPE_CALL1)
					{
						ai = ptObject.GetComponent<LittleSummonAI>();

						if (ai == null)
						{
							ai = ptObject.AddComponent<LittleSummonAI>();
						}

						ai.SetRandomSerial(ApplicationControllerCenter.getInstance().battleApplicationController().getRandomSerial());
					}
					else
					{
						ai = ptObject.GetComponent<LittleMonsterAITemplate>();
						
						if (ai == null)
						{
							ai = ptObject.AddComponent<LittleMonsterAITemplate>();
						}
						
						ai.SetRandomSerial(ApplicationControllerCenter.getInstance().battleApplicationController().getRandomSerial());
					}
				}
				else
				{
					// Roles that are neither player nor monster only use an AIBase already on the
					// object. None is added, so with no such component the result is null.
					ai = ptObject.GetComponent<AIBase>();
					
					if (ai != null)
					{
						ai.SetRandomSerial(ApplicationControllerCenter.getInstance().battleApplicationController().getRandomSerial());
					}
				}		 
				}
			}

			return ai;
		}

		/// <summary>
		/// Players always get null. For example, an NPC with neither CityNPCAI nor CityFollowAI
		/// gets null when follow is false, and a newly added CityFollowAI when follow is true.
		/// Monsters outside the pet subtypes, and any other role type, fall through to an existing
		/// CityAI or null.
		/// </summary>
		protected IAIBase createRealCityAI(GameObject go, RoleData.RoleType type, CopyItemConfig.ItemSubType subType, bool follow = false)
		{
			//玩家类型
			if (type == RoleData.RoleType.TYPE_PLAYER)
			{
				return null;
			}

			//npc类型
			if (type == RoleData.RoleType.TYPE_NPC)
			{
				IAIBase ai = go.GetComponent<CityNPCAI>();
				if (ai == null)
				{
					ai = go.GetComponent<CityFollowAI>();
				}
				
				if (ai == null && follow == true)
				{
					ai = go.AddComponent<CityFollowAI>();
				}

				return ai;
			}

			//怪物类型
			if (type == RoleData.RoleType.TYPE_MONSTER)
			{
				if (subType == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET || subType == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_LINGSHOU || subType == CopyItemConfig.ItemSubType.SUBTYPE_SKILLPET)
				{
					CityPetAI ai = go.GetComponent<CityPetAI>();
					if (ai == null)
					{
						ai = go.AddComponent<CityPetAI>();
					}
					
					return ai;
				}
			}

			CityAI cityAI = go.GetComponent<CityAI>();
			return cityAI;
		}

		/// <summary>
		/// Stops and resets the AI but keeps the component on the object and the fighter's
		/// reference to it; a later createAI clears the reference and reuses the same component
		/// through GetComponent.
		/// </summary>
		public void destroyAI(IFightPlayer fightPlayer)
		{
			IAIBase ai = fightPlayer.getAIScript();

			if (ai == null)
			{
				return;	
			}

			//关闭AI更新
			ai.StopAI ();
			
			//属性重置
			ai.ResetAI();
		}

		/// <summary>
		/// A CityAI is destroyed through UIWrapperHelper, a CityFollowAI is only stopped, and any
		/// other AI is left as it is. The fighter's AI script reference is not cleared in any of
		/// these cases.
		/// </summary>
		public void destroyCityAI(IPlayer player)
		{
			IAIBase ai = player.getFighter().getAIScript();
			if (ai == null)
			{
				return;
			}

			CityAI cityAI = ai as CityAI;
			CityFollowAI followAI = ai as CityFollowAI;
			if (cityAI != null)
			{
				global::UIWrapperHelper.instance.destroy(cityAI, false, true);
				cityAI = null;
			}
			else if (followAI != null)
			{
				followAI.StopAI();
			}
		}

		/// <summary>
		/// 全局戒指AI
		/// </summary>
		public void switchAI()
		{
			m_aiAllNeedStop = !m_aiAllNeedStop;
		}
		
		/// <summary>
		/// onOff true clears the global stop flag so AIs may run; false stops every uid at once.
		/// </summary>
		public void switchAI(bool onOff)
		{
			m_aiAllNeedStop = !onOff;
		}
		
		/// <summary>
		/// Off adds the uid to the stop set and on removes it; repeating a call with the same value
		/// changes nothing. For example, switchAI(7, false) makes aiAvailable(7) false until
		/// switchAI(7, true).
		/// </summary>
		public void switchAI(int uid, bool onOff)
		{
			if (!onOff)
			{
				if(!m_aiStopMap.ContainsKey(uid))
				{
					m_aiStopMap.Add(uid, false);
				}
			}
			else
			{
				if(m_aiStopMap.ContainsKey(uid))
				{
					m_aiStopMap.Remove(uid);
				}
			}
		}
		
		/// <summary>
		/// 改变主角ai状态（pk 闲聊模式使用）
		/// </summary>
		/// <param name="onOff"> A <see cref="System.Boolean"/> true 为开启，false 为关闭</param>
		/// <param name="pk"> A <see cref="System.Boolean"/> true 战斗，false 闲聊等非战斗模式 目前只对主角ai有作用</param>
		/// <param name="clear"> A <see cref="System.Boolean"/> false 清除所有在怪体上标记</param>
		public void switchHostAI (bool onOff, bool pk =false, bool clear = false)
		{
			// Only the local player is handled, and nothing happens if there is none. Turning on
			// destroys a registered PlayerAttackAI that is not a HostAI, then reuses or adds a
			// HostAI, gives it the random serial, registers it and starts it. Turning off stops
			// the registered PlayerAttackAI, or one found on the visual object, and calls clear on
			// it when clear is true.
			IPlayer player = (IPlayer)ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			if (player != null )
			{
					PlayerAttackAI ai = player.getFighter().getAIScript() as PlayerAttackAI;
					
					if (onOff)
					{
						if (ai != null && !(ai is HostAI))
						{
							UnityEngine.Object.DestroyImmediate(ai);
							ai = null;
						}
						
						if (ai == null)
						{
							ai = player.getVisualObject().GetComponent<HostAI> ();
							
							if (ai == null)
							{
								ai = player.getVisualObject().AddComponent<HostAI>();
							}						
						}
						
						ai.SetRandomSerial(ApplicationControllerCenter.getInstance().battleApplicationController().getRandomSerial());
					
						player.getFighter().setAIScript(ai);
						ai.StartAI();
					}
					else
					{
						if (ai == null && player.getVisualObject() != null)
						{
							ai = player.getVisualObject().GetComponent<PlayerAttackAI>();
						}
						
						if (ai!=null)
						{
							ai.StopAI();

							if (clear)
							{
								ai.clear();
							}
						}
					}
			}
		}
		
		
		/// <summary>
		/// Starts or stops whatever AI the fighter already holds; a null player, or a fighter with
		/// no AI, is a no-op.
		/// </summary>
		public void switchCityAI(IPlayer player, bool onOff)
		{
			if (player == null)
			{
				return;
			}
			
			IAIBase ai = player.getFighter().getAIScript();

			if(ai!=null)
			{
				if (onOff)
				{
					ai.StartAI ();
				}
				else
				{
					ai.StopAI();
				}
			}
		}
				
		/// <summary>
		/// The global flag is checked before the per-uid set, so a global stop overrides any
		/// individual setting.
		/// </summary>
		public bool aiAvailable(int uid)
		{
			if(m_aiAllNeedStop == true)
			{
				return false;
			}
			
			if(m_aiStopMap.ContainsKey(uid))
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Stops all AIs globally and forgets every per-uid mark, so after switchAI(true) every uid
		/// is available again.
		/// </summary>
		public void clearAI()
		{
			m_aiAllNeedStop = true;
			m_aiStopMap.Clear();
		}
		
		//对象重置必须实现的方法
		public void doResetController()
		{
			// Returns to the startup state: AIs enabled and no uid stopped.
			m_aiAllNeedStop = false;
			m_aiStopMap.Clear();
		}
	}
}
