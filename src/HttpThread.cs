/*
 * Sends form-encoded POSTs either at once on the caller's thread or later from a single background
 * thread that drains a shared queue. addData appends requests under a lock. The thread takes the
 * lock and posts up to 100 queued items in order through
 * HttpWebResponseUtility.CreatePostHttpResponse, with a ten-second timeout and UTF-8. It then
 * sleeps 2 ms before the next pass. stop only clears the running flag, and the loop keeps going
 * until the queue is empty, so requests queued before stop are still sent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.IO;
using CyviDor;

/// <summary>
/// 实现简单的非阻塞http thread
/// 1，外部创建HttpThread，调用addData将数据放入队列
/// 2,开启非阻塞线程，循环发送数据
/// 3,当外部调用close时，先保申请请求，将队列中没有发送的数据发送，然后关闭http线程
/// </summary>
public class HttpThread  
{
    public const int MAX_SEND_COUNT = 100;

    private Thread m_thread;
    private bool m_thread_running;

    private List<HTTPReqData> m_sendqueue = new List<HTTPReqData>();
    private object m_sendqueue_lock = new object();

    public HttpThread()
    {
        m_thread_running = true;

        m_thread = new Thread(new ThreadStart(onThreadRunning));
        // A background thread does not keep the process alive, so items still queued when the
        // process ends are not waited for.
        m_thread.IsBackground = true;
        m_thread.Start();

        if (DebugInfo.DEBUG)
        {
            UnityEngine.Debug.Log("http thread start");
        }
    }

    static HttpThread m_instance = null;
    public static HttpThread instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new HttpThread();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// The singleton is nulled after being asked to stop; the next use of instance starts a new
    /// thread while the old one finishes draining its own queue.
    /// </summary>
    public static void close()
    {
        if (m_instance != null)
        {
            m_instance.stop();
            m_instance = null;
        }
    }

    public void sendDataImmediately(Dictionary<String, String> dicValues, String url)
    {
        try
        {
            // An empty user agent falls back to the default. Any exception, including an error
            // status, is caught and nothing is reported.
            HttpWebResponse httpWebResponse = CyviDor.HttpWebResponseUtility.CreatePostHttpResponse(url, dicValues, 10000, string.Empty, System.Text.Encoding.UTF8, null);

            StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream());
            httpWebResponse.Close();
        }
        catch (Exception)
        {
        }
    }
    public string sendDataImmediatelyWithResult(Dictionary<String, String> dicValues, String url)
    {
        string result = string.Empty;
        try
        {
            HttpWebResponse httpWebResponse = CyviDor.HttpWebResponseUtility.CreatePostHttpResponse(url, dicValues, 10000, string.Empty, System.Text.Encoding.UTF8, null);

            StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream());
            result = sr.ReadToEnd();
            httpWebResponse.Close();
        }
        catch (Exception)
        {
            // Any failure, such as a timeout or an error HTTP status, yields an empty string, the
            // same as an empty body.
            result = string.Empty;
        }
        return result;
    }
    public void addData(Dictionary<String, String> dicValues, String url = null)
    {
        lock (m_sendqueue_lock)
        {
            HTTPReqData req = new HTTPReqData();
            // A null url keeps HTTPReqData's default statistics URL.
            if (url != null)
            {
                req.url = url;
            }
            req.dicValues = dicValues;
            m_sendqueue.Add(req);
        }
    }

    protected void onThreadRunning()
    {
        while (m_thread_running || m_sendqueue.Count > 0)
        {
            lock (m_sendqueue_lock)
            {
                // The lock is held while posting, so addData calls from other threads wait until
                // the batch ends.
                for (int i = 0; i < MAX_SEND_COUNT && m_sendqueue.Count > 0; i++ )
                {
                    HTTPReqData req = m_sendqueue[0];
                    try
                    {
                        HttpWebResponse httpWebResponse = CyviDor.HttpWebResponseUtility.CreatePostHttpResponse(req.url, req.dicValues, 10000, string.Empty, System.Text.Encoding.UTF8, null);

                        StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream());
                        httpWebResponse.Close();
                    }
                    catch (WebException)
                    {
                    }
                    // Each item is removed after its attempt whether or not it succeeded, so a
                    // failed request is dropped, not retried.
                    m_sendqueue.RemoveAt(0);
                }
            }
            // Sleeping outside the lock lets addData get in between batches.
            Thread.Sleep(2);
        }

        if (m_thread != null)
        {
            m_thread = null;
        }

        if (DebugInfo.DEBUG)
        {
            UnityEngine.Debug.Log("http thread end");
        }
    }
    public void stop()
    {
        m_thread_running = false;

        if (DebugInfo.DEBUG)
        {
            UnityEngine.Debug.Log("http thread stop");
        }
    }

    public class HTTPReqData
    {
        /// <summary>
        /// Default target when addData is given no url.
        /// </summary>
        public String url = GameCommonInfo.GAME_STATISTICS_URL;
        public Dictionary<String, string> dicValues;
    }
}
