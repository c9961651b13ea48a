/*
 * Queues modal prompts by display type and shows at most one per type in the matching message box
 * of PromptView. Short floating prompts are fed out one per global-timer tick through a pool of
 * FloatPromptView objects. The prompt application controller calls the public on... methods, which
 * enqueue a PromptInfo and then either open this mediator's window (whose show pass fills every
 * idle box) or call showMessageByType directly. Closing a box, clicking one of its buttons or a
 * forced show removes the type's entry in m_promptShowMap, answers the info's listener and
 * dequeues the next prompt. While a blocking prompt is up, the NPC event and control panel are
 * hidden and the player is stopped; they return when its box is released.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    public class PromptMediator : BasePromptApplicationViewMediator, IPromptApplicationEventListener, IUIButtonWrapperEventListener, IGlobalTimerLocalListener
    {
        /// <summary>
        /// Display type of the box most recently filled; Max means no box is showing. It is reset
        /// to Max when that type's box is released or everything is cleared.
        /// </summary>
        public static PromptDefine.DisplayType CurrentPrompt = PromptDefine.DisplayType.Max;
        
        /// <summary>
        /// Vertical position given to the newest floating prompt; older ones are stacked upward
        /// from it by their heights.
        /// </summary>
        public static int m_offsetY = 64;
        /// <summary>
        /// Copy of autoDisappear from the last prompt taken off a queue for display; it is
        /// overwritten on each show and not reset on hide.
        /// </summary>
        public static bool AutoDisappear;
        /// <summary>
        /// 弹出消息的最大条数
        /// </summary>
        public int MAX_FLOAT_PROMPT = 8;
		PromptView m_view;

        /// <summary>
        /// Prompt currently displayed for each type. showMessageByType consults it before replacing
        /// a box, and onPromptComplete and notifyConfirm remove the entry before asking for the
        /// next prompt.
        /// </summary>
        Dictionary<PromptDefine.DisplayType, PromptInfo> m_promptShowMap = new Dictionary<PromptDefine.DisplayType, PromptInfo>();
		/// <summary>
		/// FIFO queue of waiting prompts per type; the head is removed at the moment it is
		/// displayed.
		/// </summary>
		Dictionary<PromptDefine.DisplayType, List<PromptInfo>> m_promptListMap = new Dictionary<PromptDefine.DisplayType, List<PromptInfo>>();
        /// <summary>
        /// Floating prompts waiting for a timer tick; one is taken from the front per tick.
        /// </summary>
        List<PromptInfo> m_floatPromptList = new List<PromptInfo>();
        /// <summary>
        /// Pool of float views whose limit is set from MAX_FLOAT_PROMPT in the constructor; views
        /// are handed back to it when their play callback fires.
        /// </summary>
        SimpleLimitPool<FloatPromptView> m_floatPromptViewPool = new SimpleLimitPool<FloatPromptView>();
		/// <summary>
		/// Whether this mediator is registered with GlobalTimer, so listen and unlisten each act at
		/// most once in a row.
		/// </summary>
		bool m_listening = false;
		
		public PromptMediator() : base("PROMPT_MEDIATOR", "PromptPF")
        {
			// Field initializers run before the constructor body, so MAX_FLOAT_PROMPT already
			// holds 8 here. The value is passed once, so later changes to the field do not reach
			// the pool.
			m_floatPromptViewPool.setLimitCount(MAX_FLOAT_PROMPT);
			m_floatPromptViewPool.markRecycleUse(true);
			m_floatPromptViewPool.setCeateHandler(onCreateFloatPromptView);
            m_floatPromptViewPool.setRecycleHandler(onRecycleFloatPromptView);
			m_floatPromptViewPool.setClearHandler(onClearFloatPromptView);
			
        	// Subscribes to the prompt controller, which is how the on... callbacks below are
        	// reached.
        	ApplicationControllerCenter.getInstance().promptApplicationController().addPromptApplicationEventListener(this);
        	
        	UITweenerWrapperManager.instance.addIgnoreTweenerQueue(m_tweenKey);
		}
		/// <summary>
		/// Caches the PromptView component. addEvent, removeEvent and the button click handler use
		/// m_view without a null check, so they depend on this having run.
		/// </summary>
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<PromptView>();
			m_view.init(m_tweenKey);
		}
		
		protected override void listNotificationInterestsInner(List<String> listInnerNotifies)
		{
			listInnerNotifies.Add("NOTI_PROMPT_CLICK");
        }
		
		protected override void handleNotificationInner( INotification notification ) 
		{
			// The click is forwarded only while the clickable box is visible, so a click
			// notification with nothing showing is ignored.
			if (notification.Name.Equals("NOTI_PROMPT_CLICK"))
			{
				if (m_view.complexClickable.visible)
				{
					m_view.complexClickable.notifyClick();
				}
			}
		}
		
		protected override void onScreenResize()
        {
            base.onScreenResize();
            if (m_view != null)
            {
                m_view.onScreenResize();
            }
		}
		
		protected override void doShowWindowInner()
		{
			// Walks every display type from 0 up to Max, relying on contiguous enum values; types
			// without a message box do nothing inside showMessageByType. With default flags, a
			// type that already has a displayed prompt keeps it, so this pass only fills idle
			// boxes.
			for (int i = 0, max = (int)PromptDefine.DisplayType.Max; i < max; ++i)
			{
				showMessageByType((PromptDefine.DisplayType)i);
			}
			// Starts the timer feed if floating prompts were queued while the window was hidden.
			showFloatMessage();
        }
		
		protected override void addEvent()
        {
			// Only the confirm and cost buttons are routed to onUIButtonWrapperClick; removeEvent
			// must detach the same four.
			m_view.complexConfirm.okButton.addListener(this);
			m_view.complexConfirm.cancelButton.addListener(this);

            m_view.complexCost.okButton.addListener(this);
            m_view.complexCost.cancelButton.addListener(this);
        }
		
		protected override void removeEvent() 
		{
			m_view.complexConfirm.okButton.removeListener(this);
			m_view.complexConfirm.cancelButton.removeListener(this);

            m_view.complexCost.okButton.removeListener(this);
            m_view.complexCost.cancelButton.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
		}

        protected PromptMessageBoxBase getPromptMessageBoxByType(PromptDefine.DisplayType type)
        {
            // Before doInitUIs there are no boxes, so every type yields null and showMessageByType
            // does nothing.
            if (m_view == null) return null;
			
			switch(type)
			{
            case PromptDefine.DisplayType.ComplexConfirm:
                return m_view.complexConfirm;
            case PromptDefine.DisplayType.ComplexClickable:
                return m_view.complexClickable;
            case PromptDefine.DisplayType.ComplexAuto:
                return m_view.complexAuto;
			case PromptDefine.DisplayType.ComplexCost:
				return m_view.complexCost;
			}
			
			return null;
        }

        /// <summary>
        /// 根据弹出框的类型获取这样提示是否需要呼出控制面板
        /// </summary>
        /// <param name="type">Type.</param>
		protected bool getPromptNeetControlPanelOrNot(PromptDefine.DisplayType type)
		{
            // true leaves the NPC event and control panel available; false means showing the
            // prompt hides them and stops the player. Types not listed default to true.
            switch (type)
            {
            case PromptDefine.DisplayType.ComplexConfirm: return false;
            case PromptDefine.DisplayType.ComplexClickable: return false;
            case PromptDefine.DisplayType.ComplexAuto: return true;
            case PromptDefine.DisplayType.ComplexCost: return false;
            }
            return true;
		}

        /// <summary>
        /// 根据弹出框的类型获取这样提示是否需要呼出系统NPC对话框
        /// </summary>
        /// <returns><c>true</c>, if prompt neet show NPCevent was gotten, <c>false</c> otherwise.</returns>
        /// <param name="type">Type.</param>
        protected bool getPromptNeetShowNPCEvent(PromptDefine.DisplayType type)
        {
            // Only ComplexAuto skips the NPC event, and unlisted types default to true.
            // showMessageByType consults this only where the control-panel rule already allows the
            // panels.
            switch (type)
            {
            case PromptDefine.DisplayType.ComplexConfirm: return true;
            case PromptDefine.DisplayType.ComplexClickable: return true;
            case PromptDefine.DisplayType.ComplexAuto: return false;
            case PromptDefine.DisplayType.ComplexCost: return true;
            }
            return true;
        }
		
		protected PromptDefine.DisplayType getComplexType(PromptDefine.DisplayDetails type)
		{
			// Several detail kinds share one box: Item, Assist and Guide all use the clickable
			// box, while Confirm and ItemConfirm use the confirm box. Details not listed fall back
			// to ComplexAuto.
			switch(type)
			{
            case PromptDefine.DisplayDetails.Simple: return PromptDefine.DisplayType.ComplexAuto;
            case PromptDefine.DisplayDetails.Confirm: return PromptDefine.DisplayType.ComplexConfirm;
            case PromptDefine.DisplayDetails.Item: return PromptDefine.DisplayType.ComplexClickable;
            case PromptDefine.DisplayDetails.Assist: return PromptDefine.DisplayType.ComplexClickable;
            case PromptDefine.DisplayDetails.Guide: return PromptDefine.DisplayType.ComplexClickable;
            case PromptDefine.DisplayDetails.ItemConfirm: return PromptDefine.DisplayType.ComplexConfirm;
            case PromptDefine.DisplayDetails.CostConfirm: return PromptDefine.DisplayType.ComplexCost;
			}
			
			return PromptDefine.DisplayType.ComplexAuto;
		}

        /// <summary>
        /// 以弹出类型分类显示不同类型弹框
        /// </summary>
        /// <param name="type"></param>
		protected void showMessageByType(PromptDefine.DisplayType type, bool rightNowTry = false, bool forced = false)
		{
            // Decides whether the prompt already on screen for this type may be replaced. A
            // confirm with both Ok and Cancel is never replaced, even when forced. Without forced
            // it is replaced only if rightNowTry is set and the prompt either disappears on its
            // own or has no listener waiting for an answer.
            if (m_promptShowMap.ContainsKey(type) && m_promptShowMap[type] != null)
			{
                PromptInfo info = m_promptShowMap[type];
                if (info is PromptConfirmMessageInfo)
                {
                    // Counts the Ok and Cancel bits. For example, button = Ok | Cancel gives 2 and
                    // returns, while Ok alone gives 1 and falls through to the other checks.
                    int okorcanel = 0;
                    if (((info as PromptConfirmMessageInfo).button & PromptDefine.ButtonStyle.Ok) == PromptDefine.ButtonStyle.Ok)
                    {
                        okorcanel++;
                    }
                    if (((info as PromptConfirmMessageInfo).button & PromptDefine.ButtonStyle.Cancel) == PromptDefine.ButtonStyle.Cancel)
                    {
                        okorcanel++;
                    }
                    if (okorcanel > 1) return;
                }
                if (!forced)
                {
                    if (!rightNowTry) return;
                    if (!info.autoDisappear && info.listener != null) return;
                }
                else if (info.listener != null)
                {
                    // A forced replacement answers the displaced prompt's listener as if Ok had
                    // been pressed, before the next prompt takes its place.
                    info.listener.onPromptResponse(PromptDefine.ButtonStyle.Ok, info.param);
                }
			}

            // From here the box either receives the head of this type's queue or, when the queue
            // is empty or missing, is released by this type.
            PromptMessageBoxBase messageBox = getPromptMessageBoxByType(type);
            if (messageBox != null)
            {
                if (m_promptListMap.ContainsKey(type))
                {
                    List<PromptInfo> queue = m_promptListMap[type];
                    if (queue != null && queue.Count > 0)
                    {
                        CurrentPrompt = type;
                        PromptInfo promptInfo = queue[0];
                        AutoDisappear = promptInfo.autoDisappear;
						// An auto-disappearing prompt never blocks the control panel or the NPC
						// event, whatever its type.
						bool neetControlPanelOrNot = getPromptNeetControlPanelOrNot(type) || promptInfo.autoDisappear;
                        bool neetShowNPCEvent = getPromptNeetShowNPCEvent(type) || promptInfo.autoDisappear;
                        queue.RemoveAt(0);
                        applyAudioStyle(messageBox, promptInfo);
                        // The release branch below hides the box only after hasUser reports that
                        // no type still holds it.
                        messageBox.addUser(type);
                        messageBox.setData(promptInfo);
                        // When the box closes it calls onPromptComplete, which clears the shown
                        // entry and comes back here for the next prompt.
                        messageBox.onPromptClose = onPromptComplete;
                        messageBox.tweenShow();

                        // Volume is lowered with the box as key; unVolumeDown with the same box
                        // restores it when the box loses its last user.
                        if (needVolumeDown(promptInfo)) ApplicationControllerCenter.getInstance().audioApplicationController().volumeDown(messageBox);
						// Records the displayed prompt so that later calls see the box as busy and
						// button clicks know which listener to answer.
						if (!m_promptShowMap.ContainsKey(type))
						{
							m_promptShowMap.Add(type, promptInfo);
						}
						else
						{
							m_promptShowMap[type] = promptInfo;
						}
						if (neetControlPanelOrNot)
						{
                            if (neetShowNPCEvent && ApplicationControllerCenter.getInstance().windowApplicationController().isNPCEventCanShow())
                            {
                                ApplicationFacade.getInstance().SendNotification("SHOW_NPC_EVENT");
                            }
                            if (ApplicationControllerCenter.getInstance().windowApplicationController().isControlCanShow())
                    		{
                    			ApplicationFacade.getInstance().SendNotification("SHOW_CONTROLPANEL");
                            }
						}
						else
						{
							ApplicationFacade.getInstance().SendNotification("HIDE_NPC_EVENT");
                    		ApplicationFacade.getInstance().SendNotification("HIDE_CONTROLPANEL");
							// Besides hiding the panels, a blocking prompt breaks path finding,
							// clears held keys and stops the player, so movement cannot continue
							// behind it.
							ApplicationFacade.getInstance().SendNotification("TRY_BREAK_PATH_FIND");
							ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
							ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();
						}
						// Returning here skips the release branch, which runs only when nothing is
						// queued.
						return;
                    }
                }
                // Queue empty or missing: this type gives up the box.
                messageBox.removeUser(type);
                if (!messageBox.hasUser())
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().unVolumeDown(messageBox);
                    if (CurrentPrompt == type)
                        CurrentPrompt = PromptDefine.DisplayType.Max;
					
					// Mirrors the show branch: only types whose prompts hid the panels bring them
					// back, each one still subject to isNPCEventCanShow and isControlCanShow.
					bool neetControlPanelOrNot = getPromptNeetControlPanelOrNot(type);
					bool neetNPCEvent = getPromptNeetShowNPCEvent(type);
					if (!neetControlPanelOrNot)
					{
                        if (neetNPCEvent && ApplicationControllerCenter.getInstance().windowApplicationController().isNPCEventCanShow())
                        {
                            ApplicationFacade.getInstance().SendNotification("SHOW_NPC_EVENT");
                        }
                        if (ApplicationControllerCenter.getInstance().windowApplicationController().isControlCanShow())
                		{
                			ApplicationFacade.getInstance().SendNotification("SHOW_CONTROLPANEL");
                        }
						
					}
					
                    messageBox.clearData();
                    messageBox.hide();
                }
            }

		}
		/// <summary>
		/// 设置弹框时的声音
		/// </summary>
        protected void applyAudioStyle(PromptMessageBoxBase box, PromptInfo info)
        {
            // Without a view there are no sound ids to read, so the box keeps whatever ids it had.
            if (m_view == null)
                return;
            // Auto-disappearing prompts get no hide or cancel sound, CommitTask never has a hide
            // sound, and unlisted styles are silent. Example: Confirm style with autoDisappear
            // false plays confirmOpen on show, then confirmOk or confirmCancel.
            switch (info.audioStyle)
            {
                case PromptDefine.AudioStyle.Common:
                    box.audioId_show = m_view.audioId_commonOpen;
                    box.audioId_hide = info.autoDisappear ? string.Empty : m_view.audioId_commonClose;
                    box.audioId_cancel = string.Empty;
                    break;
                case PromptDefine.AudioStyle.Confirm:
                    box.audioId_show = m_view.audioId_confirmOpen;
                    box.audioId_hide = info.autoDisappear ? string.Empty : m_view.audioId_confirmOk;
                    box.audioId_cancel = info.autoDisappear ? string.Empty : m_view.audioId_confirmCancel;
                    break;
                case PromptDefine.AudioStyle.Error:
                    box.audioId_show = m_view.audioId_errorOpen;
                    box.audioId_hide = info.autoDisappear ? string.Empty : m_view.audioId_errorClose;
                    box.audioId_cancel = string.Empty;
                    break;
                case PromptDefine.AudioStyle.Item:
                    box.audioId_show = m_view.audioId_itemOpen;
                    box.audioId_hide = info.autoDisappear ? string.Empty : m_view.audioId_itemClose;
                    box.audioId_cancel = string.Empty;
                    break;
                // Task styles take their show sound from GameCommonRes and reuse the confirm OK
                // sound on hide.
                case PromptDefine.AudioStyle.AcceptTask:
                    box.audioId_show = GameCommonRes.instance.audioId_uiAcceptTask;
                    box.audioId_hide = info.autoDisappear ? string.Empty : m_view.audioId_confirmOk;
                    box.audioId_cancel = string.Empty;
                    break;
                case PromptDefine.AudioStyle.CompleteTask:
                    box.audioId_show = GameCommonRes.instance.audioId_uiCompleteTask;
                    box.audioId_hide = info.autoDisappear ? string.Empty : m_view.audioId_confirmOk;
                    box.audioId_cancel = string.Empty;
                    break;
                case PromptDefine.AudioStyle.CommitTask:
					box.audioId_show = GameCommonRes.instance.audioId_uiCommitTask;
                    box.audioId_hide = string.Empty;
                    box.audioId_cancel = string.Empty;
                    break;
                case PromptDefine.AudioStyle.NewTask:
                    box.audioId_show = GameCommonRes.instance.audioId_uiNewTask;
                    box.audioId_hide = info.autoDisappear ? string.Empty : m_view.audioId_confirmOk;
                    box.audioId_cancel = string.Empty;
                    break;
                default:
                    box.audioId_show = string.Empty;
                    box.audioId_hide = string.Empty;
                    box.audioId_cancel = string.Empty;
                    break;
            }
        }

        protected bool needVolumeDown(PromptInfo info)
        {
            // Task and Item styles always lower the volume. Any other style does so only when the
            // prompt stays until answered; an auto-disappearing Error prompt, for example, returns
            // false.
            if (info.audioStyle == PromptDefine.AudioStyle.CommitTask)
            {
                return true;
            }
            if (info.audioStyle == PromptDefine.AudioStyle.AcceptTask)
            {
                return true;
            }
            if (info.audioStyle == PromptDefine.AudioStyle.CompleteTask)
            {
                return true;
            }
            if (info.audioStyle == PromptDefine.AudioStyle.NewTask)
            {
                return true;
            }
            if (info.audioStyle == PromptDefine.AudioStyle.Item)
            {
                return true;
            }
            return !info.autoDisappear;
        }

        /// <summary>
        /// Callback set as onPromptClose in showMessageByType. It removes the type's shown entry,
        /// answers the listener with None, reports completion and then start of the
        /// GUIDE_PROMPT_CLICK guide step, and shows the next queued prompt. Because the entry is
        /// gone, showMessageByType with default flags goes straight to the queue.
        /// </summary>
        protected void onPromptComplete(PromptDefine.DisplayType type, PromptInfo info)
        {
            if (m_promptShowMap.ContainsKey(type))
            {
                m_promptShowMap.Remove(type);
            }
            if (info != null)
            {
                if (info.listener != null)
                {
                    info.listener.onPromptResponse(PromptDefine.ButtonStyle.None, info.param);
                }
			}
				
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_PROMPT_CLICK");
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("GUIDE_PROMPT_CLICK");
            showMessageByType(type);
		}

        /// <summary>
        /// Only toggles the timer subscription: an empty list unsubscribes, otherwise
        /// onGlobalTimerLocal starts pulling one prompt per tick.
        /// </summary>
        protected void showFloatMessage()
        {
            if (m_floatPromptList.Count <= 0)
            {
                unlisten();
                return;
            }

            listen();
        }

        protected void showFloatMessageInner()
        {
            // An empty list is ignored here; the subscription is dropped only when
            // showFloatMessage() sees the list empty.
            if (m_floatPromptList.Count <= 0) return;

            PromptInfo info = null;
            info = m_floatPromptList[0];
            m_floatPromptList.RemoveAt(0);
            showFloatMessage(info);
        }

        protected void showFloatMessage(PromptInfo info)
        {
            FloatPromptView view = m_floatPromptViewPool.requestMember();
            UIRootWrapper.instance.showFloatPrompt(view.gameObject);
            view.setData(info);

            // With more than one busy view, the new one sits at m_offsetY and the others are moved
            // up by the accumulated heights. The loop starts at index count - 2, so the last busy
            // entry is not moved. Example: m_offsetY 64 and heights of 30 give the new view 64,
            // views[count-2] 94 and views[count-3] 124.
            int count = m_floatPromptViewPool.getBusyMemberCount();
            if (count > 1)
            {
                List<FloatPromptView> views = m_floatPromptViewPool.getBusyMembers();
                float offsetY = 0 + m_offsetY;
                view.y = offsetY;
                offsetY += view.height;
                for (int i = count - 2; i >= 0; --i)
                {
                    views[i].moveTo(offsetY);
                    offsetY += views[i].height;
                }
            }
            else
            {
                view.y = 0 + m_offsetY;
            }
            // When playback ends, the view goes back to the pool through onFloatPromptComplete.
            view.play(onFloatPromptComplete);
        }

        protected FloatPromptView onCreateFloatPromptView()
        {
            string path = ResourcePath.getUIPath("FloatPromptPF");
            // Loads the FloatPromptPF prefab synchronously with startLoadNow, so a view is ready
            // in the same call.
            GameObject view = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, path, path);
            FloatPromptView fpview = view.GetComponent<FloatPromptView>();
			fpview.initWrapperImmediate();
            return fpview;
        }

        /// <summary>
        /// Recycling and clearing both just reset the view's content.
        /// </summary>
        protected void onRecycleFloatPromptView(FloatPromptView view)
        {
            view.clear();
        }

        protected void onClearFloatPromptView(FloatPromptView view)
        {
            view.clear();
        }

        protected void onFloatPromptComplete(FloatPromptView view)
        {
            m_floatPromptViewPool.recycleMember(view);
        }
		
		public void onAppendPromptInfo(PromptInfo info)
		{
            PromptDefine.DisplayType type = getComplexType(info.details);
			
			// rightNowTry is set only when an auto-disappearing prompt joins a queue that already
			// existed; the first prompt of a new queue passes false.
			bool autoDisappear = false;
            if (m_promptListMap.ContainsKey(type))
            {
				m_promptListMap[type].Add(info);

                if (info.autoDisappear)
                {
                    autoDisappear = true;
                }
            }
            else
            {
				List<PromptInfo> queue = new List<PromptInfo>();
                queue.Add(info);
                m_promptListMap.Add(type, queue);
            }
            // While the window is hidden, opening it is enough, because doShowWindowInner then
            // fills each idle box. Otherwise only this type is re-examined.
            if (!isWindowVisibled())
            {
                GameFunction.showMediator("PROMPT_MEDIATOR");
            }
            else
            {
                showMessageByType(type, autoDisappear);
            }
		}

        public void onShowPromptInfo(PromptInfo info)
        {
            PromptDefine.DisplayType type = getComplexType(info.details);
			
            // Showing discards everything still queued for the type, leaving this info as its only
            // entry.
            if (m_promptListMap.ContainsKey(type))
            {
				m_promptListMap[type].Clear();
                m_promptListMap[type].Add(info);
            }
            else
            {
				List<PromptInfo> queue = new List<PromptInfo>();
                queue.Add(info);
                m_promptListMap.Add(type, queue);
            }

            if (!isWindowVisibled())
            {
                GameFunction.showMediator("PROMPT_MEDIATOR");
            }
            else
            {
                // forced lets this prompt replace the one on screen and answers that prompt's
                // listener with Ok, unless it is a confirm with both Ok and Cancel.
                showMessageByType(type, true, true);
            }
        }

        public void onClearPrompt()
        {
            // Only the view is cleared; queues, shown entries and CurrentPrompt are kept, unlike
            // in onClearAndHidePrompt.
            if (m_view != null)
            {
                m_view.clear();
            }
        }

        public void onClearAndHidePrompt()
        {
            if (m_view != null)
            {
                m_view.clear();
                m_view.hideAll();
            }
            // Dropping both maps and resetting CurrentPrompt forgets every shown and waiting
            // prompt; this method calls no listener.
            m_promptShowMap.Clear();
            m_promptListMap.Clear();
            CurrentPrompt = PromptDefine.DisplayType.Max;
        }

        public void onClearFloatPrompt()
        {
            // Clears only the waiting float prompts and leaves views already playing alone.
            // showFloatMessage then unsubscribes from the timer.
            if (m_floatPromptList.Count > 0)
            {
                m_floatPromptList.Clear();
                showFloatMessage();
            }
        }

        public void onShowPromptFloatInfo(PromptInfo info)
        {
            // The prompt waits in the list until a timer tick; if the window is hidden, opening it
            // starts the feed through doShowWindowInner.
            m_floatPromptList.Add(info);
            if (!isWindowVisibled())
            {
                GameFunction.showMediator("PROMPT_MEDIATOR");
            }
            else
            {
                showFloatMessage();
            }
        }

        #region IUIButtonWrapperEventListener implementation
        /// <summary>
        /// Compares the clicked wrapper with each of the four buttons wired in addEvent. Ok plays
        /// the close sound and Cancel the cancel sound, and both pass the button and box type to
        /// notifyConfirm.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            //点击按钮之后发出消息
			if (wrapper.Equals(m_view.complexConfirm.okButton))
			{
				m_view.complexConfirm.playCloseAudio();
				notifyConfirm(PromptDefine.ButtonStyle.Ok, PromptDefine.DisplayType.ComplexConfirm);
			}
			else if (wrapper.Equals(m_view.complexConfirm.cancelButton))
			{
				m_view.complexConfirm.playCancelAudio();
				notifyConfirm(PromptDefine.ButtonStyle.Cancel, PromptDefine.DisplayType.ComplexConfirm);
			}
            else if (wrapper.Equals(m_view.complexCost.okButton))
            {
                m_view.complexCost.playCloseAudio();
                notifyConfirm(PromptDefine.ButtonStyle.Ok, PromptDefine.DisplayType.ComplexCost);
            }
            else if (wrapper.Equals(m_view.complexCost.cancelButton))
            {
                m_view.complexCost.playCancelAudio();
                notifyConfirm(PromptDefine.ButtonStyle.Cancel, PromptDefine.DisplayType.ComplexCost);
            }
        }

        protected void notifyConfirm(PromptDefine.ButtonStyle buttonKey, PromptDefine.DisplayType confirmType = PromptDefine.DisplayType.ComplexConfirm)
        {
			// Only a PromptConfirmMessageInfo gets the button callback, but any shown info is
			// removed. The next queued prompt of that type is then shown, or the box is released.
			if (m_promptShowMap.ContainsKey(confirmType))
			{
                PromptConfirmMessageInfo info = m_promptShowMap[confirmType] as PromptConfirmMessageInfo;
				if (info != null)
				{
					if (info.listener != null)
					{
                        info.listener.onPromptResponse(buttonKey, info.param);
					}
                }
                m_promptShowMap.Remove(confirmType);
			}
			showMessageByType(confirmType);
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion

        protected void listen()
        {
            // The m_listening flag keeps GlobalTimer from receiving the same listener twice.
            if (m_listening) return;
            m_listening = true;
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        }

        protected void unlisten()
        {
            if (!m_listening) return;
            m_listening = false;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }

        #region IGlobalTimerLocalListener implementation
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            // Each tick moves at most one floating prompt onto the screen.
            showFloatMessageInner();
            return false;
        }
        #endregion
    }
}
