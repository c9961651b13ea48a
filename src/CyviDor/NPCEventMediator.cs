/*
 * Shows the on-screen interaction hint for the NPC or action trigger the player is near, and runs
 * that NPC's function when the player clicks. PureMVC notifications come into
 * handleNotificationInner. NPC_EVENT_START loads the NPC config and may run a pre-event in
 * processPreNPCEvent. It then fills the hint through setNpcData and processNPCEventShow and shows
 * the window. The end notifications clear state with reset and hide it. A mask click goes through
 * processMaskClick, which first replays the oldest queued trigger key, or else reaches
 * processNPCEventComplete; that either starts a task talk or dispatches on the NPC type in
 * executeNPCEvent. The current-NPC fields, the trigger-point queue and the dropNPCs box queue are
 * shared by all of these paths.
 */
using PureMVC.Interfaces;
using com.bridano.v2.copy;
using com.bridano.v2.quest;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class NPCEventMediator : BaseNavigationApplicationViewMediator, IPromptEventListener, global::IMessageSendEventListener
	{
		/// <summary>
		/// Holds 350, the same bound that processMaskClick applies as a literal to both mouse
		/// coordinates.
		/// </summary>
		public const int BLOCK_AREA_OFFSET = 350;
		/// <summary>
		/// Passed to getGuideTarget together with the city id as a string in onCloseAllWindows, to
		/// find the city-entry trigger point.
		/// </summary>
		public const string CITY_ENTER_TRIGGERS_NAME = "_CityEntry_";

		/// <summary>
		/// Found on the window prefab in doInitUIs and cleared in doDestroyWindowInner, so it is
		/// null before the first show and after destroy; most paths test it before touching the
		/// label.
		/// </summary>
		protected NPCEventView m_view;

		protected GameObject m_currentNpcObj;
		/// <summary>
		/// Set only when the start notification carried an ISceneNPCObject; it is null for
		/// IFightPlayer sources, so code that casts it to concrete NPC types must tolerate null.
		/// </summary>
		protected ISceneNPCObject m_currentNpc;
		/// <summary>
		/// -1 means no current NPC; every check treats only values above zero as a real NPC id.
		/// </summary>
		protected int m_currentNpcId = -1;
		protected NPCConfigData m_currentNpcConfig;
		/// <summary>
		/// Result of isTaskTime; while true, a non-forced click in processNPCEventComplete stops
		/// before executing the NPC function.
		/// </summary>
		protected bool m_currentTaskTime;
		/// <summary>
		/// FIFO of action trigger points that have a positive start key; processMaskClick consumes
		/// index 0 first, so triggers fire in the order they arrived.
		/// </summary>
		protected List<SceneActionTriggerPoint> m_currentTriggerPoints = new List<SceneActionTriggerPoint>();
		/// <summary>
		/// Either computed from the task controller (scene NPCs) or copied from the fight player's
		/// data; compared against NPC_TASK_TRIGGER_NPC to route task clicks.
		/// </summary>
		protected int m_fightPlayerState = CrossPlayer.NPC_NOT_TASK;
		protected IFightPlayer m_npcPlayer = null;

		/// <summary>
		/// FIFO of treasure NPCs whose box open has been requested; OPEN_COPY_BOX_NOTI pops the
		/// head, so responses are matched to NPCs in request order.
		/// </summary>
		protected List<ISceneNPCObject> dropNPCs = new List<ISceneNPCObject>();
		/// <summary>
		/// True between START_SHOW_NPC_TALK and START_HIDE_NPC_TALK; while set, show requests are
		/// deferred instead of opening the window over the talk.
		/// </summary>
		protected bool m_bNPCTalkIsShow = false;
		/// <summary>
		/// Marks a show that was deferred during a talk. It starts true, so the first
		/// START_HIDE_NPC_TALK shows the window even if nothing was deferred.
		/// </summary>
		protected bool m_bTryShowMediator = true;

		/// <summary>
		/// Registers under NPC_EVENT_MEDIATOR with the NPC_EVENT_PF prefab and a centre pivot; the
		/// remaining arguments are interpreted by the base class.
		/// </summary>
		public NPCEventMediator()
			: base(
				WindowMediatorNameDefine.NPC_EVENT_MEDIATOR, WindowPrefabNameDefine.NPC_EVENT_PF,
				UIWidget.Pivot.Center, -1, 0, 0, false, true)
		{
		}

		/// <summary>
		/// Runs once the prefab instance exists; state may already be set by earlier notifications,
		/// so it ends by syncing the label with that state.
		/// </summary>
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<NPCEventView>();

			m_view.eventLabel.clearText();

			UIEventListener eventListener = UIEventListener.Get(m_view.eventMask);
			eventListener.onClick = onMaskClicked;

			// Passes forceShow when triggers are queued, so that with no NPC config the label is
			// only hidden instead of the window being reset and closed.
			setNpcData(m_currentTriggerPoints.Count > 0);
		}

		/// <summary>
		/// Every name handled in handleNotificationInner must be listed here or its branch never
		/// runs; the two talk names are plain strings rather than constants.
		/// </summary>
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.NPC_EVENT_START);
			listInnerNotifies.Add(ApplicationNotificationCenter.NPC_EVENT_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.NPC_EVENT_ALL_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.NPC_TASK_EVENT_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.EXPEDITION_AWARD_CLOSED);
			listInnerNotifies.Add(ApplicationNotificationCenter.EXPEDITION_FIGHT_CLOSED);
			listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_NPC_EVENT);
			listInnerNotifies.Add(ApplicationNotificationCenter.HIDE_NPC_EVENT);
			listInnerNotifies.Add(ApplicationNotificationCenter.EXECUTE_NPC_EVENT);
			listInnerNotifies.Add(ApplicationNotificationCenter.ENTER_CAMPUS_GRADE_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.TRIGGER_CUR_NPC_CLICK);
			listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_COPY_BOX_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.REMOVE_OLD_TERRAIN_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.TASK_INFO_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_CAMPUS_NPC_EVENT);
			listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_TRIGGER_KEY_MASK);
			listInnerNotifies.Add(ApplicationNotificationCenter.HIDE_TRIGGER_KEY_MASK);
			listInnerNotifies.Add(ApplicationNotificationCenter.RESET_GAME_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.BACK_ONLINE_NOTI);
			listInnerNotifies.Add("START_SHOW_NPC_TALK");
			listInnerNotifies.Add("START_HIDE_NPC_TALK");
			listInnerNotifies.Add(ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX_FAILED);
		}

		/// <summary>
		/// An if/else chain on the notification name; only the first matching branch runs, and
		/// several branches return early when the view or config is missing.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("START_SHOW_NPC_TALK"))
			{
				m_bNPCTalkIsShow = true;
			}
			else if (notification.Name.Equals("START_HIDE_NPC_TALK"))
			{
				// Talk has ended; if a show was deferred meanwhile, clear the flag first so the
				// window is shown only once.
				m_bNPCTalkIsShow = false;
				if (m_bTryShowMediator)
				{
					m_bTryShowMediator = false;
					GameFunction.showMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.NPC_EVENT_START))
			{
				// The body is either a scene NPC or a fight player; the `as` cast chooses the
				// branch, and this field stays null for fight players.
				m_currentNpc = notification.Body as ISceneNPCObject;

				if (m_currentNpc != null)
				{
					m_currentNpcObj = m_currentNpc.getVisualObject();
					m_currentNpcId = m_currentNpc.getNPCID();

					// Scene NPCs get their cross-player state from the task controller: trigger
					// NPCs become NPC_TASK_TRIGGER_NPC and all others NPC_NOT_TASK.
					bool taskTrigger = AppCC.instance.taskController.isCityNpcTaskTrigger(m_currentNpcId);
					if (taskTrigger)
					{
						m_fightPlayerState = CrossPlayer.NPC_TASK_TRIGGER_NPC;
					}
					else
					{
						m_fightPlayerState = CrossPlayer.NPC_NOT_TASK;
					}

					// Clears any fight player left from an earlier event so the two sources never
					// mix.
					m_npcPlayer = null;
				}
				else
				{
					// If the body is neither type, m_currentNpc is already null and the id, object
					// and state keep the previous NPC's values.
					IFightPlayer npc = notification.Body as IFightPlayer;
					if (npc != null)
					{
						m_currentNpcObj = npc.getPlayerSprite().getVisualObject();
						m_currentNpcId = npc.getPlayerData().getNpcID();

						m_fightPlayerState = npc.getPlayerData().getNpcState();
						m_npcPlayer = npc;
					}
				}

				// Ids of zero or below, including the -1 "none" value, skip the whole start flow.
				if (m_currentNpcId > 0)
				{
					// npcInvalid means no hint is shown; hideOld says whether an open window
					// closes. processPreNPCEvent may set both; for example an island bag spot sets
					// invalid and keeps the window as it is while scene entry runs.
					bool npcInvalid = false;
					bool hideOld = true;

					m_currentNpcConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, m_currentNpcId) as NPCConfigData;
					if (m_currentNpcConfig != null)
					{
						processPreNPCEvent(m_currentNpcConfig, m_currentNpc, ref npcInvalid, ref hideOld);
						// Sent even when the pre-event consumed the NPC; the body is the scene
						// object, or the config when the source was a fight player.
						this.sendNotification(ApplicationNotificationCenter.NPC_EVENT_START_COMPLETE, m_currentNpc != null ? (object)m_currentNpc : (object)m_currentNpcConfig);
					}
					else
					{
						// An id with no NPC config is invalid; hideOld stays true, so a visible
						// window is reset and closed.
						npcInvalid = true;
					}

					if (npcInvalid)
					{
						if (hideOld && isWindowVisibled())
						{
							// reset runs before hiding so the config and triggers are gone and
							// isWindowCanShow refuses a later show for this NPC.
							reset();

							GameFunction.hideMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
						}
					}
					else
					{
						// Records the active NPC id globally; every end path below sets it back to
						// 0.
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_NPC_EVENT, m_currentNpcId);

						// A fully shown window is refreshed in place. Otherwise the label is
						// refreshed only if the view already exists, and a show is requested
						// unless a talk is open, in which case it is deferred.
						if (isWindowCompleteShown())
						{
							setNpcData();
						}
						else
						{
							if (m_view != null)
							{
								setNpcData();
							}

							if (!m_bNPCTalkIsShow)
							{
								GameFunction.showMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
							}
							else
							{
								m_bTryShowMediator = true;
							}
						}
					}
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.TRIGGER_CUR_NPC_CLICK))
			{
				// skip=true bypasses the joystick, UI-cover and corner checks, and also acts as a
				// forced click in processNPCEventComplete.
				processMaskClick(null, true);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.NPC_EVENT_END))
			{
				// -1 means "nothing to compare by id"; the final check below only runs when an id
				// was taken from the body.
				int npcID = -1;
				// When a current scene NPC exists, the match is by reference. When there is none
				// (fight-player source), the body's NPC id is compared instead.
				if (notification.Body is ISceneNPCObject)
				{
					if (m_currentNpc != null)
					{
						if (m_currentNpc == notification.Body as ISceneNPCObject && m_currentNpcId > 0)
						{
							reset();

							GameFunction.hideMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);

							GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_NPC_EVENT, 0);
						}
					}
					else
					{
						npcID = (notification.Body as ISceneNPCObject).getNPCID();
					}
				}
				else if (notification.Body is int)
				{
					npcID = (int)notification.Body;
				}

				// Example: current id 12 from a fight player, body int 12, so the window is reset,
				// hidden and the global NPC state cleared.
				if (npcID != -1 && m_currentNpcId == npcID && m_currentNpcId > 0)
				{
					reset();

					GameFunction.hideMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);

					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_NPC_EVENT, 0);
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.NPC_EVENT_ALL_END))
			{
				// Ends whatever is current with no comparison, and also drops any queued trigger
				// points through reset.
				reset();

				GameFunction.hideMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);

				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_NPC_EVENT, 0);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.NPC_TASK_EVENT_END)) // NPC触发的任务结束
			{
				// The event closes only if the NPC no longer has task work; otherwise the window
				// stays for the next task interaction.
				if (m_currentNpcId == (int)notification.Body && m_currentNpcId > 0)
				{
					m_currentTaskTime = isTaskTime(m_currentNpcId, m_currentNpcConfig.getType());
					if (!m_currentTaskTime)
					{
						IPlayer player = AppCC.instance.myPlayerApplicationController().getPlayer();
						if (player != null)
						{
							// Runs before reset because reset clears m_currentNpc, which is the
							// NPC passed to showPrompt.
							player.getFighter().showPrompt(PlayerPromptView.PROMPT_TYPE_NORMAL, false, m_currentNpc);
						}

						reset();

						GameFunction.hideMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);

						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_NPC_EVENT, 0);
					}
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.EXPEDITION_AWARD_CLOSED)) // 关闭宝箱奖励 
			{
				// Both reward-closed notifications hand keyboard and virtual-key control back to
				// the player.
				AppCC.instance.myPlayerApplicationController().enableKeyControl();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.EXPEDITION_FIGHT_CLOSED)) // 关闭战斗奖励
			{
				AppCC.instance.myPlayerApplicationController().enableKeyControl();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.SHOW_NPC_EVENT))
			{
				// Re-shows a hidden window for the NPC that is still current; nothing happens
				// without a view or config, and a show during a talk is deferred.
				if (m_view == null)
				{
					return;
				}

				if (m_currentNpcConfig == null)
				{
					return;
				}

				if (!isWindowVisibled())
				{
					if (!m_bNPCTalkIsShow)
					{
						GameFunction.showMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
					}
					else
					{
						m_bTryShowMediator = true;
					}
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.HIDE_NPC_EVENT))
			{
				// Hides without reset, so the NPC state survives and SHOW_NPC_EVENT can reopen the
				// same hint.
				if (m_view == null)
				{
					return;
				}

				if (m_currentNpcConfig == null)
				{
					return;
				}

				if (isWindowVisibled())
				{
					GameFunction.hideMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.EXECUTE_NPC_EVENT))
			{
				// The body must be an int NPC id. bClick=false marks a non-click execution, the
				// only case in which TYPE_CAMPUS_SMALLGAME_NEW enters its copy.
				int npcId = (int)notification.Body;

				executeNPCEvent(npcId, false);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.ENTER_CAMPUS_GRADE_END))
			{
				int gradeId = (int)notification.Body;
				AppCC.instance.campusApplicationcontroller().setCurGradeId(gradeId);
				// The campus scene id is the base plus the grade; for example, grade 3 gives
				// CAMPUS_SCENE_BASE + 3.
				int sceneID = GameCommonInfo.CAMPUS_SCENE_BASE + gradeId;
				this.SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, sceneID);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_COPY_BOX_NOTI))
			{
				// The oldest queued box NPC is removed before the response is checked, so the
				// queue advances even when the box cannot be opened.
				if (dropNPCs.Count > 0)
				{
					ISceneNPCObject npcObject = dropNPCs[0];
					dropNPCs.RemoveAt(0);

					TreasureNPCObject tno = npcObject as TreasureNPCObject;
					// Entries are only enqueued as TreasureNPCObject in executeNPCEvent, so the
					// cast here matches what was added.
					int boxId = tno.getCurrentBoxId();

					MagicBoxConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_MAGICBOX, boxId) as MagicBoxConfigData;
					// A missing box config or response leaves the box closed, but
					// OPEN_COPY_BOX_END is still sent with the NPC.
					if (config != null)
					{
						MessageOpenBoxResponse msg = notification.Body as MessageOpenBoxResponse;
						if (msg != null && npcObject is TreasureNPCObject)
						{
							// The config's drop atlas and sprite win over server drops, but only
							// when both are non-empty.
							if (!string.IsNullOrEmpty(config.getDropAtlas()) && !string.IsNullOrEmpty(config.getDropSprite()))
							{
								(npcObject as TreasureNPCObject).openWith(config.getDropAtlas(), config.getDropSprite(), config.getDropDesc(), boxId);
							}
							else
							{
								(npcObject as TreasureNPCObject).openWith(msg.drops, boxId);
							}
						}
					}

					// Sent even when no config or response was found, so listeners learn which
					// NPC's open finished.
					this.sendNotification(ApplicationNotificationCenter.OPEN_COPY_BOX_END, npcObject);
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.REMOVE_OLD_TERRAIN_NOTI)) // 重置一个场景
			{
				// Clears boxes still waiting from the previous terrain so later open responses
				// don't pop them.
				dropNPCs.Clear();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.TASK_INFO_NOTI))
			{
				// Only refreshes while visible. It recomputes the trigger state, which task
				// changes may alter, then redraws the label; m_currentTaskTime is not recomputed
				// here.
				if(!isWindowVisibled())
				{
					return;
				}

				bool taskTrigger = AppCC.instance.taskController.isCityNpcTaskTrigger(m_currentNpcId);
				if (taskTrigger)
				{
					m_fightPlayerState = CrossPlayer.NPC_TASK_TRIGGER_NPC;
				}
				else
				{
					m_fightPlayerState = CrossPlayer.NPC_NOT_TASK;
				}

				processNPCEventShow();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.SHOW_CAMPUS_NPC_EVENT))
			{
				// Looks up the campus entry NPC among the static terrain NPCs, shows its prompt,
				// and then starts its event through NPC_EVENT_START, which comes back into this
				// handler.
				int npc_campusEntryNPC = GameCommonInfo.CAMPUS_ENTRY_NPC_ID;
				ISceneNPCObject npc = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPC(npc_campusEntryNPC);
				if (npc != null)
				{
					IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
					if (player != null)
					{
						player.getFighter().showPrompt(PlayerPromptView.PROMPT_TYPE_LEAGUE, true, npc);
					}
					this.sendNotification(ApplicationNotificationCenter.NPC_EVENT_START, npc);
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.SHOW_TRIGGER_KEY_MASK))
			{
				// In the editor, trigger masks are ignored entirely.
				if (GameCommonInfo.bGameEditor)
				{
					return;
				}

				SceneActionTriggerPoint trigger = notification.Body as SceneActionTriggerPoint;
				// Only triggers with a positive start key are queued, and a trigger already in the
				// queue is not added twice.
				if (trigger != null && trigger.config.triggerStartKey > 0 &&
				    !m_currentTriggerPoints.Contains(trigger))
				{
					m_currentTriggerPoints.Add(trigger);

					if (isWindowCompleteShown())
					{
						// forceShow keeps the window open for the trigger even when no NPC config
						// is current.
						setNpcData(true);
					}
					else
					{
						if (m_view != null)
						{
							setNpcData(true);
						}

						if (!m_bNPCTalkIsShow)
						{
							GameFunction.showMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
						}
						else
						{
							m_bTryShowMediator = true;
						}
					}
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.HIDE_TRIGGER_KEY_MASK))
			{
				if (GameCommonInfo.bGameEditor)
				{
					return;
				}

				// Removes only a trigger that is queued, then closes the window if neither
				// triggers nor an NPC remain.
				if (m_currentTriggerPoints.Count > 0)
				{
					SceneActionTriggerPoint trigger = notification.Body as SceneActionTriggerPoint;
					if (trigger != null)
					{
						int index = m_currentTriggerPoints.IndexOf(trigger);
						if (index != -1)
						{
							m_currentTriggerPoints.RemoveAt(index);

							processTriggerMaskEnd();
						}
					}
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.RESET_GAME_NOTI))
			{
				// A game reset is routed through NPC_EVENT_ALL_END, which this mediator also
				// handles, so everything is reset and hidden.
				this.sendNotification(ApplicationNotificationCenter.NPC_EVENT_ALL_END);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.BACK_ONLINE_NOTI))
			{
				// After reconnection, a current wanted NPC gets its common header back and its AI
				// restarted by a stop followed by a start.
				if (m_currentNpc != null && m_currentNpc is WantedNPCObject)
				{
					(m_currentNpc as WantedNPCObject).setCommonHeader();
					(m_currentNpc as WantedNPCObject).stopNpcAI();
					(m_currentNpc as WantedNPCObject).startNpcAI();
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX_FAILED))
			{
				// Drops every queued treasure NPC with the failed box id; walking from the end
				// keeps RemoveAt from shifting indices that have not been visited yet.
				int boxId = (int)notification.Body;

				if (dropNPCs.Count > 0)
				{
					int count = dropNPCs.Count;
					for (int i = count - 1; i >= 0; --i)
					{
						if (dropNPCs[i] is TreasureNPCObject && (dropNPCs[i] as TreasureNPCObject).getCurrentBoxId() == boxId)
						{
							dropNPCs.RemoveAt(i);
						}
					}
				}
			}
		}

		/// <summary>
		/// Places the label relative to the top-left of the UI: x starts at minus half the width
		/// and y at half the height, then gets a per-scene-type offset. For example, with a width
		/// of 1280 and type 2, x = -640 + 123 = -517.
		/// </summary>
		protected override void doPrepareWindow()
		{
			base.doPrepareWindow();

			float x = -GameCommonInfo.GAME_UI_WIDTH * 0.5f;
			float y = GameCommonInfo.GAME_UI_HEIGHT * 0.5f;

			switch (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType())
			{
				case 1:
				case 3:
				case 4:
					x += 123;
					y += -90;
					break;
				case 2:
					x += 123;
					y += -120;
					break;
				case 5:
				case 6:
				case 7:
				case 11:
					x += 123;
					y += -75;
					break;
				default:
					x += 100;
					y += -40;
					break;
			}

			m_view.eventLabel.transform.localPosition =  new Vector3(x, y, 0);
		}

		protected override void doShowWindowInner()
		{

		}

		protected override void doHideWindowInner()
		{
		}

		/// <summary>
		/// Unlike reset, this also replaces both lists (losing queued boxes), returns the fight
		/// state to NPC_NOT_TASK and drops the view.
		/// </summary>
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();

			m_currentNpcId = -1;
			m_currentNpcObj = null;
			m_currentNpc = null;
			m_currentNpcConfig = null;
			m_currentTaskTime = false;
			m_currentTriggerPoints = new List<SceneActionTriggerPoint>();
			m_fightPlayerState = CrossPlayer.NPC_NOT_TASK;

			m_npcPlayer = null;

			dropNPCs = new List<ISceneNPCObject>();

			m_view = null;
		}

		/// <summary>
		/// The window may show only if the base allows it and there is either an NPC config or a
		/// queued trigger.
		/// </summary>
		protected override bool isWindowCanShow()
		{
			if (base.isWindowCanShow())
			{
				return m_currentNpcConfig != null || m_currentTriggerPoints.Count > 0;
			}

			return false;
		}

		/// <summary>
		/// Three outcomes: with a config, the task flag is recomputed and the label redrawn; with
		/// no config but forceShow, only the label is hidden; otherwise everything is reset and the
		/// window closed.
		/// </summary>
		protected void setNpcData(bool forceShow = false)
		{
			if (m_currentNpcConfig != null)
			{
				m_currentTaskTime = isTaskTime(m_currentNpcId, m_currentNpcConfig.getType());

				processNPCEventShow();
			}
			else if (forceShow)
			{
				if (m_view != null && m_view.eventLabel != null)
				{
					m_view.eventLabel.hide();
				}
			}
			else
			{
				reset();

				GameFunction.hideMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
			}
		}

		protected override void addEvent()
		{

		}

		protected override void removeEvent()
		{

		}

		/// <summary>
		/// Static and reads no instance state; it recomputes the trigger state itself. It returns
		/// true for function NPCs, NPCs with a first task, or task-trigger NPCs, and false for
		/// others, including can-head NPCs that are not triggers.
		/// </summary>
		public static bool showNPCPrompt(int npcId)
		{
			bool showLightingWithEffect = false;

			NPCConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcId) as NPCConfigData;

			if (config.isFunNpc())
			{
				showLightingWithEffect = true;
			}
			else
			{
				int npc_state = AppCC.instance.taskController.getNPCTaskState(npcId);

				int bPlayer_state = CrossPlayer.NPC_NOT_TASK;
				bool taskTrigger = AppCC.instance.taskController.isCityNpcTaskTrigger(npcId);
				if (taskTrigger)
				{
					bPlayer_state = CrossPlayer.NPC_TASK_TRIGGER_NPC;
				}

				QuestInfoBase mainTask = AppCC.instance.taskController.getNPCFirstTask(npcId);
				if (mainTask != null)
				{
					showLightingWithEffect = true;
				}
				else
				{
					if (npc_state == QuestInfoNPC.NPC_STATUS_CAN_HEAD && bPlayer_state != CrossPlayer.NPC_TASK_TRIGGER_NPC)
					{
						showLightingWithEffect = false;
					}
					else if (bPlayer_state == CrossPlayer.NPC_TASK_TRIGGER_NPC)
					{
						showLightingWithEffect = true;
					}
				}
			}

			return showLightingWithEffect;
		}

		/// <summary>
		/// Clears the NPC and trigger queue but leaves m_fightPlayerState, m_npcPlayer and dropNPCs
		/// as they are.
		/// </summary>
		protected void reset()
		{
			m_currentNpcId = -1;
			m_currentNpc = null;
			m_currentNpcObj = null;
			m_currentNpcConfig = null;
			m_currentTaskTime = false;

			m_currentTriggerPoints.Clear();
		}

		/// <summary>
		/// Builds the hint in two stages: the config's event text with type-specific overrides,
		/// then task overrides that win over it. Null or empty text hides the label.
		/// </summary>
		protected void processNPCEventShow() // 显示点击
		{
			if (m_view != null && m_view.eventLabel != null && m_currentNpcConfig != null)
			{
				string hintText = m_currentNpcConfig.getEventText();

				switch (m_currentNpcConfig.getType())
				{
					case NPCConfigData.TYPE_ENTER_CAMPUS_SPOT:
						// The func param selects the text: 0 formats it with the current game
						// name, 1 with the next grade name, 2 with the previous grade name.
						if (m_currentNpcConfig.getNPCFuncParam() == 0)
						{
							CampusNPCObject campusNpc = m_currentNpc as CampusNPCObject;
							if (campusNpc != null)
							{
								hintText = string.Format(m_currentNpcConfig.getEventText(),campusNpc.getCurGameName());
							}
						}
						else if (m_currentNpcConfig.getNPCFuncParam() == 1)
						{
							string name = AppCC.instance.campusApplicationcontroller().getNextGradeName();
							if (name != null && name != string.Empty)
							{
								hintText = string.Format(m_currentNpcConfig.getEventText(), name);
							}
							else
							{
								// With no next grade name, the fallback text depends on whether
								// the current grade equals the highest configured grade.
								int maxSchoolId = AppCC.instance.campusApplicationcontroller().getMaxConfigGradeId();
								int curSchoolId = AppCC.instance.campusApplicationcontroller().getCurGradeId();
								if ( curSchoolId == maxSchoolId) 
								{
									hintText = "新学园暂未开放";
								}
								else
								{
									hintText = "升学积分不足";
								}
							}
						}
						else if (m_currentNpcConfig.getNPCFuncParam() == 2)
						{
							string name = AppCC.instance.campusApplicationcontroller().getLastGradeName();
							if (name != null && name != string.Empty)
							{
								hintText = string.Format(m_currentNpcConfig.getEventText(), name);
							}
							else
							{
								// With no previous grade, the hint is empty and the label hides.
								hintText = string.Empty;
							}
						}
						break;
					case NPCConfigData.TYPE_TASK_NPC:
					case NPCConfigData.TYPE_TASK_TALK:
						TaskTargetNPCObject taskNPC = m_currentNpc as TaskTargetNPCObject;
						// A task NPC whose task is already taken shows the config's un-event text
						// instead.
						if (null != taskNPC && taskNPC.getNPCState() == QuestInfoNPC.NPC_STATUS_GETTED)
						{
							hintText = m_currentNpcConfig.getUnEventText();
						}
						break;
					case NPCConfigData.TYPE_COPYSPOT:
						{
							int bagId = m_currentNpcConfig.getCopyBagID();
							CopyBagConfigData currentBagConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_COPY_BAG, bagId) as CopyBagConfigData;

							// For a wanted copy bag whose spot state is "getted", the hint becomes
							// common string 2675.
							if (currentBagConfig.getBagType() == CopyBagConfigData.BAG_TYPE_WANTED)
							{
								int leageState = AppCC.instance.taskController.getWantedCopySpotState(currentBagConfig.getID());
								if (leageState == QuestInfoNPC.NPC_STATUS_GETTED)
								{
									hintText = LanguageConfig.instance.getCommonString(2675);
								}
							}
						}
						break;
					case NPCConfigData.TYPE_LANDING_ENTRY:
						IslandLandingNPCObject islandLandingNPC = m_currentNpc as IslandLandingNPCObject;
						if (islandLandingNPC != null)
						{
							IPlayer curPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
							if (curPlayer != null)
							{
								// A player already landed (landing id not 0) sees the un-event
								// text; otherwise the event text.
								if (curPlayer.getLandingId() != 0)
								{
									hintText = m_currentNpcConfig.getUnEventText();
								}
								else
								{
									hintText = m_currentNpcConfig.getEventText();
								}
							}
						}
						break;
				}

				// Task overrides, in priority order: the hint of the NPC's first task; else, for a
				// can-head NPC that is not a trigger and not a campus or JJC spot, the hint of
				// that can-head task; else, for a trigger NPC, the pop text of the current target
				// of its trigger task.
				int npc_state = AppCC.instance.taskController.getNPCTaskState(m_currentNpcId);
				int bPlayer_state = m_fightPlayerState;

				QuestInfoBase mainQuestInfo = AppCC.instance.taskController.getNPCFirstTask(m_currentNpcId);
				if (mainQuestInfo != null)
				{
					LanguageTaskConfigData task = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_LANGUAGE_TASK, mainQuestInfo.questid) as LanguageTaskConfigData;

					if (task != null)
					{
						hintText = task.getEventHint();
					}
				}
				else if (npc_state == QuestInfoNPC.NPC_STATUS_CAN_HEAD && bPlayer_state != CrossPlayer.NPC_TASK_TRIGGER_NPC )
				{
					if(m_currentNpcConfig.getType() != NPCConfigData.TYPE_CAMPUS_SPOT && m_currentNpcConfig.getType() != NPCConfigData.TYPE_JJC_SPOT)
					{
						int taskID = AppCC.instance.taskController.getNPCTaskID(m_currentNpcConfig.getId(), QuestInfoNPC.NPC_STATUS_CAN_HEAD);
						LanguageTaskConfigData task = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_LANGUAGE_TASK, taskID) as LanguageTaskConfigData;
						if (task != null)
						{
							hintText = task.getEventHint();
						}
					}
				}
				else if (bPlayer_state == CrossPlayer.NPC_TASK_TRIGGER_NPC )
				{
					int taskID = AppCC.instance.taskController.getNpcTriggerTaskID(m_currentNpcConfig.getId());
					if (taskID > 0)
					{
						int taskTargetID = AppCC.instance.taskController.getCurShowTargetID(taskID);

						TaskTargetConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_TASK_TARGET, taskTargetID) as TaskTargetConfigData;
						if (config != null)
						{
							hintText = config.getNpcPop();
						}
					}
				}
				// Any earlier step may have produced null or empty text, and that hides the label.
				if (!string.IsNullOrEmpty(hintText))
				{
					m_view.eventLabel.show();
					m_view.eventLabel.setText(hintText, true);
				}
				else
				{
					m_view.eventLabel.hide();
				}
			}
		}

		/// <summary>
		/// Uses the same priority as processNPCEventComplete: a first task gives true; a can-head
		/// non-trigger gives true unless the NPC is a campus or JJC spot; for task NPC types the
		/// object's own state replaces the trigger state before the final check.
		/// </summary>
		protected bool isTaskTime(int npcId, int npcType)
		{
			int bPlayer_state = m_fightPlayerState;
			QuestInfoBase bTask = AppCC.instance.taskController.getNPCFirstTask(npcId);
			int npc_state = AppCC.instance.taskController.getNPCTaskState(npcId);

			if (bTask != null)
			{
				return true;
			}
			else if (npc_state == QuestInfoNPC.NPC_STATUS_CAN_HEAD && bPlayer_state != CrossPlayer.NPC_TASK_TRIGGER_NPC)
			{
				if(m_currentNpcConfig != null && m_currentNpcConfig.getType() != NPCConfigData.TYPE_CAMPUS_SPOT && m_currentNpcConfig.getType() != NPCConfigData.TYPE_JJC_SPOT)
				{
					return true;
				}
			}
			else if (npcType == NPCConfigData.TYPE_TASK_NPC || npcType == NPCConfigData.TYPE_TASK_TALK)
			{
				TaskTargetNPCObject taskNPC = m_currentNpc as TaskTargetNPCObject;
				bPlayer_state = taskNPC.getNPCState();
			}
			if (bPlayer_state == CrossPlayer.NPC_TASK_TRIGGER_NPC )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Walks the task cases in order and sends the matching talk or trigger notification.
		/// forced bypasses the task-time gate, and bClick is handed on to executeNPCEvent.
		/// </summary>
		protected void processNPCEventComplete(bool forced = false, bool bClick = true)
		{
			if (m_currentNpcConfig == null)
			{
				return;
			}

			int bPlayer_state = m_fightPlayerState;
			// Read fresh at click time, since task progress may have changed since the hint was
			// drawn.
			QuestInfoBase bTask = AppCC.instance.taskController.getNPCFirstTask(m_currentNpcId);
			int npc_state = AppCC.instance.taskController.getNPCTaskState(m_currentNpcId);

			if (bTask != null)
			{
				NPCTalkVO notifyVO = new NPCTalkVO();
				notifyVO.npcId = m_currentNpcId;
				notifyVO.taskId = bTask.questid;

				this.sendNotification(ApplicationNotificationCenter.NPC_TALK_START, notifyVO);
				return;
			}
			else if (npc_state == QuestInfoNPC.NPC_STATUS_CAN_HEAD && bPlayer_state != CrossPlayer.NPC_TASK_TRIGGER_NPC )
			{
				if(m_currentNpcConfig != null && m_currentNpcConfig.getType() != NPCConfigData.TYPE_CAMPUS_SPOT && m_currentNpcConfig.getType() != NPCConfigData.TYPE_JJC_SPOT)
				{
					int taskID = AppCC.instance.taskController.getNPCTaskID(m_currentNpcId, QuestInfoNPC.NPC_STATUS_CAN_HEAD);
					NPCTalkVO notifyVO = new NPCTalkVO();
					notifyVO.npcId = m_currentNpcId;
					notifyVO.taskId = taskID;

					this.sendNotification(ApplicationNotificationCenter.NPC_TALK_START, notifyVO);

					return;
				}
			}
			else if (m_currentNpcConfig != null)
			{
				if (m_currentNpcConfig.getType() == NPCConfigData.TYPE_TASK_NPC || m_currentNpcConfig.getType() == NPCConfigData.TYPE_TASK_TALK)
				{
					TaskTargetNPCObject taskNPC = m_currentNpc as TaskTargetNPCObject;
					bPlayer_state = taskNPC.getNPCState();
				}
			}
			if (bPlayer_state == CrossPlayer.NPC_TASK_TRIGGER_NPC )
			{
				this.SendNotification(ApplicationNotificationCenter.TRIGGER_TASK_NPC_CLICK, m_currentNpcConfig.getId());
				return;
			}

			// Example: a can-head NPC that is a campus spot falls through every task case,
			// isTaskTime was false for it, so the spot's own function executes.
			if (!forced && m_currentTaskTime)
			{
				return;
			}

			executeNPCEvent(m_currentNpcId, m_currentNpcConfig, m_currentNpc, bClick);
		}

		/// <summary>
		/// If the id is the current NPC, this goes through processMaskClick, which replays queued
		/// trigger keys before any NPC action. Otherwise it loads the config and static NPC, and
		/// returns silently when either is missing.
		/// </summary>
		protected void executeNPCEvent(int npcId, bool bClick)
		{
			if (m_currentNpcConfig != null && m_currentNpcConfig.getId() == npcId)
			{
				processMaskClick(null, true, bClick);
			}
			else
			{
				NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcId) as NPCConfigData;
				if (npcConfig == null)
				{
					return;
				}

				ISceneNPCObject npcObject = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPC(npcId);
				if (npcObject == null)
				{
					return;
				}

				executeNPCEvent(npcId, npcConfig, npcObject, bClick);
			}
		}

		/// <summary>
		/// Dispatches on the NPC type. npcConfig and npcObject may belong to an NPC other than the
		/// current one, and types without a case end the event by id.
		/// </summary>
		protected void executeNPCEvent(int npcId, NPCConfigData npcConfig, ISceneNPCObject npcObject, bool bClick)
		{
			switch (npcConfig.getType())
			{
				case NPCConfigData.TYPE_NORMAL: // NPC talk
					{
						NPCTalkVO notifyVO = new NPCTalkVO();
						notifyVO.npcId = npcId;
                        // A plain talk carries taskId -1, so it is not tied to any task.
                        notifyVO.taskId = -1;

						this.sendNotification(ApplicationNotificationCenter.NPC_TALK_START, notifyVO);
					}
					break;
				case NPCConfigData.TYPE_ISLAND_BAG_SPOT: {
					// Locks UI events and key input while the scene entry is sent; the listener
					// registered below restores both if the EnterScene message fails to send.
					global::UIRootWrapper.instance.disableGlobalEvent(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
					// The param comes from npcConfig, so this reads the executed NPC even when
					// another id is current.
					int warp = npcConfig.getNPCFuncParam();
					ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.scene.kScene.kMessageScene_EnterScene_C, this);
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_ISLAND_BAG, warp);
	                }
					break;
				case 103:
					// The box id for this type comes from the scene NPC's own param, not from its
					// config.
					int boxId = npcObject.getNPCParam();
					this.sendNotification(ApplicationNotificationCenter.TRY_OPEN_EXPEDITION, boxId);
					break;
				case NPCConfigData.TYPE_MAGIC_BOX:
					// Stops path finding and hides the NPC's areas before asking to open the magic
					// box with the config's box id.
					this.sendNotification(ApplicationNotificationCenter.TRY_BREAK_PATH_FIND);
					if (npcObject != null)
						npcObject.hideAreas();
					int nMagicBoxCfgID1 = npcConfig.getBoxID();
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_MAGIC_BOX_DO, nMagicBoxCfgID1);
					break;
				case NPCConfigData.TYPE_MAGIC_BOX_TASK_NPC:
					this.sendNotification(ApplicationNotificationCenter.TRY_BREAK_PATH_FIND);
					int nMagicBoxCfgID = npcConfig.getBoxID();
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_MAGIC_BOX_UI, nMagicBoxCfgID);
					break;
				case NPCConfigData.TYPE_SEA_DRIFT_BOTTLE: // 漂流瓶
					this.sendNotification(ApplicationNotificationCenter.TRY_BREAK_PATH_FIND);
					// Stores the bottle NPC id globally before OPEN_BOTTLE_DO, whose handler is
					// left to read it.
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_DRIFT_BOTTLE, npcConfig.getId());
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_BOTTLE_DO);
					break;
				case NPCConfigData.TYPE_COPYSPOT:
					int bagId = npcConfig.getCopyBagID();
					CopyBagConfigData currentBagConfig = (CopyBagConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_COPY_BAG, bagId);

					// Only wanted-type bags open details, using the bag's first copy id; other
					// bags do nothing here.
					if(currentBagConfig.getBagType() == CopyBagConfigData.BAG_TYPE_WANTED)
					{
						ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_WANTED_COPY_DETAILS, currentBagConfig.getFirstCopyID());
					}
					break;
				case NPCConfigData.TYPE_ENTER_CAMPUS_SPOT:
					if (npcConfig.getNPCFuncParam() == 0)
					{
						LimitInfo score1 = AppCC.instance.myPlayerApplicationController().getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_CampusGameCount);
	                    LimitInfo score2 = AppCC.instance.myPlayerApplicationController().getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyCampusGameCount);
	                    // Plays left = bought plays done + (daily total - daily done). For
	                    // example, total 5, done 5 and bought 0 gives 0, which shows prompt 675;
	                    // total 5, done 3 and bought 1 gives 3, which starts the game.
	                    int campusScore = score2.doneCount + score1.totleCount - score1.doneCount;
						if (campusScore == 0)
						{
                            AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(675), true, PromptDefine.AudioStyle.Common);
						}
						else
						{
							CampusNPCObject campusNpc = npcObject as CampusNPCObject;
							AppCC.instance.campusApplicationcontroller().setGameId(campusNpc.getCurGameId());
							AppCC.instance.campusApplicationcontroller().setEntanceId(campusNpc.getNPCParam());
                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_CAMPUS_SMALLGAME_OPEN_REQUEST);
							AppCC.instance.campusApplicationcontroller().setLastPlayedEntranceId(campusNpc.getNPCParam());
						}
					}
					else if (npcConfig.getNPCFuncParam() == 2)
					{
						int curGradeId = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getCurGradeId();
						// Example: at grade 1 the target is 0, below 1, so nothing is sent.
						int downGradeId = curGradeId - 1;
						if (downGradeId < 1)
						{
							return;
						}
						AppCC.instance.campusApplicationcontroller().setUpOrDownCampus(-1);
						ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.ENTER_CAMPUS_GRADE_DO, downGradeId);
					}
					else if (npcConfig.getNPCFuncParam() == 1)
					{
						int curGradeId = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getCurGradeId();
						int maxSchoolId = AppCC.instance.campusApplicationcontroller().getMaxPlayerGradeId();
						int maxConfigId = AppCC.instance.campusApplicationcontroller().getMaxConfigGradeId();
						// Moving up needs the next grade to be no higher than both the player's
						// highest grade and the highest configured one; at grade 2 with a player
						// maximum of 2, the target 3 is refused.
						int upGradeId = curGradeId + 1;
						if (upGradeId > maxSchoolId)
						{
							return;
						}
						if (upGradeId > maxConfigId)
						{
							return;
						}
						AppCC.instance.campusApplicationcontroller().setUpOrDownCampus(1);
						ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.ENTER_CAMPUS_GRADE_DO, upGradeId);
					}
					break;
				case NPCConfigData.TYPE_TRANSPORT_SPOT:
					TransportPathVO vo = new TransportPathVO();
					vo.pathID = npcConfig.getNPCFuncParam();
					this.sendNotification(ApplicationNotificationCenter.TRANSPORT_WITH_GATE_NPC, vo);
					break;
				case NPCConfigData.TYPE_CITY_ENTER:
					// The callback reads m_currentNpcConfig rather than npcConfig, so it acts only
					// when the current NPC is a city-enter type.
					ApplicationControllerCenter.getInstance().windowApplicationController().hideAllWindows(onCloseAllWindows);
					break;
				case NPCConfigData.SEA_ENTER:
					this.sendNotification(ApplicationNotificationCenter.ENTER_SEABAG,npcConfig.getNPCFuncParam());
					break;
				case NPCConfigData.TYPE_TRIGGER:
					// The func string is a mediator name for TRIGGER_TYPE_MEDIATOR, or a
					// notification name for TRIGGER_TYPE_NOTI; TRIGGER_TYPE_NONE does nothing.
					string funName = npcConfig.getNPCFuncParamStr();
					if (npcConfig.getTriggerType() == NPCConfigData.TRIGGER_TYPE_NONE)
					{

					}
					else if(npcConfig.getTriggerType() == NPCConfigData.TRIGGER_TYPE_MEDIATOR)
					{
						GameFunction.showMediator(funName);
					}
					else if(npcConfig.getTriggerType() == NPCConfigData.TRIGGER_TYPE_NOTI)
					{
						if(funName == ApplicationNotificationCenter.ENTER_EXPEDITION_SCENE)
						{
							// Only the expedition-scene notification gets its entry sound before
							// it is sent.
							ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiEnterDoctorX, false, false);
						}
						this.SendNotification(funName);
					}
					break;
				case NPCConfigData.TYPE_ENTITY_WANTED_COPY:
					break;
				case NPCConfigData.TYPE_PK_FIGHT_NPC:
					int roomid = npcObject.getNPCParam();
					this.sendNotification(ApplicationNotificationCenter.TRY_FIGHT_ROOM, roomid);
					break;
				case NPCConfigData.TYPE_YZ_FIGHT_NPC:
					int ledaerid = npcObject.getNPCParam();
					this.sendNotification(ApplicationNotificationCenter.TRY_FIGHT_EXPEDITION, ledaerid);
					break;
				case NPCConfigData.TYPE_TREASURE:
					TreasureNPCObject treasureNPCObject = npcObject as TreasureNPCObject;

					if (treasureNPCObject != null)
					{
						// Hidden treasures ignore the click; so does a shown one whose box has no
						// config or which is already queued.
						bool isShown = !(treasureNPCObject.getCurrentState() == TreasureNPCObject.STATE_HIDDEN);

						if (isShown)
						{
							int boxID = treasureNPCObject.getCurrentBoxId();
							MagicBoxConfigData boxConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_MAGICBOX, boxID) as MagicBoxConfigData;

							if (boxConfig != null && !dropNPCs.Contains(treasureNPCObject))
							{
								// Enqueued before the request is sent, so the head of dropNPCs
								// matches the response that OPEN_COPY_BOX_NOTI will bring.
								dropNPCs.Add(treasureNPCObject);

								if(boxConfig.getBoxType() == MagicBoxConfigData.BOX_TYPE_COPY_BULIN_CASTLE)
								{
									if (npcObject != null)
										npcObject.hideAreas();

									// Copy-castle boxes are opened with the current copy id as key
									// and the box id as value; other box types go through
									// TRY_MAGIC_UNLOCK_BOX, whose failure removes them from the
									// queue.
									KeyValueVO notiVo = new KeyValueVO(0,0);
									notiVo.m_key = ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyId();
									notiVo.m_value = boxID;

									sendNotification(ApplicationNotificationCenter.OPEN_COPY_BOX_DO, notiVo);
								}
								else
								{
									sendNotification(ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX, boxID);
								}
							}
						}
					}
						
					break;
				case NPCConfigData.TYPE_ONCE_TREASURE:
					TreasureNPCObject onceTreasureNpc = npcObject as TreasureNPCObject;

					if (onceTreasureNpc != null)
					{
						bool isShown = !(onceTreasureNpc.getCurrentState() == TreasureNPCObject.STATE_HIDDEN);

						if (isShown)
						{
							// Shows a confirmation talk titled with the player's name; its button
							// sends TRY_MAGIC_UNLOCK_BOX with this NPC id as the payload.
							NPCTalkVO notifyVO = new NPCTalkVO();
							notifyVO.npcId = npcId;
							notifyVO.titleStr = AppCC.instance.myPlayerController.getRoleData().getName();
							notifyVO.talkStr = LanguageConfig.instance.getCommonString(319);
							notifyVO.clickBtnNotiy = ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX;
							notifyVO.obj = npcId;
							notifyVO.btnStr = LanguageConfig.instance.getCommonString(320);

							this.sendNotification(ApplicationNotificationCenter.NPC_FUNCTION_TALK_START, notifyVO);
						}
					}
					break;
				case NPCConfigData.TYPE_ENTITY_NPC_TRIGGER_ENTER:
					TriggerNPCObject triggerNPC = npcObject as TriggerNPCObject;
					if (triggerNPC != null)
					{
						// Only TriggerNPCObject instances are started; other objects of this type
						// are ignored.
						triggerNPC.start();
					}
					break;
				case NPCConfigData.TYPE_JJC_SPOT:
					sendNotification(ApplicationNotificationCenter.ENTER_PK_MATCH_SCENE);
					ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiEnterJJC, false, false);
					break;
				case NPCConfigData.TYPE_CAMPUS_SPOT:
					sendNotification(ApplicationNotificationCenter.ENTER_CAMPUS_SCENE);
					ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiEnterCampus, false, false);
					break;
				case NPCConfigData.TYPE_FRESHMAN_SPOT:
					sendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, GameCommonInfo.FRESHMAN_SCENE);
					break;
				case NPCConfigData.TYPE_TASK_NPC:
				case NPCConfigData.TYPE_TASK_TALK:
					break;
				case NPCConfigData.TYPE_BUILDING_ENTRY:
                    ApplicationControllerCenter.getInstance().terrainApplicationController().enterSceneBuilding(npcConfig.getNPCFuncParam(), false);
					break;
				case NPCConfigData.TYPE_BUILDING_EXIT:
                    ApplicationControllerCenter.getInstance().terrainApplicationController().enterSceneBuilding(npcConfig.getNPCFuncParam(), true);
					break;
				case NPCConfigData.TYPE_MAGIC_PATH_POINT:
					MagicNPCObject magicNpcObj = npcObject as MagicNPCObject;
					if (magicNpcObj != null && magicNpcObj.magicTrigger != null)
					{
						KeyValueVO notiVo = new KeyValueVO(0,0);
						notiVo.m_key = magicNpcObj.getNPCID();
						notiVo.m_value = MagicConfigData.mg_findpath;

						sendNotification(ApplicationNotificationCenter.TRY_NPC_TALK_MAGIC, notiVo);
					}
					break;
				case NPCConfigData.TYPE_LANDING_ENTRY:
					IslandLandingNPCObject islandLandingNPC = npcObject as IslandLandingNPCObject;
					if (islandLandingNPC != null)
					{
						IPlayer curPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
						if ( curPlayer != null )
						{
							// A landed player leaves the island, unless STORY_FAIRY_ON is set. In
							// that case a "BrokenBoat" prompt is shown, path finding is stopped,
							// and the method returns without ending the event.
							if (curPlayer.getLandingId() != 0)
							{
								bool noticeShow = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_FAIRY_ON);
								if ( noticeShow )
								{
									ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(LanguageConfig.instance.getCommonString(665), "BrokenBoat", this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Error);
									sendNotification(ApplicationNotificationCenter.TRY_BREAK_PATH_FIND);
									return;
								}

								int taskId = ApplicationControllerCenter.getInstance().taskController.getTaskState(GameCommonInfo.LEAVE_ISLAND_TASK_ID);
								islandLandingNPC.leave(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
								ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter().onLanding(false,islandLandingNPC.getLandingId(), islandLandingNPC.getLandingIndex());
							}
							else
							{
								islandLandingNPC.landing(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
								ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter().onLanding(true,islandLandingNPC.getLandingId(), islandLandingNPC.getLandingIndex());
							}
						}
					}
					// Ends the event with the scene object, so the NPC_EVENT_END branch compares
					// it by reference with the current NPC.
					sendNotification(ApplicationNotificationCenter.NPC_EVENT_END, npcObject);
					break;
				case NPCConfigData.TYPE_CAMPUS_SMALLGAME_NEW:
					// Clicks do nothing for this type; only non-click execution, or
					// processPreNPCEvent at event start, enters the copy.
					if (!bClick)
					{
						int gameId = npcConfig.getCopyID();
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_NPC_EVENT, m_currentNpcId);
						ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, gameId);
					}
					break;
				default:
					// Sent with the int id, so the end branch compares it by id.
					this.sendNotification(ApplicationNotificationCenter.NPC_EVENT_END, npcId);
					break;
			}
		}


		/// <summary>
		/// Runs after all windows close. A city id of -1 means the player's current city; when a
		/// matching scene trigger exists, the trigger runs first and calls onExecuteCityEntryNPC
		/// with the city id, otherwise entry is called directly.
		/// </summary>
		protected void onCloseAllWindows()
		{
			if (m_currentNpcConfig != null)
			{
				if (m_currentNpcConfig.getType() == NPCConfigData.TYPE_CITY_ENTER)
				{
					int cityID = m_currentNpcConfig.getNPCFuncParam();

					if (cityID == -1)
					{
						cityID = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentCity();
					}

					GuideTarget cityEntryTrigger = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getGuideTarget(CITY_ENTER_TRIGGERS_NAME, cityID.ToString());
					if (cityEntryTrigger != null)
					{
						GameObject point = cityEntryTrigger.realTarget != null ? cityEntryTrigger.realTarget : cityEntryTrigger.gameObject;
						if (point != null)
						{
							SceneTriggerPoint trigger = point.GetComponent<SceneTriggerPoint>();
							if (trigger != null)
							{
								TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_NPC,
								                                         trigger, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter(),
								                                         onExecuteCityEntryNPC, cityID, false, false, false);
								return;
							}
						}
					}

					onExecuteCityEntryNPC(null, cityID);
				}
			}
		}

		protected void onExecuteCityEntryNPC(SceneTriggerPoint point, object param)
		{
			// param is always the boxed int city id, both from the trigger callback and from the
			// direct call.
			int cityId = (int)param;
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_MAIN_CITY, cityId);
		}

		/// <summary>
		/// Runs at event start, before any hint. Setting bReturn means the NPC was handled at once
		/// and no hint is shown; clearing bClose keeps a visible window open.
		/// </summary>
		protected void processPreNPCEvent(NPCConfigData npcConfig, ISceneNPCObject npcObj, ref bool bReturn, ref bool bClose)
		{
			switch (npcConfig.getType())
			{
                case NPCConfigData.TYPE_BUILDING_ENTRY:
                    // Building doors with a trigger type of 0 or less are entered as soon as the
                    // player arrives; any other type waits for a click through executeNPCEvent.
                    if (npcConfig.getTriggerType() <= 0)
                    {
                        ApplicationControllerCenter.getInstance().terrainApplicationController().enterSceneBuilding(npcConfig.getNPCFuncParam(), false);
                        bReturn = true;
                    }
                    break;
                case NPCConfigData.TYPE_BUILDING_EXIT:
                    if (npcConfig.getTriggerType() <= 0)
                    {
                        ApplicationControllerCenter.getInstance().terrainApplicationController().enterSceneBuilding(npcConfig.getNPCFuncParam(), true);
                        bReturn = true;
                    }
                    break;
                case NPCConfigData.TYPE_TRIGGER:
                {
                    break;
                }
                case NPCConfigData.TYPE_YZ_ENTER_NPC:
					bReturn = true;
					sendNotification(ApplicationNotificationCenter.PLAY_EXPEDITION_ENTER_ANIMATION);
					break;
				case NPCConfigData.TYPE_EXPEDITION_BOX:
					bReturn = true;
					sendNotification(ApplicationNotificationCenter.PLAY_SHOW_EXPEDITION_BOX);
					break;
				case NPCConfigData.TYPE_ISLAND_BAG_SPOT:
					// Island bags auto-enter only when the NPC has an island id above 0; the
					// caller passes m_currentNpcConfig as npcConfig, so both give the same warp.
					if(npcObj.getIslandID() > 0)
					{
						bReturn = true;
						bClose = false;
						global::UIRootWrapper.instance.disableGlobalEvent(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
						ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
						int warp = m_currentNpcConfig.getNPCFuncParam();
						ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.scene.kScene.kMessageScene_EnterScene_C, this);
						ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_ISLAND_BAG, warp);
					}
					break;
				case NPCConfigData.TYPE_TASK_FOLLOW_ENDING:
					TaskFollowEndingNPCObject followEndingNPC = npcObj as TaskFollowEndingNPCObject;
					if (followEndingNPC != null)
					{
						bReturn = true;
						followEndingNPC.endingFollows(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
					}
					break;
				case NPCConfigData.TYPE_CAMPUS_SMALLGAME_NEW:
					if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
					{
						bReturn = true;
						int gameId = npcConfig.getCopyID();
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_NPC_EVENT, m_currentNpcId);
						ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, gameId);
					}
					break;
				case NPCConfigData.TYPE_COPYSPOT:
					CopyBagConfigData currentBagConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_COPY_BAG, npcConfig.getCopyBagID()) as CopyBagConfigData;

					// A wanted copy spot auto-enters only when a wanted task exists for its first
					// copy; that id is saved so onWantedPauseComplete can read it back.
					if(currentBagConfig != null && currentBagConfig.getBagType() == CopyBagConfigData.BAG_TYPE_WANTED)
					{
						int copyId = currentBagConfig.getFirstCopyID();
						WantedTaskTarget target = AppCC.instance.taskController.getWantedTaskBy(copyId);
						if(target != null)
						{
							bReturn = true;
							AppCC.instance.taskController.saveEnterServerCopy(copyId);
							global::UIRootWrapper.instance.disableGlobalEvent(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
							ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
							HostCameraBase camera = TriggerCamera.instance.getFirstAvailableCamera();
							if (camera != null)
							{
								WantedNPCObject wno = npcObj as WantedNPCObject;
								if (wno != null)
								{
									wno.stopNpcAI();
								}

								// The NPC AI is stopped so the NPC stays still while the camera
								// follows for 0.5, forced so the pause runs even when the camera
								// already holds its framing. When no camera is available, or the
								// follow is refused (and so never calls back), entry continues at once.
								if (!camera.startFollow(0.5f, false, onWantedPauseComplete, 0, true))
									onWantedPauseComplete();
							}
							else
								onWantedPauseComplete();
						}
					}
					break;
			}
		}

		/// <summary>
		/// Continues wanted entry after the camera pause: it caches a screen snapshot, converts the
		/// saved task copy id into the real copy id, records it, and sends entry. A failed
		/// EnterSingleCopy send drops the snapshot and restores input through onMessageSendFailed.
		/// </summary>
		protected void onWantedPauseComplete()
		{
			global::UIRootWrapper.instance.preCacheScreenSnapShot(false);

			// 将任务赏金转化为副本ID
			int taskCopyId = AppCC.instance.taskController.getEnterServerCopy();
			int realCopyId = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(taskCopyId);

			AppCC.instance.taskController.saveLastWantedCopy(realCopyId);

			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterSingleCopy_C, this);
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, realCopyId);
		}

		/// <summary>
		/// go is the clicked object, tested for UI cover. skip is true for programmatic clicks,
		/// which bypass the three guards.
		/// </summary>
		protected void processMaskClick(GameObject go, bool skip = false, bool bClick = true)
		{
			if (!skip)
			{
				// Clicks are ignored while the joystick is in use or when UI covers the clicked
				// object.
				if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.JOYSTICK_STATE))
				{
					return;
				}

				if (global::UIRootWrapper.instance.isUICovered(go))
				{
					return;
				}
                Vector3 pos = Input.mousePosition;
                // Input.mousePosition starts at the screen's bottom-left; for example, (200, 300)
                // is ignored while (200, 400) or (400, 100) passes.
                if (pos.x <= 350 && pos.y <= 350)
                {
                    return;
                }
			}

			if (m_currentTriggerPoints.Count > 0)
			{
				// The oldest queued trigger is fired by a simulated key down and up of its start
				// key; the NPC action then waits for a later click.
				SceneActionTriggerPoint trigger = m_currentTriggerPoints[0];
				m_currentTriggerPoints.RemoveAt(0);

				IVirtualKeyEventListener listener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
				if (listener != null)
				{
					listener.onKeyDownEvent(trigger.config.triggerStartKey);
					listener.onKeyUpEvent(trigger.config.triggerStartKey);
				}

				processTriggerMaskEnd();
			}
			else
			{
				processNPCEventComplete(skip, bClick);
			}
		}

		/// <summary>
		/// Closes only when no triggers remain and no NPC is current, so an open NPC hint survives
		/// the last trigger.
		/// </summary>
		protected void processTriggerMaskEnd()
		{
			if (m_currentTriggerPoints.Count <= 0 && m_currentNpcId <= 0)
			{
				reset();

				GameFunction.hideMediator(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
			}
		}

		/// <summary>
		/// Mask click handler hooked in doInitUIs; it goes through all the click guards.
		/// </summary>
		protected void onMaskClicked(GameObject go)
		{
			processMaskClick(go);
		}

		public void onMessageSendSuccess(int msgId)
		{

		}

		/// <summary>
		/// Matches the two messages registered in this class: scene entry restores UI events and
		/// key input, and copy entry also drops the cached snapshot.
		/// </summary>
		public void onMessageSendFailed(int msgId)
		{
			if (msgId == (int)com.bridano.v2.scene.kScene.kMessageScene_EnterScene_C)
			{
				global::UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
			}
			else if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterSingleCopy_C)
			{
				global::UIRootWrapper.instance.clearScreenSnapShotPreCache();

				global::UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
			}
		}

		/// <summary>
		/// param must be the string key passed when the prompt was shown; both known keys activate
		/// the common task guide.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			string key = (string)param;
			if (key == "LeaveIsland")
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(GameCommonInfo.COMMON_DO_TASK_GUIDE_ID, false);
			}
			else if (key == "BrokenBoat")
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(GameCommonInfo.COMMON_DO_TASK_GUIDE_ID, false);
			}
		}
	}
}
