/*
 * Displays one day's reward tile in a sign-in style list: setAward fills the head icons from a
 * drop list, setState switches the tile between its view, sign and done looks, and resest clears
 * it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class SevenAwardTempleteWrapper :  UIParamWrapper 
    {
        public UISpriteWrapper m_bgSP;
        public UISpriteWrapper m_dayBgSP;
        public UISpriteWrapper m_daySP;
        public List<ButtonHookWrapper> m_HeadList;
        public UILabelWrapper m_accepTxt;
        public UIImageButtonWrapper m_btnFun;
        public TweenRotation m_rotateTween;
        public UISpriteWrapper m_bgSP2;

        protected override void onDispose (bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose (m_dayBgSP,false,destroy);
            m_dayBgSP = null;
            UIWrapperHelper.instance.dispose (m_bgSP,false,destroy);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose (m_daySP,false,destroy);
            m_daySP = null;

            UIWrapperHelper.instance.dispose (m_accepTxt,false,destroy);
            m_accepTxt = null;
            UIWrapperHelper.instance.dispose(m_HeadList,false,destroy);
            m_HeadList = null;

            UIWrapperHelper.instance.dispose(m_btnFun,false,destroy);
            m_btnFun = null;

            UIWrapperHelper.instance.dispose (m_bgSP2,false,destroy);
            m_bgSP2 = null;


        }

        protected override void onInitWrapper ()
        {
            base.onInitWrapper ();

        }

        /// <summary>
        /// Clears the heads, hides the accept text and the button, and stops the highlight tween at
        /// its start.
        /// </summary>
        public void resest ()
        {
            resetList ();
            m_accepTxt.hide ();
            m_btnFun.hide ();
            m_rotateTween.ResetToBeginning ();
            m_rotateTween.enabled = false;

        }

        /// <summary>
        /// Restores the head background colours as well, since the done state of setState grays
        /// them.
        /// </summary>
        public void resetList()
        {
            foreach (ButtonHookWrapper wrapper in m_HeadList) {
                wrapper.reset();
                UIUtility.recoverColorUISprite(wrapper.m_bgSP);
            }
        }

        //0 查看 1签到 2 已完成
        public void setState (int state)
        {

            // Every call first restores all colours, stops the tween and disables the button, so
            // the result depends only on the state passed, not on earlier calls.
            UIUtility.recoverColorUISprite (m_bgSP);
            UIUtility.recoverColorUISprite (m_dayBgSP);
            UIUtility.recoverColorUISprite (m_daySP);
            UIUtility.recoverColorUISprite (m_bgSP2);

            foreach (ButtonHookWrapper wrapper in m_HeadList) {
                UIUtility.recoverColorUISprite(wrapper.m_bgSP);
            }
            m_rotateTween.ResetToBeginning ();
            m_rotateTween.enabled = false;
            m_btnFun.isEnabled = false;

            if(state==0)
            {
                m_btnFun.show ();
                m_btnFun.isEnabled = false;
                m_accepTxt.hide ();
                m_bgSP2.hide ();
            }else if(state==1)
            {
                // The sign state enables the button and plays the rotation tween as a highlight.
                m_btnFun.show ();
                m_btnFun.isEnabled = true;
                m_accepTxt.hide ();
                m_btnFun.isEnabled = true;
                m_rotateTween.PlayForward();
                m_bgSP2.hide();
            }else
            {
                // Any value other than 0 or 1 gets the done look: all sprites grayed, button
                // hidden, accept text and second background shown.
                foreach (ButtonHookWrapper wrapper in m_HeadList) {
                    UIUtility.grayColorUISprite(wrapper.m_bgSP);
                }
                UIUtility.grayColorUISprite (m_bgSP);
                UIUtility.grayColorUISprite (m_dayBgSP);
                UIUtility.grayColorUISprite (m_daySP);
                m_btnFun.hide ();
                m_btnFun.isEnabled = false;

                m_accepTxt.show ();
                m_bgSP2.show ();
                UIUtility.grayColorUISprite (m_bgSP2);
            }
        }

        public void setAward(int dropID)
        {
            // Clearing first means a shorter drop list leaves the remaining heads empty. Entries
            // beyond the head count are dropped by the break below.
            resetList ();
            List<KeyValueVO> list = ConsumeUtility.getDropList (dropID, -1, -1);
            int i = 0;
            foreach (KeyValueVO vo in list) {
                if(i>=m_HeadList.Count)
                {
                    break;
                }

                ButtonHookWrapper wrapper = m_HeadList [i];
                UIUtility.hookLazyObject (vo.m_key,vo.m_value,wrapper,false);
                i++;
            }
        }
    }
}
