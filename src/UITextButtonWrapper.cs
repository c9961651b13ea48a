/*
 * Turns a text label into a clickable button. onInit creates a centred, freely resizing label when
 * none is assigned and, when the response size is non-zero, sizes the collider from it. Pivot,
 * width and height are read from the label and their setters ignore values, so the button's size
 * follows the text. The text, font and colour members pass straight to m_label and need it set.
 * Click, press and double-click run the base handling and then reach listeners through
 * iterateListener, and onDispose releases the label before the base.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("TrueUI/UI/UITextButtonWrapper")]
public class UITextButtonWrapper : UIAbstractButtonWrapper<IUIButtonWrapperEventListener>, IUIEventWrapper<IUIButtonWrapperEventListener>, IDispose, IUICollideWrapper, IUIParamWrapper, IUIWrapper, IUIButtonWrapper
{

	#region fields

	/// <summary>
	/// The label the button shows. onInit creates it when empty, and most members here read it
	/// without a null check.
	/// </summary>
	[SerializeField]
	UILabelWrapper m_label;

	#endregion

	protected override void onInit()
	{
		base.onInit();
		// Only a newly created label is made mainTarget; an assigned one is not made mainTarget
		// here.
		if (m_label == null)
		{
			m_label = UIWrapperCreator.instance.createUILabelWrapper(this.gameObject, string.Empty, null, 0, Color.white,
				NGUIText.Alignment.Automatic, UILabel.Overflow.ResizeFreely, UIWidget.Pivot.Center, 0, 0, 0);
			m_label.name = "Label";
			this.mainTarget = m_label.gameObject;
		}
		// Same collider sizing as the image button, but measured from the label. Example: a label
		// 80 wide at x 0 with response size (100, 0) and offset (-10, 0) gives x -10 and a
		// collider 20 wider, with the height unchanged.
		if (!m_responseSize.Equals(Vector2.zero))
		{
			this.setBoxColliderSize(m_label.pivot, m_label.width, m_label.height, 
	  			m_responseSize.x>0  ? m_label.x + m_responseOffset.x : m_label.x,
	 	 		m_responseSize.y>0  ? m_label.y + m_responseOffset.y : m_label.y,
	 			m_responseSize.x>0 ? (int)(m_responseSize.x - m_label.width) : 0,
	 			m_responseSize.y>0 ? (int)(m_responseSize.y - m_label.height) : 0);
		}
	}

	#region public

	/// <summary>
	/// A different non-null label also becomes mainTarget; assigning null leaves mainTarget as it
	/// was.
	/// </summary>
	public UILabelWrapper label
	{
		get
		{
			return m_label;
		}
		set
		{
			if (m_label == value)
			{
				return;
			}
			m_label = value;
			if (m_label != null) this.mainTarget = m_label.gameObject;
		}
	}

	public string text
	{
		get
		{
			return m_label.text;
		}
		set
		{
			if (m_label.text == value)
			{
				return;
			}
			m_label.text = value;
		}
	}

	public override UIWidget.Pivot pivot
	{
		get
		{
			 return m_label.pivot;
		}
		set
		{
		}
	}

	/// <summary>
	/// Size comes from the label, which with ResizeFreely overflow is sized by its text; assigning
	/// width or height here has no effect.
	/// </summary>
	public override int width { 
		get
		{
			return m_label.width;
		}
		set
		{
		}
	}
		
	public override int height { 
		get{
			return m_label.height;
		}
		set
		{
		}
	}

	public int fontSize
	{
		get
		{
			return m_label.fontSize;
		}
		set
		{
			m_label.fontSize = value;
		}
	}

	public Color32 fontColor
	{
		get
		{
			return m_label.color;
		}
		set
		{
			m_label.color = value;
		}
	}

	public UILabel.Effect labelEffect
	{
		get
		{
			return m_label.effectStyle;
		}
		set
		{
			m_label.effectStyle = value;
		}
	}

	public Color32 labelEffectColor
	{
		get
		{
			return m_label.effectColor;
		}
		set
		{
			m_label.effectColor = value;
		}
	}

	public Vector2 labelEffectOffset
	{
		get
		{
			return m_label.effectDistance;
		}
		set
		{
			m_label.effectDistance = value;
		}
	}

	public bool labelGradient
	{
		get
		{
			return m_label.applyGradient;
		}
		set
		{
			m_label.applyGradient = value;
		}
	}

	public Color32 labelGradientTop
	{
		get
		{
			return m_label.gradientTop;
		}
		set
		{
			m_label.gradientTop = value;
		}
	}

	public Color32 labelGradientBottom
	{
		get
		{
			return m_label.gradientBottom;
		}
		set
		{
			m_label.gradientBottom = value;
		}
	}

	public void setFont(object font)
	{
		m_label.setFont(font);
	}

	/// <summary>
	/// Lets code fire the same click path as user input, listeners included.
	/// </summary>
	public void notifyClickButton(bool playAudio = true)
	{
		this.onButtonClick(playAudio);
	}

	protected override void onButtonClick(bool playAudio)
	{
		base.onButtonClick(playAudio);
		this.iterateListener(new IteratingListenerDelegate(this.processButtonClick));
	}

	protected override void onButtonDoubleClick()
	{
		base.onButtonDoubleClick();
		this.iterateListener(new IteratingListenerDelegate(this.processButtonDoubleClick));
	}

	protected override void onButtonPress(bool pressed)
	{
		base.onButtonPress(pressed);
		this.iterateListener<bool>(new IteratingListenerDelegate<bool>(this.processButtonPress), pressed);
	}

	protected void processButtonClick(IUIButtonWrapperEventListener listener)
	{
		if (listener != null)
		{
			listener.onUIButtonWrapperClick(this);
		}
	}

	protected void processButtonDoubleClick(IUIButtonWrapperEventListener listener)
	{
		if (listener != null)
		{
			listener.onUIButtonWrapperDoubleClick(this);
		}
	}

	protected void processButtonPress(IUIButtonWrapperEventListener listener, bool pressed)
	{
		if (listener != null)
		{
			listener.onUIButtonWrapperPress(this, pressed);
		}
	}

	/// <summary>
	/// The label is disposed with the caller's destroy flag and cleared before the base runs.
	/// </summary>
	protected override void onDispose(bool destroy)
	{
		UIWrapperHelper.instance.dispose(m_label, false, destroy, true);
		m_label = null;
		base.onDispose(destroy);
	}

	#endregion

	#region IUIButtonWrapper implementation

	UIButtonColor.State IUIButtonWrapper.state
	{
		get
		{
			return state;
		}
	}

	/// <summary>
	/// The explicit interface members below forward to the inherited members of the same name.
	/// </summary>
	string IUIButtonWrapper.buttonKey
	{
		get
		{
			return buttonKey;
		}
		set
		{
			buttonKey = value;
		}
	}

	#endregion

	#region IUIEventWrapper implementation

	bool IUIEventWrapper<IUIButtonWrapperEventListener>.addListener(IUIButtonWrapperEventListener listener)
	{
		return addListener(listener);
	}

	bool IUIEventWrapper<IUIButtonWrapperEventListener>.removeListener(IUIButtonWrapperEventListener listener)
	{
		return removeListener(listener);
	}

	void IUIEventWrapper<IUIButtonWrapperEventListener>.removeAllListeners()
	{
		removeAllListeners();
	}

	List<IUIButtonWrapperEventListener> IUIEventWrapper<IUIButtonWrapperEventListener>.getListners()
	{
		return getListners();
	}

	#endregion

	#region IUICollideWrapper implementation

	bool IUICollideWrapper.isEnabled
	{
		get
		{
			return isEnabled;
		}
		set
		{
			isEnabled = value;
		}
	}

	bool IUICollideWrapper.isCollideEnabled
	{
		get
		{
			return isCollideEnabled;
		}
		set
		{
			isCollideEnabled = value;
		}
	}

	bool IUICollideWrapper.isVisualEnabled
	{
		get
		{
			return isVisualEnabled;
		}
		set
		{
			isVisualEnabled = value;
		}
	}

	#endregion

	#region IUIParamWrapper implementation

	void IUIParamWrapper.setParam(object value)
	{
		setParam(value);
	}

	object IUIParamWrapper.getParam()
	{
		return getParam();
	}

	bool IUIParamWrapper.getParamBool()
	{
		return getParamBool();
	}

	int IUIParamWrapper.getParamInt()
	{
		return getParamInt();
	}

	float IUIParamWrapper.getParamFloat()
	{
		return getParamFloat();
	}

	string IUIParamWrapper.getParamString()
	{
		return getParamString();
	}

	#endregion
}
