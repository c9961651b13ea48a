/*
 * Builds a confirm dialog with a title, a content label, an optional sub label and up to two
 * buttons, over a background that grows to fit. bindComplexBox binds the widgets and records their
 * original sizes and positions from the box. Each setContent first restores those originals, so a
 * previous longer message never leaves the box enlarged. It then fills the text, lays out the
 * buttons and only enlarges the background when needed. Inline item icons are pooled across calls:
 * m_usingImages holds the icons currently shown and m_imageCache holds hidden ones for reuse, and
 * clearImages moves the first into the second at the start of every setContent.
 */
using System.Collections.Generic;

using UnityEngine;

namespace CyviDor
{
	public class ConfirmPromptBoxDecorator : PromptBoxDecoratorBase
	{
		public UIWrapper						mainBox = null;
		public UILabelWrapper					m_title = null;
		public UILabelWrapper					m_label = null;
		public UILabelWrapper					m_subLabel = null;
		public UISpriteWrapper					m_background = null;
		public UIButtonWrapper					m_okButton = null;
		public UIButtonWrapper					m_cancelButton = null;
		public int								m_buttonPaddingX = 0;
		public int								m_buttonPaddingY = 0;
		public UIAtlas							m_defaultIconAtlas = null;
		public int								m_iconDepth = 0;
		public int								m_contentButtonPadding = 0;
		public string							m_defaultIconPrefix = "attr";

		/// <summary>
		/// These originals are captured once in bindComplexBox and written back at the start of
		/// each setContent as the baseline layout.
		/// </summary>
		private int								m_backgroundOriginWidth = 0;
		private int								m_backgroundOriginHeight = 0;
		private int								m_contentLabelOriginHeight = 0;
		private float							m_contentLabelOriginX = 0f;
		private float							m_contentLabelOriginY = 0f;
		private float							m_buttonOriginY = 0f;
		private int								m_buttonLabelOriginSpacingX = 0;

		/// <summary>
		/// Icons placed for the current message. They are hidden and moved to m_imageCache by
		/// clearImages, and taken back from there by setIcon before new ones are created.
		/// </summary>
		private List<UISpriteWrapper>			m_usingImages = new List<UISpriteWrapper>();
		private List<UISpriteWrapper>			m_imageCache = new List<UISpriteWrapper>();

		public override void bindComplexBox(ComplexPromptMessageBox box)
		{
			base.bindComplexBox(box);

			mainBox = box.container;
			m_label = box.contentLabel;
			m_subLabel = box.contentSubLabel;
			m_background = box.background;
			m_okButton = box.okButton;
			m_cancelButton = box.cancelButton;

			if (null != m_okButton) {
				m_okButton.setParam(PromptDefine.ButtonStyle.Ok);
			}
			if (null != m_cancelButton) {
				m_cancelButton.setParam(PromptDefine.ButtonStyle.Cancel);
			}

			// The values are read once here; later layout changes do not alter them, so they keep
			// describing the prefab's starting layout.
			m_backgroundOriginWidth = box.getBackgroundOriginWidth();
			m_backgroundOriginHeight = box.getBackgroundOriginHeight();
			m_contentLabelOriginHeight = box.getContentLabelOriginHeight();
			m_contentLabelOriginX = box.getContentLabelOriginX();
			m_contentLabelOriginY = box.getContentLabelOriginY();
			m_buttonOriginY = box.getButtonOriginY();
			m_buttonLabelOriginSpacingX = box.getButtonLabelOriginSpacingX();
			
			mainBox.show();
			m_label.show();
			if (null != m_subLabel) {
				m_subLabel.show();
			}
			m_background.show();
			m_okButton.show();
			m_cancelButton.show();
		}

		/// <summary>
		/// Confirm boxes expect PromptConfirmMessageInfo. The cast yields null for any other
		/// PromptInfo type.
		/// </summary>
		public override void updateContent(PromptInfo info)
		{
			setContent(info as PromptConfirmMessageInfo);
		}

		/// <summary>
		/// set content.
		/// </summary>
		protected void setContent(PromptConfirmMessageInfo info)
		{
			// Icons from the previous message are returned to the pool before the label is
			// rebuilt, because setIcon positions new icons against the new text.
			clearImages();

			if (null != m_title) {
				m_title.setText(info.title);
			}
			m_label.clearText();
			m_label.alignment = info.contentAlignment;
			m_label.overflowMethod = info.contentOverflow;
			m_label.width = m_contentLabelOriginHeight;
			m_label.x = m_contentLabelOriginX;
			m_label.y = m_contentLabelOriginY;
			m_background.width = m_backgroundOriginWidth;
			m_background.height = m_backgroundOriginHeight;
			// For item prompts, the content is scanned for {n} placeholders. Each one is replaced
			// by item n's icon, its value and a space, while characters inside braces are skipped.
			// Example: "Cost {0} ok" with item 0 = (key 5, value 100) gives "Cost " + icon spaces
			// + "100" + " " + " ok".
			if (info is PromptItemConfirmMessageInfo) {
				m_label.clearText();
				PromptItemConfirmMessageInfo itemInfo = info as PromptItemConfirmMessageInfo;
				bool matchKey = false;
				int keyStartIndex = -1;
				int keyEndIndex = -1;
				int itemIndex = -1;
				for (int start = 0, count = info.content.Length; start < count; start++) {
					if (info.content[start].Equals('{')) {
						keyStartIndex = start;
						matchKey = true;
					} else if (info.content[start].Equals('}')) {
						keyEndIndex = start;
						// The text between the braces must be an integer, because int.Parse throws
						// otherwise. An index outside the items list drops the icon and value but
						// still appends the space.
						itemIndex = int.Parse(info.content.Substring(keyStartIndex + 1, keyEndIndex - (keyStartIndex + 1)));
						if (itemIndex >= 0 && itemIndex < itemInfo.items.Count) {
							setIcon(m_label, itemInfo.items[itemIndex].m_key);
							m_label.appendText(itemInfo.items[itemIndex].m_value.ToString());
						}
						m_label.appendText(" ");
						matchKey = false;
					} else if (!matchKey) {
						m_label.appendText(info.content[start].ToString());
					}
				}
				// The label text assembled through appendText is passed back through
				// setLabelContent. The sub label is emptied because item prompts carry no sub
				// content.
				setLabelContent(m_label, m_label.getText());
				if (null != m_subLabel) {
					m_subLabel.clearText();
				}
			} else {
				setLabelContent(m_label, info.content);
				if (null != m_subLabel) {
					setLabelContent(m_subLabel, info.subContent);
				}
			}

			// Flags are tested Ok first, so when both are present buttons[0] is Ok and buttons[1]
			// is Cancel. The button labels come from the prompt controller, not from the info.
			int buttonWidth = 0;
			List<UIButtonWrapper> buttons = new List<UIButtonWrapper>();
			if ((info.button & PromptDefine.ButtonStyle.Ok) == PromptDefine.ButtonStyle.Ok) {
				m_okButton.show();
				m_okButton.text = ApplicationControllerCenter.getInstance().promptApplicationController().getButtonLabel(PromptDefine.ButtonStyle.Ok);
				buttonWidth += m_okButton.width;
				buttons.Add(m_okButton);
			} else {
				m_okButton.hide();
			}

			if ((info.button & PromptDefine.ButtonStyle.Cancel) == PromptDefine.ButtonStyle.Cancel) {
				m_cancelButton.show();
				m_cancelButton.text = ApplicationControllerCenter.getInstance().promptApplicationController().getButtonLabel(PromptDefine.ButtonStyle.Cancel);
				buttonWidth += m_cancelButton.width;
				buttons.Add(m_cancelButton);
			} else {
				m_cancelButton.hide();
			}

			// A lone button is centred horizontally at x 0.
			if (1 == buttons.Count) {
				buttons[0].x = 0f;
				buttons[0].y = m_buttonOriginY;
				buttons[0].label.spacingX = info.hasButtonLabelSpacingX ? info.buttonLabelSpacingX : m_buttonLabelOriginSpacingX;
			} else if (2 == buttons.Count) {
				// With two buttons, Cancel goes to the left inset and Ok to the right inset, both
				// relative to the background centre. Example: x 0, width 600, inset 40 and buttons
				// 160 wide give Cancel at -180 and Ok at 180.
				float left = m_background.x + m_buttonPaddingX;
				float right = m_background.x + m_background.width - m_buttonPaddingX;
				float origin = m_background.x + m_background.width * 0.5f;
				buttons[1].x = -(origin - (left + buttons[1].width * 0.5f));
				buttons[0].x = right - buttons[0].width * 0.5f - origin;
				buttons[0].y = m_buttonOriginY;
				buttons[1].y = m_buttonOriginY;
				buttons[0].label.spacingX = info.hasButtonLabelSpacingX ? info.buttonLabelSpacingX : m_buttonLabelOriginSpacingX;
				buttons[1].label.spacingX = info.hasButtonLabelSpacingX ? info.buttonLabelSpacingX : m_buttonLabelOriginSpacingX;
			}

			// The required size is the label plus horizontal padding, and the label plus the first
			// button's height, the vertical padding and the content-to-button gap. The background
			// only grows, never below its original size.
			float width = m_label.width + padding.x + padding.z;
			float height = m_label.height + (buttons.Count > 0 ? buttons[0].height : 0) + padding.y + padding.w + m_contentButtonPadding;
			if (width > m_background.width) {
				m_background.width = (int)width;
			}
			// When the box must grow taller, its top edge is first derived from the pivot, where
			// any pivot other than Center or Bottom is treated as already top. After resizing, the
			// label is pinned under the top padding and the buttons sit on the bottom padding.
			if (height > m_background.height) {
				float top = m_background.y;
				if (UIWidget.Pivot.Center == m_background.pivot) {
					top += m_background.height * 0.5f;
				} else if (UIWidget.Pivot.Bottom == m_background.pivot) {
					top += m_background.height;
				}
				m_background.height = (int)height;
				float contentTop = top - padding.y;
				if (UIWidget.Pivot.Center == m_label.pivot) {
					contentTop -= m_label.height * 0.5f;
				} else if (UIWidget.Pivot.Bottom == m_label.pivot) {
					contentTop -= m_label.height;
				}
				m_label.y = contentTop;
				if (buttons.Count > 0) {
					float bottom = m_background.y;
					if (UIWidget.Pivot.Center == m_background.pivot) {
						bottom -= m_background.height * 0.5f;
					} else if (UIWidget.Pivot.Top == m_background.pivot) {
						bottom -= m_background.height;
					}
					float buttonBottom = bottom + padding.w;
					if (UIWidget.Pivot.Center == buttons[0].pivot) {
						buttonBottom += buttons[0].height * 0.5f;
					} else if (UIWidget.Pivot.Top == buttons[0].pivot) {
						buttonBottom += buttons[0].height;
					}
					buttons[0].y = buttonBottom;
					if (buttons.Count > 1) {
						buttons[1].y = buttonBottom;
					}
				}
			}
		}

		protected void clearImages()
		{
			// With no icons in use there is nothing to return, and the cache is left unchanged.
			if (m_usingImages.Count <= 0) {
				return;
			}

			for (int i = 0, count = m_usingImages.Count; i < count; i++) {
				m_usingImages[i].hide();
				// The Contains check keeps the cache free of duplicate entries, so one sprite is
				// never handed out twice.
				if (!m_imageCache.Contains(m_usingImages[i])) {
					m_imageCache.Add(m_usingImages[i]);
				}
			}
			m_usingImages.Clear();
		}

		protected void setIcon(UILabelWrapper label, int iconId)
		{
			// If the atlas or the sprite "prefix+id" (for example "attr12") is missing, nothing is
			// appended and the item shows only its value.
			if (null == m_defaultIconAtlas) {
				return;
			}

			string spriteName = string.Format("{0}{1}", m_defaultIconPrefix, iconId);
			UISpriteData spriteData = m_defaultIconAtlas.GetSprite(spriteName);
			if (null == spriteData) {
				return;
			}
			UISpriteWrapper image = null;
			// A cached icon is reused from the front of the pool. Otherwise a new centre-pivot
			// sprite is created under mainBox at mainBox's depth.
			if (m_imageCache.Count > 0) {
				image = m_imageCache[0];
				m_imageCache.RemoveAt(0);
				image.spriteName = spriteName;
				image.show();
				if (!m_usingImages.Contains(image)) {
					m_usingImages.Add(image);
				}
			} else {
				image = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, m_defaultIconAtlas, spriteName, true, UIWidget.Pivot.Center, m_iconDepth);
				image.name = "img";
				m_usingImages.Add(image);
				image.basicDepth = mainBox.globalDepth;
				mainBox.addChild(image);
			}
			// Spaces are appended to reserve room for the icon, assuming each space is a third of
			// the font size, and the count is rounded up to an even number. Example: icon 40, font
			// 30 gives ceil(40 / 9.9) = 5, which becomes 6 spaces.
			float width = Mathf.Max(image.width, label.fontSize);
			int iconSpaceNumber = Mathf.CeilToInt(width / ((float)(label.fontSize * 0.33f)));
			if (1 == iconSpaceNumber % 2) {
				++iconSpaceNumber;
			}
			for (int i = 0; i < iconSpaceNumber; ++i) {
				label.appendText(" ");
			}
			// The icon is placed at the character halfway into the reserved spaces, shifted left
			// by half a font size, and y is taken relative to the label.
			Vector2 first = label.getCharacterIndexPosition(0);
			Vector2 last = label.getCharacterIndexPosition(label.getText().Length - (int)(iconSpaceNumber * 0.5f));
			float x = first.x - label.fontSize * 0.5f + last.x;
			float y = label.y + last.y;
			image.x = x;
			image.y = y;
		}

		protected override void onDispose()
		{
			// Only the widget references are dropped here. Pooled icons are not disposed by this
			// method.
			base.onDispose();
			m_okButton = null;
			m_cancelButton = null;
			m_label = null;
			m_subLabel = null;
			m_title = null;
			m_background = null;
		}
	}
}
