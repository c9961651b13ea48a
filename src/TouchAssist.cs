/*
 * Tracks the first touch on screen as a small per-frame state machine and exposes it through a
 * scene-wide instance. Update first checks whether touch input is allowed and resets to None if it
 * is not. Otherwise a new touch goes from None to TouchRightNow, the next frame to Touching, and
 * to Touched on the frame the touch ends; Touched lasts one frame. Callers poll the state, the
 * touch position, the per-frame delta and a stored layer mask.
 */
using UnityEngine;
using CyviDor;
public class TouchAssist : MonoBehaviour
{
    public enum TouchState
    {
        None,
        TouchRightNow,
        Touching,
        Touched
    }
    private TouchState m_touchState;
    private Vector2 m_touchDeltaPosition = Vector2.zero;
    private Vector2 m_lastMousePosition = Vector2.zero;
    private Vector2 m_touchPosition = Vector2.zero;
    private bool m_touchStart;
    /// <summary>
    /// -1 sets every bit, which selects all layers in a Unity layer mask; this class only stores
    /// the value.
    /// </summary>
    private int m_touchLayerMask = -1;
    private bool m_ignoreUICover = false;
    private bool m_ignoreJoystickState = false;
    /// <summary>
    /// Defaults to true here, while isTouchAvailable's own default is false, so Update ignores open
    /// windows unless told otherwise.
    /// </summary>
    private bool m_ignoreWindowShown = true;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before any instance wakes and after
    /// that instance is destroyed; a second instance replaces the first.
    /// </summary>
    private static TouchAssist m_instance = null;
    public static TouchAssist instance
    {
        get
        {
            return m_instance;
        }
    }
    void Awake()
    {
        m_instance = this;
    }
    void OnDestroy()
    {
        m_instance = null;
    }
    void Update()
    {
        if (!TouchAssist.isTouchAvailable(m_ignoreUICover, m_ignoreJoystickState, m_ignoreWindowShown))
        {
            m_touchState = TouchState.None;
            m_touchStart = false;
            return;
        }
        // Only touch 0 is read; other fingers are ignored.
        if (Input.touchCount > 0)
        {
            Touch tempTouch = Input.GetTouch(0);
            if(!this.isTouching())
            {
                m_touchStart = true;
                m_touchState = TouchState.TouchRightNow;
            }
            else if(m_touchState == TouchState.TouchRightNow)
            {
                m_touchState = TouchState.Touching;
            }
            if(isTouching())
            {
                if(m_touchStart)
                {
                    // Example: a tap read as Began, Moved and Ended over three frames gives
                    // TouchRightNow, Touching, then Touched, and keeps the last position. The next
                    // frame with no touch sets None.
                    m_touchDeltaPosition = tempTouch.deltaPosition;
                    m_touchPosition = tempTouch.position;
                    if (tempTouch.phase == TouchPhase.Ended)
                    {
                        m_touchStart = false;
                        m_touchState = TouchState.Touched;
                    }
                }
                else
                {
                    m_touchDeltaPosition = Vector2.zero;
                }
            }
        }
        else if(this.isTouching())
        {
            // A touch that disappears without an Ended phase is still reported as Touched for one
            // frame.
            if(m_touchStart)
            {
                m_touchStart = false;
                m_touchState = TouchState.Touched;
            }
            else
            {
                m_touchDeltaPosition = Vector2.zero;
                m_touchState = TouchState.None;
            }
            
        }
        else if(this.m_touchState == TouchState.Touched)
        {
            m_touchStart = false;
            m_touchState = TouchState.None;
            m_touchDeltaPosition = Vector2.zero;
        }
    }
    public void setIgnoreUICover(bool value)
    {
        m_ignoreUICover = value;
    }
    public void setIgnoreJoystickState(bool value)
    {
        m_ignoreJoystickState = value;
    }
    public void setIgnoreWindowShown(bool value)
    {
        m_ignoreWindowShown = value;
    }
    /// <summary>
    /// Static, so callers can check the gates without an instance. Each ignore flag skips one
    /// check, while the scene-event lock, the function guide and an open prompt always block.
    /// </summary>
    public static bool isTouchAvailable(bool ignoreUICover = false,bool ignoreJoystickState = false,bool ignoreWindowShown = false)
    {
        if(!ignoreJoystickState)
        {
            if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.JOYSTICK_STATE))
            {
                return false;
            }
        }
        if(!ignoreUICover)
        {
            if(UIRootWrapper.instance.isUICovered())
            {
                return false;
            }
        }
        if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_SCENE_EVENT))
        {
            return false;
        }
        if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW))
        {
            return false;
        }
        if(PromptMediator.CurrentPrompt != PromptDefine.DisplayType.Max)
        {
            return false;
        }
        if(!ignoreWindowShown)
        {
            if (ApplicationControllerCenter.getInstance().windowApplicationController().hasWindowShown())
            {
                return false;
            }
        }
        return true;
    }
    public bool isTouching()
    {
        return (m_touchState == TouchState.TouchRightNow || m_touchState == TouchState.Touching);
    }
    public bool isTouchRightNow()
    {
        return m_touchState == TouchState.TouchRightNow;
    }
    public bool isTouched()
    {
        return m_touchState == TouchState.Touched;
    }
    public Vector2 getTouchDeltaPosition()
    {
        return m_touchDeltaPosition;
    }
    public Vector2 getTouchPosition()
    {
        return m_touchPosition;
    }
    public int getTouchLayerMask()
    {
        return m_touchLayerMask;
    }
    public void setTouchLayerMask(int value)
    {
        m_touchLayerMask = value;
    }
}
