/*
 * Keeps the client's record of dungeon ("copy") progress as the server reports it, in four levels:
 * sea, island, copy bag and copy. It also holds elite copies, the secret copy, the expedition,
 * daily best scores, revive and extend counts, boss art lookups and PK invitation countdowns.
 * Notification handlers call the add and update methods, which merge incoming ID lists into
 * dictionaries of open and finished entries keyed by the parent ID. The state getters then answer
 * with CopyConfigData states, mostly by checking finished before open. addFinishCopyBagProgress
 * passes its data down into addFinishCopyProgress, so bag state depends on copy stars.
 * doInitialize must run before any other call; the boss map, bag lists and star objects are
 * instead built on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.expedition;

namespace CyviDor
{
public class CopyApplicationControlle : IApplicationController, ICopyApplicationController
{
    //记论副本现有进度
    private Dictionary<int, List<ClientCopyDetail>> m_copyFinishList;//MessageSendCopyDetailNoti
	/// <summary>
	/// Keyed by island bag ID; holds the finished copy bag IDs that getIslandTotleStar sums stars
	/// over.
	/// </summary>
	private Dictionary<int, List<int>> m_copyBagFinishList;//MessageSendCopyBagInfoNoti
    /// <summary>
    /// Keyed by sea bag ID; holds the finished island IDs that getIslandState scans.
    /// </summary>
    private Dictionary<int, List<int>> m_isLandFinishList;//MessageSendIslandInfoNoti
    /// <summary>
    /// Finished sea IDs; only ever grown by addFinishSeaProgress until the controller is
    /// reinitialised.
    /// </summary>
    private List<int> m_SeaFinishList;//MessageSendSeaInfoNoti
    //记录当前开启进度
    private Dictionary<int, List<int>> m_copyOpenList;//MessageSendCopyDetailNoti
    /// <summary>
    /// Keyed by island bag ID; getCopyBagState treats a missing key as NOT_START before it indexes
    /// m_copyBagFinishList.
    /// </summary>
    private Dictionary<int, List<int>> m_copyBagOpenList;//MessageSendCopyBagInfoNoti
    /// <summary>
    /// Keyed by sea bag ID; getIslandState relies on m_isLandFinishList having the same keys.
    /// </summary>
    private Dictionary<int, List<int>> m_isLandOpenList;//MessageSendIslandInfoNoti
	//海岛副本一级目录下的宝箱领取
	private Dictionary<int, List<int>> m_landDrawDic;//MessageSendCopyBagInfoNoti

    /// <summary>
    /// Sea IDs the server has opened, merged by addFinishSeaProgress and checked by getSeaState
    /// after the finished list.
    /// </summary>
    private List<int> m_SeaOpenID;//MessageSendSeaInfoNoti

	//是否请求
    private Dictionary<int, bool> m_copyFetchList;
    /// <summary>
    /// Filled with true by setFetchCopyBag for each island ID; entries are dropped only when
    /// doInitialize replaces the dictionary.
    /// </summary>
    private Dictionary<int, bool> m_copyBagFetchList;
    private Dictionary<int, bool> m_isLandFetchList;
    private bool m_SeaFetch;

	//菁英副本进度
	private Dictionary<int, bool> m_eliteBagFinishDic;//MessageOtherIslandInfoNoti
	/// <summary>
	/// Replaced as a whole on each updateEilteInfo. The finished-bag dictionary above it only ever
	/// gains entries.
	/// </summary>
	private List<int> m_openEliteBagID;//MessageOtherIslandInfoNoti
	/// <summary>
	/// Keyed by copy ID. updateEilteInfo overwrites each entry's totalcount with the VIP elite
	/// count before storing it.
	/// </summary>
	private Dictionary<int, ClientCopyDetail> m_eliteCopyFinishDic;//MessageOtherIslandInfoNoti
	/// <summary>
	/// Replaced as a whole on each updateEilteInfo; getEliteCopyState reads it only when no
	/// finished detail exists.
	/// </summary>
	private List<int> m_openEliteCopyID;//MessageOtherIslandInfoNoti

    //用于记录刚刚进入的指定组的副本列表
    private Dictionary<int, List<int>> m_eliteEnterCopyList;

    // 秘境大冒险副本
    private MessageSecretCopyNoti m_secretCopyInfo;
    /// <summary>
    /// Starts at -1 and is set only by addSecretOldCopy.
    /// </summary>
    private int m_oldSecretCopyID;

    // 探险副本
    private MessageSendExpeditionInfoNoti m_expeditionInfo;
    /// <summary>
    /// True only right after updateExpeditionInfo sees gatestatus go from 0 to 1. The next update
    /// or resetExpeditionSuccessRightNow clears it.
    /// </summary>
    private bool m_expeditionSuccessRightNow;

    //副本复活次数，副本类型为2,13(13是爬塔的复活次数增加数)
    protected Dictionary<int, int> m_CopyReviveCountDic;
    //副本购买体力次数，副本类型为2
    protected Dictionary<int, int> m_CopyExtendCountDic;

    //记录副本宝箱开启信息
    private Dictionary<int, List<int>> m_isLandOpenBoxList;

    //记录今日副本最高分数
    private Dictionary<int, DailyCopyInfo> m_dayCopyDic;
    /// <summary>
    /// Snapshot of one copy's max score taken by saveOldDayCopyInfo; isNewScore compares the
    /// current score against it.
    /// </summary>
    private DailyCopyInfo m_saveOldDayInfo;
    /// <summary>
    /// Maps a role ID to its boss config. getBossConfigByRoleId builds it on the first call, and
    /// doInitialize does not rebuild it.
    /// </summary>
    private Dictionary<int, CopyBossConfigData> m_bossConfigMap;

    //pk邀请list
    private List<MessageInvitePKNoti> m_invitePkDic;
    /// <summary>
    /// Read once in doInitialize; its first int value sets each new invitation's countdown in
    /// addPKNoti.
    /// </summary>
    private ConstConfigData m_inviteConfigConst;

    //邀请倒计时用到的时
    protected STTimer m_timer;

    /// <summary>
    /// Battle counts keyed by battle ID; addBattleCount overwrites rather than adds.
    /// </summary>
    private Dictionary<int, int> m_battleCountDic;
    /// <summary>
    /// Set by updateEilteInfo when any finished elite copy's donecount reaches the VIP elite count,
    /// and cleared at the start of each such update.
    /// </summary>
    private bool m_hasPassEliteCopy;
    /// <summary>
    /// getMaxCanFightCopyBag builds this list and the one below from config on its first call.
    /// doInitialize does not reset them, so they last for the controller's lifetime.
    /// </summary>
    private List<int> m_copybagList;
    private List<int> m_copyElitebagList;

    /// <summary>
    /// The constructor creates nothing, so doInitialize must be called before any other member.
    /// </summary>
    public CopyApplicationControlle()
    { }

    /// <summary>
    /// Replaces every collection the notification handlers fill with a new, empty one and sets the
    /// expedition and secret copy defaults.
    /// </summary>
    public bool doInitialize()
    {
        m_saveOldDayInfo = new DailyCopyInfo();
        m_CopyReviveCountDic = new Dictionary<int, int>();
        m_CopyExtendCountDic = new Dictionary<int, int>();

        m_dayCopyDic = new Dictionary<int, DailyCopyInfo>();

        m_expeditionInfo = new MessageSendExpeditionInfoNoti();
        m_expeditionInfo.passgate = 1;//探险每次开始后的第一关
        // A gatestatus of -1 makes getExpeditionSpotState report -1 for gate 1 before any server
        // update. Because it is not 0, the first updateExpeditionInfo can never set the success
        // flag.
        m_expeditionInfo.gatestatus = -1;
        m_expeditionInfo.targetcharid = 0;
        m_expeditionInfo.hp = 0;
        m_expeditionInfo.awardid = 0;

        m_battleCountDic = new Dictionary<int, int>();
        m_eliteBagFinishDic = new Dictionary<int, bool>();
        m_eliteCopyFinishDic = new Dictionary<int, ClientCopyDetail>();

        m_eliteEnterCopyList = new Dictionary<int, List<int>>();

        m_openEliteBagID = new List<int>();
        m_openEliteCopyID = new List<int>();

        m_copyFinishList = new Dictionary<int, List<ClientCopyDetail>>();
		m_copyBagFinishList = new Dictionary<int, List<int>>();
		m_isLandFinishList = new Dictionary<int, List<int>>();
		m_SeaFinishList = new List<int>();
        
        m_copyOpenList = new Dictionary<int, List<int>>();
		m_copyBagOpenList = new Dictionary<int, List<int>>();
		m_isLandOpenList = new Dictionary<int, List<int>>();
		m_SeaOpenID = new List<int>();

		m_landDrawDic = new Dictionary<int, List<int>>();
		
        m_copyFetchList = new Dictionary<int, bool>();
        m_copyBagFetchList = new Dictionary<int, bool>();
        m_isLandFetchList = new Dictionary<int, bool>();
        m_SeaFetch = false;

        m_secretCopyInfo = new MessageSecretCopyNoti();
        // updateSecretCopyInfo copies the server's values into this same instance, so these
        // defaults hold only until the first notification.
        m_secretCopyInfo.copyid = -1;
        m_secretCopyInfo.maxhistcopyid = 0;

        m_oldSecretCopyID = -1;

        m_isLandOpenBoxList = new Dictionary<int, List<int>>();

        // The timer is created stopped; judgeHasLeftTime starts it only while some invitation has
        // a countdown left.
        m_timer = new STTimer(1.0f, onTimeCount);
        m_timer.Stop();
        m_invitePkDic = new List<MessageInvitePKNoti>();
        m_inviteConfigConst = ConfigDataManagerCenter.getConstConfig(59);

        return true;
    }

    /// <summary>
    /// Resetting creates new collections. The lazily built bag lists, boss map and star objects
    /// stay, and so do m_hasPassEliteCopy and m_expeditionSuccessRightNow.
    /// </summary>
    public void doResetController()
    {
        doInitialize();
    }

    public void clearBattleCount()
    {
        m_battleCountDic.Clear();
    }

    public void addBattleCount(AttrKeyValue kv)
    {
        // Stores the server's value, replacing any earlier count for that battle.
        m_battleCountDic[kv.key] = kv.value;
    }

    /// <summary>
    /// A battle with no recorded count reads as 0.
    /// </summary>
    public int getBattleCount(int battleid)
    {
        if (m_battleCountDic.ContainsKey(battleid))
        {
            return m_battleCountDic[battleid];
        }
        else
        {
            return 0;
        }
    }

    public void addDayCopyInfo(DailyCopyInfo dayInfo)
    {
        // Keyed by the info's own copyid; a later info for the same copy replaces the earlier one.
        m_dayCopyDic[dayInfo.copyid] = dayInfo;
    }

    public DailyCopyInfo getDayCopyInfo(int copyID)
    {
        if (!m_dayCopyDic.ContainsKey(copyID))
            return null;

        return m_dayCopyDic[copyID];
    }

    /// <summary>
    /// Call this before a run so that isNewScore has a baseline. A copy with no daily info is saved
    /// with maxScore 0.
    /// </summary>
    public void saveOldDayCopyInfo(int copyID)
    {
        DailyCopyInfo sInfo = getDayCopyInfo(copyID);
        m_saveOldDayInfo.copyid = copyID;

        if (sInfo != null)
        {
            m_saveOldDayInfo.maxScore = sInfo.maxScore;
        }
        else
        {
            m_saveOldDayInfo.maxScore = 0;
        }
    }

    /// <summary>
    /// Returns false when the snapshot was taken for another copy. It returns true when the copy
    /// has no daily info or its max score differs from the snapshot. Example: snapshot 120, current
    /// 150 gives true; current 120 gives false.
    /// </summary>
    public bool isNewScore(int copyID)
    {
        if (m_saveOldDayInfo.copyid != copyID)
            return false;

        DailyCopyInfo info = getDayCopyInfo(copyID);
        if (info == null)
        {
            return true;
        }

        int tscore = info.maxScore;
        if (m_saveOldDayInfo.maxScore == tscore)
            return false;
        
        return true;
    }

    /// <summary>
    /// Copies the fields into the held instance, so a reference obtained earlier from
    /// getSecretCopyInfo sees the new values.
    /// </summary>
    public void updateSecretCopyInfo(MessageSecretCopyNoti msg)
    {
        m_secretCopyInfo.copyid = msg.copyid;
        m_secretCopyInfo.maxhistcopyid = msg.maxhistcopyid;
        m_secretCopyInfo.dailymaxcopyid = msg.dailymaxcopyid;
    }

    public MessageSecretCopyNoti getSecretCopyInfo()
    {
        return m_secretCopyInfo;
    }

    public void addSecretOldCopy(int copyid)
    {
        m_oldSecretCopyID = copyid;
    }

    public int getSecretOldCopy()
    {
        return m_oldSecretCopyID;
    }

    /// <summary>
    /// The success flag must be worked out from the old gatestatus before the fields are
    /// overwritten. Only old 0 with new 1 sets it; any other pair clears it.
    /// </summary>
    public void updateExpeditionInfo(MessageSendExpeditionInfoNoti msg)
    {
        if (m_expeditionInfo.gatestatus == 0 && msg.gatestatus == 1)
        {
            m_expeditionSuccessRightNow = true;
        }
        else
        {
            m_expeditionSuccessRightNow = false;
        }

        m_expeditionInfo.passgate = msg.passgate;
        m_expeditionInfo.gatestatus = msg.gatestatus;
        m_expeditionInfo.targetcharid = msg.targetcharid;
        m_expeditionInfo.hp = msg.hp;
        m_expeditionInfo.awardid = msg.awardid;
        m_expeditionInfo.targetzoneid = msg.targetzoneid;
        m_expeditionInfo.weaponid = msg.weaponid;
        // avatarids is cleared and refilled rather than replaced, so the held instance keeps its
        // own list.
        m_expeditionInfo.avatarids.Clear();
        m_expeditionInfo.avatarids.AddRange(msg.avatarids);
        m_expeditionInfo.petid = msg.petid;
        m_expeditionInfo.pkpower = msg.pkpower;
        m_expeditionInfo.name = msg.name;
        m_expeditionInfo.career = msg.career;
        m_expeditionInfo.level = msg.level;
    }

    /// <summary>
    /// Overwrites both counts for the copy type with the server's totals.
    /// </summary>
    public void addCopyRescueInfo(int revivi_count, int extendCount, int copyType)
    {
        m_CopyExtendCountDic[copyType] = extendCount;
        m_CopyReviveCountDic[copyType] = revivi_count;
    }

    public int getCopyReviveCount(int copyType)
    {
        if(!m_CopyReviveCountDic.ContainsKey(copyType))
            return 0;

        return m_CopyReviveCountDic[copyType];
    }

    public int getCopyExtendCount(int copyType)
    {
        if (!m_CopyExtendCountDic.ContainsKey(copyType))
            return 0;

        return m_CopyExtendCountDic[copyType];
    }

    /// <summary>
    /// Only copy type 2 has a limit, taken from the second value of const config 11. For any other
    /// type the limit stays 0, so the result is false. Example: the limit is 3 and the count is 2,
    /// giving true; a count of 3 gives false.
    /// </summary>
    public bool canRevive(int copyType)
    {
        int permitTime = 0;
        if (copyType == 2)
        {
            ConstConfigData cData = ConfigDataManagerCenter.getConstConfig(11);
            permitTime = cData.getValueList()[1];
        }

        int cTime = getCopyReviveCount(copyType);
        if (cTime >= permitTime)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Type 2 takes its limit from const config 12 and type 13 from the player's VIP buy count. Any
    /// other type has a limit of 0, so the result is always false.
    /// </summary>
    public bool canExtendTime(int copyType)
    {
        int permitTime = 0;
        if (copyType == 2)
        {
            ConstConfigData cData = ConfigDataManagerCenter.getConstConfig(12);
            permitTime = cData.getValueList()[1];
        }
        else if (copyType == 13)
        {
            int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            VipConfigData vipData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.VIP_CONFIG_DATA, vipLevel) as VipConfigData;

            permitTime = vipData.getSecretCopyBuyCount();
        }

        int cTime = getCopyExtendCount(copyType);
        if (cTime >= permitTime)
        {
            return false;
        }

        return true;
    }

    public MessageSendExpeditionInfoNoti getExpeditionInfo()
    {
        return m_expeditionInfo;
    }

    // 返回关卡的状态
    public int getExpeditionSpotState(int spotID)
    {
        // Gates before passgate count as passed (2), the current gate reports gatestatus, and
        // later gates give -2. Example: with passgate 4, spot 3 gives 2, spot 4 gives gatestatus
        // and spot 5 gives -2.
        if (spotID < m_expeditionInfo.passgate)
        {
            return 2;
        }
        else if (spotID == m_expeditionInfo.passgate)
        {
            return m_expeditionInfo.gatestatus;
        }

        return -2;
    }

    public bool isExpeditionSuccessRightNow()
    {
        return m_expeditionSuccessRightNow;
    }

    public void resetExpeditionSuccessRightNow()
    {
        m_expeditionSuccessRightNow = false;
    }

    /// <summary>
    /// Reflects only the last updateEilteInfo call; no other method sets the flag.
    /// </summary>
    public bool hasFightYetEliteCopy()
    {
        return m_hasPassEliteCopy;
    }

	/// <summary>
	/// Finished elite bags are only added, never removed, while both open lists are rebuilt from
	/// the message. Each finished copy's totalcount is forced to the elite count for the player's
	/// VIP level. Example: with a count of 3, a copy whose donecount is 3 sets m_hasPassEliteCopy.
	/// </summary>
	public void updateEilteInfo (MessageOtherIslandInfoNoti msg)
	{
        m_hasPassEliteCopy = false;
        foreach (int fid in msg.fincopybags)
        {
            m_eliteBagFinishDic[fid] = true;
        }

        m_openEliteBagID.Clear();
        foreach (int oid in msg.opencopybag)
        {
            m_openEliteBagID.Add(oid);
        }

        int roleLevel = ApplicationControllerCenter.instance.myPlayerApplicationController().getRoleData().getVipLevel();
        VipConfigData vipConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.VIP_CONFIG_DATA, roleLevel) as VipConfigData;
        int eCount = vipConfig.getEliteCopyCount();
        foreach (ClientCopyDetail eliteFinish in msg.fincopys)
        {
            eliteFinish.totalcount = eCount;
            if (eliteFinish.donecount >= eCount)
            {
                m_hasPassEliteCopy = true;
            }
            m_eliteCopyFinishDic[eliteFinish.copyid] = eliteFinish;
        }

        m_openEliteCopyID.Clear();
        foreach (int cid in msg.opencopyid)
        {
            m_openEliteCopyID.Add(cid);
        }
        return;
	}

    /// <summary>
    /// An existing list for the key is cleared and refilled, so the caller's realCopyList object is
    /// never stored and can be reused.
    /// </summary>
    public void saveEliteEnterCopyList(int client_enter_copy, List<int> realCopyList)
    {
        List<int> eCopyList;
        if (m_eliteEnterCopyList.TryGetValue(client_enter_copy, out eCopyList))
        {
            eCopyList.Clear();
        }
        else
        {
            eCopyList = new List<int>();
        }

        foreach (int ec in realCopyList)
        {
            eCopyList.Add(ec);
        }

        m_eliteEnterCopyList[client_enter_copy] = eCopyList;
    }

    public List<int> getEliteEnterCopyList(int client_enter_copy)
    {
        // An unknown key gets a new empty list that is not stored, so adding to it changes nothing
        // here.
        if (!m_eliteEnterCopyList.ContainsKey(client_enter_copy))
        {
            return new List<int>();
        }

        return m_eliteEnterCopyList[client_enter_copy];
    }

	//获得精英副本完成次数
	public int getEliteDoneCout(int copyid)
	{
		// An elite copy with no detail reads as 0 done.
		if(!m_eliteCopyFinishDic.ContainsKey(copyid))
		{
			return 0;
		}
		else
		{
			return m_eliteCopyFinishDic[copyid].donecount;
		}
	}

	//获得精英副本总次数
	public int getEliteTotleCout(int copyid)
	{
		// With no detail, falls back to the VIP elite count that updateEilteInfo would have
		// written into totalcount.
		if(!m_eliteCopyFinishDic.ContainsKey(copyid))
		{
			int roleLevel = ApplicationControllerCenter.instance.myPlayerApplicationController().getRoleData().getVipLevel();
			VipConfigData vipConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.VIP_CONFIG_DATA, roleLevel) as VipConfigData;
			int eCount = vipConfig.getEliteCopyCount();
			return eCount;
		}
		else
		{
			return m_eliteCopyFinishDic[copyid].totalcount;
		}
	}

	//获得副本总星星数
	public int getTotleEliteStar(int copyid)
	{
		// Each star entry with a positive value counts as one star, whatever its key.
		if(!m_eliteCopyFinishDic.ContainsKey(copyid))
		{
            return 0;
		}
		
		int star = 0;
		List<AttrKeyValue> starSetting = m_eliteCopyFinishDic[copyid].stars;
		foreach (AttrKeyValue akv in starSetting)
		{
            if (akv.value > 0)
			{
				star++;
			}
		}

		return star;
	}
	
	//获取指定副本状态
	//0不能开启
	//1可开启
	//2已完成
	public int getEliteCopyState(int copyid)
	{
		// A finished detail wins over the open list. Unknown copies are NOT_START.
		if(m_eliteCopyFinishDic.ContainsKey(copyid))
		{
			return CopyConfigData.FINISH_CHALLENGE;
		}
		
		if(m_openEliteCopyID.Contains(copyid))
		{
			return CopyConfigData.NOT_FINISH;
		}
		else
		{
			return CopyConfigData.NOT_START;
		}
	}
	
	//获取指定宝箱状态
	public int getEliteCopyBagState(int copyBagID)
	{
		// Same order as the copy check: finished, then open, then NOT_START.
		if(m_eliteBagFinishDic.ContainsKey(copyBagID))
		{
			return CopyConfigData.FINISH_CHALLENGE;
		}
		
		if(m_openEliteBagID.Contains(copyBagID))
		{
			return CopyConfigData.NOT_FINISH;
		}
		else
		{
			return CopyConfigData.NOT_START;
		}
	}
	
	//检查副本星星是否获得
	public bool isEliteCopyStarGet(int passCondition,int copyid)
	{
		// A star counts as earned only when the entry for that pass condition has a positive
		// value.
		if(!m_eliteCopyFinishDic.ContainsKey(copyid))
		{
			return false;
		}
		
		List<AttrKeyValue> starSetting = m_eliteCopyFinishDic[copyid].stars;
		foreach (AttrKeyValue akv in starSetting)
		{
			if(akv.key == passCondition && akv.value > 0)
			{
				return true;
			}
		}
		
		return false;
	}
	
	//收集副本进度信息
	public void addFinishCopyProgress(int copybagid,List<ClientCopyDetail> list,List<int> curOpenID)
    {
        // Open IDs are merged into the bag's list first, so the bag gains an open entry even when
        // the detail list is empty.
        List<int> openList = null;
        if (!m_copyOpenList.ContainsKey(copybagid))
        {
            openList = new List<int>();
        }
        else
        {
            openList = m_copyOpenList[copybagid];
        }

        UtilityFunction.insertList(openList, curOpenID);
        m_copyOpenList[copybagid] = openList;

        if (!m_copyFinishList.ContainsKey(copybagid))
        {
            // On the first sight of a bag, the caller's list object itself becomes the stored
            // detail list, and its entries keep their own totalcount.
            m_copyFinishList.Add(copybagid, list);
        }
        else
        {
            List<ClientCopyDetail> oldAccount = m_copyFinishList[copybagid];
            ClientCopyDetail ccd = null;
            ClientCopyDetail oldCcd = null;
            int bid = 0;
            int len = 0;
            for (int i = 0;i < list.Count;++i)
            {
                ccd = list[i];

                if (ccd == null)
                {
                    continue;
                }

                CopyConfigData copyConfig = CDMC.instance.getData(
                                                    (int)ConfigDataType.COPY,
                                                    ccd.copyid) as CopyConfigData;
                if (copyConfig == null)
                {
                    continue;
                }

                // For merged entries, totalcount always comes from the copy's config max count,
                // not from the message.
                ccd.totalcount = copyConfig.getMaxcount();

                // The existing detail is found through the copy's config bag, not through
                // copybagid.
                oldCcd = getCopyDetailsInfo(ccd.copyid);
                if (oldCcd == null)
                {
                    oldAccount.Add(ccd);
                }
                else
                {
                    // donecount is copied only when the message marks it as specified, so an
                    // update without it keeps the old count.
                    if (ccd.donecountSpecified)
                    {
                        oldCcd.donecount = ccd.donecount;
                    }

                    oldCcd.totalcount = ccd.totalcount;
                    // An empty star list leaves the stored stars as they are; a non-empty one
                    // replaces them.
                    if (ccd.stars.Count > 0)
                    {
                        oldCcd.stars.Clear();
                        oldCcd.stars.AddRange(ccd.stars);
                    }
                    // Box IDs are merged as a union, so repeated notifications do not add
                    // duplicates.
                    if (ccd.openboxes.Count > 0)
                    {
                        len = ccd.openboxes.Count;
                        for (int j = 0; j < len; ++j)
                        {
                            bid = ccd.openboxes[j];
                            if (!oldCcd.openboxes.Contains(bid))
                            {
                                oldCcd.openboxes.Add(bid);
                            }
                        }
                    }
                }
            }
        }

        return;
    }

    /// <summary>
    /// Appends without checking for duplicates, creating the island's list on first use.
    /// </summary>
    public void addCopyOpenBox(int islandid, int openBoxID)
    {
        List<int> openBoxList = null;
        if (m_isLandOpenBoxList.ContainsKey(islandid))
        {
            openBoxList = m_isLandOpenBoxList[islandid];
            openBoxList.Add(openBoxID);
        }
        else
        {
            openBoxList = new List<int>();
            openBoxList.Add(openBoxID);
            m_isLandOpenBoxList.Add(islandid, openBoxList);
        }
    }

	/// <summary>
	/// Island-level update. It merges drawn star awards, open bags, finished bags and opened boxes.
	/// It then hands each copy detail and each newly opened bag to addFinishCopyProgress, so
	/// copy-level lookups stay in step.
	/// </summary>
	public void addFinishCopyBagProgress(int islandBagID,List<int> list,List<int> curOpenID,List<int> drawlist,
                        List<ClientCopyDetail> listDetails, List<int> openBoxList)
	{
		List<int> drwaList = null;
		if(m_landDrawDic.ContainsKey(islandBagID))
		{
			drwaList = m_landDrawDic[islandBagID];
		}
		else
		{
			drwaList = new List<int>();
		}
		
		// Drawn thresholds for the island, which getStarAwardState checks before the star total.
		UtilityFunction.insertList(drwaList, drawlist);
		m_landDrawDic[islandBagID] = drwaList;
		
		List<int> openList = null;
		if(!m_copyBagOpenList.ContainsKey(islandBagID))
		{
			openList = new List<int>();
		}
		else 
		{
			openList = m_copyBagOpenList[islandBagID];
		}
		
		UtilityFunction.insertList(openList, curOpenID);
        m_copyBagOpenList[islandBagID] = openList;

		int count = 0;

		if(!m_copyBagFinishList.ContainsKey(islandBagID))
		{
            // The first time, the caller's lists are stored directly. Dictionary.Add throws if
            // addCopyOpenBox already created a box entry for this ID.
            m_copyBagFinishList.Add(islandBagID, list);
            m_isLandOpenBoxList.Add(islandBagID, openBoxList);
		}
		else
		{
			List<int> oldAccount = m_copyBagFinishList[islandBagID];

			int realCopyID = 0;
			count = list.Count;
			for (int i = 0; i < count; ++i)
			{
				realCopyID = list[i];
				// Finished bag IDs are merged without duplicates.
				if (!oldAccount.Contains(realCopyID))
                {
                    oldAccount.Add(realCopyID);
                }
			}

            // Opened boxes are appended as they come, and the indexer assumes the first-time
            // branch already created this island's box list.
            if (openBoxList != null && openBoxList.Count > 0)
            {
                oldAccount = m_isLandOpenBoxList[islandBagID];
                count = openBoxList.Count;
                for (int i = 0; i < count; ++i)
                {
                    oldAccount.Add(openBoxList[i]);
                }
            }
		}
		
		ClientCopyDetail ccd = null;
        List<ClientCopyDetail> ccdList = null;
        CopyConfigData cData = null;
        count = listDetails.Count;
        for (int i = 0; i < count; ++i)
        {
            ccd = listDetails[i];
            if (ccd == null)
            {
                continue;
            }

            // Each detail is wrapped in a new single-element list because addFinishCopyProgress
            // stores the passed list itself for a new bag.
            ccdList = new List<ClientCopyDetail>();
            ccdList.Add(ccd);

            cData = ConfigDataManagerCenter.getInstance().getData(
                                       ConfigDataManagerCenter.COPY_TABLE, ccd.copyid) as CopyConfigData;
            if (cData == null)
            {
                // A copy without config is logged and skipped, so its detail is not stored.
                Debug.LogError(string.Format("no copy config with id {0}", ccd.copyid));
                continue;
            }

            // Each detail goes to the bag its own config names, which is the same bag
            // getCopyDetailsInfo will search.
            addFinishCopyProgress(cData.getCopyBag(), ccdList, new List<int>());
        }

        // For each newly opened bag, its first copy is opened. Example: curOpenID [1005] calls
        // addFinishCopyProgress(1005, empty, [first copy of 1005]). getCopyState then reports that
        // copy as NOT_FINISH, and the bag gets the finish entry that getCopyState indexes.
        if (curOpenID.Count > 0)
        {
            CopyBagConfigData cBagData = null;
            List<int> cTempOpenList = null;
            int cBagID = 0;
            count = curOpenID.Count;
            for (int i = 0; i < count; ++i)
            {
                cBagID = curOpenID[i];
                cBagData = ConfigDataManagerCenter.getInstance().getData(
                                               ConfigDataManagerCenter.COPYBAG_TABLE, cBagID) as CopyBagConfigData;

                if (cBagData == null)
                {
                    continue;
                }

                cTempOpenList = new List<int>();
                cTempOpenList.Add(cBagData.getFirstCopyID());

                addFinishCopyProgress(cBagID, new List<ClientCopyDetail>(), cTempOpenList);
            }
        }
    }

    /// <summary>
    /// Same merge as for bags, one level up: open islands and finished islands per sea bag.
    /// </summary>
    public void addFinishIsLandProgress(int seaid, List<int> list, List<int> curOpenID)
    {
        List<int> openList = null;
        if (!m_isLandOpenList.ContainsKey(seaid))
        {
            openList = new List<int>();
        }
        else
        {
            openList = m_isLandOpenList[seaid];
        }

        UtilityFunction.insertList(openList, curOpenID);
        m_isLandOpenList[seaid] = openList;

        if (!m_isLandFinishList.ContainsKey(seaid))
        {
            // The first list for a sea bag is stored as given; later lists are merged into it.
            m_isLandFinishList.Add(seaid, list);
        }
        else
        {
            List<int> oldAccount = m_isLandFinishList[seaid];
            UtilityFunction.insertList(oldAccount, list);
        }
    }

    /// <summary>
    /// Sea progress has no parent key, so both lists are merged straight into the flat sea lists.
    /// </summary>
    public void addFinishSeaProgress(List<int> list, List<int> curOpenID)
    {
        UtilityFunction.insertList(m_SeaOpenID, curOpenID);
        UtilityFunction.insertList(m_SeaFinishList, list);
    }

    /// <summary>
    /// Returns the highest copy bag ID, normal or elite, whose state is not NOT_START, or 0 when
    /// none qualifies. Example: bags 101, 102 and 103 with states 2, 1 and 0 give 102.
    /// </summary>
    public int getMaxCanFightCopyBag(bool isElite)
    {
        // if copybag list is null, get the copy bag from config
        if (m_copybagList == null)
        {
            m_copyElitebagList = new List<int>();
            m_copybagList = new List<int>();

            Dictionary<int, BaseConfigData> dic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataManagerCenter.COPYBAG_TABLE);
            foreach (int key in dic.Keys)
            {
                CopyBagConfigData bagData = (CopyBagConfigData)dic[key];
                // Only bags of type 1 are listed; a bag whose first copy is elite goes to the
                // elite list.
                if (bagData.getBagType() != 1)
                {
                    continue;
                }

                int firstCopyID = bagData.getFirstCopyID();

                if (CopyConfigData.isEliteCopy(firstCopyID))
                {
                    m_copyElitebagList.Add(key);
                }
                else 
                {
                    IsLandBagConfigData landData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ISLAND_DATA_TABLE, bagData.getIsLandBag()) as IsLandBagConfigData;
                    // A normal bag whose island config is missing is left out of both lists.
                    if (landData == null)
                    {
                        continue;
                    }

                    if (landData.getId() == IsLandBagConfigData.ISLAND_OTHER)
                    {
                        // skip the 'other' island card
                        continue;
                    }

                    m_copybagList.Add(key);
                }
            }
        }

        // find the max bag id
        int maxBagID = 0;


        if (isElite)
        {
            foreach (int key in m_copyElitebagList)
            {
                int state = getCopyBagState(key);
                if (state == CopyConfigData.NOT_START)
                {
                    continue;
                }

                if (key > maxBagID)
                {
                    maxBagID = key;
                }
            }
        }
        else
        {
            foreach (int key in m_copybagList)
            {
                int state = getCopyBagState(key);
                if (state == CopyConfigData.NOT_START)
                {
                    continue;
                }

                if (key > maxBagID)
                {
                    maxBagID = key;
                }
            }
        }


        return maxBagID;
    }

    /// <summary>
    /// Returns NOT_OPEN for an island with no draw entry and HAS_DRAW when the threshold was
    /// already drawn. Otherwise CAN_DRAW if the island's star total reaches the threshold. Example:
    /// a total of 7 gives CAN_DRAW for 6 and NOT_OPEN for 9.
    /// </summary>
    public int getStarAwardState(int islandbagid,int star)
    {
		if(!m_landDrawDic.ContainsKey(islandbagid))
		{
			return IsLandBagConfigData.NOT_OPEN;
		}
		
		List<int> starAwards = m_landDrawDic[islandbagid];
        if (starAwards.Contains(star))
        {
            return IsLandBagConfigData.HAS_DRAW;
        }

        // addFinishCopyBagProgress creates the draw entry and the finish entry together, so the
        // finish lookup inside getIslandTotleStar has its key here.
        int currentStar = getIslandTotleStar(islandbagid);

        if (currentStar >= star)
        {
            return IsLandBagConfigData.CAN_DRAW;
        }

        return IsLandBagConfigData.NOT_OPEN;
    }

	//获取该段副本总星星数
	public int getIslandTotleStar(int islandbagid)
	{
		// Sums the stars of the first copy of each finished bag. The indexer throws for an island
		// that has no finish entry.
		int star = 0;
		List<int> starAwards = m_copyBagFinishList[islandbagid];
		foreach(int copyBagID in starAwards)
		{
			CopyBagConfigData bagInfo = ConfigDataManagerCenter.getInstance().getData(
				                            ConfigDataManagerCenter.COPYBAG_TABLE, copyBagID) as CopyBagConfigData;
			int copyStar = getCopyStar(bagInfo.getFirstCopyID());
			
			star += copyStar;
		}
		
		return star;
	}

	//检查指定副本的宝箱是否已经开启
	public bool isCopyBoxOpen(int copyid,int boxID)
	{
		// Checks the normal copy detail first and then the elite detail; a box counts as open if
		// either lists it.
		ClientCopyDetail detail = getCopyDetailsInfo(copyid);
        if (detail != null && detail.openboxes.Contains(boxID))
		{
			return true;
		}

        // The elite lookup is checked against and reads from the copy finish dictionary.
        if (m_eliteCopyFinishDic.ContainsKey(copyid))
        {
            detail = m_eliteCopyFinishDic[copyid];
            if (detail.openboxes.Contains(boxID))
            {
                return true;
            }
        }

		return false;
	}

    /// <summary>
    /// Reads the per-island box lists filled by addCopyOpenBox and addFinishCopyBagProgress; an
    /// unknown island gives false.
    /// </summary>
    public bool isCopyMagicBoxOpen(int islandId, int boxID)
    {
        List<int> boxList;
        if (m_isLandOpenBoxList.TryGetValue(islandId, out boxList))
        {
            return boxList.Contains(boxID);
        }

        return false;
    }
	
	//获取该副本已开宝箱数量
	public int getCopyBoxOpenCount(int copyid)
	{
		// Counts only normal copy details; elite details are not consulted.
		ClientCopyDetail detail = getCopyDetailsInfo(copyid);
		if(detail == null)
		{
			return 0;
		}
		
		return detail.openboxes.Count;
	}

    // 获取副本数据
	public ClientCopyDetail getCopyDetailsInfo(int copyid)
	{
		// Returns null when the copy has no config, its bag has no detail list yet, or the list
		// has no entry for the copy. Otherwise it scans the list in order.
		CopyConfigData cData = ConfigDataManagerCenter.getInstance().getData(
									ConfigDataManagerCenter.COPY_TABLE, copyid) as CopyConfigData;
		if (cData == null)
		{
			return null;
		}
		
		int bagId = cData.getCopyBag();
		if(!m_copyFinishList.ContainsKey(bagId))
		{
			return null;
		}
		
        List<ClientCopyDetail> detailList = null;
        if (m_copyFinishList.TryGetValue(bagId, out detailList))
		{
            int len = detailList.Count;
			ClientCopyDetail detail;
			for (int i = 0; i < len; i++)
			{
                detail = detailList[i];
                if (detail.copyid == copyid)
				{
                    return detail;
				}
			}
		}
		
		return null;
	}

    // 重置副本次数
    public void resetCopyDoneCount()
    {
        // Zeroes donecount on every normal copy detail; elite details keep their counts.
        foreach (List<ClientCopyDetail> detailList in m_copyFinishList.Values)
        {
            foreach (ClientCopyDetail detail in detailList)
            {
                detail.donecount = 0;
            }
        }
    }

    /// <summary>
    /// 检查指定副本的星星数量
    /// </summary>
    /// <returns>The copy star count.</returns>
    /// <param name="copyid">Copyid.</param>
    public int getCopyStar(int copyid)
	{
		// Each star entry with a value of at least 1 adds one. Example: values 1, 0 and 1 give 2.
		ClientCopyDetail detail = getCopyDetailsInfo(copyid);
		if(detail == null)
		{
			return 0;
		}
		
		int star = 0;
		List<AttrKeyValue> starSetting = detail.stars;
        int len = starSetting.Count;
		AttrKeyValue value;
		for (int i = 0; i < len; i++)
		{
			value = starSetting[i];
			if (value.value >= 1)
			{
				star++;
			}
		}

		return star;
	}

    /// <summary>
    /// Like isEliteCopyStarGet, but reads the normal copy detail found through config.
    /// </summary>
    public bool isCopyStarGet(int passCondition, int copyid)
    {
        ClientCopyDetail detail = getCopyDetailsInfo(copyid);
        if (detail == null)
        {
            return false;
        }

        List<AttrKeyValue> starSetting = detail.stars;
        int len = starSetting.Count;
        AttrKeyValue value;
        for (int i = 0; i < len; i++)
        {
            value = starSetting[i];
            if (value.key == passCondition && value.value >= 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A single shared result object: each call overwrites it, so callers must read or copy the
    /// values before calling again.
    /// </summary>
    private KeyValueVO m_eliteStarVO;
    /// <summary>
    /// m_key gets the stars earned and m_value gets 3 for each type-5 copy in the bag. Example:
    /// three type-5 copies with 3, 2 and 0 stars give key 5 and value 9. A missing bag or copy
    /// config throws.
    /// </summary>
    public KeyValueVO getEliteCopyBagStar(int copyBagID)
    {
        if (m_eliteStarVO == null)
        {
            m_eliteStarVO = new KeyValueVO(0, 0);
        }
        
        m_eliteStarVO.m_key = 0;
        m_eliteStarVO.m_value = 0;
        
        CopyBagConfigData bagInfo = ConfigDataManagerCenter.getInstance().getData(
                                        ConfigDataManagerCenter.COPYBAG_TABLE, copyBagID) as CopyBagConfigData;
        List<int> copyList = bagInfo.getCopyList();

        foreach (int copyid in copyList)
        {
            CopyConfigData copyInfo = ConfigDataManagerCenter.getInstance().getData(
                                          ConfigDataManagerCenter.COPY_TABLE, copyid) as CopyConfigData;
            if (copyInfo.getCopyType() != 5)
            {
                continue;
            }

            m_eliteStarVO.m_value += 3;

            int star = getTotleEliteStar(copyid);
            m_eliteStarVO.m_key += star;
        }

        return m_eliteStarVO;
    }

    private KeyValueVO m_starVO;
    //获取指定段副本星星数
    public KeyValueVO getCopyBagStar(int copyBagID)
    {
        // Like the elite version, this reuses one shared object: m_key sums earned stars and
        // m_value adds 3 for each counted copy.
        if (m_starVO == null)
        {
            m_starVO = new KeyValueVO(0, 0);
        }

        m_starVO.m_key = 0;
        m_starVO.m_value = 0;

        CopyBagConfigData bagInfo = ConfigDataManagerCenter.getInstance().getData(
                                        ConfigDataManagerCenter.COPYBAG_TABLE, copyBagID) as CopyBagConfigData;
        List<int> copyList = bagInfo.getCopyList();

        foreach (int copyid in copyList)
        {
            CopyConfigData copyInfo = ConfigDataManagerCenter.getInstance().getData(
                                          ConfigDataManagerCenter.COPY_TABLE, bagInfo.getFirstCopyID()) as CopyConfigData;
            if (copyInfo.getCopyType() != 1)
            {
                continue;
            }

            m_starVO.m_value += 3;

            int star = getCopyStar(copyid);
            m_starVO.m_key += star;
        }

        return m_starVO;
    }

    //获取副本状态0不能开启 1可开启 2已完成
    public int getCopyState(int copyid)
    {
        // A missing config is logged and gives NOT_START, and so does a bag with no open entry. A
        // stored detail gives FINISH_CHALLENGE with at least one star and NOT_FINISH with none. A
        // copy with no detail is NOT_FINISH only if it is in the bag's open list.
        CopyConfigData cData = ConfigDataManagerCenter.getInstance().getData(
                                   ConfigDataManagerCenter.COPY_TABLE,
                                   copyid) as CopyConfigData;
        if (cData == null)
        {
            Debug.LogError(string.Format("no copy config with id {0}", copyid));
            return CopyConfigData.NOT_START;
        }

        int bagId = cData.getCopyBag();
        if (!m_copyOpenList.ContainsKey(bagId))
        {
            return CopyConfigData.NOT_START;
        }

        List<ClientCopyDetail> copyDetailList = m_copyFinishList[bagId];
        ClientCopyDetail ccd = null;

        int len = copyDetailList.Count;
        for (int i = 0; i < len; ++i)
        {
            ccd = copyDetailList[i];

            if (ccd == null)
            {
                continue;
            }

            int count = getCopyStar(ccd.copyid);
            if (ccd.copyid == copyid && count > 0)
            {
                return CopyConfigData.FINISH_CHALLENGE;
            }
            else if (ccd.copyid == copyid && count == 0)
            {
                return CopyConfigData.NOT_FINISH;
            }

        }

        List<int> openList = m_copyOpenList[bagId];
        if (openList.Contains(copyid))
        {
            return CopyConfigData.NOT_FINISH;
        }

        return CopyConfigData.NOT_START;
    }

	//获取副本段状态
    public int getCopyBagState(int copyBagID)
    {
        // Works through the bag's island. A finished bag counts as FINISH_CHALLENGE only when its
        // first copy has stars. An open bag whose first copy already has stars also counts as
        // finished. A null bag config throws.
        CopyBagConfigData cBagData = ConfigDataManagerCenter.getInstance().getData(
                                         ConfigDataManagerCenter.COPYBAG_TABLE,
                                         copyBagID) as CopyBagConfigData;
		int islandBagID = cBagData.getIsLandBag();
        if (!m_copyBagOpenList.ContainsKey(islandBagID))
        {
            return CopyConfigData.NOT_START;
        }
		
		int finishBagID = 0;
		// getCopyBagState relies on addFinishCopyBagProgress writing this key together with the
		// open entry checked above.
		List<int> finishList = m_copyBagFinishList[islandBagID];
        if (finishList != null)
        {
            int len = finishList.Count;
            for (int i = 0; i < len; ++i)
            {
                finishBagID = finishList[i];

                CopyBagConfigData bagCData = ConfigDataManagerCenter.getInstance().getData(
                                                 ConfigDataManagerCenter.COPYBAG_TABLE,
                                                 finishBagID) as CopyBagConfigData;
                int count = getCopyStar(bagCData.getFirstCopyID());

                if (finishBagID == copyBagID && count > 0)
                {
                    return CopyConfigData.FINISH_CHALLENGE;
                }
                else if (finishBagID == copyBagID && count == 0)
                {
                    return CopyConfigData.NOT_FINISH;
                }
            }
        }

		List<int> openList = m_copyBagOpenList[islandBagID];
		if(openList.Contains(copyBagID))
		{
			int count = AppCC.instance.copyController.getCopyStar(cBagData.getFirstCopyID());
			if(count > 0)
			{
				return CopyConfigData.FINISH_CHALLENGE;
			}
			return CopyConfigData.NOT_FINISH;
			
		}
		else
		{
			return CopyConfigData.NOT_START;
		}
    }

	//获取海岛状态
	public int getIslandState(int isLandID)
	{
        // Finished wins over open; the island's config supplies the sea bag whose lists are
        // searched, and a null config throws.
        IsLandBagConfigData iCData = ConfigDataManagerCenter.getInstance().getData(
                                         ConfigDataManagerCenter.ISLAND_DATA_TABLE,
                                         isLandID) as IsLandBagConfigData;
		int seaBagId = iCData.getSeaBagID();
		if(!m_isLandOpenList.ContainsKey(seaBagId))
		{
			return CopyConfigData.NOT_START;
		}
		
		int islandId = 0;
		List<int> finishList = m_isLandFinishList[seaBagId];
		int len = finishList.Count;
		for (int i = 0; i < len; ++i)
		{
			islandId = finishList[i];
			if (islandId == isLandID)
			{
				return CopyConfigData.FINISH_CHALLENGE;
			}
		}
		
		List<int> openList = m_isLandOpenList[seaBagId];
		if(openList.Contains(isLandID))
		{
			return CopyConfigData.NOT_FINISH;
		}
		else
		{
			return CopyConfigData.NOT_START;
		}
	}

	//获取海洋状态
    public int getSeaState(int seaid)
    {
        // Scans the finished sea list first, then the open list; an unknown sea is NOT_START.
        int seaBagId = 0;
        int len = m_SeaFinishList.Count;
        for (int i = 0; i < len; ++i)
        {
            seaBagId = m_SeaFinishList[i];
            if (seaBagId == seaid)
            {
                return CopyConfigData.FINISH_CHALLENGE;
            }
        }

        if (m_SeaOpenID.Contains(seaid))
        {
            return CopyConfigData.NOT_FINISH;
        }
        else
        {
            return CopyConfigData.NOT_START;
        }
    }

    //检查副本请求
    public void setFetchCopy(int copyBag)
    {
        // Records that this bag was requested; a repeated call only sets true again.
        m_copyFetchList[copyBag] = true;
    }

    public bool hasFetchCopyInfo(int copyBag)
    {
        return false;
    }

    //检查副本段请求
    public void setFetchCopyBag(int isLandID)
    {
        m_copyBagFetchList[isLandID] = true;
    }

    public bool hasFetchCopyBagInfo(int isLandID)
    {
        return false;
    }

    //检查海岛请求
    public void setFetchIsland(int seaID)
    {
        m_isLandFetchList[seaID] = true;
    }

    public bool hasFetchIslandInfo(int seaID)
    {
        return false;
    }

    //检查海洋请求
    public void setFetchSea()
    {
        m_SeaFetch = true;
    }

    public bool hasFetchSeaInfo()
    {
        return false;
    }

    // boss配置config

    public CopyBossConfigData getBossConfigByRoleId(int roleId)
    {
        // On the first call, every config entry is indexed by each of its role IDs. When two
        // bosses share a role, the first one read is kept. Entries that are not boss configs, or
        // that list no roles, are skipped.
        if (m_bossConfigMap == null)
        {
            m_bossConfigMap = new Dictionary<int, CopyBossConfigData>();
            Dictionary<int, BaseConfigData> cBaseConfigData = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataManagerCenter.COPYBOSS_TABLE);
            CopyBossConfigData bTempData = null;
            List<int> tempRoleList = null;
            int roleLen = 0;
            foreach (int key in cBaseConfigData.Keys)
            {
                bTempData = cBaseConfigData[key] as CopyBossConfigData;
                if (bTempData == null)
                {
                    continue;
                }

                tempRoleList = bTempData.getRoleIds();

                if (tempRoleList == null || tempRoleList.Count <= 0)
                {
                    continue;
                }

                roleLen = tempRoleList.Count;
                for (int i = 0; i < roleLen; ++i)
                {
                    if (!m_bossConfigMap.ContainsKey(tempRoleList[i]))
                    {
                        m_bossConfigMap.Add(tempRoleList[i], bTempData);
                    }
                }
            }
        }

        if (m_bossConfigMap.ContainsKey(roleId))
        {
            return m_bossConfigMap[roleId];
        }

        return null;
    }

    public int getWantedBossAtlasID(int bossId, ref string spriteName)
    {
        CopyBossConfigData cData = ConfigDataManagerCenter.getInstance().getData(
                                       ConfigDataManagerCenter.COPYBOSS_TABLE,
                                       bossId) as CopyBossConfigData;
        if (cData != null)
        {
            // The wanted sprite name has no underscore, unlike the copy boss names below; a
            // missing config gives -1.
            spriteName = string.Format("boss{0}", bossId);
            return cData.getWantedAtlasId();
        }

        return -1;
    }

    public int getCopyBossAtlasID(int roleId, ref string spriteName)
    {
        CopyBossConfigData cData = getBossConfigByRoleId(roleId);

        if (cData != null)
        {
            // The sprite name uses the boss config's own ID, not the role ID passed in.
            spriteName = string.Format("boss_{0}", cData.getId());
            return cData.getCopyAtlasId();
        }

        return -1;
    }

    public int getCopyBossAtlasIDByBossId(int bossId, ref string spriteName)
    {
        CopyBossConfigData bTempData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.COPYBOSS_TABLE, bossId) as CopyBossConfigData;
        // Returns 0, not -1, when the boss config is missing, and leaves spriteName as it was.
        if (bTempData != null)
        {
            spriteName = string.Format("boss_{0}", bossId);
            return bTempData.getCopyAtlasId();
        }

        return 0;
    }

    /// <summary>
    /// Each tick takes one off every active countdown. The loop runs backwards because removePKNoti
    /// can remove the current entry. An expired invitation is still sent one countdown
    /// notification, with cdtime 0. Example: cdtime 1 drops to 0, the invitation is removed and
    /// then announced. The timer stops once no countdown is left.
    /// </summary>
    protected void onTimeCount()
    {
        bool hasCount = false;
        MessageInvitePKNoti pkInfo = null;
        for (int i = m_invitePkDic.Count - 1; i >= 0; --i)
        {
            pkInfo = m_invitePkDic[i];
            if (pkInfo.cdtimeSpecified && pkInfo.cdtime > 0)
            {
                hasCount = true;
                pkInfo.cdtime--;
                if (pkInfo.cdtime <= 0)
                {
                    removePKNoti(pkInfo.inviterid);
                }

                ApplicationFacade.getInstance().SendNotification(
                    ApplicationNotificationCenter.INVITE_PK_CD_COUNTDOWN, pkInfo);
            }
        }

        if (!hasCount)
        {
            m_timer.Stop();
        }
    }

    /// <summary>
    /// Starts the timer when some invitation still has time and stops it when none has. It leaves
    /// the timer alone when it is already in the right state.
    /// </summary>
    private void judgeHasLeftTime()
    {
        bool hasCount = false;
        MessageInvitePKNoti pkInfo = null;

        for (int i = m_invitePkDic.Count - 1; i >= 0; --i)
        {
            pkInfo = m_invitePkDic[i];
            if (pkInfo.cdtimeSpecified && pkInfo.cdtime > 0)
            {
                hasCount = true;
            }
        }

        if (hasCount && !m_timer.isStart())
        {
            m_timer.Start();
        }
        else if (!hasCount && m_timer.isStart())
        {
            m_timer.Stop();
        }
    }

    /// <summary>
    /// The countdown is always reset to the config value. If the config gives 30, the invitation
    /// expires after 30 ticks. A repeat invite from the same inviter updates the stored object in
    /// place, and the new message is dropped. judgeHasLeftTime then makes sure the timer runs.
    /// </summary>
    public void addPKNoti(MessageInvitePKNoti msg)
    {
        int initTime = m_inviteConfigConst.getFirstIntValue();
        msg.cdtime = initTime;

        MessageInvitePKNoti pkInfo = null;
        bool isExist = false;
        for (int i = m_invitePkDic.Count - 1; i >= 0; --i)
        {
            pkInfo = m_invitePkDic[i];
            if (pkInfo.inviterid == msg.inviterid)
            {
                pkInfo.cdtime = msg.cdtime;
                pkInfo.inviter_pkpower = msg.inviter_pkpower;
                pkInfo.inviter_level = msg.inviter_level;
                isExist = true;
                break;
            }
        }

        if (!isExist)
        {
            m_invitePkDic.Add(msg);
        }

        judgeHasLeftTime();
    }

    /// <summary>
    /// Removes only the first match found from the end, and sends the removal notification only
    /// when something was removed.
    /// </summary>
    public void removePKNoti(int charid)
    {
        MessageInvitePKNoti pkInfo = null;
        for (int i = m_invitePkDic.Count - 1; i >= 0; --i)
        {
            pkInfo = m_invitePkDic[i];
            if (pkInfo.inviterid == charid)
            {
                m_invitePkDic.Remove(pkInfo);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.REMOVE_INVITE_PK_NOTI, charid);
                break;
            }
        }
    }

    /// <summary>
    /// Searches from the newest invitation; an unknown inviter gives null.
    /// </summary>
    public MessageInvitePKNoti getPkInviteInfo(int charid)
    {
        MessageInvitePKNoti pkInfo = null;
        for (int i = m_invitePkDic.Count - 1; i >= 0; --i)
        {
            pkInfo = m_invitePkDic[i];
            if (pkInfo.inviterid == charid)
            {
                return pkInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the live list, so changes by the caller affect the countdown loop directly.
    /// </summary>
    public List<MessageInvitePKNoti> getPkInviteList()
    {
        return m_invitePkDic;
    }
}
}
