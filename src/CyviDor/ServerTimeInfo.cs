/*
 * Keeps an estimate of how far the local millisecond clock is from the server's, and refreshes it
 * through a request–reply exchange. A global timer calls onGlobalTimerEvent, which calls
 * SendGetTime at most once per 60 seconds of unscaled Unity time. SendGetTime stamps the local
 * send time into a MessageGetTime and sends it through the proxy registered as USER_INFO_PROXY.
 * OnGetTimeResponse turns the reply into the static offset and the shared instance's checkpoint
 * fields.
 */
using UnityEngine;
using com.bridano.v2.utils;

namespace CyviDor
{
    //服务器统一
    public class ServerTimeInfo : IGlobalTimerEventListener
    {
        public const int time_check_interval = 60;
        //全局变量 客户端时间与服务器时间的偏差
        public static float MainDelayTime;

        //时差计算, 单位：毫秒
        public static ulong delay;

        public static ulong delaytotal;
        public static long MainDelay = 0;
        //记录每次时差检测的时候的客户端时间
        public ulong checker_start_client_time;

        public ulong checker_start_server_time;

        protected static ServerTimeInfo m_instance;
        public float last_check_time;

        private UserInfoProxy m_userInfoProxy;

        public ServerTimeInfo()
        {
            checker_start_client_time = (ulong)0;
            checker_start_server_time = (ulong)0;
            last_check_time = 0.0f;
        }

        public ulong getCheckerStartClientTime()
        {
            return checker_start_client_time;
        }

        //取得服务器时钟
        public ulong getCheckerStartServerTime()
        {
            return checker_start_server_time;
        }

        public static ServerTimeInfo getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new ServerTimeInfo();
            }
            return m_instance;
        }

        //发送时间校准命令
        public bool onGlobalTimerEvent(GlobalTimerParam param)
        {
            float current_time = UnityEngine.Time.unscaledTime;
            // last_check_time starts at 0, so the first request goes out only after unscaled time
            // passes 60 seconds.
            if (last_check_time + time_check_interval < current_time)
            {
                SendGetTime();
                last_check_time = current_time;
            }
            return true;
        }

        public void OnGetTimeResponse(MessageGetTime body, ulong recvdtime)
        {
            ulong servertime_stamp = body.time_stamp;
            int servertime = body.servertime;
            ulong clienttime = body.csendtime;

            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SERVER_TIME, servertime);
            //计算往返时延（单位：毫秒）
            ulong t_delay = recvdtime - clienttime;
            // Example: csendtime 1000 and recvdtime 1080 give 80 ms, so a server stamp of 5000
            // becomes 5040, the server's estimated time when the reply arrived.
            delay = t_delay;

            //计算时间戳 ， 算出误差时间后 根据其和服务器的时间戳求出客户端此刻的时间戳精度达到毫秒级
            checker_start_server_time = body.time_stamp + t_delay / 2;
            checker_start_client_time = (ulong)UtilityFunction.getTimeInMillis();

            // 计算客户端时间和服务器时间的偏差
            MainDelay = (long)(checker_start_client_time - checker_start_server_time);
            // The ulong difference is cast to long; in C#'s default unchecked context, a client
            // clock behind the server wraps and comes out negative, so 1085 − 5040 gives −3955.
            // MainDelayTime stores the unscaled time of this update, not an offset.
            MainDelayTime = UnityEngine.Time.unscaledTime;
        }

        public void SendGetTime()
        {
            MessageGetTime body = new MessageGetTime();
            body.csendtime = (ulong)UtilityFunction.getTimeInMillis();
            if (m_userInfoProxy == null)
            {
                // The proxy is looked up once and cached for later sends.
                m_userInfoProxy = (UserInfoProxy)PureMVC.Patterns.Facade.Instance.RetrieveProxy("USER_INFO_PROXY");
            }
            m_userInfoProxy.sendMessage(body.id, body);
        }
    }
}
