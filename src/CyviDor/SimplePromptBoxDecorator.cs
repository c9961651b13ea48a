/*
 * Shows a single message on a background sized to fit it. The width is the text plus padding.x and
 * padding.z, at least m_minWidth; the height is the text plus contentPaddingY on both sides.
 */
using UnityEngine;

namespace CyviDor
{
    public class SimplePromptBoxDecorator: PromptBoxDecoratorBase
    {
        public const float ALPHA_DELAY = 2f;
        public int contentPaddingY;
        public UILabelWrapper m_label;
        public UISpriteWrapper m_background;

        public override void bindComplexBox(ComplexPromptMessageBox box)
        {
            base.bindComplexBox(box);

            m_label = box.contentLabel;
            m_background = box.background;

            m_label.show();
            m_background.show();
        }

        public override void updateContent(PromptInfo info)
        {
            // Infos of any other type leave the label and background unchanged.
            if (info is PromptMessageInfo)
            {
                setContent((info as PromptMessageInfo).content);
            }
        }

        /// <summary>
        /// Can be called directly with a string; bindComplexBox must have run first so the label
        /// and background are set.
        /// </summary>
        public void setContent(string text)
        {
            
            setLabelContent(m_label, text);

            m_background.width = (int)Mathf.Max(m_minWidth, m_label.width + padding.x + padding.z);
            m_background.height = (int)m_label.height + contentPaddingY * 2;
        }

        protected override void onDispose()
        {
            m_label = null;
            m_background = null;
        }
    }
}
