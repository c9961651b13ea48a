/*
 * Lays out a number as a left-aligned row of digit sprites. setNum creates the sprites on first
 * use through initData. It then hides and rewinds them, and places one sprite per character from x
 * = 0, each advanced by the previous sprite's width plus m_offsetX. The total width is kept for
 * getWidth, and the last value for getNum. The atlas and numberTitleStr must be set before the
 * first setNum, because initData reads them once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/** 
 * @brief 暴击数值
 */
namespace CyviDor
{
    public class NumberWrapper : UIWrapper
    {
        public UIAtlas m_numberAltas;

        public float m_offsetX = 0;
        public string numberTitleStr = string.Empty;

        protected List<UISpriteWrapper> m_NumberSpList;
        protected UISpriteWrapper m_spTemplate;
        protected float m_curPosX;
        protected float m_numberWidth;
        protected int m_number;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            m_numberAltas = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_NumberSpList, false, destroy, true);
            m_NumberSpList = null;
            UIWrapperHelper.instance.dispose(m_spTemplate, false, destroy, true);
            m_spTemplate = null;
        }

        public void initData()
        {
            m_NumberSpList = new List<UISpriteWrapper>();
            // The template uses a TopLeft pivot, so each clone's x is its left edge. The template
            // itself stays hidden and only serves as the source for clones.
            m_spTemplate = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, UIWidget.Pivot.TopLeft);
            m_spTemplate.atlas = m_numberAltas;
            m_spTemplate.spriteName = StringUtils.combine(numberTitleStr, "0");
            m_spTemplate.hide();
            m_spTemplate.snap();
            // Ten clones are made, one slot per character; setNum indexes the slots by character
            // position.
            for (int i = 0; i < 10; i++)
            {
                UISpriteWrapper tmpWrapper = UIWrapperHelper.instance.clone(m_spTemplate.gameObject, gameObject).GetComponent<UISpriteWrapper>();
                m_NumberSpList.Add(tmpWrapper);
                tmpWrapper.basicDepth = globalDepth;
                tmpWrapper.localDepth = 1;
                addChild(tmpWrapper);
            }
        }

        protected override void onInitWrapper()
        {
        }

        /// <summary>
        /// The sprites are only hidden and moved back to x = 0, not destroyed, so the same slots
        /// are reused by the next setNum.
        /// </summary>
        public void destoryList()
        {
            foreach (UISpriteWrapper sp in m_NumberSpList)
            {
                if (sp == null)
                    continue;

                sp.hide();
                sp.x = 0;
            }
            m_curPosX = 0;
        }

        public void setNum(int num)
        {
            m_number = num;
            if (m_NumberSpList == null)
            {
                initData();
            }
            m_numberWidth = 0;
            destoryList();
            int tmpLength = num.ToString().Length;
            string numStr = num.ToString();
            // For example, with three digits each 20 wide and m_offsetX at 2, the x values are 0,
            // 22 and 44, and the width is 64.
            for (int i = 0; i < tmpLength; ++i)
            {
                char currNumber = numStr[i];
                string spName = StringUtils.combine(numberTitleStr, currNumber.ToString());
                UISpriteWrapper sp = m_NumberSpList[i];
                sp.show();
                sp.x = m_curPosX;
                sp.spriteName = spName;
                sp.snap();
                int singleNumberWidth = sp.width;
                m_curPosX += singleNumberWidth;
                // The gap is added only between characters, so the stored width ends at the right
                // edge of the last digit.
                if (i < tmpLength - 1)
                {
                    m_curPosX += m_offsetX;
                }
            }
            m_numberWidth = m_curPosX;
        }

        public int getNum()
        {
            return m_number;
        }

        public float getWidth()
        {
            return m_numberWidth;
        }
    } //class END
} //NameSpace CyviDor END
