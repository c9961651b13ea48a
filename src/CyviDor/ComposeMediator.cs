/*
 * Runs the full-screen compose window. It loads the view and weapon icon atlases at init, then
 * routes notifications by name. Apart from TRY_OPEN_COMPOSE, each notification is ignored while
 * the window is hidden. ITEM_COMPOSE_END stores the composed item id in m_composeVO and starts a
 * view tween queue chosen by the item's function type. The food, weapon, pet and stone
 * START/EXPO/END notifications then drive the matching wrapper. Each END handler opens a bottom
 * prompt whose param is a ComposeView.Tween_index value, and onPromptResponse matches that value
 * to finish the sequence. Hiding or destroying the window releases the NPC and item render
 * textures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace CyviDor
{
	public class ComposeMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, global::IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Set in doInitUIs and cleared in doDestroyWindowInner; releaseAvatars checks it for null.
		/// </summary>
		private ComposeView m_view = null;
		
		private int m_attriType = 0;

		/// <summary>
		/// Key holds the id of the item from the last ITEM_COMPOSE_END, and value is always set to
		/// 1; the EXPO and END handlers read the key.
		/// </summary>
		private KeyValueVO m_composeVO;

		/// <summary>
		/// The name here is the one TRY_OPEN_COMPOSE passes to showMediator, and 61 is the same
		/// system id that branch checks with isSysOpen.
		/// </summary>
		public ComposeMediator ()
			: base("COMPOSE_MEDIATOR", "ComposePF", CommonEnumDefine.WindowLayerIndex.FullScreen, 61)
		{
		}

		protected override bool showPromptIfSystenClosed()
		{
			return true;
		}

		protected override void doInitUIs (GameObject view)
		{
			m_view = view.GetComponent<ComposeView>() as ComposeView;
			m_composeVO = new KeyValueVO(0, 0);

			int careerid = AppCC.instance.myPlayerController.getRoleData().getCareer();
			// Both atlas paths depend on the player's career, so each career gets its own big and
			// small weapon icon atlas.
			string atlasname = ResourcePath.getWeaponBigIconAtlasPath(careerid);
			string smallatlasname = ResourcePath.getWeaponSmallIconAtlasPath(careerid);
			m_view.m_WeaponWrapper.m_atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<global::UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, atlasname, atlasname, false, false, false);
			
			m_view.m_WeaponWrapper.m_iconatlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<global::UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, smallatlasname, smallatlasname, false, false, false);
		}

		/// <summary>
		/// Every name added here has a matching branch in handleNotificationInner; a new
		/// notification needs both.
		/// </summary>
		protected override void listNotificationInterestsInner (List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("TRY_OPEN_COMPOSE");
			listInnerNotifies.Add("ITEM_INFO_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			
			listInnerNotifies.Add("FOOD_COMPOSE_BEHAVIOR_START");
			listInnerNotifies.Add("FOOD_COMPOSE_BEHAVIOR_EXPO");
			listInnerNotifies.Add("FOOD_COMPOSE_BEHAVIOR_END");
			
			listInnerNotifies.Add("WEAPON_COMPOSE_BEHAVIOR_START");
			listInnerNotifies.Add("WEAPON_COMPOSE_BEHAVIOR_EXPO");
			listInnerNotifies.Add("WEAPON_COMPOSE_BEHAVIOR_END");
			
			listInnerNotifies.Add("PET_COMPOSE_BEHAVIOR_START");
			listInnerNotifies.Add("PET_COMPOSE_BEHAVIOR_EXPO");
			listInnerNotifies.Add("PET_COMPOSE_BEHAVIOR_END");
			
			listInnerNotifies.Add("STONE_COMPOSE_BEHAVIOR_START");
			listInnerNotifies.Add("STONE_COMPOSE_BEHAVIOR_EXPO");
			listInnerNotifies.Add("STONE_COMPOSE_BEHAVIOR_END");
			
			listInnerNotifies.Add("ENTER_FOOD_COMPOSE");
			listInnerNotifies.Add("ENTER_FOOD_COMPOSE_START");
			
			listInnerNotifies.Add("ENTER_WEAPON_COMPOSE");
			listInnerNotifies.Add("ENTER_WEAPON_COMPOSE_START");
			
			listInnerNotifies.Add("ENTER_PET_COMPOSE");
			listInnerNotifies.Add("ENTER_PET_COMPOSE_START");
			
			listInnerNotifies.Add("ENTER_STONE_COMPOSE");
			listInnerNotifies.Add("ENTER_STONE_COMPOSE_START");
			
			listInnerNotifies.Add("ITEM_COMPOSE_END");
		}
		
		protected override void handleNotificationInner (INotification notification)
		{
			// This is the only branch that runs while the window is hidden, since it is the one
			// that opens it.
			if (notification.Name.Equals("TRY_OPEN_COMPOSE"))
			{
				// 功能是否开启，系统开启
				bool ret = AppCC.instance.myPlayerController.isSysOpen(61);
				
				// 如果没开启， 则显示
				if (ret == false)
				{
					// When system 61 is closed, the open-condition text is shown as a guide prompt
					// and the early return keeps the window closed.
					string openTip = ConfigDataManagerCenter.getOpenConditonStr(61, true);
					
					AppCC.instance.promptController.showPromptGuideBox(openTip, true,PromptDefine.AudioStyle.Common);
					
					return;
				}
				
				GameFunction.showMediator("COMPOSE_MEDIATOR");
			}
			else if(notification.Name.Equals("ITEM_INFO_NOTI"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.judgeCanDo();
			}
			else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
			{
				if (isWindowVisibled() == false)
				{
					return;
				}
				
				// judgeCanDo runs whenever the window is visible; the stone wrapper's needs
				// refresh only when the buy-attribute window and that wrapper are both visible
				// too.
				m_view.judgeCanDo();

				BuyAttrMediator buyAttrMe =  ApplicationFacade.getInstance().RetrieveMediator("BUY_ATTR_MEDIATOR") as BuyAttrMediator;
				if(buyAttrMe.isWindowVisibled() == false)
				{
					return;
				}
				
				if(m_view.m_fuWenWrapper.visible == false)
				{
					return;
				}
				
				m_view.m_fuWenWrapper.updateNeed();
			}
			else if(notification.Name.Equals("ITEM_COMPOSE_END"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				// The notification body must be an ItemConfigData, because the direct cast throws
				// for any other type.
				ItemConfigData sItemData = (ItemConfigData) notification.Body;
				
				m_composeVO.m_key = sItemData.getID();
				m_composeVO.m_value = 1;
				
				// Function types map to tween queues: 5 to weapon, 7 to food, 11 to pet and 2 to
				// stone. Any other type still records the id but starts no queue.
				if (sItemData.getFuncType() == 5)
				{
					m_view.playWeaponComposeTweenerQueue();
				}
				else if (sItemData.getFuncType() == 7)
				{
					m_view.playFoodComposeTweenerQueue();
				}
				else if (sItemData.getFuncType() == 11)
				{
					m_view.playPetComposeTweenerQueue();
				}
				else if (sItemData.getFuncType() == 2)
				{
					m_view.playFuWenComposeTweenerQueue();
				}
			}
			else if(notification.Name.Equals("FOOD_COMPOSE_BEHAVIOR_START"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_FoodWrapper.startDoFoodCompose();
			}
			else if(notification.Name.Equals("FOOD_COMPOSE_BEHAVIOR_EXPO"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				// Only the food EXPO step takes the saved item id; the stone, pet and weapon EXPO
				// steps take no argument.
				m_view.m_FoodWrapper.expoDoFoodCompose(m_composeVO.m_key);
			}
			else if(notification.Name.Equals("FOOD_COMPOSE_BEHAVIOR_END"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				string itemName = ConfigDataManagerCenter.getItemHtmlName(m_composeVO.m_key);
				
				// The prompt carries Tween_index11 and this mediator as listener, so its response
				// reaches the food branch of onPromptResponse.
				ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptAssistBox(LanguageConfig.instance.getCommonString(337, itemName), ComposeView.Tween_index11, this,GameCommonRes.IconType.None,PromptDefine.AudioStyle.Item);
			}
			
			else if(notification.Name.Equals("STONE_COMPOSE_BEHAVIOR_START"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_fuWenWrapper.startDoWeaponCompose();
			}
			else if(notification.Name.Equals("STONE_COMPOSE_BEHAVIOR_EXPO"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_fuWenWrapper.expoDoWeaponCompose();
			}
			
			
			else if(notification.Name.Equals("PET_COMPOSE_BEHAVIOR_START"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_NPetWrapper.startDoWeaponCompose();
			}
			else if(notification.Name.Equals("STONE_COMPOSE_BEHAVIOR_END"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				string itemName = ConfigDataManagerCenter.getItemHtmlName(m_composeVO.m_key);
				
				// The stone END prompt uses Tween_index20, the pet one Tween_index18 and the
				// weapon one Tween_index13; each index selects its own branch in onPromptResponse.
				ApplicationControllerCenter.getInstance().promptApplicationController()
							.showBottomPromptAssistBox(LanguageConfig.instance.getCommonString(338, itemName),
								ComposeView.Tween_index20, this, GameCommonRes.IconType.None, 
								PromptDefine.AudioStyle.Item);
			}
			else if(notification.Name.Equals("PET_COMPOSE_BEHAVIOR_EXPO"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_NPetWrapper.expoDoWeaponCompose();
			}
			else if (notification.Name.Equals("PET_COMPOSE_BEHAVIOR_END"))
			{
				if (isWindowVisibled() == false)
				{
					return;
				}
				
				string itemName = ConfigDataManagerCenter.getItemHtmlName(m_composeVO.m_key);
				
				ApplicationControllerCenter.getInstance().promptApplicationController()
						.showBottomPromptAssistBox(LanguageConfig.instance.getCommonString(338, itemName),
								ComposeView.Tween_index18, this, GameCommonRes.IconType.None,
								PromptDefine.AudioStyle.Item);
			}
			
			
			
			else if(notification.Name.Equals("WEAPON_COMPOSE_BEHAVIOR_START"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_WeaponWrapper.startDoWeaponCompose();
			}
			else if(notification.Name.Equals("WEAPON_COMPOSE_BEHAVIOR_EXPO"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_WeaponWrapper.expoDoWeaponCompose();
			}
			else if(notification.Name.Equals("WEAPON_COMPOSE_BEHAVIOR_END"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				string itemName = ConfigDataManagerCenter.getItemHtmlName(m_composeVO.m_key);
				
				ApplicationControllerCenter.getInstance().promptApplicationController()
						.showBottomPromptAssistBox(LanguageConfig.instance.getCommonString(338, itemName),
								ComposeView.Tween_index13, this, GameCommonRes.IconType.None,
								PromptDefine.AudioStyle.Item);
			}
			
			else if(notification.Name.Equals("ENTER_FOOD_COMPOSE"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_FoodWrapper.enterFoodCompose();
			}
			else if(notification.Name.Equals("ENTER_WEAPON_COMPOSE"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_WeaponWrapper.enterWeaponCompose();
			}
			else if(notification.Name.Equals("ENTER_PET_COMPOSE"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_NPetWrapper.enterWeaponCompose();
			}
			else if(notification.Name.Equals("ENTER_STONE_COMPOSE"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_fuWenWrapper.enterWeaponCompose();
			}
			
			else if(notification.Name.Equals("ENTER_FOOD_COMPOSE_START"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				// The ENTER_*_START handlers clear the wrapper's isEnterState. Food also redraws
				// its display, weapon refreshes its list, and pet and stone only clear the flag.
				m_view.m_FoodWrapper.isEnterState = false;
				m_view.m_FoodWrapper.updateShow();
			}
			else if(notification.Name.Equals("ENTER_WEAPON_COMPOSE_START"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_WeaponWrapper.isEnterState = false;
				m_view.m_WeaponWrapper.refreshWeaponList();
			}
			else if(notification.Name.Equals("ENTER_PET_COMPOSE_START"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_NPetWrapper.isEnterState = false;
			}
			else if(notification.Name.Equals("ENTER_STONE_COMPOSE_START"))
			{
				if(isWindowVisibled() == false)
				{
					return;
				}
				
				m_view.m_fuWenWrapper.isEnterState = false;
			}
		}

		protected override void doPrepareWindow ()
		{
			m_view.reset();

			initData();

			// The NPC avatar is built from a fixed id, and its uniqueID is the negative of that
			// id. releaseAvatars releases the render texture by the same negative id, so both
			// places must use the same value.
			int ownID = 30033;
			RoleData roleData = new RoleData(RoleData.RoleType.TYPE_NPC, null);
			roleData.uniqueID = -ownID;
			roleData.setConfigID(ownID);
			roleData.setNpcID(ownID);
			
			RoleConfigData roleConfigdata = ConfigDataManagerCenter.getInstance().getData(2, ownID) as RoleConfigData;
			roleData.setConfigData(roleConfigdata);
			
			// The same 932 value is passed to playRoleBehavior in doShowWindowInner.
			ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetRenderTextureByRoleData(roleData, m_view.m_npcAvatar, 932);
			
			m_view.m_npcAvatar.setRoleRotation(new Vector3(0, 90f, 0));
		}

		/// <summary>
		/// releaseAvatars needs m_view, so it must run before m_view is cleared.
		/// </summary>
		protected override void doDestroyWindowInner ()
		{
			base.doDestroyWindowInner();
			
			releaseAvatars();
			
			m_view = null;
		}
		
		protected override void doShowWindowInner() 
		{
			m_view.m_npcAvatar.playRoleBehavior(932, false);
		}
		
		protected override void doHideWindowInner()
		{
			
			releaseAvatars();
		}
		
		/// <summary>
		/// The null check turns this into a no-op once the view is gone.
		/// </summary>
		protected void releaseAvatars()
		{
			if(m_view != null)
			{
				int ownID = 30033;
				ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByUID(-ownID, m_view.m_npcAvatar, true);
				
				m_view.m_FoodWrapper.isEnterState = false;
				m_view.m_WeaponWrapper.isEnterState = false;
				m_view.m_NPetWrapper.isEnterState = false; 
				
				// Each hook's param holds the model id of a rendered item texture, and a value
				// above 0 means one is attached. After release the param is set to 0, so a second
				// call skips that hook.
				int itemLightModelID = (int)(m_view.m_NPetWrapper.m_targetHook.getParam());
				if(itemLightModelID > 0)
				{
					ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(itemLightModelID, m_view.m_NPetWrapper.m_targetHook, false);
					
					m_view.m_NPetWrapper.m_targetHook.setParam(0);
				}
				
				itemLightModelID = (int)(m_view.m_NPetWrapper.m_itemHookCenter.getParam());
				if(itemLightModelID > 0)
				{
					ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(itemLightModelID, m_view.m_NPetWrapper.m_itemHookCenter, false);
					
					m_view.m_NPetWrapper.m_itemHookCenter.setParam(0);
				}
			}
		}	

		protected void initData()
		{
			m_view.reset();
			
			m_view.judgeCanDo();
		}
		
		protected override void addEvent()
		{
			// Only the close button is registered, and removeEvent must remove the same listener.
			m_view.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}

		/// <summary>
		/// Raises the UI button wrapper click event.
		/// </summary>
		/// <param name="wrapper">Wrapper.</param>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Clicks from any other wrapper are ignored.
			if (wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow(false);
			}
		}

		/// <summary>
		/// Raises the UI button wrapper double click event.
		/// </summary>
		/// <param name="wrapper">Wrapper.</param>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}

		/// <summary>
		/// Raises the UI button wrapper press event.
		/// </summary>
		/// <param name="wrapper">Wrapper.</param>
		/// <param name="pressed">If set to <c>true</c> pressed.</param>
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}

		/// <summary>
		/// param must be a boxed int matching one of the four tween indexes used by the END
		/// prompts; other values do nothing and buttonStyle is not read.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param) 
		{
			
			if((int)param == ComposeView.Tween_index11)
			{
				m_view.m_FoodWrapper.hideFoodResultItem();
				
				m_view.playFoodComposeEndTweenerQueue();
			}
			else if((int)param == ComposeView.Tween_index13)
			{
				m_view.m_WeaponWrapper.hideWeaponResultItem();
				
				m_view.playWeaponComposeEndTweenerQueue();
				
				m_view.m_WeaponWrapper.updateNeed();
			}
			else if((int)param == ComposeView.Tween_index18)
			{
				m_view.m_NPetWrapper.hideWeaponResultItem();
				
				m_view.playPetComposeEndTweenerQueue();
				
				m_view.m_NPetWrapper.updateNeed();
			}
			else if((int)param == ComposeView.Tween_index20)
			{
				// Besides what the other branches do, the stone branch also rebuilds the stone
				// list and updates whether the compose action can be tapped.
				m_view.m_fuWenWrapper.hideWeaponResultItem();
				
				m_view.playStoneComposeEndTweenerQueue();
				
				m_view.m_fuWenWrapper.updateNeed();
				m_view.m_fuWenWrapper.setFuWenList();
				m_view.m_fuWenWrapper.updatCanTapDoState();
			}
		}
	}
}
