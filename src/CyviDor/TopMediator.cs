/*
 * Drives a top-right navigation panel and its notice markers. When the window is shown, initData
 * reads the current scene config, refreshes the view's buttons and markers, registers this
 * mediator as click listener on the right-hand button group, and requests the invite log (and the
 * friend log if that system is open). After that it reacts to a fixed set of notifications by
 * calling view methods that recompute the gang marker, the limit markers or the activity notice,
 * but only while the window is visible. Newly opened systems go through onNewSystemOpen into
 * newSysOpen, which activates a matching right-side button. Button clicks are routed by key to
 * other mediators or to a path-finding request.
 */
using System.Collections.Generic;

using UnityEngine;

using com.bridano.v2.gang;

namespace CyviDor
{
	public class TopMediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private TopView m_view;
		private SceneConfigData m_curSceneConfig;
		private Dictionary<int, BaseConfigData> m_aliveDic ;
		
		/// <summary>
		/// The base class receives the mediator name, a view key, a top-right pivot and further
		/// offsets and flags whose meaning is defined there.
		/// </summary>
		public TopMediator() : base("TOP_MEDIATOR","TopPF",UIWidget.Pivot.TopRight,-1,-20,-10,false,false)
		{
			
		}
		protected override void doInitUIs(GameObject view)
		{
			// The view component is assumed present on the loaded object; every later m_view call
			// depends on it.
			m_view = view.GetComponent<TopView>();
			m_aliveDic = new Dictionary<int, BaseConfigData>();
			// onNewSystemOpen iterates this map and casts each value to AliveShowConfigData, so
			// every entry of this table must be of that type or the cast throws.
			m_aliveDic = ConfigDataManagerCenter.getInstance().getDataArray(156);
		}
		/// <summary>
		/// Each name registered here is matched by a string comparison in handleNotificationInner;
		/// a name added here without a branch there is delivered and ignored.
		/// </summary>
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("SERVER_TOLD_ENTER_SCENE_NOTI");
			listInnerNotifies.Add("JUDEGE_ACTIVE_NOTICE");
			listInnerNotifies.Add("SHOW_ACT_NOTICE");
			listInnerNotifies.Add("COPY_BAG_PROGRESS_NOTI");
			listInnerNotifies.Add("POP_SYSTEM_ICON");
			listInnerNotifies.Add("NEW_SYS_OPEN_NOTI");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("ACITIVITY_NOTI");
			listInnerNotifies.Add("WEAPON_DRAW_INFO_NOTI");
			listInnerNotifies.Add("PLAYER_FIND_PATH_RUN_START");
			listInnerNotifies.Add("MG_SHOP_BUY_JUDGE_NOTI");
			listInnerNotifies.Add("APPLY_GANG_MEMBER_NOTI");
			listInnerNotifies.Add("MY_GANG_INFO_CHANGE_NOTI");
			listInnerNotifies.Add("GANG_ROLE_SKILL_CHANGE");
		}
		
		/// <summary>
		/// Each branch returns early while the window is hidden, so nothing is updated then;
		/// initData rebuilds all marker state the next time the window is shown.
		/// </summary>
		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{				
			if(notification.Name.Equals("APPLY_GANG_MEMBER_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				judgeGangCanDo();
			}
			else if(notification.Name.Equals("SERVER_TOLD_ENTER_SCENE_NOTI")
			        ||notification.Name.Equals("JUDEGE_ACTIVE_NOTICE"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				m_view.setNoticeState();
			}
			else if(notification.Name.Equals("SHOW_ACT_NOTICE"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				m_view.judgeNoticeAct();
			}
			else if(notification.Name.Equals("GANG_ROLE_SKILL_CHANGE"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				judgeGangCanDo();
			}
			else if(notification.Name.Equals("MY_GANG_INFO_CHANGE_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				judgeGangCanDo();
			}
			else if(notification.Name.Equals("WEAPON_DRAW_INFO_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
			}
			else if(notification.Name.Equals("DAY_LIMIT_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				m_view.setLimitActive();
			}
			else if(notification.Name.Equals("ACITIVITY_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				m_view.setLimitActive();
				judgeGangCanDo();
			}
			else if(notification.Name.Equals("PLAYER_FIND_PATH_RUN_START"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
			}
			else if(notification.Name.Equals("POP_SYSTEM_ICON"))
			{	
				if(!isWindowVisibled())
				{
					return;
				}
				
				// Body must be a boxed int, otherwise the unboxing cast throws
				// InvalidCastException; this path passes guideMode true, unlike NEW_SYS_OPEN_NOTI.
				int pop_sysID = (int)notification.Body;
				onNewSystemOpen(pop_sysID,true);
			}
			else if(notification.Name.Equals("NEW_SYS_OPEN_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				
				int sysID = (int)notification.Body;
				
				// isContainSysid reads the list built by the view's setLimitActive, which initData
				// calls on show, so the list exists by the time this runs.
				if(m_view.isContainSysid(sysID))
				{
					m_view.setLimitActive();
				}
				// For ids 108, 10 and 58 only the limit-marker refresh above can happen; no button
				// activation follows.
				if(sysID == 108 || sysID == 10 
				   || sysID == 58)
				{
					
				}
				else
				{
					onNewSystemOpen(sysID,false);
				}
			}
		}

		/// <summary>
		/// Returns only the controller's canGangDoSomething result, while the marker also shows for
		/// pending applications: canDo false with 2 applicants shows the marker yet returns false.
		/// A closed gang system hides the marker before either value is read.
		/// </summary>
		private bool judgeGangCanDo()
		{
			bool gangOpen = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Gang);
			
			if(!gangOpen)
			{
				m_view.m_noticeGangSP.hide();
				return false;
			}
			
			
			List<ClientApplyMemberInfo> listApply = AppCC.instance.gangController.getApplyMemberList();
			
			bool canDo = AppCC.instance.uiController.canGangDoSomething();
			if(canDo || listApply.Count>0)
			{
				m_view.m_noticeGangSP.show();
			}
			else
			{
				m_view.m_noticeGangSP.hide();
			}
			return canDo;
		}
		
		/// <summary>
		/// The base handling runs first; the null guard covers calls arriving after
		/// doDestroyWindowInner has cleared the view.
		/// </summary>
		protected override void onNewSystemOpen(int systemId, bool guideMode)
		{
			base.onNewSystemOpen(systemId,guideMode);
			
			if(m_view == null)
				return;
			
			AliveShowConfigData data;
			foreach(BaseConfigData var in m_aliveDic.Values)
			{
				data = (AliveShowConfigData)var;
				int temp_sysID = data.getSys();
				
				if(temp_sysID == systemId && temp_sysID == 153)
				{
					break;
				}
			}
			
			newSysOpen( systemId, guideMode);
		}
		
		
		/// <summary>
		/// When the container holds a button for sysID, activeButton receives onActiveComplete as a
		/// callback; if activeButton returns false, the callback is invoked directly instead. The
		/// button state refresh runs in every case.
		/// </summary>
		private void newSysOpen( int sysID, bool guideMode)
		{
			bool cityVisible = m_view.m_cityContainer.visible;
			
			if( m_view.m_btnRightContainer.containsButton(sysID,guideMode) && 
			    !m_view.m_btnRightContainer.activeButton(sysID,this,onActiveComplete))
			{
				onActiveComplete();
			}
			
			m_view.refreshBtnState();
		}
		
		protected void onActiveComplete()
		{
			
		}
		
		
		
		protected override void doPrepareWindow()
		{
			// Hides the update button before the window is shown.
			m_view.reset();
		}
		protected override void doShowWindowInner()
		{
			initData();
		}
		/// <summary>
		/// The marker refreshes run before updateButtonStates and resort so the container sorts
		/// with current state; addListener here is paired with removeListener in removeEvent.
		/// </summary>
		protected void initData()
		{
			int currentScene =  AppCC.instance.myPlayerApplicationController().getRoleData().getCurrentScene();
			m_curSceneConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SCENE, currentScene) as SceneConfigData;
			
			int currentSceneInt = AppCC.instance.terrainApplicationController().getCurrentScene();
			// A scene id missing from config table 10 gives null here and the next line throws
			// NullReferenceException.
			SceneConfigData sceneConfig = CDMC.instance.getData(10,currentSceneInt) as SceneConfigData;
			int sceneID = sceneConfig.getSceneValue();
			int sceneType = sceneConfig.getSceneType();
			
			m_view.refreshBtnState();
			
			judgeGangCanDo();
			m_view.setLimitActive();
			
			m_view.m_btnRightContainer.updateButtonStates();
			m_view.m_btnRightContainer.resort();
			m_view.m_btnRightContainer.addListener(this);
			
			m_view.judgeNoticeAct();
			
			bool msgOpen = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Friend);
			
			if(msgOpen)
			{
				SendNotification("GET_FRIEND_LOG_DO");
			}
			// The invite log is requested on every show, whereas the friend log is requested only
			// when the friend system is open.
			SendNotification("GET_INVITE_LOG_DO");
			m_view.m_btnUpdate.hide();
		}
		
		protected override void addEvent()
		{
			
		}
		protected override void removeEvent()
		{
			m_view.m_btnRightContainer.removeListener(this);
		}
		protected override void doHideWindowInner()
		{
			
		}
		
		/// <summary>
		/// Clearing m_view is what makes the null check in onNewSystemOpen return early after
		/// destruction.
		/// </summary>
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			m_curSceneConfig = null;
			m_view = null;
			
		}


		
		
		/// <summary>
		/// Keys are compared exactly, except "path", which matches any key containing that text and
		/// is tested before "huodong", "gang" and "shop".
		/// </summary>
		public void onUIButtonWrapperClick( IUIButtonWrapper wrapper )
		{
			if(wrapper.buttonKey.Equals("jingji"))
			{
				GameFunction.showMediator("JINGJI_MEDIATOR");
			}
			else if(wrapper.buttonKey.Equals("band"))
			{
				GameFunction.showMediator("MY_BAND_MEDIATOR");
			}
			else if(wrapper.buttonKey.Contains("path"))
			{
				// A path button must implement IUIParamWrapper and carry a boxed int gate id,
				// otherwise one of these casts throws.
				int gateID = (int)((IUIParamWrapper)wrapper).getParam();
				ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH",
					                                             PathVO.createVO(gateID, null
					             ));
			}
			else if(wrapper.buttonKey.Equals("huodong"))
			{
				GameFunction.showMediator("HUO_DONG_MEDIATOR");
			}
			else if(wrapper.buttonKey.Equals("gang"))
			{
				int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
				// A gang id of zero or below means the player has no gang, so the join/browse view
				// opens instead of the player's own gang view.
				if(gangID <= 0)
				{
					GameFunction.showMediator("GANG_MEDIATOR");
				}
				else
				{
					GameFunction.showMediator("MY_GANG_MEDIATOR");
				}
			}
			else if(wrapper.buttonKey.Equals("shop"))
			{
				GameFunction.showMediator("DIAMOND_SHOP_MEDIATOR");
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
		public void onUIButtonWrapperPress( IUIButtonWrapper wrapper, bool pressed )
		{

		}
	}
}
