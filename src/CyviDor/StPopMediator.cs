/*
 * Shows a combat-power change as a number animation plus a tween. ADD_PK_POWER stores the latest
 * value and then either plays it at once, if the window is visible, or opens the window, whose
 * doShowWindowInner calls initData and then playAddPower. playAddPower takes the head of
 * m_addPower, prepares the view and starts one of two tween queues. The end of the animation
 * arrives as ADD_PK_POWER_UP_END or ADD_PK_POWER_LOW_END, which calls onTweenFinish and so
 * playAddPower again. With the list then empty, the window hides, and doHideWindowInner clears the
 * pending state.
 */
namespace CyviDor
{
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Combat-power change pop-up; each change plays once, and the window closes itself when
    /// nothing is left to play.
    /// </summary>
    internal class StPopMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener, INumberFinishEventListener
    {
        private StPopView m_view;
        /// <summary>
        /// Power changes waiting to play; playAddPower consumes them from the front.
        /// </summary>
        private List<int> m_addPower = new List<int>();
        /// <summary>
        /// Set true while a change is animating; cleared by onTweenFinish, doHideWindowInner and
        /// doPrepareWindow.
        /// </summary>
        private bool m_isPlay;
        /// <summary>
        /// Tween-queue indices under m_tweenKey: INDEX_POWER plays for gains and INDEX_POWER_DESC
        /// for zero or losses.
        /// </summary>
        public static int INDEX_POWER = 2;
        public static int INDEX_POWER_DESC = 3;
        public static int INDEX_POWER_END = 4;

        public StPopMediator() : base("ST_POP_MEDIATOR", "StPopPF", CommonEnumDefine.PromptLevel.Common, -1, false, false, false, false)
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
            // Clearing on hide means a later open does not replay a change left over from before.
            this.m_addPower.Clear();
            this.m_isPlay = false;
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<StPopView>();
        }

        protected override void doPrepareWindow()
        {
            this.m_view.reset();
            this.m_isPlay = false;
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("ADD_PK_POWER"))
            {
                int item = (int) notification.Body;
                // The pending list is cleared before adding, so only the latest change is shown;
                // the list never holds more than one value.
                this.m_addPower.Clear();
                this.m_addPower.Add(item);
                if (this.isWindowVisibled())
                {
                    // While visible, the new value starts at once; playAddPower stops whichever
                    // queue is running before playing.
                    this.initData();
                }
                else
                {
                    // While hidden, opening the mediator reaches playAddPower through
                    // doShowWindowInner and initData.
                    GameFunction.showMediator("ST_POP_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("ADD_PK_POWER_UP_END"))
            {
                // The up and low end notices both chain into the next value; with the list empty,
                // playAddPower hides the window.
                if (this.isWindowVisibled())
                {
                    this.onTweenFinish();
                }
            }
            else if (notification.Name.Equals("ADD_PK_POWER_LOW_END") && this.isWindowVisibled())
            {
                this.onTweenFinish();
            }
        }

        protected void initData()
        {
            this.playAddPower();
        }

        public void onNumAnimationFinish(int finishNum, AnimationNumberWrapper wrapper)
        {
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("ADD_PK_POWER");
            listInnerNotifies.Add("ADD_PK_POWER_UP_END");
            listInnerNotifies.Add("ADD_PK_POWER_LOW_END");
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

        private void onTweenFinish()
        {
            this.m_isPlay = false;
            // Example: ADD_PK_POWER with 120 leaves the list as [120]. playAddPower removes it and
            // plays the 0.5 s up animation on INDEX_POWER. UP_END then calls this, finds the list
            // empty and hides the window.
            this.playAddPower();
        }

        private void playAddPower()
        {
            if (this.m_addPower.Count == 0)
            {
                this.hideWindow(false);
            }
            else
            {
                // Both queues are stopped first so a running up or down tween cannot overlap the
                // new one.
                UITweenerWrapperManager.instance.stopTweenerQueue(this.m_tweenKey, INDEX_POWER);
                UITweenerWrapperManager.instance.stopTweenerQueue(this.m_tweenKey, INDEX_POWER_DESC);
                this.m_isPlay = true;
                // The head is read before it is removed, so each value plays exactly once.
                int addpower = this.m_addPower[0];
                this.m_addPower.RemoveAt(0);
                // The score hook keeps the value being shown as its param.
                this.m_view.m_ScoreHook.setParam(addpower);
                this.m_view.reset();
                // Zero counts as a drop: it plays the short 0.1 s down animation.
                if (addpower > 0)
                {
                    this.m_view.playAddPowerAnimation(addpower, 0.5f, true);
                    UITweenerWrapperManager.instance.playTweenerQueue(this.m_tweenKey, INDEX_POWER, null, false, null, null, true, false);
                }
                else
                {
                    this.m_view.playAddPowerAnimation(addpower, 0.1f, false);
                    UITweenerWrapperManager.instance.playTweenerQueue(this.m_tweenKey, INDEX_POWER_DESC, null, false, null, null, true, false);
                }
            }
        }

        protected override void removeEvent()
        {
        }
    }
}
