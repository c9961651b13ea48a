/*
 * Gives an assist object null-checked access to one bound UI wrapper: show and hide, position,
 * size and edge coordinates. Subclasses set the wrapper with setBaseWrapper and add their own
 * cleanup by overriding onDispose, which dispose runs before clearing the reference. Every
 * accessor returns 0 when no wrapper is bound.
 */
using UnityEngine;

public class WrapperAssist : IWrapperAssist, IDispose
{
    private IUIWrapper m_baseWrapper;

    public WrapperAssist()
    {
    }

    protected void setBaseWrapper(IUIWrapper wrapper)
    {
        m_baseWrapper = wrapper;
    }

    #region IWrapperAssist

    public void showWrapper()
    {
        if (m_baseWrapper != null)
        {
            m_baseWrapper.show();
        }
    }

    public void hideWrapper()
    {
        if (m_baseWrapper != null)
        {
            m_baseWrapper.hide();
        }
    }

    /// <summary>
    /// Positions are the wrapper's own x and y, whatever its pivot.
    /// </summary>
    public float getWrapperX()
    {
        if (m_baseWrapper != null)
        {
            return m_baseWrapper.x;
        }
        return 0.0f;
    }

    public float getWrapperY()
    {
        if (m_baseWrapper != null)
        {
            return m_baseWrapper.y;
        }
        return 0.0f;
    }

    public int getWrapperWidth()
    {
        if (m_baseWrapper != null)
        {
            return m_baseWrapper.width;
        }
        return 0;
    }

    public int getWrapperHeight()
    {
        if (m_baseWrapper != null)
        {
            return m_baseWrapper.height;
        }
        return 0;
    }

    /// <summary>
    /// The left edge is derived from the pivot's horizontal part. With x = 100 and width 40, a left
    /// pivot gives 100, a centred one 80 and a right one 60.
    /// </summary>
    public int getWrapperLeft()
    {
        if (m_baseWrapper != null)
        {
            if (m_baseWrapper.pivot == UIWidget.Pivot.Left || m_baseWrapper.pivot == UIWidget.Pivot.TopLeft || m_baseWrapper.pivot == UIWidget.Pivot.BottomLeft)
            {
                return (int)m_baseWrapper.x;
            }
            else if (m_baseWrapper.pivot == UIWidget.Pivot.Center || m_baseWrapper.pivot == UIWidget.Pivot.Top || m_baseWrapper.pivot == UIWidget.Pivot.Bottom)
            {
                return (int)(m_baseWrapper.x - m_baseWrapper.width * 0.5f);
            }
            else if (m_baseWrapper.pivot == UIWidget.Pivot.Right || m_baseWrapper.pivot == UIWidget.Pivot.TopRight || m_baseWrapper.pivot == UIWidget.Pivot.BottomRight)
            {
                return (int)m_baseWrapper.x - m_baseWrapper.width;
            }
        }
        return 0;
    }

    /// <summary>
    /// Uses the same pivot groups as the left edge. With x = 100 and width 40, a left pivot gives
    /// 140, a centred one 120 and a right one 100.
    /// </summary>
    public int getWrapperRight()
    {
        if (m_baseWrapper != null)
        {
            if (m_baseWrapper.pivot == UIWidget.Pivot.Left || m_baseWrapper.pivot == UIWidget.Pivot.TopLeft || m_baseWrapper.pivot == UIWidget.Pivot.BottomLeft)
            {
                return (int)m_baseWrapper.x + m_baseWrapper.width;
            }
            else if (m_baseWrapper.pivot == UIWidget.Pivot.Center || m_baseWrapper.pivot == UIWidget.Pivot.Top || m_baseWrapper.pivot == UIWidget.Pivot.Bottom)
            {
                return (int)(m_baseWrapper.x + m_baseWrapper.width * 0.5f);
            }
            else if (m_baseWrapper.pivot == UIWidget.Pivot.Right || m_baseWrapper.pivot == UIWidget.Pivot.TopRight || m_baseWrapper.pivot == UIWidget.Pivot.BottomRight)
            {
                return (int)m_baseWrapper.x;
            }
        }
        return 0;
    }

    /// <summary>
    /// Vertical edges treat y as growing upward: a top pivot puts y at the top, a bottom pivot at
    /// the bottom. With y = 50 and height 20, top pivots give 50, centred ones 60 and bottom ones
    /// 70.
    /// </summary>
    public int getWrapperTop()
    {
        if (m_baseWrapper != null)
        {
            if (m_baseWrapper.pivot == UIWidget.Pivot.Top || m_baseWrapper.pivot == UIWidget.Pivot.TopLeft || m_baseWrapper.pivot == UIWidget.Pivot.TopRight)
            {
                return (int)m_baseWrapper.y;
            }
            else if (m_baseWrapper.pivot == UIWidget.Pivot.Center || m_baseWrapper.pivot == UIWidget.Pivot.Left || m_baseWrapper.pivot == UIWidget.Pivot.Right)
            {
                return (int)(m_baseWrapper.y + m_baseWrapper.height * 0.5f);
            }
            else if (m_baseWrapper.pivot == UIWidget.Pivot.Bottom || m_baseWrapper.pivot == UIWidget.Pivot.BottomLeft || m_baseWrapper.pivot == UIWidget.Pivot.BottomRight)
            {
                return (int)m_baseWrapper.y + m_baseWrapper.height;
            }
        }
        return 0;
    }

    /// <summary>
    /// Mirrors the top edge. With y = 50 and height 20, top pivots give 30, centred ones 40 and
    /// bottom ones 50.
    /// </summary>
    public int getWrapperBottom()
    {
        if (m_baseWrapper != null)
        {
            if (m_baseWrapper.pivot == UIWidget.Pivot.Top || m_baseWrapper.pivot == UIWidget.Pivot.TopLeft || m_baseWrapper.pivot == UIWidget.Pivot.TopRight)
            {
                return (int)m_baseWrapper.y - m_baseWrapper.height;
            }
            else if (m_baseWrapper.pivot == UIWidget.Pivot.Center || m_baseWrapper.pivot == UIWidget.Pivot.Left || m_baseWrapper.pivot == UIWidget.Pivot.Right)
            {
                return (int)(m_baseWrapper.y - m_baseWrapper.height * 0.5f);
            }
            else if (m_baseWrapper.pivot == UIWidget.Pivot.Bottom || m_baseWrapper.pivot == UIWidget.Pivot.BottomLeft || m_baseWrapper.pivot == UIWidget.Pivot.BottomRight)
            {
                return (int)m_baseWrapper.y;
            }
        }
        return 0;
    }

    /// <summary>
    /// By default an assist reports no data; LemmaWrapperAssist overrides this to test its type.
    /// </summary>
    public virtual bool hasData()
    {
        return false;
    }
    #endregion

    #region IDispose

    /// <summary>
    /// The subclass hook runs while the base reference is still set, and only then is the reference
    /// dropped.
    /// </summary>
    public void dispose(bool destroy)
    {
        onDispose();
        m_baseWrapper = null;
    }

    protected virtual void onDispose()
    {
    }

    #endregion
}
