/*
 * A check box widget built from a background sprite, a foreground sprite shown while checked, an
 * optional label and an NGUI UIToggle. Checks made by the user arrive through the toggle's
 * onChange, while checks made from code go through isChecked or setCheck. Both routes meet in
 * onCheckChange, which defers to a group when one is set and otherwise calls setCheckInner.
 * setCheckInner updates the cached flag and the toggle, and optionally notifies listeners. The
 * widget's size is always the bounding box of its parts, and direct width and height assignments
 * are ignored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("TrueUI/UI/UICheckButtonWrapper")]
public class UICheckButtonWrapper : UIEventWrapper<IUICheckButtonWrapperEventListener>
{
    [SerializeField]
    UIToggle m_toggle = null;
    [SerializeField]
    UISpriteWrapper m_background = null;
    [SerializeField]
    UISpriteWrapper m_foreground = null;
    /// <summary>
    /// When set, every check change is routed through the group, and the toggle's group id is taken
    /// from it.
    /// </summary>
    [SerializeField]
    UICheckButtonWrapperGroup m_group = null;
    [SerializeField]
    UILabelWrapper m_label = null;
    /// <summary>
    /// Cached checked state. Comparing it with the toggle value filters out onChange events raised
    /// by the wrapper's own writes.
    /// </summary>
    [SerializeField, HideInInspector]
    bool m_isChecked = false;
    [SerializeField]
    float m_labelOffsetX;
    [SerializeField]
    float m_labelOffsetY;
    [SerializeField]
    string m_buttonKey = string.Empty;

    /// <summary>
    /// Creates the background and foreground sprites and the UIToggle only when they are missing.
    /// The foreground becomes the toggle's active sprite, so it shows only while checked.
    /// </summary>
    protected override void onInit()
    {
        base.onInit();

        if (m_background == null)
        {
            m_background = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, UIWidget.Pivot.TopLeft, 0, 0f, 0f);
            m_background.name = "Background";
        }

        if (m_foreground == null)
        {
            m_foreground = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, UIWidget.Pivot.TopLeft, 1, 0f, 0f);
            m_foreground.name = "Foreground";
        }

        if (m_toggle == null)
        {
            m_toggle = gameObject.AddComponent<UIToggle>();
            m_toggle.activeSprite = m_foreground;
            m_toggle.startsActive = false;
        }

        // Reads the cache from the toggle so that it matches a serialized toggle value.
        m_isChecked = m_toggle.value;
    }

    /// <summary>
    /// Subscribes to the toggle's changes. onDispose removes the same handler.
    /// </summary>
    protected override void onInitWrapperEvent()
    {
        base.onInitWrapperEvent();
        EventDelegate.Add(m_toggle.onChange, onToggleValueChange);
    }

    /// <summary>
    /// The label is optional and is created only on request, with a top-left pivot to match the
    /// sprites. Until then, the label properties return defaults (empty text, 0, white, None, zero,
    /// false) and ignore writes.
    /// </summary>
    public void initLabel()
    {
        if (m_label == null)
        {
            m_label = UIWrapperCreator.instance.createUILabelWrapper(gameObject, string.Empty, null, 12, Color.white, NGUIText.Alignment.Automatic, UILabel.Overflow.ResizeFreely, UIWidget.Pivot.TopLeft, 2, 0f, 0f);
            m_label.name = "Label";
        }
    }

    public bool optionCanBeNone
    {
        get { return m_toggle.optionCanBeNone; }
        set { m_toggle.optionCanBeNone = value; }
    }

    /// <summary>
    /// Only the background is compared, but both sprites receive the new atlas.
    /// </summary>
    public UIAtlas atlas
    {
        get
        {
            return m_background.atlas;
        }
        set
        {
            if (m_background.atlas == value)
            {
                return;
            }
            m_background.atlas = value;
            m_foreground.atlas = value;
        }
    }

    public UISpriteWrapper background
    {
        get { return m_background; }
    }

    public UISpriteWrapper foreground
    {
        get { return m_foreground; }
    }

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

    /// <summary>
    /// A programmatic change passes noti as false, so listeners are not notified.
    /// </summary>
    public bool isChecked
    {
        get { return m_isChecked; }
        set
        {
            if (m_isChecked == value)
            {
                return;
            }
            onCheckChange(value, false);
        }
    }

    public string buttonKey
    {
        get
        {
            return m_buttonKey;
        }
        set
        {
            m_buttonKey = value;
        }
    }

    public string text
    {
        get
        {
            if (m_label != null)
            {
                return m_label.text;
            }
            return string.Empty;
        }
        set
        {
            if (m_label == null)
            {
                return;
            }
            if (m_label.text == value)
            {
                return;
            }
            m_label.text = value;
        }
    }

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
            return Color.white;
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

    public bool labelGradient
    {
        get
        {
            return m_label != null ? m_label.applyGradient : false;
        }
        set
        {
            if (m_label != null)
            {
                m_label.applyGradient = value;
            }
        }
    }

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

	/// <summary>
	/// The offsets are stored only; changing them does not call setChange.
	/// </summary>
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
		}
    }

    /// <summary>
    /// Width and height setters ignore assignments because calculateSizeInner derives the size from
    /// the parts.
    /// </summary>
    public override int width
    {
        get
        {
            return base.width;
        }
        set
        {
            //do nothing
        }
    }
    public override int height
    {
        get
        {
            return base.height;
        }
        set
        {
            //do nothing
        }
    }

    public void setFont(object font)
    {
        if (m_label != null)
        {
            m_label.setFont(font);
        }
    }

    protected override void updateInner()
    {
        base.updateInner();
    }

    /// <summary>
    /// Treats each part's x as its left edge and y as its top edge, with y decreasing downward. For
    /// example, a background at (0,0) sized 20x20 and a label at (24,0) sized 40x16 give left 0,
    /// right 64, top 0 and bottom -20, which is a size of 64x20.
    /// </summary>
    protected override void calculateSizeInner()
    {
        float left = m_background.x;
        float right = m_background.x + m_background.width;
        float bottom = m_background.y - m_background.height;
        float top = m_background.y;

        if (m_foreground.x < left)
        {
            left = m_foreground.x;
        }
        if (m_foreground.x + m_foreground.width > right)
        {
            right = m_foreground.x + m_foreground.width;
        }
        if (m_foreground.y - m_foreground.height < bottom)
        {
            bottom = m_foreground.y - m_foreground.height;
        }
        if (m_foreground.y > top)
        {
            top = m_foreground.y;
        }

        if (m_label != null)
        {
            if (m_label.x < left)
            {
                left = m_label.x;
            }
            if (m_label.x + m_label.width > right)
            {
                right = m_label.x + m_label.width;
            }
            if (m_label.y - m_label.height < bottom)
            {
                bottom = m_label.y - m_label.height;
            }
            if (m_label.y > top)
            {
                top = m_label.y;
            }
        }

        // The cast truncates, so 63.7 becomes 63.
        m_width = (int)(right - left);
        m_height = (int)(top - bottom);

        // The box collider is sized to the whole bounding box and uses the background's pivot.
        setBoxColliderSize(m_background.pivot, m_width, m_height, 0f, 0f, 0, 0);
    }

    /// <summary>
    /// Group id 0 removes the toggle from any NGUI toggle group.
    /// </summary>
    public void setGroup(UICheckButtonWrapperGroup group)
    {
        m_group = group;

        if (m_group != null)
        {
            m_toggle.group = m_group.getGroupId();
        }
        else
        {
            m_toggle.group = 0;
        }
    }

    /// <summary>
    /// Returns when the toggle already matches the cache, which covers the echo from setCheckInner.
    /// A real user change is forwarded with notification on.
    /// </summary>
    protected void onToggleValueChange()
    {
        if (m_toggle.value == m_isChecked)
        {
            return;
        }
        onCheckChange(m_toggle.value, true);
    }

    /// <summary>
    /// With a group, the group decides how this and the other members change. Without one, the
    /// value is applied directly.
    /// </summary>
    protected void onCheckChange(bool selected, bool noti)
    {
        if (m_group != null)
        {
            m_group.selectChildWrapperManually(this, selected, noti);
        }
        else
        {
            setCheckInner(selected, noti);
        }
    }

    /// <summary>
    /// Only ever checks, never unchecks, and always notifies listeners.
    /// </summary>
    public void notifyClickButton()
    {
        setCheck(true, true);
    }

    public void setCheck(bool value, bool noti)
    {
        onCheckChange(value, noti);
    }

    /// <summary>
    /// Applies the value without going back to the group and without notifying, so a group can set
    /// its members without recursing.
    /// </summary>
    public void setCheckByGroup(bool value)
    {
        setCheckInner(value, false);
    }

    protected void setCheckInner(bool value, bool noti)
    {
        m_isChecked = value;
        // Setting the toggle value can raise onChange, which comes back here through
        // onToggleValueChange; the cached flag is set first so that handler sees no change and returns.
        m_toggle.value = value;

        // Each registered listener receives this wrapper and the new cached value.
        if (noti)
        {
            iterateListener<bool>(processButtonCheck, m_isChecked);
        }
    }

    protected void processButtonCheck(IUICheckButtonWrapperEventListener listener, bool isChecked)
    {
        if (listener != null)
        {
            listener.onUICheckButtonWrapperCheck(this, isChecked);
        }
    }

    /// <summary>
    /// Unsubscribes while m_toggle is still referenced, then drops the group without informing it,
    /// and disposes the sprites, toggle and label.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        EventDelegate.Remove(m_toggle.onChange, onToggleValueChange);

        m_group = null;

        UIWrapperHelper.instance.dispose(m_foreground, false, destroy, true);
        m_foreground = null;
        UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
        m_background = null;
        UIWrapperHelper.instance.dispose(m_toggle, false, destroy, true);
        m_toggle = null;

        UIWrapperHelper.instance.dispose(m_label, false, destroy, true);
        m_label = null;

        base.onDispose(destroy);
    }
}
