/*
 * Forwards Unity animation events, which call these methods by name, to delegate fields that other
 * code assigns, unpacking each event's argument into the form its delegate takes. One shared lock
 * flag, set through lockFrame, makes the forwarding methods return at once, and a handler left
 * null is skipped. NotifyFrame instead broadcasts the event's values as a PureMVC notification.
 */
using UnityEngine;

public class FrameNotifyVO
{
    public int intParam;
    public float floatParam;
}

public class AnimationFrame : MonoBehaviour
{
    public enum FrameType
    {
        Attack = 0,
        Move,
        Sky,
        TimeScale,
        Shake,
        Effect,
        BodyEffect,
        ActionEffect,
        Audio,
        FootStep,
        Max
    }

    /// <summary>
    /// Handlers are public fields set from outside; while one is null, its matching event is
    /// ignored.
    /// </summary>
    public DelegateintFrame m_attackFun;
    public DelegateFrame m_moveFun;
    public DelegateBoolFrame m_gravityFun;
    public DelegateFloatFrame m_timeFun;
    public DelegateintFrame m_shakeFun;
    public DelegateFrame m_effectFun;
    public DelegateFrame m_bodyFun;
    public DelegateFrame m_actionFun;
    public DelegateStringFrame m_audioFun;
    public DelegateEmptyFrame m_footStepFun;
    
    /// <summary>
    /// While true, events are dropped rather than queued, until lockFrame(false) is called.
    /// </summary>
    private bool m_lockFrame = false;

    public void lockFrame(bool value)
    {
        m_lockFrame = value;
    }

    void AttackFrame(AnimationEvent param)
    {
        if( m_lockFrame )
        {
            return;
        }
        if (m_attackFun != null)
        {
            // Only the event's intParameter reaches the handler; its float and string values are
            // discarded.
            m_attackFun(param.intParameter);
        }
    }

    void MoveFrame(AnimationEvent param)
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_moveFun != null)
        {
            m_moveFun(param);
        }
    }

    void SkyFrame(int param)
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_gravityFun != null)
        {
            // Any non-zero int becomes true, e.g. 0 gives false while 1 or -3 give true.
            m_gravityFun(0 != param);
        }
    }

    /// <summary>
    /// The default of 1 applies only when this is called with no argument.
    /// </summary>
    void TimeFrame(float scale = 1)
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_timeFun != null)
        {
            m_timeFun(scale);
        }
    }

    void ShakeFrame(int param)
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_shakeFun != null)
        {
            m_shakeFun(param);
        }
    }

    void EffectFrame( AnimationEvent param )
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_effectFun != null)
        {
            m_effectFun(param);
        }
    }

    void BodyEffect(AnimationEvent param)
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_bodyFun != null)
        {
            m_bodyFun(param);
        }
    }


    void ActionEffect(AnimationEvent param)
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_actionFun != null)
        {
            m_actionFun(param);
        }
    }

    void TestFrame( int param )
    {
    }

    void AudioFrame(string param)
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_audioFun != null)
        {
            m_audioFun(param);
        }
    }

    void FootStepFrame()
    {
        if (m_lockFrame)
        {
            return;
        }
        if (m_footStepFun != null)
        {
            m_footStepFun();
        }
    }
    
    void NotifyFrame( AnimationEvent param )
    {
        if (m_lockFrame)
        {
            return;
        }

        FrameNotifyVO vo = new FrameNotifyVO();
        vo.floatParam = param.floatParameter;
        vo.intParam = param.intParameter;
        // The event's stringParameter is the notification name, and a new FrameNotifyVO carrying
        // its float and int values is the body; no delegate field is used.
        PureMVC.Patterns.Facade.Instance.SendNotification(param.stringParameter, vo);
    }
}
