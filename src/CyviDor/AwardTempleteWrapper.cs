/*
 * Drives a reward panel: a title, a row of item slots, an accept label, an out label, an action
 * button and an optional rotation tween. setAward clears the slots, looks up a drop table and
 * fills the slots in order. setState and setFirstPayState take an integer state code and choose
 * which of the button, accept label and out label are visible and whether the button can be
 * clicked. Only setState controls the tween. resest returns the whole panel to blank, and
 * onDispose releases the child wrappers and clears their references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class AwardTempleteWrapper:UIParamWrapper
    {
        public UILabelWrapper m_titleTxt;
        /// <summary>
        /// Item slots that setAward fills in order; the number of slots limits how many drop
        /// entries can be shown.
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList;
        public UILabelWrapper m_accepTxt;
        public UILabelWrapper m_outTxt;
        public UIImageButtonWrapper m_btnFun;
        /// <summary>
        /// Optional: every use is null-checked, and only state 1 of setState plays it.
        /// </summary>
        public TweenRotation m_rotateTween;
        /// <summary>
        /// Disposes each child wrapper through UIWrapperHelper, then nulls the field so the
        /// disposed panel no longer holds the child.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_outTxt, false, destroy);
            m_outTxt = null;
            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_accepTxt, false, destroy);
            m_accepTxt = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_HeadList, false, destroy);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_btnFun, false, destroy);
            m_btnFun = null;

        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }
        /// <summary>
        /// Blanks the panel: resets every slot, empties the title, hides the optional label and
        /// button parts, and rewinds and stops the tween. m_HeadList and m_titleTxt are used
        /// without a null check, so both must be assigned.
        /// </summary>
        public void resest()
        {
            foreach (ButtonHookWrapper wrapper in m_HeadList)
            {
                wrapper.reset();
            }
            m_titleTxt.text = string.Empty;
            if (m_accepTxt != null)
            {
                m_accepTxt.hide();
            }
            if (m_btnFun != null)
            {
                m_btnFun.hide();
            }
            if(m_outTxt!=null)
            {
                m_outTxt.hide();
            }
            if(m_rotateTween!=null)
            {
                m_rotateTween.ResetToBeginning();
                m_rotateTween.enabled = false;
            }

        }
        /// <summary>
        /// Clears only the item slots and leaves the labels and button as they are.
        /// </summary>
        public void resetList()
        {
            foreach (ButtonHookWrapper wrapper in m_HeadList)
            {
                wrapper.reset();
            }
        }
        /// <summary>
        /// Uses the same state codes as setState but never touches the rotation tween. 0 shows the
        /// button disabled, 1 shows it enabled, 3 hides it and shows the out label, and any other
        /// value hides it and shows the accept label.
        /// </summary>
        public void setFirstPayState(int state)
        {
            if (m_outTxt != null)
            {
                m_outTxt.hide();
            }
            
            if (state == 0)
            {
                m_btnFun.show();
                m_btnFun.isEnabled = false;
                m_accepTxt.hide();
            }
            else if (state == 1)
            {
                m_btnFun.show();
                m_btnFun.isEnabled = true;
                m_accepTxt.hide();
            }
            else if (state == 3)
            {
                m_btnFun.hide();
                m_btnFun.isEnabled = false;
                m_accepTxt.hide();
                // The out label is only shown for state 3, so that state needs m_outTxt assigned.
                m_outTxt.show();
            }
            else
            {
                m_btnFun.hide();
                m_btnFun.isEnabled = false;
                m_accepTxt.show();
            }
        }

        /// <summary>
        /// Hides the out label and rewinds and stops the tween before branching, so each state
        /// starts from a still pose and only state 1 starts it again.
        /// </summary>
        public void setState(int state)
        {
            if (m_outTxt != null)
            {
                m_outTxt.hide();
            }
            if (m_rotateTween != null)
            {
                m_rotateTween.ResetToBeginning();
                m_rotateTween.enabled = false;
            }
            if (state == 0)
            {
                m_btnFun.show();
                m_btnFun.isEnabled = false;
                m_accepTxt.hide();
            }
            else if (state == 1)
            {
                m_btnFun.show();
                m_btnFun.isEnabled = true;
                m_accepTxt.hide();
                if (m_rotateTween != null)
                {
                    // The rotation plays only while the button is enabled, which draws the eye to
                    // a reward that can be taken now.
                    m_rotateTween.PlayForward();
                }
            }
            else if (state == 3)
            {
                m_btnFun.hide();
                m_btnFun.isEnabled = false;
                m_accepTxt.hide();
                m_outTxt.show();
            }
            else//已领取
            {
                m_btnFun.hide();
                m_btnFun.isEnabled = false;
                m_accepTxt.show();
            }
        }
        /// <summary>
        /// Clears every slot, then pairs each drop entry with the next slot. With 5 drop entries
        /// and 3 slots, the first 3 entries are shown. With 2 entries and 3 slots, the third slot
        /// stays reset.
        /// </summary>
        public void setAward(int dropID)
        {
            resetList();
            List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropID, -1, -1);
            int index = 0;
            foreach (KeyValueVO vo in dropList)
            {
                // Stops once the slots run out, so any extra drop entries are never shown.
                if (index >= m_HeadList.Count)
                {
                    break;
                }
                int tid = vo.m_key;
                int count = vo.m_value;
                ButtonHookWrapper wrapper = m_HeadList[index];
                // Each drop entry gives its key as the item id and its value as the count.
                UIUtility.hookLazyObject(tid, count, wrapper);
                index++;
            }
        }
        
    }
}
