/*
 * Wraps the channel's login, token lookup, payment and exit calls on the current Unity Android
 * activity. Payment first posts a trade request to the order server read from configuration. Only
 * when that server replies with code 200 and a value object does it pass the returned signature
 * and the order details to the Java DoPay. The other methods call the activity directly.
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
    /// 魅族渠道sdk接口调用类
    /// </summary>
    public class SdkHelperMz
    {

        private AndroidJavaObject m_jo = null;
        public SdkHelperMz()
        {
        }


        static SdkHelperMz m_instance = null;
        public static SdkHelperMz instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SdkHelperMz();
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
                    m_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
                return m_jo;
            }
           

        }

        /// <summary>
        /// 客户端调用登陆接口
        /// </summary>
        public void login()
        {
            jo.Call("login");
        }

        /// <summary>
        /// 获取token
        /// </summary>
        public string getToken()
        {
            // Returns the string from the Java getToken call at the moment of this call; nothing
            // is cached here.
            return jo.Call<string>("getToken");
        }

        /// <summary>
        /// 进行支付
        /// </summary>
        public void pay(string orderId,string account, string cpUid, string amount, string productId, string productSubject, 
            string productBody,long createTime,string extInfo)
        {
            GameUrlConfig gameurlconfig = ConfigDataManagerCenter.getInstance().getData(228, GameUrlConfig.getConfigKey()) as GameUrlConfig;

            string strPayUrl = gameurlconfig.sPay2Url;
            // The order is sent as one unit at the full amount: product_unit stays empty,
            // buy_amount is "1" and the per-unit price equals the total. So amount "6.00" gives
            // product_per_price "6.00" and total_price "6.00".
            string productUnit = string.Empty;
            string productUnitPrice = amount;
            StringBuilder sbData = new StringBuilder();
            
            Dictionary<string, string> postData = new Dictionary<string,string>();
            postData.Add("app_id", "YOUR_APP_ID");	
            postData.Add("cp_order_id", orderId);
            postData.Add("uid", account);
            postData.Add("product_id", productId);
            postData.Add("product_subject", productSubject);
            postData.Add("product_body", productBody);
            postData.Add("product_unit", productUnit);
            postData.Add("buy_amount", "1");
            postData.Add("product_per_price", productUnitPrice);
            postData.Add("total_price", amount);
            // The long creation time is sent as decimal text here, but is passed as a long to the
            // Java DoPay below.
            postData.Add("create_time", createTime.ToString());
            postData.Add("pay_type", "0");
            postData.Add("user_info", extInfo);
            // Each order request carries a=trade in addition to the product fields.
            postData.Add("a", "trade");
            try
            {
                // Sent and read synchronously, so the caller waits for the reply or the failure.
                HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(strPayUrl, postData, 10000, string.Empty, System.Text.Encoding.UTF8, null);
                StreamReader sr = new StreamReader(response.GetResponseStream());
                string order = sr.ReadToEnd();
                response.Close();
                Debug.Log(order);
                JsonData jd = JsonMapper.ToObject(order);
                // The SDK is opened only when code equals 200 and a value object exists. Missing
                // sign fields or a non-int code throw and are logged below.
                if (jd.Keys.Contains("code") && (int)jd["code"] == 200 && jd.Keys.Contains("value"))
                {
                    JsonData jdValue = jd["value"];
                    string sign = (string)jdValue["sign"];
                    string sign_type = (string)jdValue["sign_type"];

                    // Eleven arguments go to the Java DoPay: the caller's order id, the server's
                    // sign and sign_type, then ext info, amounts and product fields, with
                    // createTime last as a long.
                    jo.Call("DoPay",orderId,sign,sign_type, extInfo,amount, productId, productSubject,
            productBody,productUnit,productUnitPrice,createTime);
                }
            }
            catch (Exception e)
            {
                // Any failure in the request, in parsing or in reading the signature stops here,
                // so the SDK payment is not started.
                Debug.LogError("Pay order request failed: " + e);
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void exitGame()
        {
            jo.Call("exitGame");
        }

        

    }
}
