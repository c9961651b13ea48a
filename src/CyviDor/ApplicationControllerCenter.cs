/*
 * Acts as the process-wide registry of application controllers. It is a lazily created singleton
 * whose accessors each build their controller on first use, call its doInitialize once, and return
 * that same instance afterwards. Other code reaches the controllers through getInstance, the
 * instance property or the AppCC.instance shortcut; for example, the AI controller fetches the
 * battle controller's random serial this way. resetAllControllers calls doResetController on every
 * controller that already exists, so scene changes clear state without recreating objects or
 * creating controllers nobody has used yet.
 */
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// Short alias whose instance property returns the same singleton as
	/// ApplicationControllerCenter.getInstance().
	/// </summary>
	public class AppCC
	{
		public static ApplicationControllerCenter instance {
			get {
						return ApplicationControllerCenter.getInstance();
			}
		}
	}

	public class ApplicationControllerCenter
	{
		/// <summary>
		/// Created on the first getInstance call; no code here ever sets it back to null, so the
		/// center lives as long as the process.
		/// </summary>
		protected static ApplicationControllerCenter m_instance;
		/// <summary>
		/// Each controller field stays null until its accessor first runs, and resetAllControllers
		/// skips the ones still null.
		/// </summary>
		protected ITerrainApplicationController m_pTerrainApplicationController;
		protected IMyPlayerApplicationController m_pMyPlayerApplicationController;
		protected IItemApplicationController m_pItemApplicationController;
		protected IPlayerApplicationController m_pPlayerApplicationController;
		protected ITimerApplicationController m_timerApplicationController;
		protected IRoleDataApplicationController m_roleDataApplicationController;
		protected IVirtualKeyApplicationController m_virtualKeyApplicationController;
		protected IBattleApplicationController m_battleApplicationController;
		protected ILoadApplicationController m_loadApplicationController;
		protected IPromptApplicationController m_promptApplicationController;
		protected IKeepConnectionApplicationController m_keepConnectionApplicationController;
		protected IPopUpApplicationController m_popUpApplicationController;
		protected IAudioApplicationController m_audioApplicationcontroller;
		protected ICopyApplicationController m_pCopyApplicationController;
		protected INotifationApplicationController m_pnotifyApplicationController;
		protected ITextureRenderApplicationController m_textureRenderApplicationcontroller;
		protected IWindowApplicationController m_windowApplicationcontroller;
		protected IAIApplicationController m_aiApplicationcontroller;
		protected ITaskApplicationController m_pTaskApplicationcontroller;

		protected IRoleCollisionApplicationController m_roleCollisionApplicationcontroller;
		protected IFriendApplicationController m_pFriendApplicationcontroller;
		protected IMailApplicationController m_pMailApplicationcontroller;
		protected ICampusApplicationController m_campusApplicationcontroller;
		protected IGangApplicationController m_gangApplicationcontroller;
		protected IUIApplicationController m_uiApplicationcontroller;
		protected ITowerApplicationController m_ptwoerApplicationcontroller;
		protected ITeamApplicationController m_pTeamApplicationcontroller;
		protected IGuideApplicationController m_guideApplicationcontroller;
		protected ILocalinfoApplicationController m_localinfApplicationcontroller;
		protected IQualityApplicationController m_qualityController;
		protected IDynamicLoadApplicationController m_dynamicLoadApplicationController;
		protected ITraditionalApplicationController m_traditionalApplicationController;
		protected IRelayServerApplicationController m_relayServerApplicationController;

		protected Dictionary<string, string> m_luaApplicationControllerNames;
		protected Dictionary<string, int> m_luaApplicationControllerIndexs;
		
		/// <summary>
		/// Private, so getInstance is the only way to obtain the center.
		/// </summary>
		private ApplicationControllerCenter ()
		{
		}
		
		/// <summary>
		/// Lazy creation with a plain null check; the first call allocates only the center, not any
		/// of its controllers.
		/// </summary>
		public static ApplicationControllerCenter getInstance ()
		{
			if (m_instance == null) {
				m_instance = new ApplicationControllerCenter ();
			}
			
			return m_instance;
		}
		
		public static ApplicationControllerCenter instance {
			get {
				return getInstance ();
			}
		}

		/// <summary>
		/// 重置场景切换的时候重置相关的应用控制器执行重置。
		/// </summary>
		public void resetAllControllers()
		{
			// Resets run in the fixed order below, timer first and relay server last, and an
			// exception thrown by one reset stops those after it. The controller objects
			// themselves are kept, so references held elsewhere stay valid and see the reset
			// state. The virtual key controller has no entry in this list.
			if (m_timerApplicationController != null)
			{
				m_timerApplicationController.doResetController();
			}

			if(m_pTerrainApplicationController != null)
			{
				m_pTerrainApplicationController.doResetController();
			}

			if (m_battleApplicationController != null)
			{
				m_battleApplicationController.doResetController();
			}
			
			if (m_roleCollisionApplicationcontroller != null)
			{
				m_roleCollisionApplicationcontroller.doResetController();
			}

			if (m_aiApplicationcontroller != null)
			{
				m_aiApplicationcontroller.doResetController();
			}

			if (m_guideApplicationcontroller != null)
			{
				m_guideApplicationcontroller.doResetController();
			}
			
			if (m_pMyPlayerApplicationController != null)
			{
				m_pMyPlayerApplicationController.doResetController();
			}

			if (m_textureRenderApplicationcontroller != null)
			{
				m_textureRenderApplicationcontroller.doResetController();
			}
			
			if (m_windowApplicationcontroller != null)
			{
				m_windowApplicationcontroller.doResetController();
			}
			
			if (m_promptApplicationController != null)
			{
				m_promptApplicationController.doResetController();
			}
			
			if (m_popUpApplicationController != null)
			{
				m_popUpApplicationController.doResetController();
			}
			
			if (m_pnotifyApplicationController != null)
			{
				m_pnotifyApplicationController.doResetController();
			}
			
			if (m_audioApplicationcontroller != null)
			{
				m_audioApplicationcontroller.doResetController();
			}
			
			if (m_loadApplicationController != null)
			{
				m_loadApplicationController.doResetController();
			}
			
			if (m_pPlayerApplicationController != null)
			{
				m_pPlayerApplicationController.doResetController();
			}
			
			if (m_pItemApplicationController != null)
			{
				m_pItemApplicationController.doResetController();
			}
			
			if (m_roleDataApplicationController != null)
			{
				m_roleDataApplicationController.doResetController();
			}
			
			if (m_pCopyApplicationController != null)
			{
				m_pCopyApplicationController.doResetController();
			}
			
			if (m_pTaskApplicationcontroller != null)
			{
				m_pTaskApplicationcontroller.doResetController();
			}
			
			if (m_pFriendApplicationcontroller != null)
			{
				m_pFriendApplicationcontroller.doResetController();
			}
			
			if (m_pMailApplicationcontroller != null)
			{
				m_pMailApplicationcontroller.doResetController();
			}
			
			if (m_campusApplicationcontroller != null)
			{
				m_campusApplicationcontroller.doResetController();
			}
			
			if (m_gangApplicationcontroller != null)
			{
				m_gangApplicationcontroller.doResetController();
			}
			
			if (m_ptwoerApplicationcontroller != null)
			{
				m_ptwoerApplicationcontroller.doResetController();
			}
			
			if (m_pTeamApplicationcontroller != null)
			{
				m_pTeamApplicationcontroller.doResetController();
			}
			
			if (m_uiApplicationcontroller != null)
			{
				m_uiApplicationcontroller.doResetController();
			}
			
			if (m_keepConnectionApplicationController != null)
			{
				m_keepConnectionApplicationController.doResetController();
			}
			
			if (m_localinfApplicationcontroller != null)
			{
				m_localinfApplicationcontroller.doResetController();
			}
			
			if (m_qualityController != null)
			{
				m_qualityController.doResetController();
			}
			
			if (m_dynamicLoadApplicationController != null)
			{
				m_dynamicLoadApplicationController.doResetController();
			}
			
			if (m_traditionalApplicationController != null)
			{
				m_traditionalApplicationController.doResetController();
			}

			if (m_relayServerApplicationController != null)
			{
				m_relayServerApplicationController.doResetController();
			}


		}
		
		/// <summary>
		/// 传统控制器，只做简单数据存储
		/// </summary>
		public ITraditionalApplicationController getTraditionalApplicationController()
		{
			// Created without a doInitialize call. For this type doInitialize does nothing, and
			// its reset is empty, so the stored login values survive resetAllControllers.
			if (m_traditionalApplicationController == null)
			{
				m_traditionalApplicationController = new TraditionalApplicationController();
			}
			
			return m_traditionalApplicationController;
		}
		
		public ITerrainApplicationController terrainApplicationController ()
		{
			if(m_pTerrainApplicationController == null)
			{
				// Every accessor below follows this pattern: construct, then doInitialize exactly
				// once. The bool returned by doInitialize is not checked, so the controller is
				// stored and returned either way.
				m_pTerrainApplicationController = new TerrainApplicationController ();
				m_pTerrainApplicationController.doInitialize();
			}
			
			return m_pTerrainApplicationController;
		}

		/// <summary>
		/// 任务控制器
		/// </summary>
		public ITaskApplicationController taskController
		{
			get {
				
				// Reading this property is enough to create and initialize the task controller
				// (concrete type TaskApplicationControlle); resetAllControllers resets it only
				// after that has happened.
				if (m_pTaskApplicationcontroller == null)
				{
					m_pTaskApplicationcontroller = new TaskApplicationControlle();
					m_pTaskApplicationcontroller.doInitialize();
				}
				
				return m_pTaskApplicationcontroller;
			}
		}
		
		/// <summary>
		/// 团队控制器
		/// </summary>
		public ITeamApplicationController teamController
		{
			get {
				
				// Like the other property accessors this one has no setter, so outside code can
				// read the team controller but not replace it.
				if (m_pTeamApplicationcontroller == null)
				{
					m_pTeamApplicationcontroller = new TeamApplicationController();
					m_pTeamApplicationcontroller.doInitialize();
				}
				
				return m_pTeamApplicationcontroller;
			}
		}
		
		/// <summary>
		/// Stored in m_ptwoerApplicationcontroller, which resetAllControllers resets between the
		/// gang and team controllers.
		/// </summary>
		public ITowerApplicationController towerController
		{
			get {
				
				if (m_ptwoerApplicationcontroller == null)
				{
					m_ptwoerApplicationcontroller = new TowerApplicationController();
					m_ptwoerApplicationcontroller.doInitialize();
				}
				
				return m_ptwoerApplicationcontroller;
			}
		}
		
		/// <summary>
		/// Stored in m_qualityController, whose reset runs near the end of resetAllControllers,
		/// after the local info controller.
		/// </summary>
		public IQualityApplicationController qualityController
		{
			get {
				
				if (m_qualityController == null)
				{
					m_qualityController = new QualityApplicationController();
					m_qualityController.doInitialize();
				}
				
				return m_qualityController;
			}
		}
		
		/// <summary>
		/// Friend and mail controllers are reset one after the other, after the task controller.
		/// </summary>
		public IFriendApplicationController friendController
		{
			get {
				
				if (m_pFriendApplicationcontroller == null)
				{
					m_pFriendApplicationcontroller = new FriendApplicationController();
					m_pFriendApplicationcontroller.doInitialize();
				}
				
				return m_pFriendApplicationcontroller;
			}
		}
		
		/// <summary>
		/// 邮件控制器
		/// </summary>
		public IMailApplicationController mailController
		{
			get {
				
				if (m_pMailApplicationcontroller == null)
				{
					m_pMailApplicationcontroller = new MailApplicationController();
					m_pMailApplicationcontroller.doInitialize();
				}
				
				return m_pMailApplicationcontroller;
			}
		}
		
		public IGangApplicationController gangController
		{
			get {
				
				if (m_gangApplicationcontroller == null)
				{
					m_gangApplicationcontroller = new GangApplicationController();
					m_gangApplicationcontroller.doInitialize();
				}
				
				return m_gangApplicationcontroller;
			}
		}

		/// <summary>
		/// Forwards to myPlayerApplicationController(), so the property and the method share one
		/// lazily created instance.
		/// </summary>
		public IMyPlayerApplicationController myPlayerController {
			get {
				return myPlayerApplicationController ();
			}
		}
		
		public ILocalinfoApplicationController localinfoController
		{
			get {
				
				if (m_localinfApplicationcontroller == null)
				{
					m_localinfApplicationcontroller = new LocalinfoApplicationController();
					m_localinfApplicationcontroller.doInitialize();
				}
				
				return m_localinfApplicationcontroller;
			}
		}
		
		/// <summary>
		/// switchHostAI in the AI controller reaches the local player through this accessor, so
		/// that call creates this controller if it does not exist yet.
		/// </summary>
		public IMyPlayerApplicationController myPlayerApplicationController ()
		{
			if (m_pMyPlayerApplicationController == null)
			{
				m_pMyPlayerApplicationController = new MyPlayerApplicationController();
				m_pMyPlayerApplicationController.doInitialize();
			}
			
			return m_pMyPlayerApplicationController;
		}

		public IUIApplicationController uiController
		{
			get
			{
				// The UI controller is reset late in resetAllControllers, just before the
				// keep-connection controller.
				if(m_uiApplicationcontroller == null)
				{
					m_uiApplicationcontroller = new UIApplicationController();
					m_uiApplicationcontroller.doInitialize();
				}
				
				return m_uiApplicationcontroller;
			}
		}
		
		/// <summary>
		/// 道具控制器
		/// </summary>
		public IItemApplicationController itemController
		{
			get 
			{
				if(m_pItemApplicationController == null)
				{
					m_pItemApplicationController = new ItemApplicationController();
					m_pItemApplicationController.doInitialize();
				}
				
				return m_pItemApplicationController;
			}
		}
		
		/// <summary>
		/// 通知
		/// </summary>
		public INotifationApplicationController notificationController
		{
			get {
				
				if (m_pnotifyApplicationController == null)
				{
					m_pnotifyApplicationController = new NotifationApplicationController();
					m_pnotifyApplicationController.doInitialize();
				}
				return m_pnotifyApplicationController;
			}
		}
		
		/// <summary>
		/// Property form of copyApplicationController(); both return the same
		/// CopyApplicationControlle instance.
		/// </summary>
		public ICopyApplicationController copyController
		{
			get {
				return copyApplicationController();
			}
		}
		
		
		public ICopyApplicationController copyApplicationController ()
		{
			if(m_pCopyApplicationController == null)
			{
				m_pCopyApplicationController = new CopyApplicationControlle ();
				m_pCopyApplicationController.doInitialize();
			}
			
			return m_pCopyApplicationController;
		}
		
		/// <summary>
		/// 非主角控制器
		/// </summary>
		public IPlayerApplicationController playerApplicationController ()
		{
			// A separate object from the my-player controller; each is created and reset on its
			// own, the my-player one earlier in resetAllControllers.
			if(m_pPlayerApplicationController == null)
			{
				m_pPlayerApplicationController = new PlayerApplicationController ();
				m_pPlayerApplicationController.doInitialize();
			}
			
			return m_pPlayerApplicationController;
		}

		/// <summary>
		/// 计时控制器
		/// </summary>
		public ITimerApplicationController timerController
		{
			get
			{
				// The timer controller is the first one resetAllControllers resets.
				if (m_timerApplicationController == null)
				{
					m_timerApplicationController = new TimerApplicationController ();
					m_timerApplicationController.doInitialize();
				}
				
				return m_timerApplicationController;
			}
		}
		
		/// <summary>
		/// 角色数据控制
		/// </summary>
		public IRoleDataApplicationController roleDataController
		{
			// Forwards to roleDataApplicationController(), so both paths share the same lazy
			// initialization.
			get {
				return roleDataApplicationController();
			}
		}
		
		public IRoleDataApplicationController roleDataApplicationController ()
		{
			if(m_roleDataApplicationController == null)
			{
				m_roleDataApplicationController = new RoleDataApplicationController();
				m_roleDataApplicationController.doInitialize();
			}
			
			return m_roleDataApplicationController;
		}

		/// <summary>
		/// 虚拟按键控制器
		/// </summary>
		public IVirtualKeyApplicationController virtualKeyApplicationController ()
		{	
			// Unlike the other accessors, this one never calls doInitialize.
			if (m_virtualKeyApplicationController == null)
			{
				m_virtualKeyApplicationController = new VirtualKeyApplicationController ();
			}
			
			return m_virtualKeyApplicationController;
		}

		public IBattleApplicationController battleApplicationController()
		{
			if (m_battleApplicationController == null)
			{
				// The concrete type is BattleApplicationControllerContainer. The AI controller
				// calls getRandomSerial on it each time it builds or switches on an AI, which
				// creates this controller on demand if it is missing.
				m_battleApplicationController = new BattleApplicationControllerContainer();
				m_battleApplicationController.doInitialize();
			}
			
			return m_battleApplicationController;
		}
		
		public ILoadApplicationController loadApplicationController()
		{
			if (m_loadApplicationController == null)
			{
				m_loadApplicationController = new LoadApplicationController();
				m_loadApplicationController.doInitialize();
			}
			
			return m_loadApplicationController;
		}

		/// <summary>
		/// 顶部提示框
		/// </summary>
		public IPromptApplicationController promptController
		{
			// Forwards to promptApplicationController(), so both names return one instance.
			get {
				return promptApplicationController();
			}
		}
		
		/// <summary>
		/// 顶部提示框
		/// </summary>
		public IPromptApplicationController promptApplicationController ()
		{
			if(m_promptApplicationController == null)
			{
				m_promptApplicationController = new PromptApplicationController ();
				m_promptApplicationController.doInitialize();
			}
			
			return m_promptApplicationController;
		}
		
		
		/// <summary>
		/// 确定框
		/// </summary>
		public IPopUpApplicationController popUpController
		{
			get
			{
				// The pop-up controller exists only behind this property; there is no method form.
				if(m_popUpApplicationController == null)
				{
					m_popUpApplicationController = new PopUpApplicationController ();
					m_popUpApplicationController.doInitialize();
				}
				
				return m_popUpApplicationController;
			}
		}

		public IKeepConnectionApplicationController keepConnectionApplicationController()
		{
			// The keep-connection controller is reset even though it is named for a live
			// connection; whatever its doResetController does runs on every scene reset.
			if (m_keepConnectionApplicationController == null)
			{
				m_keepConnectionApplicationController = new KeepConnectionApplicationController();
				m_keepConnectionApplicationController.doInitialize();
			}
			
			return m_keepConnectionApplicationController;

		}

		/// <summary>
		/// 音频控制
		/// </summary>
		public IAudioApplicationController audioApplicationController()
		{
			if (m_audioApplicationcontroller == null)
			{
				m_audioApplicationcontroller = new AudioApplicationController();
				m_audioApplicationcontroller.doInitialize();
			}
		
			return m_audioApplicationcontroller;
		}
		
		/// <summary>
		/// 纹理渲染
		/// </summary>
		public ITextureRenderApplicationController textureRenderApplicationController()
		{
			if (m_textureRenderApplicationcontroller == null)
			{
				m_textureRenderApplicationcontroller = new TextureRenderApplicationController();
				m_textureRenderApplicationcontroller.doInitialize();
			}
			
			return m_textureRenderApplicationcontroller;
		}
		
		/// <summary>
		/// 窗口控制
		/// </summary>
		public IWindowApplicationController windowController
		{
			// Forwards to windowApplicationController(), so both names share the one window
			// controller.
			get {
				return windowApplicationController ();
			}
		}
		
		/// <summary>
		/// 窗口控制
		/// </summary>
		public IWindowApplicationController windowApplicationController()
		{
			if (m_windowApplicationcontroller == null)
			{
				m_windowApplicationcontroller = new WindowApplicationController();
				m_windowApplicationcontroller.doInitialize();
			}
			
			return m_windowApplicationcontroller;
		}
		
		/// <summary>
		/// AI控制
		/// </summary>
		public IAIApplicationController aiApplicationController()
		{
			// doInitialize here allocates the AI stop set. Without it, switchAI(int, bool),
			// aiAvailable, clearAI and doResetController on the AI controller would use a null
			// dictionary.
			if (m_aiApplicationcontroller == null)
			{
				m_aiApplicationcontroller = new AIApplicationController();
				m_aiApplicationcontroller.doInitialize();
			}
			
			return m_aiApplicationcontroller;
		}

		/// <summary>
		/// 碰撞控制
		/// </summary>
		public IRoleCollisionApplicationController roleCollisionApplicationController()
		{
			// The collision controller is reset right after the battle controller and before the
			// AI controller.
			if (m_roleCollisionApplicationcontroller == null)
			{
				m_roleCollisionApplicationcontroller = new RoleCollisionApplicationController();
				m_roleCollisionApplicationcontroller.doInitialize();
			}
			
			return m_roleCollisionApplicationcontroller;
		}

		/// <summary>
		/// 校园控制
		/// </summary>
		public ICampusApplicationController campusApplicationcontroller()
		{
			if (m_campusApplicationcontroller == null)
			{
				m_campusApplicationcontroller = new CampusApplicationController();
				m_campusApplicationcontroller.doInitialize();
			}
			
			return m_campusApplicationcontroller;
		}

		/// <summary>
		/// 指引控制
		/// </summary>
		public IGuideApplicationController guideApplicationcontroller()
		{
			if (m_guideApplicationcontroller == null)
			{
				m_guideApplicationcontroller = new GuideApplicationController();
				m_guideApplicationcontroller.doInitialize();
			}
			
			return m_guideApplicationcontroller;
		}
		
		/// <summary>
		/// 动态加载控制层
		/// </summary>
		public IDynamicLoadApplicationController dynamicLoadApplicationcontroller()
		{
			if (m_dynamicLoadApplicationController == null)
			{
				m_dynamicLoadApplicationController = new DynamicLoadApplicationController();
				m_dynamicLoadApplicationController.doInitialize();
			}
			
			return m_dynamicLoadApplicationController;
		}

		/// <summary>
		/// 中间服控制层
		/// </summary>
		/// <returns>
		/// A <see cref="IRelayServerApplicationController"/>
		/// </returns>
		public IRelayServerApplicationController relayServerApplicationcontroller()
		{
			// The relay server controller is the last one resetAllControllers resets.
			if (m_relayServerApplicationController == null)
			{
				m_relayServerApplicationController = new RelayServerApplicationController();
				m_relayServerApplicationController.doInitialize();
			}
			
			return m_relayServerApplicationController;
		}
	}
}
