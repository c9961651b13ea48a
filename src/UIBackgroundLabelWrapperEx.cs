/*
 * Resizes a background sprite so it fits a chat label's printed text, then moves up to three
 * corner objects to the sprite's right and bottom edges. It also holds one arbitrary parameter
 * object. On disposal it releases all four corner objects.
 */
using UnityEngine;

public class UIBackgroundLabelWrapperEx : UIBackgroundLabelWrapper
{
    [SerializeField]
    private GameObject m_leftTopGo;

    [SerializeField]
    private GameObject m_leftBottomGo;

    [SerializeField]
    private GameObject m_rightTopGo;

    [SerializeField]
    private GameObject m_rightBottomGo;

    private object m_param;

    public int addHeight = 10;
    public int addWidth = 22;

    public void setParam(object value)
    {
        m_param = value;
    }

    public object getParam()
    {
        return m_param;
    }

    /// <summary>
    /// Width is the printed text width plus addWidth, raised to at least minBg. It is then divided
    /// by the sprite's scale. For example, printed width 100 gives 100 + 22 = 122; with minBg 150
    /// that becomes 150, and with scaleX 2 the sprite width is set to 75.
    /// </summary>
    public void setChatContent(string content, int oneColomHeight, int maxTextWidth,int minBg)
    {
        label.width = maxTextWidth;
        label.text = content;
        float wordwidth = label.printedSize.x;
        float wordHeight = label.printedSize.y;


        int w = (int)wordwidth + addWidth;
        if (w < minBg)
            w = minBg;
        float xScaleP = 1 / bgsp.scaleX;
        float yScaleP = 1 / bgsp.scaleY;
        if(bgsp.width != w)
            bgsp.width = (int)(w * xScaleP);

        // Height never exceeds two rows. Text taller than oneColomHeight gets twice the row height
        // plus addHeight; anything else gets one row plus addHeight. The result is then divided by
        // scaleY.
        int h = 0;
        if (wordHeight > oneColomHeight)
        {
            h = oneColomHeight * 2 + addHeight;
        }
        else
        {
            h = oneColomHeight + addHeight;
        }
        bgsp.height = (int)(h * yScaleP);

        // Corners are placed from the sprite's x and y using the unscaled w and h. The y value is
        // negated so bottom corners sit below the top edge. Each corner keeps whichever coordinate
        // it does not need to move.
        if (null != m_rightTopGo)
        {
            Vector3 rightTopV = m_rightTopGo.transform.localPosition;
            rightTopV.x = bgsp.x + w;
            m_rightTopGo.transform.localPosition = rightTopV;
        }
        if(null != m_rightBottomGo)
        {
            Vector3 rightBottomV = m_rightBottomGo.transform.localPosition;
            rightBottomV.x = bgsp.x + w;
            rightBottomV.y = -(bgsp.y + h);
            m_rightBottomGo.transform.localPosition = rightBottomV;

        }
        if (null != m_leftBottomGo)
        {
            Vector3 leftBottomV = m_leftBottomGo.transform.localPosition;
            leftBottomV.y = -(bgsp.y + h);
            m_leftBottomGo.transform.localPosition = leftBottomV;
        }
    } 

    /// <summary>
    /// The base class is disposed first. Each corner that is still set is then handed to
    /// UIWrapperHelper and cleared, so a second call does nothing for corners.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        if (null != m_leftTopGo)
        {
            UIWrapperHelper.instance.dispose(m_leftTopGo, false, destroy, true);
            m_leftTopGo = null;
        }

        if (null != m_leftBottomGo)
        {
            UIWrapperHelper.instance.dispose(m_leftBottomGo, false, destroy, true);
            m_leftBottomGo = null;
        }

        if (null != m_rightTopGo)
        {
            UIWrapperHelper.instance.dispose(m_rightTopGo, false, destroy, true);
            m_rightTopGo = null;
        }

        if (null != m_rightBottomGo)
        {
            UIWrapperHelper.instance.dispose(m_rightBottomGo, false, destroy, true);
            m_rightBottomGo = null;
        }
    }
}
