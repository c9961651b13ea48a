/*
 * Sends account, payment and player-profile calls to Java methods on the current Android activity
 * through a lazily created singleton. UPdatePlayerInfo builds a full profile from the local
 * player's role data and GameCommonInfo. CreateRole reuses the same Java method with placeholder
 * values for a character that has no data yet. The argument order in each Call must match the Java
 * method's parameters.
 */
using UnityEngine;

class SdkHelper360
{
	private AndroidJavaObject m_jo;
	private static SdkHelper360 m_instance = null;
	public static SdkHelper360 instance 
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new SdkHelper360();
			}
			
			return m_instance;
		}
	}
	
	/// <summary>
	/// The current activity is fetched once through UnityPlayer and cached.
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
	
	public void SetQihoid(string id)
	{
		jo.Call("SetQihooid", id);
	}
	
	public void UPdatePlayerInfo(string type)
	{
		int serverId = GameCommonInfo.SERVER_ID;
		string serverName = GameCommonInfo.SERVER_NAME;
		string toUid = GameCommonInfo.MY_UID.ToString();
		
		// Without role data the profile cannot be built, so nothing is sent to the Java side.
		RoleData selfData = AppCC.instance.myPlayerController.getRoleData();
		
		if (selfData == null)
		{
			return;
		}
		
		string roleName = selfData.getName();
		int roleId = selfData.getConfigID();
		string occupation = CareerDefine.getCareerName(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyCareer());
		string reputation = "无";
		int level = selfData.getLevel();
		int powerPoint = selfData.getPKPower();
		int vip = selfData.getVipLevel();
		int gangId = selfData.getGangID();
		string gangname = selfData.getGangName();
		int gangLv = selfData.getGangJob();
		string ganglvdesc = "无";
		// The gang job value is used as a config key; when no entry exists, the fixed default
		// description is sent instead.
		CabinJobDescConfigData data = ConfigDataManagerCenter.getInstance().getData(153, gangLv) as CabinJobDescConfigData;
		if (data != null)
		{
			ganglvdesc = data.getName();
		}

		string mpartyName = "无";
		jo.Call("UPdatePlayerInfo",  type, serverId, serverName, toUid, roleName, roleId, occupation, reputation, level, powerPoint, vip, gangId, gangname, gangLv, ganglvdesc, mpartyName);
	}
	
	public void CreateRole(string nick, int profession)
	{
		// A new character is reported with type createRole, uid string 0 and zeroed level, power,
		// VIP and gang fields, while the caller's nick and profession fill the name and role id
		// slots.
		string type = "createRole";
		int serverId = GameCommonInfo.SERVER_ID;
		string serverName = GameCommonInfo.SERVER_NAME;
		string toUid = "0";
		string occupation = CareerDefine.getCareerName(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyCareer());
		string reputation = "无";
		int level = 0;
		int powerPoint = 0;
		int vip = 0;
		int gangId = 0;
		string gangname = string.Empty;
		int gangLv = 0;
		string ganglvdesc = "无";
		string mpartyName = "无";
		
		jo.Call("UPdatePlayerInfo", type, serverId, serverName, toUid, nick, profession, occupation, reputation, level, powerPoint, vip, gangId, gangname, gangLv, ganglvdesc, mpartyName);
	}
	
	public void QuitGame()
	{
		jo.Call("QuitGame");
	}

	public void doSdkLogin()
	{
        jo.Call("doSdkLogin");
	}    

    public void doSdkPay(string uid,  string nick,  string moneyAmount,  string goodsId,  string goodsName,  int nMyMoney,  string notiUrl,  string extinfo)
    {
        jo.Call("doSdkPay", uid, nick, moneyAmount, goodsId, goodsName, nMyMoney, notiUrl, extinfo);
    }

    public void doSdkSwitchAccount()
    {
        jo.Call("doSdkSwitchAccount");
    }
}
