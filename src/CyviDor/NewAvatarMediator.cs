/*
 * Runs a full-screen avatar outfit window. It loads the "SceneAvatar" scene package and picks up
 * its AvatarScene once the level asset arrives. When the window is prepared, it moves the player
 * into that scene, switches terrain UI mode and sets up the avatar's render texture. While the
 * window is visible, item, outfit, title and attribute notifications refresh the view, play the
 * equip animation or show a power prompt. Hiding reverses the scene move, and destroying releases
 * the scene, the render texture and the guide handler registered in doInitUIs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.item;

namespace CyviDor
{
	public class NewAvatarMediator: BaseFullScreenApplicationViewMediator ,IUIButtonWrapperEventListener
	{
		private NewAvatarView m_view;
		/// <summary>
		/// Stays null until onAssetLoaded finds the scene object, which is why each scene step
		/// elsewhere checks it first.
		/// </summary>
		private AvatarScene m_scene;
		//属性信息
		private List<KeyValueVO> m_attrvoList = null;
		/// <summary>
		/// Power delta taken from the latest ROLE_ATTR_CHANGE; zero means there is nothing to
		/// announce, and playPowerNum sets it back to zero after showing it.
		/// </summary>
		private int m_addPower = 0;
		public NewAvatarMediator () : base("NEW_AVATAR_MEDIATOR", "NewAvatarPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1,false,0,false, true ,false)
		{
			
		}

		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<NewAvatarView>();
			m_view.setWeaponScript(m_scene);				
			// The key must match the one unregistered in doInitUIs' counterpart,
			// doDestroyWindowInner, or the handler outlives the view.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("NEW_AVATAR_BUY_ITEM_BY_INDEX",onGetNewAvatarBuyItem);
			m_attrvoList = new List<KeyValueVO>();
			m_addPower = 0;
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.EQUIP_AVATAR_CHANGE);
			listInnerNotifies.Add("ITEM_INFO_NOTI");
			listInnerNotifies.Add(ApplicationNotificationCenter.AVATAR_REQ_END);
			listInnerNotifies.Add("MG_SHOP_NOTI");
			listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
			listInnerNotifies.Add(ApplicationNotificationCenter.NEW_ITEM_GET);
			listInnerNotifies.Add(ApplicationNotificationCenter.EQUIP_TITLE_CHANGE);
			listInnerNotifies.Add(ApplicationNotificationCenter.EQUIP_TITLE_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.PREPARE_FOR_ENTER_TITLE_UI);
			listInnerNotifies.Add(ApplicationNotificationCenter.PREPARE_FOR_LEAVE_TITLE_UI);
			listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_ATTR_CHANGE);
		}

		/// <summary>
		/// Most branches return early while the window is hidden, so those notifications are
		/// dropped rather than queued; the two title UI prepare branches run regardless of
		/// visibility.
		/// </summary>
		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if(notification.Name.Equals("ITEM_INFO_NOTI"))
			{
				//item_info变化			
				if(!isWindowVisibled())return;			
				m_view.refreshAvatarList();
				m_view.setAvatarDetails(m_view.m_curItemInfo);	
				m_view.updateTotleAttr();
				return;
			}
			else if(notification.Name.Equals(ApplicationNotificationCenter.ROLE_ATTR_CHANGE))
			{
				if(!isWindowVisibled())return;
				//属性改变
				m_attrvoList.Clear();		
				List<KeyValueVO> attrs = (List<KeyValueVO>)notification.Body;		
				foreach( KeyValueVO vo in attrs)
				{
					// The power entry is split off from the rest; for example {POWER_KEY:120,
					// other:5} gives m_addPower 120 and a one-item list. If no power entry
					// arrives, m_addPower keeps its prior value, normally zero, and no prompt is
					// shown.
					if(vo.m_key == UserInfoProxy.POWER_KEY){
						m_addPower = vo.m_value;	
					}else {
						m_attrvoList.Add(vo);
					}					
				}					
				playPowerNum();
				return;
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.EQUIP_TITLE_END))
			{
				if(!isWindowVisibled())return;
				// The completion callback is empty, so this only plays the animation.
				m_view.m_equipAnimation.play(String.Empty,onTitleEquipChange ,false,0);
				return;
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.EQUIP_TITLE_CHANGE))
			{
				if(!isWindowVisibled())return;
				if(m_view.m_titleWrapper.visible){
					m_view.m_titleWrapper.updateList();
				}
				return;
			}
			else if (notification.Name.Equals (ApplicationNotificationCenter.AVATAR_REQ_END)) 
			{
				//请求结束
				if(!isWindowVisibled())return;
				MessageAvatarRequest data = (MessageAvatarRequest)notification.Body;	 
				// Only operate 0 is treated as success; its animation callback then starts the
				// "NEW_AVATAR_EQUIP_COMPLETE" guide step, and any other value does nothing here.
				if(data.operate == 0){ 
					
					//成功
					m_view.m_equipAnimation.play(String.Empty,onMyWearCompletedCallback,false,0);
				}
			}else if (notification.Name.Equals (ApplicationNotificationCenter.EQUIP_AVATAR_CHANGE)) 
			{
				//装备_服装改变	
				if(!isWindowVisibled())return;
				m_view.refreshAvatarList();
				m_view.setAvatarDetails(m_view.m_curItemInfo);
								
			}else if (notification.Name.Equals ("MG_SHOP_NOTI")) 
			{
				//神秘商店请求结果
				if(!isWindowVisibled())return;
				int requestType = (int)notification.Body;
				if(requestType != 4){
					return;						
				}
			}else if (notification.Name.Equals (ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE)) 
			{
				//角色数值变化
				if(!isWindowVisibled())return;
				m_view.setAvatarDetails(m_view.m_curItemInfo);
				m_view.updateMyAttr();
			}
			else if (notification.Name.Equals (ApplicationNotificationCenter.NEW_ITEM_GET)) 
			{				
				if(!isWindowVisibled())return;
				ClientItem newGetItem = (ClientItem)notification.Body;	
				ItemConfigData data = ConfigDataManagerCenter.getItemConfig(newGetItem.base_id);
				// A missing config skips everything. For items whose config function type is 4,
				// the view first tries on the config ID, then an equip request is sent whose param
				// is this item's instance item_id rather than its base_id.
				if(data != null && data.getFuncType() == 4){	
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CLIENT_TRY_AVATAR,data.getID());			
					//自动装人物
					KeyValueVO info = new KeyValueVO(0,0); 
					info.m_key = 0;
					info.m_param = newGetItem.item_id;
					ApplicationFacade.getInstance().SendNotification (ApplicationNotificationCenter.AVATAR_REQ_DO,info);
				}
				
			} 
			else if(notification.Name.Equals(ApplicationNotificationCenter.PREPARE_FOR_ENTER_TITLE_UI))
			{
				GameFunction.prepareForEnterTitleUI(m_view.m_avatar);
				return ;
			}
			else if(notification.Name.Equals(ApplicationNotificationCenter.PREPARE_FOR_LEAVE_TITLE_UI))
			{
				GameFunction.prepareForLeaveTitleUI(m_view.m_avatar);
				return ;
			}
		}

		private void playPowerNum()
		{
			// Returns before sending anything, so attribute changes without a power gain produce
			// neither the power notification nor the float-up prompt.
			if(m_addPower == 0){
				return ;				
			}
			SendNotification (ApplicationNotificationCenter.ADD_PK_POWER,m_addPower);
			AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList,PromptDefine.AudioStyle.Item);
			// Reset so a repeated call does not announce the same gain twice.
			m_addPower = 0;	
		}

		private void onTitleEquipChange(UIAbstractEffectHookWrapper wrapper)
		{
			
		}

		private void onMyWearCompletedCallback(UIAbstractEffectHookWrapper wrapper)
		{
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("NEW_AVATAR_EQUIP_COMPLETE");
		}


		protected override void doPrepareWindow()
		{
			// The scene move, UI mode switch and born trigger need the loaded scene; the render
			// texture and role behaviour below are applied even when it is missing.
			if( m_scene != null)
			{				
				m_scene.gameObject.SetActive(true);
				ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(true,m_scene.m_sceneRegion,m_view.getWeaponScript());
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().moveToUIScene(m_scene.m_born.position	,new Vector3(1,0,0),true,true);	
				TriggerManager.instance.applyUIBornTrigger(m_scene.m_bornTrigger);	
			}			
			ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetMyRenderTexture(m_view.m_avatar,917,false);
			m_view.m_avatar.playRoleBehavior(917,true);
			m_view.m_titleWrapper.hideTitle();
			// The view is reset before initData so owned counts, title totals and attributes are
			// recomputed from a fresh state each time the window opens.
			m_view.reset();
			initData();
		}		

		protected override void doShowWindowInner()
		{
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(GuideNotifications.AVATAR_MY_UI_PREPARED_S);			
		}

		//加载
		protected override bool onInitPreFirstLoadInner()
		{						
			// The asset type and name must match the destroyAsset call in onUnInitLoadAssetsInner
			// so the loaded package is freed.
			ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(m_loadId,LoadApplicationController.LoadAssetType.Scene,"SceneAvatar","SceneAvatar",null,false,false);
			return true;
		}

		protected override void onUnInitLoadAssetsInner ()
		{
			ApplicationControllerCenter.getInstance().loadApplicationController().destroyAsset(LoadApplicationController.LoadAssetType.Scene,"SceneAvatar");
		}

		protected override void doPrepareHideWindow()
		{
			// The player is moved back and UI mode is turned off before hiding; UI mode is only
			// switched when the preview scene has loaded.
			base.doPrepareHideWindow();
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().moveBackFromUIScene(true,true);	
			if(m_scene != null)
				ApplicationControllerCenter.getInstance().terrainApplicationController().switchUIMode(false,m_scene.m_sceneRegion,m_view.getWeaponScript());
		}

		protected override void doHideWindowInner()
		{
			// The scene is deactivated only if it has loaded, and the view calls are guarded
			// because m_view is cleared on destroy.
			if(m_scene != null)
				m_scene.gameObject.SetActive(false);
			if(m_view != null){
				m_view.resetMyAvatar();				
				m_view.m_titleWrapper.hideTitle();
				ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(m_view.m_avatar,true);
				m_view.removeGlobalListen();
			}
		}

		/// <summary>
		/// The scene is destroyed and nulled, and m_view is nulled last, so later hide calls skip
		/// their guarded scene and view steps.
		/// </summary>
		protected override void doDestroyWindowInner(){			
			base.doDestroyWindowInner();
			if(m_view != null)
			{
				m_view.m_titleWrapper.hideTitle();
				ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(m_view.m_avatar,true);				
				m_view.removeGlobalListen();
			}
			if(m_scene != null)
			{
				UIWrapperHelper.instance.destroy(m_scene,true,true);
				m_scene = null;
			}
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("NEW_AVATAR_BUY_ITEM_BY_INDEX");
			m_view = null;
		}

		protected void initData()
		{		
			m_view.updateToggleBtnOwnNum();
			m_view.updateTitleOwnAndTotle();
			m_view.updateMyAttr();
			m_view.updateTotleAttr();
		}		 

		protected override void addEvent()
		{			
			m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent()
		{			
			m_view.m_btnClose.removeListener(this);
		}
			
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			// Only the close button is handled; other buttons wired to this listener are ignored.
			if(wrapper.Equals(m_view.m_btnClose))
			{//close window
				hideWindow(false);
			}			
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper){}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper,bool pressed){
		}

		protected override void onAssetLoaded (ILoadAsset asset)
		{
			base.onAssetLoaded (asset);

			LoadAssetLevelItem sceneItem = asset as LoadAssetLevelItem;			
			
			// Looks up the scene only once, after the level asset loads; later loads keep the
			// first AvatarScene found, and if none exists, m_scene stays null.
			if(sceneItem != null && m_scene == null) {				
				m_scene = UnityEngine.Object.FindObjectOfType<AvatarScene>();				
			}			
		}
		//获取购买的物品GuideTarget
		protected GuideTarget onGetNewAvatarBuyItem(string targetName)
		{						
			// The guide target name must be a decimal index; for example, "2" asks the view for
			// buy item 2. A non-numeric name or a missing button returns null.
			int index=0;
			if(int.TryParse(targetName,out index))
			{
				UnityEngine.GameObject buyBtnObj = m_view.getBuyItemByIndex(index);
				if(buyBtnObj != null)
				{
					GuideTarget target = buyBtnObj.GetComponent<GuideTarget>();
					// An existing GuideTarget on the button is reused; otherwise one is added, so
					// repeated lookups do not stack components.
					if(target == null)
					{
						target = buyBtnObj.AddComponent<GuideTarget>();
					}
					target.targetType = GuideTarget.TargetType.Button;
					target.updatePositionAlways = true;
					return target;
				}
			}
			return null;
		}
	}
}
