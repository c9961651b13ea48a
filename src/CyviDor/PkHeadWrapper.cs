/*
 * Drives one player's head panel: portrait, level and name, HP and MP bars, network icon, cooldown
 * label and press handling. setDetails binds the panel to a RoleData and stores its uniqueID both
 * in targetRoleData and as the wrapper param. Later updates are ignored unless the id they carry
 * matches that binding. HP and MP changes either snap the bar or animate it with a TweenNumber
 * that is found or added on the bar's GameObject and then reused. Presses go to a single callback,
 * and press-down events pass only while clicking is enabled.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
    #region PkHeadWrapper

    public class PkHeadWrapper : UIParamWrapper
    {
        public UIAtlas               pkHeadAtlas;
        public UIProgressBarWrapper  m_hpBarPB;
        public UIProgressBarWrapper  m_mpBarPB;
        public UISpriteWrapper       m_spBarSP;
        public UILabelWrapper        m_spCDLabel;
        public UIEffectHookWrapper   m_spBecomeFullEffect;
        public UIEffectHookWrapper   m_spFullEffect;
        public UISpriteWrapper       m_headIconSP;
        public TextFieldWrapper      m_nameTxt;
        public UISpriteWrapper       m_netIcon;
        public BuffUIContainer       m_buffContainer;
        public UIWrapper             m_hideContent;

        /// <summary>
        /// Set by setDetails and cleared by clearDetails. While it is null, updateDetails and
        /// updateNetState return early.
        /// </summary>
        [HideInInspector]
        public RoleData targetRoleData;

        private float m_spMin = 0.33f;
        private float m_spMax = 0.9f;

        /// <summary>
        /// Gates press-down in OnPress and selects which full-state effects setEnableClick plays.
        /// initView resets it to false.
        /// </summary>
        private bool                m_enableClick;
        private UIStatic.UIDelegate<bool> m_clickCallback;

        /// <summary>
        /// Cached from the bar GameObjects on the first animated update, then reused for later
        /// ones.
        /// </summary>
        private TweenNumber m_hpTween;
        private TweenNumber m_mpTween;
        private TweenPercent m_spTween;

        #region UIWrapper

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_hpBarPB, false, destroy, true);
            m_hpBarPB                   = null;
            UIWrapperHelper.instance.dispose(m_mpBarPB, false, destroy, true);
            m_mpBarPB                   = null;
            UIWrapperHelper.instance.dispose(m_spBarSP, false, destroy, true);
            m_spBarSP                   = null;
            UIWrapperHelper.instance.dispose(m_spCDLabel, false, destroy, true);
            m_spCDLabel                 = null;
            UIWrapperHelper.instance.dispose(m_spBecomeFullEffect, false, destroy, true);
            m_spBecomeFullEffect        = null;
            UIWrapperHelper.instance.dispose(m_spFullEffect, false, destroy, true);
            m_spFullEffect              = null;
            UIWrapperHelper.instance.dispose(m_headIconSP, false, destroy, true);
            m_headIconSP                = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt                   = null;
            UIWrapperHelper.instance.dispose(m_netIcon, false, destroy, true);
            m_netIcon                   = null;
            UIWrapperHelper.instance.dispose(m_buffContainer, false, destroy, true);
            m_buffContainer             = null;
            UIWrapperHelper.instance.dispose(m_hideContent, false, destroy, true);
            m_hideContent               = null;

            targetRoleData         = null;

            m_clickCallback        = null;

            m_hpTween               = null;
            m_mpTween               = null;
            m_spTween               = null;

            pkHeadAtlas = null;
        }

        #endregion   

        /// <summary>
        /// Leaves the panel unbound and unclickable, with an empty cooldown label and the SP bar
        /// hidden.
        /// </summary>
        public void initView()
        {   
            m_enableClick = false;
            clearCDLabel();
            clearDetails();

            if( null != m_spBarSP ) m_spBarSP.hide();
        }

        public void clearDetails()
        {
            targetRoleData		   = null;
            m_hpBarPB.clearValue();
            m_mpBarPB.clearValue();
            m_spBarSP.fillAmount   = 0f;
            UIUtility.applyNetStateIcon(m_netIcon ,-1);
        }

        public void setDetails(RoleData roleData)
        {
            // A null role unbinds the panel instead of leaving the previous role's data on screen.
            if( null == roleData )
            {
                clearDetails();
                return;
            }

            targetRoleData              = roleData;
            // The id also becomes the wrapper param, which updateHP and updateMP compare against.
            setParam(roleData.uniqueID);

            if (pkHeadAtlas != null)
            {
                m_headIconSP.atlas = pkHeadAtlas;
            }

            // A career of zero or less keeps whatever sprite the icon already had.
            if (roleData.getCareer() > 0)
            {
                m_headIconSP.spriteName = RoleData.getCareerHeadStr(roleData.getCareer());
            }

            m_headIconSP.snap();
            m_nameTxt.m_label.text          = LanguageConfig.instance.getCommonString(873,roleData.getLevel());
            m_nameTxt.m_content.text        = roleData.getName();
            // These calls pass the id check because setParam ran just above. They set the bars
            // without tweening.
            updateHP(roleData.uniqueID,(int)roleData.getCurrentHP(),roleData.getHP());
            updateMP(roleData.uniqueID,(int)roleData.getCurrentMP(),roleData.getMP());
        }

        public void updateDetails(RoleData roleData,bool updateSp)
        {
            // Ignores updates until a role is bound, and ignores any role other than the bound
            // one. HP and MP then animate from the bars' current values.
            if( null == targetRoleData )
            {
                return;
            }

            if( targetRoleData.uniqueID != roleData.uniqueID )
            {
                return;
            }

            setHPFrom((int)roleData.getCurrentHP(),roleData.getHP(),false);
            setMPFrom((int)roleData.getCurrentMP(),roleData.getMP());

            // A negative uniqueID forces the network icon to state 0.
            if( roleData.uniqueID < 0 )
            {
                UIUtility.applyNetStateIcon(m_netIcon,0);
            }
        }
        //玩家网络状态
        public void updateNetState(int charid,int state)
        {
            if( null == targetRoleData )
            {
                return;
            }
            
            if( targetRoleData.uniqueID != charid )
            {
                return;
            }

            // Applied only when charid matches the bound role.
            UIUtility.applyNetStateIcon(m_netIcon,state);
        }
        
        public void showNetIcon(bool value)
        {
            if( m_netIcon == null )
            {
                return;
            }

            if( value )
            {
                m_netIcon.show();
            }
            else
            {
                m_netIcon.hide();
            }
        }

        public void updateHP(int charid,int leftHP,int totle)
        {
            // The stored param is read back as an int. Any other charid is ignored.
            int id = (int)getParam();
            if( id != charid )
            {
                return;
            }
            
            m_hpBarPB.setValue(leftHP, 0, totle, false);
   		}

        public void updateMP(int charid,int leftMP,int totle)
        {
            int id = (int)getParam();
            if( id != charid )
            {
                return;
            }
            
            m_mpBarPB.setValue(leftMP, 0, totle, false);
   		}

        public void updateSP(int charid,int leftSP,int totle)
        {
   		}

        public void setHPFrom(int value, int total, bool directly = false)
        {
            // Disables a running HP tween first so it cannot overwrite the snapped value on its
            // next step.
            if (directly)
            {
                if (m_hpTween != null)
                {
                    m_hpTween.enabled = false;
                }

                m_hpBarPB.setValue(value, 0, total, true);
            }
            else
            {
                // Skips animating when the bar already shows the target value.
                if (value == m_hpBarPB.getCurrentValue())
                {
                    return;
                }

                if (m_hpTween == null)
                {
                    m_hpTween = m_hpBarPB.gameObject.GetComponent<TweenNumber>();
                }

                if (m_hpTween == null)
                {
                    m_hpTween = m_hpBarPB.gameObject.AddComponent<TweenNumber>();
                }

                m_hpTween.from = m_hpBarPB.getCurrentValue();
                m_hpTween.to = value;
                // Duration is twice the gap between value/total and the bar's current percent. For
                // example, 30 of 100 against a current percent of 0.8 gives 2 × 0.5 = 1. The total
                // must be non-zero for a finite duration.
                m_hpTween.duration = 2f * Mathf.Abs((float)value / (float)total - m_hpBarPB.getCurrentPercent());
                m_hpTween.ResetToBeginning();
                m_hpTween.PlayForward();
            }
        }

        /// <summary>
        /// Same animated path as setHPFrom, without the direct option, using a separate tween on
        /// the MP bar's GameObject.
        /// </summary>
        public void setMPFrom(int value, int total)
        {
            if (value == m_mpBarPB.getCurrentValue())
            {
                return;
            }

            if (m_mpTween == null)
            {
                m_mpTween = m_mpBarPB.gameObject.GetComponent<TweenNumber>();
            }

            if (m_mpTween == null)
            {
                m_mpTween = m_mpBarPB.gameObject.AddComponent<TweenNumber>();
            }

            m_mpTween.from = m_mpBarPB.getCurrentValue();
            m_mpTween.to = value;
            m_mpTween.duration = 2f * Mathf.Abs((float)value / (float)total - m_mpBarPB.getCurrentPercent());
            m_mpTween.ResetToBeginning();
            m_mpTween.PlayForward();
        }

        public void setSPFrom(int value, int total)
        {
        }

        protected void onSpTweenComplete()
        {
            EventDelegate.Remove(m_spTween.onFinished, onSpTweenComplete);
        }

        public void setClickCallback(UIStatic.UIDelegate<bool> callback)
        {
            m_clickCallback = callback;
        }

        public void setEnableClick(bool value)
        {
            // Effects react only to a change of state. Going from false to true plays the
            // become-full effect and shows the full effect; going from true to false hides the
            // full effect. Repeating the current value does nothing.
            if(!m_enableClick && value)
            {
                if(m_spBecomeFullEffect != null)
                {
                    m_spBecomeFullEffect.play();
                }
                if(m_spFullEffect != null)
                {
                    m_spFullEffect.show();
                }
            }
            else if(m_enableClick && !value)
            {
                if(m_spFullEffect != null)
                {
                    m_spFullEffect.hide();
                }
            }
            m_enableClick = value;
        }

        public void setCDLabel(string value)
        {
            // Without a wired cooldown label both label methods return silently.
            if( null == m_spCDLabel )
            {
                return;
            }

            m_spCDLabel.text = value;
        }

        public void clearCDLabel()
        {        
            if( null == m_spCDLabel )
            {
                return;
            }

            m_spCDLabel.text = string.Empty;
        }

        /// <summary>
        /// Called by the UI event system on press and release. Press-down is dropped while clicking
        /// is disabled, but release is always forwarded. A press begun while enabled therefore
        /// still reports its release after clicking is turned off.
        /// </summary>
        void OnPress(bool press)
        {	
            if (press && !m_enableClick)
            {
                return;
            }
            if (m_clickCallback != null)
            {
                m_clickCallback(press);
            }
        }
    }

    #endregion
}
