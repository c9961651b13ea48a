/*
 * Forwards login, payment and player-info calls to Java methods on the current Unity Android
 * activity through one shared, lazily created instance. Payment adds the configured payment URL to
 * the caller's arguments before the Java call.
 */
using LitJson;


using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 华为渠道sdk接口调用类
    /// </summary>
    public class SdkHelperHW
    {

        private AndroidJavaObject m_jo = null;
        public SdkHelperHW()
        {
        }


        static SdkHelperHW m_instance = null;
        /// <summary>
        /// Created on first use; later reads return the same object.
        /// </summary>
        public static SdkHelperHW instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SdkHelperHW();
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
            jo.Call("login");
        }

        /// <summary>
        /// 进行支付
        /// </summary>
        public void DoPay(string order,string amount ,string productName, string productDesc, string ext)
        {
            // Reads the URL config entry only to pick up sPayUrl; the other payment values come
            // from the caller unchanged.
            GameUrlConfig gameurlconfig = ConfigDataManagerCenter.getInstance().getData(228, GameUrlConfig.getConfigKey()) as GameUrlConfig;

            string sApp_url = gameurlconfig.sPayUrl;

            // The URL goes between the product description and ext, giving six strings in this
            // order: order, amount, name, description, URL, ext.
            jo.Call("doPay", order, amount, productName, productDesc, sApp_url, ext);
        }

        public void CommitPlayerInfo(string userid, string nick, string zone, string level, string gang)
        {
            // Passes five strings straight through; level and gang are already strings here.
            jo.Call("commitPlayerInfo", userid, nick, zone, level, gang);
        }
    }
}
