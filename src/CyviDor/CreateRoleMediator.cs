/*
 * Runs the login scene's character select and create screen. It listens to framework notifications
 * and to button and toggle events, builds models for existing characters, per-career showcase
 * models and scene NPCs, and moves the login camera between them. Characters are held in
 * m_rolePlayerMap by char id, and m_rolePlayerIdList keeps their slot order. m_currentLookData
 * records what the camera focuses on. Most steps disable global UI events, start a camera move,
 * trigger or tween queue, and continue in its completion callback. The scene must send
 * LOGIN_SCENE_INIT_NOTI before the window shows, because setup reads m_loginSceneScript without a
 * null check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Registers itself as listener on the view's buttons and toggle groups in addEvent, so all
	/// clicks arrive in onUIButtonWrapperClick and onGroupSelectUIToggleButtonWrapper. Tween queues
	/// played with m_tweenKey report back through onUITweenerWrapperQueueComplete.
	/// </summary>
	class CreateRoleMediator : BaseFullScreenApplicationViewMediator, IUIToggleButtonWrapperGroupEventListener, IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Queue ids passed to playTweenerQueue. The same id is stored in TweenUIData and read back
		/// on completion, which is how the mediator knows which panel to hide once its hide tween
		/// ends.
		/// </summary>
		public const int QUEUE_CONFIRM_SHOW = 2;
		public const int QUEUE_CONFIRM_HIDE = 3;
		public const int QUEUE_DELETE_CONFIRM_SHOW = 10;
		public const int QUEUE_DELETE_CONFIRM_HIDE = 11;
		public const int QUEUE_CAREER_SHOW = 6;
		public const int QUEUE_CAREER_HIDE = 7;
		public const int QUEUE_SELECT_SHOW = 5;
		public const int QUEUE_SELECT_HIDE = 8;
		public const int QUEUE_CREATE_SHOW = 4;
		public const int QUEUE_CREATE_HIDE = 9;
		public const int QUEUE_HIDE_ALL = 1;

		/// <summary>
		/// Format patterns filled with the career id in setCareerData. For example, career 2 gives
		/// the sprite names "roleIcon_2", "HalfHead2" and "CareerTxt2".
		/// </summary>
		public const string CAREER_ICON_PREFIX = "roleIcon_{0}";
		public const string CAREER_IMAGE_PREFIX = "CareerHead{0}";
		public const string CAREER_HALF_PREFIX = "HalfHead{0}";
		public const string CAREER_TEXT_PREFIX = "CareerTxt{0}";

		/// <summary>
		/// Number of list rows the scroll math in doScrollToPlayer treats as one visible page.
		/// Lists no longer than this are never scrolled down to reach a row.
		/// </summary>
		public const int PER_SELECT_PAGE_COUNT = 3;

		/// <summary>
		/// Set in doInitUIs and nulled in doDestroyWindowInner. Most handlers dereference it
		/// without checking, so they are only valid while the window exists.
		/// </summary>
		private CreateRoleView m_view = null;

		/// <summary>
		/// Surname and given-name candidates per career id (1 to 4), filled from language config in
		/// doInitUIs and read by randomName.
		/// </summary>
		private Dictionary<int, List<string>> m_careerSureDic;
		private Dictionary<int,List<string>> m_careeNameDic;
		/// <summary>
		/// Middle pieces placed between surname and given name in randomName. The list can be
		/// empty, in which case names get no middle piece.
		/// </summary>
		private List<string> m_fuHaoList;
		private string m_curName;

		/// <summary>
		/// Character models keyed by char id. Every id added here is also appended to
		/// m_rolePlayerIdList, and doRemoveRolePlayer removes it from both, so the two stay in
		/// step.
		/// </summary>
		protected Dictionary<int, IPlayer> m_rolePlayerMap = new Dictionary<int, IPlayer>();
		/// <summary>
		/// Slot order of the characters. An id's index is its born position index in the scene and
		/// its row in the select list.
		/// </summary>
		protected List<int> m_rolePlayerIdList = new List<int>();
		/// <summary>
		/// Career showcase models in scene order, split into one equal contiguous block per career.
		/// getCareerPlayer relies on this layout.
		/// </summary>
		protected List<IPlayer> m_careerPlayerList = new List<IPlayer>();
		/// <summary>
		/// Chosen avatar index within each career's block, stored at position career-1.
		/// doClearScene does not clear it, so the choices carry over to the next showing of the
		/// window.
		/// </summary>
		protected List<int> m_careerPlayerAvatarIndexList = new List<int>();
		protected List<IPlayer> m_npcPlayerList = new List<IPlayer>();

		protected LoginScene m_loginSceneScript = null;
		protected HostCameraBase m_loginCameraScript = null;

		/// <summary>
		/// Id of the character with the largest lastlogouttime seen so far, or -1. It selects the
		/// character focused when the select screen opens.
		/// </summary>
		protected int m_lastLoginPlayerId = -1;
		protected int m_lastLoginPlayerTime = -1;
		protected int m_lastSelectPlayerId = -1;
		/// <summary>
		/// Char id from the last successful create. onHideConfirmWhenCreateRole logs in with it on
		/// a first create, and otherwise it is the model the camera moves to afterwards.
		/// </summary>
		protected int m_lastCreatedPlayerId = -1;
		protected int m_lastDeletePlayerId = -1;
		/// <summary>
		/// Career id currently chosen in the create panel, or -1. It keys the voice lines, the
		/// random names and the create request's roleModel.
		/// </summary>
		protected int m_lastSelectCareer = -1;
		/// <summary>
		/// Voice clip key per career id, played when a career is chosen and stopped when the choice
		/// changes, a role is created or the screen is left.
		/// </summary>
		private Dictionary<int, string> m_roleVocalMap;

		/// <summary>
		/// Set by doLookAtBorn after the list is reset to the top. The CREATE_ROLE_SCROLL_READY
		/// handler clears it and only then scrolls to and focuses the chosen row.
		/// </summary>
		private bool m_waitForScrollEnd = false;

		/// <summary>
		/// Current camera focus. It is recreated in doInitScene and nulled in doClearScene, so
		/// handlers that run after a clear must check it for null.
		/// </summary>
		protected CreateRoleMediator.LookAtPlayerData m_currentLookData = null;

		/// <summary>
		/// True when the account had no character on scene entry. A successful create then logs
		/// straight in instead of returning to the select list.
		/// </summary>
		private bool m_firstCreate = false;

		/// <summary>
		/// The name passed to the base constructor is also the key that doActiveUIEvent and
		/// doDeactiveUIEvent use, and the one given to GameFunction.showMediator.
		/// </summary>
		public CreateRoleMediator()
			: 
			base("CREATE_ROLE_MEDIATOR", "CreateRolePF", 
			     CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0f, true, false, false)
		{
		}

		/// <summary>
		/// Builds the per-career name lists and voice keys once. If the language config row is
		/// missing, it returns early and leaves the dictionaries empty, yet randomName still reads
		/// the career 1 entry.
		/// </summary>
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<CreateRoleView>();

			m_roleVocalMap = new Dictionary<int, string> ();
			m_careerSureDic = new Dictionary<int, List<string>> ();
			m_careeNameDic = new Dictionary<int, List<string>> ();
			m_fuHaoList = new List<string> ();

			LanguageNameConfigData languageNameConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.LANGUAGE_NAME, 1) as LanguageNameConfigData;
			if(languageNameConfigData == null)
			{
				return;
			}

			m_fuHaoList = languageNameConfigData.getFuhaoList();

			// Career ids 1 through 4 are filled here. randomName falls back to career 1 when the
			// chosen career has no entry.
			for(int i=0;i<4;++i)
			{
				int careerId = i+1;

				string sureStr = languageNameConfigData.getSureByCareer(careerId);
				List<string> surelist = new List<string>();
				ConfigDataUtility.parseMultiValue(sureStr,ref surelist);
				m_careerSureDic[careerId] = surelist;

				string nameStr = languageNameConfigData.getNameByCareer(careerId);
				List<string> namelist = new List<string>();
				ConfigDataUtility.parseMultiValue(nameStr,ref namelist);
				m_careeNameDic[careerId] = namelist;

				// The voice key is made from "line_c", the career id and "_select", joined by
				// StringUtils.combine.
				string vocalKey = StringUtils.combine("line_c",new object[]{careerId,"_select"});
				m_roleVocalMap[careerId] = vocalKey;
			}
		}

		/// <summary>
		/// Resets the screen to a blank state before each show: every panel is hidden and the
		/// career toggle selection is cleared, so the show flow decides what appears.
		/// </summary>
		protected override void doPrepareWindow()
		{
			base.doPrepareWindow();
			m_view.m_createWrapper.hide();
			m_view.m_selectWrapper.hide();
			m_view.m_createConfirmWrapper.hide();
			m_view.m_btnRoleCreateGroup.hide();
			m_view.m_careerDescriptContainer.hide();
			m_view.m_btnRoleCreateGroup.clearSelection();
			m_view.m_deleteConfirmWrapper.hide();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("LOGIN_SCENE_ENTER");
			listInnerNotifies.Add("CREATE_ROLE_END");
			listInnerNotifies.Add("CREATE_ROLE_ERROR");
			listInnerNotifies.Add("DELETE_CHAR_END");
			listInnerNotifies.Add("CREATE_ROLE_SCROLL_READY");
			listInnerNotifies.Add("LOGIN_SCENE_CREATE_NOTI");
			listInnerNotifies.Add("LOGIN_SCENE_INIT_NOTI");
			listInnerNotifies.Add("CHAR_LOGIN_SUCCESS_PREPARED");
			listInnerNotifies.Add("NOTI_SERVER_RECONNECTED_ROLE_SELECT");
			listInnerNotifies.Add("RETURN_SERVER_BY_NOTI");
			listInnerNotifies.Add("RANDOM_CREATE_NAME");
		}

		/// <summary>
		/// Single dispatcher for all subscribed notifications. Each branch either continues a flow
		/// started elsewhere, such as create, delete, login or return to server, or restores input
		/// after a server reply.
		/// </summary>
		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name == "LOGIN_SCENE_ENTER")
			{
				// Checked on scene entry, so a character created later in the same visit does not
				// change the login-right-after-create behaviour.
				m_firstCreate = !ApplicationControllerCenter.getInstance().myPlayerApplicationController().hasChar();

				// Input is blocked until the camera flow started by doShowWindowInner finishes and
				// re-enables it.
				doDeactiveUIEvent();

				// If the window is already up, its listeners are re-added and the scene is rebuilt
				// in place; otherwise showing the mediator goes through the normal show path.
				if(isWindowVisibled())
				{
					addEvent();
					
					doShowWindowInner();
				}
				else
				{
					GameFunction.showMediator("CREATE_ROLE_MEDIATOR");
				}
			}
			else if(notification.Name == "RANDOM_CREATE_NAME")
			{
				if(!isWindowVisibled())
				{
					return;
				}
				randomName();
			}
			else if (notification.Name == "CREATE_ROLE_END")
			{
				stopCurrentSelectRoleAudio();
				onCreateRoleSuccess(notification.Body as com.bridano.v2.character.CharInfo);
			}
			else if (notification.Name == "CREATE_ROLE_ERROR")
			{
				// Each error code branch restores a different set of controls. Codes not listed
				// fall through to the last branch, which re-enables both create confirm buttons.
				int ret = Convert.ToInt32(notification.Body);
				// Re-enables UI and the focused model's control if there is a focus, and turns the
				// login button back on.
				if (ret == -1862270923)
				{

					doActiveUIEvent();

					if(m_currentLookData != null)
					{
						doActiveRolePlayerControl(m_currentLookData.player);
					}

					if(m_view != null)
					{
						m_view.m_btnLogin.isEnabled = true;
					}
				}
				else if(ret == -1862270972)
				{
					StatisticsVo.send(25, "0x91000004");

					doActiveUIEvent();

					if(m_currentLookData != null && m_currentLookData.isRolePlayer)
					{
						doActiveRolePlayerControl(m_currentLookData.player);
					}

					if (m_view != null)
					{
						m_view.m_btnLogin.isEnabled = true;
						if(m_view.m_createConfirmWrapper.visible)
						{
							m_view.m_btnCreateOk.isEnabled = true;
							m_view.m_btnCreateCancel.isEnabled = true;
						}
					}
				}
				else if(ret == -1862270762)
				{
					if (m_view != null)
					{
						m_view.m_btnLogin.isEnabled = true;
						if(m_view.m_createConfirmWrapper.visible)
						{
							m_view.m_btnCreateOk.isEnabled = false;
							m_view.m_btnCreateCancel.isEnabled = true;
						}
					}
				}
				else if(ret == -1862270917)
				{
					StatisticsVo.send(25, "0x9100003B");

					doActiveUIEvent();

					if(m_currentLookData != null && m_currentLookData.isRolePlayer)
					{
						doActiveRolePlayerControl(m_currentLookData.player);
					}

					if (m_view != null)
					{
						m_view.m_btnLogin.isEnabled = true;
					}
				}
				else
				{
					// One code shows a prompt that includes the code. Every other code except the
					// one excluded below is reported in hex, and ToString("x") writes negative
					// ints in two's complement, for example -1 becomes "ffffffff".
					if(ret == -1862270968)
					{
						StatisticsVo.send(25, "0x91000008");

						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(2676,
						                                                                                                                                  new object[]{ret}),false,
						                                                                           PromptDefine.AudioStyle.Common);
					}
					else if(ret != -1862270975)
					{
						StatisticsVo.send(25, ret.ToString("x"));
					}

					if (m_view != null)
					{
						m_view.m_btnCreateOk.isEnabled = true;
					}

					if (m_view != null)
					{
						m_view.m_btnCreateCancel.isEnabled = true;
					}
				}
			}
			else if (notification.Name == "DELETE_CHAR_END")
			{
				// The body is cast straight to int, so DELETE_CHAR_END must carry the deleted char
				// id.
				onDeleteRoleSuccess((int)notification.Body);
			}
			else if (notification.Name.Equals("CREATE_ROLE_SCROLL_READY"))
			{
				// Handled only after doLookAtBorn asked for it, so scroll-ready events from other
				// list refreshes are ignored.
				if (m_waitForScrollEnd)
				{
					m_waitForScrollEnd = false;
					doScrollToPlayer(m_lastSelectPlayerId, 0.4f, false);
					// Index 0 was already focused by onLookAtBornComplete; only a later row needs
					// the list scrolled into place first.
					if(m_rolePlayerIdList.IndexOf(m_lastSelectPlayerId) > 0)
					{
						doLookAtPlayer(m_lastSelectPlayerId, true, false, true, 0.5f);
					}
				}
			}
			else if (notification.Name.Equals("LOGIN_SCENE_CREATE_NOTI"))
			{
				// Adds the character model the scene built from a GameObject. The model joins the
				// timer controller later in doInitPlayers.
				doCreatePlayer(notification.Body as CharCreateVO);
			}
			else if(notification.Name.Equals("LOGIN_SCENE_INIT_NOTI"))
			{
				// Only the first scene reference is kept. doClearScene nulls it, so after a clear
				// the next init notification is accepted again.
				if(m_loginSceneScript == null)
				{
					m_loginSceneScript = notification.Body as LoginScene;
					if(m_loginSceneScript != null)
					{
						m_loginCameraScript = m_loginSceneScript.loginCamera;
					}
				}
			}
			else if (notification.Name.Equals("CHAR_LOGIN_SUCCESS_PREPARED"))
			{
				onLoginSuccess();
			}
			else if(notification.Name.Equals("NOTI_SERVER_RECONNECTED_ROLE_SELECT"))
			{
				if(!isWindowVisibled())
				{
					return;
				}

				// After a reconnect, every confirm and login button is enabled again, because any
				// pending request may have been lost.
				if (m_view != null)
				{
					m_view.m_btnLogin.isEnabled = true;
					m_view.m_btnCreateOk.isEnabled = true;
					m_view.m_btnCreateCancel.isEnabled = true;
					m_view.m_btnDeleteOk.isEnabled = true;
					m_view.m_btnDeleteCancel.isEnabled = true;
				}

				doActiveUIEvent();

				if(m_currentLookData != null && m_currentLookData.isRolePlayer)
				{
					doActiveRolePlayerControl(m_currentLookData.player);
				}
			}
			else if(notification.Name.Equals("RETURN_SERVER_BY_NOTI"))
			{
				if (isWindowVisibled())
				{
					// With no focus, a born focus or a career model focus, the create panel path
					// is used; a non-born character focus uses the after-create path.
					if(m_currentLookData == null || m_currentLookData.isBorn || !m_currentLookData.isRolePlayer)
					{
						onReturnServerBeforeCreate();
					}
					else
					{
						onReturnServerAfterCreate();
					}
				}
				else
				{
					// The window is not visible, so there is no scene to tear down here and the
					// game reset is asked for directly.
					sendNotification("RESET_GAME", null, string.Empty);
				}
			}
		}

		/// <summary>
		/// doInitScene must run first because it creates m_currentLookData, which doInitPlayers'
		/// callers and the look-at flows write into. With characters the select list opens; without
		/// any the camera goes to the create dummy.
		/// </summary>
		protected override void doShowWindowInner()
		{
			doInitScene();
			doInitPlayers();

			if(m_rolePlayerIdList.Count > 0)
			{
				doLookAtBorn();
			}
			else
			{
				doLookAtDummy();
			}

			ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(4, null, null);
			ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().start();
		}

		/// <summary>
		/// Hiding tears down all models and camera state, so every show starts from doInitScene
		/// again.
		/// </summary>
		protected override void doHideWindowInner()
		{
			doClearScene();
		}

		/// <summary>
		/// doClearScene dereferences m_view, so it runs only when the view still exists.
		/// </summary>
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			if(m_view != null)
			{
				doClearScene();
			}

			m_view = null;
		}

		protected override void addEvent()
		{
			base.addEvent();
			m_view.m_btnRoleCreateGroup.addListener(this);
			m_view.m_btnGotoSelect.addListener(this);
			m_view.m_btnRoleSelectGroup.addListener(this);
			m_view.m_btnLogin.addListener(this);
			m_view.m_btnCreateTry.addListener(this);
			m_view.m_btnRandom.addListener(this);
			m_view.m_btnCreateOk.addListener(this);
			m_view.m_btnCreateCancel.addListener(this);
			m_view.m_btnDeleteOk.addListener(this);
			m_view.m_btnDeleteCancel.addListener(this);
			m_view.m_btnBackServer.addListener(this);
			m_view.m_careerAvatarSelectGroup.addListener(this);
		}

		protected override void removeEvent()
		{
			base.removeEvent();
			m_view.m_btnRoleCreateGroup.removeListener(this);
			m_view.m_btnGotoSelect.removeListener(this);
			m_view.m_btnRoleSelectGroup.removeListener(this);
			m_view.m_btnLogin.removeListener(this);
			m_view.m_btnCreateTry.removeListener(this);
			m_view.m_btnRandom.removeListener(this);
			m_view.m_btnCreateOk.removeListener(this);
			m_view.m_btnCreateCancel.removeListener(this);
			m_view.m_btnDeleteOk.removeListener(this);
			m_view.m_btnDeleteCancel.removeListener(this);
			m_view.m_btnBackServer.removeListener(this);
			m_view.m_careerAvatarSelectGroup.removeListener(this);
		}

		/// <summary>
		/// Needs m_loginSceneScript and m_loginCameraScript from LOGIN_SCENE_INIT_NOTI. The camera
		/// first targets the select dummy, so it has a target before any model is focused.
		/// </summary>
		protected void doInitScene()
		{
			if(m_loginSceneScript.createSuccessEffect != null)
			{
				m_loginSceneScript.createSuccessEffect.hide();
			}

			m_loginCameraScript.setupCamera(null, m_loginSceneScript.cameraRegions, null);
			m_loginCameraScript.setReplaceTarget(m_loginSceneScript.selectDummyPlayer);
			m_loginCameraScript.setReplaceTargetHeight(0);

			m_currentLookData = new CreateRoleMediator.LookAtPlayerData();
		}
		
		/// <summary>
		/// Undoes everything doInitScene, doInitPlayers and the look-at flows set up, and resets
		/// all remembered ids to -1 so the next show chooses its focus afresh.
		/// </summary>
		protected void doClearScene()
		{
			ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().stop();
			if(m_loginCameraScript != null)
			{
				m_loginCameraScript.setHost(null);
				m_loginCameraScript.setReplaceTarget(null);
				m_loginCameraScript.setReplaceTargetHeight(0);
				m_loginCameraScript.unsetupCamera();
			}

			// 此处需要特别注意，移除场上的所有玩家，不能去寻找并删除单个玩家，可能还有特效跟随他们
			ApplicationControllerCenter.getInstance().timerController.removeAllPlayers();

			// Runs after the timer controller has released every player and before the id list is
			// cleared, because it walks that list to find the models to destroy.
			doRemoveRolePlayers();

			m_rolePlayerMap.Clear();
			m_rolePlayerIdList.Clear();
			m_careerPlayerList.Clear();
			m_npcPlayerList.Clear();
			m_loginSceneScript = null;
			m_loginCameraScript = null;
			m_currentLookData = null;

			m_lastLoginPlayerId = -1;
			m_lastLoginPlayerTime = -1;
			m_lastSelectPlayerId = -1;
			m_lastCreatedPlayerId = -1;
			m_lastDeletePlayerId = -1;
			m_lastSelectCareer = -1;

			// The list toggle selection is cleared so a later show does not start with a stale row
			// marked.
			m_view.m_btnRoleSelectGroup.clearSelection();

			ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByScene(GameCommonRes.instance.audioId_bgmCreateSelectRole,
			                                                                            AudioPlayer.StopMode.FadeOut,
			                                                                            true,-1f,-1f,false);
			ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByScene(GameCommonRes.instance.audioId_bgmCreateRole,
			                                                                                      AudioPlayer.StopMode.FadeOut,
			                                                                                      true,-1f,-1f,false);
		}

		protected void doRemoveRolePlayers()
		{
			// Destroys each character model through the player controller. The map and list
			// themselves are cleared by the caller.
			for (int i=0,count=m_rolePlayerIdList.Count; i<count; ++i)
			{
				if (m_rolePlayerMap.ContainsKey(m_rolePlayerIdList[i]))
				{
					ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_rolePlayerMap[m_rolePlayerIdList[i]], false);
				}
			}
		}

		/// <summary>
		/// Builds character, career and NPC models without registering them with the timer
		/// controller; doInitPlayers does the same and also registers them.
		/// </summary>
		protected void doCreatePlayers()
		{
			List<com.bridano.v2.character.CharInfo> clist = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCharList();
			if (clist.Count > 0)
			{
				for (int i=0,count=clist.Count; i<count; ++i)
				{
					doAddRolePlayer(clist[i], null, false);
				}
			}

			if (m_careerPlayerList.Count <= 0)
			{
				int careerCount = CareerDefine.careerIdList.Length;
				int careerPlayerCount = m_loginSceneScript.careerPlayers.Count;
				// Integer division groups the career models: with 4 career ids and 12 scene
				// models, each career gets 3, and any remainder models are left over at the end.
				int perCareerPlayerCount = (int)(careerPlayerCount/careerCount);
				while(m_careerPlayerAvatarIndexList.Count < careerCount)
				{
					// One random starting avatar per career, picked from 0 to
					// perCareerPlayerCount-1, is added only for careers that do not have one yet.
					m_careerPlayerAvatarIndexList.Add(UtilityFunction.rangeInt(0, perCareerPlayerCount-1));
				}

				int curCareerIndex = 0;
				int curCareerPlayerIndex = 0;
				IPlayer player = null;
				for (int i=0; i<careerPlayerCount; ++i)
				{
					// Career models get uniqueID*10 as their real model id, which keeps the value
					// apart from the scene object's own id.
					player = createPlayer(m_loginSceneScript.careerPlayers[i], RoleData.RoleType.TYPE_NPC, m_loginSceneScript.careerPlayers[i].uniqueID*10);
					m_careerPlayerList.Add(player);

					// Only the model at the career's chosen avatar index is visible; the others in
					// the block stay hidden until getCareerPlayer swaps them.
					if(curCareerPlayerIndex == m_careerPlayerAvatarIndexList[curCareerIndex])
					{
						player.show();
					}
					else
					{
						player.hide();
					}

					curCareerPlayerIndex++;

					// Moves on to the next career's block. With 3 models per career, i = 3 starts
					// career index 1 at avatar slot 0.
					if(curCareerPlayerIndex >= perCareerPlayerCount)
					{
						curCareerIndex++;
						curCareerPlayerIndex = 0;
					}
				}
			}

			if (m_npcPlayerList.Count <= 0)
			{
				for (int i=0,count=m_loginSceneScript.npcPlayers.Count; i<count; ++i)
				{
					m_npcPlayerList.Add(createPlayer(m_loginSceneScript.npcPlayers[i], RoleData.RoleType.TYPE_NPC));
				}
			}
		}
		
		protected void doCreatePlayer(CharCreateVO vo)
		{
			doAddRolePlayer(vo.charInfo, vo.go, false);
		}

		/// <summary>
		/// Registers the character models created earlier through notifications with the timer
		/// controller and reapplies their weapons. Career and NPC models are built only if the
		/// lists are empty, so a repeated call does not duplicate them.
		/// </summary>
		protected void doInitPlayers()
		{
			if (m_rolePlayerIdList.Count > 0)
			{
				IPlayer player = null;
				for (int i=0,count=m_rolePlayerIdList.Count; i<count; ++i)
				{
					if (!m_rolePlayerMap.ContainsKey(m_rolePlayerIdList[i]))
					{
						continue;
					}

					player = m_rolePlayerMap[m_rolePlayerIdList[i]];

					ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
					player.changeWeapon(player.getRoleData().weaponid,true);
				}
			}

			if (m_careerPlayerList.Count <= 0)
			{
				int careerCount = CareerDefine.careerIdList.Length;
				int careerPlayerCount = m_loginSceneScript.careerPlayers.Count;
				int perCareerPlayerCount = (int)(careerPlayerCount/careerCount);
				while(m_careerPlayerAvatarIndexList.Count < careerCount)
				{
					m_careerPlayerAvatarIndexList.Add(UtilityFunction.rangeInt(0, perCareerPlayerCount-1));
				}

				int curCareerIndex = 0;
				int curCareerPlayerIndex = 0;
				IPlayer player = null;
				for (int i=0; i<careerPlayerCount; ++i)
				{
					player = createPlayer(m_loginSceneScript.careerPlayers[i], RoleData.RoleType.TYPE_NPC, m_loginSceneScript.careerPlayers[i].uniqueID*10);
					m_careerPlayerList.Add(player);

					ApplicationControllerCenter.getInstance().timerController.addPlayer(m_careerPlayerList[i]);
					// The count check stops the lookup when leftover models beyond the last full
					// block would otherwise index past the avatar list; those extra models stay
					// hidden.
					if(curCareerIndex < m_careerPlayerAvatarIndexList.Count &&
					   curCareerPlayerIndex == m_careerPlayerAvatarIndexList[curCareerIndex])
					{
						player.show();
					}
					else
					{
						player.hide();
					}

					curCareerPlayerIndex++;
					
					if(curCareerPlayerIndex >= perCareerPlayerCount)
					{
						curCareerIndex++;
						curCareerPlayerIndex = 0;
					}
				}
			}

			if (m_npcPlayerList.Count <= 0)
			{
				for (int i=0,count=m_loginSceneScript.npcPlayers.Count; i<count; ++i)
				{
					m_npcPlayerList.Add(createPlayer(m_loginSceneScript.npcPlayers[i], RoleData.RoleType.TYPE_NPC));
					ApplicationControllerCenter.getInstance().timerController.addPlayer(m_npcPlayerList[i]);
				}
			}
		}
		
		/// <summary>
		/// Duplicate char ids are ignored. The new model is placed at the born position for the
		/// next free slot, so slot order equals arrival order.
		/// </summary>
		protected void doAddRolePlayer(com.bridano.v2.character.CharInfo charInfo, GameObject go, bool addToTimer)
		{
			if (m_rolePlayerMap.ContainsKey(charInfo.char_id))
			{
				return;
			}

			// Keeps the character with the latest lastlogouttime: with times 100, then 300, then
			// 200, the second character ends up as the last login.
			if(m_lastLoginPlayerId == -1 || m_lastLoginPlayerTime < charInfo.lastlogouttime)
			{
				m_lastLoginPlayerId = charInfo.char_id;
				m_lastLoginPlayerTime = charInfo.lastlogouttime;
			}

			IPlayer player = createPlayer(charInfo, m_loginSceneScript.getBornPosition(m_rolePlayerIdList.Count), go, addToTimer);
			m_rolePlayerIdList.Add(charInfo.char_id);
			m_rolePlayerMap.Add(charInfo.char_id, player);
		}

		/// <summary>
		/// Releases the model from the timer controller before destroying it. The remaining slots
		/// keep their old positions until doResetRolePosition moves them.
		/// </summary>
		protected void doRemoveRolePlayer(int uid)
		{
			if (!m_rolePlayerMap.ContainsKey(uid))
			{
				return;
			}

			IPlayer player = m_rolePlayerMap[uid];
			m_rolePlayerMap.Remove(uid);
			m_rolePlayerIdList.Remove(uid);

			ApplicationControllerCenter.getInstance().timerController.removePlayer(player);
			ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player, false);
			player = null;
		}
		
		/// <summary>
		/// Fills the select list with one row per character plus one extra row at the end, which
		/// setData marks with the third argument as the create entry. Missing rows are cloned from
		/// row 0, and rows beyond that are cleared.
		/// </summary>
		protected void doUpdateRolePlayerListData()
		{
			int i = 0;
			// For example, 2 characters give len 3: rows 0 and 1 hold characters and row 2 is the
			// create slot.
			int len = m_rolePlayerIdList.Count + 1;
			RoleSelectItemView itemView = null;
			GameObject go = null;
			for (; i<len; ++i)
			{
				if (i < m_view.m_btnRoleSelectGroup.getChildrenCount())
				{
					itemView = m_view.m_btnRoleSelectGroup.getChildWrapperByIndex(i) as RoleSelectItemView;
				}
				else
				{
					go = UIWrapperHelper.instance.clone(m_view.m_btnRoleSelectGroup.getChildWrapperByIndex(0).gameObject, m_view.m_btnRoleSelectGroup.gameObject);
					itemView = go.GetComponent<RoleSelectItemView>();
					m_view.m_btnRoleSelectGroup.addChildWrapper(itemView);
				}

				if (i < m_rolePlayerIdList.Count)
				{
					// Character rows forward their delete button clicks here;
					// onUIButtonWrapperClick tells them apart by buttonKey "delete".
					itemView.deleteButton.addListener(this);
					itemView.setData(m_rolePlayerMap[m_rolePlayerIdList[i]], m_rolePlayerIdList.Count);

				}
				else
				{
					itemView.deleteButton.removeListener(this);
					itemView.setData(null, m_rolePlayerIdList.Count,true);
				}

				// New rows are also added to the grid, so the grid holds at least as many items as
				// the group has children.
				if (i >= m_view.m_btnRoleSelectGrid.getItemCount())
				{
					m_view.m_btnRoleSelectGrid.addItem(itemView.gameObject);
				}
			}

			int totalCount = m_view.m_btnRoleSelectGroup.getChildrenCount();
			// Rows left over from a longer list (for example after a delete) get null data and
			// lose the delete listener, but stay as children.
			if (totalCount > len)
			{
				i = totalCount-1;
				for (; i>=len; --i)
				{
					itemView = m_view.m_btnRoleSelectGroup.getChildWrapperByIndex(i) as RoleSelectItemView;
					itemView.deleteButton.removeListener(this);
					itemView.setData(null, m_rolePlayerIdList.Count);
				}
			}
		}

		/// <summary>
		/// Returns the last login id only if it is positive and still in the current list,
		/// otherwise -1. The two tryGet methods below follow the same rule for their own ids.
		/// </summary>
		protected int tryGetLastLoginRolePlayerId()
		{
			if(m_lastLoginPlayerId > 0)
			{
				int index = m_rolePlayerIdList.IndexOf(m_lastLoginPlayerId);
				if(index != -1)
				{
					return m_rolePlayerIdList[index];
				}
			}

			return -1;
		}
		
		protected int tryGetNewestRolePlayerId()
		{
			if(m_lastCreatedPlayerId > 0)
			{
				int index = m_rolePlayerIdList.IndexOf(m_lastCreatedPlayerId);
				if(index != -1)
				{
					return m_rolePlayerIdList[index];
				}
			}

			return -1;
		}
		
		protected int tryGetLastSelectRolePlayerId()
		{
			if(m_lastSelectPlayerId > 0)
			{
				int index = m_rolePlayerIdList.IndexOf(m_lastSelectPlayerId);
				if(index != -1)
				{
					return m_rolePlayerIdList[index];
				}
			}

			return -1;
		}

		/// <summary>
		/// Gives the player keyboard control of the model and shows the control panel; the
		/// deactivate method undoes both and hides the panel even when no model is passed.
		/// </summary>
		protected void doActiveRolePlayerControl(IPlayer rolePlayer)
		{
			if(rolePlayer == null)
			{
				return;
			}

			rolePlayer.getFighter().enableKeyControl(false);
			GameFunction.showMediator("CONTROL_PANEL_MEDIATOR");
		}

		protected void doDeactiveRolePlayerControl(IPlayer rolePlayer)
		{
			if(rolePlayer != null)
			{
				rolePlayer.getFighter().disableKeyControl(false);
			}
			GameFunction.hideMediator("CONTROL_PANEL_MEDIATOR");
		}

		/// <summary>
		/// Opens the select list for an account with characters. The list is reset to the top and
		/// the chosen row waits for CREATE_ROLE_SCROLL_READY, while a character in row 0 is focused
		/// as soon as the camera finishes.
		/// </summary>
		protected void doLookAtBorn()
		{
			doDeactiveUIEvent();

			m_loginSceneScript.hideCareerSelectedEffects();

			m_view.m_selectScrollView.show();
			doUpdateRolePlayerListData();

			m_lastSelectPlayerId = tryGetLastLoginRolePlayerId();

			// For a character below the first row, selection is cleared until the scroll-ready
			// handler selects the row after scrolling.
			if(m_rolePlayerIdList.IndexOf(m_lastSelectPlayerId) > 0)
			{
				m_view.m_btnRoleSelectGroup.noSelection();
			}

			m_view.m_btnRoleSelectGrid.resetPosition();
			m_view.m_selectScrollView.scrollToTop(true);
			m_waitForScrollEnd = true;

			tweenSelectShow(null);

			SceneCameraPoint cpoint = m_loginSceneScript.roleSelectCameraPoint;
			m_loginCameraScript.setReplaceTarget(m_loginSceneScript.selectDummyPlayer);
			m_loginCameraScript.setReplaceTargetHeight(0);

			// When startFollow returns false, the completion is called directly so the flow still
			// reaches its focus and input steps.
			if(!m_loginCameraScript.startFollow(false, true, false, false, Vector3.zero, 
			                                    8.2f,
			                                    Vector3.zero, 
			                                    0f, 
			                                    TweenPosition.Method.Linear, 
			                                    TweenRotation.Method.Linear, 
			                                    TweenFOV.Method.Linear, 
			                                    TweenRotation.Method.Linear, 
			                                    0f, false, onLookAtBornComplete, 0, false))
			{
				onLookAtBornComplete();
			}
		}

		/// <summary>
		/// Locks the camera, then focuses the chosen character only for index 0. For index -1 the
		/// map lookup in the int overload finds nothing, and later rows are handled by the
		/// scroll-ready branch.
		/// </summary>
		protected void onLookAtBornComplete()
		{
			m_loginCameraScript.lockCameraType = SceneConfigEnums.CameraLockType.All;

			if(m_rolePlayerIdList.IndexOf(m_lastSelectPlayerId) <= 0)
			{
				doLookAtPlayer(m_lastSelectPlayerId, true, false, false, 0.5f);
			}
		}
		
		/// <summary>
		/// Moves the camera onto a model and records it as the focus. It first winds down the
		/// previous focus, then continues through a camera follow or a close-up trigger whose
		/// callback is onDoLookAtPlayerComplete. Calling it again for the focused model does
		/// nothing.
		/// </summary>
		protected void doLookAtPlayer(IPlayer player, bool isRolePlayer, bool isNew, bool isBorn, float duration=0.5f)
		{
			if (player == null)
			{
				return;
			}

			if(m_currentLookData.player == player)
			{
				return;
			}

			if (m_currentLookData.player != null)
			{
				// A character focus loses keyboard control. A career focus plays its select-end
				// trigger and turns back to its scene direction when that trigger completes.
				if(m_currentLookData.isRolePlayer)
				{
					doDeactiveRolePlayerControl(m_currentLookData.player);
				}
				else
				{
					int cid = m_currentLookData.player.getRoleData().getConfigID();
					SceneTriggerPoint preTrigger = m_loginSceneScript.getCareerSelectEndBehavior(cid);

					if (preTrigger != null)
					{
						(preTrigger as SceneActionTriggerPoint).config.finishReturnOriginBehavior = false;
						
						m_currentLookData.player.getFighter().getPlayerDataMediator().setReplaceIdleBehavior(1002);
						
						TriggerManager.instance.startTriggerWith(9, preTrigger, m_currentLookData.player.getFighter(), onDoCareerBehaviorTriggerComplete, m_currentLookData.player);
					}
				}
			}

			m_currentLookData.player = player;
			m_currentLookData.isRolePlayer = isRolePlayer;
			m_currentLookData.isNew = isNew;
			m_currentLookData.isBorn = isBorn;

			// Input stays disabled until onDoLookAtPlayerComplete or one of its follow-ups
			// re-enables it.
			doDeactiveUIEvent();

			m_loginCameraScript.lockCameraType = SceneConfigEnums.CameraLockType.None;
			m_loginCameraScript.setHost(m_currentLookData.player);
			m_loginCameraScript.setReplaceTarget(null);
			m_loginCameraScript.setReplaceTargetHeight(0);
			m_loginCameraScript.setIgnoreRegions(false);
 
			if(m_currentLookData.isRolePlayer)
			{
				m_loginSceneScript.hideCareerSelectedEffects();

				// The selection is remembered so that returning from the create panel can refocus
				// this character.
				m_lastSelectPlayerId = m_currentLookData.player.getRoleData().uniqueID;

				m_currentLookData.player.setKeepFaceCamera(true, m_loginCameraScript.getRealTimeRotation().y);

				m_currentLookData.player.getFighter().getPlayerSprite().setFreeTurn(true);

				// Born and new focuses are scrolled later by their own flows, so only ordinary
				// selections scroll here.
				if(!m_currentLookData.isBorn && !m_currentLookData.isNew)
				{
					doScrollToPlayer(m_currentLookData.player.getRoleData().uniqueID, 0.2f, false);
				}
			}
			else
			{
				int cid = m_currentLookData.player.getRoleData().getConfigID();

				m_loginSceneScript.showCareerSelectedEffect(cid, m_currentLookData.player.getPosition3());

				SceneTriggerPoint preTrigger = m_loginSceneScript.getCareerCloseUpTrigger(cid);
				if (preTrigger != null)
				{
					// The close-up trigger replaces the camera follow below; its callback finishes
					// the look-at, which is why the method returns early.
					TriggerManager.instance.startTriggerWith(9, preTrigger, m_currentLookData.player.getFighter(), onDoCareerCloseUpTriggerComplete, m_currentLookData);
					return;
				}
			}

			if(!m_loginCameraScript.startFollow(duration, true, onDoLookAtPlayerComplete, 0, false))
			{
				onDoLookAtPlayerComplete();
			}
		}

		protected void onDoCareerBehaviorTriggerComplete(SceneTriggerPoint point, System.Object param)
		{
			IPlayer player = param as IPlayer;
			if(player != null)
			{
				int cid = player.getRoleData().getConfigID();
				player.getFighter().getPlayerSprite().turnRealDirection(m_loginSceneScript.getCareerPlayerDirection(cid));
			}
		}
		
		/// <summary>
		/// Silently ignores ids that are not character models, including -1 from the tryGet
		/// methods.
		/// </summary>
		protected void doLookAtPlayer(int uid, bool isRolePlayer, bool isNew, bool isBorn, float duration=0.5f)
		{
			if (m_rolePlayerMap.ContainsKey(uid))
			{
				doLookAtPlayer(m_rolePlayerMap[uid], isRolePlayer, isNew, isBorn, duration);
			}
		}

		protected void onDoCareerCloseUpTriggerComplete(SceneTriggerPoint point, System.Object param)
		{
			onDoLookAtPlayerComplete();
		}
		
		/// <summary>
		/// Finishes a look-at according to the focus kind. A born or visible-list character gets
		/// control and input back. A new character, or one whose list is hidden, first reopens and
		/// refills the list. A career model starts its select trigger and shows the career panel at
		/// once, without waiting for the trigger.
		/// </summary>
		protected void onDoLookAtPlayerComplete()
		{
			if(m_currentLookData.player != null)
			{
				m_loginCameraScript.lockCameraType = SceneConfigEnums.CameraLockType.None;

				if(m_currentLookData.isRolePlayer)
				{
					if(m_currentLookData.isBorn)
					{
						m_currentLookData.player.setKeepFaceCamera(true, m_loginCameraScript.getRealTimeRotation().y);
						doActiveRolePlayerControl(m_currentLookData.player);
						doActiveUIEvent();
					}
					else if(m_currentLookData.isNew || !m_view.m_selectScrollView.visible)
					{
						m_view.m_selectScrollView.show();
						doUpdateRolePlayerListData();
						doScrollToPlayer(m_currentLookData.player.getRoleData().uniqueID, 0.0f, true);

						tweenSelectShow(onShowSelectListWhenLookAtPlayer);
					}
					else
					{
						m_currentLookData.player.setKeepFaceCamera(true, m_loginCameraScript.getRealTimeRotation().y);
						doActiveRolePlayerControl(m_currentLookData.player);
						doActiveUIEvent();
					}
				}
				else
				{
					int cid = m_currentLookData.player.getRoleData().getConfigID();
					string bname = m_loginSceneScript.getCareerSelectIngBehavior(cid);
					trySetPlayerReplacedIdleBehavior(m_currentLookData.player, bname);

					SceneTriggerPoint preTrigger = m_loginSceneScript.getCareerSelectBehavior(cid);
					if (preTrigger != null)
					{
						(preTrigger as SceneActionTriggerPoint).config.finishReturnOriginBehavior = false;
						
						TriggerManager.instance.startTriggerWith(9, preTrigger, m_currentLookData.player.getFighter(), onDoCareerSelectTriggerRealComplete, m_currentLookData.player);
					}

					// Called without waiting, so the career panel and input come back while the
					// select animation is still playing; the trigger's own callback only fixes the
					// facing.
					onDoCareerSelectTriggerComplete(null, null);
				}
			}
		}
		
		/// <summary>
		/// Runs when the select list show tween ends, then scrolls smoothly to the row and hands
		/// back control and input.
		/// </summary>
		protected void onShowSelectListWhenLookAtPlayer(int tweenId)
		{
			if(m_currentLookData.player != null && m_currentLookData.isRolePlayer)
			{
				m_currentLookData.player.setKeepFaceCamera(true, m_loginCameraScript.getRealTimeRotation().y);
				doScrollToPlayer(m_currentLookData.player.getRoleData().uniqueID, 0.2f, false);
				doActiveRolePlayerControl(m_currentLookData.player);
				doActiveUIEvent();
			}
		}

		/// <summary>
		/// Turns the career model to its scene direction, fills the career panel for its config id
		/// and shows the panel if it is hidden.
		/// </summary>
		protected void onDoCareerSelectTriggerComplete(SceneTriggerPoint point, System.Object param)
		{
			if(m_currentLookData.player != null)
			{
				int cid = m_currentLookData.player.getRoleData().getConfigID();
				m_currentLookData.player.getFighter().getPlayerSprite().turnRealDirection(m_loginSceneScript.getCareerPlayerDirection(cid));

				doActiveUIEvent();

				setCareerData(cid);

				if(!m_view.m_careerDescriptContainer.visible)
				{
					tweenCareerShow();
				}
			}
		}

		protected void onDoCareerSelectTriggerRealComplete(SceneTriggerPoint point, System.Object param)
		{
			IPlayer player = param as IPlayer;
			if(player != null)
			{
				int cid = player.getRoleData().getConfigID();
				player.getFighter().getPlayerSprite().turnRealDirection(m_loginSceneScript.getCareerPlayerDirection(cid));
			}
		}

		/// <summary>
		/// An empty behaviour name leaves the idle behaviour unchanged; otherwise the name is
		/// mapped to an action id through PlayerBehaviorDefine.
		/// </summary>
		protected void trySetPlayerReplacedIdleBehavior(IPlayer player, string behavior)
		{
			if(string.IsNullOrEmpty(behavior))
			{
				return;
			}
			
			int bid = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(behavior);

			player.getFighter().getPlayerDataMediator().setReplaceIdleBehavior(bid);
		}

		protected int tryGetPlayerBehaviorId(string behavior)
		{
			if(string.IsNullOrEmpty(behavior))
			{
				return -1;
			}
			
			return PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(behavior);
		}

		/// <summary>
		/// Moves the camera to the create dummy. If a career model is focused, its panel is hidden
		/// and its select-end trigger plays first, and the camera move continues from that
		/// trigger's callback.
		/// </summary>
		protected void doLookAtDummy()
		{
			m_loginCameraScript.lockCameraType = SceneConfigEnums.CameraLockType.None;

			if(m_currentLookData.player != null)
			{
				if(m_currentLookData.isRolePlayer)
				{
					doDeactiveRolePlayerControl(m_currentLookData.player);
				}
				else
				{
					doDeactiveUIEvent();

					int cid = m_currentLookData.player.getRoleData().getConfigID();

					SceneTriggerPoint preTrigger = m_loginSceneScript.getCareerSelectEndBehavior(cid);

					if(m_view.m_careerDescriptContainer.visible)
					{
						tweenCareerHide();
					}

					if (preTrigger != null)
					{
						(preTrigger as SceneActionTriggerPoint).config.finishReturnOriginBehavior = false;
						
						m_currentLookData.player.getFighter().getPlayerDataMediator().setReplaceIdleBehavior(1002);
						
						TriggerManager.instance.startTriggerWith(9, preTrigger, m_currentLookData.player.getFighter(), onDoCareerSelectEndTriggerComplete, m_currentLookData);
						
						return;
					}
				}
			}
			
			onDoCareerSelectEndTriggerComplete(null, null);
		}
		
		/// <summary>
		/// Clears the focus, then moves the camera to the create camera point. With no characters
		/// on the account the duration is 0, so the camera cuts straight there.
		/// </summary>
		protected void onDoCareerSelectEndTriggerComplete(SceneTriggerPoint point, System.Object param)
		{
			if(m_currentLookData.player != null)
			{
				if(!m_currentLookData.isRolePlayer)
				{
					int cid = m_currentLookData.player.getRoleData().getConfigID();
					
					m_currentLookData.player.getFighter().getPlayerSprite().turnRealDirection(m_loginSceneScript.getCareerPlayerDirection(cid));
				}
				
				m_currentLookData.player = null;
			}

			m_loginSceneScript.hideCareerSelectedEffects();

			SceneCameraPoint cpoint = m_loginSceneScript.roleCreateCameraPoint;
			m_loginCameraScript.setReplaceTarget(m_loginSceneScript.createDummyPlayer);
			m_loginCameraScript.setReplaceTargetHeight(0);

			float duration = ApplicationControllerCenter.getInstance().myPlayerApplicationController().hasChar() ? 0.5f : 0;
			if(!m_loginCameraScript.startMoveTo(
				cpoint.hasCameraPosition(), 
				cpoint.hasCameraRotation(), 
				cpoint.hasCameraFOV(), 
				cpoint.getCameraPosition(), 
				cpoint.getCameraRotation(), 
				cpoint.getCameraFOV(),
				TweenPosition.Method.Linear, 
				TweenRotation.Method.Linear, 
				TweenFOV.Method.Linear, 
				duration, 
				onLookAtDummyComplete,
				0,
				false))
			{
				onLookAtDummyComplete();
			}
		}

		/// <summary>
		/// The select list hide is skipped, and the create group show is skipped when the create
		/// wrapper is already visible, so they finish at once instead of animating.
		/// </summary>
		protected void onLookAtDummyComplete()
		{
			m_loginCameraScript.lockCameraType = SceneConfigEnums.CameraLockType.All;

			doActiveUIEvent();
			tweenSelectHide(null, true);
			tweenCreateShow(null, m_view.m_createWrapper.visible);
		}

		/// <summary>
		/// Selects the row for uid and scrolls so that it sits on the last row of a three-row page.
		/// Rows 0 and 1 only return the list to the top, and uids not in the list are ignored.
		/// </summary>
		protected void doScrollToPlayer(int uid, float duration, bool directly=false)
		{
			int index = m_rolePlayerIdList.IndexOf(uid);

			if(index != -1)
			{
				m_view.m_btnRoleSelectGroup.selectChildWrapperByIndex(index);
				int count = m_rolePlayerIdList.Count;
				if(count > PER_SELECT_PAGE_COUNT && index >= 2)
				{
					// For example, 5 characters and index 3 give preIndex 1 and preCount 2, so the
					// list scrolls to 0.5 of its range.
					int preIndex = index - PER_SELECT_PAGE_COUNT + 1;
					int preCount = count - PER_SELECT_PAGE_COUNT;
					if(directly)
					{
						m_view.m_selectScrollView.scrollToDirectly(0,(float)preIndex/preCount);
					}
					else
					{
						m_view.m_selectScrollView.springTo(0, (float)preIndex/ preCount, duration);
					}
				}
				else if(m_view.m_selectScrollView.scrollPercent.y > 0f)
				{
					if(directly)
					{
						m_view.m_selectScrollView.scrollToTopDirectly();
					}
					else
					{
						m_view.m_selectScrollView.springTo(0, 0, duration);
					}
				}
			}
		}

		/// <summary>
		/// These toggle the global UI event gate keyed by this mediator's name; most camera and
		/// tween flows disable it at the start and enable it on completion.
		/// </summary>
		protected void doActiveUIEvent()
		{
			UIRootWrapper.instance.enableGlobalEvent("CREATE_ROLE_MEDIATOR");
		}

		protected void doDeactiveUIEvent()
		{
			UIRootWrapper.instance.disableGlobalEvent("CREATE_ROLE_MEDIATOR");
		}

		/// <summary>
		/// Behaviour ids of zero or below are ignored.
		/// </summary>
		protected void doBehaviorAction(IPlayer player, int behaiovrId)
		{
			if(behaiovrId > 0)
			{
				DoBehaviorAction param = new DoBehaviorAction();
				param.behaviorId = behaiovrId;
				player.getFighter().doAction(param);
			}
		}

		/// <summary>
		/// A fresh random name is written into the input before the confirm dialog opens.
		/// </summary>
		protected void onCreateButtonClicked()
		{
			randomName();
			tweenConfirmShow();
		}

		protected void onRandomButtonClicked()
		{
			randomName();
		}

		protected void onCreateOkButtonClicked()
		{
			doRealCreatePlayer();
		}

		protected void onCreateCancelButtonClicked()
		{
			tweenConfirmHide();
		}

		protected void onReturnServerButtonClicked()
		{
			doDeactiveUIEvent();
			tweenHideAll(onHideAllWhenReturnServer);
		}

		/// <summary>
		/// Hides everything and then goes through the same window close and fade path as the return
		/// button.
		/// </summary>
		protected void onReturnServerAfterCreate()
		{
			doDeactiveUIEvent();

			if(m_view.m_deleteConfirmWrapper.visible)
			{
				tweenDeleteConfirmShow();
			}

			tweenHideAll(onTweenCompleteWhenReturnServer);
		}

		/// <summary>
		/// Closes the create-side panels, and the create group's hide tween starts the
		/// return-to-server chain.
		/// </summary>
		protected void onReturnServerBeforeCreate()
		{
			doDeactiveUIEvent();

			if(m_view.m_createConfirmWrapper.visible)
			{
				tweenConfirmHide();
			}

			if(m_view.m_careerDescriptContainer.visible)
			{
				tweenCareerHide();
			}

			tweenCreateHide(onTweenCompleteWhenReturnServer);
		}

		protected void onHideAllWhenReturnServer(int tweenId)
		{
			ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(onCloseAllWindowWhenReturnServer);
		}

		protected void onTweenCompleteWhenReturnServer(int tweenId)
		{
			ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(onCloseAllWindowWhenReturnServer);
		}

		/// <summary>
		/// Removes control from the focused model before the fade trigger, which calls
		/// onBlackReturnServer when done.
		/// </summary>
		protected void onCloseAllWindowWhenReturnServer()
		{
			if(m_currentLookData != null && m_currentLookData.player != null)
			{
				doDeactiveRolePlayerControl(m_currentLookData.player);
			}

			ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(3, null, onBlackReturnServer);
		}

		/// <summary>
		/// Input is re-enabled before the clear, because clearing drops this screen's scene state
		/// and nothing else here would turn it back on.
		/// </summary>
		protected void onBlackReturnServer(System.Object param)
		{
			doActiveUIEvent();
			sendNotification("FIRST_SCENE_RETURN", null, string.Empty);
			doClearScene();
		}

		/// <summary>
		/// Looks up the voice clip by the remembered career; nothing is stopped when no career is
		/// chosen.
		/// </summary>
		protected void stopCurrentSelectRoleAudio()
		{
			string audiokey = string.Empty;
			if(m_roleVocalMap.ContainsKey(m_lastSelectCareer))
			{
				audiokey = m_roleVocalMap[m_lastSelectCareer];
			}

			if(string.Empty != audiokey)
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(audiokey);
			}
		}

		/// <summary>
		/// The map is checked with selectRole, but the clip is read with m_lastSelectCareer; the
		/// only caller sets both to the same career first.
		/// </summary>
		protected void playSelectRoleAudio(int selectRole)
		{
			string audiokey = string.Empty;
			if(m_roleVocalMap.ContainsKey(selectRole))
			{
				audiokey = m_roleVocalMap[m_lastSelectCareer];
			}

			if(string.Empty != audiokey)
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audiokey, false, false);
			}
		}

		/// <summary>
		/// A non-positive career, or one above the career model count, clears the choice and
		/// returns to the dummy view. Otherwise it plays the career voice, shows the remembered
		/// avatar model and focuses it.
		/// </summary>
		protected void onCareerButtonSelected(int career)
		{
			if(career <= 0 || career > m_careerPlayerList.Count)
			{
				stopCurrentSelectRoleAudio();

				m_lastSelectCareer = -1;
				doLookAtDummy();
			}
			else
			{
				if(m_lastSelectCareer != -1)
				{
					stopCurrentSelectRoleAudio();
				}

				m_lastSelectCareer = career;

				playSelectRoleAudio(m_lastSelectCareer);

				// The avatar index is the career's remembered choice, so switching careers back
				// shows the same avatar as before.
				int cindex = m_careerPlayerAvatarIndexList[career-1];

				IPlayer cplayer = getCareerPlayer(career, cindex);
				// 没有置为已选中状态，导致floatbottom第一次为0
				m_view.m_careerAvatarSelectGroup.selectChildWrapperByIndex(cindex);
				UIToggleImageButtonWrapper btn = null;
				for(int i=0,count=m_view.m_careerAvatarSelectGroup.getChildrenCount();
				    i<count; ++i)
				{
					btn = m_view.m_careerAvatarSelectGroup.getChildWrapperByIndex(i);

					if(btn != null && btn.icon != null)
					{
						// Avatar button icons are named from the career and a 1-based slot, for
						// example career 2 button 0 gives "2_1".
						btn.icon.spriteName = StringUtils.combine(new object[]{career,"_",i+1});
					}
				}

				doLookAtPlayer(cplayer, false, false, false, 0.5f);
			}
		}

		/// <summary>
		/// Shows only the chosen avatar in a career's block and returns it. For example, 12 models
		/// over 4 careers, career 2 and index 1 give the block 3 to 5, and model 4 is returned.
		/// </summary>
		protected IPlayer getCareerPlayer(int career, int index)
		{
			int cindex = 0;
			int careerCount = CareerDefine.careerIdList.Length;
			int perCareerPlayerCount = m_careerPlayerList.Count/careerCount;
			int curCareerPlayerFirstIndex = (career-1)*perCareerPlayerCount;
			int curCareerPlayerLastIndex = curCareerPlayerFirstIndex + perCareerPlayerCount - 1;

			cindex = (int)(curCareerPlayerFirstIndex + index);

			for(int i=curCareerPlayerFirstIndex; i<=curCareerPlayerLastIndex; ++i)
			{
				if(i == cindex)
				{
					m_careerPlayerList[i].show();
				}
				else
				{
					m_careerPlayerList[i].hide();
				}
			}

			return m_careerPlayerList[cindex];
		}

		/// <summary>
		/// A positive uid focuses that character; any other value means the create slot, so the
		/// list hides and the camera goes to the dummy.
		/// </summary>
		protected void onRoleButtonSelected(int uid)
		{
			if(uid > 0)
			{
				if (m_rolePlayerMap.ContainsKey(uid))
				{
					m_lastSelectPlayerId = uid;
					doLookAtPlayer(m_rolePlayerMap[uid], true, false, false, 0.5f);
				}
			}
			else
			{
				tweenSelectHide(onHideSelectWhenGotoCreate, false);
			}
		}

		/// <summary>
		/// Switches to the create music after the camera move begins.
		/// </summary>
		protected void onHideSelectWhenGotoCreate(int tweenId)
		{
			doLookAtDummy();

			ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(
				GameCommonRes.instance.audioId_bgmCreateRole,
				AudioPlayer.StartMode.FadeIn,
				AudioPlayer.StopMode.FadeOut,-1f,-1f,false);
		}

		protected void onCancelCreateButtonClicked()
		{
			if(m_view.m_careerDescriptContainer.visible)
			{
				tweenCareerHide();
			}

			tweenCreateHide(onHideCreateWhenGotoSelect); 
		}

		/// <summary>
		/// Refocuses the remembered character, if it still exists, and switches back to the select
		/// music.
		/// </summary>
		protected void onHideCreateWhenGotoSelect(int tweenId)
		{
			int pid = tryGetLastSelectRolePlayerId();
			if(pid == -1)
			{
				pid = tryGetLastSelectRolePlayerId();
			}

			if(pid != -1 && m_rolePlayerMap.ContainsKey(pid))
			{
				doLookAtPlayer(m_rolePlayerMap[pid],true, false, false, 0.5f);
			}

			ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(
				GameCommonRes.instance.audioId_bgmCreateSelectRole,
				AudioPlayer.StartMode.FadeIn,
				AudioPlayer.StopMode.FadeOut,-1f,-1f,false);
		}

		/// <summary>
		/// The selected character becomes the player's id before the login request is sent.
		/// </summary>
		protected void onLoginButtonClicked()
		{
			GameCommonInfo.MY_UID = m_lastSelectPlayerId;
			loginStart();
		}

		protected void onHideAllWhenLogin(int tweenId)
		{
			ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(onCloseAllWindowWhenLogin);
		}

		/// <summary>
		/// Tears down the scene and then finishes login; loginEnd destroys the UIs, so it must run
		/// last.
		/// </summary>
		protected void onCloseAllWindowWhenLogin()
		{
			doActiveUIEvent();

			if(m_currentLookData != null && m_currentLookData.player != null && m_currentLookData.isRolePlayer)
			{
				m_currentLookData.player.getFighter().disableKeyControl(false);
			}

			doClearScene();

			loginEnd();
		}

		/// <summary>
		/// Builds the create request from the trimmed input. avatarID is 1-based, so a remembered
		/// avatar index of 2 is sent as 3, and a career with no entry sends 1. Empty names, or
		/// names with interior spaces, only show a prompt.
		/// </summary>
		protected void doRealCreatePlayer()
		{
			CreateRoleVO vo = new CreateRoleVO();
			vo.rolename = m_view.m_nameInput.getText().Trim();
			vo.roleModel = m_lastSelectCareer;

			if(m_lastSelectCareer>0 && 
			   m_lastSelectCareer<=m_careerPlayerAvatarIndexList.Count)
			{
				vo.avatarID = m_careerPlayerAvatarIndexList[m_lastSelectCareer-1]+1;
			}
			else
			{
				vo.avatarID = 1;
			} 

			if(vo.rolename.Equals(string.Empty))
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1885),true, PromptDefine.AudioStyle.Common);
				return;
			}
			
			if (vo.rolename.Contains(" "))
			{
				AppCC.instance.promptController.showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(2295), PromptDefine.AudioStyle.None);
				return;
			}


			// Both confirm buttons stay disabled until CREATE_ROLE_END or CREATE_ROLE_ERROR
			// re-enables them.
			m_view.m_btnCreateOk.isEnabled = false;
			m_view.m_btnCreateCancel.isEnabled = false;
			
			ApplicationFacade.getInstance().SendNotification("CREATE_ROLE_DO", vo);
		}

		/// <summary>
		/// Control leaves the focused character while the delete confirm is open, and the cancel
		/// path gives it back.
		/// </summary>
		protected void onDeleteButtonClicked(int deleteId)
		{
			if(m_currentLookData.player != null)
			{
				doDeactiveRolePlayerControl(m_currentLookData.player);
			}

			m_lastDeletePlayerId = deleteId;
			tweenDeleteConfirmShow();
		}

		protected void onDeleteOkButtonClicked()
		{
			doRealDeletePlayer();
		}

		protected void onDeleteCancelButtonClicked()
		{
			tweenDeleteConfirmHide(onHideDeleteConfirmWhenCancelClick);
		}

		protected void onHideDeleteConfirmWhenCancelClick(int tweenId)
		{
			if(m_currentLookData.player != null)
			{
				doActiveRolePlayerControl(m_currentLookData.player);
			}
		}

		/// <summary>
		/// Sends the delete only when the input reads "yes" in any letter case and a delete target
		/// is set; otherwise nothing happens and the dialog stays open.
		/// </summary>
		protected void doRealDeletePlayer()
		{
			string confirmText = m_view.m_deleteInput.getText();
			confirmText = confirmText.ToLower();

			if(confirmText.Equals("yes")  && m_lastDeletePlayerId > 0)
			{
				m_view.m_btnDeleteOk.isEnabled = false;
				m_view.m_btnDeleteCancel.isEnabled = false;

				sendNotification("DELETE_CHAR_DO", m_lastDeletePlayerId, string.Empty);
			}
		}

		/// <summary>
		/// The new character is added with addToTimer true, because the scene is already running
		/// and doInitPlayers will not register it again.
		/// </summary>
		protected void onCreateRoleSuccess(com.bridano.v2.character.CharInfo charInfo)
		{
			ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(
				GameCommonRes.instance.audioId_uiCreateRole,false,false);

			m_lastCreatedPlayerId = charInfo.char_id;

			doAddRolePlayer(charInfo, null, true);

			tweenConfirmHide(onHideConfirmWhenCreateRole);
		}

		/// <summary>
		/// On a first create the new character logs in at once; otherwise the create panels hide
		/// and the camera moves to the new model.
		/// </summary>
		protected void onHideConfirmWhenCreateRole(int tweenId)
		{
			m_view.m_btnCreateOk.isEnabled = true;
			m_view.m_btnCreateCancel.isEnabled = true;

			if(m_firstCreate)
			{
				GameCommonInfo.MY_UID = m_lastCreatedPlayerId;

				loginStart();
			}
			else
			{
				tweenCareerHide();
				tweenCreateHide(onHideCreateWhenCreateRoleSuccess);
			}
		}

		/// <summary>
		/// Plays the success effect at the current focus position before the camera moves to the
		/// new character.
		/// </summary>
		protected void onHideCreateWhenCreateRoleSuccess(int tweenId)
		{
			if(m_currentLookData.player != null && m_loginSceneScript.createSuccessEffect != null)
			{
				m_loginSceneScript.createSuccessEffect.transform.position = m_currentLookData.player.getPosition3();

				m_loginSceneScript.createSuccessEffect.play(string.Empty,null);
			}

			doLookAtPlayer(m_lastCreatedPlayerId, true, true, false, 0.5f);
		}

		/// <summary>
		/// Detaches the camera and clears the focus before destroying the model, so nothing still
		/// points at it. The rest of the work waits for the delete confirm hide tween.
		/// </summary>
		protected void onDeleteRoleSuccess(int uid)
		{
			ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(
				GameCommonRes.instance.audioId_uiDeleteRole,false,false);

			m_loginCameraScript.lockCameraType = SceneConfigEnums.CameraLockType.All;
			m_loginCameraScript.setHost(null);
			m_loginCameraScript.setReplaceTarget(null);
			m_loginCameraScript.setReplaceTargetHeight(0);

			m_lastDeletePlayerId = -1;
			if(m_currentLookData.player != null)
			{
				doDeactiveRolePlayerControl(m_currentLookData.player);
				m_currentLookData.player = null;
			}

			doRemoveRolePlayer(uid);

			tweenDeleteConfirmHide(onHideDeleteConfirmWhenDelteRole);
		}

		/// <summary>
		/// Remaining characters are moved to the born positions of their new slots, the list is
		/// rebuilt, and the camera focuses the most recently logged-in character that is left.
		/// </summary>
		protected void onHideDeleteConfirmWhenDelteRole(int tweenId)
		{
			m_view.m_btnDeleteOk.isEnabled = true;
			m_view.m_btnDeleteCancel.isEnabled = true;

			doResetRolePosition();
			doUpdateRolePlayerListData();
			m_view.m_btnRoleSelectGroup.noSelection();

			doUpdateLastLoginRolePlayerId();
			doLookAtPlayer(tryGetLastLoginRolePlayerId(), true, false, false, 0.5f);
		}

		/// <summary>
		/// Recomputes the last login id from the account's character list using the same
		/// latest-logout rule as doAddRolePlayer; an empty list leaves it at -1.
		/// </summary>
		protected void doUpdateLastLoginRolePlayerId()
		{
			m_lastLoginPlayerId = -1;
			List<com.bridano.v2.character.CharInfo> rlist = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCharList();
			for (int i=0,count=rlist.Count; i<count; ++i)
			{
				if(m_lastLoginPlayerId == -1 || m_lastLoginPlayerTime < rlist[i].lastlogouttime)
				{
					m_lastLoginPlayerId = rlist[i].char_id;
					m_lastLoginPlayerTime = rlist[i].lastlogouttime;
				}
				
			}
		}

		/// <summary>
		/// Places slot i at born position i, closing the gap a deleted character left.
		/// </summary>
		protected void doResetRolePosition()
		{
			IPlayer player = null;
			for (int i=0,count=m_rolePlayerIdList.Count; i<count; ++i)
			{
				player = m_rolePlayerMap[m_rolePlayerIdList[i]];
				player.setPosition3Directly(m_loginSceneScript.getBornPosition(i), 0, true);
			}
		}

		/// <summary>
		/// Clears the create selection, then plays the queue that hides every panel; the callback
		/// runs from onUITweenerWrapperQueueComplete.
		/// </summary>
		protected void tweenHideAll(UIStatic.UIDelegate<int> callback)
		{
			if(m_view.m_btnRoleCreateGroup != null)
			{
				m_view.m_btnRoleCreateGroup.clearSelection();
			}

			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_HIDE_ALL,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_HIDE_ALL, callback),false,
			                                                  false);
		}

		protected void tweenConfirmShow(UIStatic.UIDelegate<int> callback=null)
		{
			// tween的执行在下一帧开始,第一帧就消失可能会出现卡顿
			m_view.m_createConfirmWrapper.show();

			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_CONFIRM_SHOW,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_CONFIRM_SHOW, callback),false,
			                                                  false);
		}

		protected void tweenConfirmHide(UIStatic.UIDelegate<int> callback=null)
		{
			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_CONFIRM_HIDE,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_CONFIRM_HIDE, callback),false,
			                                                  false);
		}

		/// <summary>
		/// The dialog is shown before its tween starts, and hidden only when the hide queue
		/// completes.
		/// </summary>
		protected void tweenDeleteConfirmShow(UIStatic.UIDelegate<int> callback=null)
		{
			m_view.m_deleteConfirmWrapper.show();

			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_DELETE_CONFIRM_SHOW,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_DELETE_CONFIRM_SHOW, callback),false,
			                                                  false);
		}
		
		protected void tweenDeleteConfirmHide(UIStatic.UIDelegate<int> callback=null)
		{
			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_DELETE_CONFIRM_HIDE,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_DELETE_CONFIRM_HIDE, callback),false,
			                                                  false);
		}

		/// <summary>
		/// Both the create wrapper and the career description are made visible first, because the
		/// hide queues hide them separately.
		/// </summary>
		protected void tweenCareerShow(UIStatic.UIDelegate<int> callback=null)
		{
			m_view.m_createWrapper.show();
			m_view.m_careerDescriptContainer.show();

			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_CAREER_SHOW,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_CAREER_SHOW, callback),false,
			                                                  false);
		}
		
		protected void tweenCareerHide(UIStatic.UIDelegate<int> callback=null)
		{
			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_CAREER_HIDE,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_CAREER_HIDE, callback),false,
			                                                  false);
		}

		/// <summary>
		/// Scroll items are refreshed before the list animates, so rows added by
		/// doUpdateRolePlayerListData are laid out.
		/// </summary>
		protected void tweenSelectShow(UIStatic.UIDelegate<int> callback=null)
		{
			m_view.m_selectWrapper.show();
			m_view.m_btnRoleSelectGrid.updateScrollItems();

			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_SELECT_SHOW,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_SELECT_SHOW, callback),false,
			                                                  false);
		}

		/// <summary>
		/// With skip set, the queue is played with its last flag raised, as onLookAtDummyComplete
		/// does to hide the list instantly.
		/// </summary>
		protected void tweenSelectHide(UIStatic.UIDelegate<int> callback=null, bool skip=false)
		{
			m_view.m_btnRoleSelectGrid.updateScrollItems();
			
			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_SELECT_HIDE,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_SELECT_HIDE, callback),false,
			                                                  skip);
		}

		protected void tweenCreateShow(UIStatic.UIDelegate<int> callback=null, bool skip=false)
		{
			m_view.m_btnRoleCreateGroup.show();

			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_CREATE_SHOW,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_CREATE_SHOW, callback),false,
			                                                  skip);
		}

		protected void tweenCreateHide(UIStatic.UIDelegate<int> callback=null)
		{
			m_view.m_btnRoleCreateGroup.clearSelection();
			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 
			                                                  QUEUE_CREATE_HIDE,
			                                                  null,
			                                                  false, 
			                                                  this,
			                                                  new TweenUIData(QUEUE_CREATE_HIDE, callback),false,
			                                                  false);
		}

		/// <summary>
		/// Builds a character model. The model id starts as charInfo.modelid and is replaced by the
		/// first avatar whose cloth config has avatar type 1. Models from a scene GameObject get
		/// their RoleSpriteConfig ids set first, and others are built from fresh RoleData.
		/// </summary>
		protected IPlayer createPlayer(com.bridano.v2.character.CharInfo charInfo, Vector3 position, GameObject go, bool addToTimer)
		{
			int modelId = -1;

			modelId = charInfo.modelid;

			if (charInfo.avatarids != null && charInfo.avatarids.Count > 0)
			{
				RoleClothConfigData roleClothConfigData = null;
				for (int i=0,count=charInfo.avatarids.Count; i<count; ++i)
				{
					roleClothConfigData = ConfigDataManagerCenter.getRoleClothConfig(charInfo.avatarids[i]);
					if (roleClothConfigData == null)
					{
						continue;
					}

					if (roleClothConfigData.getAvatarType() != 1)
					{
						continue;
					}

					modelId = roleClothConfigData.getAvatarID();

					break;
				}
			}

			IPlayer player = null;

			if (go != null)
			{
				RoleSpriteConfig roleSpriteConfig = go.GetComponent<RoleSpriteConfig>();
				if(roleSpriteConfig != null)
				{
					roleSpriteConfig.uniqueID = charInfo.char_id;
					roleSpriteConfig.configID = charInfo.modelid;
					roleSpriteConfig.groupID = 1;
				}

				player = ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerCommonWithGameobject(
					go,
					RoleData.RoleType.TYPE_DUMMY,
					1,
					0,
					7,modelId);
			}
			else
			{
				RoleData rData = new RoleData(RoleData.RoleType.TYPE_DUMMY);

				rData.uniqueID = charInfo.char_id;
				rData.setConfigID(charInfo.modelid);

				rData.m_realModelID = modelId;

				rData.weaponid = charInfo.weaponid;

				player = ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerWithData(rData, 
				                                                                                                      1, 
				                                                                                                      0, 
				                                                                                                      1);
			}

			if(player != null)
			{
				// The real model id is set again after creation, so both creation paths end with
				// the chosen avatar model.
				player.getRoleData().m_realModelID = modelId;
				player.getRoleData().setLevel(charInfo.level);
				player.getRoleData().setName(charInfo.name);

				if(addToTimer)
				{
					ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
				}

				player.setInCity();
				player.setInitPosition3(position, true, false);
				player.setIgnoreDistance(true);
				player.changeWeapon(charInfo.weaponid,true);
				// Every character model starts turned 50 degrees about the vertical axis.
				player.turnRealDirectionByRotation(new Vector3(0f, 50f, 0f));
			}

			return player;
		}

		/// <summary>
		/// Wraps a scene-placed model as a player of the given type. It keeps its scene position,
		/// idles with behaviour 1002 and faces the direction the scene gives for its config id.
		/// </summary>
		protected IPlayer createPlayer(RoleSpriteConfig roleConfig, RoleData.RoleType type, int realModel=0)
		{
			IPlayer player = ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerCommonWithGameobject(
				roleConfig.gameObject,
				type,
				1,
				0,
				1,
				realModel
				);

			if(player != null)
			{
				Vector3 position = roleConfig.transform.position;

				player.setInCity();
				player.setInitPosition3(position, false, false);
				player.setIgnoreDistance(true);

				player.getFighter().getPlayerDataMediator().setReplaceIdleBehavior(1002);

				player.turnRealDirection(m_loginSceneScript.getCareerPlayerDirection(roleConfig.configID));
			}

			return player;
		}

		/// <summary>
		/// Fills the career panel with sprites, three description lines and a point bar. The bar
		/// width comes from the z value of the career's point entry: a sprite width of 18, tile gap
		/// of 2 and z of 3 give 18*3 + 2*2 = 58.
		/// </summary>
		protected void setCareerData(int career)
		{

			m_view.m_careerTitleSprite.spriteName = string.Format(CAREER_TEXT_PREFIX,career);
			m_view.m_careerTitleSprite.snap();
			m_view.m_careerIconSprite.spriteName = string.Format(CAREER_ICON_PREFIX, career);
			m_view.m_careerConfirmImageSprite.spriteName = string.Format(CAREER_HALF_PREFIX, career);

			// 职业描述未配置，写死其颜色
			string colorStr = ConfigDataManagerCenter.getStringColorBy(254, 203, 2);

			if(career == 1)
			{
				colorStr = ConfigDataManagerCenter.getStringColorBy(254, 203, 2);
			}
			else if(career == 2)
			{
				colorStr = ConfigDataManagerCenter.getStringColorBy(184, 236, 239);
			}
			else if(career == 3)
			{
				colorStr = ConfigDataManagerCenter.getStringColorBy(252,189,210);
			}
			m_view.m_careerDescript0Label.text = getDescLanStrByCareer(career, 0);
			m_view.m_careerDescript1Label.text = getDescLanStrByCareer(career, 1);
			m_view.m_careerDescript2Label.text = getDescLanStrByCareer(career, 2);

			Vector3 pointData = Vector3.zero;
			// Careers beyond the configured point values keep a zero vector, so the bar width
			// comes out as zero or less.
			if(m_view.m_careerPointValues != null && career <= m_view.m_careerPointValues.Length)
			{
				pointData = m_view.m_careerPointValues[career-1];
			}

			UISpriteData spriteData = m_view.m_careerPoint3Fore.atlas.GetSprite(m_view.m_careerPoint3Fore.spriteName);
			if(spriteData != null)
			{
				m_view.m_careerPoint3Fore.width = spriteData.width*(int)pointData.z+
					(int)(m_view.m_careerPoint3Fore.tileGap*((int)pointData.z - 1));
			}
			else
			{
				m_view.m_careerPoint3Fore.width = 18*(int)pointData.z;
			}
		}

		/// <summary>
		/// Returns an empty string when no language id is mapped.
		/// </summary>
		protected string getDescLanStrByCareer(int career, int descIndex)
		{
			int fontId = getDescLanIdByCareer(career, descIndex);
			if(fontId > 0)
			{
				return LanguageConfig.instance.getCommonString(fontId);
			}
			return string.Empty;
		}

		protected int getDescLanIdByCareer(int career, int descIndex)
		{
			if(career == 1)
			{
				if(descIndex == 0)
				{
					return 345;
				}
				else if(descIndex == 1)
				{
					return 346;
				}
				else if(descIndex == 2)
				{
					return 347;
				}
				else if(descIndex == 3)
				{
					return 348;
				}
			}
			else if(career == 2)
			{
				if(descIndex == 0)
				{
					return 341;
				}
				else if(descIndex == 1)
				{
					return 342;
				}
				else if(descIndex == 2)
				{
					return 343;
				}
				else if(descIndex == 3)
				{
					return 344;
				}
			}
			else if(career == 3)
			{
				if(descIndex == 0)
				{
					return 349;
				}
				else if(descIndex == 1)
				{
					return 350;
				}
				else if(descIndex == 2)
				{
					return 351;
				}
				else if(descIndex == 3)
				{
					return 352;
				}
			}
			else if(career == 4)
			{
				if(descIndex == 0)
				{
					return 2351;
				}
				else if(descIndex == 1)
				{
					return 2352;
				}
				else if(descIndex == 2)
				{
					return 2353;
				}
			}
			
			return -1;
		}

		/// <summary>
		/// Builds a name from a random surname, an optional middle piece and a random given name
		/// for the chosen career. Careers without lists use career 1's, and the index check leaves
		/// the middle piece empty when the piece list is empty.
		/// </summary>
		protected void randomName()
		{
			int career = m_lastSelectCareer;

			List<string> sureList = null;
			List<string> nameList = null;
			m_careerSureDic.TryGetValue(career, out sureList);
			m_careeNameDic.TryGetValue(career, out nameList);

			if(sureList == null)
			{
				sureList = m_careerSureDic[1];
			}
			if(nameList == null)
			{
				nameList = m_careeNameDic[1];
			}

			int sureIndex = NGUITools.RandomRange(0,sureList.Count - 1);

			int nameIndex = NGUITools.RandomRange(0,nameList.Count - 1);

			int fuhaoIndex = NGUITools.RandomRange(0,m_fuHaoList.Count-1);

			string sure = sureList[sureIndex];
			string name = nameList[nameIndex];
			string probabilityStr = string.Empty;

			if(fuhaoIndex>=0 && fuhaoIndex<m_fuHaoList.Count)
			{
				probabilityStr = m_fuHaoList[fuhaoIndex];
			}

			m_curName = StringUtils.combine(sure,probabilityStr,name);

			m_view.m_nameInput.setText(m_curName);
		}


		/// <summary>
		/// Delete buttons are matched by key before the view's own buttons, because they belong to
		/// list rows rather than the view.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.buttonKey == "delete")
			{
				IPlayer player = wrapper.getParam() as IPlayer;

				if(player != null)
				{
					m_view.m_deleteInput.clearText();
					onDeleteButtonClicked(player.getRoleData().uniqueID);
				}
			}
			else if(wrapper.Equals(m_view.m_btnCreateTry))
			{
				// When the newest career is hidden, choosing it, the last id in careerIdList, only
				// shows a message for both the try and OK buttons.
				if(GameCommonInfo.bHideNewestCareer)
				{
					int career = m_currentLookData.player.getRoleData().getConfigID();
					if(career == CareerDefine.careerIdList[CareerDefine.careerIdList.Length-1])
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
							LanguageConfig.instance.getCommonString(2355), string.Empty, null, PromptDefine.ButtonStyle.Ok, null);
						return;
					}
				}
				
				onCreateButtonClicked();
			}
			else if(wrapper.Equals(m_view.m_btnCreateOk))
			{
				if(GameCommonInfo.bHideNewestCareer)
				{
					int career = m_currentLookData.player.getRoleData().getConfigID();
					if(career == CareerDefine.careerIdList[CareerDefine.careerIdList.Length-1])
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
							LanguageConfig.instance.getCommonString(2355), string.Empty, null, PromptDefine.ButtonStyle.Ok, null);
						return;
					}
				}
				
				onCreateOkButtonClicked();
			}
			else if(wrapper.Equals(m_view.m_btnCreateCancel))
			{
				stopCurrentSelectRoleAudio();
				onCreateCancelButtonClicked();
			}
			else if(wrapper.Equals(m_view.m_btnDeleteOk))
			{	
				onDeleteOkButtonClicked();
			}
			else if(wrapper.Equals(m_view.m_btnDeleteCancel))
			{
				onDeleteCancelButtonClicked();
			}
			else if(wrapper.Equals(m_view.m_btnRandom))
			{
				onRandomButtonClicked();
			}
			else if(wrapper.Equals(m_view.m_btnLogin))
			{
				stopCurrentSelectRoleAudio();
				onLoginButtonClicked();
			}
			else if(wrapper.Equals(m_view.m_btnBackServer))
			{
				onReturnServerButtonClicked();
			}
			else if(wrapper.Equals(m_view.m_btnGotoSelect))
			{
				// Going back to the select list is refused while the account has no characters.
				if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCharTotal() <= 0)
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(
						LanguageConfig.instance.getCommonString(2677),false,
						PromptDefine.AudioStyle.Common);
				}
				else
				{
					stopCurrentSelectRoleAudio();
					onCancelCreateButtonClicked();
				}
			}
		}

		/// <summary>
		/// Blocks the login button, input and model control while the login request is pending;
		/// CHAR_LOGIN_SUCCESS_PREPARED continues in onLoginSuccess.
		/// </summary>
		public void loginStart()
		{
			m_view.m_btnLogin.isEnabled = false;

			doDeactiveUIEvent();

			if(m_currentLookData != null)
			{
				doDeactiveRolePlayerControl(m_currentLookData.player);
			}

			sendNotification("CHAR_LOGIN_IN_DO", null, string.Empty);

			AppCC.instance.uiController.removeAllCenterShowVO();
			AppCC.instance.uiController.removeAllYunYinData();
			AppCC.instance.uiController.initCenterNotice();
		}

		/// <summary>
		/// Destroys all UIs and clears resource and prefab caches before announcing success, so the
		/// game scene starts without the login screen's assets.
		/// </summary>
		public void loginEnd()
		{
			UIRootWrapper.instance.destroyUIs();

			ResourcePath.clearCacheOnLoad();

			ApplicationControllerCenter.getInstance().playerApplicationController().clearPrefabCache(true);
			
			sendNotification("POST_STATISTICS_LOGIN", null, string.Empty);

			sendNotification("CHAR_LOGIN_SUCCESS", null, string.Empty);
		}

		protected void onLoginSuccess()
		{
			doDeactiveUIEvent();

			if(m_currentLookData != null)
			{
				doDeactiveRolePlayerControl(m_currentLookData.player);
			}

			tweenHideAll(onHideAllWhenLogin);
		}

		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
			
		}

		/// <summary>
		/// Routes toggle changes by group. A career toggle that is turned off deselects the career.
		/// A list row with no player is the create slot and checks the role limit (6 unless the
		/// const config sets it). An avatar button swaps the focused career's model without moving
		/// the camera.
		/// </summary>
		public void onGroupSelectUIToggleButtonWrapper(UIToggleButtonWrapperGroup group, UIToggleImageButtonWrapper wrapper)
		{
			if(group.Equals(m_view.m_btnRoleCreateGroup))
			{
				if(!wrapper.isSelected)
				{
					onCareerButtonSelected(-1);
				}
				else
				{
					// Career toggle buttons carry the career id in their buttonKey.
					int career = int.Parse(wrapper.buttonKey);
					onCareerButtonSelected(career);
				}
			}
			else if(group.Equals(m_view.m_btnRoleSelectGroup))
			{
				if(wrapper.getParam() == null)
				{
					ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.MAX_ROLE_CREATE);
					int maxSelectCharCount = 6;
					if(constData != null)
					{
						maxSelectCharCount = constData.getFirstIntValue();
					}

					if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCharTotal() >= maxSelectCharCount)
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(
							LanguageConfig.instance.getCommonString(2678),false,
							PromptDefine.AudioStyle.Common);
					}
					else
					{
						onRoleButtonSelected(-1);
					}
				}
				else
				{
					IPlayer player = wrapper.getParam() as IPlayer;
					onRoleButtonSelected(player.getRoleData().uniqueID);
				}
			}
			else if(group.Equals(m_view.m_careerAvatarSelectGroup))
			{
				int index =  m_view.m_careerAvatarSelectGroup.getChildIndex(wrapper);
				if(index != -1)
				{
					int career = m_currentLookData.player.getRoleData().getConfigID();
					// The new avatar is remembered per career, so later selections and the create
					// request use it.
					m_careerPlayerAvatarIndexList[career-1] = index;

					IPlayer cplayer = getCareerPlayer(career, index);
					m_currentLookData.player = cplayer;

					string bname = m_loginSceneScript.getCareerSelectIngBehavior(career);
					trySetPlayerReplacedIdleBehavior(m_currentLookData.player, bname);

					SceneTriggerPoint preTrigger = m_loginSceneScript.getCareerSelectBehavior(career);
					if (preTrigger != null)
					{
						(preTrigger as SceneActionTriggerPoint).config.finishReturnOriginBehavior = false;
						
						TriggerManager.instance.startTriggerWith(9, preTrigger, m_currentLookData.player.getFighter(), onDoCareerSelectTriggerRealComplete, m_currentLookData.player);
					}

					onDoCareerSelectTriggerComplete(null, null);
				}
			}
		}

		/// <summary>
		/// Hide queues hide their panels only when the tween ends, so the panels stay visible while
		/// animating. Show queues need no action, and the stored callback then runs with the queue
		/// id.
		/// </summary>
		public override void onUITweenerWrapperQueueComplete(
			IUITWeenerWrapperQueuePlayer player, 
			System.Object param)
		{
			base.onUITweenerWrapperQueueComplete(player, param);

			if (param is TweenUIData)
			{
				switch ((param as TweenUIData).tweenId)
				{
				case QUEUE_CAREER_HIDE:
					m_view.m_careerDescriptContainer.hide();
					break;
				case QUEUE_CAREER_SHOW:
					break;
				case QUEUE_CONFIRM_HIDE:
					m_view.m_createConfirmWrapper.hide();
					break;
				case QUEUE_CONFIRM_SHOW:
					break;
				case QUEUE_CREATE_HIDE:
					m_view.m_createWrapper.hide();
					break;
				case QUEUE_CREATE_SHOW:
					break;
				case QUEUE_DELETE_CONFIRM_HIDE:
					m_view.m_deleteConfirmWrapper.hide();
					break;
				case QUEUE_DELETE_CONFIRM_SHOW:
					break;
				case QUEUE_SELECT_HIDE:
					m_view.m_selectWrapper.hide();
					m_view.m_selectScrollView.hide();
					break;
				case QUEUE_SELECT_SHOW:
					break;
				}

				if ((param as TweenUIData).callback != null)
				{
					(param as TweenUIData).callback((param as TweenUIData).tweenId);
				}
			}
		}

		/// <summary>
		/// Carries a queue id and an optional callback through the tweener as its parameter object.
		/// </summary>
		public class TweenUIData
		{
			public int tweenId;
			public UIStatic.UIDelegate<int> callback;
			
			public TweenUIData(int vId, UIStatic.UIDelegate<int> vCallback)
			{
				tweenId = vId;
				callback = vCallback;
			}
		}

		/// <summary>
		/// Records the camera focus. isRolePlayer tells a character from a career model, isNew
		/// marks a character just created, and isBorn marks the one focused when the select screen
		/// opens.
		/// </summary>
		public class LookAtPlayerData
		{
			public IPlayer player;
			public bool isRolePlayer;
			public bool isNew;
			public bool isBorn;

			public LookAtPlayerData()
			{

			}
		}

	}
}
