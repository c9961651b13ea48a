/*
 * Wraps the channel SDK's Java entry points on the current Unity Android activity: initialization,
 * login, logout, account lookup, player-info submission, payment and exit. One shared instance
 * caches the activity handle, and every method forwards to a Java method by name. submitPlayerInfo
 * is the only method that gathers its own data, from GameCommonInfo and the local player's role.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// j.joy渠道sdk接口调用类
    /// </summary>
    class SdkHelperDJoy
    {

        private AndroidJavaObject m_jo = null;
        public SdkHelperDJoy()
        {
        }

        static SdkHelperDJoy m_instance = null;
        /// <summary>
        /// Lazily creates the single shared instance; the class has default internal access, so
        /// only this assembly can reach it.
        /// </summary>
        public static SdkHelperDJoy instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SdkHelperDJoy();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Looked up once per instance and reused for all later calls.
        /// </summary>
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
        /// 初始化SDK
        /// </summary>
        public void initSdk()
        {
            jo.Call("initSdk");
        }

        /// <summary>
        /// 登陆
        /// </summary>
        public void Login()
        {
            jo.Call("doLogin");
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Logout()
        {
            jo.Call("doLogout");
        }

        public void doAccountGetInfo()
        {
            jo.Call("doAccountGetInfo");
        }

        // 传递玩家信息 1	区服id 	serverID		
        // 2	区服名称	serverName			
        // 3	玩家Uid	userId				String文本确实，无法判断则传"0"			
        // 4	玩家角色名	roleName			String文本确实，无法判断则传"0"			
        // 5	玩家角色ID	roleId			int，必须是整数类型，无法判断传"0"			
        // 6	创角时间	roleCreateTime			精确到秒，如果无法取到请传"0			
        // 7	等级变化时间	roleLevelUpTime			精确到秒，如果无法取到请传"0
        // 8	玩家角色等级	roleLevel		int类型，必须是整数类型  无法判断传"0			
        public void submitPlayerInfo()
        {
            string serverID = GameCommonInfo.SERVER_ID.ToString();
            string serverName = GameCommonInfo.SERVER_NAME;
            string userId = GameCommonInfo.MY_UID.ToString();
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            // Without role data nothing is sent, so a call made before a role is loaded is skipped
            // silently.
            if (null == roleData)
                return;
            string roleName = roleData.getName();
            string roleCreateTime = roleData.getRoleCreateTime().ToString();
            string roleId = roleCreateTime;
            string roleLevel = roleData.getLevel().ToString();
            // Sends seven strings in this order: server id, server name, user id, role name,
            // creation time, role id and level. Numeric values are converted with ToString first.
            jo.Call("submitPlayerInfo", serverID, serverName, userId, roleName, roleCreateTime,roleId,roleLevel);
        }

        public void DoPay(float amount,string productName,string productInfo,string transNo,string zoneId,string zoneName,string roleId,string roleName,string ext)
        {
            // The amount goes first as a float, so the Java doPay must take a float followed by
            // eight strings.
            jo.Call("doPay", amount, productName, productInfo, transNo, zoneId, zoneName, roleId, roleName, ext);
        }

        public void doExitGame()
        {
            jo.Call("doExitGame");
        }
    }
}
