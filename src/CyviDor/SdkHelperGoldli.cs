/*
 * Bridges the channel's login, payment and exit calls to Java methods on the current Unity Android
 * activity. Payment has two steps. DoPay first posts the order to the payment server read from
 * configuration, then hands the returned pay number and submit time to the Java doPay. Login and
 * exit forward directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using LitJson;

using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 金立渠道sdk接口调用类
    /// </summary>
    public class SdkHelperGoldLi
    {

        private AndroidJavaObject m_jo = null;
        public SdkHelperGoldLi()
        {
        }


        static SdkHelperGoldLi m_instance = null;
        public static SdkHelperGoldLi instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SdkHelperGoldLi();
                }
                return m_instance;
            }
        }

        private AndroidJavaObject jo
        {
            get 
            {
                if ( m_jo == null )
                {
                    //创建一个AndroidJavaClass的对象，引用com.unity3d.player.UnityPlayer  
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    //访问UnityPlayer对象的currentActivity变量，该变量保存着当前正活动的Android Activity，通过它可以调用Java端的方法  
                    m_jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
                }
                return m_jo;
            }
           

        }

        /// <summary>
        /// 客户端调用登陆接口
        /// </summary>
        public void Login()
        {
            jo.Call("login");
        }

        /// <summary>
        /// 进行支付
        /// </summary>
        public void DoPay(string account, string uid, string zoneid, string goodsname, string amount, string extinfo)
        {


            // Both URLs come from the URL config entry: sPay2Url receives the order request, and
            // sPayUrl is sent along as the notify address.
            GameUrlConfig gameurlconfig = ConfigDataManagerCenter.getInstance().getData(228, GameUrlConfig.getConfigKey()) as GameUrlConfig;

            string strPay2Url = gameurlconfig.sPay2Url;
            string strPayNotifyUrl = gameurlconfig.sPayUrl;


            // Form fields posted to the order server; "a" set to "trade" is added on each call
            // alongside the caller's values.
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", account);
            postData.Add("subject", goodsname);
            postData.Add("total_fee", amount);
            postData.Add("notify_url", strPayNotifyUrl);
            postData.Add("player_id",uid);
            postData.Add("zoneid",zoneid);
            postData.Add("ext", extinfo);
            postData.Add("a", "trade");
            try
            {
                // The request and ReadToEnd run synchronously, so the caller waits until the
                // server answers or the request fails.
                HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(strPay2Url, postData, 10000, string.Empty, System.Text.Encoding.UTF8, null);
                StreamReader sr = new StreamReader(response.GetResponseStream());
                string order = sr.ReadToEnd();
                response.Close();
                Debug.Log("Pay order " + order);
                JsonData jd = JsonMapper.ToObject(order);
                // Only a reply holding both paynum and submit_time reaches the SDK. For example,
                // {"paynum":"A1","submit_time":"T1"} leads to doPay("A1","T1"). Any other reply
                // ends the payment with just the log line above.
                if (jd.Keys.Contains("paynum") && jd.Keys.Contains("submit_time"))
                {
                    string pay_num = (string)jd["paynum"];
                    string submit_time = (string)jd["submit_time"];
                    jo.Call("doPay", pay_num, submit_time);
                }
            }
            catch (Exception e)
            {
                // Network, parsing and cast errors all end here, so a failed order is logged and
                // the SDK payment is not started.
                Debug.LogError("Pay order request failed: " + e);
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void ExitGame()
        {
            jo.Call("exitGame");
        }
    }
}
