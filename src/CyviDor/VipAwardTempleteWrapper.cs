/*
 * Extends the award tile with a second row of heads for VIP rewards, a VIP requirement label and
 * an expired text. resest and resetList run the base version and then clear the VIP heads, and
 * setVipState switches the button and texts among five cases.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
        
namespace CyviDor
{
    public class VipAwardTempleteWrapper :  AwardTempleteWrapper 
    {

        public UILabelWrapper m_vipWrapper;

        public List<ButtonHookWrapper> m_VipHeadList;

        public UILabelWrapper m_outDataTxt;

        protected override void onDispose (bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_outDataTxt,false,destroy);
            m_outDataTxt=null;
            UIWrapperHelper.instance.dispose(m_vipWrapper,false,destroy);
            m_vipWrapper=null;
            UIWrapperHelper.instance.dispose(m_VipHeadList,false,destroy);
            m_VipHeadList=null;

        }

        protected override void onInitWrapper ()
        {
            base.onInitWrapper ();


        }
        
        /// <summary>
        /// Declared without override, so a call through an AwardTempleteWrapper reference runs only
        /// the base version and leaves the VIP heads and texts as they are.
        /// </summary>
        public void resest ()
        {
            base.resest();
            foreach (ButtonHookWrapper wrapper in m_VipHeadList) {
                wrapper.reset();
            }
            m_vipWrapper.hide();

            m_outDataTxt.hide();
        }

        public void resetList()
        {
            base.resetList();
            foreach (ButtonHookWrapper wrapper in m_VipHeadList) {
                wrapper.reset();
            }
        }

        /// <summary>
        /// 0 shows a disabled button, 1 an enabled one and 2 the accept text. 3 hides the button
        /// and accept text and shows only the expired text, without changing the enabled flag. Any
        /// other value shows the accept text and leaves the expired text as it is.
        /// </summary>
        public void setVipState(int state)
        {
            if(state==0)
            {	
                m_btnFun.show();
                m_btnFun.isEnabled= false;
                m_accepTxt.hide();
                m_outDataTxt.hide();
            }else if(state==1)
            {
                m_btnFun.show();
                m_btnFun.isEnabled= true;
                m_accepTxt.hide();
                m_outDataTxt.hide();
            }else if(state==2)
            {
                m_btnFun.hide();
                m_btnFun.isEnabled= false;
                m_accepTxt.show();
                m_outDataTxt.hide();
            }else if(state==3)
            {
                m_accepTxt.hide();
                m_btnFun.hide();
                m_outDataTxt.show();
            }else
            {
                m_btnFun.hide();
                m_btnFun.isEnabled= false;
                m_accepTxt.show();
            }
        }

        public void setVipAward(int dropID,int needVip)
        {
            // The VIP heads are not cleared here. If the tile is reused, call resest or resetList
            // first so heads left over from a longer list are emptied.
            List<KeyValueVO> list = ConsumeUtility.getDropList (dropID, -1, -1);
            int i = 0;
            foreach (KeyValueVO vo in list) {
                if(i>=m_VipHeadList.Count)
                {
                    break;
                }
                
                ButtonHookWrapper wrapper = m_VipHeadList [i];
                
                UIUtility.hookLazyObject (vo.m_key,vo.m_value,wrapper,false);
                
                i++;
            }
            
            
            
            // The requirement text is built from string 1634 and the needed VIP level.
            m_vipWrapper.text =LanguageConfig.instance.getCommonString(1634,needVip) ;
            m_vipWrapper.show();
        }


    }
}
