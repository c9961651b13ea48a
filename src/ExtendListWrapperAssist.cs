/*
 * Collapses a row of wrappers to a set count and expands it to all. bindWrappers takes the
 * wrappers, the two buttons, a background and sprites whose widths it records; bindParams sets the
 * collapsed count, layout, background flag and paddings. Both must run before reset, which applies
 * the collapsed state. Clicks then switch between showShrink and showExtend. Each one shows
 * wrappers, sizes the background to them, places the shrink button at the background's edge and
 * widens the extra sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExtendListWrapperAssist : IUIButtonWrapperEventListener, IDispose
{
	private List<IWrapperAssist> m_wrappers = new List<IWrapperAssist>();

	private UIImageButtonWrapper m_extendButton;
	private UIImageButtonWrapper m_shrinkButton;

	private UISpriteWrapper m_extendBackground;
	private List<UISpriteWrapper> m_extendSprites = new List<UISpriteWrapper>();

	private int m_showCount;
	private UIWrapper.UILayout m_extendLayout;
	private bool m_hideBackgroundOnShrink;
	private Vector4 m_backgroundPaddings = Vector4.zero;

	/// <summary>
	/// Original sprite sizes, parallel to m_extendSprites, so widening is always applied to the
	/// original width, not added up.
	/// </summary>
	private List<Vector2> m_extendSpriteSizes = new List<Vector2>();

	/// <summary>
	/// Generic so a list of a concrete wrapper type can be passed; both buttons get this object as
	/// click listener.
	/// </summary>
	public void bindWrappers<T>(List<T> wrappers, UIImageButtonWrapper extendButton, UIImageButtonWrapper shrinkButton, UISpriteWrapper extendBackground, params UISpriteWrapper[] extendSprites) where T : IWrapperAssist
	{
		m_wrappers.Clear();
		int len = wrappers.Count;
		for (int i = 0; i < len; i++)
		{
			m_wrappers.Add(wrappers[i]);
		}

		m_extendButton = extendButton;
		m_extendButton.addListener(this);

		m_shrinkButton = shrinkButton;
		m_shrinkButton.addListener(this);

		m_extendBackground = extendBackground;

		m_extendSprites.Clear();
		m_extendSpriteSizes.Clear();
		if (extendSprites != null && extendSprites.Length > 0)
		{
			len = extendSprites.Length;
			for (int i = 0; i < len; i++)
			{
				m_extendSprites.Add(extendSprites[i]);
				m_extendSpriteSizes.Add(new Vector2(extendSprites[i].width, extendSprites[i].height));
			}
		}
	}

	public void bindParams(int showCount, UIWrapper.UILayout extendLayout, bool hideBackgroundOnShrink, Vector4 backgroundPaddings)
	{
		m_showCount = showCount;
		m_extendLayout = extendLayout;
		m_hideBackgroundOnShrink = hideBackgroundOnShrink;
		m_backgroundPaddings = backgroundPaddings;
	}

	public void reset()
	{
		showShrink();
	}

	protected void showShrink()
	{
		m_shrinkButton.hide();
		if (m_extendBackground != null && m_hideBackgroundOnShrink)
		{
			m_extendBackground.hide();
		}

		// The return counts all wrappers with data, so the extend button appears only when more
		// have data than the collapsed count, e.g. showCount 3 with 5 holding data.
		int shownCount = showWrapperWithNum(m_showCount);
		if (shownCount <= m_showCount)
		{
			m_extendButton.hide();
		}
		else
		{
			m_extendButton.show();
		}

		// Collapsed size always uses m_showCount, even when fewer wrappers hold data.
		resize(m_showCount);
		resizeExtendSprites(true);
	}

	protected void showExtend()
	{
		m_extendButton.hide();
		m_shrinkButton.show();
		if (m_extendBackground != null && m_hideBackgroundOnShrink)
		{
			m_extendBackground.show();
		}

		// Width runs from wrapper 0 to wrapper shownCount-1, which matches the shown wrappers when
		// those holding data come first.
		int shownCount = showWrapperWithNum(m_wrappers.Count);
		resize(shownCount);
		resizeExtendSprites(false);
	}

	/// <summary>
	/// Wrapper i is shown if i &lt; num and it has data or lies in the first m_showCount slots as a
	/// placeholder. E.g. showCount 3, num 3, data on wrappers 0 and 3: wrappers 0–2 are shown, 3 is
	/// hidden, and the method returns 2.
	/// </summary>
	protected int showWrapperWithNum(int num)
	{
		int shownNum = 0;
		for (int i = 0, iLen = m_wrappers.Count; i < iLen; i++)
		{
			if (m_wrappers[i].hasData())
			{
				shownNum++;
			}

			if (i < num && (m_wrappers[i].hasData() || i < m_showCount))
			{
				m_wrappers[i].showWrapper();
			}
			else
			{
				m_wrappers[i].hideWrapper();
			}
		}

		return shownNum;
	}

	protected void resize(int shownCount)
	{
		if (m_extendLayout == UIWrapper.UILayout.Horizon)
		{
			resizeHorizon(shownCount);
		}
		else
		{
			resizeVertical(shownCount);
		}
	}

	protected void resizeHorizon(int shownCount)
	{
		// Paddings x and z are the left and right margins.
		float totalWidth = m_backgroundPaddings.x + m_backgroundPaddings.z;
		if (shownCount > 0)
		{
			if (shownCount == 1)
			{
				totalWidth += m_wrappers[0].getWrapperWidth();
			}
			else
			{
				//计算宽度使用第一个和last
				totalWidth += m_wrappers[shownCount - 1].getWrapperRight() - m_wrappers[0].getWrapperLeft();
			}
		}


		// paddingX becomes the background's right edge, by pivot. For example, a centre pivot at x
		// 10 with width 200 gives 110. Without a background it stays 0.
		float paddingX = 0;
		if (m_extendBackground != null)
		{
			m_extendBackground.width = (int)totalWidth;

			if (m_extendBackground.pivot == UIWidget.Pivot.BottomLeft ||
				m_extendBackground.pivot == UIWidget.Pivot.Left ||
				m_extendBackground.pivot == UIWidget.Pivot.TopLeft)
			{
				paddingX += m_extendBackground.x + m_extendBackground.width;
			}

			else if (m_extendBackground.pivot == UIWidget.Pivot.BottomRight ||
				m_extendBackground.pivot == UIWidget.Pivot.Right ||
				m_extendBackground.pivot == UIWidget.Pivot.TopRight)
			{
				paddingX += m_extendBackground.x;
			}

			else if (m_extendBackground.pivot == UIWidget.Pivot.Bottom ||
				m_extendBackground.pivot == UIWidget.Pivot.Center ||
				m_extendBackground.pivot == UIWidget.Pivot.Top)
			{
				paddingX += m_extendBackground.x + m_extendBackground.width * 0.5f;
			}
		}
		
		// Left and centre pivots put the shrink button's right side on that edge.
		if (m_shrinkButton.pivot == UIWidget.Pivot.BottomLeft ||
			m_shrinkButton.pivot == UIWidget.Pivot.Left ||
			m_shrinkButton.pivot == UIWidget.Pivot.TopLeft)
		{
			m_shrinkButton.x = paddingX - m_shrinkButton.width;
		}

		else if (m_shrinkButton.pivot == UIWidget.Pivot.Bottom ||
			m_shrinkButton.pivot == UIWidget.Pivot.Center ||
			m_shrinkButton.pivot == UIWidget.Pivot.Top)
		{
			m_shrinkButton.x = paddingX - (int)(m_shrinkButton.width * 0.5f);
		}

		else if (m_shrinkButton.pivot == UIWidget.Pivot.BottomRight ||
			m_shrinkButton.pivot == UIWidget.Pivot.Right ||
			m_shrinkButton.pivot == UIWidget.Pivot.TopRight)
		{
			m_shrinkButton.x = paddingX + m_shrinkButton.width;
		}
	}

	protected void resizeVertical(int shownCount)
	{
	}

	protected void resizeExtendSprites(bool reset)
	{
		if (m_extendSprites.Count <= 0)
		{
			return;
		}

		if (m_extendLayout == UIWrapper.UILayout.Horizon)
		{
			resizeHorizonExtendSprites(reset);
		}
	}
	
	protected void resizeHorizonExtendSprites(bool reset)
	{
		// Expanded sprites grow by the gap between the two buttons, e.g. shrink at 300 and extend
		// at 120 gives 180; collapsed restores original widths.
		int deltaWidth = reset ? 0 : (int)(m_shrinkButton.x - m_extendButton.x);
		for (int i = 0, iLen = m_extendSprites.Count; i < iLen; i++)
		{
			m_extendSprites[i].width = (int)m_extendSpriteSizes[i].x + deltaWidth;
		}
	}

	public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
	{
		if (wrapper.Equals(m_extendButton))
		{
			showExtend();
		}
		else if (wrapper.Equals(m_shrinkButton))
		{
			showShrink();
		}
	}

	public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
	{
		
	}

	public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
	{
		
	}

	public void dispose(bool destroy)
	{
		m_wrappers.Clear();
		m_extendSprites.Clear();

		// Unregisters from both buttons before dropping the references.
		m_extendButton.removeListener(this);
		m_shrinkButton.removeListener(this);

		m_extendButton = null;
		m_shrinkButton = null;
		m_extendBackground = null;
	}
}
