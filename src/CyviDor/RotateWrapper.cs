/*
 * Runs a prize wheel for the recharge activity whose config is keyed by RE_ROTATE. onInitWrapper
 * reads that config, fills each slot head from its drop list, hooks the pointer tween's finish
 * callback and registers the Go and Reset buttons. A Go click sends DRAW_ROTATE_DO. setAward
 * stores an award message, and startRotate(slot) spins the pointer and blocks global events for
 * the recharge mediator. When the tween ends, playRotateFinish refreshes the slots and cost text
 * from the rotate info and shows the stored awards. A Reset click opens a cost prompt, and
 * confirming it sends RESET_ROTATE_DO.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.gmactivity;

namespace CyviDor
{
    public class RotateWrapper :  UIWrapper ,IPromptEventListener , IUIButtonWrapperEventListener
    {
        public TextFieldWrapper m_timeTxt;
        public UIScrollLabelWrapper  m_history;
        public UIImageButtonWrapper  m_btnReset;
        public UIImageButtonWrapper  m_btnGo;
        public List<ButtonHookWrapper> m_HeadList;
        public TextFieldWrapper m_needTxt;
        public TextFieldWrapper m_resetNeedTxt;

        public UIWrapper m_pointCon;

        /// <summary>
        /// Taken from m_pointCon in onInitWrapper. Its onFinished list calls playRotateFinish, and
        /// onDispose removes that entry.
        /// </summary>
        private TweenRotation  m_rotateTween= null;
        /// <summary>
        /// Pointer angles in degrees. Once a spin finishes, m_curDegree takes the target value,
        /// which still includes the 1080 of extra turns.
        /// </summary>
        private int m_curDegree;
        private int m_targetDegree;
        /// <summary>
        /// Set by setAward and shown by showAward after a spin. It is kept until setAward replaces
        /// it.
        /// </summary>
        private com.bridano.v2.item.MessageAwardDropNoti m_msg = null;

        /// <summary>
        /// True from startRotate until the tween finishes or reset runs. While it is set,
        /// updateState returns at once, so the slot markers and button state do not change
        /// mid-spin.
        /// </summary>
        private bool  m_play = false;

        private RotateConfigData config;
        private List<int> m_dropList;

        /// <summary>
        /// The first param of the activity config. It keys the wheel config, the rotate info lookup
        /// and both notifications.
        /// </summary>
        private int m_rotateid= 0;

        protected override void onDispose (bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose (m_needTxt,false,destroy);
            m_needTxt = null;
            UIWrapperHelper.instance.dispose (m_resetNeedTxt,false,destroy);
            m_resetNeedTxt=null;
            UIWrapperHelper.instance.dispose (m_timeTxt,false,destroy);
            m_timeTxt = null;
            UIWrapperHelper.instance.dispose (m_history, false, destroy);
            m_history = null;
            UIWrapperHelper.instance.dispose (m_btnReset,false,destroy);
            m_btnReset = null;
            UIWrapperHelper.instance.dispose (m_btnGo,false,destroy);
            m_btnGo = null;
            UIWrapperHelper.instance.dispose(m_HeadList,false,destroy);
            m_HeadList = null;

            // Removing the callback stops the tween component from calling back into this disposed
            // wrapper.
            if (m_rotateTween != null) {
                EventDelegate.Remove (m_rotateTween.onFinished,playRotateFinish);
                m_rotateTween = null;
            }
        }
            
        protected override void onInitWrapper ()
        {
            base.onInitWrapper ();

            ReChargeActConfigData rdata=CDMC.instance.getData(201,ReChargeActConfigData.RE_ROTATE) as ReChargeActConfigData;
            // If either lookup fails, init stops before the heads, tween and button listeners are
            // set up.
            if (rdata  == null) {
                return;
            }
            m_rotateid = rdata.getParamList()[0];
            config = CDMC.instance.getData (203,m_rotateid) as RotateConfigData;
            if(config == null)
            { return; }
            m_dropList=config.getDropList();

            // Head i shows the first item of drop m_dropList[i], and its param is i. updateState
            // matches that index against done_slot, so the drop list needs at least as many
            // entries as there are heads.
            for (int i = 0; i < m_HeadList.Count; i++) {
                int key=m_dropList[i];
                KeyValueVO vo=ConsumeUtility.getDropList(key,-1,-1)[0];
                ButtonHookWrapper wrapper = m_HeadList[i];
                UIUtility.hookLazyObject(vo.m_key,vo.m_value,wrapper,false);
                wrapper.setParam(i);
                // m_SP marks a slot that has already been won. All marks start hidden.
                wrapper.m_SP.hide();
            }

            m_rotateTween= m_pointCon.gameObject.GetComponent<TweenRotation>();
            EventDelegate.Add (m_rotateTween.onFinished,playRotateFinish);

            m_btnGo.addListener (this);
            m_btnReset.addListener (this);

            m_history.clearScrollText ();

            KeyValueVO resetvo=ConsumeUtility.getComsumeListFirstVO(config.getResetConsume());
            m_resetNeedTxt.setParam(config.getResetConsume());

        }

        /// <summary>
        /// The tween's onFinished callback. The target becomes the new start angle, and m_play is
        /// cleared before updateState, which would otherwise return without doing anything.
        /// </summary>
        private void playRotateFinish()
        {
            m_btnGo.isEnabled = true;
            m_curDegree=m_targetDegree;
            m_play=false;
            updateState ();
            showAward ();
        }

        private void showAward()
        {
            if(m_msg==null)
            { return; }

            EffectMediator.showAwardCommonTips( m_msg.awards);
        }

        public void setAward (com.bridano.v2.item.MessageAwardDropNoti msg)
        {
            m_msg = msg;
        }

        /// <summary>
        /// Puts the wheel back to zero degrees without sending anything. It also hides the timer,
        /// reset button, cost text and every win marker, and re-enables the global events that
        /// startRotate blocked.
        /// </summary>
        public void reset ()
        {
            m_play = false;
            m_btnGo.isEnabled = true;
            m_curDegree=0;
            m_targetDegree=0;
            m_rotateTween.ResetToBeginning ();
            m_rotateTween.enabled = false;
            m_pointCon.transform.localEulerAngles=Vector3.zero;
           
            m_history.clearScrollText ();

            m_timeTxt.hide ();
            m_btnReset.hide ();
            m_needTxt.hide ();
            foreach (ButtonHookWrapper wrapper in m_HeadList) {
                wrapper.m_SP.hide();
            }

            UIRootWrapper.instance.enableGlobalEvent ("RECHARGE_ACT_MEDIATOR");
        }

        public void updateState ()
        {
            if (m_play) {
                return;
            }

             // Re-enables the global events that startRotate disabled. This only runs once no spin
             // is in progress.
             UIRootWrapper.instance.enableGlobalEvent ("RECHARGE_ACT_MEDIATOR");
             
            RotateInfo rei=AppCC.instance.mailController.getRotate(m_rotateid);
            if (rei == null) {
                return;
            }

            // Shows a head's mark only when its slot index appears in rei.done_slot.
            foreach (ButtonHookWrapper wrapper in m_HeadList) {
                int key=(int)wrapper.getParam();
                if (rei.done_slot.Contains(key)) {
                    wrapper.m_SP.show();
                }
                else
                {
                    wrapper.m_SP.hide();
                }
            }

            m_resetNeedTxt.m_content.hide();
            m_timeTxt.m_content.text = LanguageConfig.instance.getCommonString(1630, config.getStrStartTime(), config.getStrEndTime());
            m_timeTxt.show ();

            // Once every slot has been won, Go is disabled and no cost is shown.
            if(rei.done_slot.Count>=m_HeadList.Count){
                m_btnGo.isEnabled = false;
                m_needTxt.hide();
            }
            else{
                // The cost depends on how many slots are done, so the first draw uses the id for
                // count 0, the second the id for count 1, and so on.
                int needid=config.getConsumeIDBy(rei.done_slot.Count);

                m_needTxt.show();
                KeyValueVO vo=ConsumeUtility.getComsumeListFirstVO(needid);
                m_needTxt.m_label.text = LanguageConfig.instance.getCommonString(1625, vo.m_value);
                int id=vo.m_key;
                int mycount=ConsumeUtility.getMyCountBy(id,string.Empty);
                // Both branches enable Go. The label param records whether the player holds enough
                // of the item (1) or not (0), and onUIButtonWrapperClick reads it to choose
                // between drawing and ASK_OPEN_VIP.
                if(mycount<vo.m_value)
                {
                      m_btnGo.isEnabled = true;
                    m_needTxt.m_label.setParam(0);
                }
                else
                { 
                    m_btnGo.isEnabled= true;
                      m_needTxt.m_label.setParam(1);
                }
            }

            // The number of slots still to win. For example, 8 heads with 3 done gives 5. When it
            // reaches 0, the reset text content is shown.
            int lastcount=m_HeadList.Count-rei.done_slot.Count;
            m_resetNeedTxt.m_label.text = LanguageConfig.instance.getCommonString(1626, lastcount);

            // Reset is only offered once at least one slot has been won.
            if(rei.done_slot.Count>0){
                m_btnReset.show();
            }
            else{
                m_btnReset.hide();
            }

            if(lastcount==0)
            { m_resetNeedTxt.m_content.show(); }

        }

        /// <summary>
        /// Example with 8 heads: the step is 45, and slot 3 gives a target of 3*45+1080=1215, three
        /// full turns past the slot. On the next spin, a start of 1215 becomes 135, the same
        /// visible angle, so the pointer does not jump. The step uses integer division, so 7 heads
        /// give 51.
        /// </summary>
        public void startRotate(int targetSlot)
        {
            m_play = true;

            int slot=targetSlot;

            m_rotateTween.ResetToBeginning ();

            int step = 360 / m_HeadList.Count;
            m_targetDegree =slot * step+ 1080;
            if(m_curDegree!=0)
            {m_curDegree = m_curDegree - 1080;}

            // Angles are negated on z, so a larger degree value turns the pointer further in the
            // negative z direction.
            m_rotateTween.from= new Vector3(0, 0,-m_curDegree);
            m_rotateTween.to = new Vector3(0, 0, -m_targetDegree);
            m_rotateTween.style=UITweener.Style.Once;
            m_rotateTween.duration=1.5f;
            m_rotateTween.ignoreTimeScale=true;
            m_rotateTween.PlayForward();

            // Disabled for the length of the spin. updateState and reset enable them again.
            UIRootWrapper.instance.disableGlobalEvent ("RECHARGE_ACT_MEDIATOR");
           
        }

        public void onPromptResponse (PromptDefine.ButtonStyle buttonStyle, System.Object param)
        {
            // Only an Ok response carrying the "buy" param from the reset prompt triggers the
            // reset request.
            if (buttonStyle == PromptDefine.ButtonStyle.Ok) {
                string type = (string)param;
                if(type.Equals("buy"))
                {
                    ApplicationFacade.getInstance().SendNotification("RESET_ROTATE_DO",m_rotateid);
                }
            }
        }

        public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnGo)) {
                  // The label param written by updateState: 0 means the player lacks the cost
                  // item.
                  int reid=(int)m_needTxt.m_label.getParam();
                    if(reid==0)
                    {
                        ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                        return;
                    }
                    // Go stays disabled until playRotateFinish or reset enables it, which blocks a
                    // second draw mid-spin.
                    m_btnGo.isEnabled= false;
      
                ApplicationFacade.getInstance().SendNotification("DRAW_ROTATE_DO",m_rotateid);
            }
            else if(wrapper.Equals(m_btnReset))
            {
                int consumeid=config.getResetConsume();
                KeyValueVO vo=ConsumeUtility.getComsumeListFirstVO(consumeid);
                // Passing this as the listener and "buy" as the param routes the answer to
                // onPromptResponse.
                AppCC.instance.promptController.showPromptCostBox(LanguageConfig.instance.getCommonString(1627),vo,"buy",this,PromptDefine.AudioStyle.Confirm);
            }
        }

        public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
}
