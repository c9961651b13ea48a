/*
 * Abstract base for clickable widgets. It tracks a Normal, Pressed or Disabled state and turns
 * incoming message methods such as OnPress and OnClick into overridable hooks. It also keeps
 * optional colour, scale, rotation and offset tween components aimed at one main target, and plays
 * a click sound chosen by buttonType. Subclasses react through onStateChange, onButtonClick,
 * onButtonPress and the related hooks. State changes fire only when the value actually differs, so
 * repeated or echoed events do not re-run the hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class UIAbstractButtonWrapper<T> : UIEventWrapper<T>, IUIBlock 
{
    /// <summary>
    /// Selects the click sound in playClickAudio: None plays nothing, Default plays the sound for
    /// getButtonRes(), and any other value is passed to the audio center as the type itself.
    /// </summary>
    public UIButtonWrapperDefine.ButtonType buttonType = UIButtonWrapperDefine.ButtonType.Default;

    /// <summary>
    /// Object that the tween components animate. Change it through mainTarget so that the attached
    /// tweens are retargeted by onMainTargetChange.
    /// </summary>
    [SerializeField, HideInInspector]
    GameObject m_mainTarget = null;

    /// <summary>
    /// Not serialized, so every instance starts as Normal. It is changed only through the state
    /// setter so that onStateChange runs on real transitions.
    /// </summary>
    UIButtonColor.State m_state = UIButtonColor.State.Normal;
    [SerializeField, HideInInspector]
    UIButtonColor m_buttonColor = null;
    [SerializeField, HideInInspector]
    UIButtonScale m_buttonScale = null;
    [SerializeField, HideInInspector]
    UIButtonRotation m_buttonRotation = null;
    [SerializeField, HideInInspector]
    UIButtonOffset m_buttonOffset = null;
    /// <summary>
    /// Found in onInitWrapper. While it is non-null, OnClickAnyway does not forward to OnClick.
    /// </summary>
    UIDragScrollView m_dragComp = null;

    /// <summary>
    /// Callbacks run in the order they were added, before onButtonClick. addClickCallback keeps
    /// each delegate in the list at most once.
    /// </summary>
    List<EventDelegate.Callback> m_clickCallbacks = new List<EventDelegate.Callback>();

    [SerializeField]
    string m_buttonKey = string.Empty;

    public string audioId_click = string.Empty;

    [SerializeField, HideInInspector]
    protected bool m_enableDefaultScale = true;

    [SerializeField, HideInInspector]
    public Vector2 m_responseOffset = Vector2.zero;
    [SerializeField, HideInInspector]
    public Vector2 m_responseSize = Vector2.zero;


    /// <summary>
    /// The default press-scale tween is created during init only when m_enableDefaultScale is set.
    /// Toggling enableDefaultScale later adds or removes it.
    /// </summary>
    protected override void onInit()
    {
        base.onInit();
        if (m_enableDefaultScale)
        {
            initDefaultScale();
        }
    }

    protected override void onInitWrapper()
    {
        base.onInitWrapper();
        m_dragComp = GetComponent<UIDragScrollView>();
    }
    
    public UIButtonColor.State state
    {
        get { return m_state; }
        // Returns early on an equal value. For example, OnPress(false) while already Normal does
        // not call onStateChange again.
        protected set
        {
            if (m_state == value)
            {
                return;
            }
            m_state = value;
            onStateChange(value);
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

    protected GameObject mainTarget
    {
        get
        {
            return m_mainTarget;
        }
        // Returns early on an equal value. Otherwise it stores the target and lets
        // onMainTargetChange point the existing tweens at it.
        set
        {
            if (m_mainTarget == value)
            {
                return;
            }
            m_mainTarget = value;
            onMainTargetChange(m_mainTarget);
        }
    }

    public bool enableDefaultScale
    {
        get
        {
            return m_enableDefaultScale;
        }
        // Turning the flag on creates or configures the UIButtonScale, and turning it off destroys
        // it. Setting the current value does nothing.
        set
        {
            if (m_enableDefaultScale == value)
            {
                return;
            }
            m_enableDefaultScale = value;
            if (m_enableDefaultScale)
            {
                initDefaultScale();
            }
            else
            {
                destroyDefaultScale();
            }
        }
    }

    /// <summary>
    /// Reuses a UIButtonScale already on this object, adds one if none exists, and then configures
    /// it. For example, a scale percent of 0.9 from the controller center gives a pressed scale of
    /// (0.9, 0.9, 0.9), and the tween size starts from the widget's current width and height.
    /// </summary>
    protected void initDefaultScale()
    {
        if (m_buttonScale == null)
        {
            m_buttonScale = gameObject.GetComponent<UIButtonScale>();
            if (m_buttonScale == null)
            {
                m_buttonScale = gameObject.AddComponent<UIButtonScale>();
            }
        }

        // Outside play mode the controller center is not read, so only the target and lock flags
        // below are applied.
        if (Application.isPlaying)
        {
            m_buttonScale.hover = Vector3.one;
            float scaleValue = TrueUIControllerCenter.instance.getButtonScalePercent();
            m_buttonScale.pressed = new Vector3(scaleValue, scaleValue, scaleValue);
            m_buttonScale.duration = TrueUIControllerCenter.instance.getButtonScaleDuration();
            m_buttonScale.tweenPivot = pivot;
            m_buttonScale.tweenSize = new Vector3(width, height, 0);
        }
        
        // Points the tween at this object's own transform rather than mainTarget. A later
        // mainTarget change retargets it through onMainTargetChange.
        m_buttonScale.setTweenTarget(transform);
        m_buttonScale.lockStartScale = true;
        m_buttonScale.keepButtonColliderSize = true;
    }

    /// <summary>
    /// Does nothing while the default scale is disabled or has no component.
    /// </summary>
    public void updateDefaultScale()
    {
        if (enableDefaultScale && m_buttonScale != null)
        {
            m_buttonScale.updateChildren();
        }
    }

    /// <summary>
    /// Destroys the scale component through the wrapper helper and clears the field so that later
    /// null checks skip it.
    /// </summary>
    protected void destroyDefaultScale()
    {
        if (m_buttonScale != null)
        {
            UIWrapperHelper.instance.destroy(m_buttonScale, false, true);
            m_buttonScale = null;
            setButtonScale(null);
        }
    }

    /// <summary>
    /// Duplicate delegates are ignored, so a callback runs at most once per click.
    /// </summary>
    public void addClickCallback(EventDelegate.Callback callback)
    {
        if (!m_clickCallbacks.Contains(callback))
        {
            m_clickCallbacks.Add(callback);
        }
    }

    public void removeClickCallback(EventDelegate.Callback callback)
    {
        if (m_clickCallbacks.Contains(callback))
        {
            m_clickCallbacks.Remove(callback);
        }
    }

    /// <summary>
    /// When the component is enabled, this brings state into line with isVisualEnabled and calls
    /// onEnableChange only when they disagree. The state is already set by then, so the matching
    /// assignment inside onEnableChange returns early and onStateChange fires once.
    /// </summary>
    void OnEnable()
    {
        if (isVisualEnabled && state == UIButtonColor.State.Disabled)
        {
            state = UIButtonColor.State.Normal;
            onEnableChange(isVisualEnabled);
        }
        else if (!isVisualEnabled && state != UIButtonColor.State.Disabled)
        {
            state = UIButtonColor.State.Disabled;
            onEnableChange(isVisualEnabled);
        }
    }

    void OnValidate()
    {
        onValidateWrapper();
    }

    /// <summary>
    /// A press sets Pressed and a release sets Normal, then the subclass hook runs.
    /// </summary>
    void OnPress(bool pressed)
    {
        state = pressed ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal;
        onButtonPress(pressed);
    }

    /// <summary>
    /// Registered callbacks run first, then onButtonClick(true), which in the base class plays the
    /// click sound.
    /// </summary>
    void OnClick()
    {
        if (m_clickCallbacks.Count > 0)
        {
            // Count is read on every pass, so a callback added during the loop also runs in this
            // pass.
            for (int i = 0; i < m_clickCallbacks.Count; i++)
            {
                m_clickCallbacks[i].Invoke();
            }
        }
        onButtonClick(true);
    }

    /// <summary>
    /// Forwards to OnClick only when this object has no UIDragScrollView.
    /// </summary>
    void OnClickAnyway()
    {
        if (m_dragComp == null)
        {
            OnClick();
        }
    }

    void OnDoubleClick()
    {
        onButtonDoubleClick();
    }

    /// <summary>
    /// Subclasses that override this should call the base version to keep the click sound when
    /// playAudio is true.
    /// </summary>
    protected virtual void onButtonClick(bool playAudio)
    {
        if (playAudio)
        {
            playClickAudio();
        }
    }

    protected virtual void onButtonDoubleClick()
    {

    }

    protected virtual void onButtonPress(bool pressed)
    {

    }

    /// <summary>
    /// Maps the enabled flag onto the state: true gives Normal and false gives Disabled.
    /// </summary>
    protected override void onEnableChange(bool enabled)
    {
        base.onEnableChange(enabled);
        state = enabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
    }

    protected virtual void onValidateWrapper()
    {

    }

    /// <summary>
    /// The colour tween target is assigned even when mainTarget is null, which clears it. The
    /// scale, rotation and offset tweens are retargeted only for a non-null target and otherwise
    /// keep their previous target.
    /// </summary>
    protected virtual void onMainTargetChange(GameObject mainTarget)
    {
        if (m_buttonColor != null)
        {
            m_buttonColor.tweenTarget = mainTarget;
        }

        if (mainTarget != null)
        {
            if (m_buttonScale != null)
            {
                m_buttonScale.setTweenTarget(mainTarget.transform);
            }
            if (m_buttonRotation != null)
            {
                m_buttonRotation.tweenTarget = mainTarget.transform;
            }
            if (m_buttonOffset != null)
            {
                m_buttonOffset.tweenTarget = mainTarget.transform;
            }
        }
    }

    protected virtual void onStateChange(UIButtonColor.State state)
    {

    }

    /// <summary>
    /// Keeps the scale tween's size in step with the widget width. onHeightChange does the same for
    /// height.
    /// </summary>
    protected override void onWidthChange(int value)
    {
        base.onWidthChange(value);

        if (m_buttonScale != null)
        {
            m_buttonScale.tweenSize.x = value;
        }
    }

    protected override void onHeightChange(int value)
    {
        base.onHeightChange(value);

        if (m_buttonScale != null)
        {
            m_buttonScale.tweenSize.y = value;
        }
    }

    /// <summary>
    /// Assigning a new colour component also attaches it to the current mainTarget, even if that
    /// target is null. The other setters below attach only to a non-null target.
    /// </summary>
    public void setButtonColor(UIButtonColor comp)
    {
        if (m_buttonColor == comp)
        {
            return;
        }
        m_buttonColor = comp;

        if (comp != null)
        {
            comp.tweenTarget = mainTarget;
        }
    }

    public UIButtonColor getButtonColor()
    {
        return m_buttonColor;
    }

    public void setButtonScale(UIButtonScale comp)
    {
        if (m_buttonScale == comp)
        {
            return;
        }
        m_buttonScale = comp;

        if (comp != null && mainTarget != null)
        {
            comp.setTweenTarget(mainTarget.transform);
        }
    }

    public UIButtonScale getButtonScale()
    {
        return m_buttonScale;
    }

    public void setButtonRotation(UIButtonRotation comp)
    {
        if (m_buttonRotation == comp)
        {
            return;
        }
        m_buttonRotation = comp;

        if (comp != null && mainTarget != null)
        {
            comp.tweenTarget = mainTarget.transform;
        }
    }

    public UIButtonRotation getButtonRotation()
    {
        return m_buttonRotation;
    }

    public void setButtonOffset(UIButtonOffset comp)
    {
        if (m_buttonOffset == comp)
        {
            return;
        }
        m_buttonOffset = comp;

        if (comp != null && mainTarget != null)
        {
            comp.tweenTarget = mainTarget.transform;
        }
    }

    public UIButtonOffset getButtonOffset()
    {
        return m_buttonOffset;
    }

    /// <summary>
    /// Default resolves the sound through getButtonRes, which is empty unless a subclass overrides
    /// it.
    /// </summary>
    protected void playClickAudio()
    {
        if (buttonType == UIButtonWrapperDefine.ButtonType.None)
        {
            return;
        }

        if (buttonType == UIButtonWrapperDefine.ButtonType.Default)
        {
            TrueUIAudioControllerCenter.instance.playUIButtonSound(getButtonRes(), audioId_click);
        }
        else
        {
            TrueUIAudioControllerCenter.instance.playUIButtonSound(buttonType, audioId_click);
        }
    }

    protected virtual string getButtonRes()
    {
        return string.Empty;
    }

    /// <summary>
    /// Clears the click list and sets it to null, so addClickCallback and removeClickCallback must
    /// not be called after disposal. The tweens are disposed through the helper with the destroy
    /// flag passed on, and the base disposal runs last.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        m_clickCallbacks.Clear();
        m_clickCallbacks = null;

        m_mainTarget = null;

        UIWrapperHelper.instance.dispose(m_buttonColor, false, destroy, true);
        m_buttonColor = null;
        UIWrapperHelper.instance.dispose(m_buttonScale, false, destroy, true);
        m_buttonScale = null;
        UIWrapperHelper.instance.dispose(m_buttonRotation, false, destroy, true);
        m_buttonRotation = null;
        UIWrapperHelper.instance.dispose(m_buttonOffset, false, destroy, true);
        m_buttonOffset = null;

        base.onDispose(destroy);
    }

    /// <summary>
    /// IUIBlock hooks. Blocking and unblocking only toggle isEnabled.
    /// </summary>
    public void onBlock()
    {
        isEnabled = false;
    }

    public void onUnBlock()
    {
        isEnabled = true;
    }
}
