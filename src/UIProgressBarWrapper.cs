/*
 * Wraps an NGUI UIProgressBar built from a background sprite, a foreground sprite and an optional
 * label. onInit creates whichever parts are not already assigned and sets the fill direction from
 * the reverse flag and the layout. Values are kept as a long range (min, max, current);
 * updateValue maps them into the bar's 0..1 value, shows or hides the foreground, and rewrites the
 * label according to the label style. Width and height changes size the background first and
 * derive the foreground from it, and onDispose releases every child before the base class.
 */
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIProgressBarWrapper")]
public class UIProgressBarWrapper : UICollideWrapper
{
	/// <summary>
	/// Selects what updateLabelValue writes into the label; the label itself is optional and exists
	/// only after initLabel or inspector assignment.
	/// </summary>
	public enum LabelStyle : int
	{
		None = 0,
		FullValue = 1,
		CurrentValue = 2,
		Percent = 3,
		Custom = 4
	}

	[SerializeField]
	private UISpriteWrapper m_background = null;
	[SerializeField]
	private UISpriteWrapper m_foreground = null;
	[SerializeField]
	private UIProgressBar m_progress = null;
	[SerializeField]
	private UILabelWrapper m_label = null;
	[SerializeField]
	private UIProgressBarWrapper.LabelStyle m_labelStyle = LabelStyle.None;
	/// <summary>
	/// Not serialized, so it starts at 0 on every load until setCurrentValue or setValue runs.
	/// </summary>
	private long m_currentValue = 0;
	[SerializeField]
	private long m_minValue = 0;
	[SerializeField]
	private long m_maxValue = 0;
	[SerializeField]
	private bool m_reverse = false;
	[SerializeField]
	private UIWidget.Pivot m_labelPivot = UIWidget.Pivot.Center;
	[SerializeField]
	protected UIWrapper.UILayout m_layout = UIWrapper.UILayout.Vertical;

	#region 加载进度条通用
	/// <summary>
	/// Full-width reference for setFilterAmoutSPWidth, which scales it by cur/max.
	/// </summary>
	public int m_initWidth = 0;
	public UILabelWrapper m_label1 = null;
	public UILabelWrapper m_label2 = null;
	public UISpriteWrapper m_userSP = null;
	public UISpriteWrapper m_filterAmoutSP = null; //假加载条，主要用来做最后一点渐变
	#endregion

	public UIProgressBarWrapper() : base()
	{

	}

	public UIProgressBar getProgressBar() {
		return m_progress;
	}

	// methods
	protected override void onInit()
	{
		// Each part is created only when it is not already assigned, so a prefab with serialized
		// parts keeps them; the foreground gets depth 1 so it draws above the background.
		base.onInit();

		if (m_background == null) {
			m_background = UIWrapperCreator.instance.createUISpriteWrapper(
				base.gameObject,
				UIBasicSprite.Type.Sliced,
				null,
				string.Empty,
				true,
				UIWidget.Pivot.TopLeft
			);
			m_background.name = "Background";
		}

		if (m_foreground == null) {
			m_foreground = UIWrapperCreator.instance.createUISpriteWrapper(
				base.gameObject,
				UIBasicSprite.Type.Sliced,
				null,
				string.Empty,
				true,
				UIWidget.Pivot.TopLeft,
				1
			);
			m_foreground.name = "Foreground";
		}
		
		// Applied on every init, including to a foreground assigned in the inspector.
		m_foreground.allowSlicedMinWidth = false;

		if (m_progress == null) {
			// The bar and its widget links are set up only here, so a serialized bar keeps the
			// widgets it was saved with.
			m_progress = base.gameObject.AddComponent<UIProgressBar>();
			m_progress.backgroundWidget = m_background;
			m_progress.foregroundWidget = m_foreground;
		}

		// direction
		if (m_progress.fillDirection == UIProgressBar.FillDirection.RightToLeft) {
			m_reverse = true;
		}

		// Horizon reversed gives RightToLeft and mirrors the foreground sprite; any other layout
		// is treated as vertical, giving BottomToTop when reversed and TopToBottom otherwise.
		if (m_reverse) {
			if (m_layout == UIWrapper.UILayout.Horizon) {
				m_progress.fillDirection = UIProgressBar.FillDirection.RightToLeft;
				m_foreground.flip = UIBasicSprite.Flip.Horizontally;
			} else {
				m_progress.fillDirection = UIProgressBar.FillDirection.BottomToTop;
			}
		} else {
			if (m_layout == UIWrapper.UILayout.Horizon) {
				m_progress.fillDirection = UIProgressBar.FillDirection.LeftToRight;
				m_foreground.flip = UIBasicSprite.Flip.Nothing;
			} else {
				m_progress.fillDirection = UIProgressBar.FillDirection.TopToBottom;
			}
		}
	}

	public void setFilterAmoutSP(int cur, int max){
		if (m_filterAmoutSP == null || m_filterAmoutSP == null) {
			return;
		}
		
		// Fraction of the fill; for example cur 3 and max 4 give a fillAmount of 0.75.
		float per = (float)cur / (float)max;
		m_filterAmoutSP.fillAmount = per;
	}

	public void setFilterAmoutSPWidth(int cur, int max){
		if (m_filterAmoutSP == null || m_filterAmoutSP == null) {
			return;
		}

		float per = (float)cur / (float)max;
		// Width scales from m_initWidth and the cast truncates; for example cur 1, max 3, initial
		// width 200 gives 0.333 * 200 = 66.
		m_filterAmoutSP.width = (int) (per * m_initWidth);
	}
	
	public UILabelWrapper getLabel()
	{
		return m_label;
	}

	public void setLableText(string text)
	{
		if (m_label == null)
		{
			return;
		}
		m_label.text = text;
	}

	/// <summary>
	/// Creates the label only when none exists: centered, resizing freely, at depth 2 above both
	/// sprites. Every label property on this class ignores writes and returns a default until a
	/// label exists.
	/// </summary>
	public void initLabel()
	{
		if (m_label == null)
		{
			m_label = UIWrapperCreator.instance.createUILabelWrapper(
				base.gameObject,
				string.Empty,
				null, // default,
				12,
				Color.white, // default
				NGUIText.Alignment.Automatic,
				overflow:UILabel.Overflow.ResizeFreely,
				pivot:UIWidget.Pivot.Center,
				depth:2
			);
			m_label.name = "Label";
		}
	}

	protected override void onWidthChange(int value)
	{
		m_background.width = value;
		// The foreground keeps the same margin to the background as the two sprites have by
		// default; for example, sprite widths 100 and 96 with a new width of 300 give a foreground
		// of 296, shifted 2 to the right so it stays centered.
		m_foreground.width = m_background.width - (m_background.spriteWidth - m_foreground.spriteWidth);
		m_foreground.x = m_background.x + (m_background.width - m_foreground.width) * 0.5f;

		if (m_label != null)
		{
			// The label is placed again against the new background box using m_labelPivot.
			UIWrapperLayout.instance.sort(
				m_label,
				m_labelPivot,
				m_label.pivot,
				m_background.pivot,
				m_background.x,
				m_background.y,
				m_background.width,
				m_background.height
			);
		}

		// The collider follows the background's pivot, position and width.
		setBoxColliderCenterX(m_background.pivot, value, m_background.x);
		setBoxColliderWidth(value);
	}

	protected override void onHeightChange(int value)
	{
		m_background.height = value;
		m_foreground.height = m_background.height - (m_background.spriteHeight - m_foreground.spriteHeight);
		// Same margin rule as for the width; the offset is subtracted because y increases upward,
		// so this moves the foreground down into the background.
		m_foreground.y = m_background.y - (m_background.height - m_foreground.height) * 0.5f;

		if (m_label != null)
		{
			UIWrapperLayout.instance.sort(
				m_label,
				m_labelPivot,
				m_label.pivot,
				m_background.pivot,
				m_background.x,
				m_background.y,
				m_background.width,
				m_background.height
			);
		}

		setBoxColliderCenterY(m_background.pivot, value, m_background.y);
		setBoxColliderHeight(value);
	}

	// atlas
	public UIAtlas atlas
	{
		get
		{
			return m_background.atlas;
		}
		set
		{
			// Only the background is compared, and the foreground always receives the same atlas.
			if (m_background.atlas == value)
			{
				return;
			}
			m_background.atlas = value;
			m_foreground.atlas = value;
		}
	}

	// bkgSprite
	public string backgroundSprite
	{
		get
		{
			return m_background.spriteName;
		}
		set
		{
			if (m_background.spriteName == value)
			{
				return;
			}
			m_background.spriteName = value;
		}
	}

	// progressSprite
	public string foregroundSprite
	{
		get
		{
			return m_foreground.spriteName;
		}
		set
		{
			if (m_foreground.spriteName == value)
			{
				return;
			}
			m_foreground.spriteName = value;
		}
	}

	public UISpriteWrapper foregroundSpriteObject
	{
		get
		{
			return m_foreground;
		}
	}

	// labelStyle
	public UIProgressBarWrapper.LabelStyle labelStyle
	{
		get
		{
			return m_labelStyle;
		}
		set
		{
			if (m_labelStyle == value)
			{
				return;
			}
			m_labelStyle = value;
			// Changing the style rewrites the label text at once from the stored values.
			updateLabelValue();
		}
	}

	// labelPivot
	public UIWidget.Pivot labelPivot
	{
		get
		{
			return m_labelPivot;
		}
		set
		{
			if (m_labelPivot == value)
			{
				return;
			}
			m_labelPivot = value;
			// The label is not moved here; updateInner and the size handlers place it using
			// m_labelPivot.
			setChange();
		}
	}

	// label labelFontSize
	public int fontSize
	{
		get
		{
			if (m_label != null)
			{
				return m_label.fontSize;
			}
			return 0;
		}
		set
		{
			if (m_label != null)
			{
				m_label.fontSize = value;
			}
		}
	}

	// label fontColor
	public Color32 fontColor
	{
		get
		{
			if (m_label != null)
			{
				return m_label.color;
			}
			return Color.white;
		}
		set
		{
			if (m_label != null)
			{
				m_label.color = value;
			}
		}
	}

	// label effect style
	public UILabel.Effect labelEffect
	{
		get
		{
			if (m_label != null)
			{
				return m_label.effectStyle;
			}
			return UILabel.Effect.None;
		}
		set
		{
			if (m_label != null)
			{
				m_label.effectStyle = value;
			}
		}
	}

	public Color32 labelEffectColor
	{
		get
		{
			if (m_label != null)
			{
				return m_label.effectColor;
			}
			return Color.black;
		}
		set
		{
			if (m_label != null)
			{
				m_label.effectColor = value;
			}
		}
	}

	public Vector2 labelEffectOffset
	{
		get
		{
			if (m_label != null)
			{
				return m_label.effectDistance;
			}
			return Vector2.zero;
		}
		set
		{
			if (m_label != null)
			{
				m_label.effectDistance = value;
			}
		}
	}

	// gradient
	public bool labelGradient
	{
		get
		{
			if (m_label != null)
			{
				return m_label.applyGradient;
			}
			return false;
		}
		set
		{
			if (m_label != null)
			{
				m_label.applyGradient = value;
			}
		}
	}
	
	// gradientTop
	public Color32 labelGradientTop
	{
		get
		{
			if (m_label != null)
			{
				return m_label.gradientTop;
			}
			return Color.white;
		}
		set
		{
			if (m_label != null)
			{
				m_label.gradientTop = value;
			}
		}
	}
	
	// gradientBottom
	public Color32 labelGradientBottom
	{
		get
		{
			if (m_label != null)
			{
				return m_label.gradientBottom;
			}
			return Color.white;
		}
		set
		{
			if (m_label != null)
			{
				m_label.gradientBottom = value;
			}
		}
	}

	public void setFont(object font)
	{
		if (m_label != null)
		{
			m_label.setFont(font);
		}
	}

	// reverse
	public bool reverse
	{
		get
		{
			return m_reverse;
		}
		set
		{
			if (m_reverse == value)
			{
				return;
			}
			m_reverse = value;

			if (m_reverse) {
				if (m_layout == UIWrapper.UILayout.Horizon) {
					m_progress.fillDirection = UIProgressBar.FillDirection.RightToLeft;
					if (m_foreground != null) {
						m_foreground.flip = UIBasicSprite.Flip.Horizontally;
					}
				} else {
					m_progress.fillDirection = UIProgressBar.FillDirection.BottomToTop;
				}
			} else {
				if (m_layout == UIWrapper.UILayout.Horizon) {
					m_progress.fillDirection = UIProgressBar.FillDirection.LeftToRight;
					if (m_foreground != null) {
						m_foreground.flip = UIBasicSprite.Flip.Nothing;
					}
				} else {
					m_progress.fillDirection = UIProgressBar.FillDirection.TopToBottom;
				}
			}
		}
	}

	// pivot
	override public UIWidget.Pivot pivot
	{
		get
		{
			return m_background.pivot;
		}
		set
		{
			// use background pivot instead
		}
	}

	protected override void updateInner()
	{
		base.updateInner();
		
		UIWrapperLayout.instance.sort(
			m_foreground,
			UIWidget.Pivot.Center,
			m_background.x,
			m_background.y,
			m_background.width,
			m_background.height
		);
		
		if (m_label != null)
		{
			UIWrapperLayout.instance.sort(
				m_label,
				m_labelPivot,
				m_label.pivot,
				m_background.pivot,
				m_background.x,
				m_background.y,
				m_background.width,
				m_background.height
			);
		}
	}
	
	protected override void calculateSizeInner()
	{
		m_width = m_background.width;
		m_height = m_background.height;
	}
	
	public float getCurrentPercent()
	{
		// Same ratio as updateValue but without the 0.001 floor; for example current 25 in 0..100
		// gives 0.25.
		return (m_currentValue - m_minValue) / (float)(m_maxValue - m_minValue);
	}

	public long getCurrentValue()
	{
		return m_currentValue;
	}

	public long getMinValue()
	{
		return m_minValue;
	}

	public long getMaxValue()
	{
		return m_maxValue;
	}

	public void setCurrentValue(long value)
	{
		// Writing an unchanged value skips the display refresh.
		if (m_currentValue == value)
		{
			return;
		}
		m_currentValue = value;
		updateValue();
	}

	public void setCurrentPercent(float percent)
	{
		// Scales the percent back into the range and truncates to int; for example min 0, max 200
		// and percent 0.5 give 100.
		int value = (int)(m_minValue + (m_maxValue - m_minValue) * percent);
		setCurrentValue(value);
	}

	public void setMinValue(int value)
	{
		if (m_minValue == value)
		{
			return;
		}
		m_minValue = value;
		// A min above max collapses the range onto max and pins current to it, so updateValue sees
		// an empty range and shows 0.
		if (m_minValue > m_maxValue)
		{
			m_minValue = m_maxValue;
			m_currentValue = m_minValue;
		}
		updateValue();
	}

	public void setMaxValue(int value)
	{
		if (m_maxValue == value)
		{
			return;
		}
		m_maxValue = value;
		// A max below min collapses the range onto min and pins current there.
		if (m_maxValue < m_minValue)
		{
			m_maxValue = m_minValue;
			m_currentValue = m_minValue;
		}
		updateValue();
	}

	public void setValue(long current, long min, long max, bool forced = false)
	{
		// Passing forced as true refreshes the bar and label even when all three values are
		// unchanged.
		if (!forced && m_currentValue == current && m_minValue == min && m_maxValue == max)
		{
			return;
		}
		m_currentValue = current;
		m_minValue = min;
		m_maxValue = max;
		// Only an inverted range is corrected; current is not clamped, so current 150 in 0..100
		// passes 1.5 to the bar.
		if (m_maxValue < m_minValue)
		{
			m_maxValue = m_minValue;
			m_currentValue = m_minValue;
		}
		updateValue();
	}

	public void clearValue()
	{
		m_currentValue = 0;
		m_minValue = 0;
		m_maxValue = 0;
		// Resets the data and the bar to an empty range; the foreground is hidden unless its
		// dontDestroyDisable flag is set, in which case it is kept active.
		m_progress.value = 0;

        if (!m_progress.foregroundWidget.dontDestroyDisable)
        {
            m_progress.foregroundWidget.gameObject.SetActive(false);
        }
        else
        {
            m_progress.foregroundWidget.gameObject.SetActive(true);
        }

		if (m_label != null) {
			m_label.clearText();
		}
	}

	/// <summary>
	/// Maps the current value into 0..1 for the NGUI bar, then shows or hides the foreground and
	/// refreshes the label. Example: min 0, max 10000, current 5 gives 0.0005. An empty range
	/// (min equal to max) gives 0, as clearValue leaves it.
	/// </summary>
	protected void updateValue()
	{
		float percent = m_maxValue == m_minValue ? 0 : (m_currentValue - m_minValue) / (float)(m_maxValue - m_minValue);
		
		// A tiny positive value is raised to 0.001; for example 5 of 10000 (0.0005) becomes 0.001.
		if (percent > 0 && percent < 0.001f)
		{
			percent = 0.001f;
		}
		m_progress.value = percent;

        if (!m_progress.foregroundWidget.dontDestroyDisable)
        {
            // Because of the floor and the "<=" test, every percent up to 0.001 hides the
            // foreground, including floored values, unless dontDestroyDisable keeps it active.
            if (percent <= 0.001f)
            {
                m_progress.foregroundWidget.gameObject.SetActive(false);
            }
            else
            {
                m_progress.foregroundWidget.gameObject.SetActive(true);
            }
        }
        else
        {
            m_progress.foregroundWidget.gameObject.SetActive(true);
        }
		updateLabelValue();
	}

	protected void updateLabelValue()
	{
		if (m_label == null)
		{
			return;
		}

		if (m_labelStyle == LabelStyle.CurrentValue)
		{
			m_label.text = m_currentValue.ToString();
		}
		else if (m_labelStyle == LabelStyle.FullValue)
		{
			m_label.text = StringUtils.combine(m_currentValue.ToString(), "/", m_maxValue.ToString());
		}
		else if (m_labelStyle == LabelStyle.Percent)
		{
            // Reads back the bar's value rather than current, so the 0.001 floor applies, and the
            // int cast truncates: 0.999 shows as "99%".
            m_label.text = StringUtils.combine(((int)(m_progress.value * 100)).ToString(), "%");
		}
		else if (m_labelStyle == LabelStyle.Custom)
		{

		}
		else
		{
			// None ends here with an empty label, while the Custom branch above leaves whatever
			// setLableText wrote.
			m_label.text = string.Empty;
		}
	}

	protected void updateValueWithProgress()
	{
		float percent = m_progress.value;
		// The reverse of setCurrentPercent: it derives current from the bar's value and truncates
		// to int; for example min 0, max 50 and a value of 0.5 give 25. The label is not
		// refreshed.
		m_currentValue = (int)(m_minValue + (m_maxValue - m_minValue) * percent);
	}

	protected override void onDispose (bool destroy)
	{
		// Each child is released and its reference cleared before the base class disposes,
		// including the loading-bar extras m_label1, m_label2, m_userSP and m_filterAmoutSP.
		UIWrapperHelper.instance.dispose(m_label, false, destroy, true);
		m_label = null;

		UIWrapperHelper.instance.dispose(m_foreground, false, destroy, true);
		m_foreground = null;

		UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
		m_background = null;

		UIWrapperHelper.instance.dispose(m_progress, false, destroy, true);
		m_progress = null;

		UIWrapperHelper.instance.dispose(m_filterAmoutSP, false, destroy, true);
		m_filterAmoutSP = null;
		UIWrapperHelper.instance.dispose(m_label1, false, destroy, true);
		m_label1 = null;
		UIWrapperHelper.instance.dispose(m_label2, false, destroy, true);
		m_label2 = null;
		UIWrapperHelper.instance.dispose(m_userSP, false, destroy, true);
		m_userSP = null;

		base.onDispose(destroy);
	}
}
