/*
 * Draws one talent icon by copying state from a TalentIconAgent: the lock and full-level effects,
 * a grey or normal icon, a connecting line sprite with its transform, and an upgrade notice.
 * TalentIconAgent.setDetails fills the agent's flags first and then calls updateDetails with the
 * talent ID as a string, so the agent's fields are final by the time this wrapper reads them.
 * updateDetails also writes that ID into the first tweener entry of both unlock effects, and
 * clears it when no agent is attached. reset and setCheck are lighter toggles for the lock,
 * full-level and selection visuals.
 */
using CyviDor;
using UnityEngine;
using System;


namespace CyviDor
{
    /// <summary>
    /// 天赋技能图标包装器
    /// </summary>
    public class TalantIconWrapper : UIImageButtonWrapper
    {
        /// <summary>
        /// Line sprite names chosen from the agent's m_xianState in updateDetails: 3 picks the
        /// light one, 2 the normal one, and any other positive value the disabled one.
        /// </summary>
        public const string LINEBODY_SPRITE_DIS_NAME = "talent_lineBody_disable";
        public const string LINEBODY_SPRITE_NORMAL_NAME = "talent_lineBody_normal";
        public const string LINEBODY_SPRITE_LIGHT_NAME = "talent_lineBody_light";

        public TalentIconAgent.TalentIconStyle talentIconStyle;
        public UISpriteWrapper m_bgSP;
        public UISpriteWrapper m_attrIconSP;
        public UISpriteWrapper m_lockSP;
        public UISpriteWrapper m_selectSP;
        public UISpriteWrapper m_xianSP;
        public UISpriteWrapper m_noticeUpGradeSP;
        public UIEffectHookWrapper m_selectAni;
        public UIEffectHookWrapper m_FullAni;
        public UIEffectHookWrapper m_unlockAni;
        public UIEffectHookWrapper m_unlockXianAni;
        public TalentIconAgent m_iconAgent;
        /// <summary>
        /// Found lazily from the unlock effect hooks on the first updateDetails call, instead of
        /// being assigned like the public fields.
        /// </summary>
        private UIScreenTweenerWrapper m_unlockAniTweener;
        private UIScreenTweenerWrapper m_unlockXianAniTweener;

        protected override void onDispose(bool destroy)
        {
            // After base cleanup, the child wrappers, the agent and both cached tweeners are
            // released through UIWrapperHelper, and each field is nulled afterward.
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy, true);
            m_bgSP = null;

            UIWrapperHelper.instance.dispose(m_attrIconSP, false, destroy, true);
            m_attrIconSP = null;

            UIWrapperHelper.instance.dispose(m_lockSP, false, destroy, true);
            m_lockSP = null;

            UIWrapperHelper.instance.dispose(m_selectSP, false, destroy, true);
            m_selectSP = null;

            UIWrapperHelper.instance.dispose(m_xianSP, false, destroy, true);
            m_xianSP = null;

            UIWrapperHelper.instance.dispose(m_selectAni, false, destroy, true);
            m_selectAni = null;

            UIWrapperHelper.instance.dispose(m_FullAni, false, destroy, true);
            m_FullAni = null;

            UIWrapperHelper.instance.dispose(m_unlockAni, false, destroy, true);
            m_unlockAni = null;

            UIWrapperHelper.instance.dispose(m_unlockXianAni, false, destroy, true);
            m_unlockXianAni = null;

            UIWrapperHelper.instance.dispose(m_iconAgent, false, destroy, true);
            m_iconAgent = null;

            UIWrapperHelper.instance.dispose(m_unlockAniTweener, false, destroy, true);
            m_unlockAniTweener = null;

            UIWrapperHelper.instance.dispose(m_unlockXianAniTweener, false, destroy, true);
            m_unlockXianAniTweener = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            enableDefaultScale = false;
        }

        /// <summary>
        /// 将图标重置
        /// </summary>
        public void reset()
        {
            // Unlike updateDetails, this does not null-check m_attrIconSP, m_lockSP or m_FullAni,
            // so those three must be assigned. Only the line sprite is optional here.
            m_attrIconSP.show();
            m_lockSP.hide();
            m_FullAni.hide();
            if (m_xianSP != null)
            {
                m_xianSP.hide();
            }
        }

        /// <summary>
        /// 将图标设置为Check状态
        /// </summary>
        public void setCheck(bool ischeck)
        {
            // The selection sprite and its effect switch together, so one never shows without the
            // other.
            if (ischeck)
            {
                m_selectSP.show();
                m_selectAni.show();
            }
            else
            {
                m_selectSP.hide();
                m_selectAni.hide();
            }
        }
        /// <summary>
        /// 通过技能ID判断，该技能是否可以升级
        /// </summary>
        public void judgeCanUpgrade(int talantID)
        {
            // The answer comes from the UI controller. An ID of 0, which is what an empty key
            // produces, is passed on like any other ID.
            bool result = AppCC.instance.uiController.canRoleTanaltIDUpGrade(talantID);
            if( result )
            {
                m_noticeUpGradeSP.show();
            }
            else
            {
                m_noticeUpGradeSP.hide();
            }
        }

        /// <summary>
        /// 更新技能详细,作为UITweener的标识使用
        /// </summary>
        public void updateDetails(string key)
        {
            // key must not be null. When it is not empty it must be a decimal integer, because
            // int.Parse throws on text such as abc. An empty key checks talent 0 instead.
            if( !key.Equals(string.Empty) )
            {
                judgeCanUpgrade( int.Parse(key) );
            }
            else
            {
                judgeCanUpgrade(0);
            }

            // Looked up once and then cached. If the hook has no UIScreenTweenerWrapper, the field
            // stays null and the lookup is tried again on the next call.
            if (m_unlockAniTweener == null)
            {
                m_unlockAniTweener = (m_unlockAni != null) ? m_unlockAni.GetComponent<UIScreenTweenerWrapper>() : null;
            }

            if (m_unlockXianAniTweener == null)
            {
                m_unlockXianAniTweener = (m_unlockXianAni != null) ? m_unlockXianAni.GetComponent<UIScreenTweenerWrapper>() : null;
            }

            if (m_iconAgent != null)
            {
                // The wrapper takes the agent's position, key and parameter, so handlers that read
                // this button's key or param see the agent's values.
                this.transform.position = m_iconAgent.transform.position;
                this.buttonKey = m_iconAgent.buttonKey;
                this.setParam(m_iconAgent.getParam());

                if (m_attrIconSP != null)
                {
                    // When m_disableIconSP is true the icon sprite is greyed; when it is false the
                    // colour is restored, so a talent that gained levels since the last call gets
                    // its colour back.
                    if (m_iconAgent.m_disableIconSP)
                    {
                        UIUtility.grayColorUISprite(m_attrIconSP);
                    }
                    else
                    {
                        UIUtility.recoverColorUISprite(m_attrIconSP);
                    }
                }

                if (m_lockSP != null)
                {
                    if (m_iconAgent.m_lockSP)
                    {
                        m_lockSP.show();
                    }
                    else
                    {
                        m_lockSP.hide();
                    }
                }

                if (m_FullAni != null)
                {
                    if (m_iconAgent.m_FullAni)
                    {
                        m_FullAni.show();
                    }
                    else
                    {
                        m_FullAni.hide();
                    }
                }

                if (m_xianSP != null)
                {
                    // Example: a maxed talent has m_xianState 3, so the line shows with the light
                    // sprite. State 1 (prerequisite not maxed) shows the disabled sprite, and 0
                    // hides the line.
                    if (m_iconAgent.m_xianState > 0)
                    {
                        m_xianSP.show();
                        if (m_iconAgent.m_xianState == 3)
                        {
                            m_xianSP.spriteName = LINEBODY_SPRITE_LIGHT_NAME;
                        }
                        else if (m_iconAgent.m_xianState == 2)
                        {
                            m_xianSP.spriteName = LINEBODY_SPRITE_NORMAL_NAME;
                        }
                        else
                        {
                            m_xianSP.spriteName = LINEBODY_SPRITE_DIS_NAME;
                        }
                        // The line's local position, rotation and scale come from the agent, so
                        // each icon places its own connector.
                        m_xianSP.transform.localPosition = m_iconAgent.m_linePosition;
                        m_xianSP.transform.localEulerAngles = m_iconAgent.m_lineRotation;
                        m_xianSP.transform.localScale = m_iconAgent.m_lineScale;
                    }
                    else
                    {
                        m_xianSP.hide();
                    }
                }

                // Both unlock effects are hidden on every refresh; TalentIconAgent.updateUnlock is
                // a call that shows m_unlockAni.
                if (m_unlockAni != null)
                {
                    m_unlockAni.hide();
                }

                if (m_unlockXianAni != null)
                {
                    m_unlockXianAni.hide();
                }

                if (m_unlockAniTweener != null)
                {
                    // Only tweener data index 0 is tagged. Both of its fields get the talent ID
                    // string, for example 12, which ties that tween to this icon's talent.
                    UITweenerWrapperData unlockAniTweenerData = m_unlockAniTweener.getTweenerData(0);
                    if (unlockAniTweenerData != null)
                    {
                        unlockAniTweenerData.dynamicKey = key;
                        unlockAniTweenerData.compareValue = key;
                    }
                }

                if (m_unlockXianAniTweener != null)
                {
                    UITweenerWrapperData unlockXianAniData = m_unlockXianAniTweener.getTweenerData(0);
                    if (unlockXianAniData != null)
                    {
                        unlockXianAniData.dynamicKey = key;
                        unlockXianAniData.compareValue = key;
                    }
                }
            }
            else
            {
                // With no agent, the button loses its key and param and both tweeners are
                // untagged, so no old talent ID stays attached.
                this.buttonKey = string.Empty;
                this.setParam(null);

                if (m_unlockAniTweener != null)
                {
                    UITweenerWrapperData unlockAniTweenerData = m_unlockAniTweener.getTweenerData(0);
                    if (unlockAniTweenerData != null)
                    {
                        unlockAniTweenerData.dynamicKey = string.Empty;
                        unlockAniTweenerData.compareValue = string.Empty;
                    }
                }

                if (m_unlockXianAniTweener != null)
                {
                    UITweenerWrapperData unlockAniTweenerData = m_unlockXianAniTweener.getTweenerData(0);
                    if (unlockAniTweenerData != null)
                    {
                        unlockAniTweenerData.dynamicKey = string.Empty;
                        unlockAniTweenerData.compareValue = string.Empty;
                    }
                }
            }
            
        }
    }
}
