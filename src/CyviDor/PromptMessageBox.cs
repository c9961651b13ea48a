/*
 * Confirm-style message box that fills a title and a content label, and sets up Ok and Cancel
 * buttons from the info's button flags. In item confirmations it replaces each {n} marker with an
 * atlas icon followed by the item's value. Icons are reused: clearImages hides those in use and
 * moves them to a cache, which setIcon draws from before creating new sprite children.
 * setDataInner drives the whole fill for each new PromptInfo, and onDispose releases the wrappers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 暂时没用,可以以PromptMessageBox为模板编一个新的弹窗
    /// </summary>
    [Obsolete("no use")]
    public class PromptMessageBox : PromptMessageBoxBase
    {
        public int m_minWidth;
        public int m_minHeight;
        /// <summary>
        /// Inset from each background edge used when two buttons are laid out.
        /// </summary>
        public int m_buttonPaddingX;
        public int m_buttonPaddingY;
        /// <summary>
        /// Depth given to newly created icon sprites.
        /// </summary>
        public int m_iconDepth;
        /// <summary>
        /// Joined with an item key to form the sprite name; key 5, for example, gives "attr5".
        /// </summary>
        public String m_defaultIconPrefix = "attr";
        public UILabelWrapper m_title;
        public UILabelWrapper m_label;
        public UISpriteWrapper m_background;
        public UIButtonWrapper m_okButton;
        public UIButtonWrapper m_cancelButton;
        public UIAtlas m_defaultIconAtlas;

        /// <summary>
        /// Icons placed in the current content; m_imageCache holds hidden ones waiting to be
        /// reused.
        /// </summary>
        List<UISpriteWrapper> m_usingImages = new List<UISpriteWrapper>();
        List<UISpriteWrapper> m_imageCache = new List<UISpriteWrapper>();

        protected override void onInitWrapperEvent()
        {
            base.onInitWrapperEvent();
            if (m_okButton != null)
            {
                m_okButton.setParam(PromptDefine.ButtonStyle.Ok);
            }
            if (m_cancelButton != null)
            {
                m_cancelButton.setParam(PromptDefine.ButtonStyle.Cancel);
            }
        }

        protected override void setDataInner(PromptInfo info)
        {
            base.setDataInner(info);
            // setContent reads the info's fields directly, so it expects a
            // PromptConfirmMessageInfo or a subclass.
            setContent(info as PromptConfirmMessageInfo);
        }

        protected void setContent(PromptConfirmMessageInfo info)
        {
            // Icons from the previous content are hidden first so they do not stay over the new
            // text.
            clearImages();

            if (m_title != null)
            {
                m_title.setText(info.title);
            }

            // For item confirmations the content is copied one character at a time, and the text
            // between { and } is parsed as an index into items. Example: "Pay {0}" with items[0]
            // of key 5 and value 100 gives "Pay ", the spaces reserved for sprite attr5, "100" and
            // a trailing space.
            if (info is PromptItemConfirmMessageInfo)
            {
                m_label.clearText();
                PromptItemConfirmMessageInfo itemInfo = info as PromptItemConfirmMessageInfo;
                bool customContent = false;
                int indexStart = -1;
                int indexEnd = -1;
                int itemIndex = -1;
                for (int i = 0, size = info.content.Length; i < size; ++i)
                {
                    if (info.content[i].Equals('{'))
                    {
                        indexStart = i;
                        customContent = true;
                    }
                    else if (info.content[i].Equals('}'))
                    {
                        indexEnd = i;
                        // int.Parse throws if the text between the braces is not an integer.
                        itemIndex = int.Parse(info.content.Substring(indexStart + 1, indexEnd - (indexStart + 1)));
                        if (itemIndex >= 0 && itemIndex < itemInfo.items.Count)
                        {
                            setIcon(m_label, itemInfo.items[itemIndex].m_key);
                            // The value is appended even when the sprite is missing; an index
                            // outside items gives only the space.
                            m_label.appendText(itemInfo.items[itemIndex].m_value.ToString());
                        }
                        m_label.appendText(" ");
                        customContent = false;
                    }
                    else if (!customContent)
                    {
                        // Characters inside braces are skipped, because customContent stays true
                        // until the closing brace.
                        m_label.appendText(info.content[i].ToString());
                    }
                }
            }
            else
            {
                m_label.setText(info.content);
            }

            int buttonW = 0;
            List<UIButtonWrapper> arrButton = new List<UIButtonWrapper>();
            // Each button is shown only if its bit is set in info.button, and its label comes from
            // the prompt controller.
            if ((info.button & PromptDefine.ButtonStyle.Ok) == PromptDefine.ButtonStyle.Ok)
            {
                m_okButton.show();
                m_okButton.text = ApplicationControllerCenter.getInstance().promptApplicationController().getButtonLabel(PromptDefine.ButtonStyle.Ok);
                buttonW += m_okButton.width;
                arrButton.Add(m_okButton);
            }
            else
            {
                m_okButton.hide();
            }
            if ((info.button & PromptDefine.ButtonStyle.Cancel) == PromptDefine.ButtonStyle.Cancel)
            {
                m_cancelButton.show();
                m_cancelButton.text = ApplicationControllerCenter.getInstance().promptApplicationController().getButtonLabel(PromptDefine.ButtonStyle.Cancel);
                buttonW += m_cancelButton.width;
                arrButton.Add(m_cancelButton);
            }
            else
            {
                m_cancelButton.hide();
            }
            // A single button sits at x 0. With two, Cancel goes left and Ok right, each centred
            // half its width inside the padded background. Example: background x -200, width 400,
            // padding 20 and buttons 100 wide give centre 0, Cancel at -130 and Ok at 130.
            if (arrButton.Count == 1)
            {
                arrButton[0].x = 0;
            }
            else if (arrButton.Count == 2)
            {
                float x1 = m_background.x + m_buttonPaddingX;
                float x2 = m_background.x + m_background.width - m_buttonPaddingX;
                float center = m_background.x + m_background.width * 0.5f;
                arrButton[1].x = -(center - (x1 + arrButton[1].width * 0.5f));
                arrButton[0].x = (x2 - arrButton[0].width * 0.5f) - center;
            }
        }

        protected void clearImages()
        {
            // Hides every icon in use and moves it into the cache, skipping any that are already
            // there.
            if (m_usingImages.Count <= 0) return;
            for (int i = 0, size = m_usingImages.Count; i < size; ++i)
            {
                m_usingImages[i].hide();
                if (!m_imageCache.Contains(m_usingImages[i]))
                {
                    m_imageCache.Add(m_usingImages[i]);
                }
            }
            m_usingImages.Clear();
        }

        protected void setIcon(UILabelWrapper label, int iconId)
        {
            // A missing atlas or sprite returns before any spaces are appended, so the text then
            // has no gap for the icon.
            if (m_defaultIconAtlas == null) return;
            string iconName = string.Format("{0}{1}", m_defaultIconPrefix, iconId);
            UISpriteData data = m_defaultIconAtlas.GetSprite(iconName);
            if (data == null) return;

            UISpriteWrapper icon = null;
            if (m_imageCache.Count > 0)
            {
                icon = m_imageCache[0];
                m_imageCache.RemoveAt(0);
                icon.spriteName = iconName;
                icon.show();
                if (!m_usingImages.Contains(icon))
                {
                    m_usingImages.Add(icon);
                }
            }
            else
            {
                icon = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, m_defaultIconAtlas, iconName, true, UIWidget.Pivot.Center, m_iconDepth, 0f, 0f);
                icon.name = "img";
                m_usingImages.Add(icon);
                icon.basicDepth = globalDepth;
                addChild(icon, true);
            }
            float fweight = Mathf.Max(icon.width, label.fontSize);
            // Reserves an even number of spaces, counting each as a third of the font size, wide
            // enough for the larger of icon width and font size. Example: icon width 30 and font
            // size 20 give 30 / 6.6 = 4.5, rounded up to 5 and then to 6.
            int imgSpaceCharNumber = Mathf.CeilToInt(fweight / (label.fontSize * 0.33f));
            if (imgSpaceCharNumber % 2 == 1)
            {
                ++imgSpaceCharNumber;
            }
            for (int i = 0; i < imgSpaceCharNumber; ++i)
            {
                label.appendText(" ");
            }
            Vector2 pos = label.getCharacterIndexPosition(0);
            // pos2 is taken at the middle of the reserved spaces (text length minus half the
            // count). The icon is centred there, shifted by the first character's x minus half a
            // font size.
            Vector2 pos2 = label.getCharacterIndexPosition(label.getText().Length - (int)(imgSpaceCharNumber * 0.5f));
            float centerx = pos.x - label.fontSize * 0.5f + pos2.x;
            float centery = label.y + pos2.y ;
            icon.x = centerx;
            icon.y = centery;
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            // Each wrapper is disposed and its field set to null, and destroy is passed on to
            // every dispose call.
            UIWrapperHelper.instance.dispose(m_okButton, false, destroy);
            m_okButton = null;
            UIWrapperHelper.instance.dispose(m_cancelButton, false, destroy);
            m_cancelButton = null;
            UIWrapperHelper.instance.dispose(m_label, false, destroy);
            m_label = null;
            UIWrapperHelper.instance.dispose(m_title, false, destroy);
            m_title = null;
            UIWrapperHelper.instance.dispose(m_background, false, destroy);
            m_background = null;
        }
    }
}
