/*
 * Records one named timing span. The constructor stamps the wall-clock start, the start frame and
 * an index taken from ProfilerInfo.instance. End stamps the end time and frame and stores the
 * elapsed time as truncated whole milliseconds.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    class ProfilerData
    {
        public string m_sName;
        public int nIndex;
        public DateTime m_start;
        public DateTime m_end;

        public int m_nStartFrame;
        public int m_nEndFrame;
        public int m_nUseMSeconds;

        public ProfilerData(string sName)
        {
            this.m_sName = sName;
            this.nIndex = ProfilerInfo.instance.index;
            this.m_start = DateTime.Now;
            this.m_nStartFrame = Time.frameCount;
            this.m_nUseMSeconds = 0;
        }

        public void End()
        {
            this.m_nEndFrame = Time.frameCount;
            this.m_end = DateTime.Now;
            this.m_nUseMSeconds = (int)(this.m_end - this.m_start).TotalMilliseconds;
        }

    }
}
