/*
 * Bridges login, player reporting and payment to Java methods on the current Android activity.
 * Payment first signs an order and posts it to the game's pay URL. It then passes the order number
 * and access key from the reply, with the item and role details, to the native doPay call.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Net;
using LitJson;
using System.Collections;
using System.Collections.Generic;

namespace CyviDor {
/*
 *
 *  原生接口调用
 *
 */
public class SdkHelperVivo
{
	private UnityEngine.AndroidJavaObject m_jo;
	
	private static SdkHelperVivo m_instance = null;
	
	public static SdkHelperVivo instance
	{
		get
		{
			if( m_instance == null )
				m_instance = new SdkHelperVivo();
			
			return m_instance;
		}
	}
	
	/// <summary>
	/// Fetched from UnityPlayer.currentActivity on first use and cached for later calls.
	/// </summary>
	private UnityEngine.AndroidJavaObject jo {
		get {
			if(m_jo == null) {
				UnityEngine.AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
				m_jo = jc.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
			}
			return m_jo;
		}
	}	
	
	
	public void Login()
	{
		jo.Call("login");
	}

	/// <summary>
	/// Skipped when there is no role data; every value goes to Java as a string.
	/// </summary>
	public void CommitPlayerInfo()
	{
		string _uid = GameCommonInfo.MY_UID.ToString();
		RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
		if (roleData == null)
			return;
		string level = roleData.getLevel().ToString();
		string serverId = (GameCommonInfo.SERVER_ID).ToString();
		string roleName = roleData.getName();
		string srverName = GameCommonInfo.SERVER_NAME;
		jo.Call("commitPlayerInfo", _uid, level, serverId, roleName, srverName);
	}

	/// <summary>
	/// Needs the URL config loaded, since its URLs are read before the try block. The order is
	/// signed and posted synchronously, and only a reply holding both orderNumber and accessKey
	/// leads to doPay; any failure inside the try is only logged.
	/// </summary>
	public void DoPay(string order, string productName, string productDes, int price, string vipLevel, int roleLevel, string gang, string roleId,
	                   string roleName, string zoneName, string myGold, string ext)
	{
		GameUrlConfig gameUrlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
		string appId = "YOUR_VIVO_APP_ID";
		string cpId = "YOUR_VIVO_CP_ID";
		string ssorapKey = "YOUR_VIVO_APP_SECRET";
		// The key mixed into the signature is the lowercase hex MD5 of this string, not the string
		// itself.
		string appKey = MD5Util.GetMd5String(ssorapKey).ToLower();
		// The request is posted to sPay2Url, while the notifyUrl field inside the order carries
		// sPayUrl.
		string notifyUrl = gameUrlConfig.sPay2Url;
		string serverCallBackUrl = gameUrlConfig.sPayUrl;
		DateTime now = DateTime.Now;
		// Local time as 14 digits, from year down to seconds.
		string orderTime = now.ToString("yyyyMMddHHmmss");
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("appId", appId);
		parameters.Add("cpId", cpId);
		parameters.Add("cpOrderNumber", order);
		parameters.Add("extInfo", ext);
		parameters.Add("notifyUrl", serverCallBackUrl);
		parameters.Add("orderTime", orderTime);
		parameters.Add("orderAmount", price.ToString());
		parameters.Add("orderTitle", productName);
		parameters.Add("orderDesc", productDes);
		parameters.Add("version", "1.0.0");
		
		ArrayList akeys = new ArrayList();
		foreach (KeyValuePair<string, string> kvp in parameters) {
			akeys.Add(kvp.Key);
		}
		// Keys are sorted so the signed string has a fixed order, e.g.
		// appId=..&cpId=..&cpOrderNumber=.. through version=1.0.0&. The values are not
		// URL-encoded, and the app key is appended after the last &.
		akeys.Sort();
		
		StringBuilder builder = new StringBuilder();
		foreach(string key in akeys) {
			builder.Append(key);
			builder.Append("=");
			builder.Append(parameters[key]);
			builder.Append("&");
		}
		builder.Append(appKey);
		string paramStr = builder.ToString();
		
		string md5String = MD5Util.GetMd5String(paramStr).ToLower();
		Debug.Log(md5String);
		
		// These three fields are added after hashing, so they are not part of the signed string.
		parameters.Add("signature", md5String);
		parameters.Add("signMethod", "MD5");
		parameters.Add("a", "trade");
		
		try { 
			HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(notifyUrl, parameters, 10000, string.Empty, Encoding.UTF8, null);
			
			StreamReader stream = new StreamReader(response.GetResponseStream());
			String json = stream.ReadToEnd();
			response.Close();
			Debug.Log("http Response " + json);
			JsonData jsonData = JsonMapper.ToObject(json);
			if (jsonData.Keys.Contains("orderNumber")
			    && jsonData.Keys.Contains("accessKey")) {
				string orderNumber = (string)jsonData["orderNumber"];
				string accessKey = (string)jsonData["accessKey"];
				jo.Call("doPay", orderNumber, accessKey, productName, productDes, price, vipLevel, roleLevel, gang, roleId, roleName, zoneName, myGold, ext);
			}
		}
		catch (Exception ex) {
			Debug.LogError("Pay order request failed: " + ex);
		}
	}
}
}
