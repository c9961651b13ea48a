/*
 * A lazily created singleton that records named timing spans in a list and logs them as one table.
 * StartOperate appends a ProfilerData and returns its list position; EndOperate takes that
 * position to close the span. startPreloadScene and endPreloadScene wrap this pair around one
 * stored position. OutputInfos writes each span's start and end relative to creation or the last
 * reset, its duration and its gap since the previous span ended. reset clears the spans and
 * counter but not the name dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace CyviDor
{
	/** 简易profiler。
	 * 日志会输出在Output窗口中。若需导出，请将转换为UTF-8编码在用文本工具查看。
	 * 使用方法如下:
	 * //1.初始化
	 * m_nIndex = ProfilerInfo.instance.index;
	 * m_sName = string.Format("update_effect_{0}", m_nIndex);
	 * ProfilerInfo.instance.StartOperate(m_sName);
	 * // ...需要Profiler的代码
	 * //4.函数结束
	 * ProfilerInfo.instance.EndOperate(m_nIndex);
	 * ProfilerInfo.instance.OutputInfos();
	 */
    public class ProfilerInfo
    {
        private ProfilerInfo()
        {
            m_dicName2Index = new Dictionary<string, int>();
            m_lProfilerDatas = new List<ProfilerData>();
            m_nIndex = -1;
            m_startTime = System.DateTime.Now;
        }
		
		private static ProfilerInfo m_instance = null;
		public static ProfilerInfo instance {get{if(m_instance==null){m_instance = new ProfilerInfo();} return m_instance;}}
        protected int m_nIndex;//当前进行中的记录索引
        /// <summary>
        /// Each read increments first, so after construction or reset the first read returns 0 and
        /// the next 1.
        /// </summary>
        public int index { get { m_nIndex++; return m_nIndex; } }
        public void reset()
        {
            m_lProfilerDatas.Clear();
            m_nIndex = -1;
            m_startTime = System.DateTime.Now;
        }
        public int StartOperate(string sOpt)
        {
            // Appends "_1" while the name is a dictionary key, e.g. "a" becomes "a_1", then
            // "a_1_1".
            while (m_dicName2Index.ContainsKey(sOpt)) { sOpt += "_1"; } 

            ProfilerData profiler = new ProfilerData(sOpt);
            m_lProfilerDatas.Add(profiler);
            // The return value is the span's list position, e.g. 0 for the first span after reset,
            // and is separate from the index counter.
            return m_lProfilerDatas.Count - 1;
        }
        public void EndOperate(int idx)
        {
            // An out-of-range id is logged as a warning and ignored instead of throwing.
            if (idx >= m_lProfilerDatas.Count || idx < 0)
            {
                Debug.LogWarning("Profiler ID error");
                return;
            }
            m_lProfilerDatas[idx].End();
        }
        private Dictionary<string, int> m_dicName2Index;
        private List<ProfilerData> m_lProfilerDatas;
        private DateTime m_startTime;

        /// <summary>
        /// A value of -1 means no preload span is open; a second startPreloadScene before the end
        /// call overwrites the stored position.
        /// </summary>
        private int tempPreloadIndex = -1;
        public void startPreloadScene(int nScene)
        {
            // Scene 3, for example, gives the span name pre_3.
            string sName = "pre_" + nScene.ToString();
            tempPreloadIndex = StartOperate(sName);
        }
        public void endPreloadScene()
        {
            if (tempPreloadIndex == -1) { return; }
            EndOperate(tempPreloadIndex);
            tempPreloadIndex = -1;
        }
        public void OutputInfos()
        {
            int nCount = m_lProfilerDatas.Count;
            if (nCount == 0)
            { return; }
            // Gaps are measured from the previous span's end, so the first span's gap counts from
            // the start time.
            DateTime lastEndTime = m_startTime;
            ProfilerData profileData;
            StringBuilder builder = new StringBuilder();
            builder.Append("--------ProfilerInfoBegin---------\r\n");
            for (int i = 0; i < nCount; i++)
            {
                profileData = m_lProfilerDatas[i];
                builder.Append("id ");
                builder.AppendFormat("{0:D2}", profileData.nIndex);
                builder.Append("\t start ");
                // Each time column is milliseconds since the start time, rounded and padded to
                // four digits, followed by a two-digit frame number.
                builder.AppendFormat("{0:0000}/{1:D2}",(profileData.m_start - m_startTime).TotalMilliseconds, profileData.m_nStartFrame);
                builder.Append("\t end ");
                builder.AppendFormat("{0:0000}/{1:D2}", (profileData.m_end - m_startTime).TotalMilliseconds, profileData.m_nEndFrame);
                builder.Append("\t use ");
                // The use column pairs the stored milliseconds with the frame difference, e.g.
                // start frame 10 and end frame 13 give 3.
                builder.AppendFormat("{0:0000}/{1:D2}", profileData.m_nUseMSeconds, profileData.m_nEndFrame - profileData.m_nStartFrame);
                builder.Append("\t gap ");
                builder.AppendFormat("{0:0000}", (profileData.m_start - lastEndTime).TotalMilliseconds);
                builder.Append("\t name ");
                builder.Append(profileData.m_sName);
                builder.Append("\r\n");
                lastEndTime = profileData.m_end;
            }
            builder.Append("\ttotal ");
            // The total runs from the start time to this call, so it includes idle time after the
            // last span.
            builder.Append((System.DateTime.Now - m_startTime).TotalMilliseconds);
            builder.Append("\r\n--------ProfilerInfoEnd---------");
            Debug.Log(builder.ToString());
        }
    }
}
