/*
 * Displays one row of the cumulative-pay reward list. TimeTotlePayWrapper creates rows from its
 * grid, stores a ConsumePayActConfigData as the row param, fills the level sprite label and reward
 * heads, and sets the claim state through setState.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace CyviDor
{
    public class TimeTotleAwardItemWrapper :  UIParamWrapper 
    {
        public UISpriteWrapper  m_bgSP;
        public UISpriteWrapper m_jsdjdSP;
        public UISpriteWrapper m_jiSP;
        public UISpriteWrapper m_diSP;
        public UISpriteLabelWrapper m_lvSp;

        public List<ButtonHookWrapper> m_HeadList;
        public UILabelWrapper m_accepTxt;
        public UIImageButtonWrapper m_btnFun;
        public TweenRotation m_rotateTween;
        public UISpriteWrapper m_bgSP2;

        protected override void onDispose (bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose (m_lvSp,false,destroy);
            m_lvSp = null;

            UIWrapperHelper.instance.dispose (m_diSP,false,destroy);
            m_diSP = null;

            UIWrapperHelper.instance.dispose (m_jsdjdSP,false,destroy);
            m_jsdjdSP = null;
            UIWrapperHelper.instance.dispose (m_bgSP,false,destroy);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose (m_jiSP,false,destroy);
            m_jiSP = null;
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
        /// Clears the heads and hides the accept text and button. It does not restore colours,
        /// which setState does.
        /// </summary>
        public void resest()
        {
            foreach (ButtonHookWrapper wrapper in m_HeadList) {
                wrapper.reset();
            }
            m_accepTxt.hide ();
            m_btnFun.hide ();
            m_rotateTween.ResetToBeginning ();
            m_rotateTween.enabled = false;
        }

        public void resetList()
        {
            foreach (ButtonHookWrapper wrapper in m_HeadList) {
                wrapper.reset();
            }
        }

        //0 查看 1签到 2 已完成
        public void setState (int state)
        {

            // Each call restores the colour of every row sprite and stops the tween before
            // applying the state. The head backgrounds are never grayed here, so they are not
            // restored.
            UIUtility.recoverColorUISprite (m_bgSP);

            UIUtility.recoverColorUISprite (m_jsdjdSP);
            UIUtility.recoverColorUISprite (m_jiSP);
            UIUtility.recoverColorUISprite (m_lvSp);
            UIUtility.recoverColorUISprite (m_diSP);
            UIUtility.recoverColorUISprite (m_bgSP2);

            m_btnFun.isEnabled = false;
            m_rotateTween.ResetToBeginning ();
            m_rotateTween.enabled = false;

            if(state==0)
            {
                m_btnFun.show ();
                m_btnFun.isEnabled = false;
                m_accepTxt.hide ();
                m_bgSP2.hide ();
            }else if(state==1)
            {
                // The claimable state shows and enables the button and plays the rotation tween.
                m_btnFun.show ();
                m_btnFun.isEnabled = true;
                m_accepTxt.hide ();
                m_btnFun.isEnabled = true;
                m_rotateTween.PlayForward();
                m_bgSP2.hide();
            }else
            {
                // Any state other than 0 or 1 grays the row sprites, hides the button and shows
                // the accept text.
                UIUtility.grayColorUISprite (m_bgSP);
                UIUtility.grayColorUISprite (m_jsdjdSP);
                UIUtility.grayColorUISprite (m_jiSP);
                UIUtility.grayColorUISprite (m_lvSp);
                UIUtility.grayColorUISprite (m_diSP);
                UIUtility.grayColorUISprite (m_bgSP2);


                m_btnFun.hide ();
                m_btnFun.isEnabled = false;

                m_accepTxt.show ();
                m_bgSP2.show ();
            }
        }

        public void setAward(int dropID)
        {
            // Resetting first clears heads left over from a longer list. Drop entries beyond the
            // head count are ignored.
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
