/*
 * Extends a tool icon with a row of small spot sprites, one per queued skill, centred under the
 * main icon. addIcon appends a skill id and its icon sprite name to two parallel lists and shows a
 * spot, cloning the template when the pool is short. updateIcons puts the first sprite on the main
 * icon, and changeIcon moves the main icon past a given skill and hides the spots before it.
 * resortSpots then lays the visible spots out evenly around x = 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class BattleCallToolIcon : BattleToolIcon
    {
        public float spotGap;//icon间隔
        public UISpriteWrapper spotTemplate;//模板

        private int m_iconIndex = 0;
        /// <summary>
        /// Spot pool; after initView the template itself is entry 0, and clones are only added
        /// outside disposal, so later rounds reuse them.
        /// </summary>
        private List<UISpriteWrapper> m_iconSpots = new List<UISpriteWrapper>();
        /// <summary>
        /// Parallel to m_iconSprites: entry i of each list belongs to the same added skill.
        /// </summary>
        private List<int> m_skills = new List<int>();
        private List<string> m_iconSprites = new List<string>();

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose< UISpriteWrapper >(m_iconSpots, false, destroy, true);
            m_iconSpots = null;
            UIWrapperHelper.instance.dispose(spotTemplate, false, destroy, true);
            spotTemplate = null;
            m_skills.Clear();
            m_iconSprites.Clear();
        }

        public override void initView()
        {
            base.initView();
            if (m_iconSpots.Count <= 0)
            {
                m_iconSpots.Add(spotTemplate);
            }
        }

        protected override bool ignoreDisableIcon
        {
            get { return true; }
        }

        public void clearIcons()
        {
            m_skills.Clear();
            m_iconSprites.Clear();
            int total = m_iconSpots.Count;
            for (int idx = 0; idx < total; idx++)
            {
                m_iconSpots[idx].hide();
            }
        }

        public void addIcon(int skill, int icon)
        {
            m_skills.Add(skill);
            // Index of the new entry, taken before the add, so spot i pairs with sprite i.
            int total = m_iconSprites.Count;
            m_iconSprites.Add(icon.ToString());
            createIconSpotAt(total);
        }

        protected void createIconSpotAt(int index)
        {
            if (index >= m_iconSpots.Count)
            {
                GameObject spotGameObject = UIWrapperHelper.instance.clone(spotTemplate.gameObject, gameObject);
                spotGameObject.transform.localPosition = spotTemplate.transform.localPosition;
                UISpriteWrapper spotSpriteWrapper = spotGameObject.GetComponent< UISpriteWrapper >();
                spotSpriteWrapper.initWrapperImmediate();
                m_iconSpots.Add(spotSpriteWrapper);
            }
            m_iconSpots[index].show();
        }

        public void updateIcons()
        {
            m_iconIndex = 0;
            updateIcon();
            m_icon.show();
            resortSpots();
        }

        public void changeIcon(int skillID)
        {
            // Shows the skill after the given one: with skills 10, 20, 30, changeIcon(10) sets
            // index 1, so the main icon shows the second sprite and only spots 1 and 2 stay
            // visible. changeIcon(30) gives 3, which blanks the main icon and hides every spot. An
            // unknown id gives IndexOf -1 and so index 0, the first skill.
            int index = m_skills.IndexOf(skillID);
            index++;
            // The same index returns early, so repeated calls for one skill don't redraw.
            if (m_iconIndex == index)
            {
                return;
            }
            m_iconIndex = index;
            if (m_iconIndex > m_iconSprites.Count)
            {
                clearIcons();
                return;
            }
            updateIcon();
            int total = m_iconSpots.Count;
            for (int idx = 0; idx < total; idx++)
            {
                if (idx >= m_iconIndex && idx < m_iconSprites.Count)
                {
                    m_iconSpots[idx].show();
                }
                else
                {
                    m_iconSpots[idx].hide();
                }
            }
            resortSpots();
        }

        protected void updateIcon()
        {
            if (m_iconIndex >= 0 && m_iconIndex < m_iconSprites.Count)
            {
                m_icon.spriteName = m_iconSprites[m_iconIndex];
            }
            else 
            {
                m_icon.spriteName = string.Empty;
            }
        }

        protected void resortSpots()
        {
            int total = 0;
            float iw = spotTemplate.width;
            int stotal = m_iconSpots.Count;
            for (int idx = 0; idx < stotal; idx++)
            {
                // Hidden spots are left out of both the count and the placement, and keep their
                // old x.
                if (m_iconSpots[idx].visible)
                {
                    total++;
                }
            }
            if (total <= 0)
			{
				return;
            }
            // Row width and start x centre the row: 3 spots of width 40 with a gap of 10 give a
            // width of 140 and positions -50, 0 and 50.
            float maxW = total * iw + (total - 1) * spotGap;
            float posX = - maxW * 0.5f + iw * 0.5f;

            stotal = m_iconSpots.Count;
            for (int idx = 0; idx < stotal; idx++)
            {
                if (m_iconSpots[idx].visible)
                {
                    m_iconSpots[idx].x = posX;
                    posX += iw + spotGap;
                }
            }
        }
    }
}
