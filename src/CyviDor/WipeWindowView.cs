/*
 * Holds the six sweep panels and exposes one setter per panel, which the window mediator calls
 * after reset so that a single panel is showing at a time. Each setter fills its panel and then
 * plays a numbered tweener queue of the window prefab: 2 and 3 for single wipe and result, 4 and 5
 * for elite, 6 and 7 for target. Only the two target queues pass this view as completion listener
 * together with a key string, which is how onUITweenerWrapperQueueComplete knows which guide step
 * to start. Disposal releases all six panels.
 */
namespace CyviDor
{
    using com.bridano.v2.copy;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Hosts six panels, one per sweep state, and plays the tweener queue of the "WipeWindowPF"
    /// prefab that belongs to each state.
    /// </summary>
    public class WipeWindowView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IUIButtonWrapperEventListener
    {
        public SingleWipeWrapper m_singleWipeWrapper;
        public SingleResultWipeWrapper m_singleReslutWrapper;
        public EliteWipeWrapper m_eliteWipeWrapper;
        public EliteResultWipeWrapper m_eliteReslutWrapper;
        public TargetWipeWrapper m_targetWipeWrapper;
        public TargetResultWipeWrapper m_targetReslutWrapper;

        /// <summary>
        /// Each panel is disposed and its field nulled, so any access after disposal fails on null
        /// rather than reaching a released wrapper.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_singleWipeWrapper, false, destroy, true);
            this.m_singleWipeWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_singleReslutWrapper, false, destroy, true);
            this.m_singleReslutWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_eliteWipeWrapper, false, destroy, true);
            this.m_eliteWipeWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_eliteReslutWrapper, false, destroy, true);
            this.m_eliteReslutWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_targetWipeWrapper, false, destroy, true);
            this.m_targetWipeWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_targetReslutWrapper, false, destroy, true);
            this.m_targetReslutWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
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
        /// Guide steps are started only after the target panels finish their entry animation,
        /// identified by the string param passed to the queue.
        /// </summary>
        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // Queues started with a null listener never call back here, so in practice only the
            // two target queues reach this method; any other param is ignored.
            if (param is string)
            {
                string queueKey = (string) param;
                if (queueKey.Equals("target_result"))
                {
                    // The guide key for the target result differs from the one below, so each
                    // panel's guide step starts only after its own animation finishes.
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("ELITE_WIPE_TARGET_RESULT_UI_PREPARED");
                }
                else if (queueKey.Equals("target_wipe"))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("ELITE_WIPT_TARGET_UI_PREPARED");
                }
            }
        }

        /// <summary>
        /// Hides every panel so that only the one chosen by the next set call is shown.
        /// </summary>
        public void reset()
        {
            this.m_singleWipeWrapper.hide();
            this.m_singleReslutWrapper.hide();
            this.m_eliteWipeWrapper.hide();
            this.m_eliteReslutWrapper.hide();
            this.m_targetWipeWrapper.hide();
            this.m_targetReslutWrapper.hide();
        }

        public void setEliteResult(List<ClientWipeCopyInfoEx> list, int copyid)
        {
            // The visibility test comes after setDetails; since reset hides this panel, the test
            // is false after a fresh open or refresh and true only when a new award arrives while
            // the result is already showing.
            this.m_eliteReslutWrapper.setDetails(copyid, list);
            // The result entry animation plays only on first display, so repeated sweep results
            // update the panel without replaying it.
            if (!this.m_eliteReslutWrapper.visible)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("WipeWindowPF", 5, null, false, null, null, false, false);
            }
        }

        public void setEltieWipe(int copyid)
        {
            this.m_eliteWipeWrapper.setDetails(copyid);
            // Wipe panels replay their entry animation on every call, unlike the result panels.
            UITweenerWrapperManager.instance.playTweenerQueue("WipeWindowPF", 4, null, false, null, null, false, false);
        }

        public void setSingleResult(List<ClientWipeCopyInfoEx> list)
        {
            this.m_singleReslutWrapper.setDetails(list);
            if (!this.m_singleReslutWrapper.visible)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("WipeWindowPF", 3, null, false, null, null, false, false);
            }
        }

        public void setSingleWipe(int copyid)
        {
            this.m_singleWipeWrapper.setDetails(copyid);
            UITweenerWrapperManager.instance.playTweenerQueue("WipeWindowPF", 2, null, false, null, null, false, false);
        }

        /// <summary>
        /// vo is passed on by ref so the result panel can write back into the caller's variable,
        /// which for the mediator is its m_vo.
        /// </summary>
        public void setTargetResult(ref KeyValueVO vo, List<ClientWipeCopyInfoEx> list)
        {
            this.m_targetReslutWrapper.setDetails(ref vo, list);
            if (!this.m_targetReslutWrapper.visible)
            {
                // Passing this and the key "target_result" makes the queue report completion back
                // to this view.
                UITweenerWrapperManager.instance.playTweenerQueue("WipeWindowPF", 7, null, false, this, "target_result", false, false);
            }
        }

        public void setTargetWipe(KeyValueVO vo)
        {
            this.m_targetWipeWrapper.setDetails(vo);
            // The key "target_wipe" routes the completion callback to the target-wipe guide step;
            // this queue replays on every call, so the guide notification can fire more than once.
            UITweenerWrapperManager.instance.playTweenerQueue("WipeWindowPF", 6, null, false, this, "target_wipe", false, false);
        }
    }
}
