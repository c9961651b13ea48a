/*
 * Drives one NPC dialogue window that shows four kinds of talk: common NPC talk, function-NPC talk
 * with an action button, guide steps and story lines. Notifications call the tryShow* methods.
 * Each one either stores the item in m_mainData and renders it through updateData, or pushes it
 * onto m_waitQueue while another item is on screen. tryHide and tryShowNext pop that queue in
 * arrival order before the window closes. View clicks step through the '|'-separated lines. The
 * global timer callback types out text and auto-advances timed steps.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using PureMVC.Interfaces;

namespace CyviDor
{
	/// <summary>
	/// npc对白框，显示npc对白文本，对于对话会process
	/// </summary>
	public class NPCTalkMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener, IGlobalTimerLocalListener
	{
		/** 小玩家标识符 **/
		public const string HOST_MARK = "__host__";
		/** 名字识别符 **/
		public const char NAME_SPLIT = ':';

		private NPCTalkView m_view;// 视图

		/// <summary>
		/// Seconds between typed characters, read from the TALK_SPEED config in thousandths; the
		/// fast value is applied when the player clicks while text is still typing.
		/// </summary>
		private float m_commonSpeed;// 正常速度
		private float m_fastSpeed;// 快速速度

		private NPCTalkVO m_currentVO;// npc对话数据
		/// <summary>
		/// True when passing the last line should run the task accept/commit check in onViewClick;
		/// false leads to end-of-talk handling or hiding.
		/// </summary>
		private bool m_taskTalk;// 是否为任务对话逻辑
		private int m_talkIndex;// 对话内容排位

		/// <summary>
		/// Parallel arrays filled by splitting on '|', where entry i of each belongs to the same
		/// spoken line; they are split independently, so their lengths are not checked against each
		/// other.
		/// </summary>
		private string[] m_talkNames;// 对话人
		private string[] m_talkContents;// 对话内容
		private string[] m_talkAudios;// 对话声音

		/// <summary>
		/// Set only in the common-talk path of updateData; read by the *_TASK_END handlers to pick
		/// the NPC id and by onViewClick to choose between processFunctionalNPC and tryHide.
		/// </summary>
		private NPCConfigData m_currentNPCConfig;// npc配置

		private GuideBag m_currentGuideBag;// 新手引导数据
		/// <summary>
		/// Index into m_currentGuideBag.steps; copied from the bag's currentStep when a guide
		/// starts and reset to 0 for story talk.
		/// </summary>
		private int m_currentStep;// 当前步骤
		/// <summary>
		/// Audio name the auto-advance countdown waits on; empty means the countdown runs
		/// regardless of audio.
		/// </summary>
		private string m_currentAudio = string.Empty;// 当前播放的对话的语音
		/// <summary>
		/// Auto-advance delay for the current guide step or story line, compared against
		/// accumulated param.deltaTime; 0 disables auto-advance.
		/// </summary>
		private float m_currentStepTime;// 当前步骤的时间
		private float m_currentStepTimeCount;// 累计的时间

		private StoryTalkVO m_currentStoryVO;// 剧情对话数据

		private bool m_listening;// 是否处于全局监听中
		private bool m_bClickFunType;// 是否是点击按钮类型的
		private int m_lockTaskState;// 任务锁定状态，0未锁定，1接受任务锁定中，2提交任务锁定中
		/// <summary>
		/// The item now on screen. While it is non-null, addToCache queues new items instead of
		/// showing them; tryHide, nextStory and hiding the window set it back to null.
		/// </summary>
		private object m_mainData;// 当前信息
		private bool m_hideNoti;// 是否要发送上层的结束通知
		/// <summary>
		/// First-in first-out list of items waiting to be shown; an item that compareCache finds
		/// equal to the current or an already queued one is dropped.
		/// </summary>
		private List<object> m_waitQueue = new List<object>();// 等待队列信息，有对话需要忽略或者延迟操作时会存储
		/// <summary>
		/// Set when the function button sent ON_NPC_TALK_BTN_CLICK; the window then stays open
		/// until TRY_HIDE_NPC_TALK_MEDIATOR arrives.
		/// </summary>
		private bool m_bWait2TryHide;// 是否为等待tryHide状态
		
		/// <summary>
		/// Registers under NPC_TALK_MEDIATOR, the same name used with showMediator, hideMediator
		/// and the global event enable/disable calls below.
		/// </summary>
		public NPCTalkMediator() : base("NPC_TALK_MEDIATOR", "NPCTalkPF", CommonEnumDefine.WindowLayerIndex.Navigation, -1, false)
		{
		}
		
		/// <summary>
		/// Runs when the view is created: sets the speeds and the arrow tween, renders the item
		/// already made current by tryShow*, and wires view clicks and the function button to this
		/// mediator.
		/// </summary>
		protected override void doInitUIs(GameObject view)
		{
			// 初始化速度
			ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.TALK_SPEED);
			if (constConfig != null)
			{
				// Example: config values 50 and 20 give 0.05 and 0.02 seconds per character.
				m_commonSpeed = constConfig.getFirstIntValue() * 0.001f;
				m_fastSpeed = constConfig.getSecondIntValue() * 0.001f;
			}
			else
			{
				m_commonSpeed = 0.05f;
				m_fastSpeed = 0.02f;
			}

			m_view = view.GetComponent<NPCTalkView>();
			m_view.talkLabel.talkInterval = m_commonSpeed;
			
			// The arrow bobs 10 units down and back over 0.6 seconds from its layout position; the
			// tween component is added at runtime if the prefab lacks it.
			TweenPosition tweenPosition = m_view.talkArrow.GetComponent<TweenPosition>();
			if (tweenPosition == null)
			{
				tweenPosition = m_view.talkArrow.gameObject.AddComponent<TweenPosition>();
			}
			
			tweenPosition.from = m_view.talkArrow.transform.localPosition;
			tweenPosition.to = tweenPosition.from + new Vector3(0, -10, 0);
			tweenPosition.duration = 0.6f;
			tweenPosition.style = UITweener.Style.PingPong;
			
			// The item that caused showMediator was already stored by a tryShow* method, so it is
			// rendered here on first creation.
			updateData();

			UIEventListener listener = UIEventListener.Get(m_view.gameObject);
			listener.onClick = onViewClick;

			m_view.m_btnFun.addListener(this);
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("NPC_TALK_START");
			listInnerNotifies.Add("NPC_TALK_END_TALK");
			listInnerNotifies.Add("NPC_GUIDE_TALK_START");
			listInnerNotifies.Add("NPC_FUNCTION_TALK_START");
			listInnerNotifies.Add("ACCEPT_TASK_END");
			listInnerNotifies.Add("COMMIT_TASK_END");
			listInnerNotifies.Add("SHOW_STORY_TALK");
			listInnerNotifies.Add("HIDE_STORY_TALK");
			listInnerNotifies.Add("HIDE_ALL_STORY_TALK");
			listInnerNotifies.Add("TRY_HIDE_NPC_TALK_MEDIATOR");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("NPC_TALK_START"))
			{
				tryShowCommonTalk(notification.Body as NPCTalkVO);
			}
			else if (notification.Name.Equals("NPC_TALK_END_TALK"))
			{
				// Acts only when a common or function talk is current and it has end text;
				// otherwise the notification is ignored.
				if (m_currentVO == null)
				{
					return;
				}

				if (string.IsNullOrEmpty(m_currentVO.talkEndStr))
				{
					return;
				}
				
				// The current VO is reused as an end talk: updateData's endTalk branch shows
				// talkEndStr, and after the last line onViewClick sends TALK_NPC_TASK_DO with
				// endNpcId. The body must be an int.
				m_currentVO.talkStr = m_currentVO.talkEndStr;
				m_currentVO.endTalk = true;
				m_currentVO.endNpcId = (int)notification.Body;
				m_currentVO.audioStr = m_currentVO.audioEndStr;
				
				// Clearing the function flag, guide and story makes updateData take the endTalk
				// branch.
				m_bClickFunType = false;
				m_currentGuideBag = null;
				m_currentStoryVO = null;
				
				clearData();
				tryShow();
			}
			else if (notification.Name.Equals("NPC_GUIDE_TALK_START"))
			{
				tryShowGuideTalk(notification.Body as GuideBag);
			}
			else if (notification.Name.Equals("NPC_FUNCTION_TALK_START"))
			{
				tryShowFunctionTalk(notification.Body as NPCTalkVO);
			}
			else  if (notification.Name.Equals("ACCEPT_TASK_END"))
			{
				// 功能NPC的流程，接受完成后关闭对白
				if (m_lockTaskState == 1)
				{
					// State 1 was set by onViewClick when it sent ACCEPT_TASK_DO; the global UI
					// events it disabled then are restored here before closing.
					m_lockTaskState = 0;
					UIRootWrapper.instance.enableGlobalEvent("NPC_TALK_MEDIATOR");
	                
	                // Prefers the NPC config id, then the VO's npcId; NPC_TASK_EVENT_END is sent
	                // only for a positive id.
	                int npcId = -1;
	                if (m_currentNPCConfig != null)
	                {
	                    npcId = m_currentNPCConfig.getId();
	                }
	                else if (m_currentVO != null)
	                {
	                    npcId = m_currentVO.npcId;
	                }

	                if (npcId > 0)
	                {
	                    sendNotification("NPC_TASK_EVENT_END", npcId, string.Empty);
	                }
					
					tryHide();
				}
				else
				{
					// Not waiting on our own request: close only if the finished task is the one
					// the visible talk is about. The body must be an int.
					int taskId = (int)notification.Body;
					
					if (isWindowVisibled() && m_currentVO != null && m_currentVO.taskId == taskId)
					{
						tryHide();
					}
				}
			}
			else  if (notification.Name.Equals("COMMIT_TASK_END"))
			{
				// 功能NPC的流程，提交完成后关闭对白
				if (m_lockTaskState == 2)
				{
					// Same as the accept path, for state 2, which is set when COMMIT_TASK_DO is
					// sent.
					m_lockTaskState = 0;
					UIRootWrapper.instance.enableGlobalEvent("NPC_TALK_MEDIATOR");

	                int npcId = -1;
	                if (m_currentNPCConfig != null)
	                {
	                    npcId = m_currentNPCConfig.getId();
	                }
	                else if (m_currentVO != null)
	                {
	                    npcId = m_currentVO.npcId;
	                }

	                if (npcId > 0)
	                {
	                    sendNotification("NPC_TASK_EVENT_END", npcId, string.Empty);
	                }
					
					tryHide();
				}
				else
				{
					int taskId = (int)notification.Body;
					
					if (isWindowVisibled() && m_currentVO != null && m_currentVO.taskId == taskId)
					{
						tryHide();
					}
				}
			}
			else if (notification.Name.Equals("SHOW_STORY_TALK"))
			{
				tryShowStoryTalk(notification.Body as StoryTalkVO);
			}
			else if (notification.Name.Equals("HIDE_STORY_TALK"))
			{
				if (m_currentStoryVO != null)
				{
					// Hides only the text content; the window and its state stay, and the next
					// story line calls showContent again through updateData.
					m_view.hideContent();
				}
			}
			else if (notification.Name.Equals("HIDE_ALL_STORY_TALK"))
			{
				if (m_currentStoryVO != null)
				{
					// The story is cleared first, so tryHide pops the queue or closes with no
					// story left active.
					m_currentStoryVO = null;
					ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(string.Empty);
					tryHide();
				}
			}
			else if (notification.Name.Equals("TRY_HIDE_NPC_TALK_MEDIATOR"))
			{
				tryHideEx();
			}
		}
		
		/**
		 * 增加到缓存，如果缓存有数据用上一个,返回是否处理完毕
		 */
		protected bool addToCache (object data)
		{
			// Returns true when the caller must not show data now. Case one: something is on
			// screen, so a duplicate of it is dropped and anything else not already queued is
			// appended.
			if (m_mainData != null)
			{
				if (compareCache(m_mainData as NPCTalkVO, data as NPCTalkVO))
				{
					return true;
				}
				else if (compareCache(m_mainData as GuideBag, data as GuideBag))
				{
					return true;
				}
				else if (compareCache(m_mainData as StoryTalkVO, data as StoryTalkVO))
				{
					return true;
				}
				
				if (! containsCache(data))
				{
					m_waitQueue.Add(data);
				}
				return true;
			}
			else if (m_waitQueue.Count > 0)
			{
				// Case two: nothing is on screen but the queue has items, so append and then show
				// the queue head to keep arrival order. Example: queue [A], B arrives while idle:
				// the queue becomes [A, B], A is shown and B waits.
				if (! containsCache(data))
				{
					m_waitQueue.Add(data);
					tryShowNext();
				}
				
				return true;
			}
			
			// Nothing current and nothing queued: the caller shows the data at once.
			return false;
		}
		
		protected bool containsCache (object data)
		{
			// Each as-cast yields null for the other types, so only the comparer matching both
			// runtime types can return true.
			if (m_waitQueue.Count > 0)
			{
				// i holds the count and len walks the indices 0 to count-1.
				for (int i = m_waitQueue.Count, len = 0 ; len < i ; len++)
				{
					if (compareCache(m_waitQueue[len] as NPCTalkVO, data as NPCTalkVO))
					{
						return true;
					}
					else if (compareCache(m_waitQueue[len] as GuideBag, data as GuideBag))
					{
						return true;
					}
					else if (compareCache(m_waitQueue[len] as StoryTalkVO, data as StoryTalkVO))
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		protected bool compareCache (NPCTalkVO dataA, NPCTalkVO dataB)
		{
			if (dataA == null || dataB == null)
			{
				return false;
			}
			
			// Two NPC talks count as the same when npcId, taskId and isFunction match; their text
			// is not compared.
			if (dataA.npcId != dataB.npcId)
			{
				return false;
			}
			
			if (dataA.taskId != dataB.taskId)
			{
				return false;
			}
			
			if (dataA.isFunction != dataB.isFunction)
			{
				return false;
			}
			
			return true;
		}
		
		protected bool compareCache (GuideBag dataA, GuideBag dataB)
		{
			if (dataA == null || dataB == null)
			{
				return false;
			}
			
			// Guide bags match by guideId alone.
			if (dataA.guideId != dataB.guideId)
			{
				return false;
			}
			
			return true;
		}
		
		protected bool compareCache (StoryTalkVO dataA, StoryTalkVO dataB)
		{
			if (dataA == null || dataB == null)
			{
				return false;
			}
			
			// Story lines match on title and text; dataA's title and text are dereferenced, so
			// they must be non-null.
			if (!dataA.title.Equals(dataB.title))
			{
				return false;
			}
			
			if (!dataA.text.Equals(dataB.text))
			{
				return false;
			}
			
			return true;
		}
		
		/**
		 * 试图展示一个常规对话
		 */
		protected void tryShowCommonTalk (NPCTalkVO talkVo, bool forced = false)
		{
			// isFunction is set before queueing so that tryShowNext can later tell common from
			// function talks; forced is true only for calls from the queue.
			talkVo.isFunction = false;
			if (! forced && addToCache(talkVo))
			{
				return;
			}
			
			// Becomes the current item; updateData picks its branch from the fields set below.
			m_mainData = talkVo;
			
			m_bClickFunType = false;
			m_currentVO = talkVo;
			m_currentGuideBag = null;
			m_currentStoryVO = null;

			clearData();

			if (m_currentVO == null)
			{
				tryShowNext();
			}
			else
			{
				tryShow();
			}
		}
		
		/**
		 * 试图展示一个新手指引对话
		 */
		protected void tryShowGuideTalk (GuideBag talkVo, bool forced = false)
		{
			if (! forced && addToCache(talkVo))
			{
				return;
			}
			
			m_mainData = talkVo;

			m_bClickFunType = false;
			m_currentGuideBag = talkVo;
			m_currentVO = null;
			m_currentStoryVO = null;
			
			clearData();
			
			if (m_currentGuideBag == null)
			{
				tryShowNext();
			}
			else
			{
				// Resumes from the bag's own step rather than the first one.
				m_currentStep = m_currentGuideBag.currentStep;
				tryShow();
			}
		}

		/**
		 * 试图展示一个对功能的类NPC的对话
		 */
		protected void tryShowFunctionTalk (NPCTalkVO talkVo, bool forced = false)
		{
			talkVo.isFunction = true;
			if (! forced && addToCache(talkVo))
			{
				return;
			}
			
			m_mainData = talkVo;
			
			m_bClickFunType = true;
			m_currentVO = talkVo;
			m_currentGuideBag = null;
			m_currentStoryVO = null;

			clearData();

			if (m_currentVO == null)
			{
				tryShowNext();
			}
			else
			{
				tryShow();
			}
		}
		
		/**
		 * 试图展示剧情对话
		 */
		protected void tryShowStoryTalk (StoryTalkVO talkVo, bool forced = false)
		{
			// Story talk skips addToCache, so it replaces whatever is current; forced is not read
			// here.
			m_mainData = talkVo;
			
			m_bClickFunType = false;
			m_currentStoryVO = talkVo;
			m_currentVO = null;
			m_currentGuideBag = null;
			m_currentStep = 0;

			clearData();

			// Resetting dirty lets nextStory report this line once.
			m_currentStoryVO.dirty = false;
			tryShow();
		}

		/**
		 * 打开或者更新窗口
		 */ 
		protected void tryShow()
		{
			// Three cases. If the window is visible, it is refreshed in place. If the view is
			// built but hidden, it is rendered first and shown only when updateData returns true;
			// updateData returns false after an empty task talk has already moved on. If the view
			// is not built, showMediator creates it and doInitUIs renders.
			if (isWindowVisibled())
			{
				updateData();
			}
			else if (m_view != null)
			{
				if (updateData())
				{
					GameFunction.showMediator("NPC_TALK_MEDIATOR");
				}
			}
			else
			{
				GameFunction.showMediator("NPC_TALK_MEDIATOR");
			}
		}
		
		/**
		 * 尝试展示缓存队列中最先添加的对象
		 */
		protected bool tryShowNext ()
		{
			// Pops the oldest queued item and shows it with forced set so it is not queued again;
			// returns whether anything was popped.
			if (m_waitQueue.Count > 0)
			{
				object queuedTalk = m_waitQueue[0];
				m_waitQueue.RemoveAt(0);
				
				if (queuedTalk is StoryTalkVO)
				{
					tryShowStoryTalk(queuedTalk as StoryTalkVO, true);
				}
				else if (queuedTalk is GuideBag)
				{
					tryShowGuideTalk(queuedTalk as GuideBag, true);
				}
				else if (queuedTalk is NPCTalkVO)
				{
					if ((queuedTalk as NPCTalkVO).isFunction)
					{
						tryShowFunctionTalk(queuedTalk as NPCTalkVO, true);
					}
					else
					{
						tryShowCommonTalk(queuedTalk as NPCTalkVO, true);
					}
				}
				
				return true;
			}
			
			return false;
		}

		/**
		 * 尝试所有关闭
		 */
		protected void tryHideEx()
		{
			// Acts only after onUIButtonWrapperClick set m_bWait2TryHide; otherwise the
			// notification is ignored.
			if (m_bWait2TryHide)
			{
				m_bWait2TryHide = false;
				m_mainData = null;

				if (! tryShowNext())
				{
					GameFunction.hideMediator("NPC_TALK_MEDIATOR");
				}
			}
		}
		
		/**
		 * 尝试关闭
		 */
		protected void tryHide ()
		{
			// Clearing m_mainData first lets the popped item become current; the window closes
			// only when the queue is empty.
			m_mainData = null;

			if (! tryShowNext())
			{
				GameFunction.hideMediator("NPC_TALK_MEDIATOR");
			}
		}
		
		/**
		 * 尝试关闭
		 */
		protected void tryHide (ref bool success)
		{
			// success is true only when the window was actually hidden, and false when a queued
			// item was shown instead.
			success = false;
			m_mainData = null;

			if (! tryShowNext())
			{
				success = true;
				GameFunction.hideMediator("NPC_TALK_MEDIATOR");
			}
		}
		
		protected override void doShowWindowInner()
		{
			base.doShowWindowInner();

			sendNotification("START_SHOW_NPC_TALK", null, string.Empty);
		}
		
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			
			// Drops references tied to the destroyed view; with m_view null, the next tryShow goes
			// through showMediator. m_waitQueue is kept.
			clearData();
			m_lockTaskState = 0;
			m_view = null;
			m_currentVO = null;
			m_currentGuideBag = null;
			m_currentNPCConfig = null;
			m_currentStoryVO = null;
		}
		
		/**
		 * 会有多个函数调用，为了节省逻辑，所以都提取在一个函数里做
		 */
		protected bool updateData()
		{
			// Resets the view and timing state shared by all branches; each branch then shows only
			// the widgets it needs.
			m_view.showContent();
			
			m_currentAudio = string.Empty;
			m_currentStepTime = 0;
			m_currentStepTimeCount = 0;
			m_view.m_btnFun.hide();
			m_view.talkArrow.hide();
			m_view.talkNpcHookSp.hide();
	        
			// Branch order gives story priority over guide, guide over function talk, and function
			// talk over common talk; the tryShow* methods clear the other kinds.
			if (m_currentStoryVO != null)
			{
				updateStory();
				m_view.talkArrow.show();
			}
			else if (m_currentGuideBag != null)
			{
				updateGuide();
				m_view.talkArrow.show();
			}
			else if (m_bClickFunType)
			{
				// Function NPC: all lines are scripted in the VO, and the action button appears on
				// the last line.
				m_view.m_btnFun.m_imageLabel.text = m_currentVO.btnStr;
				
				string content = m_currentVO.talkStr;
				m_talkIndex = 0;
				m_taskTalk = true;
				
				NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData ((int)ConfigDataType.NPC, m_currentVO.npcId) as NPCConfigData;
				if (npcConfig != null && !(npcConfig.getNPCAtlasID().Equals(string.Empty)))
				{
					string atlasPath = ResourcePath.getUINpcTalkPath(npcConfig.getNPCAtlasID());
					m_view.talkNpcHookSp.setHookData(atlasPath, npcConfig.getNPCAtlasID(), 1);
					m_view.talkNpcHookSp.show();
				}
				else
				{
					m_view.talkNpcHookSp.hide();
					m_view.talkNpcHookSp.clearHookData();
				}
				
				m_talkContents = content.Split('|');
				
				parseTalkNames(m_currentVO.titleStr);
				
				m_talkAudios = m_currentVO.audioStr.Split('|');
				
				m_view.talkName.setText(m_talkNames[m_talkIndex]);
				m_view.talkLabel.setText(m_talkContents[m_talkIndex].Replace("\\n", "\n"));
				m_view.talkLabel.startTalk();

				ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(m_talkAudios, m_talkIndex);

				// A single-line talk shows the button at once; a longer talk gets it from
				// onViewClick on its last line.
				if (m_talkContents.Length <= 1)
				{
					m_view.m_btnFun.show();
				}

				addGlobalListener();
			}
			else
			{
				m_view.talkArrow.show();
				
				// End talk set up by NPC_TALK_END_TALK: scripted lines, then the end notification
				// in onViewClick; m_taskTalk false skips the accept/commit check.
				if (m_currentVO != null && m_currentVO.endTalk)
				{
					string content = m_currentVO.talkStr;
					m_talkIndex = 0;
					m_taskTalk = false;
					
					m_talkContents = content.Split('|');

					parseTalkNames(m_currentVO.titleStr);
					
					m_talkAudios = m_currentVO.audioStr.Split('|');
					
					m_view.talkName.setText(m_talkNames[m_talkIndex]);
					m_view.talkLabel.setText(m_talkContents[m_talkIndex].Replace("\\n", "\n"));
					m_view.talkLabel.startTalk();

					ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(m_talkAudios, m_talkIndex);

					addGlobalListener();
				}
				else
				{
					// Regular NPC talk: the text comes from the quest config for the VO's task,
					// chosen by task status, or from the NPC's default line when there is no task.
					NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData ((int)ConfigDataType.NPC, m_currentVO.npcId) as NPCConfigData;
					
					if (npcConfig != null && !(npcConfig.getNPCAtlasID().Equals(string.Empty)))
					{
						string atlasPath = ResourcePath.getUINpcTalkPath(npcConfig.getNPCAtlasID());
						m_view.talkNpcHookSp.setHookData(atlasPath, npcConfig.getNPCAtlasID(), 1);
						m_view.talkNpcHookSp.show();
					}
					else
					{
						m_view.talkNpcHookSp.hide();
						m_view.talkNpcHookSp.clearHookData();
					}
					
					string contentStr = string.Empty;
					string audioStr = string.Empty;
					
					m_talkContents = null;
					m_talkAudios = null;
					
					com.bridano.v2.quest.QuestInfoBase task = ApplicationControllerCenter.getInstance().taskController.getTask(m_currentVO.taskId);
					
					if (task != null)
					{
						LanguageTaskConfigData tcd = ConfigDataManagerCenter.getInstance().getData ((int)ConfigDataType.QUEST, m_currentVO.taskId) as LanguageTaskConfigData;
						
						if (tcd != null)
						{
							// Status 2 uses the doing text, 3 the commit text and 1 the accept
							// text; any other status leaves contentStr empty.
							if (task.status == 2)
							{
								contentStr = tcd.getDoingTalk();
								audioStr = tcd.getDoingAudio();
							}
							else if (task.status == 3)
							{
								contentStr = tcd.getCommitTalk();
								audioStr = tcd.getCommitAudio();
							}
							else if (task.status == 1)
							{
								contentStr = tcd.getAcceptTalk();
								audioStr = tcd.getAcceptAudio();
							}
						}
						
						m_talkIndex = 0;
						m_taskTalk = true;
						
						if (! string.IsNullOrEmpty(contentStr))
						{
							m_talkContents = contentStr.Split('|');
							// Audio is optional; a null array is passed on to playTalkAudio as is.
							m_talkAudios = string.IsNullOrEmpty(audioStr) ? null : audioStr.Split('|');

							// Only the first line is split into name and text here; the later
							// lines are split by parseTalkNames below for onViewClick.
							string content = m_talkContents[m_talkIndex].Replace("\\n", "\n");

							int splitIndex = content.IndexOf(NAME_SPLIT);
							string name = string.Empty;

							if (splitIndex != -1)
							{
								name = content.Substring(0, splitIndex);
								content = content.Substring(splitIndex + 1);
							}

							// An unnamed line falls back to the NPC's name; this lookup also
							// stores the NPC config that onViewClick and the *_TASK_END handlers
							// read.
							if (string.IsNullOrEmpty(name))
							{
								m_currentNPCConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.NPC, m_currentVO.npcId) as NPCConfigData;

								if (m_currentNPCConfig != null)
								{
									name = m_currentNPCConfig.getNpcName();
								}
							}
							else if (name.Contains(HOST_MARK))
							{
								name = name.Replace(HOST_MARK, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyName());
							}

							m_view.talkName.setText(name);
							m_view.talkLabel.setText(content);

							// Later lines without a name use the NPC name from the config looked
							// up above.
							parseTalkNames(npcConfig != null ? npcConfig.getNpcName() : string.Empty);
							m_view.talkLabel.startTalk();

							ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(m_talkAudios, m_talkIndex);

							addGlobalListener();
						}
						else
						{
							// With no text for this status, this acts as a click past the last
							// line. With m_taskTalk true and no contents, that goes straight to
							// the accept/commit check. Returning false keeps tryShow from opening
							// a hidden window.
							onViewClick(null);
							return false;
						}
					}
					else
					{
						// No task: the NPC's default line is shown fully typed at once, with no
						// timer listener; contents are null, so the next click hides the window
						// through processFunctionalNPC.
						m_currentNPCConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.NPC, m_currentVO.npcId) as NPCConfigData;
						
						if (m_currentNPCConfig != null)
						{
							
							m_view.talkName.setText(m_currentNPCConfig.getNpcName());
							
							// With no quest this is not a task talk, so the default line is shown.
							m_taskTalk = false;
							if (! m_taskTalk)
							{
								removeGlobalListener();
								
								m_view.talkLabel.stopTalk();
								m_view.talkLabel.setText(m_currentNPCConfig.getNpcDefaultTalk().Replace("\\n", "\n"));

								ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(m_currentNPCConfig.getNpcDefaultTalkAudio());

								m_view.talkLabel.completeTalk();
							}
						}
						else
						{
							// Unknown NPC id: placeholder text is shown, and the next click hides
							// the window because m_currentNPCConfig is null.
							m_view.talkLabel.stopTalk();
							m_view.talkName.setText("???");
							m_view.talkLabel.setText("???????");
							ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(string.Empty);
							m_view.talkLabel.completeTalk();
						}
					}
				}
			}

			return true;
		}
		
		protected void clearData()
		{
			// Does nothing before the view exists, so the tryShow* methods can call it first.
			if (m_view == null)
			{
				return;
			}
			
			m_view.talkName.clearText();
			m_view.talkLabel.clearText();
			m_view.talkNpcHookSp.clearHookData();
		}

		protected void updateStory()
		{
			// The portrait is hidden only when the title contains HOST_MARK; otherwise npcTalkSpID
			// is loaded, even when it is empty.
			bool changeName = true;

			m_view.talkLabel.setText(m_currentStoryVO.text.Replace("\\n", "\n"));

			string talkName = m_currentStoryVO.title;

			if (talkName.Contains(HOST_MARK))
			{
				changeName = false;
				talkName = talkName.Replace(HOST_MARK, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyName());
			}
			else if (! m_currentStoryVO.npcTalkSpID.Equals(string.Empty))
			{
				changeName = true;
			}

			if (changeName)
			{
				string atlasPath = ResourcePath.getUINpcTalkPath(m_currentStoryVO.npcTalkSpID);
				m_view.talkNpcHookSp.setHookData(atlasPath, m_currentStoryVO.npcTalkSpID, 1);
				m_view.talkNpcHookSp.show();
			}
			else
			{
				m_view.talkNpcHookSp.clearHookData();
				m_view.talkNpcHookSp.hide();
			}

			// The "__word__" audio value is kept out of m_currentAudio so the auto-advance
			// countdown does not wait on it; the original value still goes to playTalkAudio.
			m_currentAudio = "__word__".Equals(m_currentStoryVO.audio) ? string.Empty : m_currentStoryVO.audio;
			m_currentStepTime = m_currentStoryVO.time;
			m_currentStepTimeCount = 0;

			m_view.talkName.setText(talkName);
			m_view.talkLabel.startTalk();

			ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(m_currentStoryVO.audio, true);

			addGlobalListener();
		}

		protected void updateGuide()
		{
			// Example: with 3 steps, an m_currentStep of 3 or more has nothing to show, so the
			// guide completes.
			if (m_currentStep < m_currentGuideBag.steps.Count)
			{
				GuideStepConfigData stepConfig = m_currentGuideBag.steps[m_currentStep];
				
				m_currentAudio = "__word__".Equals(stepConfig.getAudio()) ? string.Empty : stepConfig.getAudio();
				
				m_view.talkLabel.setText(stepConfig.getText().Replace("\\n", "\n"));
				
				m_currentStepTime = stepConfig.getTime();
				m_currentStepTimeCount = 0;
				
				string talkName = stepConfig.getNPCName();
				string atlasId = stepConfig.getNPCAtlasID();
				
				bool changeName = true;
				
				if (talkName.Contains(HOST_MARK))
				{
					changeName = false;
					talkName = talkName.Replace(HOST_MARK, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyName());
				}
				else if (! atlasId.Equals(string.Empty))
				{
					changeName = true;
				}
				
				if (changeName)
				{
					string atlasPath = ResourcePath.getUINpcTalkPath(atlasId);
					m_view.talkNpcHookSp.setHookData(atlasPath, atlasId, 1);
					m_view.talkNpcHookSp.show();
				}
				else
				{
					m_view.talkNpcHookSp.clearHookData();
					m_view.talkNpcHookSp.hide();
				}
				
				m_view.talkName.setText(talkName);
				m_view.talkLabel.startTalk();

				ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(stepConfig.getAudio(), true);

				addGlobalListener();
			}
			else
			{
				completeGuide();
			}
		}

		protected void nextStory()
		{
			// dirty makes this fire once per story line, even though the timer may call it on
			// every tick after the delay; clearing m_mainData lets the next story line show
			// instead of queueing.
			if (!m_currentStoryVO.dirty)
			{
				m_currentStoryVO.dirty = true;
				m_mainData = null;
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_TALK_NEXT");
			}
		}

		protected void nextGuide()
		{
			// Example with 3 steps: clicks move 0 to 1 to 2, and a click on step 2 completes the
			// guide; GUIDE_TALK_NEXT is sent before the next step renders.
			if (m_currentStep >= m_currentGuideBag.steps.Count - 1)
			{
				completeGuide();
			}
			else
			{
				m_currentStep ++;
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_TALK_NEXT");
				updateGuide();
			}
		}
		
		protected void completeGuide()
		{
			// Hides directly rather than through tryHide, so the wait queue is not popped here;
			// m_hideNoti makes doHideWindowInner send GUIDE_TALK_COMPLETE once.
			ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(string.Empty);
			m_hideNoti = true;
			GameFunction.hideMediator("NPC_TALK_MEDIATOR");
		}

		protected override void addEvent()
		{
		}
		
		protected override void removeEvent()
		{
		}

		protected override void doHideWindowInner()
		{
			// Runs on every hide: it sends guide completion if requested, then resets lock, timing
			// and text state and stops the timer listener; m_waitQueue is left as is.
			if (m_hideNoti)
			{
				m_hideNoti = false;
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_TALK_COMPLETE");
			}

			m_bWait2TryHide = false;
			m_mainData = null;

			ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(string.Empty);

			m_lockTaskState = 0;
			m_currentAudio = string.Empty;
			m_currentStepTime = 0;
			m_currentStepTimeCount = 0;

			m_view.talkLabel.clearText();
			m_view.talkName.clearText();
			m_view.talkNpcHookSp.clearHookData();

			removeGlobalListener();

			sendNotification("START_HIDE_NPC_TALK", null, string.Empty);
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			// The button acts only for function talks. It stops this line's audio and sends the
			// VO's configured notification with its obj. It then closes, unless that notification
			// was ON_NPC_TALK_BTN_CLICK, in which case it waits for TRY_HIDE_NPC_TALK_MEDIATOR.
			if (wrapper.Equals(m_view.m_btnFun))
			{
				m_bWait2TryHide = false;

				if (! m_bClickFunType)
				{
					return;
				}

				ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(m_talkAudios, m_talkIndex);

				if (m_currentVO.clickBtnNotiy == "ON_NPC_TALK_BTN_CLICK")
				{
					m_bWait2TryHide = true;
				}

				SendNotification(m_currentVO.clickBtnNotiy, m_currentVO.obj);

				if (! m_bWait2TryHide)
				{
					tryHide();
				}
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}
		
		protected void onViewClick (GameObject go)
		{
			// A click while text is typing only switches to the fast speed; otherwise it advances
			// the active kind of talk. The timer and updateData also call this with null.
			if (m_view.talkLabel.isTalking)
			{
				m_view.talkLabel.talkInterval = m_fastSpeed;
			}
			else if (m_currentStoryVO != null)
			{
				nextStory();
			}
			else if (m_currentGuideBag != null)
			{
				nextGuide();
			}
			else if (m_bClickFunType)
			{
				// Example with 3 lines: the index goes 0 to 1 to 2, and at 2 (Length - 1) the
				// button appears; further clicks only raise the index.
				ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(m_talkAudios, m_talkIndex, false);

				m_talkIndex ++;
				
				if (m_talkIndex < m_talkContents.Length)
				{
					m_view.talkName.setText(m_talkNames[m_talkIndex]);
					m_view.talkLabel.setText(m_talkContents[m_talkIndex]);
					m_view.talkLabel.startTalk();
					ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(m_talkAudios, m_talkIndex);
				}

				if (m_talkIndex >= m_talkContents.Length - 1)
				{
					m_view.m_btnFun.show();
				}
			}
			else
			{
				// Common talk: show the next line, or once past the end, run the end-of-talk
				// logic.
				m_talkIndex ++;

				if (m_talkContents != null && m_talkIndex < m_talkContents.Length)
				{
					m_view.talkName.setText(m_talkNames[m_talkIndex]);
					m_view.talkLabel.setText(m_talkContents[m_talkIndex]);
					m_view.talkLabel.startTalk();
					ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(m_talkAudios, m_talkIndex);
				}
				else
				{
					if (m_currentVO != null && m_currentVO.endTalk && m_currentVO.endNpcId > 0)
					{
						ApplicationFacade.getInstance().SendNotification("TALK_NPC_TASK_DO", m_currentVO.endNpcId);
						// Zeroing endNpcId makes a repeated click past the end send
						// TALK_NPC_TASK_DO only once.
						m_currentVO.endNpcId = 0;
					}

					if (m_taskTalk)
					{
						if (m_currentVO == null)
						{
							m_lockTaskState = 0;
							tryHide();
						}
						else
						{
							com.bridano.v2.quest.QuestInfoBase task = ApplicationControllerCenter.getInstance().taskController.getTask(m_currentVO.taskId);

							if (task == null)
							{
								m_lockTaskState = 0;
								tryHide();
							}
							else if (task.status == 1)
							{
								// Global UI events stay disabled and the window stays open until
								// ACCEPT_TASK_END or COMMIT_TASK_END resets the lock.
								m_lockTaskState = 1;
								UIRootWrapper.instance.disableGlobalEvent("NPC_TALK_MEDIATOR");
								sendNotification("ACCEPT_TASK_DO", task.questid, string.Empty);
							}
							else if (task.status == 3)
							{
								m_lockTaskState = 2;
								UIRootWrapper.instance.disableGlobalEvent("NPC_TALK_MEDIATOR");
								sendNotification("COMMIT_TASK_DO", task.questid, string.Empty);
							}
							else
							{
								m_lockTaskState = 0;
								tryHide();
							}
						}
					}
					else
					{
						// A non-task talk, either the default line or an end talk, closes here.
						if (m_currentNPCConfig == null)
						{
							tryHide();
						}
						else
						{
							processFunctionalNPC();
						}
					}
				}
			}
		}
		
		/**
		 * 处理功能类NPC点击后的处理
		 */
		protected void processFunctionalNPC ()
		{
			tryHide();
		}

		/**
		 * 解析对话人
		 */
		protected void parseTalkNames (string defaultName)
		{
			// Splits each entry of m_talkContents in place at its first ':' into name and text, so
			// it runs once after each split of the contents.
			if (m_talkContents == null || m_talkContents.Length <= 0)
			{
				m_talkNames = null;
				return;
			}

			// Example: "__host__:Hi" gives the player's own name and the text "Hi", while "Hi"
			// alone gets defaultName.
			int len = m_talkContents.Length;
			
			m_talkNames = new string[len];
			
			int splitIndex = -1;
			
			for (int i = 0 ; i < len ; i ++)
			{
				splitIndex = m_talkContents[i].IndexOf(NAME_SPLIT);
				
				if (splitIndex != -1)
				{
					m_talkNames[i] = m_talkContents[i].Substring(0, splitIndex);
					m_talkContents[i] = m_talkContents[i].Substring(splitIndex + 1);
					
					if (m_talkNames[i].Contains(HOST_MARK))
					{
						m_talkNames[i] = m_talkNames[i].Replace(HOST_MARK, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyName());
					}
				}
				else
				{
					m_talkNames[i] = defaultName;
				}
			}
		}
		
		/**
		 * 添加到全局监听
		 */
		protected void addGlobalListener ()
		{
			// m_listening keeps the mediator registered with GlobalTimer at most once.
			if (m_listening)
			{
				return;
			}

			m_listening = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}
		
		/**
		 * 从全局监听移除
		 */
		protected void removeGlobalListener ()
		{
			if (! m_listening)
			{
				return;
			}
			
			m_listening = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}

		/// <summary>
		/// Per-tick driver: it handles skip-guide, types text by deltaTime, stops audio once typing
		/// ends and runs the auto-advance countdown; it always returns false and unregisters itself
		/// when there is no view.
		/// </summary>
		public bool onGlobalTimerLocal (GlobalTimerParam param)
		{
			// 如果处于跳过引导状态，则当前对话直接完成
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.SKIP_CURRENT_GUIDE))
			{
				// While the skip-guide state is set, story and guide lines finish typing and
				// advance on every tick.
				if (m_currentStoryVO != null)
				{
					if (m_view != null && m_view.talkLabel.isTalking)
					{
						m_view.talkLabel.completeTalk(false);
					}

					nextStory();
					return false;
				}
				else if (m_currentGuideBag != null)
				{
					if (m_view != null && m_view.talkLabel.isTalking)
					{
						m_view.talkLabel.completeTalk(false);
					}
					
					nextGuide();
					return false;
				}
			}

			if (m_view != null && m_view.talkLabel != null)
			{
				m_view.talkLabel.updateTalkText(param.deltaTime);
				
				if (m_view.talkLabel.isTalking)
				{
				}
				else
				{
					// Once typing has ended, talk audio named "__word__" is stopped on every tick.
					ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio("__word__", false);
				}

				if (m_currentStepTime > 0)
				{
					// The countdown runs only while the tracked audio is not playing. Example: a
					// time of 3 with 2 seconds of audio advances about 5 seconds in. The count is
					// not reset here, so onViewClick repeats each tick until updateData or
					// updateGuide resets it.
					if (string.IsNullOrEmpty(m_currentAudio) || !ApplicationControllerCenter.getInstance().audioApplicationController().isTalkAudioPlaying(m_currentAudio))
					{
						m_currentStepTimeCount += param.deltaTime;
						
						if (m_currentStepTimeCount >= m_currentStepTime)
						{
							onViewClick(null);
						}
					}
				}
			}
			else
			{
				removeGlobalListener();
			}

			return false;
		}
	}
}
