/*
 * Draws an enemy's HP as stacked bar layers, each worth a cell amount of HP, with a flash over the
 * part that just changed and an XN count label. setHp picks the cell amount from the ranges added
 * with addSuit and sets the label to the total divided by the cell. updateHp then works out how
 * many layers are filled, which sprites the top and next layers use, how wide the partial top
 * layer is, and where the changed segment sits, and passes that segment to showFlash. initSuit
 * must run before addSuit and updateHp, because it clears the ranges and sets the number of layer
 * sprites. With reverse set, the fill is anchored at the middleground's right edge instead of its
 * left.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 敌人血条
    /// </summary>
    public class BattleHpBar : UIWrapper
    {
        /// <summary>
        /// Number of distinct layer sprites, MonsterHP1 to MonsterHP5, as named by setHpBarRes.
        /// </summary>
        public const int HP_BAR_COUNT = 5;

        public UISpriteWrapper m_background = null;
        public UISpriteWrapper m_middleground = null;
        public UISpriteWrapper m_foreground = null;
        /// <summary>
        /// Overlay that showFlash sizes over the changed segment and fades out.
        /// </summary>
        public UISpriteWrapper m_flashContent = null;

        public UILabelWrapper m_hpCountLabel = null;

        /// <summary>
        /// Set from HP_BAR_COUNT by initSuit; zero before that call.
        /// </summary>
        private int m_hpBarTotal;
        public bool m_reverse = false;
        private int m_uid = 0;
        /// <summary>
        /// HP per layer, chosen by getSuit; a value of 0 or less makes updateHp treat the whole
        /// total as one layer.
        /// </summary>
        private int m_cellHp = 0;
        private int m_totalHp = 0;
        /// <summary>
        /// Ranges stored as (min, max, cell) in x, y and z; see addSuit.
        /// </summary>
        private List<Vector3> m_suitList = new List<Vector3>();
        private UITweenData m_flashTweenData;
        //extra
        public float m_roundWidth = 0f;

        #region
        public BattleHpBar() : base() { }
        /// <summary>
        /// Runs the base dispose first, then hands each child wrapper to UIWrapperHelper and clears
        /// its field.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
            m_background = null;

            UIWrapperHelper.instance.dispose(m_middleground, false, destroy, true);
            m_middleground = null;

            UIWrapperHelper.instance.dispose(m_foreground, false, destroy, true);
            m_foreground = null;

            UIWrapperHelper.instance.dispose(m_flashContent, false, destroy, true);
            m_flashContent = null;

            UIWrapperHelper.instance.dispose(m_hpCountLabel, false, destroy, true);
            m_hpCountLabel = null;

            m_flashTweenData = null;
        }

        /// <summary>
        /// Width and height come from the background sprite, and assignments are ignored.
        /// </summary>
        public override int width
        {
            get
            {
                return m_background.width;
            }
            set
            {
            }
        }
        public override int height
        {
            get
            {
                return m_background.height;
            }
            set
            {
            }
        }

        /// <summary>
        /// Also flips the foreground sprite's invert flag so that its fill runs in the same
        /// direction.
        /// </summary>
        public void setReverse(bool value)
        {
            m_reverse = value;
            if (m_foreground != null)
            {
                m_foreground.invert = value;
            }
        }
        public void initSuit()
        {
            m_suitList.Clear();
            m_hpBarTotal = HP_BAR_COUNT;
        }
        public void setUID(int value)
        {
            m_uid = value;
        }
        public int getUID()
        {
            return m_uid;
        }

        /// <summary>
        /// 设置生命总值
        /// </summary>
        public void setHp(int total)
        {
            // The same total returns early, so the cell and label are not recomputed.
            if(m_totalHp == total)
            {
                return;
            }
            m_totalHp = total;
            changeSuit(this.getSuit(m_totalHp));

            // A zero total hides both layers, and updateHp then returns at once for this bar.
            if(m_totalHp == 0)
            {
                m_foreground.hide();
                m_middleground.hide();
            }
        }
        /// <summary>
        /// 更新生命值
        /// </summary>
        public void updateHp(int value, int lastValue)
        {
            if(m_totalHp == 0)
            {
                return;
            }

            // cellHp ends up between 1 and the total whenever the total is positive, which keeps
            // the divisions below defined.
            int cellHp = (m_cellHp <= 0 ? m_totalHp : m_cellHp);
            if(cellHp > m_totalHp)
            {
                cellHp = m_totalHp;
            }

            if(value < 0)
            {
                value = 0;
            }
            else if(value > m_totalHp)
            {
                value = m_totalHp;
            }

            // Splits the value into full layers and a remainder. Example: cell 100 and value 250
            // give 2 full layers and remainder 50, so 3 layers in all with the top one half
            // filled; value 300 gives remainder 0, so the top of its 3 layers is drawn full.
            int numberForeground = value / cellHp;
            int numberForegroundRest = numberForeground;
            int valueForegroundRest = value - numberForeground * cellHp;
            int tempValueForegroundRest = valueForegroundRest;

            if (valueForegroundRest == 0)
            {
                tempValueForegroundRest = cellHp;
            }
            else
            {
                numberForegroundRest++;
            }

            if(numberForegroundRest < 0)
            {
                numberForegroundRest = 0;
            }

            if(numberForegroundRest == 0)
            {
                m_middleground.hide();
                m_foreground.hide();
            }
            else if (numberForegroundRest <= m_hpBarTotal)
            {
                // Up to five layers, the top layer uses sprite index layers − 1 and the one
                // beneath uses index layers − 2. Example: 3 layers show MonsterHP3 over
                // MonsterHP2, and a single layer hides the middleground.
                int tempIndex = numberForegroundRest - 1;
                m_foreground.show();
                this.setHpBarRes(m_foreground, tempIndex);
                if (numberForegroundRest <= 1)
                {
                    m_middleground.hide();
                }
                else
                {
                    m_middleground.show();
                    this.setHpBarRes(m_middleground, tempIndex - 1);
                }
            }
            else
            {
                // Beyond five layers, the index cycles through 1 to 4. Example: 12 layers give 12
                // − 5 = 7, then 7 − 4 = 3, so MonsterHP4 over MonsterHP3; 6 layers give 1, so
                // MonsterHP2 over MonsterHP5.
                int number = numberForegroundRest;
                number -= m_hpBarTotal;
                for (int i = m_hpBarTotal - 1; number > i; number -= i)
                    continue;

                int tempIndex = number;
                m_foreground.show();
                this.setHpBarRes(m_foreground, tempIndex);
                m_middleground.show();
                if (tempIndex > 1)
                {
                    this.setHpBarRes(m_middleground, tempIndex - 1);
                }
                else
                {
                    this.setHpBarRes(m_middleground, m_hpBarTotal - 1);
                }
            }

            if (m_foreground.visible)
            {
                // The top layer's width is its filled share of the middleground width, so
                // remainder 50 of 100 gives half. In reverse, the layer is then moved so that it
                // ends at the middleground's right edge.
                float percent = (float)tempValueForegroundRest / cellHp;
                m_foreground.width = (int)(percent * m_middleground.width);
                if(m_reverse)
                {
                    m_foreground.x = m_middleground.x + m_middleground.width - m_foreground.width;
                }
            }

            // The previous value is split the same way, but it is not clamped as value is.
            int lastNumberForeground = lastValue / cellHp;
            int lastNumberForegroundRest = lastNumberForeground;
            int lastValueForegroundRest = lastValue - lastNumberForeground * cellHp;
            if (lastValueForegroundRest != 0)
            {
                lastNumberForegroundRest++;
            }

            int offsetValue = 0;
            //阶段状态
            //-1 存在爆缸X1->X2,X2->X3
            //0 未存在爆缸,X1->X1,X2->X2,X3->X3
            //1 存在X3->X2,X2->X1
            int suitState = 0;
            // Layer count rose: the changed amount is the new remainder, or the rest of the old
            // top layer (cell − old remainder) when the new value lands exactly on a boundary.
            // Layer count fell: it becomes minus the old remainder, or minus a whole cell when the
            // old top layer was full. Example: cell 100, going from 310 to 250 drops from 4 layers
            // to 3, giving −10.
            if (lastNumberForegroundRest < numberForegroundRest)
            {
                offsetValue = valueForegroundRest;
                if (valueForegroundRest <= 0)
                {
                    offsetValue = cellHp - lastValueForegroundRest;
                    suitState = 1;
                }
                else
                {
                    suitState = -1;
                }
            }
            else if (lastNumberForegroundRest > numberForegroundRest)
            {
                offsetValue = valueForegroundRest - cellHp;
                if (offsetValue <= 0)
                {
                    offsetValue = lastValueForegroundRest == 0 ? -cellHp : -lastValueForegroundRest;
                    suitState = -1;
                }
                else
                {
                    suitState = 1;
                }
            }
            else
            {
                // With the same layer count, the change is simply the difference. Example: 280 to
                // 250 gives −30.
                offsetValue = value - lastValue;
            }

            float tempOffsetX = 0;
            float tempOffsetWidth = 0;

            // Flash width is the changed share of the middleground width, plus m_roundWidth in
            // most cases. Example, not reversed: cell 100 and 280 to 250 keep 3 layers with offset
            // −30; the foreground is now half wide, so the flash starts right after it and spans
            // 30% of the bar.
            if (offsetValue < 0)
            {
                tempOffsetWidth = (-offsetValue) * 1.0f / cellHp * m_middleground.width;
                if (m_reverse)
                {
                    // In reverse the fill sits at the right, so a lost segment is placed to its
                    // left. A crossing with suitState −1 flashes at the bar's right end, and one
                    // with suitState 1 flashes at its left end.
                    if (suitState == -1)
                    {
                        tempOffsetX = m_middleground.x + m_middleground.width - tempOffsetWidth;
                        tempOffsetWidth += m_roundWidth;
                    }
                    else if (suitState == 1)
                    {
                        tempOffsetX = m_middleground.x;
                    }
                    else
                    {
                        tempOffsetX = m_middleground.x + m_middleground.width - m_foreground.width - tempOffsetWidth;
                        tempOffsetWidth += m_roundWidth;
                    }

                    // A flash that stops short of the right edge is widened by one unit.
                    if (tempOffsetX + tempOffsetWidth < m_middleground.x + m_middleground.width)
                    {
                        tempOffsetWidth += 1;
                    }
                }
                else
                {
                    if (suitState == -1)
                    {
                        tempOffsetX = m_middleground.x;
                        tempOffsetWidth += m_roundWidth;
                    }
                    else if (suitState == 1)
                    {
                        tempOffsetX = m_middleground.x + m_middleground.width - tempOffsetWidth;
                    }
                    else
                    {
                        tempOffsetX = m_middleground.x + m_foreground.width;
                        tempOffsetWidth += m_roundWidth;
                    }

                    // A non-reversed flash that does not start at the bar's left edge is moved one
                    // unit left.
                    if (tempOffsetX > m_middleground.x)
                    {
                        tempOffsetX -= 1;
                    }
                }
            }
            else if (offsetValue > 0)
            {
                // Gains mirror the losses above, except that with the same layer count the flash
                // covers the newly filled end of the foreground rather than the emptied space
                // beside it.
                tempOffsetWidth = offsetValue * 1.0f / cellHp * m_middleground.width;
                if (m_reverse)
                {
                    if (suitState == -1)
                    {
                        tempOffsetX = m_middleground.x + m_middleground.width - tempOffsetWidth;
                        tempOffsetWidth += m_roundWidth;
                    }
                    else if (suitState == 1)
                    {
                        tempOffsetX = m_middleground.x;
                    }
                    else
                    {
                        tempOffsetX = m_middleground.x + m_middleground.width - m_foreground.width;
                        tempOffsetWidth += m_roundWidth;
                    }

                    if (tempOffsetX + tempOffsetWidth < m_middleground.x + m_middleground.width)
                    {
                        tempOffsetWidth += 1;
                    }
                }
                else
                {
                    if (suitState == -1)
                    {
                        tempOffsetX = m_middleground.x;
                        tempOffsetWidth += m_roundWidth;
                    }
                    else if (suitState == 1)
                    {
                        tempOffsetX = m_middleground.x + m_middleground.width - tempOffsetWidth;
                    }
                    else
                    {
                        tempOffsetX = m_middleground.x + m_foreground.width - tempOffsetWidth;
                        tempOffsetWidth += m_roundWidth;
                    }

                    if (tempOffsetX > m_middleground.x)
                    {
                        tempOffsetX -= 1;
                    }
                }
            }

            // When no change was found, for example the same value and layer count, nothing
            // flashes and the label is left alone. Otherwise the label shows the current layer
            // count, not the total/cell figure set by changeSuit.
            if (tempOffsetWidth != 0)
            {
                //闪光
                this.showFlash(tempOffsetX, (int)tempOffsetWidth);
                //血条倍数
                this.setHpCount(numberForegroundRest);
            }
        }
        /// <summary>
        /// 显示闪光
        /// </summary>
        public void showFlash(float vx, int vw)
        {
            // The flash takes the foreground's colour and is placed at the given x and width.
            m_flashContent.show();
            m_flashContent.color = this.m_foreground.color; //颜色处理
            m_flashContent.x = vx;
            m_flashContent.width = vw;

            // The alpha tween from 1 to 0 over 0.5 is built once and reused for every flash.
            if (m_flashTweenData == null)
            {
                m_flashTweenData = new UITweenData(UITweenData.TweenType.Alpha);
                m_flashTweenData.setFrom(1f);
                m_flashTweenData.setTo(0f);
                m_flashTweenData.duration = 0.5f;
            }
            UITweenHelper.instance.startTween(this.m_flashContent.gameObject, m_flashTweenData, null, null, false, UITweenDefines.RecycleType.Dont, false);
        }
        protected override void onDestroyInner()
        {
            base.onDestroyInner();
            // Stops any running flash tween on the overlay after the base teardown.
            UITweenHelper.instance.killTween(this.m_flashContent.gameObject, false);
        }
        /// <summary>
        /// 设置增益次数
        /// </summary>
        protected void setHpCount(int count)
        {
            if (this.m_hpCountLabel == null)
            {
                return;
            }
            // The label reads X followed by the count, for example X3.
            this.m_hpCountLabel.text = string.Format("X{0}", count.ToString());
        }
        /// <summary>
        /// 设置血条显示素材
        /// </summary>
        protected void setHpBarRes(UISpriteWrapper hpBar, int index)
        {
            // Index 0 maps to MonsterHP1, so valid indices run from 0 to HP_BAR_COUNT − 1.
            hpBar.spriteName = string.Format("MonsterHP{0}", index + 1);
        }
        #endregion
        #region
        /// <summary>
        /// Ranges are checked in the order they were added, and the first match wins. The values
        /// are held in a Vector3, so they pass through float.
        /// </summary>
        public void addSuit(int suit, int min, int max)
        {
            //NOTE: x:min,y:max,z:suit
            Vector3 tempValue = new Vector3(min, max, suit);
            m_suitList.Add(tempValue);
        }
        /// <summary>
        /// 获取血值细分段
        /// </summary>
        protected int getSuit(int value)
        {
            // Negative values count as 0. Every range except the last needs min ≤ value ≤ max,
            // while the last needs only value ≥ min. Example: with ranges (0, 999, 100) and (1000,
            // any, 500), value 500 gives 100 and value 5000 gives 500. No match returns 0, which
            // makes updateHp use a single layer.
            if (value < 0)
            {
                value = 0;
            }
            int count = m_suitList.Count;
            for (int i = 0; i < count; ++i)
            {
                if (i == count - 1)
                {
                    if (value >= (int)m_suitList[i].x)
                    {
                        return (int)m_suitList[i].z;
                    }
                }
                else
                {
                    if (value >= (int)m_suitList[i].x)
                    {
                        if (value <= (int)m_suitList[i].y)
                        {
                            return (int)m_suitList[i].z;
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// changeSuit切换分段
        /// </summary>
        protected void changeSuit(int suit)
        {
            // The label shows the total divided by the cell using integer division, so 1000 / 300
            // gives X3; a cell of 0 or less shows X1.
            m_cellHp = suit;

            int tempValue = m_cellHp <= 0 ? 1 : (m_totalHp / m_cellHp);
            this.setHpCount(tempValue);
        }
        #endregion
    }

    /// <summary>
    /// 血条单元
    /// </summary>
    public class BattleHpBarCell
    {
        /// <summary>
        /// Plain value holder whose defaults are an empty sprite name, zeros and false.
        /// </summary>
        public string spriteName = string.Empty;
        public int index;
        public int defaultW;
        public float defaultX;
        public int max;
        public int min;
        public int cell;
        public bool reverse;
        public BattleHpBarCell() { }
    }
}
