/*
 * Forwards login, logout, role creation, game entry, payment and exit to Java methods on the
 * current Unity Android activity through one shared instance. Role and entry calls add a fixed 0
 * between name and zone. Payment adds a fixed game name, a category and the configured payment
 * URL.
 */
using LitJson;

using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Papa渠道sdk接口调用类
    /// </summary>
    public class SdkHelperPapa
    {

        private AndroidJavaObject m_jo = null;
        public SdkHelperPapa()
        {
        }


        static SdkHelperPapa m_instance = null;
        public static SdkHelperPapa instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SdkHelperPapa();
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
            jo.Call("doLogin");
        }


        /// <summary>
        /// 退出登录
        /// </summary>
        public void Logout() 
        {
            jo.Call("Logout");
        }

        /// <summary>
        /// 创建角色
        /// </summary>
        public void CreateRole(string roleName, int zone)
        {
            // The constant 0 sits between the role name and zone, so the Java CreateRole receives
            // (String, int, int).
            jo.Call("CreateRole", roleName, 0, zone);
        }


        /// <summary>
        /// 退出游戏
        /// </summary>
        public void doExitGame()
        {
            jo.Call("doExitGame");
        }

        public void EnterGame(string name, int zone)
        {
            // Same argument shape as CreateRole, sent to the Java enterGame method.
            jo.Call("enterGame",name,0,zone);
        }
       

        /// <summary>
        /// 进行支付
        /// </summary>
        public void DoPay(string order,int zone, string charid,string nick,string goodsid,string goodsName,string amount,string extInfo)
        {
            // A fixed game name and category 0 are sent with every payment; only the order and
            // role values vary per call.
            string gameName = "魔法与冒险";
            int gameCategory = 0;
            GameUrlConfig gameurlconfig = ConfigDataManagerCenter.getInstance().getData(228, GameUrlConfig.getConfigKey()) as GameUrlConfig;
            // Without the URL config entry the payment is dropped silently and the SDK is not
            // opened.
            if (null == gameurlconfig)
                return;
            string strPayUrl = gameurlconfig.sPayUrl;

            // The payment URL goes last, after ext info, giving eleven arguments in which zone and
            // category are the only ints.
            jo.Call("doPay", gameName, order, gameCategory, zone, charid, nick, goodsid, goodsName, amount, extInfo, strPayUrl);
        }
    }
}
