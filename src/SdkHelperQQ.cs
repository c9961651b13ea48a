/*
 * Drives login and payment on the current Android activity and keeps a file record of payments
 * awaiting server confirmation. DoPay stores the goods, amount and order, posts a pre-pay order,
 * records a pending entry and then starts the Java payment. SendPayInfo2Server(false) later posts
 * the balance request and drops the entry. DealPendingPayInfo resends balance requests for entries
 * the current user left in the file. Login must run first, since it is the only place the activity
 * reference is set.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson;

class SdkHelperQQ
{
    public const int PLATFORM_ID_QQ = 1; 
    public const int PLATFORM_ID_WX = 2; 
    public const int PLATFORM_ID_QZONE = 3; 
    public const int PLATFORM_ID_MYAPP = 4; 
    public const int PLATFORM_ID_QQBROWER = 5; 
    public const int PLATFORM_ID_3366 = 6; 
    public const int PLATFORM_ID_GUEST = 7; 

	protected int m_nGoodsid = 0;
    private string m_amount;
    /// <summary>
    /// Payments posted as pre-pay but not yet confirmed; the list is saved to the file at m_paylog
    /// after adds and removals.
    /// </summary>
    List<QQPayinfo> m_lPendingPays;
    private AndroidJavaObject m_jo;
    private int m_nPlatform;
    private string m_order;
    private string m_paylog;
    private string m_pf;
    private string m_pfkey;
    /// <summary>
    /// These field names are the JSON keys that SaveQQPayInfo writes and LoadPayLog reads, so
    /// renaming one breaks reading existing files.
    /// </summary>
    struct QQPayinfo 
    { 
      public int goods;
      public int platform;
      public string order;
      public string ext;
      public int uid;
    }; 

    private static SdkHelperQQ m_instance = null;
    public static SdkHelperQQ instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SdkHelperQQ();
            }

            return m_instance;
        }
    }

    private SdkHelperQQ()
    {
        m_paylog = Application.persistentDataPath + "/" + "qqpay.dat";
        m_lPendingPays = new List<QQPayinfo>();
    }

    private void Add2PendingPay(int goods, int platform, string order, string ext)
    {
        // Entries without ext are not recorded; the ext built by SendPayInfo2Server always
        // contains its separators, so it is never empty there.
        if (string.IsNullOrEmpty(ext))
        {
            return;
        }
        QQPayinfo qpi = new QQPayinfo();
        qpi.goods = goods;
        qpi.order = order;
        qpi.platform = platform;
        qpi.ext = ext;
        qpi.uid = GameCommonInfo.MY_UID;
        m_lPendingPays.Add(qpi);
        SaveQQPayInfo();
    }

    public void DealPendingPayInfo()
    {
        // Reloading first replaces the in-memory list with what was last saved.
        LoadPayLog();
        if (m_lPendingPays.Count == 0)
            return;
        QQPayinfo info;
        // The index advances only when nothing is removed: with entries A and C for the current
        // uid and B for another, A is removed, i stays 0 and reaches B, skips it, then removes C.
        for (int i = 0; i < m_lPendingPays.Count; )
        {
            info = m_lPendingPays[i];
            if (GameCommonInfo.MY_UID == info.uid)
            {
                DoSendPay2Server(false,info.goods,
                    info.platform,
                    info.order,
                    info.ext);
                m_lPendingPays.RemoveAt(i);
            }
            else
                ++i;
        }
        SaveQQPayInfo();
    }
    public void DoPay(string zoneid, string amount, int goodsid,string order)
    {
        m_nGoodsid = goodsid;
        m_amount = amount;
        m_order = order;
        SendPayInfo2Server(true);
        // The pre-pay post and the pending entry are made before the Java payment starts, so an
        // interrupted payment is still on file.
        m_jo.Call("DoPay", zoneid, amount);
    }

    public void DoSendPay2Server(bool bPrePay, int goods, int platform, string order, string ext)
    {
        GameUrlConfig config = ConfigDataManagerCenter.getInstance().getData(228, GameUrlConfig.getConfigKey(false)) as GameUrlConfig;
        if (config == null) return;

        Dictionary<string, string> postdic = new Dictionary<string, string>();
        postdic.Add("uid", GameCommonInfo.MY_UID.ToString());
        postdic.Add("zoneid", GameCommonInfo.SERVER_ID.ToString());
        postdic.Add("session_id", GameCommonInfo.USER_ID);
        postdic.Add("session_type", GameCommonInfo.TOKEN);
        postdic.Add("pf", m_pf);
        postdic.Add("pfkey", m_pfkey);
        postdic.Add("platform", platform.ToString());
        postdic.Add("goodsid", goods.ToString());
        postdic.Add("order", order);
        postdic.Add("extinfo", ext);
        if (bPrePay)
            postdic.Add("a", "order");
        else
            postdic.Add("a", "balance");

        string url = bPrePay ? config.sPayUrl : config.sPay2Url;
        // A URL of five characters or fewer skips the post entirely.
        if (url.Length > 5)
        {
            if (!bPrePay)
            {
                // Only balance posts are logged, from a copy without the session fields and pfkey;
                // the posted dictionary keeps them.
                Dictionary<string, string> logdic = new Dictionary<string, string>(postdic);
                logdic.Remove("session_id");
                logdic.Remove("session_type");
                logdic.Remove("pfkey");
                Debug.Log(LitJson.JsonMapper.ToJson(logdic) + url);
            }
            HttpThread.instance.addData(postdic, url);
        }
    }

	public int getGoodsid()
	{
		return m_nGoodsid;
	}

    public void GetLoginResult()
    {
        string uid = m_jo.Call<string>("GetLoginResult");
    }

    public void Login(int platform)
    {
        if (m_jo == null)
        {
            AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            m_jo = player.GetStatic<AndroidJavaObject>("currentActivity");
        }
        m_jo.Call("Login", platform);
    }

    public void LoadPayLog()
    {
        // Clearing first means a missing file leaves the list empty, and entries not yet saved are
        // dropped.
        m_lPendingPays.Clear();
        if (!File.Exists(m_paylog))
            return;

        string pendinginfo = File.ReadAllText(m_paylog);
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(pendinginfo);
        QQPayinfo info;
        LitJson.JsonData subd;
        if (jd.IsArray)
        {
            int count = jd.Count;
            for (int i = 0; i < count; ++i)
            {
                subd = jd[i];
                info = new QQPayinfo();
                info.goods = (int)subd["goods"];
                info.platform = (int)subd["platform"];
                info.order = (string)subd["order"];
                info.ext = (string)subd["ext"];
                info.uid = (int)subd["uid"];
                m_lPendingPays.Add(info);
            }
        }
    }

    public void Logout()
    {
        m_jo.Call("Logout");
    }

    public void QueryUserInfo(string platform)
    {
        m_jo.Call("QueryUserInfo", platform);
    }

    public void RemovePendingPayInfo(string order)
    {
        bool bFind = false;
        // Only the first entry with the order is removed; breaking right after RemoveAt keeps the
        // cached count from running past the shortened list.
        for (int i = 0, count = m_lPendingPays.Count; i < count; ++i)
        {
            if (m_lPendingPays[i].order == order)
            {
                bFind = true;
                m_lPendingPays.RemoveAt(i);
                break;
            }
        }
        if (bFind)
            SaveQQPayInfo();
    }
    public void SaveQQPayInfo()
    {
        string pendinginfo = LitJson.JsonMapper.ToJson(m_lPendingPays);
        FileInfo t = new FileInfo(m_paylog);
        FileStream fs = t.OpenWrite();
        // Truncating before writing stops a shorter JSON text from leaving old bytes after it.
        fs.SetLength(0);
        byte[] block = Encoding.UTF8.GetBytes(pendinginfo);
        fs.Write(block, 0, block.Length);
        fs.Close();
        fs.Dispose();
    }

    public void SendPayInfo2Server(bool bPrePay)
    {
        // ext joins server id, uid, goods id and amount with bars, for example 3|1001|6|60.
        string ext = string.Format("{0}|{1}|{2}|{3}", GameCommonInfo.SERVER_ID, GameCommonInfo.MY_UID, m_nGoodsid, m_amount);

        if (bPrePay)
        {
            DoSendPay2Server(bPrePay, m_nGoodsid, m_nPlatform, m_order, ext);
            Add2PendingPay(m_nGoodsid, m_nPlatform, m_order, ext);
        }
        else
        {
            DoSendPay2Server(bPrePay, m_nGoodsid, m_nPlatform, m_order, ext);
            FinishPay();
        }
    }
    /// <summary>
    /// Platform, pf and pfkey set here go into every later pre-pay and balance post.
    /// </summary>
    public void SetPfkey(int nPlatform, string pf, string pfkey)
    {
        m_nPlatform = nPlatform;
        m_pf = pf;
        m_pfkey = pfkey;
    }

    /// <summary>
    /// Removes the pending entry for the order stored by the last DoPay.
    /// </summary>
    public void FinishPay()
    {
        RemovePendingPayInfo(m_order);
    }

}
