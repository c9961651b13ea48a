/*
 * Drives one timed online reward slot on screen. setAward writes the minute label and hooks each
 * drop of a drop list into an icon. setState recolours the sprites and shows or hides the label,
 * timer, button and spin tween for the waiting, claimable and claimed states. The waiting branch
 * compares the owner's draw count with m_curDrawIndex, so that index has to be set before setState
 * is called. onDispose passes every widget field except m_rotateTween to the UI helper and then
 * sets each field to null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// One timed online reward slot. m_curDrawIndex is the slot's position, set by the owner and
    /// compared with the player's draw count.
    /// </summary>
    public class OnlineAwardItemWrapper : UIParamWrapper
    {
        public UISpriteWrapper m_bgSP;
        public UISpriteWrapper m_jsdjdSP;
        public UISpriteWrapper m_jiSP;
        public UISpriteWrapper m_diSP;
        public UISpriteLabelWrapper m_minSp;
        public List<ButtonHookWrapper> m_HeadList;
        public UILabelWrapper m_accepTxt;
        public UILabelWrapper m_timeTxt;
        public UIImageButtonWrapper m_btnFun;
        public TweenRotation m_rotateTween;
        public UISpriteWrapper m_bgSP2;


        /// <summary>
        /// Kept out of the Unity inspector, so its value comes from code at runtime rather than
        /// from the prefab.
        /// </summary>
        [HideInInspector]
        public int m_curDrawIndex;
       



        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            
            UIWrapperHelper.instance.dispose(m_diSP, false, destroy);
            m_diSP = null;
            UIWrapperHelper.instance.dispose(m_minSp, false, destroy);
            m_minSp = null;

            UIWrapperHelper.instance.dispose(m_timeTxt, false, destroy);
            m_timeTxt = null;
            UIWrapperHelper.instance.dispose(m_jsdjdSP, false, destroy);
            m_jsdjdSP = null;
            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose(m_jiSP, false, destroy);
            m_jiSP = null;
            UIWrapperHelper.instance.dispose(m_accepTxt, false, destroy);
            m_accepTxt = null;
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_btnFun, false, destroy);
            m_btnFun = null;
            UIWrapperHelper.instance.dispose(m_bgSP2, false, destroy);
            m_bgSP2 = null;
        }



        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }


        /// <summary>
        /// Puts the slot back to an idle look. Every icon is cleared, the accepted label and button
        /// are hidden, and the tween is rewound and disabled so a spin started by the claimable
        /// state does not carry on.
        /// </summary>
        public void resest()
        {
            foreach (ButtonHookWrapper hookWrapper in m_HeadList)
            {
                hookWrapper.reset();
            }

            m_accepTxt.hide();
            m_btnFun.hide();
            m_rotateTween.ResetToBeginning();
            m_rotateTween.enabled = false;
        }
        /// <summary>
        /// Clears only the reward icons and leaves the labels, button and tween alone; setAward
        /// relies on this before hooking a new drop list.
        /// </summary>
        public void resetList()
        {

            foreach (ButtonHookWrapper hookWrapper in m_HeadList)
            {
                hookWrapper.reset();
            }
        }

        /// <summary>
        /// state 0 means waiting, 1 claimable, anything else claimed. cdLeft is the seconds of
        /// countdown, shown only on the slot being timed.
        /// </summary>
        public void setState(int state, int drawCount, int cdLeft)
        {
            // Every sprite gets its normal colour back and the tween stops first. A slot that was
            // gray from the claimed state or spinning from the claimable state therefore starts
            // clean whatever state comes next.
            UIUtility.recoverColorUISprite(m_bgSP);
            UIUtility.recoverColorUISprite(m_jsdjdSP);
            UIUtility.recoverColorUISprite(m_jiSP);
            UIUtility.recoverColorUISprite(m_minSp);
            UIUtility.recoverColorUISprite(m_diSP);
            UIUtility.recoverColorUISprite(m_bgSP2);
            m_btnFun.isEnabled = false;
            m_rotateTween.ResetToBeginning();
            m_rotateTween.enabled = false;
            
            // The timer is hidden in every state; only the waiting branch for the slot being timed
            // shows it again.
            m_timeTxt.hide();
            if (state == 0)
            {
                m_accepTxt.hide();
                
                // The countdown text is written even when the label stays hidden. With drawCount 2
                // and m_curDrawIndex 4, for example, the text is set but the else branch below
                // shows a disabled button instead.
                string time = GameFunction.getCountDownWithoutHourStr(cdLeft, false);
                m_timeTxt.text = time;

                // Only the slot matching the current draw count shows the countdown; later slots
                // show a disabled button.
                if (drawCount == m_curDrawIndex)
                {
                    UIUtility.grayColorUISprite(m_bgSP2);
                    m_bgSP2.show();
                    m_timeTxt.show();
                    m_btnFun.hide();
                }
                else
                {
                    m_bgSP2.hide();
                    m_btnFun.show();
                    m_btnFun.isEnabled = false;
                }
            }
            else if (state == 1)
            {
                // A claimable slot shows an enabled button and starts the spin tween from the
                // beginning that was set above; the second backing sprite is hidden here.
                m_bgSP2.hide();
                m_btnFun.show();
                m_btnFun.isEnabled = true;
                m_accepTxt.hide();
                m_rotateTween.PlayForward();
            }
            else
            {
                // The claimed state grays every sprite, hides and disables the button, and shows
                // the accepted label over the grayed second background.
                UIUtility.grayColorUISprite(m_bgSP);
                UIUtility.grayColorUISprite(m_jsdjdSP);
                UIUtility.grayColorUISprite(m_jiSP);
                UIUtility.grayColorUISprite(m_minSp);
                UIUtility.grayColorUISprite(m_diSP);
                UIUtility.grayColorUISprite(m_bgSP2);
                m_btnFun.hide();
                m_btnFun.isEnabled = false;
                m_accepTxt.show();
                m_bgSP2.show();
                UIUtility.grayColorUISprite(m_bgSP2);
            }

           
        }

        public void setAward(int dropID, int secs)
        {
            // Integer division drops partial minutes; 90 seconds shows as 1.
            int min = secs / 60;
            m_minSp.text = min.ToString();
            resetList();
            // Drops are hooked in list order, one per icon. With 5 drops and 4 icons only the
            // first 4 appear, and with 2 drops icons 3 and 4 keep the cleared state left by
            // resetList.
            List<KeyValueVO> drops = ConsumeUtility.getDropList(dropID);
            int index = 0;

            foreach (KeyValueVO value in drops)
            {
                if (index >= m_HeadList.Count)
                {
                    break;
                }
                ButtonHookWrapper hookWrapper = m_HeadList[index];
                UIUtility.hookLazyObject(value.m_key, value.m_value, hookWrapper);

                index++;
            }

        }
    }
}
