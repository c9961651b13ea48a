/*
 * Wraps the channel SDK calls on the current Unity Android activity: login and re-login, the
 * token, user id and account getters, role reporting, payment, exit and toasts. It sits in the
 * global namespace rather than CyviDor. One lazily created instance caches the activity handle for
 * every call.
 */
using LitJson;

using UnityEngine;

/// <summary>
/// 果盘渠道sdk接口调用类
/// </summary>
public class SdkHelperGuopan
{

    private AndroidJavaObject m_jo = null;
    public SdkHelperGuopan()
    {
    }


    static SdkHelperGuopan m_instance = null;
    public static SdkHelperGuopan instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SdkHelperGuopan();
            }
            return m_instance;
        }
    }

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
    /// 客户端调用登陆接口
    /// </summary>
    public void login()
    {
        jo.Call("Loign");
    }

    /// <summary>
    /// 获取token
    /// </summary>
    public string getToken()
    {
        // Each getter returns the string produced by the matching Java method at call time;
        // nothing is cached on this side.
        return jo.Call<string>("GetToken");
    }

    /// <summary>
    /// 获取用户uin
    /// </summary>
    public string getUin()
    {
        return jo.Call<string>("Getuin");
    }

    /// <summary>
    /// 获取账号名称
    /// </summary>
    public string getAccount()
    {
        return jo.Call<string>("getAccount");
    }

    /// <summary>
    /// 创建角色 传递角色信息
    /// </summary>
    public void CreatePlayerInfo(string charid, string nick, string level, string serverid, string servername, float blance,string viplevel,string gangname)
    {
        // CreatePlayerInfo and CommitPlayerInfo forward the same eight values to differently named
        // Java methods; blance is the only float.
        jo.Call("CreatePlayerInfo", charid, nick,level, serverid, servername, blance,viplevel, gangname);
    }

    public void CommitPlayerInfo(string charid, string nick, string level, string serverid, string servername, float blance
        ,string viplevel,string gangname)
    {
        jo.Call("CommitPlayerInfo", charid, nick, level, serverid, servername, blance,viplevel,gangname);
    }


    /// <summary>
    /// 进行支付
    /// </summary>
    public void DoPay(string goodsName, string goodsDesc, string order, float amount, float origPrice, string goodsid, string charid, string nick, string serverid, string serverName,string extinfo)
    {
        
        // notify is the fixed float 10.0 and gametype the fixed int 1; both are added to every
        // payment call.
        float notify = 10.0f;
        int gametype = 1;
        // Thirteen arguments go in this order: the caller's goods, order and price values, then
        // gametype after goodsid, then role and server values, ext info, and notify last. amount
        // and origPrice go as floats.
        jo.Call("DoPay", goodsName, goodsDesc, order, amount, origPrice, goodsid, gametype, charid, nick, serverid,serverName, extinfo, notify);
    }

    
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame()
    {
        jo.Call("ExitGame");
    }

    /// <summary>
    /// 重新调sdk登录
    /// </summary>
    public void ReLogin()
    {
        jo.Call("ReLogin");
    }

    public void ShowToast(string info)
    {
        jo.Call("ShowToast", info);
    }
}
