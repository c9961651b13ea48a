// NGUI stand-in (UI plug-in replacement): UICamera, the UI event system: the static touch and hover state, and Notify, which sends an event (OnClick, OnPress, OnDrag, ...) to an object and the generic handler. No input is read; events are raised by code (the game or a test), and the ray hit is the mouse's object (set by a touch) until a frame ends with the button up.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ControlScheme
    {
        Mouse,
        Touch,
        Controller,
    }

    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    /// <summary>State of one touch (or the mouse).</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public Camera pressedCam;
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public float pressTime = 0f;
        public float clickTime = 0f;
        public ClickNotification clickNotification = ClickNotification.Always;
        public bool touchBegan = true;
        public bool pressStarted = false;
        public bool dragStarted = false;

        public float deltaTime { get { return Time.realtimeSinceStartup - pressTime; } }

    }

    static public List<UICamera> list = new List<UICamera>();

    static public Vector2 lastTouchPosition = Vector2.zero;
    static public Vector3 lastWorldPosition = Vector3.zero;
    static public UICamera current = null;
    static public Camera currentCamera = null;
    static public ControlScheme currentScheme = ControlScheme.Mouse;
    static public int currentTouchID = -100;
    static MouseOrTouch mMouse = new MouseOrTouch();
    /// <summary>The touch the current event comes from (the mouse's state unless an event set another).</summary>
    static public MouseOrTouch currentTouch = mMouse;
    static public bool inputHasFocus = false;
    static public GameObject genericEventHandler;
    static public GameObject fallThrough;
    static public bool isDragging = false;

    static GameObject mHover;
    static GameObject mSelected;
    static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

    Camera mCam = null;

    /// <summary>The Camera on the same object.</summary>
    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    public new Camera camera { get { return cachedCamera; } }

    static public UICamera mainCamera
    {
        get
        {
            UICamera mouse = (list.Count > 0) ? list[0] : null;
            return mouse;
        }
    }

    static public UICamera eventHandler { get { return mainCamera; } }

    /// <summary>The object under the touch or mouse.</summary>
    static public GameObject hoveredObject
    {
        get { return mHover; }
        set
        {
            if (mHover == value) return;
            if (mHover != null) Notify(mHover, "OnHover", false);
            mHover = value;
            if (mHover != null) Notify(mHover, "OnHover", true);
        }
    }

    static public GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            if (mSelected != null) Notify(mSelected, "OnSelect", false);
            mSelected = value;
            if (mSelected != null) Notify(mSelected, "OnSelect", true);
        }
    }

    /// <summary>The object the last UI ray hit, i.e. the one under the touch.</summary>
    static public GameObject getRayHitObject()
    {
        if (currentTouch != null && currentTouch.current != null) return currentTouch.current;
        return mHover;
    }

    static public bool IsHighlighted(GameObject go)
    {
        if (currentScheme == ControlScheme.Mouse) return (mHover == go);
        if (currentScheme == ControlScheme.Controller) return (mSelected == go);
        return false;
    }

    static public bool IsPressed(GameObject go)
    {
        if (mMouse.pressed == go) return true;
        foreach (KeyValuePair<int, MouseOrTouch> touch in mTouches)
            if (touch.Value.pressed == go) return true;
        return false;
    }

    static public MouseOrTouch GetMouse(int button) { return mMouse; }

    static public MouseOrTouch GetTouch(int id)
    {
        MouseOrTouch touch;
        if (!mTouches.TryGetValue(id, out touch))
        {
            touch = new MouseOrTouch();
            touch.pressTime = Time.realtimeSinceStartup;
            touch.touchBegan = true;
            mTouches.Add(id, touch);
        }
        return touch;
    }

    static public void RemoveTouch(int id) { mTouches.Remove(id); }

    /// <summary>The UICamera that draws the given layer.</summary>
    static public UICamera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        for (int i = 0; i < list.Count; ++i)
        {
            UICamera cam = list[i];
            Camera uc = cam.cachedCamera;
            if ((uc != null) && (uc.cullingMask & layerMask) != 0) return cam;
        }
        return null;
    }

    /// <summary>Sends an event to the object (SendMessage) and to the generic event handler; sets current while it runs.</summary>
    static public void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !NGUITools.GetActive(go)) return;

        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);

        if (genericEventHandler != null && genericEventHandler != go)
            genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>Once a frame has seen the mouse button (a touch) up, nothing is under it any more: the ray hit ends.</summary>
    void LateUpdate()
    {
        if (!Input.GetMouseButton(0)) mMouse.current = null;
    }
}
