/*
 * Forwards login, logout, role selection, payment, player data and exit requests to Java methods
 * on the current Android activity, through a lazily created singleton. Each call names the Java
 * method as a string, so those names and argument orders must match the activity's methods
 * exactly.
 */
using UnityEngine;

public class SdkHelper1Sdk
{
    private AndroidJavaObject m_jo;
    private static SdkHelper1Sdk m_instance = null;
    public static SdkHelper1Sdk instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SdkHelper1Sdk();
            }

            return m_instance;
        }
    }

    /// <summary>
    /// The activity is looked up through UnityPlayer.currentActivity on first use and cached for
    /// later calls.
    /// </summary>
    private AndroidJavaObject jo
    {
        get
        {
            if (m_jo == null)
            {
                AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_jo = player.GetStatic<AndroidJavaObject>("currentActivity");
            }

			return m_jo;
        }
    }

	public void initSdk()
	{
		jo.Call("initSdk");
	}

    public void Login()
    {
		jo.Call("login");
    }

    public void Logout()
    {
        jo.Call("logout");
    }

	public void SelectRole(string uid, string nickName, string charLevel, string zoneID, string zoneName)
	{
		jo.Call ("SelectRole", uid, nickName, charLevel, zoneID, zoneName);
	}

    public void ExitGame()
    {
        jo.Call("ExitGame");
    }

    public void Pay(int unitPrice, string unitName, string callBackInfo, string callBackUrl)
    {
		// The Java side always receives a quantity of one.
		int count = 1;
        jo.Call("Pay", unitPrice, unitName, count, callBackInfo, callBackUrl);
    }


	public void SetData(string type, int uid, string nickName, int charLevel, int zoneID, string zoneName, int blance, int viplevel, string gang, int createTime, int levelTime)
	{
		// Levels below 1 are raised to 1, and an empty or null gang becomes a fixed default name
		// before the data is sent.
		if (charLevel < 1)
		{
			charLevel = 1;
		}
		if (viplevel < 1) 
		{
			viplevel = 1;
		}
		if (string.IsNullOrEmpty (gang))
		{
			gang = "无帮派";
		}
		jo.Call ("SetData", type, uid, nickName, charLevel, zoneID, zoneName, blance, viplevel, gang, createTime, levelTime);
	}

	public string GetChannelId()
	{
		return jo.Call<string>("GetChannelId");
	}
}
