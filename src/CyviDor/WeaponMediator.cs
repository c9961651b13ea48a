/*
 * Runs the full-screen weapon window, which drives a separate 3D weapon scene and a WeaponView. A
 * package load of "SceneWeapon" leads onAssetLoaded to locate the WeaponScene. doInitUIs then
 * loads the career-specific icon atlases and hides the scene's effects. Opening the window
 * switches the terrain and the player into UI mode, and hiding it reverses both. Refine and
 * enhance scene effects end by broadcasting WP_RANK_UP_SCENE_ANI_END or WP_LEVEL_UP_SCENE_ANI_END,
 * which this mediator handles itself to refresh the panels. ROLE_ATTR_CHANGE stores a pending
 * power gain and attribute list, and playPowerNum displays them and then clears the gain.
 */
using PureMVC.Interfaces;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
	internal class WeaponMediator : BaseFullScreenApplicationViewMediator , IPromptEventListener , IUIButtonWrapperEventListener
	{
		private WeaponView m_view;
		/// <summary>
		/// Stays null until onAssetLoaded finds a WeaponScene; doInitUIs, doPrepareWindow and
		/// doDestroyWindowInner check for null before using it.
		/// </summary>
		private WeaponScene m_scene;

		private List<KeyValueVO> m_successList;
		/// <summary>
		/// Holds the non-power entries of the latest ROLE_ATTR_CHANGE for the floating attribute
		/// prompt; each such notification clears and refills it.
		/// </summary>
		private List<KeyValueVO> m_attrvoList;
		/// <summary>
		/// Pending power gain from ROLE_ATTR_CHANGE; zero means nothing is waiting, and
		/// playPowerNum resets it to zero after showing it.
		/// </summary>
		private int m_addPower;

		private com.bridano.v2.item.MessageAwardDropNoti m_msg;
		
		public WeaponMediator( ):base(WindowMediatorNameDefine.WEAPON_MEDIATOR, "WeaponPF", CommonEnumDefine.WindowLayerIndex.FullScreen, 104)
		{

		}

		protected override bool showPromptIfSystenClosed()
		{
			return true;
		}
		
		public WeaponView getView( )
		{
			return m_view;
		}

		/// <summary>
		/// Runs both from ROLE_ATTR_CHANGE and at the end of the refine effect; resetting
		/// m_addPower keeps the second call from showing the gain again. Example: a change holding
		/// power 120 and one other attribute sends ADD_PK_POWER with 120, floats that attribute,
		/// then leaves m_addPower at 0.
		/// </summary>
		private void playPowerNum()
		{
			if(m_addPower == 0)
			{
				return; 
			}
			SendNotification(ApplicationNotificationCenter.ADD_PK_POWER,m_addPower);
			AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList, PromptDefine.AudioStyle.Item);
			m_addPower = 0;
		}
		
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<WeaponView>();
			// Passes the scene as found so far by onAssetLoaded.
			m_view.setWeaponScript(m_scene);

			m_attrvoList = new List<KeyValueVO> ();

			// The big and small weapon icon atlases depend on the player's career, so each career
			// gets its own atlas paths; all three atlases are loaded with startLoadNow and stored
			// on the view.
			int career = AppCC.instance.myPlayerController.getRoleData().getCareer();
			string bigIconAtlasPath = ResourcePath.getWeaponBigIconAtlasPath(career);
			m_view.m_atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, bigIconAtlasPath, bigIconAtlasPath, false, false, false);
			string smallIconAtlasPath = ResourcePath.getWeaponSmallIconAtlasPath(career);
			m_view.m_icon_atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, smallIconAtlasPath, smallIconAtlasPath, false, false, false);
			string itemIconPath = ResourcePath.getItemIconAtlasPath();
			m_view.m_item_icon_atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, itemIconPath, itemIconPath, false, false, false);

			// Effects and the main weapon UI start hidden; doShowWindowInner shows mainWeaponUI
			// later.
			if(m_scene != null)
			{
				m_scene.mainWeaponUI.hide();
				m_scene.mainWeaponUI.hideSlots();
				
				m_scene.upNpc.SetActive(false);

				m_scene.upSuccessEffect1.hide();
				m_scene.upSuccessEffect2.hide();
				
				m_scene.jinjieSmallEffect.hide();
				m_scene.jinjieBigEffect.hide();
			}
			
			// Paired with unregisterGuideTargetHandler in doDestroyWindowInner; both must use the
			// same target name.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("FIRST_UNEQUIPED_WEAPON" , onSelectFirstUnEquipedWeapon);
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.WEAPON_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.WEAPON_DELETE_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.REFINE_WEAPON_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.ENHANCE_WEAPON_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_INFO_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
			listInnerNotifies.Add(ApplicationNotificationCenter.WP_LEVEL_UP_SCENE_ANI_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.WP_RANK_UP_SCENE_ANI_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_ATTR_CHANGE);
			
		}
		
		/// <summary>
		/// Each branch returns early while the window is hidden, so those notifications are
		/// dropped; doPrepareWindow rebuilds the view through initData when it opens again.
		/// </summary>
		protected override void handleNotificationInner( INotification notification )
		{
			if (notification.Name.Equals(ApplicationNotificationCenter.WEAPON_NOTI))
			{
				if(!isWindowVisibled())
				{
					return; 
				}
				// The body is unboxed to bool, so a body of any other type throws
				// InvalidCastException.
				bool isEquiped = (bool)notification.Body;
				
				if(isEquiped)
				{
					if(m_view.m_curShowType == 1)
					{
						m_view.updateDetails();
					}
					else if(m_view.m_curShowType == 2)
					{
						playEnhanceEffect();
					}
				}
				// Runs whether or not the weapon is equipped, so the bag and the rank/enhance
				// availability always follow the change.
				m_view.updateBagState();
				m_view.judgeCanRankOrEnhance();
			}
			else if(notification.Name.Equals(ApplicationNotificationCenter.WEAPON_DELETE_NOTI))
			{
				if(!isWindowVisibled())
				{
					return; 
				}
				m_view.updateBagState();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.REFINE_WEAPON_END))
			{
				if(!isWindowVisibled())
				{
					return; 
				}
				playRefineEffect();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.ENHANCE_WEAPON_END))
			{
				if(!isWindowVisibled())
				{
					return; 
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.WP_RANK_UP_SCENE_ANI_END))
			{
				if(!isWindowVisibled())
				{
					return; 
				}
				// setDetails returns the power gained; only a positive value shows text and plays
				// tweener queue 8 of "WeaponPF". Example: a return of 35 sets the text to "+35".
				int addPower = m_view.m_fosterWrapper.setDetails();
				if(addPower > 0)
				{
					m_view.m_fosterWrapper.m_addTxt.text = "+"+addPower;
					UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 8, null, false);
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.WP_LEVEL_UP_SCENE_ANI_END))
			{
				if(!isWindowVisibled())
				{
					return; 
				}
				m_view.updateDetails();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE)
				|| notification.Name.Equals(ApplicationNotificationCenter.ITEM_INFO_NOTI))
			{
				if(!isWindowVisibled())
				{
					return; 
				}
				// Details are refreshed only while the enhance panel is visible; availability is
				// checked every time.
				m_view.judgeCanRankOrEnhance();
				if(m_view.m_enhanceWrapper.visible)
				{
					m_view.updateDetails();
				}
			}
			else if(notification.Name.Equals(ApplicationNotificationCenter.ROLE_ATTR_CHANGE))
			{
				if(!isWindowVisibled())
				{
					return; 
				}
				// If several entries carry POWER_KEY, the last one wins. Power is shown right away
				// only for show types 1 and 2; otherwise it stays pending in m_addPower until the
				// next playPowerNum call.
				m_attrvoList.Clear();
				List<KeyValueVO> attrVOList = (List<KeyValueVO>)notification.Body;
				foreach (KeyValueVO attrVO in attrVOList)
				{
					if(attrVO.m_key == UserInfoProxy.POWER_KEY)
					{
						m_addPower = attrVO.m_value;
					}
					else
					{
						m_attrvoList.Add(attrVO);
					}
				}
				if(m_view.m_curShowType == 2 || m_view.m_curShowType == 1)
				{
					playPowerNum();
				}
			}
			
		}

		private void showAward()
		{
			// Does nothing when no award drop message is held.
			if(m_msg == null)
			{
				return;
			}
			EffectMediator.showAwardCommonTips(m_msg.awards, null , null);
		}

		#region IPromptEventListener implementation
		public void onPromptResponse (PromptDefine.ButtonStyle buttonStyle, object param)
		{
			string callback = (string)param;
			if(callback.Equals("bigrankup"))
			{
			}
		}
		#endregion

		/// <summary>
		/// 精炼特效
		/// </summary>
		protected void playRefineEffect()
		{
			// The effect is picked by career: 1 uses effect 1, 3 uses effect 3, and every other
			// value uses effect 2. Stopping first restarts an effect that is still running, and
			// completion goes to onRefineEffectShowplayOver.
			if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCareer() == 1)
			{
				m_scene.upSuccessEffect1.stop();
				m_scene.upSuccessEffect1.play(onRefineEffectShowplayOver);
			}
			else if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCareer() == 3)
			{
				m_scene.upSuccessEffect3.stop();
				m_scene.upSuccessEffect3.play(onRefineEffectShowplayOver);
			}
			else if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCareer() == 2)
			{
				m_scene.upSuccessEffect2.stop();
				m_scene.upSuccessEffect2.play(onRefineEffectShowplayOver);
			}
			else
			{
				m_scene.upSuccessEffect2.stop();
				m_scene.upSuccessEffect2.play(onRefineEffectShowplayOver);
			}
		}
		
		/// <summary>
		/// 精炼升阶完成
		/// </summary>
		/// <param name="callback">Callback.</param>
		protected void onRefineEffectShowplayOver(SceneEffectObject callback)
		{
			playPowerNum();
			// Sent through the facade, so this mediator receives it and updates the foster details
			// and the power text.
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.WP_RANK_UP_SCENE_ANI_END);
		}
		
		/// <summary>
		/// 强化特效
		/// </summary>
		protected void playEnhanceEffect()
		{
			// Compares the equipped weapon's enhance level with the level stored as the name
			// label's parameter. Example: with a shown level of 5, a current level of 4 refreshes
			// the panel and shows prompt 2021, 5 shows prompt 2022, and 6 plays the level-up
			// animation. The parameter is unboxed to int, so a non-int value throws.
			com.bridano.v2.item.ClientWeapon enhanceWeapon = AppCC.instance.itemController.getCurEquipWeapon();
			int curLevel = enhanceWeapon.enhance_level;
			int shownLevel = (int)m_view.m_enhanceWrapper.m_NameTxt.getParam();
			if(curLevel < shownLevel)
			{
				m_view.updateDetails();
				AppCC.instance.promptController.showPromptGuideBox(
					LanguageConfig.instance.getCommonString(2021) , true, PromptDefine.AudioStyle.Common);
				return;
			}
			if(curLevel == shownLevel)
			{
				m_view.updateDetails();
				AppCC.instance.promptController.showPromptGuideBox(
					LanguageConfig.instance.getCommonString(2022) , true, PromptDefine.AudioStyle.Common);
				return;
			}
			m_view.m_enhanceWrapper.playLevelUpAnimation();
			// The submit button stays disabled while the level-up animation and the scene effect
			// play.
			m_view.m_enhanceWrapper.m_btnSubmit.isEnabled = false;
			
			// The career chooses the effect in the same way as in playRefineEffect.
			if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCareer() == 1)
			{
				m_scene.upSuccessEffect1.stop();
				m_scene.upSuccessEffect1.play(onEnhanceEffectShowplayOver);
			}
			else if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCareer() == 3)
			{
				m_scene.upSuccessEffect3.stop();
				m_scene.upSuccessEffect3.play(onEnhanceEffectShowplayOver);
			}
			else
			{
				m_scene.upSuccessEffect2.stop();
				m_scene.upSuccessEffect2.play(onEnhanceEffectShowplayOver);
			}
		}
		
		/// <summary>
		/// 强化完成
		/// </summary>
		/// <param name="callback">Callback.</param>
		protected void onEnhanceEffectShowplayOver(SceneEffectObject callback)
		{
			// handleNotificationInner answers this by calling updateDetails, which shows the new
			// level.
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.WP_LEVEL_UP_SCENE_ANI_END);
		}
		
		
		#region MediatorLifeManagerInterface
		/// <summary>
		/// Order matters: the NPC moves and the scene activates before the terrain switches to UI
		/// mode on the scene's region. The player is then placed at the origin facing +X, and the
		/// born trigger applies. initData runs even when no scene was found.
		/// </summary>
		protected override void doPrepareWindow()
		{
			if(m_scene != null)
			{
				m_scene.moveUpNPCToEnhance();
				
				m_scene.gameObject.SetActive(true);
				ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(true, m_scene.m_sceneRegion, m_view.getWeaponScript());
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().moveToUIScene(new Vector3(0f , 0f , 0f) , new Vector3(1f, 0f, 0f), false);
				TriggerManager.instance.applyUIBornTrigger(m_scene.m_bornTrigger);
				m_scene.background.SetActive(true);
			}
			initData();
		}
		
		protected override void doShowWindowInner()
		{
			// Re-enables the close button, which onUIButtonWrapperClick disables on each click.
			m_view.m_btnClose.isCollideEnabled = true;
			
			m_scene.mainWeaponUI.show();
			m_scene.mainWeaponUI.hideSlots();
		}
		
		protected override bool onInitPreFirstLoadInner ()
		{
			// Queues the scene under this window's load id; when it arrives, onAssetLoaded finds
			// its WeaponScene. The name must match the one destroyed in onUnInitLoadAssetsInner.
			ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(m_loadId, LoadApplicationController.LoadAssetType.Scene, "SceneWeapon" ,"SceneWeapon", null);
			return true;
		}
		
		protected override void onUnInitLoadAssetsInner ()
		{
			ApplicationControllerCenter.getInstance().loadApplicationController().destroyAsset(LoadApplicationController.LoadAssetType.Scene, "SceneWeapon");
		}

		protected void initData()
		{
			// reset runs before updateDetails so the details are filled into a cleared view.
			m_view.reset();
			m_view.updateDetails();
			m_view.judgeCanRankOrEnhance();
		}
		
		protected override void addEvent()
		{
			// Paired with removeListener in removeEvent, so the close button never holds this
			// listener twice.
			m_view.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}
		
		/// <summary>
		/// Undoes doPrepareWindow: it moves the player back and switches the terrain out of UI mode
		/// for the same region and weapon script.
		/// </summary>
		protected override void doPrepareHideWindow()
		{
			base.doPrepareHideWindow();
			
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().moveBackFromUIScene(false);
			ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(false, m_scene.m_sceneRegion, m_view.getWeaponScript());
		}
		
		protected override void doHideWindowInner()
		{
			m_view.destoryWeaponModel();
			m_scene.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Disabling collision blocks repeated clicks until the next show. For show types 2 and 3 a
		/// leave trigger runs and calls onCloseLeaveComplete when it finishes; other types only
		/// hide the window.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_view.m_btnClose))
			{
				m_view.m_btnClose.isCollideEnabled = false;
				if(m_view.m_curShowType == 2)
				{
					TriggerManager.instance.startTrigger(9, m_scene.enhanceLeaveTrigger, onCloseLeaveComplete);
					UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.WEAPON_MEDIATOR);
					hideWindow();
					
				}
				else if(m_view.m_curShowType == 3)
				{
					TriggerManager.instance.startTrigger(9, m_scene.advanceLeaveTrigger, onCloseLeaveComplete);
					UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.WEAPON_MEDIATOR);
					hideWindow();
				}
				else
				{
					hideWindow();
				}
				
			}
		}
		
		/// <summary>
		/// Runs when the leave trigger ends; it enables global events for this window again and
		/// returns the NPC to its place.
		/// </summary>
		protected void onCloseLeaveComplete(SceneTriggerPoint point, System.Object param)
		{
			UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.WEAPON_MEDIATOR);
			m_view.resetUpNPC();
		}
		
		protected override void doDestroyWindowInner()
		{
			// Unregisters the guide handler and destroys the scene object; the fields are set to
			// null so a later load can find a new scene.
			base.doDestroyWindowInner();
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("FIRST_UNEQUIPED_WEAPON");
			
			if(m_scene != null)
			{
				UIWrapperHelper.instance.destroy(m_scene, true, true);
				m_scene = null;
			}
			m_view = null;
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
		
		protected override void onAssetLoaded(ILoadAsset asset)
		{
			base.onAssetLoaded(asset);
			LoadAssetLevelItem levelItem = asset as LoadAssetLevelItem;
			// Only level assets start the search, and only while no scene is held;
			// FindObjectOfType returns null when no active WeaponScene exists.
			if(levelItem != null && m_scene == null)
			{
				m_scene = GameObject.FindObjectOfType<WeaponScene>();
			}
		}
		
		public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, System.Object param)
		{
			// A queue completing with param "rankup" starts the rank-up guide step; any other
			// completion goes to the base handler.
			if(param is string && ((string)param).Equals("rankup"))
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("WEAPON_RANKUP_COMPLETE_S");
			}
			else
			{
				base.onUITweenerWrapperQueueComplete(player, param);
			}
		}
		
		/// <summary>
		/// Returns null when the view is destroyed or no unequipped weapon exists. Otherwise it
		/// adds a GuideTarget to the weapon if it lacks one and sets it to track the weapon's
		/// position.
		/// </summary>
		protected GuideTarget onSelectFirstUnEquipedWeapon(string targetName)
		{
			if(m_view != null)
			{
				GameObject weapon = m_view.getFirstUnEquipWeapon();
				if(weapon != null)
				{
					GuideTarget guideTarget = weapon.GetComponent<GuideTarget>();
					if(guideTarget == null)
					{
						guideTarget = weapon.AddComponent<GuideTarget>();
					}
					guideTarget.targetType = GuideTarget.TargetType.Button;
					guideTarget.updatePositionAlways = true;
					return guideTarget;
				}
			}
			return null;
		}
		#endregion
	}
}
