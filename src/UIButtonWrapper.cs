/*
 * A concrete image button with a child text label. A label is created on init if none is
 * serialized, and most text and style properties forward to it. Changes that can affect layout
 * (text, font size, label offsets, width, height) call setChange, while colour and effect
 * properties are written straight through. There is no null guard on the label, so these members
 * require init to have run.
 */
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIButtonWrapper")]
public class UIButtonWrapper : UIImageButtonWrapper
{
    /// <summary>
    /// Serialized so that a label created once in onInit is reused rather than recreated.
    /// </summary>
    [SerializeField, HideInInspector]
    UILabelWrapper m_label = null;
    /// <summary>
    /// Text entered in the inspector. It is copied to the label in onValidateWrapper only when
    /// non-empty.
    /// </summary>
    [SerializeField, HideInInspector]
    string m_labelText = string.Empty;
    /// <summary>
    /// The label offsets are stored here. Changing either one through its property calls setChange.
    /// </summary>
    [SerializeField, HideInInspector]
    float m_labelOffsetX;
    [SerializeField, HideInInspector]
    float m_labelOffsetY;

    public UIWrapper m_userMC;

    /// <summary>
    /// Adds a new GameObject carrying this component as a child of parent, using NGUITools.
    /// </summary>
    public static UIButtonWrapper create(GameObject parent)
    {
        return NGUITools.AddChild<UIButtonWrapper>(parent);
    }
    /// <summary>
    /// Creates the label only when none exists: empty text, font size 12, white, resize-freely
    /// overflow and a centre pivot, named "Label".
    /// </summary>
    protected override void onInit()
    {
        base.onInit();

        if (m_label == null)
        {
            m_label = UIWrapperCreator.instance.createUILabelWrapper(gameObject, string.Empty, null, 12, Color.white, NGUIText.Alignment.Automatic, UILabel.Overflow.ResizeFreely, UIWidget.Pivot.Center, 1, 0f, 0f);
            m_label.name = "Label";
        }
    }
    /// <summary>
    /// Requires a label. It throws if called before init or after disposal.
    /// </summary>
    public void setLabelVisible(bool visible)
    {
        m_label.visible = visible;
    }
    public UILabelWrapper label
    {
        get { return m_label; }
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
    /// Skips setChange when the text is unchanged, so assigning the same string does not trigger a
    /// relayout.
    /// </summary>
    public string text
    {
        get { return m_label.text; }
        set
        {
            if (m_label.text == value)
            {
                return;
            }
            m_label.text = value;
            setChange();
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
            if (m_label.fontSize == value)
            {
                return;
            }
            m_label.fontSize = value;
            setChange();
        }
    }

    /// <summary>
    /// This and the following style properties write to the label without an equality check and
    /// without calling setChange.
    /// </summary>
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
        get { return m_labelOffsetX; }
        set
        {
            if (m_labelOffsetX == value)
            {
                return;
            }
            m_labelOffsetX = value;
            setChange();
        }
    }

    public float labelOffsetY
    {
        get { return m_labelOffsetY; }
        set
        {
            if (m_labelOffsetY == value)
            {
                return;
            }
            m_labelOffsetY = value;
            setChange();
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

    protected override void calculateSizeInner()
    {
        base.calculateSizeInner();
    }

    /// <summary>
    /// An empty inspector string leaves the label text as it is, so clearing the field does not
    /// clear the label.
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
    /// The base class updates the scale tween size first, then the button is marked changed.
    /// onHeightChange follows the same order.
    /// </summary>
    protected override void onWidthChange(int value)
    {
        base.onWidthChange(value);
        setChange();
    }
    protected override void onHeightChange(int value)
    {
        base.onHeightChange(value);
        setChange();
    }
    /// <summary>
    /// Disposes the label before the base class disposes the tweens and callbacks.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        UIWrapperHelper.instance.dispose(m_label, false, destroy, true);
        m_label = null;
        base.onDispose(destroy);
    }
}
