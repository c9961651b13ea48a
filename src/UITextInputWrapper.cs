/*
 * This input box is built from a background sprite, a single-line label and an NGUI UIInput; any
 * of the three not assigned in the inspector is created at init. The background sets the size,
 * pivot and collider. Width and height changes resize it and then lay the label out inside it,
 * using padding and horizontal alignment. Text is read from and written to the UIInput's value,
 * and its submit and change events are passed to every listener with the current text. onDispose
 * unhooks those events before it disposes the three parts.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UITextInputWrapper")]
public class UITextInputWrapper : UIEventWrapper<IUITextInputWrapperEventListener>, IUITextInputWrapper
{
    /// <summary>
    /// The background sets the widget's size, pivot and collider bounds.
    /// </summary>
    [SerializeField] private UISpriteWrapper m_background = null;
    [SerializeField] private UILabelWrapper m_label = null;
    [SerializeField] private UIInput m_input = null;
    /// <summary>
    /// Changing the alignment through labelAlign calls setChange rather than moving the label
    /// directly.
    /// </summary>
    [SerializeField] private UIWrapper.UIHorizonAlign m_labelAlign = UIWrapper.UIHorizonAlign.Left;
    /// <summary>
    /// The label is inset by this much on each side, so its width shrinks by twice the value.
    /// </summary>
    [SerializeField] private float m_labelPaddingX = 0f;
    [SerializeField] private float m_labelPaddingY = 0f;

    /// <summary>
    /// This holds the last text set through setText or appendText; reads use m_input.value instead.
    /// </summary>
    private string m_text = string.Empty;

    /// <summary>
    /// Missing parts are created on this GameObject. A created label is one line, size 12, white
    /// and ClampContent, and a created UIInput is bound to it.
    /// </summary>
    protected override void onInit()
    {
        base.onInit();
        if (m_background == null)
        {
            m_background = UIWrapperCreator.instance.createUISpriteWrapper(this.gameObject, UIBasicSprite.Type.Sliced, null, string.Empty, false, UIWidget.Pivot.TopLeft, 0);
        }
        if (m_label == null)
        {
            m_label = UIWrapperCreator.instance.createUILabelWrapper(this.gameObject, string.Empty, null, 12, Color.white, NGUIText.Alignment.Automatic, UILabel.Overflow.ClampContent, UIWidget.Pivot.Left, 1);
            m_label.maxLineCount = 1;
            m_label.name = "Label";
        }
        if (m_input == null)
        {
            m_input = this.gameObject.AddComponent<UIInput>();
            m_input.label = m_label;
        }
        // The select callbacks are hooked whether the UIInput was created here or assigned, and
        // onDispose clears them.
        m_input.onSelectCallback = onInputSelectCallback;
        m_input.onDeselectCallback = onInputUnSelectCallback;
    }

    protected void onInputSelectCallback()
    {

    }

    protected void onInputUnSelectCallback()
    {

    }

    /**
     * @func 获取输入框的默认文本（不会显示在输入结果里）
     * @param void
     * @return defaultStr
     */
    public string getDefaultText()
    {
        return m_input.defaultText;
    }

    /**
     * @func 设置输入框的默认文本（不会显示在输入结果里）
     * @param string defaultStr
     * @return defaultStr
     */
    public string setDefaultText(string defaultStr)
    {
        m_input.defaultText = defaultStr;
        return defaultStr;
    }

    /**
     * @func 设置输入框是否处于激活狀態
     * @param bool select
     * @return void
     */
    public void setSelect(bool select)
    {
        m_input.isSelected = select;
    }

    public UIInput getUIInput()
    {
        return m_input;
    }

    /// <summary>
    /// Both handlers are removed again in onDispose; without that removal the UIInput would keep
    /// calling into a disposed wrapper.
    /// </summary>
    protected override void onInitWrapperEvent()
    {
        base.onInitWrapperEvent();
        EventDelegate.Add(m_input.onSubmit, onInputSubmit);
        EventDelegate.Add(m_input.onChange, onInputChange);
    }

    /// <summary>
    /// The background is resized first because the collider centering and the label layout both
    /// read its new size.
    /// </summary>
    protected override void onWidthChange(int value)
    {
        base.onWidthChange(value);
        m_background.width = value;
        setBoxColliderCenterX(m_background.pivot, value, m_background.x);
        setBoxColliderWidth(value);
        updateLabelPosition();
    }

    protected override void onHeightChange(int value)
    {
        base.onHeightChange(value);
        m_background.height = value;
        setBoxColliderCenterY(m_background.pivot, value, m_background.y);
        setBoxColliderHeight(value);
        updateLabelPosition();
    }

    public int characterLimit
    {
        get { return m_input.characterLimit; }
        set
        {
            m_input.characterLimit = value;
        }
    }
    public UIAtlas atlas
    {
        get { return m_background.atlas; }
        set
        {
            m_background.atlas = value;
        }
    }
    public UISpriteWrapper background
    {
        get { return m_background; }
    }
    public string backgroundSprite
    {
        get { return m_background.spriteName; }
        set
        {
            m_background.spriteName = value;
        }
    }
    public UIBasicSprite.Type backgroundSpriteType
    {
        get { return m_background.type; }
        set
        {
            m_background.type = value;
        }
    }
    public UIWidget.Pivot backgroundPivot
    {
        get { return m_background.pivot; }
        set
        {
            m_background.pivot = value;
        }
    }
    /////////label
    public UIInput.InputType inputType
    {
        get { return m_input.inputType; }
        set
        {
            m_input.inputType = value;
        }
    }
    public UIWrapper.UIHorizonAlign labelAlign
    {
        get { return m_labelAlign; }
        set
        {
            if (m_labelAlign == value)
            {
                return;
            }
            m_labelAlign = value;
            setChange();
        }
    }
    public int fontSize
    {
        get { return m_label.fontSize; }
        set
        {
            m_label.fontSize = value;
        }
    }
    public Color32 fontColor
    {
        get { return m_label.color; }
        set
        {
            m_label.color = value;
        }
    }
    public FontStyle fontStyle
    {
        get { return m_label.fontStyle; }
        set
        {
            m_label.fontStyle = value;
        }
    }
    public UILabel.Effect labelEffect
    {
        get { return m_label.effectStyle; }
        set
        {
            m_label.effectStyle = value;
        }
    }
    public Color32 labelEffectColor
    {
        get { return m_label.effectColor; }
        set
        {
            m_label.effectColor = value;
        }
    }
    public Vector2 labelEffectOffset
    {
        get { return m_label.effectDistance; }
        set
        {
            m_label.effectDistance = value;
        }
    }
    public bool labelGradient
    {
        get { return m_label.applyGradient; }
        set
        {
            m_label.applyGradient = value;
        }
    }
    public Color32 labelGradientTop
    {
        get { return m_label.gradientTop; }
        set
        {
            m_label.gradientTop = value;
        }
    }
    public Color32 labelGradientBottom
    {
        get { return m_label.gradientBottom; }
        set
        {
            m_label.gradientBottom = value;
        }
    }
    /// <summary>
    /// The padding setters do not lay the label out again; the new value takes effect on the next
    /// size change or updateInner.
    /// </summary>
    public float labelPaddingX
    {
        get { return m_labelPaddingX; }
        set
        {
            m_labelPaddingX = value;
        }
    }
    public float labelPaddingY
    {
        get { return m_labelPaddingY; }
        set
        {
            m_labelPaddingY = value;
        }
    }
    /// <summary>
    /// The pivot always follows the background and the setter ignores its value; use
    /// backgroundPivot to change it.
    /// </summary>
    public override UIWidget.Pivot pivot
    {
        get { return m_background.pivot; }
        set { }
    }

    public void setFont(object font)
    {
        m_label.setFont(font);
    }

    public object getFont()
    {
        return m_label.getFont();
    }

    protected override void updateInner()
    {
        base.updateInner();
        updateLabelPosition();
    }

    /// <summary>
    /// The wrapper's own size is taken from the background, and the collider is fitted to the
    /// background's rectangle.
    /// </summary>
    protected override void calculateSizeInner()
    {
        base.calculateSizeInner();
        m_width = m_background.width;
        m_height = m_background.height;
        setBoxColliderSize(m_background.pivot, m_background.width, m_background.height,
                        m_background.x, m_background.y);
    }

    /// <summary>
    /// For example, width 200 and padding X 10 give a 180-wide label at background.x + 10. The
    /// pivot is picked from the alignment, and then UIWrapperLayout.sort places the label against
    /// the background's pivot and rectangle.
    /// </summary>
    protected void updateLabelPosition()
    {
        m_label.width = width - (int)m_labelPaddingX * 2;
        m_label.height = height - ((int)m_labelPaddingY * 2);
        m_label.x = m_background.x + m_labelPaddingX;
        m_label.y = m_background.y + m_labelPaddingY;
        if (m_labelAlign == UIWrapper.UIHorizonAlign.Left)
        {
            m_label.pivot = UIWidget.Pivot.Left;
        }
        else if (m_labelAlign == UIWrapper.UIHorizonAlign.Right)
        {
            m_label.pivot = UIWidget.Pivot.Right;
        }
        else
        {
            m_label.pivot = UIWidget.Pivot.Center;
        }
        UIWrapperLayout.instance.sort(m_label, UIWidget.Pivot.Center, m_label.pivot,
                                        m_background.pivot, m_background.x, m_background.y,
                                        m_background.width, m_background.height);
    }

    /// <summary>
    /// Returns the live UIInput value, which includes what the user typed, not m_text.
    /// </summary>
    public string getText()
    {
        return m_input.value;
    }

    public void setText(string value)
    {
        m_text = value;
        m_input.value = m_text;
    }

    /// <summary>
    /// Appends to the current input value, so text the user has typed is kept.
    /// </summary>
    public void appendText(string value)
    {
        m_text = StringUtils.combine(m_input.value, value);
        m_input.value = m_text;
    }

    public void clearText()
    {
        setText(string.Empty);
    }


    protected void onInputChange()
    {
        iterateListener(processInputChange, m_input.value);
    }

    protected void onInputSubmit()
    {
        iterateListener(processInputSubmit, m_input.value);
    }

    /// <summary>
    /// Null listeners are skipped.
    /// </summary>
    protected void processInputChange(IUITextInputWrapperEventListener listener, string text)
    {
        if (listener != null)
        {
            listener.onUITextInputWrapperChange(this, text);
        }
    }

    protected void processInputSubmit(IUITextInputWrapperEventListener listener, string text)
    {
        if (listener != null)
        {
            listener.onUITextInputWrapperSubmit(this, text);
        }
    }

    /// <summary>
    /// Delegates are removed before the parts are disposed, and the fields are then set to null, so
    /// later calls into the wrapper throw NullReferenceException.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        m_input.onSelectCallback = null;
        m_input.onDeselectCallback = null;
        EventDelegate.Remove(m_input.onSubmit, onInputSubmit);
        EventDelegate.Remove(m_input.onChange, onInputChange);
        UIWrapperHelper.instance.dispose(m_label, false, destroy);
        m_label = null;
        UIWrapperHelper.instance.dispose(m_background, false, destroy);
        m_background = null;
        UIWrapperHelper.instance.dispose(m_input, false, destroy);
        m_input = null;
        base.onDispose(destroy);
    }
}
