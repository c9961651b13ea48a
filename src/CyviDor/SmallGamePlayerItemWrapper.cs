/*
 * A player row for a small game. It shows a portrait, a name, a level, a row of life icons, a
 * status sprite and a thinking indicator. init calls reset and then fills the row from a RoleData.
 * updateLifeIcon stores the life count, and updateStat and showDoingState change nothing while
 * that count is zero or less. Tweens come from the "SmallGamePF" queue, and isCaptain picks which
 * queue index plays. m_show keeps the row's visible state apart from the wrapper's own show and
 * hide.
 */
using System.Collections.Generic;


namespace CyviDor
{
    class SmallGamePlayerItemWrapper : UIWrapper
    {
        public UISpriteWrapper m_Header;
        public UISpriteWrapper m_Stat;
        public UILabelWrapper m_PlayerName;
        public UILabelWrapper m_Level;
        public UISpriteWrapper m_ThinkingState;
        /// <summary>
        /// Life icons in display order: the first m_lifeCount icons use "life_1" and the rest use
        /// "life_0".
        /// </summary>
        public List<UISpriteWrapper> m_Lifes;
        /// <summary>
        /// Set by init and showPlayer and cleared by reset and hidePlayer; isShowPlayer returns
        /// this flag, not the wrapper's visibility.
        /// </summary>
        public bool m_show = false;
        /// <summary>
        /// Picks the tween queue index in updateStat and showDoingState: 2, 3 and 6 for a captain,
        /// 4, 5 and 7 otherwise.
        /// </summary>
        public bool isCaptain = false;
        /// <summary>
        /// Starts at 1, so updateStat and showDoingState work before the first updateLifeIcon call.
        /// </summary>
        protected int m_lifeCount = 1;

        public int getLifeCount()
        {
            return m_lifeCount;
        }

        public void reset()
        {
            // Lights every icon but leaves m_lifeCount unchanged, so the stored count and the
            // icons can differ until updateLifeIcon runs.
            for (int i = 0; i < m_Lifes.Count; i++)
            {
                m_Lifes[i].spriteName = string.Format("life_{0}", 1);
            }
            m_Stat.spriteName = string.Format("status_{0}", 0);
            m_Stat.hide();
            m_ThinkingState.hide();
            m_show  = false;
        }

        public void init(RoleData role)
        {
            reset();
            // The shown name is built from the role's name together with its uniqueID.
            string roleName = GameFunction.getServerMergeName(role.getName(), role.uniqueID);
            m_PlayerName.text = roleName;
            int curRoleId = role.getConfigID();
            // The portrait sprite comes from the config id, e.g. config id 3 gives "CareerHead3".
            m_Header.spriteName = string.Format("CareerHead{0}", curRoleId);
            m_Stat.spriteName = string.Format("status_{0}", 0);
            m_Stat.hide();
            m_ThinkingState.hide();
            // Gives e.g. " LV.12" for level 12, with the leading space kept.
            m_Level.text = StringUtils.combine(" LV.", role.getLevel().ToString());
            m_show = true;
        }

        public void updateLifeIcon(int lifecount , bool bSkipTween = false)
        {
            //记录生命个数
            int i=0;
            // With 5 icons and lifecount 2, icons 0 and 1 get life_1 and icons 2 to 4 get life_0.
            // A count above the icon total lights every icon; zero or less darkens them all.
            m_lifeCount = lifecount;
            int count = m_Lifes.Count;
            for (; i < count; i++)
            {
                if (i < lifecount)
                {
                    m_Lifes[i].spriteName = string.Format("life_{0}", 1);
                }
                else
                {
                    m_Lifes[i].spriteName = string.Format("life_{0}", 0);
                }
            }
        }
        /// <summary>
        /// Returns true only for stat 3 or 2 while lives remain. Stat 1 hides the status sprite and
        /// returns false; any other stat, or no lives, returns false and changes nothing.
        /// </summary>
        public bool updateStat(int stat, bool bSkipTween = false)
        {
            if (m_lifeCount > 0)
            {
                // Stat 3 shows the status_1 sprite, and stat 2 below shows status_0. Both hide the
                // thinking indicator first.
                if (stat == 3)
                {
                    m_ThinkingState.hide();
                    m_Stat.spriteName = string.Format("status_{0}", 1);
                    m_Stat.show();
                    if (!bSkipTween)
                    {
                        if(isCaptain)
                            UITweenerWrapperManager.instance.playTweenerQueue("SmallGamePF", 2, null, false, null, null, true);
                        else
                            UITweenerWrapperManager.instance.playTweenerQueue("SmallGamePF", 4, null, false, null, null, true);
                    }
                    return true;
                }
                else if (stat == 2)
                {
                    m_ThinkingState.hide();
                    m_Stat.spriteName = string.Format("status_{0}", 0);
                    m_Stat.show();
                    if (!bSkipTween)
                    {
                        if(isCaptain)
                            UITweenerWrapperManager.instance.playTweenerQueue("SmallGamePF", 3, null, false, null, null, true);
                        else
                            UITweenerWrapperManager.instance.playTweenerQueue("SmallGamePF", 5, null, false, null, null, true);
                    }
                    return true;
                }
                else if (stat == 1)
                {
                    m_Stat.hide();
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// The thinking indicator and its tween start only if the indicator is hidden, so repeated
        /// calls do not replay the tween.
        /// </summary>
        public void showDoingState(bool bSkipTween = false)
        {
            if (m_lifeCount > 0)
            {
                if (!m_ThinkingState.visible)
                {
                    m_ThinkingState.show();
                    if (!bSkipTween)
                    {
                        if(isCaptain)
                            UITweenerWrapperManager.instance.playTweenerQueue("SmallGamePF", 6, null, false, null, null, true);
                        else
                            UITweenerWrapperManager.instance.playTweenerQueue("SmallGamePF", 7, null, false, null, null, true);
                    }
                }
            }
            // Runs even with no lives left, so the status sprite is always hidden here.
            m_Stat.hide();
        }

        public void hideDoingState()
        {
            m_ThinkingState.hide();
        }

        public void resetStat()
        {
            m_ThinkingState.hide();
            m_Stat.hide();
        }

        /// <summary>
        /// Each child is disposed through UIWrapperHelper and its field is then cleared.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_Header, false, destroy, true);
            m_Header = null;
            UIWrapperHelper.instance.dispose(m_Stat, false, destroy, true);
            m_Stat = null;
            UIWrapperHelper.instance.dispose(m_PlayerName, false, destroy, true);
            m_PlayerName = null;
            UIWrapperHelper.instance.dispose(m_Level, false, destroy, true);
            m_Level = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_Lifes, false, destroy, true);
            m_Level = null;
            UIWrapperHelper.instance.dispose(m_ThinkingState, false, destroy, true);
            m_ThinkingState = null;
        }

        public void hidePlayer()
        {
            m_show = false;
            hide();
        }

        public void showPlayer()
        {
            m_show = true;
            show();
        }

        public bool isShowPlayer()
        {
            return m_show;
        }
    }
}
