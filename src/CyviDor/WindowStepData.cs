/*
 * Describes one step of a window operation (its type, target window names, a notification with its
 * parameter, or a callback) and pools instances for reuse. The static requestStepData overloads
 * take the newest instance from a free list and refill it through the matching setData overload,
 * or build a new one through the matching constructor when the list is empty. setData only writes
 * fields and appends to windows, so it relies on recycleStepData having called reset before the
 * instance went back into the pool. A caller that recycles an instance must stop using it, because
 * its fields are cleared and the next request may return it.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 步骤数据
    /// </summary>
    public class WindowStepData
    {
        /// <summary>
        /// 步骤类型
        /// </summary>
        public enum StepType
        {
            /// <summary>
            /// Show is 0, which is also the type reset leaves behind.
            /// </summary>
            Show = 0,   //显示
            Hide,       //隐藏
            ApplyShow,  //请求显示
            ApplyHide,  //请求隐藏
            Blur,       //模糊
            UnBlur,     //解除模糊
            Close,      //关闭
            Append,     //追加顶层界面
            Notify,     //通知
            Callback,   //回调
        }

        /// <summary>
        /// 步骤类型
        /// </summary>
        public StepType stepType;
        /// <summary>
        /// 是否立即执行
        /// </summary>
        public bool rightNow;
        /// <summary>
        /// 涉及的窗口
        /// </summary>
        public List<string> windows = new List<string>();
        /// <summary>
        /// 通知
        /// </summary>
        public string notification = string.Empty;
        /// <summary>
        /// 通知参数
        /// </summary>
        public object param;
        /// <summary>
        /// 回调
        /// </summary>
        public EventDelegate.Callback callback;

        public WindowStepData(StepType vType)
        {
            stepType = vType;
        }

        public WindowStepData(string vNotification, object vBody, string vResponse)
        {
            stepType = StepType.Notify;
            notification = vNotification;
            param = vBody;
            // A null or empty response name leaves windows empty; otherwise that name becomes the
            // only entry.
            if (!string.IsNullOrEmpty(vResponse))
            {
                windows.Add(vResponse);
            }
        }


        public WindowStepData(EventDelegate.Callback vCallback)
        {
            stepType = StepType.Callback;
            callback = vCallback;
        }

        public WindowStepData(StepType vType, bool vRightNow)
        {
            stepType = vType;
            rightNow = vRightNow;
        }

        public WindowStepData(StepType vType, object vParam)
        {
            stepType = vType;
            param = vParam;
        }

        /// <summary>
        /// With a null or empty array, windows stays empty; otherwise names are added in order and
        /// duplicates are kept, so (Show, "A", "A") gives [A, A].
        /// </summary>
        public WindowStepData(StepType vType, params string[] vWindows)
        {
            stepType = vType;
            if (vWindows != null && vWindows.Length > 0)
            {
                for (int i = 0, count = vWindows.Length; i < count; ++i)
                {
                    windows.Add(vWindows[i]);
                }
            }
        }

        public WindowStepData(StepType vType, List<string> vWindows)
        {
            stepType = vType;
            if (vWindows != null && vWindows.Count > 0)
            {
                windows.AddRange(vWindows);
            }
        }

        /// <summary>
        /// Main windows are copied as given, then each sub-window is appended only if it is not
        /// already present: windows [A, B] with sub-windows [B, C] yields [A, B, C].
        /// </summary>
        public WindowStepData(StepType vType, List<string> vWindows, List<string> vSubWindows)
        {
            stepType = vType;
            if (vWindows != null && vWindows.Count > 0)
            {
                windows.AddRange(vWindows);
            }
            if (vSubWindows != null && vSubWindows.Count > 0)
            {
                for (int i = 0, count = vSubWindows.Count; i < count; ++i)
                {
                    // Contains scans the list, so the cost of this merge grows with the product of
                    // the two list sizes.
                    if (!windows.Contains(vSubWindows[i]))
                    {
                        windows.Add(vSubWindows[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Free instances waiting for reuse; recycleStepData adds to this list and getFreeData
        /// takes from its end.
        /// </summary>
        private static BetterList<WindowStepData> m_freeWindowStepDatas = new BetterList<WindowStepData>();

        /// <summary>
        /// Shared scratch slot written by every requestStepData call; it keeps pointing at the last
        /// instance handed out.
        /// </summary>
        private static WindowStepData m_tmpStepData = null;

        /// <summary>
        /// 请求stepdata
        /// </summary>
        /// <returns></returns>
        public static WindowStepData requestStepData(StepType vType)
        {
            // A pooled instance was reset when it was recycled, so setData only needs to write the
            // step type.
            m_tmpStepData = getFreeData();
            if (m_tmpStepData != null)
            {
                m_tmpStepData.setData(vType);
            }
            else
            {
                m_tmpStepData = new WindowStepData(vType);
            }
            return m_tmpStepData;
        }

        public static WindowStepData requestStepData(string vNotification, object vBody, string vResponse)
        {
            m_tmpStepData = getFreeData();
            if (m_tmpStepData != null)
            {
                m_tmpStepData.setData(vNotification, vBody, vResponse);
            }
            else
            {
                m_tmpStepData = new WindowStepData(vNotification, vBody, vResponse);
            }
            return m_tmpStepData;
        }

        public static WindowStepData requestStepData(EventDelegate.Callback vCallback)
        {
            m_tmpStepData = getFreeData();
            if (m_tmpStepData != null)
            {
                m_tmpStepData.setData(vCallback);
            }
            else
            {
                m_tmpStepData = new WindowStepData(vCallback);
            }
            return m_tmpStepData;
        }

        public static WindowStepData requestStepData(StepType vType, bool vRightNow)
        {
            m_tmpStepData = getFreeData();
            if (m_tmpStepData != null)
            {
                m_tmpStepData.setData(vType, vRightNow);
            }
            else
            {
                m_tmpStepData = new WindowStepData(vType, vRightNow);
            }
            return m_tmpStepData;
        }

        public static WindowStepData requestStepData(StepType vType, object vParam)
        {
            m_tmpStepData = getFreeData();
            if (m_tmpStepData != null)
            {
                m_tmpStepData.setData(vType, vParam);
            }
            else
            {
                m_tmpStepData = new WindowStepData(vType, vParam);
            }
            return m_tmpStepData;
        }

        /// <summary>
        /// Same pattern as the other overloads: a pooled instance is refilled through setData,
        /// otherwise the matching constructor builds a new one.
        /// </summary>
        public static WindowStepData requestStepData(StepType vType, params string[] vWindows)
        {
            m_tmpStepData = getFreeData();
            if (m_tmpStepData != null)
            {
                m_tmpStepData.setData(vType, vWindows);
            }
            else
            {
                m_tmpStepData = new WindowStepData(vType, vWindows);
            }
            return m_tmpStepData;
        }

        public static WindowStepData requestStepData(StepType vType, List<string> vWindows)
        {
            m_tmpStepData = getFreeData();
            if (m_tmpStepData != null)
            {
                m_tmpStepData.setData(vType, vWindows);
            }
            else
            {
                m_tmpStepData = new WindowStepData(vType, vWindows);
            }
            return m_tmpStepData;
        }

        public static WindowStepData requestStepData(StepType vType, List<string> vWindows, List<string> vSubWindows)
        {
            m_tmpStepData = getFreeData();
            if (m_tmpStepData != null)
            {
                m_tmpStepData.setData(vType, vWindows, vSubWindows);
            }
            else
            {
                m_tmpStepData = new WindowStepData(vType, vWindows, vSubWindows);
            }
            return m_tmpStepData;
        }

        /// <summary>
        /// 获取空闲的stepdata
        /// </summary>
        public static WindowStepData getFreeData()
        {
            // Takes the last element, so the most recently recycled instance is reused first;
            // returns null on an empty pool so callers fall back to new.
            if (m_freeWindowStepDatas.size > 0)
            {
                WindowStepData _t_stepdata = m_freeWindowStepDatas[m_freeWindowStepDatas.size - 1];
                m_freeWindowStepDatas.RemoveAt(m_freeWindowStepDatas.size - 1);
                return _t_stepdata;
            }
            return null;
        }

        /// <summary>
        /// 回收stepdata
        /// </summary>
        public static void recycleStepData(WindowStepData data)
        {
            // Reset happens before the membership check, so recycling an instance twice still
            // clears it but adds no second entry that could be handed out twice.
            data.reset();
            if (!m_freeWindowStepDatas.Contains(data))
            {
                m_freeWindowStepDatas.Add(data);
            }
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void reset()
        {
            stepType = StepType.Show;
            rightNow = false;
            // Guards against windows having been set to null from outside, since the field is
            // public.
            if (windows == null)
            {
                windows = new List<string>();
            }
            else
            {
                windows.Clear();
            }
            notification = string.Empty;
            param = null;
            callback = null;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void setData(StepType vType)
        {
            // Nothing is cleared here: on an instance that was not reset, earlier windows, param
            // and callback would remain.
            stepType = vType;
        }

        public void setData(string vNotification, object vBody, string vResponse)
        {
            stepType = StepType.Notify;
            notification = vNotification;
            param = vBody;
            if (!string.IsNullOrEmpty(vResponse))
            {
                // Appends to whatever windows holds, which is empty after reset.
                windows.Add(vResponse);
            }
        }

        public void setData(EventDelegate.Callback vCallback)
        {
            stepType = StepType.Callback;
            callback = vCallback;
        }

        /// <summary>
        /// Among the overloads, only this one and the matching constructor set rightNow, and reset
        /// returns it to false.
        /// </summary>
        public void setData(StepType vType, bool vRightNow)
        {
            stepType = vType;
            rightNow = vRightNow;
        }

        /// <summary>
        /// param is also filled by the Notify overloads, where it holds the notification body.
        /// </summary>
        public void setData(StepType vType, object vParam)
        {
            stepType = vType;
            param = vParam;
        }

        public void setData(StepType vType, params string[] vWindows)
        {
            stepType = vType;
            if (vWindows != null && vWindows.Length > 0)
            {
                for (int i = 0, count = vWindows.Length; i < count; ++i)
                {
                    // Appends rather than replaces, so the result matches the constructor only
                    // when windows starts empty.
                    windows.Add(vWindows[i]);
                }
            }
        }

        public void setData(StepType vType, List<string> vWindows)
        {
            stepType = vType;
            if (vWindows != null && vWindows.Count > 0)
            {
                windows.AddRange(vWindows);
            }
        }

        public void setData(StepType vType, List<string> vWindows, List<string> vSubWindows)
        {
            stepType = vType;
            if (vWindows != null && vWindows.Count > 0)
            {
                windows.AddRange(vWindows);
            }
            if (vSubWindows != null && vSubWindows.Count > 0)
            {
                for (int i = 0, count = vSubWindows.Count; i < count; ++i)
                {
                    // Same duplicate check as the constructor: only sub-window names missing from
                    // windows are added, while repeats within vWindows remain.
                    if (!windows.Contains(vSubWindows[i]))
                    {
                        windows.Add(vSubWindows[i]);
                    }
                }
            }
        }
    }
}
