/*
 * Button hook for one skill entry. setDetails resets the entry and hooks the skill icon, then
 * shows the level label and the equipped marker when the player's role has the skill above level
 * 0. Otherwise it grays the background and icon, and in either case it shows the notice sprite
 * when the UI controller reports that the skill can do something.
 */
using UnityEngine;
using com.bridano.v2.skill;
using PureMVC.Interfaces;
using com.bridano.v2.item;

namespace CyviDor
{
    public class MgSkillIemWrapper : ButtonHookWrapper
    {
        public UISpriteWrapper m_equipSP;
        public UISpriteWrapper m_upNoticeSP;
        public UIEffectHookWrapper m_effect;
        [HideInInspector]
        public int m_itemid = 0;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_upNoticeSP, false, destroy);
            m_upNoticeSP = null;

            UIWrapperHelper.instance.dispose(m_equipSP, false, destroy);
            m_equipSP = null;

            UIWrapperHelper.instance.dispose(m_effect, false, destroy);
            m_effect = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_effect.setParam(0);
            
            m_playClickAudioWithoutKey = true;
        }

        /// <summary>
        /// false grays the background and the drag-hook icon sprite; true restores both colors,
        /// undoing an earlier false.
        /// </summary>
        public void setGet(bool isGet)
        {
            if (false == isGet)
            {
                UIUtility.grayColorUISprite(m_bgSP);
                UIUtility.grayColorUISprite(m_dragHookWrapper.sprite);
            }
            else
            {
                UIUtility.recoverColorUISprite(m_bgSP);
                UIUtility.recoverColorUISprite(m_dragHookWrapper.sprite);
            }
        }

        /// <summary>
        /// setDetails calls this first, so a reused entry carries no equipped marker, notice,
        /// effect parameter or item id over from the previous skill.
        /// </summary>
        public  void reset()
        {
            base.reset();
            m_equipSP.hide();
            m_effect.setParam(0);
            m_effect.show();
            m_itemid = 0;
            m_upNoticeSP.hide();
        }

        protected override void onWrapperInitialized()
        {
            base.onWrapperInitialized();
        }

        public void setHookData(int key)
        {
            UIUtility.hookMgSkillIcon(key, this);
        }

        public void setDetails(int charskillid)
        {
            reset();
            base.setParam(charskillid);
            CharSkillConfigData data = CDMC.instance.getData(45, charskillid) as CharSkillConfigData;

            setHookData(charskillid);
            RoleData rd = AppCC.instance.myPlayerController.getRoleData();
            ClientSkillInfo skillinfo = rd.getSkillBy(charskillid);
            
            // A missing skill record counts as level 0, which takes the grayed path.
            int level = 0;
            if (null != skillinfo)
            {
                level = skillinfo.level;
            }

            if (level > 0 )
            {
                m_labelTxt.text = LanguageConfig.instance.getCommonString(873, level);
                bool isequiped = rd.isEquipMgSkill(charskillid);
                if (isequiped)
                {
                    m_equipSP.show();
                }


                setGet(true);
            }
            else
            {
                setGet(false);
            }

            bool ncandosmthby = AppCC.instance.uiController.canMgSkillDoSomthingBy(charskillid);
            if (ncandosmthby)
            {
                m_upNoticeSP.show();
            }            
        }
    }    
}
