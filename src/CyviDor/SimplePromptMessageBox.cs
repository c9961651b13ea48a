/*
 * Shows a text-only message. setDataInner passes a PromptMessageInfo's content to setContent,
 * which sets the label and resizes the background to the label's height plus contentPaddingY above
 * and below, while other info types leave the content untouched.
 */
using UnityEngine;

namespace CyviDor
{
	public class SimplePromptMessageBox : PromptClickableMessageBox
	{
		public const float		ALPHA_DELAY = 2f;

		public int				contentPaddingY = 0;
		public UILabelWrapper	m_label = null;
		public UISpriteWrapper	m_background = null;

		protected override void setDataInner(PromptInfo info)
		{
			base.setDataInner(info);

			if (info is PromptMessageInfo) {
				setContent((info as PromptMessageInfo).content);
			}
		}

		public void setContent(string text)
		{
			m_label.setText(text);
			m_background.height = m_label.height + contentPaddingY * 2;
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			// The label and background are disposed with the box, then their references are
			// cleared.
			UIWrapperHelper.instance.dispose(m_label, false, destroy, true);
			m_label = null;
			UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
			m_background = null;
		}
	}
}
