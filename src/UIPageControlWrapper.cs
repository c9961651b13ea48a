/*
 * Drives a page selector made of a left button, a page label and a right button placed in a row. A
 * click on either button moves the current page by one through turnPageTo, which clamps the page
 * to the min/max range and passes it to setCurrentPage. setCurrentPage enables or disables the
 * buttons at the range ends, stores the page, redraws the label and, when asked, tells every
 * registered listener. onInitWrapper sets the page to the minimum without notifying anyone, and
 * onInitWrapperEvent hooks up the button clicks, so both buttons must exist by then, whether
 * assigned in the inspector or created by initLeftButton and initRightButton.
 */
using System;
using UnityEngine;

/// <summary>
/// NGUI控件：页数控件包装
/// </summary>
public class UIPageControlWrapper : UIPureEventWrapper<IUIPageControlWrapperEventListener>
{
	/// <summary>
	/// Chooses how updatePageLabel writes the label. Custom has no branch there, so the label text
	/// is left to the caller.
	/// </summary>
	public enum LabelStyle
	{
		CurrentPage = 0,
		FullPage = 1,
		Format = 2,
		Custom = 3,
	}

	#region Inspector Variable

	[SerializeField]private UIImageButtonWrapper m_leftButton = null;
	[SerializeField]private UIImageButtonWrapper m_rightButton = null;
	[SerializeField]private UIBackgroundLabelWrapper m_pageLabel = null;
	[SerializeField]private LabelStyle m_labelStyle = LabelStyle.CurrentPage;
	[SerializeField]private string m_labelFormat = string.Empty;
	
	[SerializeField]private int m_gap = 0;
	[SerializeField]private int m_minPage = 0;
	/// <summary>
	/// The inclusive page range. turnPageTo, forceTurnPageTo and setCurrentPage compare against it,
	/// but the setters below do not re-clamp the current page.
	/// </summary>
	[SerializeField]private int m_maxPage = 0;

	#endregion

    #region working

    private int m_currentPage = 0;

    /// <summary>
    /// When true, setCurrentPage leaves the arrow buttons' enabled state as it is.
    /// </summary>
    public bool m_isLoopPage = false;  //是否是无限轮播（标识是蜂窝轮播，不通过左右箭头）

    #endregion
    
    protected override void onInit()
    {
        base.onInit();
	}

	public UIImageButtonWrapper getLeftBtn()
    {
		return m_leftButton;
	}
	
	public UIImageButtonWrapper getRightBtn()
    {
		return m_rightButton;
	}
	
	public UIBackgroundLabelWrapper getPageLabel()
    {
		return m_pageLabel;
	}
	
	/// <summary>
	/// A non-null argument replaces the stored button. With null, an existing button is kept, and a
	/// new child button named LeftButton is created only if none exists yet. initRightButton and
	/// initPageLabel follow the same rule.
	/// </summary>
	public void initLeftButton(UIImageButtonWrapper button)
    {
		if(button != null)
        {
            m_leftButton = button;
        }
        if(m_leftButton == null)
        {
            m_leftButton = UIWrapperCreator.instance.createUIImageButtonWrapper(gameObject, null, string.Empty, string.Empty, string.Empty, UIBasicSprite.Type.Simple, 1, 0, 0);
            m_leftButton.name = "LeftButton";
        }
	}
    public int getMaxPage()
    {
        return m_maxPage;
    }
    public int getMinPage()
    {
        return m_minPage;
    }
    public int getCurPage()
    {
        return m_currentPage;
    }

	public void initRightButton(UIImageButtonWrapper button)
    {
		if(button != null)
        {
            m_rightButton = button;
        }
        if(m_rightButton == null)
        {
            m_rightButton = UIWrapperCreator.instance.createUIImageButtonWrapper(gameObject, null, string.Empty, string.Empty, string.Empty, UIBasicSprite.Type.Simple, 1, 0, 0);
            m_rightButton.name = "RightButton";
        }
	}
	
	public void initPageLabel(UIBackgroundLabelWrapper label)
    {
		if(label != null)
        {
            m_pageLabel = label;
        }
        if(m_pageLabel == null)
		{
			// The fallback label is centred, with size-12 white text on a sliced background.
			m_pageLabel = UIWrapperCreator.instance.createUILabelWrapperWithBackground(gameObject, string.Empty, null, 12, Color.white, UIWidget.Pivot.Center, UIWidget.Pivot.Center, null, string.Empty, UIBasicSprite.Type.Sliced, UIWidget.Pivot.TopLeft, 0, 0, 0, 0, 0);
        }
	}

    /// <summary>
    /// Sets the page to m_minPage without notifying anyone. It is forced because m_currentPage
    /// starts at 0, so a minimum of 0 would otherwise hit the unchanged-page return and skip the
    /// first label write.
    /// </summary>
    protected override void onInitWrapper()
    {
        base.onInitWrapper();
        //初始化当前页
        setCurrentPage(m_minPage, false, true);
    }
    protected override void onInitWrapperEvent()
    {
        base.onInitWrapperEvent();
        // Both buttons are used without a null check here, so they must be assigned before event
        // init runs.
        m_leftButton.addClickCallback(onLeftButtonClick);
        m_rightButton.addClickCallback(onRightButtonClick);
    }

    #region Public APIs

    public override UIWidget.Pivot pivot
    {
        get { return base.pivot; }
        set
        {
            if (base.pivot == value)
                return;

            base.pivot = value;
            setChange();
        }
    }
    
	public LabelStyle labelStyle
	{
		get { return m_labelStyle;}
		set{
			if(m_labelStyle == value)
				return;
			m_labelStyle = value;
			updatePageLabel();
		}
	}
	public string labelFormat
	{
		get { return m_labelFormat;}
		set{
			if(m_labelFormat == value)
				return;
			m_labelFormat = value;
			// Only the Format style reads m_labelFormat, so other styles need no redraw when it
			// changes.
			if(m_labelStyle == LabelStyle.Format)
			{
				updatePageLabel();
			}
		}
	}
    public int gap
    {
        get { return m_gap; }
        set
        {
            if (m_gap == value)
                return;

            m_gap = value;
            setChange();
        }
    }

    #endregion

	protected override void updateInner()
	{
		base.updateInner();

        // Only the left button is placed by pivot inside this control's size. The label and right
        // button then follow it along x. For example, left x 0 and width 40 with gap 10 and label
        // width 60 put the label at 50 and the right button at 120.
        UIWrapperLayout.instance.sort(m_leftButton, m_uiPivot, 0f, 0f, width, height);

        // Vertical centring here uses height.
        m_leftButton.y = height * 0.5f + m_leftButton.height * 0.5f;
        m_pageLabel.x = m_leftButton.x + m_leftButton.width + m_gap;
        m_pageLabel.y = height * 0.5f + m_pageLabel.height * 0.5f;
        m_rightButton.x = m_pageLabel.x + m_pageLabel.width + m_gap;
        m_rightButton.y = height * 0.5f + m_rightButton.height * 0.5f;
    }

	public void setMinPage(int page)
	{
		m_minPage = page;
	}
	public void setMaxPage(int page)
	{
		m_maxPage = page;
	}
	
	/// <summary>
	/// Clamps into the range, then applies without forcing. With min 1 and max 5, page 0 becomes 1,
	/// and if 1 is already current, only the button states are refreshed.
	/// </summary>
	protected void turnPageTo(int page, bool noti)
	{
		if(page < m_minPage)
		{
			page = m_minPage;
		}
		else if(page > m_maxPage)
		{
			page = m_maxPage;
		}
		setCurrentPage(page, noti, false);
	}
	/// <summary>
	/// Clamps like turnPageTo but forces the update, so the label is rewritten and, when noti is
	/// set, listeners are told even if the page did not change.
	/// </summary>
	public void forceTurnPageTo(int page, bool noti)
	{
		if(page < m_minPage)
		{
			page = m_minPage;
		}
		else if(page > m_maxPage)
		{
			page = m_maxPage;
		}
		setCurrentPage(page, noti, true);
	}
	
	/// <summary>
	/// Button states are set before the unchanged-page check, so they match the requested page even
	/// when the method returns early. With min 1 and max 5, page 1 disables left and enables right;
	/// when min equals max, both are disabled.
	/// </summary>
	protected void setCurrentPage(int page, bool noti, bool forced = false)
	{
		if(!m_isLoopPage)
		{
			if(page == m_minPage)
			{
				m_leftButton.isEnabled = false;
			}
			else
			{
				m_leftButton.isEnabled = true;
			}
			if(page == m_maxPage)
			{
				m_rightButton.isEnabled = false;
			}
			else
			{
				m_rightButton.isEnabled = true;
			}
		}

		if(!forced)
        {
            if (m_currentPage == page)
            {
                return;
            }
		}
		
		// The label is redrawn before listeners run, so they see the updated text.
		m_currentPage = page;
		updatePageLabel();
		
		if(noti == true)
        {
            iterateListener<int>(processPageChange, m_currentPage);
        }
	}

	/// <summary>
	/// Writes the label from the current style and does nothing without a label. FullPage with page
	/// 3 and max 10 gives "3/10". Format passes the current page as {0} and the max as {1}, and an
	/// empty format clears the text.
	/// </summary>
	protected void updatePageLabel()
	{
		if(m_pageLabel == null)
        {
            return;
        }
		switch (m_labelStyle)
		{
		case LabelStyle.CurrentPage:
			m_pageLabel.setText(m_currentPage.ToString());
			break;
		case LabelStyle.FullPage:
			m_pageLabel.setText(string.Format("{0}/{1}", m_currentPage.ToString(), m_maxPage.ToString()));
			break;
		case LabelStyle.Format:
			if(string.IsNullOrEmpty(m_labelFormat))
				m_pageLabel.clearText();
			else
				m_pageLabel.setText(string.Format(m_labelFormat, m_currentPage.ToString(), m_maxPage.ToString()));
			break;
			
		default:
			break;
		}
	}

    /// <summary>
    /// Steps one page and relies on turnPageTo to clamp. At max 5, the right button asks for 6,
    /// which clamps to 5, so nothing changes and nobody is notified.
    /// </summary>
    protected void onLeftButtonClick()
	{
		turnPageTo(m_currentPage - 1, true);
	}
	protected void onRightButtonClick()
	{
		turnPageTo(m_currentPage + 1, true);
	}

	#region notify
	
    protected void processPageChange(IUIPageControlWrapperEventListener listener, int currentPage)
	{
        if (listener != null)
        {
            listener.onUIPageControlWrapperPageChange(this, currentPage);
        }
	}
	
	#endregion
	
	/// <summary>
	/// Disposes the two buttons and the label and clears the references, so layout and paging
	/// cannot run afterwards.
	/// </summary>
	protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

		UIWrapperHelper.instance.dispose(m_leftButton, false, destroy, true);
        m_leftButton = null;

		UIWrapperHelper.instance.dispose(m_rightButton, false, destroy, true);
		m_rightButton = null;
		
		UIWrapperHelper.instance.dispose(m_pageLabel, false, destroy, true);
        m_pageLabel = null;
    }
}
