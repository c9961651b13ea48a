/*
 * Serves as a lazily created logging singleton that prints AnimationCurve keyframes and measures
 * named time spans. startTimeDebug finds or creates a UILogTimeInfo under a key and stamps its
 * start. endTimeDebug stamps the end, but only for keys already started. printTimeDebug logs every
 * entry as a warning and then empties the map, so each measurement is reported once. With vReplace
 * false, an existing stamp is kept rather than overwritten.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Debug 打印工具
/// </summary>
public class UILog
{

    /// <summary>
    /// The m_instance.
    /// </summary>
    private static UILog m_instance;

    /// <summary>
    /// 单例基础对象
    /// </summary>
    public static UILog instance
    {
        get
        {
            // Created on first access and then reused by every caller.
            if (null == m_instance)
            {
                m_instance = new UILog();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 格式化打印个点内容
    /// </summary>
    public void printCurve(AnimationCurve curve)
    {
        Debug.Log("----->AnimationCurve<-----");
        // Each keyframe gets its own Debug.Log line after the header; an empty curve prints only
        // the header.
        int maxlength = curve.keys.Length;
        string log = string.Empty;
        for(int i = 0; i < maxlength; i++)
        {
            log = string.Format(
                "tangentMode:{0}, time:{1}, value:{2}, inTangent:{3}, outTangent:{4}",
                curve.keys[i].tangentMode,
                curve.keys[i].time,
                curve.keys[i].value,
                curve.keys[i].inTangent,
                curve.keys[i].outTangent);


            Debug.Log(log);
        }

    }

    /// <summary>
    /// 时间类
    /// </summary>
    public class UILogTimeInfo
    {
        //开始时间
        private bool m_setStart = false;
        /// <summary>
        /// Stays default(DateTime) until a set call. ToString does not check m_setStart, so an
        /// entry that was never started measures from DateTime.MinValue.
        /// </summary>
        private DateTime m_start;

        //结束时间
        private bool m_setEnd = false;
        private DateTime m_end;

        //时间差
        private TimeSpan m_timeSpan;

        private string m_key = string.Empty;

        public UILogTimeInfo( string vKey)
        {
            m_key = vKey;
        }

        public void setStart(DateTime time)
        {
            m_setStart = true;
            m_start = time;
        }

        /// <summary>
        /// Keeps the first start stamp: once m_setStart is true, only setStart can change it for
        /// this instance.
        /// </summary>
        public void trySetStart( DateTime time )
        {
            if (m_setStart)
            {
                return;
            }

            m_setStart = true;
            m_start = time;
        }

        public void setEnd( DateTime time)
        {
            m_setEnd = true;
            m_end = time;
        }

        public void trySetEnd(DateTime time)
        {
            if (m_setEnd)
            {
                return;
            }
            m_setEnd = true;
            m_end = time;
        }
        public override string ToString()
        {
            // The span is end minus start, so start 10:00:00 and end 10:00:02.5 give "use 2.5s".
            // An entry that was never ended yields a negative span.
            m_timeSpan = m_end - m_start;
            return string.Format("[{0}] use {1}s; from {2} to {3}", m_key, m_timeSpan.TotalSeconds, m_start.ToString(), m_end.ToString());
        }
    }
    /// <summary>
    /// 时间log
    /// </summary>
    private Dictionary<string, UILogTimeInfo> m_timeDebugMap = new Dictionary<string, UILogTimeInfo>();

    /// <summary>
    /// Discards all timing entries without printing them.
    /// </summary>
    public void resetTimeDebug()
    {
        m_timeDebugMap.Clear();
    }

    public void startTimeDebug(string vKey, bool vReplace = true)
    {
        UILogTimeInfo logInfo = null;

        //先取出现有数据
        if (m_timeDebugMap.ContainsKey(vKey))
        {
            logInfo = m_timeDebugMap[vKey];
        }
        else
        {
            logInfo = new UILogTimeInfo(vKey);
            m_timeDebugMap.Add(vKey, logInfo);
        }

        if(vReplace)
        {
            logInfo.setStart(DateTime.Now);
        }
        else
        {
            logInfo.trySetStart(DateTime.Now);
        }
    }
    public void endTimeDebug(string vKey, bool vReplace = true)
    {
        // An end for a key that was never started is dropped silently, so startTimeDebug must come
        // first.
        if (m_timeDebugMap.ContainsKey(vKey))
        {
            //开始时间先不用判别
            if (vReplace)
            {
                m_timeDebugMap[vKey].setEnd(DateTime.Now);
            }
            else
            {
                m_timeDebugMap[vKey].trySetEnd(DateTime.Now);
            }

        }
    }

    /// <summary>
    /// 打印所有时间log
    /// </summary>
    public void printTimeDebug()
    {
        Debug.LogWarning("-----------------print log start-----------------");
        // Entries print in the dictionary's enumeration order. The map is cleared only after the
        // loop, because changing it during foreach throws.
        foreach (string log in m_timeDebugMap.Keys)
        {
            if (m_timeDebugMap[log] == null)
            {
                continue;
            }
            Debug.LogWarning(m_timeDebugMap[log].ToString());
        }
        //打印完成后需清干净。
        m_timeDebugMap.Clear();
        Debug.LogWarning("-----------------print log end-----------------");
    }
}
