/*
 * Shows a non-negative integer as a plus sign and digit sprites from a fixed list of sprite slots.
 * Each sprite name is m_numTitle followed by "+" or by a digit character. m_layout sets whether
 * the sign sits at the left with digits after it, or the digits are right-aligned with the sign
 * just before them. Digits that do not fit in the slots are dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor {
	/// <summary>
	/// 背包或强化界面的显示强化等级的类
	/// </summary>
	public class PlusNumWrapper : UIParamWrapper {
        public enum PlusLayout {
            left,
            right,
        };

        /// <summary>
        /// Chosen in the inspector. Any value other than left uses the right-aligned path.
        /// </summary>
        public PlusLayout m_layout;
        /// <summary>
        /// Prefix for every sprite name, for example a prefix p gives "p+" and "p7".
        /// </summary>
        public string m_numTitle;//显示数字的图片名称

        public UILabelWrapper m_titleTxt;
        /// <summary>
        /// Slot order matters: index 0 is the leftmost slot.
        /// </summary>
        public List<UISpriteWrapper> m_numSpList;

	    protected override void onDispose(bool destroy) {
	        base.onDispose(destroy);
	        UIWrapperHelper.instance.dispose(m_numSpList, false, destroy, true);
	        m_numSpList = null;
	        UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
	        m_titleTxt = null;
	    }

        protected override void onInitWrapper() {
            base.onInitWrapper();
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="title"></param>
        public void setTitle(string title) {
            if (m_titleTxt != null) {
                m_titleTxt.text = title;
            }
        }
	
		/// <summary>
		/// Hides every slot. setPlusNum shows only the slots it fills, so unused slots stay hidden.
		/// </summary>
		public void reset() {
			for (int i = 0; i < m_numSpList.Count; i ++) {
				UISpriteWrapper sp = m_numSpList[i];
				sp.hide();
			}
		}

        /// <summary>
        /// 设置加号数值
        /// </summary>
        /// <param name="num">数值</param>
        public void setPlusNum(int num) {
			// Negative values are clamped to 0, so the minus sign never reaches a sprite name.
			if (num < 0) {
				num = 0;
			}

			char[] args = num.ToString().ToCharArray();
        	int curlen = args.Length;
			
			int maxlen = m_numSpList.Count;

			reset();

            // Left layout needs at least one slot for the sign. With 3 slots, 123 shows "+", "1",
            // "2" and drops the last digit.
            if (m_layout == PlusLayout.left) {
                UISpriteWrapper signSp = m_numSpList[0];
                signSp.spriteName = StringUtils.combine(m_numTitle, "+");
                signSp.show();

                int tmpint = 1;
                for (int i = 0; i < curlen; i++) {
                    string numTmp = args[i].ToString();
                    if (tmpint >= m_numSpList.Count) {
                        break;
                    }
                    UISpriteWrapper numSp = m_numSpList[tmpint];
                    numSp.spriteName = StringUtils.combine(m_numTitle, numTmp);
                    numSp.show();
                    tmpint++;
                }
            } else {
                // Right layout fills slots from the end, lowest digit first. With 5 slots, 42 puts
                // "2" at index 4, "4" at 3 and the sign at 2, and leaves 0 and 1 hidden.
                int tmpint = 1;
                for (int i = curlen - 1; i >= 0; i--) {
                    string numTmp = args[i].ToString();
                    int tmpIndex = maxlen - tmpint;
                    if (tmpIndex < 0) {
                        break;
                    }

                    UISpriteWrapper numSp = m_numSpList[tmpIndex];
                    numSp.spriteName = StringUtils.combine(m_numTitle, numTmp);
                    numSp.show();
                    tmpint++;
                }
                // When the digits fill every slot, no slot is left for the sign and it is dropped;
                // with 3 slots, 1234 shows "2", "3", "4".
                int signIndex = maxlen - tmpint;
                if (signIndex >= 0) {
                    UISpriteWrapper signSp = m_numSpList[signIndex];
                    signSp.spriteName = StringUtils.combine(m_numTitle, "+");
                    signSp.show();
                }
            }
		}
	}
}
