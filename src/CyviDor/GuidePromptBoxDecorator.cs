/*
 * Shows guide text on a background that fits the text, optionally as several pages advanced by
 * clicks. updateContent moves the offset container, shows the first page and sizes the background.
 * updateContentOnClick then shows the next page on each click and returns true while pages remain;
 * after the last page it returns the base result, false. Both methods size the background the same
 * way and re-place the arrow at its bottom edge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class GuidePromptBoxDecorator : PromptBoxDecoratorBase
    {
        public int contentPaddingY;

        public UISpriteWrapper background;
        public UILabelWrapper content;

        public Transform container;
        private int m_contentIndex;
        private List<string> m_contents;
        public override void bindComplexBox(ComplexPromptMessageBox box)
        {
            base.bindComplexBox(box);

            background = box.background;
            content = box.contentLabel;
            container = box.offsetContainer.transform;

            background.show();
            content.show();
            container.gameObject.SetActive(true);
        }

        protected override void onDispose()
        {
            background = null;
            content = null;
        }

        public override void updateContent(PromptInfo info)
        {
            PromptMessageInfo messageInfo = info as PromptMessageInfo;
            container.transform.localPosition = messageInfo.offset;
            // Each new message restarts paging at its first entry.
            m_contentIndex = 0;
            if (messageInfo.useMultiContent)
            {
                m_contents = messageInfo.multiContents;
                setLabelContent(content, m_contents[m_contentIndex]);
            }
            else
            {
                m_contents = null;
                setLabelContent(content, (info as PromptMessageInfo).content);
            }

            content.x = 0;

            // Width is the text plus left and right padding, at least m_minWidth. Height is the
            // text plus contentPaddingY above and below; for example, a 50-high text with padding
            // 12 gives 74.
            background.width = (int)Mathf.Max(m_minWidth, content.width + padding.x + padding.z);
            background.height = (int)content.height + contentPaddingY * 2;

            updateArrowPosition(background.width * 0.5f, background.y - background.height * 0.5f);
        }

        public override bool updateContentOnClick()
        {
            // The index also rises for single-content messages; there m_contents is null, so the
            // base result is returned.
            m_contentIndex++;
            if (m_contents != null && m_contentIndex < m_contents.Count)
            {
                content.x = 0;
                setLabelContent(content, m_contents[m_contentIndex]);
                background.width = (int)Mathf.Max(m_minWidth, content.width + padding.x + padding.z);
                background.height = (int)content.height + contentPaddingY * 2;
                updateArrowPosition(background.width * 0.5f, background.y - background.height * 0.5f);
                return true;
            }
            return base.updateContentOnClick();
        }
    }
}
