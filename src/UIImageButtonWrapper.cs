/*
 * Turns a sprite into a clickable button whose image and label colours follow the button state.
 * onInit finds a child sprite wrapper or creates one, takes a one-time snapshot of the image
 * label's colours, and sizes the box collider from the sprite plus the response size. The same
 * collider sizing repeats when the size is recalculated or the width or height changes.
 * onStateChange swaps the sprite name and tint and recolours the label and icon. The click, press
 * and double-click overrides run the base handling first and then reach listeners through
 * iterateListener, and onDispose releases the child wrappers before the base.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("TrueUI/UI/UIImageButtonWrapper")]
public class UIImageButtonWrapper : UIAbstractButtonWrapper<IUIButtonWrapperEventListener>, IUIEventWrapper<IUIButtonWrapperEventListener>, IDispose, IUICollideWrapper, IUIParamWrapper, IUIWrapper, IUIButtonWrapper
{


	#region fields

	/// <summary>
	/// The image the button shows. onInit fills it if it is left empty, and most sprite, size and
	/// collider members here return early or fall back when it is null.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	protected UISpriteWrapper m_sprite;

	/// <summary>
	/// Sprite name shown in the Normal and Hover states and, tinted gray, in Disabled. When it is
	/// empty, onValidateWrapper fills it from the sprite's current name.
	/// </summary>
	[SerializeField, HideInInspector]
	string m_normalSprite;

	[SerializeField, HideInInspector]
	string m_pressedSprite;

	[HideInInspector, SerializeField]
	string m_disabledSprite;

	/// <summary>
	/// When set, setSprite calls MakePixelPerfect after each sprite swap.
	/// </summary>
	[HideInInspector]
	public bool needPixelSnap;

	public UILabelWrapper m_imageLabel;

	public UISpriteWrapper m_btnIconSP;

	public int m_systemid;

	/// <summary>
	/// Enabled label colours. When m_imageLabel exists, cacheLabelColors overwrites them once from
	/// that label, so inspector values for these fields are replaced.
	/// </summary>
	public Color32 m_imageLabelColor;

	public Color32 m_imageLabelEffectColor;

	public Color32 m_imageLabelShadowColor;

	public Color32 m_imageLabelDisabledColor;

	public Color32 m_imageLabelDisabledEffectColor;

	public UIWrapper m_userWrapper;

	public UISpriteWrapper m_noticeSP;

	public UIMovieClipWrapper m_movieClip;

	public UILabelWrapper m_userLabel;

	public UILabelWrapper m_userLabel2;

	private Color m_spriteNormalColor = Color.white;

	/// <summary>
	/// Disabled tint that halves red, green and blue. Its alpha is ignored because setSprite keeps
	/// the sprite's own alpha.
	/// </summary>
	private Color m_spriteGrayColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	/// <summary>
	/// Guard so that cacheLabelColors takes its snapshot only once per instance.
	/// </summary>
	private bool m_cacheLabelColor;

	#endregion

	#region inner

	protected override void onInit()
	{
		base.onInit();
		// An existing child sprite is reused as it is; only a newly created one is named and made
		// mainTarget.
		if (m_sprite == null)
		{
			m_sprite = this.GetComponentInChildren<UISpriteWrapper>();
		}
		if (m_sprite == null)
		{
			m_sprite = UIWrapperCreator.instance.createUISpriteWrapper(this.gameObject, UIBasicSprite.Type.Simple, null, string.Empty, 
			                                                           true, UIWidget.Pivot.TopLeft, 0, 0, 0);
			m_sprite.name = "Image";
			this.mainTarget = m_sprite.gameObject;
		}
		this.cacheLabelColors();
		// A zero response size leaves the collider untouched here. Example: sprite 100x40 at x 10,
		// response size (120, 0) and response offset (-10, 5) give x 0, the sprite's own y, extra
		// width 20 and extra height 0. Each axis applies its offset and growth only when its
		// response size is positive.
		if (!m_responseSize.Equals(Vector2.zero))
		{
			this.setBoxColliderSize(m_sprite.pivot, m_sprite.width, m_sprite.height, 
			  m_responseSize.x>0  ? m_sprite.x + m_responseOffset.x : m_sprite.x,
			  m_responseSize.y>0  ? m_sprite.y + m_responseOffset.y : m_sprite.y,
			  m_responseSize.x>0 ? (int)(m_responseSize.x - m_sprite.width) : 0,
			  m_responseSize.y>0 ? (int)(m_responseSize.y - m_sprite.height) : 0);
		}
	}

	/// <summary>
	/// Copies the label's colour, effect colour and shadow colour as the enabled set and fills the
	/// disabled set with fixed greys. After the first call it returns at once, and it marks itself
	/// done even when there is no m_imageLabel.
	/// </summary>
	protected void cacheLabelColors()
	{
		if (m_cacheLabelColor)
		{
			return;
		}
		m_cacheLabelColor = true;
		if (m_imageLabel != null)
		{
			m_imageLabelColor = m_imageLabel.color;
			m_imageLabelDisabledColor = new Color32(199, 197, 197, 255);
			m_imageLabelDisabledEffectColor = new Color32(82, 82, 82, 255);
			m_imageLabelEffectColor = m_imageLabel.effectColor;
			m_imageLabelShadowColor = m_imageLabel.shadowColor;
		}
	}

	#endregion

	#region public

	/// <summary>
	/// Assigning a different non-null sprite also makes its GameObject the mainTarget; assigning
	/// null clears the field but leaves mainTarget as it was.
	/// </summary>
	public UISpriteWrapper sprite
	{
		get
		{
			return m_sprite;
		}
		set
		{
			if (m_sprite == value)
			{
				return;
			}
			m_sprite = value;
			if (m_sprite != null) this.mainTarget = m_sprite.gameObject;
		}
	}

	public UIBasicSprite.Type spriteType
	{
		get
		{
			if (m_sprite != null)
			{
				return m_sprite.type;
			}
			return UIBasicSprite.Type.Simple;
		}
		set
		{
			if (m_sprite == null)
			{
				return;
			}
			m_sprite.type = value;
		}
	}

	public UIAtlas atlas
	{
		get
		{
			if (m_sprite != null)
			{
				return m_sprite.atlas;
			}
			return null;
		}
		set
		{
			if (m_sprite == null)
			{
				return;
			}
			m_sprite.atlas = value;
		}
	}

	/// <summary>
	/// The new name is applied at once only while the state is Normal. In any other state it
	/// appears at the next state change that uses it.
	/// </summary>
	public string normalSprite
	{
		get
		{
			return m_normalSprite;
		}
		set
		{
			if (m_normalSprite == value)
			{
				return;
			}
			m_normalSprite = value;
			if (this.state == UIButtonColor.State.Normal)
			{
				this.setSprite(m_normalSprite, m_spriteNormalColor);
			}
		}
	}

	public string pressedSprite
	{
		get
		{
			return m_pressedSprite;
		}
		set
		{
			if (m_pressedSprite == value)
			{
				return;
			}
			m_pressedSprite = value;
			if (this.state == UIButtonColor.State.Pressed)
			{
				this.setSprite(m_pressedSprite, m_spriteNormalColor);
			}
		}
	}

	public string disabledSprite
	{
		get
		{
			return m_disabledSprite;
		}
		set
		{
			if (m_disabledSprite == value)
			{
				return;
			}
			m_disabledSprite = value;
		}
	}

	/// <summary>
	/// Returns the sprite's pivot. The setter ignores its value, so pivot changes have to go
	/// through the sprite itself.
	/// </summary>
	public override UIWidget.Pivot pivot
	{
		get
		{
			if (m_sprite != null)
			{
				return m_sprite.pivot;
			}
			return base.pivot;
		}
		set
		{
		}
	}

	/// <summary>
	/// Copies the sprite size into the wrapper and resizes the collider every time, even when the
	/// response size is zero, unlike onInit.
	/// </summary>
	protected override void calculateSizeInner()
	{
		if (m_sprite == null)
		{
			return;
		}
		m_width = m_sprite.width;
		m_height = m_sprite.height;
		this.setBoxColliderSize(m_sprite.pivot, m_sprite.width, m_sprite.height, 
		  m_responseSize.x>0  ? m_sprite.x + m_responseOffset.x : m_sprite.x,
		  m_responseSize.y>0  ? m_sprite.y + m_responseOffset.y : m_sprite.y,
		  m_responseSize.x>0 ? (int)(m_responseSize.x - m_sprite.width) : 0,
		  m_responseSize.y>0 ? (int)(m_responseSize.y - m_sprite.height) : 0);
	}

	/// <summary>
	/// Resizes the sprite first, so the collider sizing that follows reads the new width and
	/// measures the extra width against it.
	/// </summary>
	protected override void onWidthChange(int value)
	{
		if (m_sprite == null)
		{
			return;
		}
		m_sprite.width = value;
		this.setBoxColliderSize(m_sprite.pivot, m_sprite.width, m_sprite.height, 
		  m_responseSize.x>0  ? m_sprite.x + m_responseOffset.x : m_sprite.x,
		  m_responseSize.y>0  ? m_sprite.y + m_responseOffset.y : m_sprite.y,
		  m_responseSize.x>0 ? (int)(m_responseSize.x - m_sprite.width) : 0,
		  m_responseSize.y>0 ? (int)(m_responseSize.y - m_sprite.height) : 0);
	}

	protected override void onHeightChange(int value)
	{
		if (m_sprite == null)
		{
			return;
		}
		m_sprite.height = value;
		this.setBoxColliderSize(m_sprite.pivot, m_sprite.width, m_sprite.height, 
		  m_responseSize.x>0  ? m_sprite.x + m_responseOffset.x : m_sprite.x,
		  m_responseSize.y>0  ? m_sprite.y + m_responseOffset.y : m_sprite.y,
		  m_responseSize.x>0 ? (int)(m_responseSize.x - m_sprite.width) : 0,
		  m_responseSize.y>0 ? (int)(m_responseSize.y - m_sprite.height) : 0);
	}

	/// <summary>
	/// Empty sprite names default to the sprite's current name, so later state switches keep the
	/// shown image rather than trying an empty name.
	/// </summary>
	protected override void onValidateWrapper()
	{
		base.onValidateWrapper();
		if (m_sprite != null)
		{
			if (string.IsNullOrEmpty(m_normalSprite))
			{
				m_normalSprite = m_sprite.spriteName;
			}
			if (string.IsNullOrEmpty(m_pressedSprite))
			{
				m_pressedSprite = m_sprite.spriteName;
			}
			if (string.IsNullOrEmpty(m_disabledSprite))
			{
				m_disabledSprite = m_sprite.spriteName;
			}
		}
	}

	/// <summary>
	/// Lets code trigger the same click path as user input, listeners included; playAudio is passed
	/// through to the base handler.
	/// </summary>
	public void notifyClickButton(bool playAudio = true)
	{
		this.onButtonClick(playAudio);
	}

	/// <summary>
	/// Sends only the pressed=true notice; no release notice follows from here.
	/// </summary>
	public void notifyPressButton()
	{
		this.onButtonPress(true);
	}

	public void notifyDoubleClickButton()
	{
		this.onButtonDoubleClick();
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
	/// Does nothing when there is no sprite, no atlas, or no sprite of that name in the atlas, so a
	/// bad name keeps the old image and colour. Only red, green and blue come from col; the sprite
	/// keeps its alpha, so fades are preserved.
	/// </summary>
	protected void setSprite(string sprite, Color col)
	{
		if (m_sprite == null)
		{
			return;
		}
		if (m_sprite.atlas == null || m_sprite.atlas.GetSprite(sprite) == null)
		{
			return;
		}
		m_sprite.spriteName = sprite;
		col.a = m_sprite.color.a;
		m_sprite.color = col;
		if (this.needPixelSnap)
		{
			m_sprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Keeps the label's alpha as setSprite does for the sprite; the effect and shadow colours are
	/// replaced whole.
	/// </summary>
	protected void setImageLabelColor(Color color, Color effectColor, Color shadowColor)
	{
		if (m_imageLabel == null)
		{
			return;
		}
		color.a = m_imageLabel.color.a;
		m_imageLabel.color = color;
		m_imageLabel.effectColor = effectColor;
		m_imageLabel.shadowColor = shadowColor;
	}

	/// <summary>
	/// Normal and Hover look the same, and Pressed differs only by sprite name. In each case the
	/// icon copies the main sprite's colour after setSprite, so it takes the same tint.
	/// </summary>
	protected override void onStateChange(UIButtonColor.State state)
	{
		base.onStateChange(state);
		switch (state)
		{
		case UIButtonColor.State.Normal:
			this.setSprite(m_normalSprite, m_spriteNormalColor);
			this.setImageLabelColor(m_imageLabelColor, m_imageLabelEffectColor, m_imageLabelShadowColor);
			if (m_btnIconSP != null)
			{
				m_btnIconSP.color = m_sprite.color;
			}
			break;
		case UIButtonColor.State.Hover:
			this.setSprite(m_normalSprite, m_spriteNormalColor);
			this.setImageLabelColor(m_imageLabelColor, m_imageLabelEffectColor, m_imageLabelShadowColor);
			if (m_btnIconSP != null)
			{
				m_btnIconSP.color = m_sprite.color;
			}
			break;
		case UIButtonColor.State.Pressed:
			this.setSprite(m_pressedSprite, m_spriteNormalColor);
			this.setImageLabelColor(m_imageLabelColor, m_imageLabelEffectColor, m_imageLabelShadowColor);
			if (m_btnIconSP != null)
			{
				m_btnIconSP.color = m_sprite.color;
			}
			break;
		case UIButtonColor.State.Disabled:
			// Snapshots the enabled label colours before they are overwritten, so a later Normal
			// or Hover state can restore them.
			this.cacheLabelColors();
			this.setSprite(m_normalSprite, m_spriteGrayColor);
			this.setImageLabelColor(m_imageLabelDisabledColor, m_imageLabelDisabledEffectColor, m_imageLabelDisabledEffectColor);
			if (m_btnIconSP != null)
			{
				m_btnIconSP.color = m_sprite.color;
			}
			break;
		}
	}

	/// <summary>
	/// Reports the normal sprite name as the button resource.
	/// </summary>
	protected override string getButtonRes()
	{
		return this.normalSprite;
	}

	/// <summary>
	/// Each child wrapper is disposed with the caller's destroy flag and its field is cleared
	/// before the base runs.
	/// </summary>
	protected override void onDispose(bool destroy)
	{
		UIWrapperHelper.instance.dispose(m_sprite, false, destroy, true);
		this.m_sprite = null;
		UIWrapperHelper.instance.dispose(m_btnIconSP, false, destroy, true);
		this.m_btnIconSP = null;
		UIWrapperHelper.instance.dispose(m_imageLabel, false, destroy, true);
		this.m_imageLabel = null;
		UIWrapperHelper.instance.dispose(m_movieClip, false, destroy, true);
		this.m_movieClip = null;
		UIWrapperHelper.instance.dispose(m_noticeSP, false, destroy, true);
		this.m_noticeSP = null;
		UIWrapperHelper.instance.dispose(m_userLabel, false, destroy, true);
		this.m_userLabel = null;
		UIWrapperHelper.instance.dispose(m_userLabel2, false, destroy, true);
		this.m_userLabel2 = null;
		UIWrapperHelper.instance.dispose(m_userWrapper, false, destroy, true);
		this.m_userWrapper = null;
		base.onDispose(destroy);
	}

	#endregion

	#region IUIButtonWrapper implementation

	/// <summary>
	/// The explicit interface members below only forward to the inherited members of the same name.
	/// </summary>
	UIButtonColor.State IUIButtonWrapper.state
	{
		get
		{
			return state;
		}
	}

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
