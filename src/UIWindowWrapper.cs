/*
 * Wraps a window panel whose size comes from its background sprite, with optional title text, a
 * close button and a help button. onInit sets the panel depth and lets the title sprite stretch
 * horizontally. onInitWrapperEvent hooks up the close and help buttons so their clicks reach every
 * registered listener; a help click also opens a help window chosen by the button's key. Changing
 * the pivot moves the background back to the origin and shifts the other children by the same
 * amount, so they keep their position relative to the background.
 */
using System;
using UnityEngine;
/// <summary>
/// NGUI控件：窗口面板包装: 可拖拽
/// </summary>
public class UIWindowWrapper : UIEventWrapper<IUIWindowWrapperEventListener>
{
	#region Inspector Variable

    [SerializeField]private UISpriteWrapper m_background = null;
    [SerializeField]private UISpriteWrapper m_titleSp = null;
    [SerializeField]private UILabelWrapper m_titleStr = null;

	[SerializeField]private UIPanel m_uiPanel = null;

    [SerializeField]private UIImageButtonWrapper m_closeButton = null;
	[SerializeField]private UIImageButtonWrapper m_helpButton = null;
	
	#endregion

	#region working

	public string audioId_open = string.Empty;
	public string audioId_close = string.Empty;
	public int audioId_bgm = 0;

	#endregion

    #region Init

    protected override void onInit()
	{
		base.onInit();

		//实始化底层承载边线的面板
		if(m_uiPanel == null)
		{
            // Only a UIPanel on this same GameObject is picked up, and the depth is applied only
            // if one exists.
            m_uiPanel = gameObject.GetComponent<UIPanel>();
		}
        if(m_uiPanel != null)
        {
            m_uiPanel.localDepth = globalDepth;
        }

        if (m_titleSp != null)
        {
            m_titleSp.enableFullScreenExtend = true;
            m_titleSp.fullScreenExtendDirection = UIWrapper.UILayout.Horizon;
            // Lets the title sprite extend horizontally on wide screens, with a padding of 70.
            m_titleSp.fullScreenExtendPadding = 70f;
        }
	}

    protected override void onInitWrapperEvent()
    {
        base.onInitWrapperEvent();

        if (m_closeButton != null)
        {
            m_closeButton.addClickCallback(onWindowClose);
            // A close button left at type None becomes Close, while an explicitly set type is
            // kept.
            if (m_closeButton.buttonType == UIButtonWrapperDefine.ButtonType.None)
            {
                m_closeButton.buttonType = UIButtonWrapperDefine.ButtonType.Close;
            }
        }
        if (m_helpButton != null)
        {
            m_helpButton.isCollideEnabled = false;
            m_helpButton.enableDefaultScale = false;
            m_helpButton.addClickCallback(onWindowHelp);
        }
    }

    #endregion

    #region Public APIs

    protected override bool checkNullBoxCollider
    {
        get { return false; }
    }

    /// <summary>
    /// Reads and writes go to the background, and setting resizes the box collider to the
    /// background's pivot, size and position. Without a background, the setter does nothing while
    /// the getter falls back to base.width; height follows the same rule.
    /// </summary>
    public override int width
    {
        get
        {
            if (m_background != null)
            {
                return m_background.width;
            }
            return base.width;
        }
        set
        {
            if (m_background != null)
            {
                m_background.width = value;
                setBoxColliderSize(m_background.pivot, m_background.width, m_background.height, m_background.x, m_background.y);
            }
        }
    }

    public override int height
    {
        get
        {
            if (m_background != null)
            {
                return m_background.height;
            }
            return base.height;
        }
        set
        {
            if (m_background != null)
            {
                m_background.height = value;
                setBoxColliderSize(m_background.pivot, m_background.width, m_background.height, m_background.x, m_background.y);
            }
        }
    }

    public UISpriteWrapper background
    {
        get { return m_background; }
    }

    /// <summary>
    /// -1 leaves the title as it is. A positive id loads language text, and 0 or any other negative
    /// value clears it. For example, setTitle(0) empties the title.
    /// </summary>
    public void setTitle(int lanId)
    {
        if (lanId == -1)
        {
            return;
        }
        if (m_titleStr == null)
        {
            return;
        }
		if(lanId > 0)
		{
			m_titleStr.setText(TrueUIControllerCenter.instance.getLanguageText( lanId));
		}
		else
		{
			m_titleStr.clearText();
		}
    }
    
	/// <summary>
	/// Uses the same -1, positive and other-value rule as setTitle. The id is stored as buttonKey
	/// even when it is not positive, and onWindowHelp later passes that key to openWindowHelp. Both
	/// the help button and its label must exist.
	/// </summary>
	public void setHelp(int helpId)
	{
		if (helpId == -1)
		{
			return;
		}
		if (m_helpButton == null)
		{
			return;
		}
		if (m_helpButton.m_imageLabel == null)
		{
			return;
		}
		m_helpButton.buttonKey = helpId.ToString();
		if(helpId > 0)
		{
			m_helpButton.m_imageLabel.setText(TrueUIControllerCenter.instance.getLanguageHelpSimpleText(helpId));
		}
		else
		{
			m_helpButton.m_imageLabel.clearText();
		}	
	}
	protected virtual void onWindowClose()
	{
		iterateListener(processWindowClose);
	}
	/// <summary>
	/// Runs only through the click callback set in onInitWrapperEvent, which is added only when a
	/// help button exists.
	/// </summary>
	protected virtual void onWindowHelp()
	{
		string helpID = m_helpButton.buttonKey;
		TrueUIControllerCenter.instance.openWindowHelp(helpID);
		iterateListener(processWindowHelp);
	}

	#endregion

    /// <summary>
    /// After the pivot change, the background is moved to the origin. Every other direct child is
    /// shifted back by the background's old position, and so are the children of the background's
    /// parent when that parent is a direct child. For example, a background that was at (-100, 50)
    /// moves a child at (0, 0) to (100, -50).
    /// </summary>
    protected override void onPivotChange(UIWidget.Pivot value)
    {
        base.onPivotChange(value);

        //中心有可能随容器变化，change为预留
        if (m_background == null)
        {
            return;
        }

        m_background.pivot = value;
        Vector3 temp = m_background.transform.localPosition;
        m_background.transform.localPosition = Vector3.zero;

        int length = transform.childCount;
        Transform childTrs = null;
        Transform innerChildTrs = null;
        int i = 0, j = 0;
        int innerLength = 0;
        for (i = 0; i < length; i++)
        {
            childTrs = transform.GetChild(i);
            if (childTrs.Equals(m_background.transform))
            {
                continue;
            }

            // Covers a background that sits one level down inside a child container; its siblings
            // get the same shift.
            if (childTrs.Equals(m_background.transform.parent))
            {
                innerLength = childTrs.childCount;
                for (j = 0; j < innerLength; j++)
                {
                    innerChildTrs = childTrs.GetChild(j);
                    if (innerChildTrs.Equals(m_background.transform))
                    {
                        continue;
                    }
                    innerChildTrs.transform.localPosition -= temp;
                }
                continue;
            }
            
            childTrs.transform.localPosition -= temp;
        }
    }

    #region notify

    protected void processWindowClose(IUIWindowWrapperEventListener listener)
    {
        if (listener != null)
        {
            listener.onUIWindowWrapperCloseClick(this);
        }
    }
    protected void processWindowHelp(IUIWindowWrapperEventListener listener)
	{
        if (listener != null)
        {
            listener.onUIWindowWrapperHelpClick(this);
        }
    }

    #endregion

	/// <summary>
	/// Disposes the buttons and sprites. The panel is only dereferenced, not disposed.
	/// </summary>
	protected override void onDispose(bool destroy)
    {
		UIWrapperHelper.instance.dispose(m_closeButton, false, destroy, true);
        m_closeButton = null;

		UIWrapperHelper.instance.dispose(m_helpButton, false, destroy, true);
        m_helpButton = null;
		
		UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
        m_background = null;
		
		UIWrapperHelper.instance.dispose(m_titleSp, false, destroy, true);
        m_titleSp = null;
		
		UIWrapperHelper.instance.dispose(m_titleStr, false, destroy, true);
        m_titleStr = null;

        m_uiPanel = null;

		base.onDispose(destroy);
    }
}
