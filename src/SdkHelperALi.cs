/*
 * Bridges login, payment, exit and role reporting to Java methods on the current Android activity
 * through a lazily created singleton. Payment first posts the order fields to a configured URL and
 * waits for a signature in the reply. The Java pay method is called only when that reply carries
 * one.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Net;
using LitJson;

class SdkHelperALi
{
    private AndroidJavaObject m_jo;
    private static SdkHelperALi m_instance = null;
    public static SdkHelperALi instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SdkHelperALi();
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

	public void initSdk()
	{
		jo.Call("initSdk");
	}

    public void login()
    {
        jo.Call("login");
    }

    public void pay(string accountId, string cpOrderID, string amount, string charId, string level, string goodsid, string zoneid, string roleName, string callbackInfo)
    {
        GameUrlConfig config = ConfigDataManagerCenter.getInstance().getData(228, 10) as GameUrlConfig;
        // A missing URL config ends the payment silently, with no request and no Java call.
        if (config == null) return;
        string notifyUrl = config.sPayUrl;

        Dictionary<string, string> postdict = new Dictionary<string, string>();
        postdict.Add("callbackInfo", callbackInfo);
        postdict.Add("amount", amount);
        postdict.Add("notifyUrl", notifyUrl);
        postdict.Add("cpOrderId", cpOrderID);
        postdict.Add("accountId", accountId);
        postdict.Add("a", "sign");
        try
        {
            HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(config.sPay2Url, postdict, 10000, string.Empty, Encoding.UTF8, null);
            System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream());
            string ret = reader.ReadToEnd();
            response.Close();
            JsonData jd = LitJson.JsonMapper.ToObject(ret);
            // A reply without a sign key ends the payment quietly; otherwise the Java call
            // receives the sign along with the notify URL and the fixed MD5 label.
            if (jd.Keys.Contains("sign"))
            {
                string sign = (string)jd["sign"];
                jo.Call("pay", accountId, cpOrderID, amount, zoneid, charId, roleName, level, callbackInfo, notifyUrl, "MD5", sign);    
            }
        }
        catch (System.Exception e)
        {
            // Network, read or JSON failures are only logged, so the caller is not told that the
            // payment did not start.
            Debug.LogError("SdkHelperALi.pay sign request failed: " + e);
        }
    }

    public void exitSDK()
    {
        jo.Call("exitSDK");
    }
    public void submitRoleData()
    {
        string serverId = GameCommonInfo.SERVER_ID.ToString();
        string serverName = GameCommonInfo.SERVER_NAME;
        string toUid = GameCommonInfo.MY_UID.ToString();

        // Role data comes from the local player controller; when it is missing, nothing is
        // reported.
        RoleData selfData = AppCC.instance.myPlayerController.getRoleData();

        if (selfData == null)
        {
            return;
        }

        string roleName = selfData.getName();
        // Level and creation time are passed to the Java call as long values.
        long level = selfData.getLevel();
        long roleCreateTime = selfData.getRoleCreateTime();

        jo.Call("submitRoleData", serverId, serverName, toUid, roleName, level, roleCreateTime);
    }
}
