/*
 * Bridges login, payment, role-info reporting, exit, anti-addiction lookup and toasts to Java
 * methods on the current Unity Android activity. One lazily created instance caches the activity
 * handle. Payment appends the configured payment URL and role reporting reads the local player's
 * role; both stop quietly when that source is missing.
 */
using LitJson;

using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Oppo渠道sdk接口调用类
    /// </summary>
    public class SdkHrlperOppo
    {

        private AndroidJavaObject m_jo = null;
        public SdkHrlperOppo()
        {
        }


        static SdkHrlperOppo m_instance = null;
        /// <summary>
        /// Created on first access; every later access returns that instance.
        /// </summary>
        public static SdkHrlperOppo instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SdkHrlperOppo();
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
            jo.Call("sdkDoLoign");
        }

        /// <summary>
        /// 进行支付
        /// </summary>
        public void doPay(string order,int amount, string productName,string productDes,string ext)
        {

            // A missing URL config entry ends the call before the SDK is reached.
            GameUrlConfig gameurlconfig = ConfigDataManagerCenter.getInstance().getData(228, GameUrlConfig.getConfigKey()) as GameUrlConfig;
            if (null == gameurlconfig)
                return;
            // Holds sPayUrl, which is appended after ext as the sixth argument.
            string strPay2Url = gameurlconfig.sPayUrl;

            // amount travels as an int, so the Java doPay takes (String, int, String, String,
            // String, String).
            jo.Call("doPay", order,amount, productName,productDes,ext,strPay2Url);
        }

        public void commitRoleInfo()
        {
            string serverID = GameCommonInfo.SERVER_ID.ToString();
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            // Returns without calling Java when no role is loaded yet.
            if (null == roleData)
                return;
            string roleName = roleData.getName();
            string roleLevel = roleData.getLevel().ToString();
            // Server id and level are converted to strings, so all three arguments are strings.
            jo.Call("commitRoleInfo", serverID, roleName, roleLevel);
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void ExitGame()
        {
            jo.Call("ExitGame");
        }


        /// <summary>
        /// 调用反沉迷接口
        /// </summary>
        public void GetAntiAddictionInfo()
        {
            jo.Call("GetAntiAddictionInfo");
        }

        public void ShowToast(string info)
        {
            jo.Call("ShowToast", info);
        }

    }
}
