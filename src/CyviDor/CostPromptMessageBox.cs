/*
 * Lays out a confirm prompt whose OK button also shows a cost, taken from a
 * PromptCostConfirmMessageInfo. setCostContent sets the texts, the optional middle section and the
 * cost icon first. It then derives the OK button width, the background size and every position
 * from the measured widget sizes, which is why the texts must be set before the arithmetic.
 * m_cachedIconAtlas keeps the icon's original atlas so attribute icons can return to it after an
 * item icon was shown.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    [System.Obsolete("no use")]
    public class CostPromptMessageBox : PromptMessageBox
    {
        public int costButtonPaddingX;
        public int costButtonLabelPaddingX;
        public int costButtonGapX;
        public int costIconGapX;
        public int buttonGap;
        public int middleGap;
        
        public int contentPaddingX;
        public int contentPaddingY;
        public int middileBgWidthDiff;
        public int contentOriginalY;
        public int contentOffsetY;
        public UIWrapper middleContainer;
        public UILabelWrapper leftLabel;
        public UISpriteWrapper leftBackground;
        public UISpriteWrapper costIcon;
        public UILabelWrapper costLabel;
        
        private UIAtlas m_cachedIconAtlas;
        
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            m_cachedIconAtlas = null;
            UIWrapperHelper.instance.dispose(middleContainer, false, destroy, true);
            middleContainer = null;
            UIWrapperHelper.instance.dispose(leftLabel, false, destroy, true);
            leftLabel = null;
            UIWrapperHelper.instance.dispose(leftBackground, false, destroy, true);
            leftBackground = null;
            UIWrapperHelper.instance.dispose(costIcon, false, destroy, true);
            costIcon = null;
            UIWrapperHelper.instance.dispose(costLabel, false, destroy, true);
            costLabel = null;
        }
        
        protected override void setDataInner(PromptInfo info)
        {
            // This replaces the base behaviour entirely; the base setDataInner is never called.
            setCostContent(info as PromptCostConfirmMessageInfo);
        }
        
        protected void setCostContent(PromptCostConfirmMessageInfo info)
        {
            int width = 0;
            int height = 0;
            
            m_label.setText(info.content);
            if(info.needLeftContent)
            {
                middleContainer.show();
                leftLabel.setText(info.leftContent);
                // The optional middle block adds its background height plus middleGap to the total
                // height and shifts the main label by contentOffsetY.
                height += middleGap + leftBackground.height;
                m_label.y = contentOriginalY + contentOffsetY;
            }
            else
            {
                middleContainer.hide();
                leftLabel.clearText();
                m_label.y = contentOriginalY;
            }
            
            costLabel.setText(string.Format("x{0}", info.costItem.m_value));
            // Item keys take their icon from the item icon atlas, using the item's icon ID as the
            // sprite name. Any other key uses an "attr" sprite named after the key, drawn from the
            // original atlas.
            if(ItemConfigData.isItemRange(info.costItem.m_key))
            {
                if(m_cachedIconAtlas == null)
                {
                    // This is captured once, before the first switch to the item atlas, so it
                    // holds the original atlas.
                    m_cachedIconAtlas = costIcon.atlas;
                }
                ItemConfigData item = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataType.ITEM, info.costItem.m_key) as ItemConfigData;
                if(item != null)
                {
                    string atlasPath = ResourcePath.ITEM_ICON_ATLAS;
                    UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, atlasPath, atlasPath, false, false, false);
                    costIcon.atlas = atlas;
                    costIcon.spriteName = item.getIconID().ToString();
                }
                else
                {
                    costIcon.atlas = null;
                }
            }
            else
            {
                if(m_cachedIconAtlas != null)
                {
                    costIcon.atlas = m_cachedIconAtlas;
                }
                costIcon.spriteName = string.Format("attr{0}",  info.costItem.m_key);
            }
            
            // The OK width fits the label, the cost text and the icon with their gaps and
            // paddings, for example 10+40+5+30+5+20+10 = 120. It is then widened to at least the
            // cancel width, so a cancel button 100 wide leaves it at 120.
            m_okButton.width = costButtonLabelPaddingX + m_okButton.label.width + 
                costButtonGapX + costLabel.width + costIconGapX + costIcon.width +
                costButtonPaddingX;
            
            m_okButton.width = Mathf.Max(m_okButton.width, m_cancelButton.width);
            
            // For example 20+40+10+30+20 = 120, which a minimum height of 150 raises to 150.
            height += m_buttonPaddingY + m_okButton.height + middleGap + m_label.height + contentPaddingY;
            height = Mathf.Max(m_minHeight, height);
            
            width = m_buttonPaddingX + m_cancelButton.width + m_okButton.width + buttonGap;
            // The width is the largest of three values: the label plus padding, the two buttons
            // with padding and gap, and the minimum width.
            width = Mathf.Max(new int[]{m_label.width +contentPaddingX, width, m_minWidth});
            m_background.width = width;
            m_background.height = height;
            leftBackground.width = width - middileBgWidthDiff;
            
            // The buttons sit m_buttonPaddingY above the bottom edge. A height of 150 with padding
            // 20 gives y = -75 + 20 = -55.
            m_okButton.y = (int)(-height * 0.5f + m_buttonPaddingY);
            m_cancelButton.y = m_okButton.y;
            
            m_okButton.x = width * 0.5f - m_buttonPaddingX - m_okButton.width * 0.5f + m_cancelButton.width * 0.5f;
            m_cancelButton.x = -width * 0.5f + m_buttonPaddingX;
            
            // The label is placed from the button's right side. The cost text and then the icon
            // step leftward from it, each by the width of the widget to its right plus a gap.
            m_okButton.label.x = m_okButton.width * 0.5f - costButtonLabelPaddingX;
            costLabel.x = m_okButton.label.x - m_okButton.label.width - costButtonGapX;
            costIcon.x = costLabel.x - costLabel.width - costIconGapX;
            
            m_okButton.updateDefaultScale();
        }
        
        public override void clear()
        {
            base.clear();
            // The icon atlas is cleared only once an original atlas has been cached, which happens
            // after an item cost has been shown.
            if(m_cachedIconAtlas != null)
            {
                costIcon.atlas = null;
            }
        }
    }
}
