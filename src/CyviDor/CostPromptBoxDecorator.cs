/*
 * Lays out a confirm prompt whose OK button shows a cost: an icon plus an "x" amount, flashed as
 * an error when the count from ConsumeUtility is below the required value. bindComplexBox must run
 * first, because it takes the box's middle label and background and the OK button's icon and icon
 * label, which setCostContent then fills. setCostContent sets the texts and picks the icon's atlas
 * and sprite. It then sizes the OK button, the background and the optional middle block, and
 * finally places both buttons and the pieces inside the OK button from right to left.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    ///
    /// 操作：确定、取消按钮。
    /// 确定按钮上带有消耗。
    ///
    /// </summary>
    public class CostPromptBoxDecorator : ConfirmPromptBoxDecorator
    {
        public int costButtonPaddingX;
        public int costButtonLabelPaddingX;
        public int costButtonGapX;
        public int costIconGapX;
        public int buttonGap;
        public int middleGap;
        public int contentPaddingX;
        public int contentPaddingY;
        /// <summary>
        /// 因为获得途径的UI通常会更长些，所以需要差值。
        /// </summary>
        public int middileBgWidthDiff;

        public int contentOriginalY;
        public int contentOffsetY;

        public UILabelWrapper leftLabel;
        public UISpriteWrapper leftBackground;
        public UISpriteWrapper costIcon;
        public UILabelWrapper costLabel;

        /// <summary>
        /// Holds the cost icon's own atlas, taken the first time an item icon replaces it, so that
        /// a later non-item cost can switch back to it.
        /// </summary>
        private UIAtlas m_cachedIconAtlas;

        public override void bindComplexBox(ComplexPromptMessageBox box)
        {
            base.bindComplexBox(box);

            leftLabel = box.middleLabel;
            leftBackground = box.middleBackground;
            costIcon = box.okButtonIcon;
            costLabel = box.okButtonIconLabel;

            leftLabel.show();
            leftBackground.show();
            costIcon.show();
            costLabel.show();
        }

        protected override void onDispose()
        {
            base.onDispose();
            m_cachedIconAtlas = null;
            leftLabel = null;
            leftBackground = null;
            costIcon = null;
            costLabel = null;
        }

        /// <summary>
        /// 更新背景根据输入文本的长度
        /// </summary>
        public override void updateContent(PromptInfo info)
        {
            setCostContent(info as PromptCostConfirmMessageInfo);
        }

        protected void setCostContent(PromptCostConfirmMessageInfo info)
        {
            int bgWidth = 0;
            int bgHeight = 0;

            // 设置content
            setLabelContent(m_label, info.content);
            // 设置剩余途径
            // label
            // background
            if (info.needLeftContent)
            {
                leftLabel.show();
                leftBackground.show();
                setLabelContent(leftLabel, info.leftContent);
                // The shown middle block adds its own gap and background height to the total
                // height; when hidden it adds nothing.
                bgHeight += middleGap + leftBackground.height;

                // 上移
                m_label.y = contentOriginalY + contentOffsetY;

            }
            else
            {
                leftLabel.hide();
                leftBackground.hide();
                leftLabel.clearText();

                // 恢复
                m_label.y = contentOriginalY;
            }

            int myCount = ConsumeUtility.getMyCountBy(info.costItem.m_key, string.Empty);
            costLabel.setText("x" + info.costItem.m_value);
            // The param is reset to 1 on every call before the shortage check, so a 0 set for key
            // 8 on an earlier prompt does not carry over.
            costLabel.setParam(1);
            // A shortage is an owned count below the required amount; an equal count shows the
            // original color.
            if (myCount < info.costItem.m_value)
            {
                costLabel.startErrorFlash();
                if (info.costItem.m_key == 8)
                {
                    costLabel.setParam(0);
                }
            }
            else
            {
                costLabel.setOrignalColor();
            }

            if (ItemConfigData.isItemRange(info.costItem.m_key))
            {
                if (m_cachedIconAtlas == null)
                {
                    // Cached only once, so later calls keep the widget's first atlas even after
                    // the item icon atlas has been assigned.
                    m_cachedIconAtlas = costIcon.atlas;
                }
                ItemConfigData item = ConfigDataManagerCenter.getInstance().getData(32, info.costItem.m_key) as ItemConfigData;
                if (item != null)
                {
                    string loadLogicTag = ResourcePath.ITEM_ICON_ATLAS;
                    // Item costs draw from the shared item icon atlas, with the sprite named after
                    // the item's icon ID.
                    UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, loadLogicTag, loadLogicTag, false, false, false);
                    costIcon.atlas = atlas;
                    costIcon.spriteName = item.getIconID().ToString();
                }
                else
                {
                    // With no item config found, the icon is left with no atlas.
                    costIcon.atlas = null;
                }
            }
            else
            {
                if (m_cachedIconAtlas != null)
                {
                    costIcon.atlas = m_cachedIconAtlas;
                }

                // Non-item costs use a sprite named "attr" plus the key; for example, key 5 gives
                // "attr5".
                costIcon.spriteName = "attr" + info.costItem.m_key;
            }

            // Example: label padding 10, label 60, gap 6, cost label 30, icon gap 4, icon 24 and
            // right padding 10 give 144; a 160-wide cancel button then widens it to 160.
            m_okButton.width = costButtonLabelPaddingX + m_okButton.label.width
                        + costButtonGapX + costLabel.width
                        + costIconGapX + costIcon.width
                        + costButtonPaddingX;
            // 保障对称缩放，使按钮不变形。
            m_okButton.width = Mathf.Max(m_okButton.width, m_cancelButton.width);

            // Adds the bottom button padding, the OK button, one gap, the content label and its
            // padding on top of any middle-block height; the sum is then raised to m_minHeight.
            bgHeight += m_buttonPaddingY
                        + m_okButton.height + middleGap
                        + m_label.height + contentPaddingY;

            // 最小高度
            bgHeight = Mathf.Max(m_minHeight, bgHeight);

            // Both buttons plus outer padding and the gap between them, then raised to the label's
            // padded width or m_minWidth if either is larger.
            bgWidth = m_buttonPaddingX + m_cancelButton.width
                        + m_okButton.width + buttonGap;

            // 让比较小的文本和按钮至少比背景小一些
            bgWidth = Mathf.Max(new int[] {
                m_label.width + contentPaddingX,
                bgWidth,
                m_minWidth,
            });

            m_background.width = bgWidth;
            m_background.height = bgHeight;
            // The middle background is narrower than the main one by middileBgWidthDiff.
            leftBackground.width = bgWidth - middileBgWidthDiff;

            // The background is centred, so its bottom edge is at -bgHeight/2; for bgHeight 200
            // and m_buttonPaddingY 30 both buttons get y = -70.
            m_okButton.y = (int)(- bgHeight * 0.5f + m_buttonPaddingY);
            m_cancelButton.y = m_okButton.y;

            // 从右往左排列，这里基于okButton的缩放中心在中心。
            m_okButton.x = bgWidth * 0.5f - m_buttonPaddingX - m_okButton.width * 0.5f
                            + m_cancelButton.width * 0.5f;
            // The cancel button sits at the background's left edge plus m_buttonPaddingX.
            m_cancelButton.x = - bgWidth * 0.5f + m_buttonPaddingX;

            // 左移左上角对其
            m_okButton.label.x = m_okButton.width * 0.5f - costButtonLabelPaddingX;
            // Inside the OK button the label is placed near its right edge; the cost label and
            // then the icon follow leftward, each offset by the previous one's width and its gap.
            costLabel.x = m_okButton.label.x - m_okButton.label.width - costButtonGapX;
            costIcon.x = costLabel.x - costLabel.width - costIconGapX;

            // Runs last, after the button's width and child positions are final.
            m_okButton.updateDefaultScale();
        }

        public override void clear()
        {
            base.clear();
            // The icon's atlas is dropped only when one was cached, that is, after an item cost
            // has been shown at least once.
            if (m_cachedIconAtlas != null)
            {
                costIcon.atlas = null;
            }
        }
    }
}
