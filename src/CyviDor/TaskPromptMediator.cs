/*
 * Shows a task prompt whose mode comes from SHOW_TASK_PROMPT. In commit mode, a 5.5 second timer
 * or a background click ends the prompt. The ending first turns the cached award message into
 * SHOW_COMMIT_TASK_AWARD or CANCEL_SHOW_COMMIT_TASK, then hides the window. The task id and award
 * message arrive earlier through SAVE_COMMIT_TASKID and ITEM_CHANGE_SHOW_NOTI.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using com.bridano.v2.item;
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TaskPromptMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private TaskPromotView m_view;
        /// <summary>
        /// Auto-close timer, running only while a commit prompt is shown.
        /// </summary>
        protected STTimer m_timer;
        protected int m_index;
        private int m_curtaskID;
        /// <summary>
        /// Latest award drop with system code 0x52, consumed and cleared by showAward.
        /// </summary>
        protected MessageAwardDropNoti m_taskAwardMsg;
        public static int INDEX_COMMIT_TASK = 2;

        public TaskPromptMediator() : base("TASK_PROMPT_MEDIATOR", "TaskPromptPF", CommonEnumDefine.PromptLevel.Common, -1, false, false, false, false)
        {
        }

        protected override void addEvent()
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<TaskPromotView>();
            // The timer is created and stopped at once, so it runs only after doShowWindowInner
            // starts it.
            this.m_timer = new STTimer(5.5f, new STTimer.EventHandler(this.onTimeCount));
            this.m_timer.Stop();
            if (this.m_view.m_background != null)
            {
                UIEventListener listener = UIEventListener.Get(this.m_view.m_background.gameObject);
                listener.onClick = new UIEventListener.VoidDelegate(this.onBackgroundClicked);
            }
        }

        protected void onTimeCount()
        {
            // The award is sent before hiding, and the timer is stopped so it does not fire again.
            this.showAward();
            this.m_timer.Stop();
            this.hideWindow(false);
        }

        protected void initData()
        {
        }

        protected override void doPrepareWindow()
        {
            this.m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            string tweenkey = string.Empty;
            if (this.m_index == INDEX_COMMIT_TASK)
            {
                this.m_timer.Start();
            }
            UITweenerWrapperManager.instance.playTweenerQueue("TaskPromptPF", this.m_index, null, false, this, tweenkey, false, false);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("SAVE_COMMIT_TASKID"))
            {
                this.m_curtaskID = (int) notification.Body;
            }
            else if (notification.Name.Equals("SHOW_TASK_PROMPT"))
            {
                this.m_index = (int) notification.Body;
                // Outside the city, a commit prompt is not shown, but m_index has already been
                // overwritten; every other case signals START_SHOW_COMMIT_TASK and then opens the
                // window.
                if (!PlayerWithTerrainMediator.isInCity() && (this.m_index == INDEX_COMMIT_TASK))
                {
                }
                else
                {
                    this.sendNotification("START_SHOW_COMMIT_TASK", null, string.Empty);
                    GameFunction.showMediator("TASK_PROMPT_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("ITEM_CHANGE_SHOW_NOTI"))
            {
                MessageAwardDropNoti body = notification.Body as MessageAwardDropNoti;
                // Only system code 0x52 is cached, and each newer matching message replaces the
                // older one.
                if (body.system == 0x52)
                {
                    this.m_taskAwardMsg = body;
                }
            }
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("SAVE_COMMIT_TASKID");
            listInnerNotifies.Add("SHOW_TASK_PROMPT");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
        }

        protected void onBackgroundClicked(GameObject go)
        {
            // For any index other than the commit one, a background click does nothing.
            if (this.m_index == INDEX_COMMIT_TASK)
            {
                this.showAward();
                this.m_timer.Stop();
            }
            if (this.m_index == INDEX_COMMIT_TASK)
            {
                this.hideWindow(false);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            if (param is string)
            {
                string str = (string) param;
            }
            base.onUITweenerWrapperQueueComplete(player, param);
        }

        protected override void removeEvent()
        {
        }

        private void showAward()
        {
            if (this.m_index == INDEX_COMMIT_TASK)
            {
                // With no cached message, neither the award nor the cancel notification is sent.
                if (this.m_taskAwardMsg == null)
                {
                    return;
                }
                ItemConfigData data = null;
                List<KeyValueVO> param = new List<KeyValueVO>();
                foreach (AttrKeyValue award in this.m_taskAwardMsg.awards)
                {
                    // Entries with a value of 0 or less are dropped, as are keys without an item
                    // config in table 0x20 unless isShowNumValue accepts them; for example, awards
                    // (1001,5) and (1002,0) leave only 1001.
                    if (award.value <= 0)
                    {
                        continue;
                    }
                    data = ConfigDataManagerCenter.getInstance().getData(0x20, award.key) as ItemConfigData;
                    if ((data == null) && !ConfigDataUtility.isShowNumValue(award.key))
                    {
                        continue;
                    }
                    KeyValueVO item = new KeyValueVO(0, 0);
                    item.m_key = award.key;
                    item.m_value = award.value;
                    // Each award entry carries the saved task id in m_value2.
                    item.m_value2 = this.m_curtaskID;
                    param.Add(item);
                }
                if (param.Count > 0)
                {
                    this.SendNotification("SHOW_COMMIT_TASK_AWARD", param);
                }
                else
                {
                    this.SendNotification("CANCEL_SHOW_COMMIT_TASK");
                }
                // Clearing the message means the next commit needs a fresh award drop before
                // anything is shown.
                this.m_taskAwardMsg = null;
            }
        }
    }
}
