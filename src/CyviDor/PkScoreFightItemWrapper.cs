/*
 * One row of the score PK opponent list, showing a name, score and rank, the team's role icons
 * with their summed power, and a fight button. Ranks 1 to 3 are shown as a sprite and other ranks
 * as text. setSingleDetails fills the row from a single-player record and setDetails from a band
 * record. Both first hide every member button through reset and then show one button per role, up
 * to the number of buttons available. The fight button's param is set to the character id or the
 * band id, which a click listener can read back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.bridano.v2.pkmatch;
namespace CyviDor
{
    public class PkScoreFightItemWrapper : UIParamWrapper
    {
        public UISpriteWrapper m_bgSp;

        public UILabelWrapper m_NameTxt;
        public UILabelWrapper m_rankTxt;
        
        public UILabelWrapper m_scoreTxt;
        public AnimationNumberWrapper m_powerNumberWrapper;

        /// <summary>
        /// Fixed set of member icon buttons; a record with more roles than buttons shows only the
        /// first ones, and only those count toward the power total.
        /// </summary>
        public List<UIImageButtonWrapper> m_memberList;

        public UIImageButtonWrapper m_btnFight;

        public UISpriteWrapper m_rankSP;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_rankSP, false, destroy, true);
            m_rankSP = null;

            UIWrapperHelper.instance.dispose(m_btnFight, false, destroy, true);
            m_btnFight = null;

            UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy, true);
            m_rankTxt = null;

            UIWrapperHelper.instance.dispose(m_bgSp, false, destroy, true);
            m_bgSp = null;
            
            UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true);
            m_scoreTxt = null;

            UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy, true);
            m_powerNumberWrapper = null;

            UIWrapperHelper.instance.dispose(m_btnFight, false, destroy, true);
            m_btnFight = null;

            UIWrapperHelper.instance.dispose(m_memberList, false, destroy, true);
            m_memberList = null;

            UIWrapperHelper.instance.dispose(m_NameTxt, false, destroy, true);
            m_NameTxt = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Hides all member buttons so that a row reused for a smaller team shows no icons left
        /// from the previous fill.
        /// </summary>
        public void reset()
        {
            foreach (UIImageButtonWrapper btn in m_memberList)
            {
                btn.hide();
            }
        }

        /// <summary>
        /// 设置单人信息
        /// </summary>
        public void setSingleDetails(ClientSinglePKScorePlayerInfo member)
        {
            reset();
            // The whole record is stored as the row's param.
            setParam(member);
            // The score is passed as the argument of common string 2316.
            m_scoreTxt.text = LanguageConfig.instance.getCommonString(2316, member.score);
            m_NameTxt.text = GameFunction.getServerMergeName(member.name, member.charid);
            m_rankTxt.text = member.rank.ToString();

            // Ranks 1 to 3 swap the text for a sprite whose name StringUtils.combine builds from
            // rank and the rank number; other ranks show the text.
            if (member.rank <= 3 && member.rank > 0)
            {
                m_rankTxt.hide();
                m_rankSP.show();
                m_rankSP.spriteName = StringUtils.combine("rank", member.rank);
            }
            else
            {
                m_rankTxt.show();
                m_rankSP.hide();
            }

            // A rank of zero or below falls into the text branch above, and then its number is
            // replaced by common string 1724.
            if (member.rank <= 0)
            {
                m_rankTxt.text = LanguageConfig.instance.getCommonString(1724);
            }
             
            // Example: roles with pkpower 100, 200 and 300 and four buttons give 600 with three
            // buttons shown; with only two buttons, the total is 300.
            int totalPower = 0;
            for (int i = 0; i < member.roles.Count; i++)
            {
                if (i >= m_memberList.Count)
                {
                    break;
                }
                UIImageButtonWrapper btn = m_memberList[i];
                ClientSingleRoleInfo info = member.roles[i];
                totalPower += info.pkpower;
                setSingleMemberInfo(btn, info);
                btn.show();
            }
            m_powerNumberWrapper.setNum(totalPower, totalPower, 0f, 0f);

            // This button carries the character id, while setDetails stores the band id instead;
            // it is enabled again on every fill.
            m_btnFight.setParam(member.charid);
            m_btnFight.isEnabled = true;
        }
        
        /// <summary>
        /// Stores the role record on the button, shows the career head icon, and shows the level
        /// through common string 873.
        /// </summary>
        private void setSingleMemberInfo(UIImageButtonWrapper btn, ClientSingleRoleInfo member)
        {
            btn.setParam(member);
            btn.m_btnIconSP.spriteName = RoleData.getCareerHeadStr(member.career);
            btn.m_imageLabel.text = LanguageConfig.instance.getCommonString(873, member.level);
        }

        /// <summary>
        /// 设置帮派信息
        /// </summary>
        public void setDetails(ClientPKScorePlayerInfo member)
        {
            reset();
            setParam(member);
            m_scoreTxt.text = LanguageConfig.instance.getCommonString(2316, member.score);
            // Band names use getServerMergeGangName with the band id, unlike the character-based
            // name in setSingleDetails.
            m_NameTxt.text = ConfigDataManagerCenter.getServerMergeGangName(member.name, member.bandid);
            m_rankTxt.text = member.rank.ToString();

            if (member.rank <= 3 && member.rank > 0)
            {
                m_rankTxt.hide();
                m_rankSP.show();
                m_rankSP.spriteName = StringUtils.combine("rank", member.rank);
            }
            else
            {
                m_rankTxt.show();
                m_rankSP.hide();
            }

            if (member.rank <= 0)
            {
                m_rankTxt.text = LanguageConfig.instance.getCommonString(1724);
            }
            
            int totalPower = 0;
            for (int i = 0; i < member.roles.Count; i++)
            {
                if (i >= m_memberList.Count)
                {
                    break;
                }
                UIImageButtonWrapper btn = m_memberList[i];
                ClientBandRoleInfo info = member.roles[i];
                totalPower += info.pkpower;
                setMemberInfo(btn, info);
                btn.show();
            }
            m_powerNumberWrapper.setNum(totalPower, totalPower, 0f, 0f);

            m_btnFight.setParam(member.bandid);
            m_btnFight.isEnabled = true;
        }

        /// <summary>
        /// Same display steps as setSingleMemberInfo, but the button's param is the band role
        /// record.
        /// </summary>
        private void setMemberInfo(UIImageButtonWrapper btn, ClientBandRoleInfo member)
        {
            btn.setParam(member);
            btn.m_btnIconSP.spriteName = RoleData.getCareerHeadStr(member.career);
            btn.m_imageLabel.text = LanguageConfig.instance.getCommonString(873, member.level);
        }

    }

}
