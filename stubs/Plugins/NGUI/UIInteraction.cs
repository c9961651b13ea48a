// NGUI stand-in (UI plug-in replacement): interaction components: UIEventListener (delegates fired by the events sent to its object), UIInput, UIToggle, UIButtonColor, UIButtonOffset, UIButtonRotation, UIPlaySound, UIDragObject, UIDraggableCamera, UICursor and UITextList.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Holds delegates for the UI events its object receives (OnClick, OnPress, OnDrag, ...).</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    public object parameter;

    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;
    public VoidDelegate onDragOver;
    public VoidDelegate onDragOut;
    public VoidDelegate onDragEnd;
    public ObjectDelegate onDrop;

    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragOver() { if (onDragOver != null) onDragOver(gameObject); }
    void OnDragOut() { if (onDragOut != null) onDragOut(gameObject); }
    void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }

    /// <summary>The listener on go, added if missing.</summary>
    static public UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>A text input field: holds the value (shown on its label), the default text and the limits; submit and change callbacks fire when the value is submitted or changed.</summary>
public class UIInput : MonoBehaviour
{
    public enum InputType
    {
        Standard,
        AutoCorrect,
        Password,
    }

    public enum Validation
    {
        None,
        Integer,
        Float,
        Alphanumeric,
        Username,
        Name,
    }

    public delegate char OnValidate(string text, int charIndex, char addedChar);
    public delegate void OnSelectCallback();

    static public UIInput current;
    static public UIInput selection;

    public UILabel label;
    public InputType inputType = InputType.Standard;
    public Validation validation = Validation.None;
    public int characterLimit = 0;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnValidate onValidate;
    /// <summary>Called when the input gets or loses the focus.</summary>
    public OnSelectCallback onSelectCallback;
    public OnSelectCallback onDeselectCallback;

    [SerializeField][HideInInspector] protected string mValue;
    protected string mDefaultText = "";
    protected Color mDefaultColor = Color.white;

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value;
            UpdateLabel();
        }
    }

    public string text { get { return value; } set { this.value = value; } }

    public string value
    {
        get { return mValue ?? ""; }
        set
        {
            if (value == null) value = "";
            value = value.Replace("\\b", "\b");
            value = Validate(value);

            if (mValue != value)
            {
                mValue = value;
                UpdateLabel();
                ExecuteOnChange();
            }
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (!value)
            {
                if (isSelected) OnSelect(false);
            }
            else OnSelect(true);
        }
    }

    public bool selected { get { return isSelected; } set { isSelected = value; } }

    /// <summary>The value cut to characterLimit and to the validation's characters.</summary>
    public string Validate(string val)
    {
        if (string.IsNullOrEmpty(val)) return "";

        StringBuilder sb = new StringBuilder(val.Length);
        for (int i = 0; i < val.Length; ++i)
        {
            char c = val[i];
            if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
            else if (validation != Validation.None) c = Validate(sb.ToString(), sb.Length, c);
            if (c != 0) sb.Append(c);
        }

        if (characterLimit > 0 && sb.Length > characterLimit) return sb.ToString(0, characterLimit);
        return sb.ToString();
    }

    protected char Validate(string text, int pos, char ch)
    {
        if (validation == Validation.None) return ch;
        if (validation == Validation.Integer)
        {
            if (ch >= '0' && ch <= '9') return ch;
            if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
        }
        else if (validation == Validation.Float)
        {
            if (ch >= '0' && ch <= '9') return ch;
            if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
            if (ch == '.' && !text.Contains(".")) return ch;
        }
        else if (validation == Validation.Alphanumeric || validation == Validation.Username)
        {
            if (ch >= 'A' && ch <= 'Z') return validation == Validation.Username ? (char)(ch - 'A' + 'a') : ch;
            if (ch >= 'a' && ch <= 'z') return ch;
            if (ch >= '0' && ch <= '9') return ch;
        }
        else if (validation == Validation.Name)
        {
            if (char.IsLetter(ch) || ch == ' ' || ch == '\'') return ch;
        }
        return (char)0;
    }

    /// <summary>Fires onSubmit with this input as current.</summary>
    public void Submit()
    {
        if (NGUITools.GetActive(this))
        {
            current = this;
            EventDelegate.Execute(onSubmit);
            current = null;
        }
    }

    protected void ExecuteOnChange()
    {
        if (current == null && EventDelegate.IsValid(onChange))
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    /// <summary>Shows the value (or the default text when empty; stars for a password) on the label.</summary>
    public void UpdateLabel()
    {
        if (label == null) return;
        string v = value;
        if (string.IsNullOrEmpty(v) && !isSelected)
        {
            label.text = mDefaultText;
            return;
        }
        if (inputType == InputType.Password) label.text = new string('*', v.Length);
        else label.text = v;
    }

    protected virtual void Start()
    {
        if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
        if (label != null) mDefaultColor = label.color;
        UpdateLabel();
    }

    /// <summary>
    /// Selecting here only updates the label and fires the callbacks. No keyboard text is read, so
    /// value changes only when code sets it. NGUI's UIInput takes typed input while it is selected.
    /// </summary>
    protected virtual void OnSelect(bool isSelected)
    {
        if (isSelected)
        {
            if (selection != null && selection != this) selection.OnSelect(false);
            selection = this;
            UpdateLabel();
            if (onSelectCallback != null) onSelectCallback();
        }
        else if (selection == this)
        {
            selection = null;
            UpdateLabel();
            if (onDeselectCallback != null) onDeselectCallback();
        }
    }

    protected virtual void OnDisable()
    {
        if (selection == this) isSelected = false;
    }
}

/// <summary>A check box / radio button: holds its state, shows it on the active sprite, and keeps one toggle on per group.</summary>
public class UIToggle : UIWidgetContainer
{
    static public BetterList<UIToggle> list = new BetterList<UIToggle>();
    static public UIToggle current;

    public delegate bool Validate(bool choice);

    public int group = 0;
    public UIWidget activeSprite;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public Validate validator;

    [HideInInspector][SerializeField] bool mIsActive = true;

    bool mStarted = false;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value);
        }
    }

    public bool isColliderEnabled { get { return GetComponent<Collider>() != null; } }

    /// <summary>The toggle that is on in the group.</summary>
    static public UIToggle GetActiveToggle(int group)
    {
        for (int i = 0; i < list.size; ++i)
        {
            UIToggle toggle = list[i];
            if (toggle != null && toggle.group == group && toggle.mIsActive) return toggle;
        }
        return null;
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled && isColliderEnabled && UICamera.currentTouchID != -2) value = !value;
    }

    /// <summary>Sets the state; in a group, turning one on turns the others off. Fires onChange.</summary>
    public void Set(bool state)
    {
        if (validator != null && !validator(state)) return;

        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        }
        else if (mIsActive != state)
        {
            if (group != 0 && state)
            {
                for (int i = 0, imax = list.size; i < imax; )
                {
                    UIToggle cb = list[i];
                    if (cb != this && cb.group == group) cb.Set(false);
                    if (list.size != imax)
                    {
                        imax = list.size;
                        i = 0;
                    }
                    else ++i;
                }
            }

            mIsActive = state;

            if (activeSprite != null) activeSprite.alpha = mIsActive ? 1f : 0f;

            if (current == null)
            {
                UIToggle tog = current;
                current = this;
                if (EventDelegate.IsValid(onChange)) EventDelegate.Execute(onChange);
                current = tog;
            }
        }
    }
}

/// <summary>Gives the target widget a colour per button state (normal, hover, pressed, disabled).</summary>
public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;
    public float duration = 0.2f;

    [System.NonSerialized] protected Color mStartingColor;
    [System.NonSerialized] protected Color mDefaultColor;
    [System.NonSerialized] protected bool mInitDone = false;
    [System.NonSerialized] protected UIWidget mWidget;
    [System.NonSerialized] protected State mState = State.Normal;

    public State state { get { return mState; } set { SetState(value, false); } }

    public Color defaultColor
    {
        get
        {
            if (!mInitDone) OnInit();
            return mDefaultColor;
        }
        set
        {
            if (!mInitDone) OnInit();
            mDefaultColor = value;
            State st = mState;
            mState = State.Disabled;
            SetState(st, false);
        }
    }

    public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

    protected virtual void OnInit()
    {
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        if (tweenTarget != null) mWidget = tweenTarget.GetComponent<UIWidget>();
        if (mWidget != null)
        {
            mDefaultColor = mWidget.color;
            mStartingColor = mDefaultColor;
        }
    }

    protected virtual void OnEnable()
    {
        if (mInitDone) OnHover(UICamera.IsHighlighted(gameObject));
    }

    protected virtual void OnDisable()
    {
        if (mInitDone && tweenTarget != null) SetState(State.Normal, true);
    }

    protected virtual void OnHover(bool isOver)
    {
        if (isEnabled)
        {
            if (!mInitDone) OnInit();
            if (tweenTarget != null) SetState(isOver ? State.Hover : State.Normal, false);
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled)
        {
            if (!mInitDone) OnInit();
            if (tweenTarget != null)
            {
                if (isPressed) SetState(State.Pressed, false);
                else SetState(UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal, false);
            }
        }
    }

    public virtual void SetState(State state, bool instant)
    {
        if (!mInitDone)
        {
            mInitDone = true;
            OnInit();
        }

        if (mState != state)
        {
            mState = state;
            UpdateColor(instant);
        }
    }

    /// <summary>
    /// The colour is set at once, whatever instant and duration say. NGUI's UIButtonColor tweens it
    /// over duration unless instant is true.
    /// </summary>
    public void UpdateColor(bool instant)
    {
        if (mWidget == null) return;
        switch (mState)
        {
            case State.Hover: mWidget.color = hover; break;
            case State.Pressed: mWidget.color = pressed; break;
            case State.Disabled: mWidget.color = disabledColor; break;
            default: mWidget.color = mDefaultColor; break;
        }
    }
}

/// <summary>Moves the target by an offset while the button is hovered or pressed.</summary>
public class UIButtonOffset : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = Vector3.zero;
    public Vector3 pressed = new Vector3(2f, -2f);
    public float duration = 0.2f;

    Vector3 mPos;
    bool mStarted = false;

    void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            if (tweenTarget == null) tweenTarget = transform;
            mPos = tweenTarget.localPosition;
        }
    }

    void OnEnable() { if (mStarted) OnHover(UICamera.IsHighlighted(gameObject)); }

    void OnDisable()
    {
        if (mStarted && tweenTarget != null)
        {
            TweenPosition tc = tweenTarget.GetComponent<TweenPosition>();
            if (tc != null)
            {
                tc.value = mPos;
                tc.enabled = false;
            }
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (!mStarted) Start();
            TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? mPos + pressed :
                (UICamera.IsHighlighted(gameObject) ? mPos + hover : mPos)).method = UITweener.Method.EaseInOut;
        }
    }

    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (!mStarted) Start();
            TweenPosition.Begin(tweenTarget.gameObject, duration, isOver ? mPos + hover : mPos).method = UITweener.Method.EaseInOut;
        }
    }
}

/// <summary>Rotates the target while the button is hovered or pressed.</summary>
public class UIButtonRotation : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = Vector3.zero;
    public Vector3 pressed = Vector3.zero;
    public float duration = 0.2f;

    Quaternion mRot;
    bool mStarted = false;

    void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            if (tweenTarget == null) tweenTarget = transform;
            mRot = tweenTarget.localRotation;
        }
    }

    void OnEnable() { if (mStarted) OnHover(UICamera.IsHighlighted(gameObject)); }

    void OnDisable()
    {
        if (mStarted && tweenTarget != null)
        {
            TweenRotation tr = tweenTarget.GetComponent<TweenRotation>();
            if (tr != null)
            {
                tr.value = mRot;
                tr.enabled = false;
            }
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (!mStarted) Start();
            TweenRotation.Begin(tweenTarget.gameObject, duration, isPressed ? mRot * Quaternion.Euler(pressed) :
                (UICamera.IsHighlighted(gameObject) ? mRot * Quaternion.Euler(hover) : mRot)).method = UITweener.Method.EaseInOut;
        }
    }

    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (!mStarted) Start();
            TweenRotation.Begin(tweenTarget.gameObject, duration, isOver ? mRot * Quaternion.Euler(hover) : mRot).method = UITweener.Method.EaseInOut;
        }
    }
}

/// <summary>Plays a sound on a button event (no audio device here: Play does nothing audible).</summary>
public class UIPlaySound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        Custom,
    }

    public Trigger trigger = Trigger.OnClick;
    [Range(0f, 1f)] public float volume = 1f;
    [Range(0f, 2f)] public float pitch = 1f;

    /// <summary>Times Play was called.</summary>
    [System.NonSerialized] public int playCount = 0;

    void OnClick()
    {
        // Only the OnClick trigger is answered in this stub. The hover, press and release triggers
        // never play, unlike NGUI's UIPlaySound.
        if (trigger == Trigger.OnClick) Play();
    }

    /// <summary>
    /// Play only counts the call and plays no clip. NGUI's UIPlaySound plays its audio clip at the
    /// set volume and pitch.
    /// </summary>
    public void Play()
    {
        ++playCount;
    }
}

/// <summary>Moves its target by the drag delta.</summary>
public class UIDragObject : MonoBehaviour
{
    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public Transform target;
    public bool restrictWithinPanel = false;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public float momentumAmount = 35f;
    [SerializeField] protected Vector3 scale = new Vector3(1f, 1f, 0f);

    protected bool mPressed = false;

    protected virtual void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && target != null) mPressed = pressed;
    }

    /// <summary>
    /// The target moves straight by the scaled delta. dragEffect, momentumAmount and
    /// restrictWithinPanel are never read in this stub. NGUI's UIDragObject adds momentum, a
    /// spring-back and limits within the panel.
    /// </summary>
    protected virtual void OnDrag(Vector2 delta)
    {
        if (mPressed && enabled && NGUITools.GetActive(gameObject) && target != null)
        {
            float adj = UIRoot.GetPixelSizeAdjustment(gameObject);
            Vector3 offset = new Vector3(delta.x * scale.x, delta.y * scale.y, 0f) * adj;
            target.localPosition += offset;
        }
    }
}

/// <summary>A camera moved by dragging (UIDragCamera sends it Press, Drag and Scroll).</summary>
[RequireComponent(typeof(Camera))]
public class UIDraggableCamera : MonoBehaviour
{
    public Vector2 scale = Vector2.one;
    public float scrollWheelFactor = 0f;
    public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
    public bool smoothDragStart = true;
    public float momentumAmount = 35f;

    Transform mTrans;
    bool mPressed = false;
    float mScroll = 0f;

    public void Press(bool isPressed)
    {
        if (mTrans == null) mTrans = transform;
        mPressed = isPressed;
    }

    /// <summary>
    /// The camera moves even when it is not pressed, with no momentum and no smooth start. This is
    /// unlike NGUI's UIDraggableCamera.
    /// </summary>
    public void Drag(Vector2 delta)
    {
        if (mTrans == null) mTrans = transform;
        float adj = UIRoot.GetPixelSizeAdjustment(gameObject);
        Vector2 offset = Vector2.Scale(delta, -scale) * adj;
        mTrans.localPosition += new Vector3(offset.x, offset.y, 0f);
    }

    public void Scroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject))
        {
            if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) mScroll = 0f;
            // mScroll only builds up in this stub, and nothing here moves the camera by it. NGUI's
            // UIDraggableCamera applies it to the camera each frame.
            mScroll += delta * scrollWheelFactor;
        }
    }
}

/// <summary>A sprite that follows the mouse: Update places it at the mouse position seen through uiCamera.</summary>
[RequireComponent(typeof(UISprite))]
public class UICursor : MonoBehaviour
{
    static public UICursor instance;

    public Camera uiCamera;

    Transform mTrans;
    UISprite mSprite;

    void Awake() { instance = this; }

    void OnDestroy() { if (instance == this) instance = null; }

    void Start()
    {
        mTrans = transform;
        mSprite = GetComponentInChildren<UISprite>();
        if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void Update()
    {
        if (mTrans == null || uiCamera == null) return;
        Vector3 pos = Input.mousePosition;
        pos.x = Mathf.Clamp01(pos.x / Screen.width);
        pos.y = Mathf.Clamp01(pos.y / Screen.height);
        mTrans.position = uiCamera.ViewportToWorldPoint(pos);
    }
}

/// <summary>A scrolling list of text lines shown on a label: Add appends a paragraph, scrollValue picks the first line shown.</summary>
public class UITextList : MonoBehaviour
{
    public enum Style
    {
        Text,
        Chat,
    }

    public delegate void OnClickCallback();

    public UILabel textLabel;
    public UIProgressBar scrollBar;
    public Style style;
    public int paragraphHistory = 100;
    /// <summary>Called when the list is clicked.</summary>
    public OnClickCallback onClick;

    protected float mScroll = 0f;
    protected int mTotalLines = 0;
    protected int mLastWidth = 0;
    protected int mLastHeight = 0;

    protected class Paragraph
    {
        public string text;
        public string[] lines;
    }

    protected List<Paragraph> mParagraphs = new List<Paragraph>();

    public bool isValid { get { return textLabel != null && textLabel.ambigiousFont != null; } }

    /// <summary>Scroll position, 0 (top) .. 1 (bottom).</summary>
    public float scrollValue
    {
        get { return mScroll; }
        set
        {
            value = Mathf.Clamp01(value);
            if (textLabel != null && mScroll != value)
            {
                if (scrollBar != null) scrollBar.value = value;
                else
                {
                    mScroll = value;
                    UpdateVisibleText();
                }
            }
        }
    }

    protected float lineHeight { get { return (textLabel != null) ? textLabel.fontSize + textLabel.spacingY : 20f; } }

    protected int scrollHeight
    {
        get
        {
            if (textLabel == null) return 0;
            int maxLines = Mathf.FloorToInt((float)textLabel.height / lineHeight);
            return Mathf.Max(0, mTotalLines - maxLines);
        }
    }

    public void Clear()
    {
        mParagraphs.Clear();
        UpdateVisibleText();
    }

    void Start()
    {
        if (textLabel == null) textLabel = GetComponentInChildren<UILabel>();
        if (scrollBar != null) EventDelegate.Add(scrollBar.onChange, OnScrollBar);
        textLabel.overflowMethod = UILabel.Overflow.ClampContent;
        if (style == Style.Chat)
        {
            textLabel.pivot = UIWidget.Pivot.BottomLeft;
            scrollValue = 1f;
        }
        else
        {
            textLabel.pivot = UIWidget.Pivot.TopLeft;
            scrollValue = 0f;
        }
    }

    void Update()
    {
        if (textLabel != null && (textLabel.width != mLastWidth || textLabel.height != mLastHeight))
        {
            mLastWidth = textLabel.width;
            mLastHeight = textLabel.height;
            Rebuild();
        }
    }

    void OnClick()
    {
        if (onClick != null) onClick();
    }

    public void OnScroll(float val)
    {
        int sh = scrollHeight;
        if (sh != 0)
        {
            val *= lineHeight;
            scrollValue = mScroll - val / sh;
        }
    }

    public void OnDrag(Vector2 delta)
    {
        int sh = scrollHeight;
        if (sh != 0)
        {
            float val = delta.y / lineHeight;
            scrollValue = mScroll + val / sh;
        }
    }

    void OnScrollBar()
    {
        mScroll = UIProgressBar.current.value;
        UpdateVisibleText();
    }

    public void Add(string text) { Add(text, true); }

    protected void Add(string text, bool updateVisible)
    {
        Paragraph ce = null;
        if (mParagraphs.Count < paragraphHistory)
        {
            ce = new Paragraph();
        }
        else
        {
            ce = mParagraphs[0];
            mParagraphs.RemoveAt(0);
        }

        ce.text = text;
        mParagraphs.Add(ce);
        Rebuild();
    }

    /// <summary>Wraps every paragraph to the label's width and shows the lines at the scroll position.</summary>
    protected void Rebuild()
    {
        if (textLabel == null) return;
        mTotalLines = 0;
        textLabel.UpdateNGUIText();
        NGUIText.rectHeight = 1000000;
        NGUIText.regionHeight = 1000000;
        NGUIText.maxLines = 0;

        for (int i = 0; i < mParagraphs.Count; ++i)
        {
            string final;
            Paragraph p = mParagraphs[i];
            NGUIText.WrapText(p.text, out final, false, true);
            p.lines = final.Split('\n');
            mTotalLines += p.lines.Length;
        }

        mTotalLines = 0;
        for (int i = 0, imax = mParagraphs.Count; i < imax; ++i)
            mTotalLines += mParagraphs[i].lines.Length;

        if (scrollBar != null)
        {
            UIScrollBar sb = scrollBar as UIScrollBar;
            if (sb != null) sb.barSize = (mTotalLines == 0 ? 1f : 1f - (float)scrollHeight / mTotalLines);
        }

        UpdateVisibleText();
    }

    protected void UpdateVisibleText()
    {
        if (textLabel == null) return;
        if (mParagraphs.Count == 0)
        {
            textLabel.text = "";
            return;
        }

        int maxLines = Mathf.FloorToInt((float)textLabel.height / lineHeight);
        if (maxLines < 1) maxLines = 1;
        int sh = Mathf.Max(0, mTotalLines - maxLines);
        int offset = Mathf.RoundToInt(mScroll * sh);
        if (offset < 0) offset = 0;

        StringBuilder final = new StringBuilder();

        for (int i = 0, imax = mParagraphs.Count; maxLines > 0 && i < imax; ++i)
        {
            Paragraph p = mParagraphs[i];
            if (p.lines == null) continue;

            for (int b = 0, bmax = p.lines.Length; maxLines > 0 && b < bmax; ++b)
            {
                string s = p.lines[b];

                if (offset > 0)
                {
                    --offset;
                }
                else
                {
                    if (final.Length > 0) final.Append("\n");
                    final.Append(s);
                    --maxLines;
                }
            }
        }
        textLabel.text = final.ToString();
    }
}
