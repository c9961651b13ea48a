/*
 * Calls Android SDK entry points on the current Unity activity: init, login, logout, payment and
 * game-info reports. A single lazily created instance keeps the activity reference after first
 * use.
 */
using UnityEngine;

namespace CyviDor
{
internal class SdkHelperNorvefen
{	
	/// <summary>
	/// Values for the datatype argument of CommitGameInfo, telling which game event is being
	/// reported.
	/// </summary>
	public const int TW_COMMIT_TYPE_SERVER			= 1;
    public const int TW_COMMIT_TYPE_CREATE			= 2;
    public const int TW_COMMIT_TYPE_ENTERGAME		= 3;
    public const int TW_COMMIT_TYPE_LEVELUP			= 4;
    public const int TW_COMMIT_TYPE_EXITGAME		= 5;
	
	private static SdkHelperNorvefen m_instance = null;
	
	public static SdkHelperNorvefen instance
	{
		get
		{
			if( m_instance == null )
				m_instance = new SdkHelperNorvefen();
			
			return m_instance;
		}
	}

    public SdkHelperNorvefen()
    {
    }

    AndroidJavaObject _mJo;
    /// <summary>
    /// Looks up UnityPlayer.currentActivity on first use and caches it; every call below invokes
    /// the Java method of that name on the activity with the given arguments.
    /// </summary>
    AndroidJavaObject _jo
    {
        get
        {
            if (_mJo == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _mJo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _mJo;
        }
    }
	
    public void InitSdk()
    {
        _jo.Call("InitSdk");
    }
    public void Login()
    {
        _jo.Call("Login");
    }
    public void Logout()
    {
        _jo.Call("Logout");
    }
    public void Pay(int amount, string product, string rolename, string serverid, string extinfo)
    {
        _jo.Call("Pay", amount, product, rolename, serverid, extinfo);
    }
    public void CommitGameInfo(int datatype, string serverid, string servername, string roleid, string rolename, string rolelevel, int blance)
    {
        _jo.Call("CommitGameInfo", datatype, serverid, servername, roleid, rolename, rolelevel, blance);
    }
	
}
}
