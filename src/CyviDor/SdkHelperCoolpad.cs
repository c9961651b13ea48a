/*
 * Forwards login, payment and account details from the game to Java methods on the current Unity
 * Android activity, through one lazily created shared instance. Each public method calls a Java
 * method by name on the activity handle held in jo, passing values as separate arguments.
 */
using LitJson;

using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 酷派渠道sdk接口调用类
    /// </summary>
    public class SdkHelperCoolpad 
    {

        /// <summary>
        /// Activity handle cached per instance; it stays null until jo is first read.
        /// </summary>
        private AndroidJavaObject m_jo = null;
        public SdkHelperCoolpad()
        {
        }


        static SdkHelperCoolpad m_instance = null;
        /// <summary>
        /// Created on first access and returned unchanged afterwards, so every caller shares the
        /// same cached activity handle.
        /// </summary>
        public static SdkHelperCoolpad instance
        {
            get{
                if(m_instance == null)
                {
                    m_instance = new SdkHelperCoolpad();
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
        /// <param name="googName">商品的名称</param>
        /// <param name="price">商品的价格</param>
        public void DoPay(int goodsid, string googName, int price, string ext)
        {
            // Unity derives the Java signature from the C# argument types, so the Java doPay must
            // accept (int, String, int, String) in this order.
            jo.Call("doPay", goodsid, googName, price,ext);
        }

        public void setAccountInfo()
        {
            string appuserid = GameCommonInfo.USER_ID;
            string gameId = GameCommonInfo.SERVER_ID.ToString();
            // Stays 0 when the player controller has no role data yet, so the call is still made
            // before a role exists.
            int roleLevel = 0;
            RoleData myRoleData = AppCC.instance.myPlayerController.getRoleData();
            if (null != myRoleData)
            {
                roleLevel = myRoleData.getLevel();
            }
            string loginToken = GameCommonInfo.TOKEN;
            string timeStamp = GameCommonInfo.EXPIRES;
            string innerToken = GameCommonInfo.TOKEN2;
            jo.Call("setAccountInfo", appuserid, gameId, roleLevel, loginToken, timeStamp, innerToken);
        }
    }
}
