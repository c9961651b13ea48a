/*
 * Forwards login, app-market opening and payment to Java methods on the current Unity Android
 * activity through one lazily created shared instance.
 */
using LitJson;

using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 小米渠道sdk接口调用类
    /// </summary>
    public class SdkHelperMi
    {

        private AndroidJavaObject m_jo = null;
        public SdkHelperMi()
        {
        }


        static SdkHelperMi m_instance = null;
        /// <summary>
        /// Returns the same object on every access after the first.
        /// </summary>
        public static SdkHelperMi instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SdkHelperMi();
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
        public void Login()
        {
            // The Java method invoked is miLogin, not login, so the Java side must expose that
            // name.
            jo.Call("miLogin");
        }

        /// <summary>
        /// Opens the app market through the Java method of the same name, with no arguments and no
        /// result.
        /// </summary>
        public void OpenAppMarket()
        {
            jo.Call("OpenAppMarket");
        }

        /// <summary>
        /// 进行支付
        /// </summary>
        public void doPay(string charid,string order, string goodsid, int amount, string balance, string vip, string level ,
            string career,string name, string zone, string extInfo)
        {           
            // Eleven arguments are forwarded in declaration order. amount is the only int, so the
            // Java doPay must accept ten strings with an int in fourth position.
            jo.Call("doPay",charid, order, goodsid, amount, balance, vip, level, career, name, zone, extInfo);
        }
    }
}
