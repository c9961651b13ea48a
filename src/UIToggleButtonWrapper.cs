/*
 * Adds a text label to a toggle image button and can recolour that label by selection state.
 * onInit creates a label child when none is assigned, and the text, font and colour members
 * forward to it without null checks. Changing the text, the label offsets, the width or the height
 * calls setChange after the value is updated. onDispose releases the label and m_selectMC before
 * the base.
 */
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIToggleButtonWrapper")]
public class UIToggleButtonWrapper : UIToggleImageButtonWrapper
{

	#region fields

	[HideInInspector]
	[SerializeField]
	UILabelWrapper m_label;

	[HideInInspector]
	[SerializeField]
	float m_labelOffsetX;

	[SerializeField, HideInInspector]
	float m_labelOffsetY;

	[SerializeField, HideInInspector]
	string m_labelText = string.Empty;

	/// <summary>
	/// When true, each state change sets the label colour to m_checkLabelColor while selected and
	/// to m_normalLabelColor otherwise, replacing any colour set through fontColor.
	/// </summary>
	public bool m_needChangeLabelColor;

	public Color32 m_normalLabelColor;

	public Color32 m_checkLabelColor;

	public UIWrapper m_selectMC;

	#endregion

	protected override void onInit()
	{
		base.onInit();
		// Unlike the text button, the new label is not made mainTarget.
		if (m_label == null)
		{
			m_label = UIWrapperCreator.instance.createUILabelWrapper(this.gameObject, string.Empty, null, 12, Color.white,
				NGUIText.Alignment.Automatic, UILabel.Overflow.ResizeFreely, UIWidget.Pivot.Center, 1, 0, 0);
			m_label.name = "Label";
		}
	}

	/// <summary>
	/// Base state handling runs first, so the label colour chosen here is the last one applied in
	/// this call.
	/// </summary>
	protected override void onStateChange(UIButtonColor.State state)
	{
		base.onStateChange(state);
		if (m_needChangeLabelColor)
		{
			if (isSelected)
			{
				fontColor = m_checkLabelColor;
			}
			else
			{
				fontColor = m_normalLabelColor;
			}
		}
	}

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
		}
	}

	/// <summary>
	/// Only a real text change reaches setChange; assigning the same text returns early.
	/// </summary>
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
			this.setChange();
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

	public float labelOffsetX
	{
		get
		{
			return m_labelOffsetX;
		}
		set
		{
			if (m_labelOffsetX == value)
			{
				return;
			}
			m_labelOffsetX = value;
			this.setChange();
		}
	}

	public float labelOffsetY
	{
		get
		{
			return m_labelOffsetY;
		}
		set
		{
			if (m_labelOffsetY == value)
			{
				return;
			}
			m_labelOffsetY = value;
			this.setChange();
		}
	}

	public void setFont(object font)
	{
		m_label.setFont(font);
	}

	protected override void updateInner()
	{
		base.updateInner();
	}

	/// <summary>
	/// A non-empty serialized m_labelText replaces the label's text on validation; an empty one
	/// leaves the label text unchanged.
	/// </summary>
	protected override void onValidateWrapper()
	{
		base.onValidateWrapper();
		if (!string.IsNullOrEmpty(m_labelText))
		{
			m_label.text = m_labelText;
		}
	}

	/// <summary>
	/// setChange is called only after the base has applied the new width.
	/// </summary>
	protected override void onWidthChange(int value)
	{
		base.onWidthChange(value);
		this.setChange();
	}

	protected override void onHeightChange(int value)
	{
		base.onHeightChange(value);
		this.setChange();
	}

	/// <summary>
	/// Disposes the label and m_selectMC with the caller's destroy flag and clears both fields
	/// before the base runs.
	/// </summary>
	protected override void onDispose(bool destroy)
	{
		UIWrapperHelper.instance.dispose(m_label, false, destroy, true);
		m_label = null;
		UIWrapperHelper.instance.dispose(m_selectMC, false, destroy, true);
		m_selectMC = null;
		base.onDispose(destroy);
	}

}
