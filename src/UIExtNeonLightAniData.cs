/*
 * Holds the settings for one stage of the neon light animation, along with its own timer. The
 * delay is counted first and the duration after it. The flash duration and the cached flash curve
 * are computed the same way as the light's defaults.
 */
using UnityEngine;

public class UIExtNeonLightAniData : MonoBehaviour
{
    public int threadCount = 1;
    public int abreastCount = 1;
    public bool resetAllLights = true;
    public float duration = 0;
    public float delay = 0;

    public float flashRoundSpeed = 0;
    public float flashStay = 0;
    public bool reverse = false;
    public bool pingpong = false;
    public bool fromCenter = false;
    public float threadInterval = 0;
    public float interval = 0;

    protected AnimationCurve m_flashCurve = null;

    protected float m_timeCount = 0;
    protected float m_delayCount = 0;

    public void resetTime()
    {
        m_timeCount = 0;
        m_delayCount = 0;
    }

    public bool addTime(float deltaTime)
    {
        // The call that completes the delay still returns false, and counting starts on the next
        // call. For example, with delay 0.5 and deltaTime 0.3, the calls return false, false, then
        // true.
        if( delay > 0 && m_delayCount < delay )
        {
            m_delayCount += deltaTime;
            return false;
        }
        m_timeCount += deltaTime;
        return true;
    }

    public bool timeIsOver()
    {
        // A duration of 0 ends the stage after its first counted frame.
        return m_timeCount >= duration;
    }

    public float getFlashDuration()
    {
        return flashRoundSpeed * 2 + flashStay;
    }

    public AnimationCurve getFlashCurve()
    {
        initFlashCurve();
        return m_flashCurve;
    }

    protected void initFlashCurve()
    {
        // Built once and cached, so later changes to flashRoundSpeed or flashStay do not change
        // the curve.
        if( m_flashCurve == null )
        {
            m_flashCurve = AnimationCurve.Linear( 0, 0, 1, 0 );
            if( flashStay > 0 )
            {
                float time = 0;
                time = flashRoundSpeed / getFlashDuration();
                m_flashCurve.AddKey( time, 1 );
                m_flashCurve.AddKey( 1 - time, 1 );
            }
            else
            {
                m_flashCurve.AddKey( 0.5f, 1 );
            }
        }
    }
}
