/*
 * Turns sweep-related notifications into one of six panel states held in m_index and renders the
 * matching panel of WipeWindowView. An open notification stores the stage id or target-item data
 * in m_vo, picks the wipe state, then shows the window or refreshes it in place; showing runs
 * initData, which hides every panel and calls setData to draw the one for the current state. An
 * award notification stores the server message in m_msg, advances the state to its result
 * counterpart and redraws. Character value changes refresh the elite and target panels, and a
 * level-up request is parked until the window hides.
 */
namespace CyviDor
{
    using com.bridano.v2.copy;
    using com.bridano.v2.item;
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Drives the sweep window through a state in m_index: each *_WIPE state switches to its
    /// matching *_RESULT state when the award notification arrives.
    /// </summary>
    internal class WipeWindowMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Current panel state, one of the six constants below; it stays 0 until the first open
        /// notification, and in that state setData draws nothing.
        /// </summary>
        private int m_index;
        private WipeWindowView m_view;
        public static int SINGLE_WIPE = 1;
        public static int SINGLE_RESULT = 2;
        public static int ELITE_WIPE = 3;
        public static int ELITE_RESULT = 4;
        public static int TARGET_ITEM_WIPE = 5;
        public static int TARGET_ITEM_RESULT = 6;
        /// <summary>
        /// Stage id in m_key for stage sweeps, or the full target-item data for target sweeps; the
        /// same object is reused and only its fields are overwritten.
        /// </summary>
        private KeyValueVO m_vo;
        /// <summary>
        /// Last sweep result; it is assigned just before the state moves to a result state, so
        /// every result branch of setData has a message to read.
        /// </summary>
        private MessageWipeCopyEndExNoti m_msg;
        /// <summary>
        /// Level-up data from the most recent TRY_OPEN_LEVEL_UP; only used when m_needOpenLevelUp
        /// is set.
        /// </summary>
        protected KeyValueVO m_levelVO;
        protected bool m_needOpenLevelUp;

        public WipeWindowMediator() : base("WIPE_MEDIATOR", "WipeWindowPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, false, false, false)
        {
            // Starts at key 0 so that m_vo is never null, even before any open notification
            // arrives.
            this.m_vo = new KeyValueVO(0, 0);
            // Alpha of the modal background behind the window.
            this.m_modeAlpha = 0.2f;
        }

        protected override void addEvent()
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            if (this.m_view != null)
            {
                // m_view is null when the UI was never initialised or has already been destroyed,
                // hence the guard before releasing the avatar.
                this.m_view.m_singleWipeWrapper.destoryAvatar(false);
            }
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
            // Clearing the stage id means a later award notification cannot be tied to a stale
            // stage.
            this.m_vo.m_key = 0;
            this.m_view.m_singleWipeWrapper.destoryAvatar(true);
            // The level-up prompt is held back while the sweep window is open and only sent once
            // it hides, so the two windows do not overlap.
            if (this.m_needOpenLevelUp)
            {
                this.m_needOpenLevelUp = false;
                // Sent before HIDE_WIPE_WINDOW, so listeners to the hide notification run after
                // the level-up prompt is requested.
                this.SendNotification("OPEN_LEVEL_UP", this.m_levelVO);
            }
            this.SendNotification("HIDE_WIPE_WINDOW");
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<WipeWindowView>();
        }

        protected override void doPrepareWindow()
        {
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_WIPE_COPY"))
            {
                // The stage id may arrive as an int or a numeric string; any other body type keeps
                // the previous id.
                if (!(notification.Body is string))
                {
                    if (notification.Body is int)
                    {
                        this.m_vo.m_key = (int) notification.Body;
                    }
                }
                else
                {
                    string copyIdText = (string) notification.Body;
                    // int.Parse throws for a string that is not a plain integer, leaving m_key and
                    // m_index unchanged.
                    this.m_vo.m_key = int.Parse(copyIdText);
                }
                // The state is always reset to a wipe state here, so opening a stage replaces any
                // result still on screen.
                if (CopyConfigData.isEliteCopy(this.m_vo.m_key))
                {
                    this.m_index = ELITE_WIPE;
                }
                else
                {
                    this.m_index = SINGLE_WIPE;
                }
                // When the window is already open, it refreshes in place instead of reopening.
                if (!this.isWindowVisibled())
                {
                    GameFunction.showMediator("WIPE_MEDIATOR");
                }
                else
                {
                    this.initData();
                }
            }
            else if (notification.Name.Equals("OPEN_WIPE_TARGET_ITEM_COPY"))
            {
                // The cast throws if the body is not a KeyValueVO; its fields are copied into the
                // existing m_vo rather than replacing it.
                KeyValueVO vo = (KeyValueVO) notification.Body;
                this.m_vo.m_key = vo.m_key;
                this.m_vo.m_value = vo.m_value;
                this.m_vo.m_value2 = vo.m_value2;
                this.m_vo.m_rate = vo.m_rate;
                this.m_index = TARGET_ITEM_WIPE;
                if (!this.isWindowVisibled())
                {
                    GameFunction.showMediator("WIPE_MEDIATOR");
                }
                else
                {
                    this.initData();
                }
            }
            else if (notification.Name.Equals("WIPE_COPY_AWARD_NOTI"))
            {
                // Award messages that arrive while the window is hidden are dropped, and m_msg
                // keeps the previous result.
                if (this.isWindowVisibled())
                {
                    this.m_msg = (MessageWipeCopyEndExNoti) notification.Body;
                    // If the state is already a result state, it stays put and setData redraws
                    // that result with the new message, for example after a second sweep from the
                    // result panel.
                    if (this.m_index == SINGLE_WIPE)
                    {
                        this.m_index = SINGLE_RESULT;
                    }
                    else if (this.m_index == ELITE_WIPE)
                    {
                        this.m_index = ELITE_RESULT;
                    }
                    else if (this.m_index == TARGET_ITEM_WIPE)
                    {
                        this.m_index = TARGET_ITEM_RESULT;
                    }
                    this.setData();
                }
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                // Only the elite and target panels are refreshed; the single-stage panels do not
                // react to value changes.
                if (this.isWindowVisibled())
                {
                    if (this.m_index == ELITE_WIPE)
                    {
                        this.m_view.m_eliteWipeWrapper.updateMyValue();
                    }
                    else if (this.m_index == ELITE_RESULT)
                    {
                        this.m_view.m_eliteReslutWrapper.updateMyValue();
                    }
                    else if (this.m_index == TARGET_ITEM_WIPE)
                    {
                        this.m_view.m_targetWipeWrapper.updateMyValue();
                    }
                    else if (this.m_index == TARGET_ITEM_RESULT)
                    {
                        this.m_view.m_targetReslutWrapper.updateMyValue();
                    }
                }
            }
            else if (notification.Name.Equals("TRY_OPEN_LEVEL_UP"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // A later request overwrites the earlier one, so only the latest level-up data is
                // shown when the window hides.
                this.m_levelVO = (KeyValueVO) notification.Body;
                this.m_needOpenLevelUp = true;
            }
        }

        protected void initData()
        {
            // Hiding every panel first is what makes an in-place refresh show only the panel of
            // the current state, and it also lets a result panel replay its entry animation.
            this.m_view.reset();
            this.setData();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_WIPE_COPY");
            listInnerNotifies.Add("OPEN_WIPE_TARGET_ITEM_COPY");
            listInnerNotifies.Add("WIPE_COPY_AWARD_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("TRY_OPEN_LEVEL_UP");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
        }

        /// <summary>
        /// Returns null before the UI is initialised and after the window is destroyed.
        /// </summary>
        public WipeWindowView getView()
        {
            return this.m_view;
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

        /// <summary>
        /// Only award drops from system 0x83 produce a tip; messages without a system field are
        /// ignored.
        /// </summary>
        protected void showGetAward(MessageAwardDropNoti msg)
        {
            if (msg.systemSpecified)
            {
                if (msg.system == 0x83)
                {
                    EffectMediator.showAwardCommonTips(msg.awards, null, null);
                }
            }
        }

        private void setData()
        {
            // Each state maps to exactly one view call; result states read m_msg, wipe states read
            // m_vo.
            if (this.m_index == SINGLE_WIPE)
            {
                this.m_view.setSingleWipe(this.m_vo.m_key);
            }
            else if (this.m_index == SINGLE_RESULT)
            {
                this.m_view.setSingleResult(this.m_msg.vawards);
            }
            else if (this.m_index == ELITE_WIPE)
            {
                this.m_view.setEltieWipe(this.m_vo.m_key);
            }
            else if (this.m_index == ELITE_RESULT)
            {
                // The elite result takes its stage id from the server message, not from m_vo.
                this.m_view.setEliteResult(this.m_msg.vawards, this.m_msg.copyid);
            }
            else if (this.m_index == TARGET_ITEM_WIPE)
            {
                this.m_view.setTargetWipe(this.m_vo);
            }
            else if (this.m_index == TARGET_ITEM_RESULT)
            {
                // Passed by ref so the result view can write back into m_vo, which a later refresh
                // of the target view then reads.
                this.m_view.setTargetResult(ref this.m_vo, this.m_msg.vawards);
            }
        }

        protected override void removeEvent()
        {
        }
    }
}
