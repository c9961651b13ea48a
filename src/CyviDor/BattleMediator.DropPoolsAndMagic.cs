/*
 * Handles the battle screen's pause and auto-fight toggles, secret-kill effect tweens, magic slot
 * clicks and the HP bottle, and keeps pooled objects for battle drops. A DropItemVO is turned into
 * a DropType by getDropType, and that DropType then drives every per-type lookup: config category,
 * template, collider size, number style, display count, colour and UI target. Three per-type pools
 * (m_dropCache, m_dropTrailCache, m_dropGainCache) are filled by the recycle methods and emptied
 * by the matching get methods. A get method clones a template only when its pool for that type is
 * empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.scene;
using CyviDor;
namespace CyviDor
{
	/// <summary>
	/// 战斗主界面
	/// </summary>
	public partial class BattleMediator : BaseNavigationApplicationViewMediator, IUITweenWrapperEventListener, 
	IPromptEventListener, IBattleApplicationControllerEventListener, IDayCopyPassConditionProcessorEventListener, 
		IRandomMonsterPassConditionProcessorEventListener, ISecretPassConditionProcessorEventListener, 
		ITimePassConditionProcessorEventListener, ITowerPassConditionProcessorEventListener, IUIButtonWrapperEventListener, 
		IUIToggleButtonWrapperEventListener, IGlobalTimerEventListener
	{
		/// <summary>
		/// 战斗UI状态
		/// </summary>
		public enum BattleUIState
		{
			None,
			BattleStart,
			BattleEndWin,
			BattleEndLose
		}
		
		/// <summary>
		/// Works out which toggle fired by comparing against the view's buttons. The pause toggle
		/// acts only on selection, while the auto-fight toggle handles both selection and
		/// deselection.
		/// </summary>
		public void onUIToggleButtonWrapperSelect(UIToggleImageButtonWrapper wrapper, bool selected)
		{
			if (wrapper.Equals(m_battleView.pauseButton))
			{
				//这里要判断战斗类型，团队副本不能暂时离开战场
				
				BattleStateDefine.BattleType type = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
				// Deselecting the pause toggle does nothing in this method.
				if (selected == true)
				{
					// In the four team battle types the AI, key control and battle clock keep
					// running. The quit prompt below is still shown.
					if (type ==BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
					   || type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE 
					   || type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG
					   || type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY
					   )
					{
						//do nothing
					}
					else
					{
						ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
						ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
						// In all other battle types, AI and key control are turned off before the
						// battle pauses. This mediator is passed as the prompt listener under the
						// "quitcopy" tag, so the prompt's answer comes back here.
						ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(-1);
					}
					
					// Default prompt text is common string 1480. The branches below may replace
					// it.
					string promptText = LanguageConfig.instance.getCommonString(1480);
					if (m_currentCopyConfig != null)
					{
						// War, star and sky tower copies add a newline and pass string 1479 as an
						// extra argument. They return early, so the GVG and activity overrides
						// below never apply to them.
						if ((m_currentCopyConfig.getCopyType() == (int)CopyConfigData.COPY_TYPE_WAR) 
							|| (m_currentCopyConfig.getCopyType() == (int)CopyConfigData.COPY_TYPE_STAR) 
							|| (m_currentCopyConfig.getCopyType() == (int)CopyConfigData.COPY_TYPE_SKY_TOWER))
						{
							promptText = StringUtils.combine(promptText, "\n");
							ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(promptText, LanguageConfig.instance.getCommonString(1479), string.Empty, "quitcopy", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
							return;
						}
					}
					
					if (m_currentCopyConfig != null)
					{
						// Team GVG copies switch the text to string 2003 and team activity copies
						// to string 2078. Every other copy keeps string 1480.
						if (m_currentCopyConfig.getCopyType() == (int)CopyDefine.COPY_TYPE_TEAM_GVG)
						{
							promptText = LanguageConfig.instance.getCommonString(2003);
						}
						else if (m_currentCopyConfig.getCopyType() == (int)CopyConfigData.COPY_TYPE_TEAM_ACTIVITY)
						{
							promptText = LanguageConfig.instance.getCommonString(2078);
						}
					}
					
					
					
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(promptText, string.Empty, "quitcopy", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
				}
			}
			else if (m_battleView.autoFightButton != null && wrapper.Equals(m_battleView.autoFightButton))
			{
				// While battle UIs are locked, the toggle change is dropped and no AI is switched.
				// The toggle's own visual state is not reverted here.
				if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_UIS))
				{
					return;
				}
				// True in any scene that is not a city. It is passed as the second argument of
				// switchHostAI.
				bool result = (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() != BaseCopyConfigData.TYPE_CITY);
				// In sync-key mode the change is sent as input rather than applied through
				// switchHostAI. It takes one of three routes: relay server, sync host, or the
				// copy-type branch below.
				if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
				{
					// Server frame sync sends only an AIOn or AIOff input, with parameter 0, to
					// the relay. Nothing changes locally.
					if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
					{
						if (selected == true)
						{
							ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().syncPlayerInput(RelayServerAppDefine.PlayerInputType.AIOn, 0);
						}
						else
						{
							ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().syncPlayerInput(RelayServerAppDefine.PlayerInputType.AIOff, 0);
						}
						
						return;
					}
					// Builds a big-skill-flag move for the local player. param1 is 1 when selected
					// and 0 when deselected, and the move carries the fighter's random index and
					// the current frame count.
					EntityMove move = new EntityMove();
					
					move.entity_id = GameCommonInfo.MY_UID;
					move.move_type = EntityMove_MoveType.MOVE_TYPE_BIGSKILL_FLAG;
					
					if (selected == true)
					{
						move.param1 = 1;
					}
					else
					{
						move.param1 = 0;
					}
					
					move.random = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter().getPlayerDataMediator().getRandomIndex();
					move.framecount = GlobalTimer.frameCount;
					// In host mode the keycode is the key-down flag. Only the sync host sends the
					// move as SCENE_MOVE_PLAYER and stops here; other clients fall through to the
					// copy-type check, keeping that keycode.
					if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host)
					{
						move.keycode = EntityMove.BIGSKILL_FLAG_KEYCODE_KEYDOWN;
						if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
						{
							sendNotification("SCENE_MOVE_PLAYER", move);
							return ;
						}
					}
					else
					{
						// Non-host sync modes send keycode 0.
						move.keycode = 0;
					}
					
					int copyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
					// In copy type 22 the AI is created or destroyed directly on the local
					// fighter, and the move built above is not sent. Every other copy type
					// broadcasts the move as SYNC_PLAYER_MOVE.
					if (copyType == 22)
					{
						IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
						if (selected == true)
						{
							ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
						}
						else
						{
							ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(player.getFighter());
						}
					}
					else
					{
						sendNotification("SYNC_PLAYER_MOVE", move);
					}
					
					return;
				}
				
				// Outside sync mode, copy type 13 and team GVG also store the toggle in
				// CONTINUE_AUTO_FIGHT before the host AI is switched.
				if (m_currentCopyConfig != null)
				{
					if (m_currentCopyConfig.getCopyType() == 13
						|| m_currentCopyConfig.getCopyType() == (int)CopyDefine.COPY_TYPE_TEAM_GVG)
					{
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CONTINUE_AUTO_FIGHT, selected);
					}
				}
				
				ApplicationControllerCenter.getInstance().aiApplicationController().switchHostAI(selected, result, false);
			}
		}
		
		/// <summary>
		/// 秘籍特效完毕, 在动画播放完毕之前不发送命令.否则会造成特效未播放完就消失了.
		/// </summary>
		/// <param name='tween'>
		/// Tween.
		/// </param>
		public void onUITweenWrapperComplete(IUITweenWrapper tween)
		{
			// Only tweens whose parameter is a GameObject are handled; any other parameter is
			// ignored. The object moves from the busy secret-kill list to the free list, and the
			// Contains checks keep either list from holding it twice.
			GameObject item = tween.getParam() as GameObject;
			if (item != null)
			{
				ParameterData paramData = item.GetComponent<ParameterData>();
				// The special flag is read before setParam(null) clears it, so the value still
				// reaches playSecretPlusEffect below.
				bool isSpecial = paramData != null? paramData.getParamBool() : false;
				if (paramData != null)
				{
					paramData.setParam(null);
				}
				item.SetActive(false);
				if (m_busySecretKillEffects.Contains(item)) 
				{
					m_busySecretKillEffects.Remove(item);
				}
				if (!m_freeSecretKillEffects.Contains(item))
				{
					m_freeSecretKillEffects.Add(item);
				}
				// The `as` cast means this line requires m_currentPassProcessor to be a
				// SecretPassConditionProcessor whenever a secret-kill tween completes.
				playSecretPlusEffect((m_currentPassProcessor as SecretPassConditionProcessor).getSecretCopyProgress(), isSpecial);
				
			}
		}
		
		/// <summary>
		/// Custom items take priority over everything else. Battle props map by code: -3, -8 and
		/// -12 give the thrown HP, MP and SP, while 3, 8 and 12 give the pickup forms. Non-props
		/// map 9 to Coin and 20 to Point. Everything else falls back to Item, including battle
		/// props with other codes. Example: a battle prop with code -8 becomes ThrowMP, but a
		/// non-prop with code 3 becomes Item.
		/// </summary>
		protected BattleDropItem.DropType getDropType(DropItemVO vo)
		{
			if (vo.isCustomItem)
			{
				return BattleDropItem.DropType.ItemCustom;
			}
			
			if (vo.isBattleProp)
			{
				if (vo.dropType == -3)
				{
					return BattleDropItem.DropType.ThrowHP;
				}
				else if (vo.dropType == -8)
				{
					return BattleDropItem.DropType.ThrowMP;
				}
				else if (vo.dropType == -12)
				{
					return BattleDropItem.DropType.ThrowSP;
				}
				else if (vo.dropType == 3)
				{
					return BattleDropItem.DropType.HP;
				}
				else if (vo.dropType == 8)
				{
					return BattleDropItem.DropType.MP;
				}
				else if (vo.dropType == 12)
				{
					return BattleDropItem.DropType.SP;
				}
			}
			else
			{
				if (vo.dropType == 9)
				{
					return BattleDropItem.DropType.Coin;
				}
				else if (vo.dropType == 20)
				{
					return BattleDropItem.DropType.Point;
				}
			}
			return BattleDropItem.DropType.Item;
		}
		
		/// <summary>
		/// HP, MP and SP map to PickUp, ThrowHP and ThrowMP map to Throw, and ThrowSP has its own
		/// ThrowS. Item and ItemCustom map to Item. Coin, Point, Treasure and any other value end
		/// in Common.
		/// </summary>
		protected BattleDropItem.DropConfigCategory getDropConfigCategory(BattleDropItem.DropType type)
		{
			if (type == BattleDropItem.DropType.HP)
			{
				return BattleDropItem.DropConfigCategory.PickUp;
			}
			else if (type == BattleDropItem.DropType.MP)
			{
				return BattleDropItem.DropConfigCategory.PickUp;
			}
			else if (type == BattleDropItem.DropType.SP)
			{
				return BattleDropItem.DropConfigCategory.PickUp;
			}
			else if (type == BattleDropItem.DropType.ThrowHP)
			{
				return BattleDropItem.DropConfigCategory.Throw;
			}
			else if (type == BattleDropItem.DropType.ThrowMP)
			{
				return BattleDropItem.DropConfigCategory.Throw;
			}
			else if (type == BattleDropItem.DropType.ThrowSP)
			{
				return BattleDropItem.DropConfigCategory.ThrowS;
			}
			else if (type == BattleDropItem.DropType.Item)
			{
				return BattleDropItem.DropConfigCategory.Item;
			}
			else if (type == BattleDropItem.DropType.ItemCustom)
			{
				return BattleDropItem.DropConfigCategory.Item;
			}
			else {
				return BattleDropItem.DropConfigCategory.Common;
			}
		}
		
		/// <summary>
		/// HP, MP, SP and Treasure have no template, so getDropItem can hand them out only from the
		/// pool and returns null otherwise. Item and ItemCustom share one template.
		/// </summary>
		protected GameObject getDropTemplate(BattleDropItem.DropType type)
		{
			GameObject template = null;
			string effectURL = string.Empty;
			
			if (type == BattleDropItem.DropType.HP)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.MP)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.SP)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.ThrowHP)
			{
				template = GameCommonRes.instance.dropDataBag.hpDrop;
			}
			else if (type == BattleDropItem.DropType.ThrowMP)
			{
				template = GameCommonRes.instance.dropDataBag.mpDrop;
			}
			else if (type == BattleDropItem.DropType.ThrowSP)
			{
				template = GameCommonRes.instance.dropDataBag.spDrop;
			}
			else if (type == BattleDropItem.DropType.Coin)
			{
				template = GameCommonRes.instance.dropDataBag.coinDrop;
			}
			else if (type == BattleDropItem.DropType.Point)
			{
				template = GameCommonRes.instance.dropDataBag.pfDrop;
			}
			else if (type == BattleDropItem.DropType.Treasure)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.Item)
			{
				template = GameCommonRes.instance.dropDataBag.itemDrop;
			}
			else if (type == BattleDropItem.DropType.ItemCustom)
			{
				template = GameCommonRes.instance.dropDataBag.itemDrop;
			}
			
			return template;
		}
		
		/// <summary>
		/// Pools work last-in first-out: the last element is taken and removed. The `as` cast and
		/// null check let a missing list count as an empty pool.
		/// </summary>
		protected GameObject getDropItem(BattleDropItem.DropType type)
		{
			GameObject ret = null;
			if (m_dropCache.ContainsKey(type))
			{
				List<GameObject> list = m_dropCache[type] as List<GameObject>;
				if ((list != null) && (list.Count > 0))
				{
					ret = list[list.Count - 1];
					list.RemoveAt(list.Count - 1);
				}
			}
			
			if (ret != null)
			{
				// A pooled object is detached to the scene root and reactivated before reuse. A
				// freshly cloned object is returned without either step.
				ret.transform.parent = null;
				ret.SetActive(true);
				return ret;
			}
			
			GameObject template = getDropTemplate(type);
			
			if (template != null)
			{
				ret = UIWrapperHelper.instance.clone(template, null);
			}
			
			return ret;
		}
		
		/// <summary>
		/// A pooled trail comes back as-is, still inactive after recycleDropTrail, so the caller
		/// must activate it. Only HP, MP, Coin and Point have trail templates; every other type
		/// yields null when its pool is empty.
		/// </summary>
		protected GameObject getDropTrail(BattleDropItem.DropType type)
		{
			GameObject ret = null;
			if (m_dropTrailCache.ContainsKey(type))
			{
				List<GameObject> list = m_dropTrailCache[type];
				if (list.Count > 0)
				{
					GameObject r = list[list.Count - 1];
					list.RemoveAt(list.Count - 1);
					return r;
				}
			}
			
			GameObject template = null;
			string effectURL = string.Empty;
			
			if (type == BattleDropItem.DropType.HP)
			{
				template = GameCommonRes.instance.dropDataBag.hpDropEffect;
			}
			else if (type == BattleDropItem.DropType.MP)
			{
				template = GameCommonRes.instance.dropDataBag.mpDropEffect;
			}
			else if (type == BattleDropItem.DropType.SP)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.Coin)
			{
				template = GameCommonRes.instance.dropDataBag.coinDropEffect;
			}
			else if (type == BattleDropItem.DropType.Point)
			{
				template = GameCommonRes.instance.dropDataBag.pfDropEffect;
			}
			else if (type == BattleDropItem.DropType.Treasure)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.Item)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.ItemCustom)
			{
				template = null;
			}
			
			if (template == null)
			{
				return null;
			}
			
			// The shared template is switched off so that it stays hidden in the scene.
			if (template.activeSelf)
			{
				template.SetActive(false);
			}
			
			ret = UIWrapperHelper.instance.clone(template, null);
			
			// New clones start at the world origin. NGUITools.SetLayer puts the clone and all its
			// children on layer 0.
			ret.transform.position = Vector3.zero;
			NGUITools.SetLayer(ret, 0);
			return ret;
		}
		
		/// <summary>
		/// Follows the same pool-then-clone pattern as getDropTrail, but reads the pool with
		/// TryGetValue. Only HP, MP and SP have gain effects. Throw and item types match no branch,
		/// so they get null when their pool is empty.
		/// </summary>
		protected GameObject getDropGainEffect(BattleDropItem.DropType type)
		{
			GameObject ret = null;
			List<GameObject> list = null;
			if (m_dropGainCache.TryGetValue(type, out list))
			{
				if (list.Count > 0)
				{
					GameObject r = list[list.Count - 1];
					list.RemoveAt(list.Count - 1);
					return r;
				}
			}
			
			GameObject template = null;
			string effectURL = string.Empty;
			
			if (type == BattleDropItem.DropType.HP)
			{
				template = GameCommonRes.instance.dropDataBag.hpGainEffect;
			}
			else if (type == BattleDropItem.DropType.MP)
			{
				template = GameCommonRes.instance.dropDataBag.mpGainEffect;
			}
			else if (type == BattleDropItem.DropType.SP)
			{
				template = GameCommonRes.instance.dropDataBag.spGainEffect;
			}
			else if (type == BattleDropItem.DropType.Coin)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.Point)
			{
				template = null;
			}
			else if (type == BattleDropItem.DropType.Treasure)
			{
				template = null;
			}
			
			if (template == null)
			{
				return null;
			}
			
			if (template.activeSelf)
			{
				template.SetActive(false);
			}
			
			ret = UIWrapperHelper.instance.clone(template, null);
			
			ret.transform.position = Vector3.zero;
			NGUITools.SetLayer(ret, 0);
			return ret;
		}
		
		/// <summary>
		/// Null is ignored, and a type's pool is created on its first recycle. Contains stops
		/// duplicate entries, so recycling the same object twice leaves one pooled copy. The object
		/// is deactivated even if it was already pooled. Pools are never trimmed here.
		/// </summary>
		protected void recycleDropItem(BattleDropItem.DropType type, GameObject item)
		{
			if (item == null)
			{
				return;
			}
			
			List<GameObject> list = null;
			if (m_dropCache.TryGetValue(type, out list))
			{
				if (!list.Contains(item))
				{
					list.Add(item);
				}
			}
			else
			{
				list = new List<GameObject>();
				list.Add(item);
				m_dropCache.Add(type, list);
			}
			item.SetActive(false);
		}
		
		/// <summary>
		/// Same rules as recycleDropItem, applied to the trail pool read by getDropTrail.
		/// </summary>
		protected void recycleDropTrail(BattleDropItem.DropType type, GameObject go)
		{
			if (go == null)
			{
				return;
			}
			
			List<GameObject> list = null;
			if (m_dropTrailCache.TryGetValue(type, out list))
			{
				if (!list.Contains(go))
				{
					list.Add(go);
				}
			}
			else
			{
				list = new List<GameObject>();
				list.Add(go);
				m_dropTrailCache.Add(type, list);
			}
			go.SetActive(false);
		}
		
		/// <summary>
		/// Same rules as recycleDropItem, applied to the gain-effect pool read by
		/// getDropGainEffect.
		/// </summary>
		protected void recycleDropGain(BattleDropItem.DropType type, GameObject go)
		{
			if (go == null)
			{
				return;
			}
			
			List<GameObject> list = null;
			
			if (m_dropGainCache.TryGetValue(type, out list))
			{
				list = m_dropGainCache[type];
				if (!list.Contains(go))
				{
					list.Add(go);
				}
			}
			else
			{
				list = new List<GameObject>();
				list.Add(go);
				m_dropGainCache.Add(type, list);
			}
			go.SetActive(false);
		}
		
		/// <summary>
		/// Only thrown drops get a collider size. ThrowSP is wider (0.75 against 0.5), and all
		/// three have height 1. Every other type returns Vector3.zero.
		/// </summary>
		protected Vector3 getDropItemColliderSize(BattleDropItem.DropType type)
		{
			if (type == BattleDropItem.DropType.ThrowHP)
			{
				return new Vector3(0.5f, 1, 0.5f);
			}
			else if (type == BattleDropItem.DropType.ThrowMP)
			{
				return new Vector3(0.5f, 1, 0.5f);
			}
			else if (type == BattleDropItem.DropType.ThrowSP)
			{
				return new Vector3(0.75f, 1, 0.75f);
			}
			return Vector3.zero;
		}
		
		/// <summary>
		/// Only HP and MP pickups get a gain number style. Every other type returns None.
		/// </summary>
		protected BattleNumber.BNumberStyle getGainNumberStyle(BattleDropItem.DropType type)
		{
			if (type == BattleDropItem.DropType.HP)
			{
				return BattleNumber.BNumberStyle.HP;
			}
			else if (type == BattleDropItem.DropType.MP)
			{
				return BattleNumber.BNumberStyle.MP;
			}
			
			return BattleNumber.BNumberStyle.None;
		}
		
		/// <summary>
		/// Coins show a random piece count from UtilityFunction.rangeInt(1, 3). Every other type
		/// shows a single piece.
		/// </summary>
		protected int generateDisplayDropCount(BattleDropItem.DropType type)
		{
			if (type == BattleDropItem.DropType.Coin)
			{
				return UtilityFunction.rangeInt(1, 3);
			}
			
			return 1;
		}
		
		/// <summary>
		/// Coin is yellow and Point red. Every other type falls back to cyan.
		/// </summary>
		protected Color getDisplayDropColor(BattleDropItem.DropType type)
		{
			if (type == BattleDropItem.DropType.Coin)
			{
				return Color.yellow;
			}
			else if (type == BattleDropItem.DropType.Point)
			{
				return Color.red;
			}
			
			return Color.cyan;
		}
		
		/// <summary>
		/// Coins and points fly toward their counters on the battle view. Other types return
		/// Vector3.zero.
		/// </summary>
		protected Vector3 getDisplayDropUIPos(BattleDropItem.DropType type)
		{
			if (type == BattleDropItem.DropType.Coin)
			{
				return m_battleView.getCoinGlobalPoisiton();
			}
			else if (type == BattleDropItem.DropType.Point)
			{
				return m_battleView.getPointGlobalPoisiton();
			}
			return Vector3.zero;
		}
		
		/// <summary>
		/// Checks run in this order: the slot must be enabled; key control must be on unless a
		/// function guide is active; the slot must not already be selected; and the magic's switch
		/// must be on. After that, some assist in the current copy part must match this magic, be
		/// ready and be within distance.
		/// </summary>
		public void onClickMagicSlot(MagicSlotUI wrapper)
		{
			if (!wrapper.isEnabledState())
			{
				return;
			}
			if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW))
			{
				if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isEnableKeyControl())
				{
					return;
				}
			}
			if (wrapper.isSelected())
			{
				return;
			}
			int magicID = wrapper.magicID;
			
			MagicState.BattleMagicState magicState1 = MagicState.instance.getBattleMagicState(magicID);
			if (magicState1 == MagicState.BattleMagicState.SwitchOff)
			{
				//弹出开关未打开的提示框
				ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptGuideBox(LanguageConfig.instance.getCommonString(1462), false, PromptDefine.AudioStyle.Common);
				return;
			}
			
			bool canExecute = false;
			// When there is no current copy part, canExecute stays false and the click takes the
			// refusal path.
			if (null != m_currentCopyPart)
			{
				int assistCount = m_currentCopyPart.copyCharacterData.magicAssistList.Count;
				MagicAssistBase assist;
				for (int i = 0; i < assistCount; ++i)
				{
					assist = m_currentCopyPart.copyCharacterData.magicAssistList[i];
					if (assist.magicId == magicID && assist.canExecute() && assist.isInDistance())
					{
						canExecute = true;
						break;
					}
				}
			}
			if (canExecute)
			{
				//1.可以直接使用的时候 界面不弹出。
				//2.只有当魔法未冷却完而不能使用的时候 界面才会弹出。
				
				//点击槽位之后，把所有的按钮都反选择，只留下自己选中的
				int length = m_battleView.pveHeadContainer.magicSlots.Count;
				
				// Every slot is cleared before this one is selected, so at most one slot stays
				// selected.
				for (int i = 0; i < length; ++i)
				{
					m_battleView.pveHeadContainer.magicSlots[i].setUnselected();
				}
				
				//然后选中自己的状态，并指定
				wrapper.setSelected();
				
				// The name label is updated only when config data exists for this magic ID.
				// Otherwise the previous text stays.
				MagicConfigData data = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.MAGIC, magicID) as MagicConfigData;
				//用户可能没有购买该技能
				if (data != null)
				{
					m_battleView.pveHeadContainer.magicName.setText(data.getName());
				}
				
				//立即继续战斗
				ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
				sendNotification("START_USE_MAGIC_INCOPY", magicID);
				
				// The completion callback is registered before CLIENT_START_MAGIC is sent.
				// onUseMagicComplete then closes the sequence with END_USE_MAGIC_INCOPY.
				MagicState.instance.useMagicComplateCallback = onUseMagicComplete;
				MessageConjureRequest magicRequest = new MessageConjureRequest();
				magicRequest.magicId = magicID;
				sendNotification("CLIENT_START_MAGIC", magicRequest);
				
				// Each of these four magics completes its own guide step. Other magic IDs notify
				// no guide.
				if (magicID == MagicConfigData.mg_findpath)
				{
					//找路魔法，可以认为是用户自己发出请求了！
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_FIND_PATH_CLICK");
				}
				else if (magicID == MagicConfigData.mg_use_line)
				{
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_CONTROL_CLICK");
				}
				else if (magicID == MagicConfigData.mg_frozen)
				{
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_FROZEN_CLICK");
				}
				else if (magicID == MagicConfigData.mg_dissolve)
				{
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_DISSOLVE_CLICK");
				}
			}
			else
			{
				//弹出不能释放的提示语音
				string clickString = LanguageConfig.instance.getCommonString(568);
				
				// Refusal shows common string 568 and reopens the magic tool. Neither the battle
				// state nor the slot selection changes.
				ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptGuideBox(clickString, true, PromptDefine.AudioStyle.Common);
				//再次展开
				clickMagicTool();
			}
		}
		
		/// <summary>
		/// The magic ID is not used. Every completion sends the same end notification.
		/// </summary>
		public void onUseMagicComplete(int magicID)
		{
			sendNotification("END_USE_MAGIC_INCOPY");
		}
		
		/// <summary>
		/// Cancelling sends the same END_USE_MAGIC_INCOPY as a normal completion, after closing the
		/// magic book and deactivating the magic state.
		/// </summary>
		public void onCancelMagicSlot(int param)
		{
			closeMagicBook();
			MagicState.instance.deactiveMagicState(true);
			sendNotification("END_USE_MAGIC_INCOPY");
		}
		
		/// <summary>
		/// The bottle works only while the battle's use count is 0. After one successful use, later
		/// calls do nothing and show no prompt.
		/// </summary>
		public void onUseHPBottle(int param)
		{
			if (ApplicationControllerCenter.getInstance().battleApplicationController().getUseHPBottle() == 0)
			{
				// Use is allowed only below maximum HP. At full HP, string 2174 is shown with the
				// error sound and nothing is used.
				if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentHP() < ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getHP())
				{
					// The use count is raised before HP is recovered, so the check above fails on
					// any later call.
					ApplicationControllerCenter.getInstance().battleApplicationController().addUseHPBottle();
					//自动执行Hp恢复
					ApplicationControllerCenter.getInstance().battleApplicationController().recoverHPPlayer(GameCommonInfo.MY_UID);
					
					m_battleView.pveHeadContainer.hpBottle.hide();
					m_battleView.pveHeadContainer.hpBottleDisappearEffect.show();
					m_battleView.pveHeadContainer.hpBottleDisappearEffect.play(string.Empty, null, false, 0);
					
					IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
					if (player != null)
					{
						// Each use clones a fresh body effect and shows it at the player's feet
						// for 1.5. The effect is shown only when a player object exists.
						GameObject go = UIWrapperHelper.instance.clone(m_battleView.hpRecoverBodyEffect,null);
						player.showFootMagicEffect(go, 1.5f,true);
					}
				}
				else {
					//弹出不能释放的提示语音
					string clickString = LanguageConfig.instance.getCommonString(2174);
					
					ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptAssistBox(clickString, null, null, string.Empty, string.Empty, true, PromptDefine.AudioStyle.Error);
				}
			}
		}

		public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{	
			// SECRET_BOSS_SHOW_START and SECRET_BOSS_SHOW_END are handled here. Every other queue
			// completion goes to the base mediator.
			if (SECRET_BOSS_SHOW_START.Equals(param))
			{
				onSecretFullEffectMoveComplete();
				
			}
			else if (SECRET_BOSS_SHOW_END.Equals(param))
			{
				onSecretFullEffectAllComplete();
				
			}
			else 
			{
				base.onUITweenerWrapperQueueComplete(player, param);	
			}
			
		}
	}
}
