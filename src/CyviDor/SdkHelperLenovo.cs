/*
 * Thin internal wrapper that forwards login, item purchase and exit to Java methods of the same
 * names on the current Unity Android activity. A single shared instance caches the activity handle
 * on first use.
 */
using UnityEngine;

namespace CyviDor
{
    class SdkHelperLenovo
    {

        private AndroidJavaObject m_jo = null;
        public SdkHelperLenovo()
        {
        }

        static SdkHelperLenovo m_instance = null;
        public static SdkHelperLenovo instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SdkHelperLenovo();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Cached after the first lookup, so later calls reuse the activity found at that time.
        /// </summary>
        private AndroidJavaObject jo
        {
            get
            {
                if (m_jo == null)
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
        /// 初始化SDK之后的登录操作
        /// </summary>
        public void login()
        {
            jo.Call("login");
        }

        /// <summary>
        /// 购买道具
        /// </summary>
        public void doPay(string order, string goodsId, int price, string ext)
        {
            // Price is an int and the other values are strings, so the Java doPay needs the
            // signature (String, String, int, String).
            jo.Call("doPay", order, goodsId, price, ext);
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void exitgame()
        {
            jo.Call("exitgame");
        }

    }
}
