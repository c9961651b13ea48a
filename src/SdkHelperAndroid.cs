/*
 * Provides a lazily created singleton for two plain Android calls, opening the app market and
 * showing a toast. Each is sent by name to a Java method on the current activity, which is looked
 * up once through UnityPlayer and cached.
 */
using UnityEngine;

class SdkHelperAndroid
{
    private AndroidJavaObject m_jo;
    private static SdkHelperAndroid m_instance = null;
    public static SdkHelperAndroid instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SdkHelperAndroid();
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

    public void OpenAppMarket()
    {
        jo.Call("OpenAppMarket");
    }

	public void ShowToast(string info)
	{
		jo.Call("ShowToast", info);
	}
}
