/*
 * Generic base for timed environment transitions. setData assigns the data, and prepare clears the
 * running set and calls onPrepareInner, where subclasses register color or float updaters with a
 * slot index and a callback. update steps the running updaters each frame and passes every new
 * value to its callback. Updater objects persist per slot across prepare calls and are reset and
 * reconfigured rather than recreated.
 */
using UnityEngine;
using CyviDor;
using System.Collections.Generic;

public class EnvironmentDataUpdater<T>
{
    private T m_data = default(T);
    /// <summary>
    /// Indexed by slot, and may hold nulls for slots never used. Only updaters added since the last
    /// prepare are in the running list.
    /// </summary>
    private List<TimeUpdater> m_allUpdaters = new List<TimeUpdater>();
    private List<TimeUpdater> m_runningUpdaters = new List<TimeUpdater>();
    
    public EnvironmentDataUpdater()
    {

    }

    public void setData(T vData)
    {
        m_data = vData;
    }

    public T getData()
    {
        return m_data;
    }

    /// <summary>
    /// Does nothing without data. Otherwise it empties the running list before onPrepareInner adds
    /// this round's updaters, so slots that are not re-added stop being stepped.
    /// </summary>
    public void prepare()
    {
        if (m_data == null)
        {
            return;
        }
        
        m_runningUpdaters.Clear();
        onPrepareInner(m_data);
    }

    protected virtual void onPrepareInner(T vData)
    {

    }

    /// <summary>
    /// Pads the slot list with nulls up to vIndex; index 2 on an empty list adds three entries. An
    /// existing updater in the slot is reset and reused, then cast to ColorUpdater, so a slot must
    /// always hold the same kind of updater. The callback is stored as the updater's parameter and
    /// is called by update.
    /// </summary>
    public void addColorUpdater(int vIndex, Color vFrom, Color vTo, float vDuration, float vDelay, UITweener.Method vMethod, UIStatic.UIDelegate<Color> vCallback)
    {
        while(vIndex >= m_allUpdaters.Count)
        {
            m_allUpdaters.Add(null);
        }
        
        if (m_allUpdaters[vIndex] == null)
        {
            m_allUpdaters[vIndex] = new ColorUpdater();
        }
        else
        {
            m_allUpdaters[vIndex].reset();
        }
        
        (m_allUpdaters[vIndex] as ColorUpdater).setFrom(vFrom);
        (m_allUpdaters[vIndex] as ColorUpdater).setTo(vTo);
        (m_allUpdaters[vIndex] as ColorUpdater).setTime(vDuration);
        (m_allUpdaters[vIndex] as ColorUpdater).setDelay(vDelay);
        (m_allUpdaters[vIndex] as ColorUpdater).setMethod(vMethod);
        (m_allUpdaters[vIndex] as ColorUpdater).setParam(vCallback);
        m_runningUpdaters.Add(m_allUpdaters[vIndex]);
    }

    /// <summary>
    /// Float counterpart of addColorUpdater, with the same slot rules.
    /// </summary>
    public void addFloatUpdater(int vIndex, float vFrom, float vTo, float vDuration, float vDelay, UITweener.Method vMethod, UIStatic.UIDelegate<float> vCallback)
    {
        while(vIndex >= m_allUpdaters.Count)
        {
            m_allUpdaters.Add(null);
        }
        
        if (m_allUpdaters[vIndex] == null)
        {
            m_allUpdaters[vIndex] = new FloatUpdater();
        }
        else
        {
            m_allUpdaters[vIndex].reset();
        }
        
        (m_allUpdaters[vIndex] as FloatUpdater).setFrom(vFrom);
        (m_allUpdaters[vIndex] as FloatUpdater).setTo(vTo);
        (m_allUpdaters[vIndex] as FloatUpdater).setTime(vDuration);
        (m_allUpdaters[vIndex] as FloatUpdater).setDelay(vDelay);
        (m_allUpdaters[vIndex] as FloatUpdater).setMethod(vMethod);
        (m_allUpdaters[vIndex] as FloatUpdater).setParam(vCallback);
        m_runningUpdaters.Add(m_allUpdaters[vIndex]);
    }

    /// <summary>
    /// Returns true while any running updater was unfinished before this step, so the call that
    /// finishes the last one still returns true and the next call returns false.
    /// </summary>
    public bool update(float vDeltaTime)
    {
        if (m_data == null)
        {
            return false;
        }

        if (m_runningUpdaters.Count <= 0)
        {
            return false;
        }
        
        bool bTimeUp = true;
        Color color = Color.white;
        float fValue = 0f;
        for (int i = 0, iMax = m_runningUpdaters.Count; i < iMax; ++i)
        {
            if (m_runningUpdaters[i].isTimeUp())
            {
                // 这里什么都不做
            }
            else
            {
                if (m_runningUpdaters[i] is ColorUpdater)
                {
                    if ((m_runningUpdaters[i] as ColorUpdater).updateOut(vDeltaTime, out color))
                    {
                        ((m_runningUpdaters[i] as ColorUpdater).getParam() as UIStatic.UIDelegate<Color>)(color);
                    }
                }
                else if (m_runningUpdaters[i] is FloatUpdater)
                {
                    if ((m_runningUpdaters[i] as FloatUpdater).updateOut(vDeltaTime, out fValue))
                    {
                        ((m_runningUpdaters[i] as FloatUpdater).getParam() as UIStatic.UIDelegate<float>)(fValue);
                    }
                }
                
                bTimeUp = false;
            }
        }
        
        return !bTimeUp;
    }
}
