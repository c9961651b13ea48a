/*
 * Combines a background sprite and a text label into one widget whose size is the background's
 * size. Initialisation reuses existing sprite and label components or creates them, and width and
 * height changes are forwarded to the background. Each update pixel-snaps the label and places it
 * against the background by the label pivot and padding. Text can optionally resize the background
 * to fit the label plus paddings, clamped up to a minimum size. Most styling properties pass
 * straight through to the background or the label and dereference them directly, so onInit must
 * have run before they are used.
 */
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIBackgroundLabelWrapper")]
public class UIBackgroundLabelWrapper:UIWrapper
{
	//背景
	[SerializeField]
	private UISpriteWrapper m_background;
	//文本
	[SerializeField]
	private UILabelWrapper m_label;
	//文本的偏移量
	[SerializeField]private float m_labelPaddingX = 0;
	[SerializeField]private float m_labelPaddingY = 0;
	//文本锚点
	[SerializeField]private UIWidget.Pivot m_labelPivot  =  UIWidget.Pivot.Center;
	//用于文本自适应背景宽高
	[SerializeField]
	private Vector4 m_labelPaddings = Vector4.zero;
	[SerializeField]
	private Vector2 m_backgroundMinSize = Vector2.zero;
	protected override void onInit()
	{
		base.onInit();
		//初始化背景
		if(null == m_background)
		{
			// A serialized reference wins; otherwise the first matching component on this object
			// or its children is reused, so a prefab that already has a sprite does not get a
			// second one.
			m_background = GetComponentInChildren<UISpriteWrapper>();
		}
		if(null == m_background)
		{
			// The sprite is created only when none was found, which keeps repeated initialisation
			// from stacking duplicate children; it is sliced and pivoted top-left.
			m_background = UIWrapperCreator.instance.createUISpriteWrapper(gameObject,
			                                                               UIBasicSprite.Type.Sliced,
			                                                               null,
			                                                               string.Empty,
			                                                               true,
			                                                               UIWidget.Pivot.TopLeft,
			                                                               0,
			                                                               0,
			                                                               0);
			m_background.name = "Background";
		}
		//初始化标签
		if(null == m_label)
		{
			m_label = GetComponentInChildren<UILabelWrapper>();
		}
		if(null == m_label)
		{
			// The fallback label resizes freely to its text, and setText measures that size when
			// it fits the background.
			m_label = UIWrapperCreator.instance.createUILabelWrapper(gameObject,
			                                                         string.Empty,
			                                                         null,
			                                                         12,
			                                                         Color.white,
			                                                         NGUIText.Alignment.Automatic,
			                                                         UILabel.Overflow.ResizeFreely,
			                                                         UIWidget.Pivot.Center,
			                                                         1,0,0);
			m_label.name = "Label";
		}
	}
	/// <summary>
	/// Only the background is resized; the label keeps its own size and is repositioned against the
	/// background in updateInner.
	/// </summary>
	protected override void onWidthChange (int value)
	{
		if(null != m_background)
		{
			m_background.width = value;
		}
	}
	protected override void onHeightChange (int value)
	{
		if(null != m_background)
		{
			m_background.height = value;
		}
	}
	public UISpriteWrapper bgsp
	{
		get
		{
			return m_background;
		}
	}
	public UILabelWrapper label
	{
		get
		{
			return m_label;
		}
	}
	public UIWidget.Pivot labelPivot
	{
		get
		{
			return m_labelPivot;
		}
		set
		{
			// Equal values return early so setChange is not triggered when nothing changed.
			if(m_labelPivot == value)	return;
			m_labelPivot = value;
			setChange();
		}
	}
	public UIWidget.Pivot textPivot
	{
		get
		{
			return m_label.pivot;
		}
		set
		{
			m_label.pivot = value;
		}
	}
	public UIAtlas atlas
	{
		get
		{
			return m_background.atlas;
		}
		set
		{
			m_background.atlas = value;
		}
	}
	public string backgroundSprite
	{
		get
		{
			return m_background.spriteName;
		}
		set
		{
			m_background.spriteName = value;
		}
	}
	public UIBasicSprite.Type backgroundSpriteType
	{
		get
		{
			return m_background.type;
		}
		set
		{
			m_background.type = value;
		}
	}
	public UIWidget.Pivot backgroundPivot
	{
		get
		{
			return m_background.pivot;
		}
		set
		{
			m_background.pivot = value;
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
	public float labelPaddingX
	{
		get
		{
			return m_labelPaddingX;
		}
		set
		{
			m_labelPaddingX = value;
		}
	}
	public float labelPaddingY
	{
		get
		{
			return m_labelPaddingY;
		}
		set
		{
			m_labelPaddingY = value;
		}
	}

	/// <summary>
	/// Reports the background's pivot, since the wrapper's extent is the background's extent.
	/// </summary>
	public override UIWidget.Pivot pivot {
		get {
			return m_background.pivot;
		}
		set {
		}
	}

	protected override void updateInner ()
	{
		base.updateInner ();

		// Snapping runs before layout so the label's size is settled when sort places it relative
		// to the background's position, size and pivot, shifted by the X and Y padding.
		m_label.MakePixelPerfect();

		UIWrapperLayout.instance.sort(m_label, m_labelPivot,
		                              m_label.pivot,
		                              m_background.pivot,
		                              m_background.x,m_background.y,
		                              m_background.width,m_background.height,
		                              m_labelPaddingX,m_labelPaddingY);
	}
	protected override void calculateSizeInner ()
	{
		base.calculateSizeInner ();

		// The measured size is copied from the background, so it matches whatever setText or
		// onWidthChange last set.
		m_width = m_background.width;
		m_height = m_background.height;
	}
		
	public string getText()
	{
		return m_label.getText();
	}
	public void setText(string value,bool updateBackground = false)
	{
		m_label.setText(value);

		// Example: a 100x20 label, paddings (10,10,4,4) and minimum (150,0) give width
		// max(120,150)=150 and height 28, because a zero minimum is ignored; fractional results
		// are truncated by the int cast.
		if(updateBackground)
		{
			float tempWidth = m_label.width + m_labelPaddings.x + m_labelPaddings.y;
			float tempHeight = m_label.height + m_labelPaddings.z + m_labelPaddings.w;

			m_background.width = m_backgroundMinSize.x > 0 ? (int)Mathf.Max(tempWidth, m_backgroundMinSize.x) : (int)tempWidth;
			m_background.height = m_backgroundMinSize.y > 0 ? (int)Mathf.Max(tempHeight, m_backgroundMinSize.y) : (int)tempHeight;
		}
	}
	public void appendText(string value)
	{
		m_label.appendText(value);
	}
	public void clearText()
	{
		m_label.clearText();
	}
	public void setFont(object font)
	{
		m_label.setFont(font);
	}
	protected override void onDispose (bool destroy)
	{
		// Both children are disposed and their references cleared, label first and then
		// background, before the base teardown runs.
		UIWrapperHelper.instance.dispose(m_label,false,destroy,true);
		m_label = null;
		UIWrapperHelper.instance.dispose(m_background,false,destroy,true);
		m_background = null;

		base.onDispose (destroy);
	}
}
