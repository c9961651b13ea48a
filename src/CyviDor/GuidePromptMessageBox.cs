/*
 * Pages through guide messages: `setDataInner` shows either the first entry of `multiContents` or
 * the single `content`. It sizes the background to the text and places the arrow under it. Each
 * mask click moves to the next page, and a click past the last page falls through to the base
 * close.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	// 没有用到这个
	[System.Obsolete( "no use" )]
	public class GuidePromptMessageBox : PromptClickableMessageBox
	{
		public int contentPaddingY;
		public UISpriteWrapper background;
		public UILabelWrapper content;

		private int m_contentIndex;
		private List<string> m_contents;

		public GuidePromptMessageBox()
		{
		}

		protected override void onDispose( bool destroy )
		{
			base.onDispose( destroy );
			UIWrapperHelper.instance.dispose( background, false, destroy );
			background = null;
			UIWrapperHelper.instance.dispose( content, false, destroy );
			content = null;
		}

		protected override void setDataInner(PromptInfo info)
		{
			base.setDataInner( info );

			// The cast is used without a null check, so `info` must be a `PromptMessageInfo`; the
			// page index restarts at 0 on every call.
			PromptMessageInfo mi = info as PromptMessageInfo;
			m_contentIndex = 0;
			if( mi.useMultiContent )
			{
				m_contents = mi.multiContents;
				content.setText( m_contents[m_contentIndex] );
			}
			else
			{
				m_contents = null;
				content.setText( (info as PromptMessageInfo).content );
			}

			// For example, text height 60 and padding 10 give a background of 80; the arrow goes
			// to the background's bottom edge plus `arrowOffsetY`.
			background.height = content.height + contentPaddingY * 2;
			updateArrowPosition( background.y - background.height * 0.5f );
		}

		protected override void onMaskClick(GameObject go)
		{
			// The index advances before the check: with three pages, two clicks show pages 2 and
			// 3, and the third click closes.
			++m_contentIndex;
			if( m_contents == null || m_contentIndex >= m_contents.Count )
			{
				base.onMaskClick( go );
			}
			else
			{
				content.setText( m_contents[m_contentIndex] );

				background.height = content.height + contentPaddingY * 2;
				updateArrowPosition( background.y - background.height * 0.5f );
			}
		}
	}
}
