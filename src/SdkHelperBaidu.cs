/*
 * Forwards login, payment, token lookup and exit to Java methods on the current Android activity
 * through a lazily created singleton that caches the activity.
 */
using UnityEngine;

public class SdkHelperBaidu
{
	private AndroidJavaObject m_jo;
	private static SdkHelperBaidu m_instance = null;
	public static SdkHelperBaidu instance 
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new SdkHelperBaidu();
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
				AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				m_jo = player.GetStatic<AndroidJavaObject>("currentActivity");
			}
			
			return m_jo;
		}
	}

	public void Login()
	{
		jo.Call("login");
	}

	public void DoPay(string account, string order, long amount, string productName, string ext)
	{
		// The Java method receives the product name before the amount, unlike this method's
		// parameter order.
		jo.Call("doPay", account, order, productName, amount, ext);
	}
	public string GetToken()
	{
		return jo.Call<string>("getLoginAccessToken");
	}

    public void ExitGame()
    {
        jo.Call("ExitGame");
    }
}
