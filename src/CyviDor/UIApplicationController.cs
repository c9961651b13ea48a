/*
 * Serves the UI as one shared controller: most methods answer whether the player can do something,
 * reading config through CDMC or ConfigDataManagerCenter and live state through AppCC, and some
 * config lists are cached on first use. It keeps two notice queues, a TV list and a chat list,
 * whose per-type counters cap chat history. It also keeps snapshot codes for copy time, HP, MP and
 * attribute sums, which judge methods compare against, sending a notification on a mismatch.
 * doInitialize must run first, because it creates the flash timer, the label list and the new-item
 * lists. Atlas callbacks wait per url for onLoadAssetComplete, and per-frame callbacks share one
 * GlobalTimer registration.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor {
//界面控制逻辑类
public class UIApplicationController : IApplicationController, 
    ITrueUIController, ILoadAssetEventListener, IUIApplicationController, IGlobalTimerLocalListener
{
    //UIApplicationController内变量
    public List<UILabelWrapper> m_labelList;
    /// <summary>
    /// Position in m_randomList of the colour for the next flash step. onTimeCount advances it and
    /// wraps it back to 0 after the last entry.
    /// </summary>
    protected int m_curIndex;
    /// <summary>
    /// Flash timer, created in doInitialize and left stopped until addFlashLabel starts it. Each
    /// tick calls onTimeCount.
    /// </summary>
    protected STTimer m_timer;

    /// <summary>
    /// The nine flash colours filled by the constructor and indexed by m_curIndex, so the list
    /// length sets the wrap point in onTimeCount.
    /// </summary>
    protected List<Color> m_randomList;

    /// <summary>
    /// TV-side notice queue. addCenterShowVO appends TV entries and copies of BOTH entries here,
    /// and index 0 is the next to show.
    /// </summary>
    private List<CenterNoticeVO> m_noticeVOList;
    /// <summary>
    /// Chat-side notice queue, appended in arrival order, so removeOldestTypeBy can take the first
    /// entry of a type as its oldest.
    /// </summary>
    private List<CenterNoticeVO> m_noticeVOChatList;//聊天的单独列出来

    /// <summary>
    /// Counters for the five notice kinds. They are read with the indexer by addCenterShowVO and
    /// removeOldestTypeBy, so every key must be present.
    /// </summary>
    private Dictionary<int, int> m_noticeTypeCountDic;
    /// <summary>
    /// Recharge activity config table, fetched on the first canRechargeActGainAward call and reused
    /// after that.
    /// </summary>
    private Dictionary<int, BaseConfigData> m_dic;
    /// <summary>
    /// Unique ids added by addJudgeUniqueID. The monster attribute, HP and MP save and judge
    /// methods ignore any id not in this list.
    /// </summary>
    private List<int> m_checkWGUIDs;

    /// <summary>
    /// Attribute hash stored by saveServerHostAttr. It stays empty until that call, which keeps
    /// judgeHostAttrIsWrong from reporting.
    /// </summary>
    private string m_saveAttrDic;
    /// <summary>
    /// Holds whatever addWaiGuaKey last stored, and getWaiGuaKey returns it unchanged; it starts at
    /// 0.
    /// </summary>
    private int m_wgKey;
    /// <summary>
    /// Attribute hash per unit unique id, written by saveMonsterAttr and compared by
    /// judgeMonsterAttrWrong.
    /// </summary>
    private Dictionary<int, string> m_monsterAttrDic;
    /// <summary>
    /// Saved HP code per unit unique id, written by saveRoleCurHP and compared by
    /// judgeRoleCurHPWrong.
    /// </summary>
    private Dictionary<int, int> m_roleCurHPDic; 
    /// <summary>
    /// Multiplier for HP codes, drawn by rangeInt(11, 99) in doInitialize and again in
    /// clearRoleCurHP.
    /// </summary>
    private int m_randomHPKey;
    /// <summary>
    /// Saved MP code per unit unique id, written by saveRoleCurMP and compared by
    /// judgeRoleCurMPWrong.
    /// </summary>
    private Dictionary<int, int> m_roleCurMPDic;
    /// <summary>
    /// Multiplier for MP codes used by getCurMPCode. With key 30 and 80 MP the code is 80 * 30 - 30
    /// = 2370.
    /// </summary>
    private int m_randomMpKey;

    /// <summary>
    /// Gang role skill config table, fetched on the first canGangRoleSkillUpGrade call and reused.
    /// </summary>
    private Dictionary<int, BaseConfigData> m_dicSkill;

    /// <summary>
    /// Counter behind getNextUniqueID, kept per controller instance.
    /// </summary>
    private int uniqueNoticeID;

    /// <summary>
    /// Voice messages kept by addYunYinData until removeAllYunYinData. getYunYinData scans them in
    /// insertion order.
    /// </summary>
    private List<RongyunMessage> m_yuYinList;
    //copy
    private int m_secsMd5 = -1;
    /// <summary>
    /// Check code stored by decodeCopySecsAddOn. The value -1 means none is stored, and
    /// judgeCopySecsAddOnWrong then has nothing to compare.
    /// </summary>
    private int m_secsAddOnMd5 = -1;
    /// <summary>
    /// Multiplier shared by both copy time codes, drawn by rangeInt(11, 999) in doInitialize and in
    /// clearCopySces.
    /// </summary>
    private int m_secsKey;
    //for single title info
    private Dictionary<int, int> m_singleTitleDic;

    //for single avatar info
    private Dictionary<int, int> m_singleAvatarDic;
    //for debug monsterr
    private List<IPlayer> m_checkPlayer;

    //for mg skill addon
    private Dictionary<int, int> m_mgSkillAddOnDic;

    /// <summary>
    /// MING_GE skills from the CHAR_SKILL table, collected on the first getMgSkillAddOn call and
    /// not rebuilt afterwards.
    /// </summary>
    private List<CharSkillConfigData> m_mgSkillList;
    //for ownAvatarTitle
    private Dictionary<int, int> m_totleAvatarTitleDic;

    /// <summary>
    /// VIP config table, cached by hasVipAward on first use.
    /// </summary>
    private Dictionary<int, BaseConfigData> m_dicVip;

    /// <summary>
    /// CHAR_SKILL table, cached by canMgSkillDoSomthing on first use.
    /// </summary>
    private Dictionary<int, BaseConfigData> m_skillDic;

    /// <summary>
    /// Achievement config table, cached by hasFinishAchieve on first use.
    /// </summary>
    private Dictionary<int, BaseConfigData> m_achiveDic;

    /// <summary>
    /// Gang building config table, cached by canGangHouseUpGrade on first use.
    /// </summary>
    private Dictionary<int, BaseConfigData> m_gangHouseDic;

    /// <summary>
    /// Ids of GANG_ACT rows whose isOpen was true when canGangHasLeftCanDoCount first built this
    /// list. Later calls reuse the list as it is.
    /// </summary>
    private List<int> m_openGangActIDs;

    /// <summary>
    /// Gang copies marked to show in the list, scanned by canGangHasLeftCanDoCount for runs left
    /// today.
    /// </summary>
    private List<GangCopyConfigData> m_copyList;

    /// <summary>
    /// Set through setHasNewInvite, which also broadcasts the change, and read by getHasNewInvite.
    /// </summary>
    private bool m_hasNewInvite;
    //for talant
    private Dictionary<int, BaseConfigData> m_roleTalantDic;

    /// <summary>
    /// Talents whose page config was open when getRoleCurCanDoTalant first ran; built together with
    /// m_roleTalantDic.
    /// </summary>
    private List<RoleTalantConfigData> m_canJudgeTalantList;
    //for new get skill
    private List<int> m_newGetCanUseList;
    /// <summary>
    /// Skill ids added by addNewGetSkill and tested by hasNewSkill and isNewSkill. The list is
    /// created in doInitialize.
    /// </summary>
    private List<int> m_newGetSkillList;

    /// <summary>
    /// Skill slot ids taken from getRoleSkillSlotList. initSkillSlot builds them on the first
    /// canSkilllevelUp call.
    /// </summary>
    private List<int> m_skillSlotList;

    //for npet
    protected List<NPetConfigData> m_configList;

    /// <summary>
    /// Boat config table, cached by canBoatDoSomeThing on first use.
    /// </summary>
    private Dictionary<int, BaseConfigData> m_boatConfigList;
    //for role cloth jeweless
    private List<RoleClothConfigData> m_avatarConfigList;

    //for equip stone
    private List<com.bridano.v2.item.ClientItem> m_weaponStoneList;
    /// <summary>
    /// One shared key-value object, created in doInitialize. The stone checks fill it and pass it
    /// to canUpgradeCompose instead of allocating a new one each time.
    /// </summary>
    private KeyValueVO showVo;
    /// <summary>
    /// Scratch list that the weapon, avatar and pet stone checks clear and refill with the stone
    /// types in the other sockets.
    /// </summary>
    private List<int> m_equipDiamondTypeList;
    /// <summary>
    /// Scratch list of bag stones matching one socket type, cleared near the start of each
    /// canShouHasBetterStoneOrCanEquipStone call.
    /// </summary>
    private List<com.bridano.v2.item.ClientItem> m_shouStoneList;
    /// <summary>
    /// Scratch list shared by the avatar and pet stone checks. Each call clears it first, so its
    /// contents belong to the latest call only.
    /// </summary>
    private List<com.bridano.v2.item.ClientItem> m_petStoneList;

    //for equip 合成界面
    private List<ItemConfigData> m_WeaponConfigList;
    /// <summary>
    /// Pet items that have a combine recipe, built once by initNPet.
    /// </summary>
    private List<ItemConfigData> m_NPetConfigList;
    /// <summary>
    /// Stone items with a combine cost above 0, built by initStoneList on first use.
    /// </summary>
    private List<ItemConfigData> m_stoneList;
    /// <summary>
    /// Pet food items with a combine cost above 0, built by initFoodList on first use.
    /// </summary>
    private List<ItemConfigData> m_foodList;
    /// <summary>
    /// LINGSHOU config table, shared by the stone, activation and upgrade checks and fetched by
    /// whichever of them runs first.
    /// </summary>
    protected Dictionary<int, BaseConfigData> m_lsDic;
    /// <summary>
    /// Pending atlas callbacks per url, filled by loadAtlas and drained by onLoadAssetComplete or
    /// emptied by unloadAtlas.
    /// </summary>
    private Dictionary<string, List<UIStatic.UIDelegate<UIAtlas>>> m_atlasLoadMap = new Dictionary<string, List<UIStatic.UIDelegate<UIAtlas>>>();
	//---conmon
    private List<UIStatic.UIDelegate<float>> m_timerCallbacks = new List<UIStatic.UIDelegate<float>>();
	/// <summary>
	/// Callbacks that were asked to be removed while onGlobalTimerLocal was running. They are
	/// applied right after the loop.
	/// </summary>
	private List<UIStatic.UIDelegate<float>> m_timerRemoveCallbacks = new List<UIStatic.UIDelegate<float>>();
	/// <summary>
	/// Callbacks that were asked to be added while onGlobalTimerLocal was running. They are applied
	/// after the queued removals.
	/// </summary>
	private List<UIStatic.UIDelegate<float>> m_timerAddCallbacks = new List<UIStatic.UIDelegate<float>>();
	/// <summary>
	/// True only inside the callback loop of onGlobalTimerLocal. It switches add and remove calls
	/// over to the queues.
	/// </summary>
	private bool m_timerExecuting = false;
	/// <summary>
	/// Whether this object is registered with GlobalTimer, so it is registered at most once at a
	/// time.
	/// </summary>
	private bool m_listening = false;

	//--------
    //UIApplicationController内方法
    public UIApplicationController ()
	{
        // Filled below with nine colours that onTimeCount steps through for the flash pulse.
        this.m_randomList = new List<Color>();

        // Every colour has the same RGB, 255, 52, 52, and only alpha differs, so a label fades out
        // and back in.
        Color32 cc = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 255) ;
        Color32 cc1 = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 200) ;
        Color32 cc2 = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 150) ;
        Color32 cc3 = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 100) ;
        Color32 cc4 = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 50) ;
        Color32 cc5 = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 100) ;
        Color32 cc6 = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 150) ;
        Color32 cc7 = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 200) ;
        Color32 cc8 = ConfigDataUtility.getTextRGBColor32(255, 52, 52, 255) ;
        // Empty means no server hash yet. judgeHostAttrIsWrong makes no report in that state.
        m_saveAttrDic = string.Empty;

        // These three maps and the id list are created here, so the save and judge methods work
        // before doInitialize has run.
        m_monsterAttrDic = new Dictionary<int, string>();
        m_roleCurHPDic = new Dictionary<int, int>();
        m_roleCurMPDic = new Dictionary<int, int>();
        m_checkWGUIDs = new List<int>();

        this.m_randomList.Add(cc);
        this.m_randomList.Add(cc1);
        this.m_randomList.Add(cc2);
        this.m_randomList.Add(cc3);
        this.m_randomList.Add(cc4);
        this.m_randomList.Add(cc5);
        this.m_randomList.Add(cc6);
        this.m_randomList.Add(cc7);
        this.m_randomList.Add(cc8);

      
        // Both notice queues start empty; removeAllCenterShowVO returns them to this state.
        m_noticeVOList = new List<CenterNoticeVO>();
        m_noticeVOChatList = new List<CenterNoticeVO>();

        m_noticeTypeCountDic = new Dictionary<int, int>();
        // All five counter keys must exist, because addCenterShowVO and removeOldestTypeBy read
        // them with the indexer, which throws on a missing key.
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_WORLD] = 0;
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_BIG_COUNTRY] = 0;
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS_INVITE] = 0;
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS] = 0;
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SMALL_COUNTRY] = 0;

        // Created in the constructor, so voice data can be stored before doInitialize.
        m_yuYinList = new List<RongyunMessage>();
	}

    /// <summary>
    /// Appends without a duplicate check, so equal entries pile up and getYunYinData returns the
    /// earliest of them.
    /// </summary>
    public void addYunYinData(RongyunMessage vo)
    {
      
        m_yuYinList.Add(vo);
    }
    /// <summary>
    /// Linear search over every stored voice message, returning null when nothing matches.
    /// </summary>
    public RongyunMessage getYunYinData(string uniqueID)
    {
        foreach (RongyunMessage vo in m_yuYinList)
        {
            // Voice messages are matched by their content text, and the first match is returned.
            if (vo.content.Equals(uniqueID))
            {
                return vo;
            }
        }
        return null;
    }
    /// <summary>
    /// Drops every stored voice message at once; there is no removal of a single entry.
    /// </summary>
    public void removeAllYunYinData()
    {
        m_yuYinList.Clear();
    }
    /// <summary>
    /// Builds a centre notice for a voice message and pushes it to display and chat by
    /// notification. When getYunYinVO gives null, nothing is sent and null is returned.
    /// </summary>
    public CenterNoticeVO generanChatYuYin(RoleData role, RongyunMessage vo)
    {
        // These log lines show whether getYunYinVO produced a notice.
        Debug.Log("generanChatYuYin");
        CenterNoticeVO chatvo = CenterNoticeVO.getYunYinVO(vo,role);

        if(chatvo != null)
        {
            Debug.Log("generanChatYuYin chatvo");
            // The notice goes to the display queue and the chat message to the chat view, and only
            // when a notice was built.
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.ADD_NOTICE_SHOW, chatvo);
            ApplicationFacade.getInstance().SendNotification("CHAT_2_ClIENT_NOTI", chatvo.m_chatMsg);

        }

        return chatvo;
    }
    /// <summary>
    /// Plain setter; the value is not checked or combined with anything here.
    /// </summary>
    public void addWaiGuaKey(int key)
    {
        m_wgKey = key;
    }

    public int getWaiGuaKey()
    {
        return m_wgKey;
    }
    //----for copy
    public void clearCopySces()
    {
        // -1 means "nothing stored", so both judge methods pass until a decode call stores a code.
        // A new random key makes codes from before the clear useless.
        m_secsMd5 = -1;
        m_secsAddOnMd5 = -1;
        // The key is redrawn on every clear, so stored codes only match values saved after this
        // call.
        m_secsKey = UtilityFunction.rangeInt(11, 999);
    }

    private int getSecsCode(int secs)
    {
        // Derived check code is key * (secs - 1). With key 37 and 10 seconds: 10 * 37 - 37 = 333.
        // One second always gives 0 whatever the key.
        int code = secs*m_secsKey - m_secsKey;
        return code;
    }
    /// <summary>
    /// Stores the code for the given seconds. A later judgeCopySecsAddOnWrong with the same seconds
    /// then finds a match.
    /// </summary>
    public void decodeCopySecsAddOn(int realSecs)
    {
        int code = getSecsCode(realSecs);
        m_secsAddOnMd5 = code;
    }
    /// <summary>
    /// Compares the code of curSecs with the stored add-on code and reports a mismatch through
    /// WG_COPY_TIME.
    /// </summary>
    public bool judgeCopySecsAddOnWrong(int curSecs)
    {
        // Every anti-tamper judge returns false at once when the global check flag is off, and
        // then sends no notification.
        if (!GameCommonInfo.IS_CHECK_WAI_GUA)
        {
            return false;
        }
        // The code uses the current key, so a stored code only matches when no clearCopySces ran
        // in between.
        int code = getSecsCode(curSecs);
		// The stored -1 is skipped, so nothing is reported before decodeCopySecsAddOn has run once
		// since the last clear.
		if(m_secsAddOnMd5!=-1&&m_secsAddOnMd5!=code){
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.WG_COPY_TIME);
			return true;
		}


        return false;
    }
    /// <summary>
    /// Same as decodeCopySecsAddOn, but for the main copy time, stored in its own field.
    /// </summary>
    public void decodeCopySecs(int realSecs)
    {
        int code = getSecsCode(realSecs);
        m_secsMd5 = code;
    }
    /// <summary>
    /// Main copy time check. It shares the WG_COPY_TIME notification with the add-on check, so a
    /// listener gets the same signal from both.
    /// </summary>
    public bool judgeCopySecsWrong(int curSecs)
    {
        if (!GameCommonInfo.IS_CHECK_WAI_GUA)
        {
            return false;
        }
        int code = getSecsCode(curSecs);
        // Same sentinel rule as the add-on check: no report until decodeCopySecs has stored a
        // code.
        if (m_secsMd5!=-1&&code != m_secsMd5)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.WG_COPY_TIME);
            return true;
        }
        return false;
    }
    //-----for title
    public Dictionary<int, int> getTitleAttrDic(int titleID)
    {
        // The returned dictionary is shared and cleared on the next call. getOwnAvatarAndTitleDic
        // depends on reading it before calling again.
        if (m_singleTitleDic == null)
        {
            m_singleTitleDic = new Dictionary<int, int>();
        }
        else
        {
            m_singleTitleDic.Clear();
        }
        // An unknown title id gives a null config, and the cleared, empty dictionary is returned.
        TitleConfigData configData = CDMC.instance.getData(ConfigDataType.TITLE, titleID) as TitleConfigData;
        if (configData == null)
        {
            return m_singleTitleDic;
        }
        // Repeated keys in the attribute list are summed: entries (5, 10) and (5, 3) leave key 5
        // at 13.
        List<KeyValueVO> attrList = configData.getAttriList();
        
        foreach (KeyValueVO vo in attrList)
        {
            int curValue = 0;
            if (m_singleTitleDic.ContainsKey(vo.m_key))
            {
                curValue = m_singleTitleDic[vo.m_key];
            }
            int totleValue = curValue + vo.m_value;
            m_singleTitleDic[vo.m_key] = totleValue;

        }
        return m_singleTitleDic;
    }
    //----for single
    public Dictionary<int, int> getAvatarAttrDic(int itemID)
    {
        // The item config is fetched before the dictionary is reset, but the reset runs on every
        // path, so a null config still yields an empty dictionary.
        ItemConfigData config = ConfigDataManagerCenter.getItemConfig(itemID);
        // Like the title dictionary, this one is reused and cleared, so its contents are only
        // valid until the next call.
        if (m_singleAvatarDic == null)
        {
            m_singleAvatarDic = new Dictionary<int, int>();
        }
        else
        {
            m_singleAvatarDic.Clear();
        }
        if (config == null)
        {
            return m_singleAvatarDic;
        }
        int avatarAttrID = config.getAvatarAttrID();
        // A zero or negative attribute id means the item has no avatar attributes, so an empty
        // dictionary is returned.
        if (avatarAttrID <= 0)
        {
            return m_singleAvatarDic;
        }
        // The item's avatar attribute id selects a separate AVATAR_ATTR row that holds the
        // attribute list.
        AvatarAttrConfigData attrConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.AVATAR_ATTR, avatarAttrID) as AvatarAttrConfigData;
        if (attrConfig == null)
        {
          
            return m_singleAvatarDic;
        }
        // Summed per key in the same way as in getTitleAttrDic.
        List<KeyValueVO> attrList = attrConfig.getAttrList();
        foreach (KeyValueVO vo in attrList)
        {
            int curValue = 0;
            if (m_singleAvatarDic.ContainsKey(vo.m_key))
            {
                curValue = m_singleAvatarDic[vo.m_key];
            }
            int totleValue = curValue + vo.m_value;
            m_singleAvatarDic[vo.m_key] = totleValue;

        }
        return m_singleAvatarDic;
    }
    //----for encode attrs
    private string  getMd5AttrStr(RoleData roleData)
    {
        // Running total of each attribute's index plus its value, reduced to one hash at the end.
        int totleAttr = 0;

        // Walks every attribute from STR to SPEED by enum value, so the order and range of that
        // enum decide the hash.
        for (int i = (int)com.bridano.v2.enm.kPKAttr.PK_ATTR_STR; i <= (int)com.bridano.v2.enm.kPKAttr.PK_ATTR_SPEED; i++)
        {
            // getRealPkAttr supplies the value used for each attribute in the walk.
            int curTotle = roleData.getRealPkAttr((com.bridano.v2.enm.kPKAttr)i);
            // Each attribute's enum index is added along with its value. With STR index 1 = 10 and
            // the next index 2 = 20, the sum is 1 + 10 + 2 + 20 = 33. Only the sum is hashed, so
            // two attribute sets with the same sum give the same hash.
            totleAttr = totleAttr + i + curTotle;
        }

        int curLevel = roleData.getRealPkAttr(com.bridano.v2.enm.kPKAttr.PK_ATTR_STR);
        // Hashes the decimal text of the sum, for example "33".
        string md5Code = MD5Util.GetMd5String(totleAttr.ToString());
        // Returns the hash text, which callers compare by string equality.
        return md5Code;
    }
    public void clearMonsterAttr()
    {

        // Snapshots, the cached player list and the registered ids are cleared together, so
        // checking starts again only after new addJudgeUniqueID and saveMonsterAttr calls.
        m_monsterAttrDic.Clear();
        if (m_checkPlayer != null)
        {
            m_checkPlayer = null;
        }
        m_checkWGUIDs.Clear();
    }

    /// <summary>
    /// Hashes the unit's current attributes and stores the hash under its unique id, replacing any
    /// earlier snapshot.
    /// </summary>
    public void saveMonsterAttr(RoleData roleData)
    {
        // Only units registered through addJudgeUniqueID get a snapshot. All others are ignored
        // here and in the judges.
        if (!m_checkWGUIDs.Contains(roleData.uniqueID))
        {
            return;
        }
        string md5Code = getMd5AttrStr(roleData);
        m_monsterAttrDic[roleData.uniqueID] = md5Code;
    }
    /// <summary>
    /// Runs judgeMonsterAttrWrong for each unit that has a snapshot and can be found in battle, and
    /// stops at the first mismatch.
    /// </summary>
    public bool judgeAllMonsterAttrWrong()
    {
        if (!GameCommonInfo.IS_CHECK_WAI_GUA)
        {
            return false;
        }
        // The player list is rebuilt only when its size differs from the snapshot count. Units no
        // longer found in battle are dropped, so the list can stay shorter and is rebuilt again on
        // each later call.
        if (m_checkPlayer == null || m_checkPlayer.Count != m_monsterAttrDic.Count)
        {
            m_checkPlayer = new List<IPlayer>();
            foreach (int key in m_monsterAttrDic.Keys)
            {
                RoleData roleData = null;
                // Units are looked up by unique id through the battle controller. An id that is no
                // longer in battle gives null and is skipped.
                IPlayer player = AppCC.instance.battleApplicationController().getPlayerByID(key);
                if (player == null)
                {
                    continue;
                }
                m_checkPlayer.Add(player);
            }
        }
        // The loop returns at the first mismatch, so at most one WG_MONSTER_ATTR notification is
        // sent per call.
        for (int i = 0; i < m_checkPlayer.Count; i++)
        {
            IPlayer player = m_checkPlayer[i];
            if (player == null)
            {
                continue;
            }
            // Reads the live RoleData from the player each time, so the hash reflects the
            // attributes at this moment.
            bool isWrong = judgeMonsterAttrWrong(player.getRoleData());
            if (isWrong)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Hashes a registered unit's current attributes and compares the hash with its snapshot,
    /// sending WG_MONSTER_ATTR when they differ.
    /// </summary>
    public bool judgeMonsterAttrWrong(RoleData roleData)
    {
        if (!GameCommonInfo.IS_CHECK_WAI_GUA)
        {
            return false;
        }
        if (roleData == null)
        {
            return false;
        }
        // The local player is never checked here; the host has its own check in
        // judgeHostAttrIsWrong.
        if (roleData.uniqueID == GameCommonInfo.MY_UID)
        {
            return false;
        }
        if (!m_checkWGUIDs.Contains(roleData.uniqueID))
        {
            return false;
        }
        // Uses the same attribute walk as saveMonsterAttr, so unchanged attributes give an equal
        // string.
        string md5Code = getMd5AttrStr(roleData);

        string decodeStr = string.Empty;
        if (m_monsterAttrDic.ContainsKey(roleData.uniqueID))
        {
            decodeStr = m_monsterAttrDic[roleData.uniqueID];
        }

        // A unit with no snapshot has an empty string and is never reported. Only a stored hash
        // that differs from the current one counts as a mismatch.
        if (!decodeStr.Equals(string.Empty) && !decodeStr.Equals(md5Code))
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.WG_MONSTER_ATTR);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forgets every saved HP code and draws a new HP key.
    /// </summary>
    public void clearRoleCurHP()
    {
        m_roleCurHPDic.Clear();
        // Each HP clear draws a new key, so stored codes must be saved again after a clear.
        m_randomHPKey = UtilityFunction.rangeInt(11, 99);
    }
    private int getCurHPCode(int curhp)
    {
        // HP code is key * (hp - 1). With key 20 and 150 HP: 150 * 20 - 20 = 2980.
        int code = curhp*m_randomHPKey - m_randomHPKey;
        return code;
    }
    private int getCurMPCode(int curhp)
    {
        // MP uses its own key with the same formula. That key is only drawn in clearRoleCurMP,
        // while doInitialize draws only the HP and time keys.
        int code = curhp * m_randomMpKey - m_randomMpKey;
        return code;
    }
    /// <summary>
    /// Stores the HP code of a registered unit, replacing its earlier code, so the judge compares
    /// with the most recent save.
    /// </summary>
    public void saveRoleCurHP(int curhp,int uniqueid)
    {
        if (!m_checkWGUIDs.Contains(uniqueid))
        {
            return;
        }
        int code = getCurHPCode(curhp);
        m_roleCurHPDic[uniqueid] = code;
    }
    /// <summary>
    /// Reports WG_CUR_HP_ATTR when the HP passed in gives a different code from the one last saved
    /// for that unit.
    /// </summary>
    public bool judgeRoleCurHPWrong(int curhp, int uniqueid)
    {
        if (!GameCommonInfo.IS_CHECK_WAI_GUA)
        {
            return false;
        }
        if (!m_checkWGUIDs.Contains(uniqueid))
        {
            return false;
        }
        // The same key is used for saving and judging. With key 20, judging 149 after saving 150
        // gives 2960 against 2980, which is reported.
        int curwg = getCurHPCode(curhp);
        int preWg = -1;
        if (m_roleCurHPDic.ContainsKey(uniqueid))
        {
            preWg = m_roleCurHPDic[uniqueid];
        }
        // -1 marks "no saved value", so a unit that was never saved is not reported.
        if (preWg!=-1&&curwg != preWg)
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.WG_CUR_HP_ATTR);
            return true;
        }
        return false;
    }
    //mp
    public void saveRoleCurMP(int mp, int uniqueid)
    {
        // Units that are not registered are ignored, the same as for HP.
        if (!m_checkWGUIDs.Contains(uniqueid))
        {
            return;
        }
        int code = getCurMPCode(mp);
        m_roleCurMPDic[uniqueid] = code;
    }
    /// <summary>
    /// MP counterpart of judgeRoleCurHPWrong, using the MP key and the saved MP codes.
    /// </summary>
    public bool judgeRoleCurMPWrong(int mp, int uniqueid)
    {
        if (!GameCommonInfo.IS_CHECK_WAI_GUA)
        {
            return false;
        }
        if (!m_checkWGUIDs.Contains(uniqueid))
        {
            return false;
        }
        // With key 30, a saved MP of 80 gives 2370. A later call with 79 gives 2340 and is
        // reported.
        int curwg = getCurMPCode(mp);
        int preWg = -1;
        if (m_roleCurMPDic.ContainsKey(uniqueid))
        {
            preWg = m_roleCurMPDic[uniqueid];
        }
        if (preWg != -1 && curwg != preWg)
        {
            // An MP mismatch sends the same notification as an HP mismatch.
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.WG_CUR_HP_ATTR);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Forgets every saved MP code and draws a new MP key with rangeInt(11, 99).
    /// </summary>
    public void clearRoleCurMP()
    {
        m_roleCurMPDic.Clear();
        m_randomMpKey = UtilityFunction.rangeInt(11, 99);
    }
    /// <summary>
    /// Registration comes first: the save and judge methods for monster attributes, HP and MP all
    /// do nothing for unregistered ids.
    /// </summary>
    public void addJudgeUniqueID(int uid)
    {
        if (!m_checkWGUIDs.Contains(uid))
        {
            m_checkWGUIDs.Add(uid);
        }
    }
    /// <summary>
    /// Stores the hash of the given role's attributes as the reference that judgeHostAttrIsWrong
    /// compares with.
    /// </summary>
    public void saveServerHostAttr(RoleData roleData)
    {
        string md5Code = getMd5AttrStr(roleData);
        m_saveAttrDic = md5Code;
    }
    public bool judgeHostAttrIsWrong()
    {
        if (!GameCommonInfo.IS_CHECK_WAI_GUA)
        {
            return false;
        }
        // Reads the local player's current role data on each call and hashes it with the same
        // attribute walk as the saved value.
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        string md5Code = getMd5AttrStr(roleData);

        // An empty saved hash means the server value has not arrived yet, so no report is made
        // before saveServerHostAttr has run.
        if (!md5Code.Equals(m_saveAttrDic) && !m_saveAttrDic.Equals(string.Empty))
        {
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.WG_HOST_ATTR);
            return true;
        }
        return false;
    }

    //----for mg skill
    public Dictionary<int,int> getMgSkillAddOn()
    {
        // The first call filters the CHAR_SKILL table down to MING_GE skills. The list is kept, so
        // rows filtered out then are never looked at again.
        if (m_mgSkillList == null)
        {
            m_mgSkillList = new List<CharSkillConfigData>();
            Dictionary<int,BaseConfigData> configs = CDMC.instance.getDataArray(ConfigDataType.CHAR_SKILL);
            foreach (CharSkillConfigData config in configs.Values)
            {
                if (config.getType() != CharSkillConfigData.MING_GE)
                {
                    continue;
                }
                m_mgSkillList.Add(config);
            }
        }
        // The same dictionary instance is cleared and refilled on every call, so callers must copy
        // it if they keep results across calls.
        if (m_mgSkillAddOnDic == null)
        {
            m_mgSkillAddOnDic = new Dictionary<int, int>();
        }
        else
        {
            m_mgSkillAddOnDic.Clear();
        }
        // For each such skill the player has learned, the attributes of its current level are
        // added into the result.
        foreach (CharSkillConfigData vo in m_mgSkillList)
        {
            // The role data is fetched once per skill, but it is the same local player each time.
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            com.bridano.v2.skill.ClientSkillInfo ot = roleData.getSkillBy(vo.getId());
            // Skills that are not learned are skipped, so a player with none gets an empty
            // dictionary.
            if (ot == null)
            {
                continue;
            }
            // A missing level row skips that skill instead of stopping the walk.
            CharSkillLevelConfigData skillLevel = ConfigDataManagerCenter.getSkillLevelConfig(ot.id, ot.level);
            if (skillLevel == null)
            {                
                continue;
            }
            // Attribute values are summed per key across skills: two skills each adding 50 to key
            // 3 give 100.
            List<KeyValueVO> attrList = skillLevel.getAttrList();
            foreach (KeyValueVO attr in attrList)
            {
                  int curValue = 0;               
                  int curAdd = attr.m_value;
                  int attrType = attr.m_key;
                  if (m_mgSkillAddOnDic.ContainsKey(attrType))
                  {
                      curValue = m_mgSkillAddOnDic[attrType];
                  }
                  int totleValue = curValue + curAdd;
                  m_mgSkillAddOnDic[attrType] = totleValue;
            }
        }
        return m_mgSkillAddOnDic;
    }

    //----avatar-and-title
    public Dictionary<int, int> getOwnAvatarAndTitleDic()
    {
        if (m_totleAvatarTitleDic == null)
        {
            m_totleAvatarTitleDic = new Dictionary<int, int>();
        }
        else
        {
            m_totleAvatarTitleDic.Clear();
        }
        // Totals the attributes of every owned cloth item plus every owned title into one reused
        // dictionary.
        Dictionary<int, BaseConfigData> config = CDMC.instance.getDataArray(ConfigDataType.AVATAR);
        // Each AVATAR row is checked against the cloth package by its id; only rows with at least
        // one item there count.
        foreach (RoleClothConfigData vo in config.Values)
        {
            List<com.bridano.v2.item.ClientItem> citem = AppCC.instance.itemController.getItemListBy(com.bridano.v2.item.kPackageType.PACK_TYPE_CLOTH, vo.getId());
            if (citem.Count <= 0)
            {
                continue;
            }
            // singleDic is the shared avatar dictionary. It is read fully before the next loop
            // step clears it.
            Dictionary<int, int> singleDic = getAvatarAttrDic(vo.getId());

            // Each key is added into the running total: 20 for key 1 from one cloth and 15 from
            // another give 35.
            foreach(int key in singleDic.Keys)
            {
                int curValue = 0;
                int curTotleValue = singleDic[key];
                if (m_totleAvatarTitleDic.ContainsKey(key))
                {
                    curValue = m_totleAvatarTitleDic[key];
                }
                int newTotle = curValue + curTotleValue;
                m_totleAvatarTitleDic[key] = newTotle;
            }

        }

        // The title pass adds into the same totals, so cloth and title bonuses on one key stack.
        Dictionary<int, BaseConfigData> config1 = CDMC.instance.getDataArray(ConfigDataType.TITLE);
        foreach (TitleConfigData vo in config1.Values)
        {
            // Title ownership is taken from the friend controller.
            bool hasTitle = AppCC.instance.friendController.hasTitle(vo.getId());
            if (!hasTitle)
            {
                continue;
            }
            // Like singleDic in the cloth loop, this is the shared title dictionary, read fully
            // before getTitleAttrDic runs again.
            Dictionary<int, int> singleDic = getTitleAttrDic(vo.getId());

            foreach (int key in singleDic.Keys)
            {
                int curValue = 0;
                int curTotleValue = singleDic[key];
                if (m_totleAvatarTitleDic.ContainsKey(key))
                {
                    curValue = m_totleAvatarTitleDic[key];

                }
                int newTotle = curValue + curTotleValue;
                m_totleAvatarTitleDic[key] = newTotle;
            }

        }
        return m_totleAvatarTitleDic;
    }
    //---opencondition
    #region 
    public bool canMgSkillActive(int skillid) 
    {
        // Works on the local player's learned skills.
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        com.bridano.v2.skill.ClientSkillInfo sinfo = roleData.getSkillBy(skillid);
        // A skill already learned cannot be activated again; canMgSkillUpLevel covers that case.
        if (sinfo!=null)
        {
            return false;
        }
        CharSkillConfigData skillConfig = CDMC.instance.getData(ConfigDataType.CHAR_SKILL, skillid) as CharSkillConfigData;
        if (skillConfig == null)
        {
            return false;
        }
        // The activation type decides how valueList is read: as a single consume pair, or as a
        // list of required pets.
        int activeType = skillConfig.getActiveType();
        List<KeyValueVO> valueList = skillConfig.getActiveList();
        if (activeType == CharSkillConfigData.ACTIVE_CONSUME)
        {
            // Consume-type activation reads only the first pair in the list.
            bool canNext = ConsumeUtility.isConsumeSatisfy(valueList[0].m_value, valueList[0].m_value2);
            return canNext;
        }
        else if (activeType == CharSkillConfigData.ACTIVE_NPET)
        {
            bool canNext = true;
            // Pet-type activation needs at least one of every listed pet in the bag.
            foreach(KeyValueVO vo in valueList)
            {
                // Each pet id is looked up in the pet package, and one missing id makes the whole
                // check false.
                List<com.bridano.v2.item.ClientItem> itemList = AppCC.instance.itemController.getItemListBy(com.bridano.v2.item.kPackageType.kPackageType_Pet, vo.m_value);
                if (itemList.Count == 0)
                {
                    canNext = false;
                    break;
                }
            }
            return canNext;
        }
        // Any other activation type is never reported as ready.
        return false;
    }
    public bool canVipAwardCanGet(int vip)
    {
        VipConfigData vipConfg = CDMC.instance.getData(ConfigDataType.VIP, vip) as VipConfigData;
        // A recharge id of 0 means this VIP level has no reward item, so nothing can be taken.
        int rechargeid = vipConfg.getRechargeID();
        if (rechargeid == 0)
        {
            return false;
        }
        // The reward is a magic shop item that carries its own VIP requirement and purchase limit.
        MagicShopItemInfoConfigData shopConfig = CDMC.instance.getData(ConfigDataType.MAGIC_SHOP_ITEM, rechargeid) as MagicShopItemInfoConfigData;
        int needVip = shopConfig.getNeedVip();
        int curVip = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
        int limitCount = shopConfig.getLimitCount();
        int curCount = 0;
        // The bought count comes from the diamond shop record; no record counts as 0 bought.
        com.bridano.v2.character.AttrKeyValue myItem = ApplicationControllerCenter.instance.itemController.getMgShopItem((int)com.bridano.v2.shop.kShopType.kShoptType_Diamond, rechargeid);
        if (myItem != null)
        {
            curCount = myItem.value;
            
        }
        // A VIP reward can be taken once the VIP level is reached and the limited shop item has
        // not been bought yet.
        if (curVip >= needVip && curCount <= 0)
        {
            return true;
        }
        return false;
    }
    public bool hasVipAward()
    {
        if (m_dicVip == null)
        {
            m_dicVip = CDMC.instance.getDataArray(ConfigDataType.VIP);
        }
        // Stops at the first VIP level whose reward can be taken.
        foreach (VipConfigData vo in m_dicVip.Values)
        {
            bool hasAward = canVipAwardCanGet(vo.getId());
            if (hasAward)
            {
                return true;
            }
        }
        return false;
    }
    public bool canMgSkillUpLevel(int skillid) 
    {
        // Only learned skills can be upgraded; canMgSkillActive covers skills not yet learned.
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        com.bridano.v2.skill.ClientSkillInfo sinfo = roleData.getSkillBy(skillid);
        if (sinfo == null)
        {
            return false;
        }
        // Upgrade is possible only when a config exists for the next level and its cost can be
        // paid.
        CharSkillLevelConfigData skillLevel = ConfigDataManagerCenter.getSkillLevelConfig(skillid, sinfo.level + 1);
        if (skillLevel == null)
        {
            return false;
        }
        // The whole consume object of the next level is checked in one call.
        bool canNext = ConsumeUtility.isConsumeSatisfy(skillLevel.getConsmue());

        return canNext;
    }

   
    public bool canMgSkillDoSomthingBy(int skillid) 
    {
        // The system gate comes first, and nothing is reported while the system is closed.
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_MgSkill);
        if (!canNext)
        {
            return false;
        }

        // Activation is tried before upgrade. Both cannot be true, because one needs the skill
        // unlearned and the other needs it learned.
        canNext = canMgSkillActive(skillid);
        if (canNext)
        {
            return true;
        }
        canNext = canMgSkillUpLevel(skillid);
        if (canNext)
        {
            return true;
        }
        return false;
    }

    public bool canMgSkillDoSomthing()
    {
        if (m_skillDic == null)
        {
            m_skillDic = CDMC.instance.getDataArray(ConfigDataType.CHAR_SKILL);
        }
        // Only MING_GE skills are checked, returning at the first one that can be activated or
        // upgraded.
        foreach (CharSkillConfigData config in m_skillDic.Values)
        {
            if (config.getType() != CharSkillConfigData.MING_GE)
            {
                continue;
            }
            bool canNext = canMgSkillDoSomthingBy(config.getId());
            if (canNext)
            {
                return true;
            }
        }
        return false;
    }
    public bool canGangRoleSKillUpGradeBy(int skillid)
    {
        // A gang id of 0 or less means the player has no gang.
        int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
        if (gangID <= 0)
        {
            return false;
        }
        GangRoleSkillConfigData config = CDMC.instance.getData(ConfigDataType.GANG_ROLE_SKILL, skillid) as GangRoleSkillConfigData;
        if (config == null)
        {
            return false;
        }


        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        // The local player's current level in this gang skill. The row for the level after it
        // drives the rest of the check.
        int curLevel = roleData.getGangRoleSkillLv(config.getId());
        int nextLevel = curLevel + 1;
        // The next level's building requirement is checked against the tech building's level
        // before the cost.
        GangRoleSkillLvConfigData configCur = ConfigDataManagerCenter.getGangRoleSkillConfig(config.getId(), curLevel);
        GangRoleSkillLvConfigData configNext = ConfigDataManagerCenter.getGangRoleSkillConfig(config.getId(), nextLevel);
        // No row for the next level means the skill is at its top level.
        if (configNext == null)
        {
            return false;
        }
        int needBoatLevel = configNext.getHouseNeed();
        // The needed building level is compared with the gang's HOUSE_TECH building level.
        int gangBoatLevel = AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_TECH);
        if (gangBoatLevel < needBoatLevel)
        {
            return false;
        }


        // The consume pair holds an id and a count, which are passed to isConsumeSatisfy.
        KeyValueVO consumeTip = configNext.getConsume();
        bool canNext = ConsumeUtility.isConsumeSatisfy(consumeTip.m_key, consumeTip.m_value);

        if (canNext)
        {
            return true;
        }

        return false;
    }
    //for achieve
    public bool hasFinishAchieve()
    {
        if (m_achiveDic == null)
        {
            m_achiveDic = CDMC.instance.getDataArray(ConfigDataType.ACHIEVE_CONFIG);
        }
        // Scans every achievement and returns true at the first whose quest has status 3.
        foreach (AchieveConfigData vo in m_achiveDic.Values)
        {
            // Achievements are filtered by their type row: a missing row, or one whose isShow is
            // false, is skipped.
            AchieveTypeConfigData typeConfig = CDMC.instance.getData(ConfigDataType.ACHIEVE_TYPE, vo.getType()) as AchieveTypeConfigData;
            //是活动任务不显示
            if (typeConfig == null)
            {                
                continue;
            }
            if (!typeConfig.isShow())
            {                
                continue;
            }
            // The quest is looked up by the achievement's task id. If no quest is found, that
            // achievement is skipped.
            com.bridano.v2.quest.QuestInfoBase curQuest = AppCC.instance.taskController.getTask(vo.getTaskID());
            if (curQuest == null)
            {
                continue;
            }
            if (curQuest != null && curQuest.status == 3)
            {
                return true;
            }
         
        }
        return false;
    }
    //for GangHouse 
    public bool canGangHouseUpGrade()
    {
        // No gang detail means no gang, so nothing is reported.
        com.bridano.v2.gang.ClientGangDetailInfo gangINfo = AppCC.instance.gangController.MyGangInfo();
        if (gangINfo == null)
        {
            return false;
        }
        com.bridano.v2.gang.ClientGangMemberInfo myjob = AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);
        // Only the top gang rank sees the building-upgrade badge.
        if (myjob.job != com.bridano.v2.gang.kGangJobType.GangJobType_Captain)
        {
            return false;
        }
        if (m_gangHouseDic == null)
        {
            m_gangHouseDic = CDMC.instance.getDataArray(ConfigDataType.GANG_HOUSE);
        }
        // Returns at the first building that canGangHouseUpGradeBy accepts.
        foreach (GangHouseConfigData vo in m_gangHouseDic.Values)
        {
            bool canNext = canGangHouseUpGradeBy(vo.getId());
            if (canNext)
            {
                return true;
            }
        }
        return false;
    }
    public bool canGangHouseUpGradeBy(int houseid)
    {
        com.bridano.v2.gang.ClientGangDetailInfo gangINfo = AppCC.instance.gangController.MyGangInfo();
        if (gangINfo == null)
        {
            return false;
        }
        // Buildings whose isNeedShow is false are never reported.
        GangHouseConfigData configsay = CDMC.instance.getData(ConfigDataType.GANG_HOUSE, houseid) as GangHouseConfigData;
        if (!configsay.isNeedShow())
        {
            return false;
        }
        // This building's current level. The row for the level after it gives the fund cost.
        int curHouse = AppCC.instance.gangController.getHouseLv(houseid);
        int needLevel = configsay.getNeedLv();
        // The gang's boat level gates both unlocking the building and how high it may be raised.
        int boatLevel = gangINfo.general_info.boat_level;
        if (boatLevel < needLevel)
        {
            return false;
        }
        // Checks the next building level, and it must also not exceed the gang's boat level.
        GangHouseLvConfigData config = ConfigDataManagerCenter.getGangHouseConfig(houseid, curHouse+1);
        if (config == null)
        {
            return false;
        }
        // Gang fund must cover the next level's gold cost; a fund of 500 against a need of 600
        // fails.
        int gangCoinNeed = config.getNeedGangGold();
        int gangCoinCur = gangINfo.fund;
        if (gangCoinCur < gangCoinNeed)
        {
            return false;
        }

        if (config.getLevel() > boatLevel)
        {
            return false;
        }
        return true;
    }

    public bool canGangRoleSkillUpGrade()
    {
        // Nothing to check without a gang.
        int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
        if (gangID <= 0)
        {
            return false;
        }
        if (m_dicSkill == null)
        {
            m_dicSkill = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.GANG_ROLE_SKILL);
        }
        // Returns at the first gang role skill that can be upgraded.
        foreach (GangRoleSkillConfigData config in m_dicSkill.Values)
        {
            bool canNext = canGangRoleSKillUpGradeBy(config.getId());
            if (canNext)
            {
                return true;
            }
        }

        return false;
    }
    public bool canGangHasLeftCanDoCount()
    {
        // Checks run in order: system open, member of a gang, then remaining uses per activity.
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Gang);
        if (!canNext)
        {
            return false;
        }
        int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
        if (gangID <= 0)
        {
            return false;
        }
        // Built once from GANG_ACT rows whose isOpen is true, then reused on later calls.
        if (m_openGangActIDs == null)
        {
            m_openGangActIDs = new List<int>();
            Dictionary<int,BaseConfigData> config = CDMC.instance.getDataArray(ConfigDataType.GANG_ACT);
            foreach (GangActConfigData vo in config.Values)
            {
                if (vo.isOpen() )
                {
                    m_openGangActIDs.Add(vo.getId());
                }
            }
        }
        if (m_openGangActIDs.Contains(GangActConfigData.XIANSHOU))
        {
            // Daily limit record for the first gang copy; any runs left make the method return
            // true.
            LimitInfo xianshou = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangCopy1);
            if (xianshou.doneCount < xianshou.totleCount)
            {
                return true;
            }
        }
        if (m_openGangActIDs.Contains(GangActConfigData.ACT_BOSS))
        {
            LimitInfo kepuCount = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangPirateCopyCount);
            if (kepuCount.doneCount < kepuCount.totleCount)
            {
                return true;
            }
        }
        // The donation, activity and copy checks below are else branches of this salary check, so
        // they run only when ACT_SALARY is not in the open list.
        if (m_openGangActIDs.Contains(GangActConfigData.ACT_SALARY))
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            com.bridano.v2.gang.MessageSendCanDrawGangFuLiInfo canDraw = roleData.getAwardGangMsg();
            // A salary message with candraw set means the salary can be taken.
            if (canDraw != null && canDraw.candraw)
            {
                return true;
            }
        }
        else if (m_openGangActIDs.Contains(GangActConfigData.DAOCHANG))
        {
            LimitInfo dashou = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangDonateTotle);
            // Remaining daily uses are total minus done. Any leftover use lights the badge.
            int daoMax = dashou.totleCount - dashou.doneCount;
            if (daoMax > 0)
            {
                return true;
            }
        }
        else if (m_openGangActIDs.Contains(GangActConfigData.YANWU))
        {
            // An alive activity of this type is enough; no count is checked.
            com.bridano.v2.activity.ClientActivityInfo act = AppCC.instance.mailController.getAliveActivityBy(com.bridano.v2.activity.kActivityType.ACTIVITY_YIYAN);
            if (act != null)
            {
                return true;
            }
        }
        else
        {
            if (m_configList == null)
            {
                Dictionary<int,BaseConfigData> config = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.GANG_COPY);
                m_copyList = new List<GangCopyConfigData>();
                foreach (GangCopyConfigData vo in config.Values)
                {
                    if (!vo.isShowInList())
                    {
                        continue;
                    }
                    m_copyList.Add(vo);
                }


            }
            // Copies only count when open on today's weekday.
            int curWday = UtilityFunction.getDayOfWeek();
            foreach (GangCopyConfigData vo in m_copyList)
            {
                // A missing done record counts as 0 runs done.
                LimitInfo curLimt = AppCC.instance.myPlayerController.getDayLimitInfo(vo.getDayLimitType());
                int curdoneCount = 0;
                if (curLimt != null)
                {
                    curdoneCount = curLimt.doneCount;
                }
                int curTotleDone = 0;
                LimitInfo buyLimit = AppCC.instance.myPlayerController.getDayLimitInfo(vo.getDayBuyLimitType());
                if (buyLimit != null)
                {
                    curTotleDone = buyLimit.doneCount;
                }
                // Allowed runs are the base count plus extra runs bought today. With base 2, 1
                // bought and 2 done: 3 - 2 = 1 left.
                int totleDone = curTotleDone + vo.getTotleCount();
                int left = totleDone - curdoneCount;

                // isOpen takes today's weekday from getDayOfWeek, so a copy with runs left but
                // closed today does not count.
                bool isOpen = vo.isOpen(curWday);
                if (isOpen && left > 0)
                {
                    return true;
                }

            }


        }
        return false;
    }

    public bool canGangDoSomething()
    {
        int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
        if (gangID <= 0)
        {
            return false;
        }
        // Skill upgrade is checked first, then remaining activity uses, then building upgrade,
        // returning at the first true.
        bool canNext = canGangRoleSkillUpGrade();
        if (canNext)
        {
            return true;
        }
         canNext = canGangHasLeftCanDoCount();
        if (canNext)
        {
            return true;
        }
        canNext = canGangHouseUpGrade();
        if (canNext)
        {
            return true;
        }


        return false;
    }

    //-----for status canUp
    #endregion
    public int getNextUniqueID() 
    {
        // Ids start at 1 and grow by one per call within this controller's life.
        uniqueNoticeID++;
        return uniqueNoticeID;
    }
    /// <summary>
    /// Each wrapper is added once. The flash timer is started on the first add and is never stopped
    /// here.
    /// </summary>
    public void addFlashLabel(UILabelWrapper wrapper) {
        // Requires doInitialize, which creates m_labelList and m_timer.
        if (m_labelList.Contains(wrapper))
        {
            return;
        }
        m_labelList.Add(wrapper);

        // The timer is started only when stopped, so adding further labels does not restart the
        // pulse.
        if (!m_timer.isStart())
        {
            m_timer.Start();
        }
    }

    public bool canGrowFundGain()
    {
        com.bridano.v2.Operating.MessageGrowFundNotify info = AppCC.instance.mailController.getGrowFund();
        // An is_buy of 0 means the fund was not bought, so nothing can be drawn.
        if (info.is_buy == 0)
        {
            return false;
        }

        Dictionary<int, BaseConfigData> configs = CDMC.instance.getDataArray(ConfigDataType.GROW_FUND);
        bool canGain = false;
        // The local player's level is compared with each row id. At level 30, rows 10 and 20 are
        // reached, and one of them not yet drawn makes the fund gainable.
        int curLevel = AppCC.instance.myPlayerApplicationController().getRoleData().getLevel();
        foreach(GrowFundConfigData vo in configs.Values)
        {
            // Fund rows are keyed by the required player level. Any reached row that has not been
            // drawn makes the reward gainable.
            if (curLevel >= vo.getId() && !info.draw_level.Contains(vo.getId()))
            {
                canGain = true;
                break;
            }
        }
        return canGain;
    }
    //for rechargeact
    public bool canRechargeActGainAward()
    {        
        if (m_dic == null)
        {
            m_dic = CDMC.instance.getDataArray(ConfigDataType.RECHARGE_ACT);
        }
        // Returns at the first recharge activity with something ready to take.
        foreach (ReChargeActConfigData vo in m_dic.Values)
        {
            bool hasAward = canRechargeActGainAwardBy(vo.getId());
            if (hasAward)
            {
                return true;
            }
        }

        return false;
    }
    public bool canKaiFuTypeCanGain(int rankType)
    {
        // Rows of other function types are skipped; a pending mail for any matching row is enough.
        Dictionary<int, BaseConfigData> config = CDMC.instance.getDataArray(ConfigDataType.KAIFU_DROP_ACT);
        foreach (KaiFuConfigData vo in config.Values)
        {
            if (vo.getFunType() != rankType)
            {
                continue;
            }
            com.bridano.v2.mail.ClientMailInfo mailInfo = AppCC.instance.mailController.getActMailBy(vo.getMailType(), vo.getId());
            if (mailInfo != null)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Checks one recharge activity. The row must exist and its system and open state must pass,
    /// then a branch per activity id looks for something ready to take.
    /// </summary>
    public bool canRechargeActGainAwardBy(int configid)
    {
        ReChargeActConfigData config = CDMC.instance.getData(ConfigDataType.RECHARGE_ACT, configid) as ReChargeActConfigData;
        if (config == null)
        {
            return false;
        }
        // The system id to check comes from the activity row itself.
        bool isSysOpen = AppCC.instance.myPlayerController.isSysOpen(config.getSysID());
        if (!isSysOpen)
        {
            return false;
        }
        if (!config.isOpen())
        {
            return false;
        }
        if (config.getId() == ReChargeActConfigData.RE_ONLINE)
        {
            // Remaining online cooldown; no cooldown record counts as 0, which means ready.
            com.bridano.v2.character.ClientCDInfo onLineCD = AppCC.instance.myPlayerController.getCDInfo((int)com.bridano.v2.character.kRoleActionCD.CD_ONLINE);
            int curCd = 0;
            if (onLineCD != null)
            {
                curCd = onLineCD.lefttime;
            }
            // Without online award data from the server, nothing can be taken.
            com.bridano.v2.Operating.MessageCreateOnlineAwardNotify onlineproto = AppCC.instance.mailController.getOnlineAward();
            if (onlineproto == null)
            {
                return false;
            }
            // The day's row is chosen by the server's current_day and lists that day's rewards.
            DayOnlineAwardConfigData dayConfig = CDMC.instance.getData(ConfigDataType.ONLINE_DAY_ACT, onlineproto.current_day) as DayOnlineAwardConfigData;
            if (dayConfig == null)
            {
                return false;
            }
            List<int> dropList = dayConfig.getDropList();
            // With three rewards, draw_count 1 and cooldown 0, index 1 is ready and the method
            // returns true. With draw_count 3, no index is ready.
            for (int i = 0; i < dropList.Count; i++)
            {
                int index = i;
                int result = 0;
                // Rewards before draw_count are already taken. The one at draw_count is ready only
                // when the online cooldown has reached zero.
                if (index < onlineproto.draw_count)
                {
                    result = 2 ;
                }
                else if (index == onlineproto.draw_count && curCd == 0)
                {
                    result = 1 ;
                }
                if (result == 1)
                {
                    return true;
                }
            }
        }
        else if (config.getId() == ReChargeActConfigData.RE_AWARD_ENERGY)
        {
            // The energy reward also needs its own system to be open.
            bool isEngeryOpen = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_SysDeliverEnergy);
            if (!isEngeryOpen)
            {
                return false;
            }
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            com.bridano.v2.character.MessageSendCanDrawPeriodEnergyInfo nengeryMsg = roleData.getAwardEnergyMsg();

            // The server message's candraw flag is returned as it is.
            return nengeryMsg.candraw;
        }
        else if (config.getId() == ReChargeActConfigData.RE_PRAY)
        {
            // A pray state of 1 is the only value treated as ready.
            int state = AppCC.instance.mailController.getPrayState();
            if (state == 1)
            {
                return true;
            }            
        }
        else if (config.getId() == ReChargeActConfigData.RE_KAI_FU)
        {
            Dictionary<int, BaseConfigData> gConfig = CDMC.instance.getDataArray(ConfigDataType.KAIFU_DROP_ACT);
            foreach (KaiFuConfigData vo in gConfig.Values)
            {
                // This searches mail by each row's own id, like canKaiFuTypeCanGain.
                com.bridano.v2.mail.ClientMailInfo mailInfo = AppCC.instance.mailController.getActMailBy(vo.getMailType(), vo.getId());
                if (mailInfo != null)
                {
                    return true;
                }
            }
        }
        else if (config.getId() == ReChargeActConfigData.RE_VIPLVAWARD)
        {
            // Each VIP level reward row is checked for a pending mail under its own id.
            Dictionary<int, BaseConfigData> gConfig = CDMC.instance.getDataArray(ConfigDataType.VIP_LEVEL_ACT);
            foreach (VipAwardConfigData vo in gConfig.Values)
            {
                com.bridano.v2.mail.ClientMailInfo mailInfo = AppCC.instance.mailController.getActMailBy(vo.getMailType(), vo.getId());
                if (mailInfo != null)
                {
                    return true;
                }
            }
           
        }
        else if (config.getId() == ReChargeActConfigData.RE_LOOP)
        {
            // The loop pay row is chosen by the activity's first param.
            LoopPayConfigData loopConfig = CDMC.instance.getData(ConfigDataType.LOOP_PAY, config.getFirstParam()) as LoopPayConfigData;
            if (loopConfig == null)
            {
                return false;
            }
            List<int> paylist = loopConfig.getPayList();
            foreach(int payid in paylist)
            {
                ConsumePayActConfigData payConfig = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, payid) as ConsumePayActConfigData;
                if (payConfig == null)
                {
                    continue;
                }
                // Mail is looked up by the pay row's mail type together with the pay id.
                com.bridano.v2.mail.ClientMailInfo mailWelfre = AppCC.instance.mailController.getActMailBy(payConfig.getMailType(), payid);
                if (mailWelfre != null)
                {
                    return true;
                }
               
            }
            // Besides the pay-chain mails, any pending 7-day welfare mail also lights the badge.
            List<com.bridano.v2.mail.ClientMailInfo> welfareMail = AppCC.instance.mailController.getMailListBy((int)com.bridano.v2.mail.kMailType.enmGiftType_KaifuActMailType);
            if (welfareMail.Count > 0)
            {
                return true;
            }
			return false;
        }
        else if (config.getId() == ReChargeActConfigData.RE_DAY_ANY_PAY)
        {
            // Each id in the activity's param list names a consume-pay row, and any pending mail
            // for one of them returns true.
            List<int> first = config.getParamList();
            foreach (int payid in first)
            {
                ConsumePayActConfigData payConfig = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, payid) as ConsumePayActConfigData;
                if (payConfig == null)
                {
                    continue;
                }
                com.bridano.v2.mail.ClientMailInfo mailWelfre = AppCC.instance.mailController.getActMailBy(payConfig.getMailType(), payConfig.getId());
                if (mailWelfre != null)
                {
                    return true;
                }
            }
        }
        else if (config.getId() == ReChargeActConfigData.RE_LIMITLESS)
        {
            // The same search as the daily pay branch, over this activity's own param list.
            List<int> first = config.getParamList();
            foreach (int payid in first)
            {
                ConsumePayActConfigData payConfig = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, payid) as ConsumePayActConfigData;
                if (payConfig == null)
                {
                    continue;
                }
                com.bridano.v2.mail.ClientMailInfo mailWelfre = AppCC.instance.mailController.getActMailBy(payConfig.getMailType(), payConfig.getId());
                if (mailWelfre != null)
                {
                    return true;
                }
            }
        }
        // This is a separate if, not part of the else-if chain above, so these three ids are
        // always tested after any earlier branch that did not return.
        if (config.getId() == ReChargeActConfigData.RE_7_PAY
            || config.getId() == ReChargeActConfigData.RE_TIME_TOTLE_PAY
            || config.getId() == ReChargeActConfigData.RE_SINGLE_PAY)
        {
            // The same mail search over the param list, shared by the three pay activities named
            // in the condition.
            List<int> first = config.getParamList();
            foreach (int payid in first)
            {
                ConsumePayActConfigData payConfig = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, payid) as ConsumePayActConfigData;
                if (payConfig == null)
                {
                    continue;
                }
                com.bridano.v2.mail.ClientMailInfo mailWelfre = AppCC.instance.mailController.getActMailBy(payConfig.getMailType(), payConfig.getId());
                if (mailWelfre != null)
                {
                    return true;
                }
           
            }
           
        }
        else if (config.getId() == ReChargeActConfigData.RE_LEVELAWARD)
        {
            // Level awards are the achievements listed under the LEVEL achievement type.
            AchieveTypeConfigData acType = CDMC.instance.getData(ConfigDataType.ACHIEVE_TYPE, AchieveTypeConfigData.LEVEL) as AchieveTypeConfigData;

            if (acType == null)
            {
                return false;
            }
            List<int> ids = acType.getAchieveIDs();
           
            foreach (int id in ids)
            {
                AchieveConfigData acInfo = CDMC.instance.getData(ConfigDataType.ACHIEVE_CONFIG,id) as AchieveConfigData ;
                if (acInfo == null)
                {
                    continue;
                }
                // Each achievement's task row must exist; its id is used to find the live quest.
                TaskConfigData tConfig = CDMC.instance.getData(ConfigDataType.CONFIG_TASK, acInfo.getTaskID()) as TaskConfigData;
                if (tConfig == null)
                {
                    continue;
                }
                com.bridano.v2.quest.QuestInfoBase curtask = AppCC.instance.taskController.getTask(tConfig.getId());
                int totle = 0;
                // Status 3 is the value this file treats as finished and not yet claimed, the same
                // as in hasFinishAchieve.
                if (curtask != null && curtask.status == 3)
                {
                    return true;
                }
            }
        }
        else if (config.getId() == ReChargeActConfigData.RE_MONTHCARD)
        {
            // A global flag hides the month card, and then nothing is reported.
            if (GameCommonInfo.bHideMonthCard)
            {
                return false;
            }
            Dictionary<int, BaseConfigData> mconfigs = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.MONTH_CARD);
            foreach (int key in mconfigs.Keys)
            {
                MonthCardConfigData config1 = mconfigs[key] as MonthCardConfigData;
                // The day state is read per month card id from the mail controller.
                int today = AppCC.instance.mailController.getTodayState(config1.getId());
                // 1 marks today's month card reward as not yet taken.
                if (today == 1)//today can get
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool canFreeNPetDraw(int drawType)
    {
        // The draw row gives the daily free count. The stone draw type uses one daily limit and
        // every other type uses the second.
        WeaponDrawConfigData drawConfig = CDMC.instance.getData(ConfigDataType.WEAPON_DRAW, drawType) as WeaponDrawConfigData;
        LimitInfo nowLimt;
        if (drawType == WeaponDrawConfigData.RAW_TYPE_STONE)
        {
            nowLimt = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PetGamble1FreeCount);
        }
        else
        {
            nowLimt = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PetGamble2FreeCount);
        }
        // Free uses left today: a free count of 3 with 1 done leaves 2.
        int left = drawConfig.getFreeCount() - nowLimt.doneCount;

        // Per-type draw info gives the running cooldown in cdlong. Any value above 0 blocks the
        // free draw.
        com.bridano.v2.item.ClientWeaponDrawInfo cWeaponDraw = AppCC.instance.itemController.getWeaponDraw((com.bridano.v2.item.kWeaponDrawType)drawType);
		int canCount = 0;
		int cd = -1;
        if (cWeaponDraw != null)
        {
            cd = cWeaponDraw.cdlong;
        }
        int min = int.MaxValue;
        if (cd > 0 && cd < min && left > 0)
        {
            min = cd;
        }
        if (min == int.MaxValue)
        {
            min = 0;
        }
        // A free draw needs no running cooldown and at least one free use left. With no draw info,
        // the cooldown is taken as -1, which counts as none.
        if (cd <= 0 && left > 0)
        {
			canCount = 1;
        }
        if (canCount > 0)
        {
            return true;
        }
        return false;
    }

    public void stopFlashLabel(UILabelWrapper wrapper) {
        // Removing a wrapper that was never added does nothing, and the timer keeps ticking even
        // when the list becomes empty.
        m_labelList.Remove(wrapper);
    }

    public bool hasAliveAward()
    {
        Dictionary<int, BaseConfigData> config = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.ALIVE_AWARD);

        bool has = false;
        int curAlive = AppCC.instance.myPlayerController.getRoleData().getAlivePoints();
        // Each award row's points threshold is passed to getAliveState, and the first row in
        // STATE_CAN_ACCEPT ends the scan.
        foreach (AliveAwardConfigData vo in config.Values)
        {
            int points = vo.getPoints();
            int state = AppCC.instance.myPlayerController.getRoleData().getAliveState(points);
            if (state == AliveAwardConfigData.STATE_CAN_ACCEPT)
            {
                has = true;
                break;
            }
        }
        return has;
    }

    private void onTimeCount() {
        // Called by m_timer on every tick; null entries in the list are tolerated and skipped.
        foreach (UILabelWrapper wrapper in m_labelList) {
            if (wrapper == null) {
                continue;
            }
            // Inactive labels are skipped but kept in the list, so they flash again once they are
            // shown.
            if (!wrapper.gameObject.activeInHierarchy)
            {
                continue;
            }
            // Every visible label gets the same step index and colour, so all flashing labels
            // pulse in step.
            wrapper.playErrorFlash(m_curIndex, m_randomList[m_curIndex]);
        }

        // Steps through the nine colours in order: alpha 255, 200, 150, 100, 50, 100, 150, 200,
        // 255, then wraps. With the 0.2 second timer from doInitialize, one full pulse takes 1.8
        // seconds.
        ++m_curIndex;
        if (m_curIndex >= m_randomList.Count) {
            m_curIndex = 0;
        }
    }

    public void setHasNewInvite(bool hasNew)
    {
        // Each change is broadcast even when the value is the same.
        m_hasNewInvite = hasNew;
        ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.CHAT_INVITE_STATE_CHANGE);
    }
    public bool getHasNewInvite()
    {
        return m_hasNewInvite;
    }
    //-----
    public void removeAllCenterShowVO()
    {
        // Both lists are emptied and all five counters are reset to 0, matching the constructor's
        // start state.
        m_noticeVOChatList.Clear();
        m_noticeVOList.Clear();
        m_noticeTypeCountDic.Clear();
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_WORLD] = 0;
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_BIG_COUNTRY] = 0;
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS_INVITE] = 0;
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS] = 0;
        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SMALL_COUNTRY] = 0;
    }
    /// <summary>
    /// Maps a notice to its counter type the same way addCenterShowVO does. justCount=true only
    /// lowers the counter, and the caller removes the list entry itself.
    /// </summary>
    private void removeCountBy(CenterNoticeVO vo,bool justCount)
    {
        // Chat notices are mapped by channel. A channel other than the three listed changes no
        // counter.
        if (vo.m_bChatMsg)
        {
            if (vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.kChatChannel_World)
            {
                removeOldestTypeBy(CenterNoticeVO.CHAT_WORLD,justCount);               
            }
            else if (vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.user_faction)
            {
                removeOldestTypeBy(CenterNoticeVO.CHAT_BIG_COUNTRY,justCount);
            }
            else if (vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.little_country)
            {
                removeOldestTypeBy(CenterNoticeVO.CHAT_SMALL_COUNTRY, justCount);
            }
        }
        else if (!vo.m_bChatMsg && vo.m_bInvite)
        {
            // Non-chat notices split on the invite flag, matching the branches in addCenterShowVO.
            removeOldestTypeBy(CenterNoticeVO.CHAT_SYS_INVITE,justCount);
        }
        else if (!vo.m_bChatMsg && !vo.m_bInvite)
        {
            removeOldestTypeBy(CenterNoticeVO.CHAT_SYS,justCount);
        }
    }
    /// <summary>
    /// Removes the first matching entry in the chat list, which is the oldest because new ones are
    /// appended, and lowers that type's counter. Only one entry is handled per call.
    /// </summary>
    private void removeOldestTypeBy(int type,bool justCount  )
    {
        if (type == CenterNoticeVO.CHAT_WORLD)
        {
            for (int i = 0; i < m_noticeVOChatList.Count; i++)
            {
                CenterNoticeVO vo = m_noticeVOChatList[i];
                if (vo.m_bChatMsg && vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.kChatChannel_World)
                {
                    // When justCount is true the entry is left in place, because the caller
                    // removes index 0 itself.
                    if (!justCount)
                    {
                        m_noticeVOChatList.RemoveAt(i);
                    }
                    // removeFirstShowVO passes the head entry, so the first match here is that
                    // same entry, and the count change and removal stay paired.
                    int count = m_noticeTypeCountDic[CenterNoticeVO.CHAT_WORLD];
                    // Counters never drop below 1 here.
                    if (count > 1)
                    {
                        m_noticeTypeCountDic[CenterNoticeVO.CHAT_WORLD] = count - 1;    
                    }
					return;
                }
            }
        }
        // The five blocks differ only in their match test and counter key. Each one returns after
        // handling a single entry.
        if (type == CenterNoticeVO.CHAT_BIG_COUNTRY)
        {
            for (int i = 0; i < m_noticeVOChatList.Count; i++)
            {
                CenterNoticeVO vo = m_noticeVOChatList[i];
                if (vo.m_bChatMsg && vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.user_faction)
                {
                    if (!justCount)
                    {
                        m_noticeVOChatList.RemoveAt(i);
                    }
                    int count = m_noticeTypeCountDic[CenterNoticeVO.CHAT_BIG_COUNTRY];
                    if (count > 1)
                    {
                        m_noticeTypeCountDic[CenterNoticeVO.CHAT_BIG_COUNTRY] = count - 1;
                    }
                    return;
                }
            }
        }
        if (type == CenterNoticeVO.CHAT_SMALL_COUNTRY)
        {
            for (int i = 0; i < m_noticeVOChatList.Count; i++)
            {
                CenterNoticeVO vo = m_noticeVOChatList[i];
                if (vo.m_bChatMsg && vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.little_country)
                {
                    if (!justCount)
                    {
                        m_noticeVOChatList.RemoveAt(i);
                    }
                    int count = m_noticeTypeCountDic[CenterNoticeVO.CHAT_SMALL_COUNTRY];
                    if (count > 1)
                    {
                        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SMALL_COUNTRY] = count - 1;
                    }
                    return;
                }
            }
        }

        // Invite notices are non-chat entries with m_bInvite set.
        if (type == CenterNoticeVO.CHAT_SYS_INVITE)
        {
            for (int i = 0; i < m_noticeVOChatList.Count; i++)
            {
                CenterNoticeVO vo = m_noticeVOChatList[i];
                if (!vo.m_bChatMsg && vo.m_bInvite)
                {
                    if (!justCount)
                    {
                        m_noticeVOChatList.RemoveAt(i);
                    }
                    int count = m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS_INVITE];
                    if (count > 1)
                    {
                        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS_INVITE] = count - 1;
                    }
                    return;
                }
            }
        }
        // Plain system notices are non-chat entries without the invite flag.
        if (type == CenterNoticeVO.CHAT_SYS)
        {
            for (int i = 0; i < m_noticeVOChatList.Count; i++)
            {
                CenterNoticeVO vo = m_noticeVOChatList[i];
                if (!vo.m_bChatMsg && !vo.m_bInvite)
                {
                    if (!justCount)
                    {
                        m_noticeVOChatList.RemoveAt(i);
                    }
                    int count = m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS];
                    if (count > 1)
                    {
                        m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS] = count - 1;
                    }
                    return;
                }
            }
        }
    }
    public void addCenterShowVO(CenterNoticeVO vo)
    {
        // Only notices that carry a server message can raise the invite flag.
        if (vo.m_msg != null)
        {
            if (vo.m_msg.msgtype == (int)com.bridano.v2.chat.kClientMsgType.map_full ||
                vo.m_msg.msgtype == (int)com.bridano.v2.chat.kClientMsgType.team_full)
            {
                // For map-full or team-full messages, the invite flag is raised unless the chat
                // window is open and its invite badge is already showing.
                ChatMediator chatMed = ApplicationFacade.getInstance().RetrieveMediator(WindowMediatorNameDefine.CHAT_MEDIATOR) as ChatMediator;
                if (!(chatMed.isWindowVisibled() && chatMed.getChatView().m_btnInvite.m_noticeSP.visible))
                {
                    setHasNewInvite(true);
                }
            }
        }
        // Counters rise for every notice, including TV-only ones, while removeOldestTypeBy
        // searches only the chat list.
        if (vo.m_bChatMsg)
        {
            if (vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.kChatChannel_World)
            {
                // Once the world counter has passed 20, each further world chat first drops the
                // oldest world entry from the chat list.
                int has = m_noticeTypeCountDic[CenterNoticeVO.CHAT_WORLD];
                // Each chat channel keeps at most about 21 counted entries. When the count is
                // above 20, the oldest entry of that channel is removed before the new one is
                // counted.
                if (has > 20)
                {
                    removeOldestTypeBy(CenterNoticeVO.CHAT_WORLD,false);
                }
                m_noticeTypeCountDic[CenterNoticeVO.CHAT_WORLD] = has + 1;
            }
            else if (vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.user_faction)
            {
                int has = m_noticeTypeCountDic[CenterNoticeVO.CHAT_BIG_COUNTRY];
                if (has > 20)
                {
                    removeOldestTypeBy(CenterNoticeVO.CHAT_BIG_COUNTRY,false );
                }
                m_noticeTypeCountDic[CenterNoticeVO.CHAT_BIG_COUNTRY] = has + 1;
            }
            else if (vo.m_chatMsg.channel == (int)com.bridano.v2.chat.kChatChannel.little_country)
            {
                int has = m_noticeTypeCountDic[CenterNoticeVO.CHAT_SMALL_COUNTRY];
                if (has > 20)
                {
                    removeOldestTypeBy(CenterNoticeVO.CHAT_SMALL_COUNTRY, false);
                }
                m_noticeTypeCountDic[CenterNoticeVO.CHAT_SMALL_COUNTRY] = has + 1;
            }
        }
        else if (vo.m_bInvite)
        {
            int has = m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS_INVITE];
            // Invite and system notices have a lower cap: counts above 15 drop the oldest of that
            // kind.
            if (has > 15)
            {
                removeOldestTypeBy(CenterNoticeVO.CHAT_SYS_INVITE,false);
            }
            m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS_INVITE] = has + 1;
        }
        else
        {
            // Any notice that is neither chat nor invite counts as a system notice.
            int has = m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS];
            if (has > 15)
            {
                removeOldestTypeBy(CenterNoticeVO.CHAT_SYS,false);
            }
            m_noticeTypeCountDic[CenterNoticeVO.CHAT_SYS] = has + 1;
        }

        // Counting happens before the list insert, so the cap is applied by count and not by list
        // length.
        if (vo.showPlace == CenterNoticeVO.SHOW_PLACE_CHAT)
        {
            // Chat-only notices go to the chat list and TV-only ones to the TV list. Any other
            // showPlace value is counted but stored in neither list.
            m_noticeVOChatList.Add(vo);
        }
        else if (vo.showPlace == CenterNoticeVO.SHOW_PLACE_TV)
        {
            m_noticeVOList.Add(vo);
        }
        else if (vo.showPlace == CenterNoticeVO.SHOW_PLACE_BOTH)
        {
            // For BOTH, the original object goes into the chat list.
            m_noticeVOChatList.Add(vo);
            // The TV list gets a separate copy with only the display fields, so changing or
            // removing one list's entry leaves the chat entry alone.
            CenterNoticeVO tvChatVO = new CenterNoticeVO();
            tvChatVO.uniqueid = vo.uniqueid;
            tvChatVO.lan_notice_id = vo.lan_notice_id;
            tvChatVO.times = vo.times;
            tvChatVO.timesTotal = vo.timesTotal;
            tvChatVO.interval = vo.interval;
            tvChatVO.showPlace = vo.showPlace;
            tvChatVO.content = vo.content;
            tvChatVO.contentChat = vo.contentChat;
            tvChatVO.m_tvType = vo.m_tvType;
            m_noticeVOList.Add(tvChatVO);
        }
    }
    public CenterNoticeVO getCenterVOBy(int uniqueID)
    {
        // The TV list is searched first, so for a BOTH notice the TV copy with the same uniqueid
        // is returned, not the chat original.
        foreach (CenterNoticeVO vo in m_noticeVOList)
        {
            if (vo.uniqueid == uniqueID)
            {
                return vo;
            }
        }
        foreach (CenterNoticeVO vo in m_noticeVOChatList)
        {
            if (vo.uniqueid == uniqueID)
            {
                return vo;
            }
        }
        return null;
    }
    public CenterNoticeVO getFirstShowVO(int showPlace,int tv_type = 0)
    {
        // Returns null at once when both queues are empty.
        if (m_noticeVOList.Count==0 && m_noticeVOChatList.Count==0)
        {
            return null;
        }
        // BOTH is served from the TV list, the same as TV.
        if (showPlace == CenterNoticeVO.SHOW_PLACE_TV || showPlace == CenterNoticeVO.SHOW_PLACE_BOTH)
        {
            if (m_noticeVOList.Count == 0)
            {
                return null;
            }
            // Returns the oldest TV entry whose tv type matches. Entries of other types stay
            // queued.
            for (int i = 0; i < m_noticeVOList.Count; i++)
            {
                CenterNoticeVO vo = m_noticeVOList[i];
                // The default tv_type of 0 matches entries whose m_tvType is 0.
                if (tv_type == vo.m_tvType)
                {
                    return vo;
                }
            }
        }
        else if (showPlace == CenterNoticeVO.SHOW_PLACE_CHAT)
        {
            if (m_noticeVOChatList.Count == 0)
            {
                return null;
            }
            // The chat list has no type filter, so its head is returned.
            return m_noticeVOChatList[0];
        }


        // Reached when no TV entry has the wanted type, or when showPlace is neither value.
        return null;
    }
    /// <summary>
    /// Only the TV list is searched; chat entries with the same id stay where they are.
    /// </summary>
    public void removeShowVO(int uid)
    {
        // Searches from the end and removes at most one entry with this id.
        for ( int i = m_noticeVOList.Count-1; i >=0 ; i--)
        {
            CenterNoticeVO vo = m_noticeVOList[i];
            if (vo.uniqueid == uid)
            {
                m_noticeVOList.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// Only the TV list changes, so the chat original of a BOTH notice keeps its old object.
    /// </summary>
    public void changeShowVO(CenterNoticeVO vo)
    {
        // Replaces only the last entry whose id matches; the list order is kept.
        for (int i = m_noticeVOList.Count-1; i >=0 ; i--)
        {
            CenterNoticeVO preMsg = m_noticeVOList[i];
            if (vo.uniqueid == preMsg.uniqueid)
            {
                m_noticeVOList[i] = vo;
                break;
            }
        }
    }
    public void removeFirstShowVO(int showPlace)
    {
        // TV removals leave the type counters unchanged.
        if (showPlace == CenterNoticeVO.SHOW_PLACE_TV || showPlace == CenterNoticeVO.SHOW_PLACE_BOTH)
        {
            if (m_noticeVOList.Count == 0)
            {
                return;
            }
            CenterNoticeVO vo = m_noticeVOList[0];
            m_noticeVOList.RemoveAt(0);
        }
        else if (showPlace == CenterNoticeVO.SHOW_PLACE_CHAT)
        {
            if (m_noticeVOChatList.Count == 0)
            {
                return;
            }
            // The head's counter is lowered before the head itself is removed. removeOldestTypeBy
            // finds this same entry because it is the first of its kind.
            CenterNoticeVO vo = m_noticeVOChatList[0];
            //移除对应的计数
            removeCountBy(vo,true);
            
            m_noticeVOChatList.RemoveAt(0);
        }
    }
    public void changeFirstShowVO(CenterNoticeVO vo, int showPlace)
    {
        // Replaces the head in place without touching the counters, so they still reflect the kind
        // of the replaced head.
        if (showPlace == CenterNoticeVO.SHOW_PLACE_TV || showPlace == CenterNoticeVO.SHOW_PLACE_BOTH)
        {
            if (m_noticeVOList.Count == 0)
            {
                return;
            }
            m_noticeVOList[0] = vo;
        }
        else if (showPlace == CenterNoticeVO.SHOW_PLACE_CHAT)
        {
            if (m_noticeVOChatList.Count == 0)
            {
                return;
            }
            m_noticeVOChatList[0] = vo;
        }
    }
    /// <summary>
    /// TV and BOTH share the TV list, and any other value gets the chat list. The live list is
    /// returned, not a copy.
    /// </summary>
    public List<CenterNoticeVO> getShowList(int showPlace)
    {
        if (showPlace == CenterNoticeVO.SHOW_PLACE_TV || showPlace == CenterNoticeVO.SHOW_PLACE_BOTH)
        {
            return m_noticeVOList;
        }
        return m_noticeVOChatList;
    }
    public bool doInitialize() {
        // A second call replaces the label list and the timer, dropping any labels registered
        // before it.
        m_labelList = new List<UILabelWrapper>();
        // Built with 0.2 and stopped at once; addFlashLabel starts it only when a label needs
        // flashing.
        this.m_timer = new STTimer(0.2f, this.onTimeCount);

        // These lists start empty; the new-skill and new-item methods need them to exist.
        m_newGetSkillList = new List<int>();
        m_newGetCanUseList = new List<int>();
        m_timer.Stop();
        // showVo is the shared object that the stone checks fill for canUpgradeCompose.
        showVo = new KeyValueVO(0, 0);
        // Draws the HP and copy-time keys at start-up so codes are nonzero before any clear call.
        this.m_randomHPKey = UtilityFunction.rangeInt(11, 99);
        this.m_secsKey = UtilityFunction.rangeInt(11, 999);
        // Always returns true.
        return true;
    }

    /// <summary>
    /// Has no body, so nothing is reset by this call.
    /// </summary>
    public void doResetController()
    {
    }
    public void initCenterNotice()
    {
        CenterNoticeVO vo = new CenterNoticeVO();
        // Puts the opening client notice into the chat list through the normal path, so it is
        // counted like any other system notice.
        int lan = LanguageConfig.LIVE_CLIENT_NOTI_FIRST;
        // The text comes from the common language table by a fixed id.
        vo.contentChat = LanguageConfig.instance.getCommonString(lan);
        // Local time is stored both as ticks and as hour-minute text for display.
        vo.m_localTime = System.DateTime.Now.Ticks;
        vo.localTimeStr = UtilityFunction.getCurHourAndMinStr();
        vo.m_msgType = com.bridano.v2.chat.kClientMsgType.alert;
        vo.showPlace = CenterNoticeVO.SHOW_PLACE_CHAT;
        vo.m_bNeedSysTitle = false;
        addCenterShowVO(vo);
    }
    //-----for jincedi
    //知识
    public int getTotleTalantLevel()
    {
        // Sums every talent value held in the role data: talents at 3, 5 and 2 give 10.
        int curValue = 0;
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        Dictionary<int, int> talantDic = roleData.getTalantDic();
        foreach (int key in talantDic.Keys)
        {
            int value = talantDic[key];
            curValue += value;
        }
        return curValue;
    }
    public int getTalantScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int curTalant = getTotleTalantLevel();
        int level = roleData.getLevel();
        // The target row is chosen by the player's level, so a higher level can bring a different
        // target for the same talent total.
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int diValue = scoreConfig.getRoleGift();
        if (diValue <= 0)
        {
            diValue = 1;
        }
        // Score is value / config target * 100, floored and capped at 100. A total of 30 against a
        // target of 40 gives 0.75, so 75. Targets of zero or below are treated as 1.
        float rate = (float)curTalant / diValue;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
    public int getRankScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        // Rank level against the target for this player level: rank 9 with a target of 12 gives
        // 0.75, so 75.
        int curRank = roleData.getRoleRankLevel();
        int level = roleData.getLevel();
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int diValue = scoreConfig.getRoleRank();
        if (diValue <= 0)
        {
            diValue = 1;
        }
        float rate = (float)curRank / diValue;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
    //npet
    public int getNPetLvScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        // Every pet slot counts in the divisor, whether worn or not.
        int totle = NPetSlotConfigData.MAX_SLOT;
        int avg = 0;

        for (int i = 0 ; i < totle ; i ++)
        {
            // Each slot's worn pet uid is read from role data and looked up as an item. A slot
            // whose uid finds no item adds nothing.
            string uid = roleData.getEquipPetUID(i);
            com.bridano.v2.item.ClientItem item = AppCC.instance.itemController.getItem(uid);
            if (item == null)
            {
                continue;
            }
            int curPetLv = item.pet_lv;
            // The target is read from the same row on each pass.
            int diValue = scoreConfig.getNpetLevel();
            if (diValue <= 0)
            {
                diValue = 1;
            }
            float rate = (float)curPetLv / diValue;
            int score = (int)(rate * 100);
            if (score > 100)
            {
                score = 100;
            }
            avg += score;
        }
        // Empty slots add 0 but still count in the divisor. Scores 100 and 50 with a third slot
        // empty give 150 / 3 = 50.
        int final = avg / totle;
        return final;
    }
    public int getNPetRankScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int totle = NPetSlotConfigData.MAX_SLOT;
        int avg = 0;

        for (int i = 0; i < totle; i++)
        {
            string uid = roleData.getEquipPetUID(i);
            com.bridano.v2.item.ClientItem item = AppCC.instance.itemController.getItem(uid);
            if (item == null)
            {
                continue;
            }
            // Rank per worn pet, scored and capped the same way as the level score.
            int curPetRank = item.pet_rank;
            int diValue = scoreConfig.getNpetRank();
            if (diValue <= 0)
            {
                diValue = 1;
            }
            // This score uses pet rank, and the star score uses pet star, against their own config targets.
            float rate = (float)curPetRank / diValue;
            int score = (int)(rate * 100);
            if (score > 100)
            {
                score = 100;
            }
            avg += score;
        }
        int final = avg / totle;
        return final;
    }

    public int getNPetStarScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int totle = NPetSlotConfigData.MAX_SLOT;
        int avg = 0;

        for (int i = 0; i < totle; i++)
        {
            string uid = roleData.getEquipPetUID(i);
            com.bridano.v2.item.ClientItem item = AppCC.instance.itemController.getItem(uid);
            if (item == null)
            {
                continue;
            }
            // Star per worn pet; the average divides by the full slot count, as in the level
            // score.
            int curPetStar = item.pet_star;
            int diValue = scoreConfig.getNpetStar();
            if (diValue <= 0)
            {
                diValue = 1;
            }
            float rate = (float)curPetStar / diValue;
            int score = (int)(rate * 100);
            if (score > 100)
            {
                score = 100;
            }
            avg += score;
        }
        int final = avg / totle;
        return final;
    }
    //本能抉择
    public int getGangSkillLevelScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        Dictionary<int, BaseConfigData> configDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.GANG_ROLE_SKILL);
        int totle = configDic.Count;
        int allTotle = 0;
        // Adds the player's level in every gang role skill: levels 6, 6 and 6 against a target of
        // 24 give 75.
        foreach (GangRoleSkillConfigData vo in configDic.Values)
        {
            int curLv = roleData.getGangRoleSkillLv(vo.getId());
            allTotle += curLv;

        }

        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int diValue = scoreConfig.getGangSkillLevel();
        if (diValue <= 0)
        {
            diValue = 1;
        }
        float rate = (float)allTotle / diValue;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
    //技能晶石
    public int getSkillLvScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        int totle = 0;
        Dictionary<int, BaseConfigData> configDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.CHAR_SKILL);
        foreach (CharSkillConfigData vo in configDic.Values)
        {
            // Only TYPE_NORMAL skills count toward the level total.
            if (vo.getType() != CharSkillConfigData.TYPE_NORMAL)
            {
                continue;
            }
            com.bridano.v2.skill.ClientSkillInfo skillInfo = roleData.getSkillBy(vo.getId());
            if (skillInfo == null)
            {
                continue;
            }
            // Unlearned skills add nothing.
            totle += skillInfo.level;
        }
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int diValue = scoreConfig.getSkillLv();
        if (diValue <= 0)
        {
            diValue = 1;
        }
        float rate = (float)totle / diValue;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
    public int getSkillRankScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        int totle = 0;
        Dictionary<int, BaseConfigData> configDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.CHAR_SKILL);
        // Every learned skill counts here, whatever its type, summing rank levels.
        foreach (CharSkillConfigData vo in configDic.Values)
        {
          
            com.bridano.v2.skill.ClientSkillInfo skillInfo = roleData.getSkillBy(vo.getId());
            if (skillInfo == null)
            {
                continue;
            }
            totle += skillInfo.ranklevel;
        }
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int diValue = scoreConfig.getSkillRank();
        if (diValue <= 0)
        {
            diValue = 1;
        }
        float rate = (float)totle / diValue;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
    //御霞品质
    public int getWeaponEquipQualityScore()
    {
        // No equipped weapon scores 0.
        com.bridano.v2.item.ClientWeapon weapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (weapon == null)
        {
            return 0;
        }
        WeaponConfigData weaponConifg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON,weapon.weaponid) as WeaponConfigData;
        // Quality maps straight to 20 points per step, so quality 5 gives 100. This score has no
        // cap.
        return weaponConifg.getQuality() * 20;
    }
    //正版武器 等级
    public int getWeaponEquipLvScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        int curWeaponLv = 0;
        com.bridano.v2.item.ClientWeapon weapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (weapon == null)
        {
            return 0;
        }
        // Uses the weapon's enhance_level: 15 against a target of 20 gives 75.
        curWeaponLv = weapon.enhance_level;
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int diValue = scoreConfig.getWeaponLv();
        if (diValue <= 0)
        {
            diValue = 1;
        }
        float rate = (float)curWeaponLv / diValue;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score ;
    }

    //Weapon 进阶
    public int getWeaponEquipRankScore()
    {
        
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        int curJinLian = 0;
        com.bridano.v2.item.ClientWeapon weapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (weapon == null)
        {
            return 0;
        }
        // Uses the weapon's advanced value: 3 against a target of 4 gives 75.
        curJinLian = weapon.advanced;
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int diValue = scoreConfig.getWeaponRank();
        if (diValue <= 0)
        {
            diValue = 1;
        }
        float rate = (float)curJinLian / diValue;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
        
    }
    //御霞 缘点
    public int getWeaponEquipBuffScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        com.bridano.v2.item.ClientWeapon weapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (weapon == null)
        {
            return 0;
        }
        int curBuffLv = 0;
        // Buff levels are summed over every buff id the weapon holds; ids with no info are
        // skipped.
        foreach (int id in weapon.buffs)
        {
            com.bridano.v2.item.ClientWeaponBuff cinfo = AppCC.instance.itemController.getWeaponBuffInfo(id);
            if (cinfo == null)
            {
                continue;
            }
            curBuffLv += cinfo.level;
            
        }
        int level = roleData.getLevel();
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        // Total buff level is divided by 5 before scaling. With buff levels summing to 20 and a
        // target of 2: 20 / 5 = 4, 4 / 2 = 2, giving 200, capped to 100.
        float curPercent = curBuffLv / 5f;
        int diValue = scoreConfig.getWeaponBuffLv();
        if (diValue <= 0)
        {
            diValue = 1;
        }
        float rate = curPercent / diValue;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
    //裳衣 培养
    public int getPetFosterScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int totle = scoreConfig.getPetLv();
        int curAll = 0;
        // Walks every EQUIP row and adds the client_enhanelv of the matching equip.
        Dictionary<int, BaseConfigData> config = CDMC.instance.getDataArray(ConfigDataType.EQUIP);
        foreach (EquipConfigData vo in config.Values)
        {
            com.bridano.v2.item.ClientEquip equip = AppCC.instance.itemController.getEquip((com.bridano.v2.item.kEquipType)vo.getId());
            if (equip == null)
            {
                continue;
            }
            curAll += equip.client_enhanelv;
        }
        // Averages enhance level over every equip config, counting missing equips as 0. A total of
        // 12 over 4 types gives 3 per type before it is compared with the target.
        float curLv = (float)curAll / config.Count;
        if (totle <= 0)
        {
            totle = 1;
        }
        float rate = curLv / totle;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
    //裳衣 进阶
    public int getPetRankScore()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        int totle = scoreConfig.getPetRank();
        int curAll = 0;
        Dictionary<int, BaseConfigData> config = CDMC.instance.getDataArray(ConfigDataType.EQUIP);
        foreach (EquipConfigData vo in config.Values)
        {
            com.bridano.v2.item.ClientEquip equip = AppCC.instance.itemController.getEquip((com.bridano.v2.item.kEquipType)vo.getId());
            if (equip == null)
            {
                continue;
            }
            // The same averaging as the foster score, but over equip rank.
            curAll += equip.rank;
        }
        float curLv = (float)curAll / config.Count;
        if (totle <= 0)
        {
            totle = 1;
        }
        float rate = curLv / totle;
        int score = (int)(rate * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
	//时装  avatar troon car  fly
    public int getAvatarScore(int avatarType)
    {
        // Counts the owned items of the given avatar type: 3 against a target of 4 gives 75.
        List<com.bridano.v2.item.ClientItem> avatarItems = AppCC.instance.itemController.getAvatarListBy(avatarType);
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getLevel();
        JianCeComputeConfigData scoreConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.JIANCE_COMPUTE, level) as JianCeComputeConfigData;
        // Unknown avatar types keep a target of 1, so owning one item already scores 100.
        int totle = 1;
        if (avatarType == RoleClothConfigData.AVATAR)
        {
            totle = scoreConfig.getAvatar();
        }
        else if (avatarType == RoleClothConfigData.TRION)
        {
            totle = scoreConfig.getBoat();
        }
        else if (avatarType == RoleClothConfigData.CAR)
        {
            totle = scoreConfig.getCar();
        }
        else if(avatarType == RoleClothConfigData.FLY)
        {
            totle = scoreConfig.getFly();
        }
        int curAll = avatarItems.Count;
        float curLv = (float)curAll / totle;
        int score = (int)(curLv * 100);
        if (score > 100)
        {
            score = 100;
        }
        return score;
    }
    //知识-----------------分页方法
    #region
    public bool canKnowledgeDoSomeThing()
    {
        // Checks knowledge ids 1 to 3.
        for (int i = 0; i < 3; i ++)
        {
            int knowledge = i + 1;
            bool canNext = canKnowledgeLevelUp(knowledge);
            if (canNext)
            {
                return true;
            }
        }
        // After the three ids, foster and then rank-up are checked, returning at the first true.
        bool canup = canKnowledgeFoster();
        if (canup)
        {
            return true;
        }
        canup = canKnowledgeRankUp();
        if (canup)
        {
            return true;
        }
        return false;
    }
    public bool canKnowledgeLevelUp(int knowledgeID)
    {
        return false;
    }
    //时装 座驾
    public bool canKnowledgeFoster()
    {
        return false;
    }
    //时装 座驾 伙伴
    public bool canKnowledgeRankUp()
    {
        return false;
    }
    #endregion
    public bool canRoleDoSomeThing()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Role);
        if (!canNext)
        {
            return false;
        }
        // Talent upgrades are the only check after the role system gate.
        canNext = getRoleCurCanDoTalant();
        if (canNext)
        {
            return true;
        }
        return false;
    }
    public bool canRoleRankUp()
    {
        return false;
    }

    public bool getRoleCurCanDoTalant()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Role);
        if (!canNext)
        {
            return false;
        }
        // Both the role system and the talent system must be open.
        canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_RoleTalant);
        if (!canNext)
        {
            return false;
        }
        // Built once. Pages are filtered only while building, so a later change in a page's isOpen
        // result is not seen here.
        if (m_roleTalantDic == null)
        {
            m_canJudgeTalantList = new List<RoleTalantConfigData>();
            m_roleTalantDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.ROLE_TALANT);

            foreach (RoleTalantConfigData vo in m_roleTalantDic.Values)
            {
                RoleTalantPageConfigData pageConfig = CDMC.instance.getData(ConfigDataType.ROLE_TALANT_PAGE, vo.getPage()) as RoleTalantPageConfigData;
                if (!pageConfig.isOpen())
                {
                    continue;
                }
                m_canJudgeTalantList.Add(vo);
            }
        }
        // Returns at the first talent that canRoleTanaltIDUpGrade accepts.
        foreach (RoleTalantConfigData vo in m_canJudgeTalantList)
        {
            bool canNext1 = canRoleTanaltIDUpGrade(vo.getId());
            if (canNext1)
            {
                return true;
            }
        }
        return false;
    }
    public bool isTalantPageOpen(int talantPage)
    {
        RoleTalantPageConfigData pageConfig = CDMC.instance.getData(ConfigDataType.ROLE_TALANT_PAGE, talantPage) as RoleTalantPageConfigData;
        if (!pageConfig.isOpen())
        {
            return false;
        }
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        // Page ids are treated as consecutive, so the page before is this id minus 1.
        int preTalant = talantPage - 1;
        // The first page is open on config alone. Later pages also need every talent of the page
        // before them at its max level.
        if (preTalant <= 0)
        {
            return true;
        }
        RoleTalantPageConfigData preConfig = CDMC.instance.getData(ConfigDataType.ROLE_TALANT_PAGE, preTalant) as RoleTalantPageConfigData;
        // A missing previous page row does not block this page.
        if (preConfig == null)
        {
            return true;
        }
        bool isOpen = true;
        List<int> preConfigList = preConfig.getTalantList();
        foreach (int value in preConfigList)
        {
            RoleTalantConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_TALANT , value) as RoleTalantConfigData;
            int curValue = roleData.getTalantValue(value);
            int maxValue = config.getMaxLv();
            // The page stays closed until every talent on the previous page is at its max level;
            // one talent at 4 of 5 keeps it closed.
            if (curValue < maxValue)
            {
                isOpen = false;
                break;
            }
        }

        return isOpen;
    }
    public bool canRoleTanaltIDUpGrade(int talant)
    {
        
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Role);
        if (!canNext)
        {
            return false;
        }
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        int level = roleData.getRoleRankLevel();
        // The role data decides whether this talent is open to the player at all.
        bool isOpenTalant = roleData.isTalantOpen(talant);
        if (isOpenTalant == false)
        {
            return false;
        }

        RoleTalantConfigData talantConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_TALANT, talant) as RoleTalantConfigData;
        int pageID = talantConfig.getPage();
        RoleTalantPageConfigData pageConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_TALANT_PAGE , pageID) as RoleTalantPageConfigData;
        // The talent's page must pass isTalantPageOpen, which includes the previous page being
        // fully maxed.
        bool isOpen = isTalantPageOpen(pageID);
        if (isOpen == false)
        {
            return false;
        }
        int maxLevel = talantConfig.getMaxLv();
        int curValue = roleData.getTalantValue(talant);
        // Talents already at max level cannot be upgraded. Otherwise the cost of the next level is
        // checked.
        if (curValue >= maxLevel)
        {
            return false;
        }
        // The cost row is for the next level, the current value plus 1.
        RoleTalantLvConfigData curConfig = ConfigDataManagerCenter.getRoleTalantLvConfig(talant, curValue + 1);
        bool result = ConsumeUtility.isConsumeSatisfy(curConfig.getConsmue().m_key, curConfig.getConsmue().m_value);
        if (result)
        {
            return true;
        }
        return false;
    }
    public void addNewGetCanUseItem(int itembaseID)
    {
        // The experience item set in const config is never marked as newly usable.
        int circle = ConfigDataManagerCenter.getConstConfig(ConstConfigData.EXP_ITEM).getFirstIntValue();
        if (circle == itembaseID)
        {
            return;
        }
        // Duplicates are kept, so an id added twice needs two clearCanUseItem calls before it is
        // gone.
        m_newGetCanUseList.Add(itembaseID);
    }
    public void clearNewGetCanUseItem()
    {
        m_newGetCanUseList.Clear();
    }
    public void clearCanUseItem(int itemID)
    {
        // List.Remove drops only the first occurrence of the id.
        m_newGetCanUseList.Remove(itemID);
    }
    public bool hasNewCanUseItem()
    {
        // Any id still in the list counts.
        if (m_newGetCanUseList.Count > 0)
        {
            return true;
        }
        return false;
    }
    public void addNewGetSkill(int skillID)
    {
        // No duplicate check; isNewSkill only tests whether the id is present.
        m_newGetSkillList.Add(skillID);
    }
    public void clearNewGetSkillList()
    {
        // Returns quietly when the list was never created.
        if (m_newGetSkillList == null)
        {
            return;
        }
        m_newGetSkillList.Clear();
    }
    public bool hasNewSkill()
    {
        // Also answers false before doInitialize has created the list.
        if (m_newGetSkillList != null && m_newGetSkillList.Count > 0)
        {
            return true;
        }
        return false;
    }
    public bool isNewSkill(int skillID)
    {
        if (m_newGetSkillList != null && m_newGetSkillList.Contains(skillID))
        {
            return true;
        }
        return false;
    }
    public bool canSKillDoSomeThing()
    {
        // Both the role and the skill systems must be open.
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Role);
        if (!canNext)
        {
            return false;
        }
        canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Skill);
        if (!canNext)
        {
            return false;
        }
        // Any unseen new skill lights the badge before upgrade costs are checked.
        if (m_newGetSkillList.Count > 0)
        {
            return true;
        }
        // Level-up is checked only when no new skill is pending.
        canNext = this.canSkilllevelUp();
        if (canNext)
        {
            return true;
        }
        return false;
    }
    private void initSkillSlot()
    {
        m_skillSlotList = new List<int>();
        // Slot ids are the ids of the skill rows returned for the role's slots, in that order.
        List<CharSkillConfigData> configList = ConfigDataManagerCenter.getRoleSkillSlotList();
        for (int i = 0; i < configList.Count; i ++)
        {
            CharSkillConfigData vo = configList[i];
            int slotID = vo.getId();
            m_skillSlotList.Add(slotID);
        }
    }
    //升阶
    public bool canSkillRankUp(bool ignoreCoin = false)
    {
        return false;
    }
    //升阶
    public bool canSkillRankUpBy(int slotID, bool ignoreCoin = false)
    {
        return false;
    }
    //预升级
    public bool canSkilllevelUp()
    {
        bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Role);
        if (!sysOpen)
        {
            return false;
        }
        sysOpen = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Skill);
        if (!sysOpen)
        {
            return false;
        }
        // Slots are built on first use and reused.
        if (m_skillSlotList == null)
        {
            initSkillSlot();
        }
        // Returns at the first slot whose skill can level up.
        foreach (int slotID in m_skillSlotList)
        {
            bool canList = this.canSkillLevelUpBy(slotID);
            if (canList)
            {
                return true;
            }
        }
        return false;
    }
    //只显示 预升级
    public bool canSkillLevelUpBy(int slotID)
    {
        bool sysOpen1 = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Skill);
        if (!sysOpen1)
        {
            return false;
        }
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        // The slot id is used as the skill id, both for the learned-skill lookup and for the
        // config row.
        com.bridano.v2.skill.ClientSkillInfo skillINfo = roleData.getSkillBy(slotID);
        if (skillINfo == null)
        {
            return false;
        }
        CharSkillConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CHAR_SKILL, slotID) as CharSkillConfigData;
        // Skills of this type are left out of the level-up badge.
        if (config.getType() == CharSkillConfigData.TYPE_AOYI)//如果是绝学 不能预升级
        {
            return false;
        }
        // The skill's own system must be open and also allowed to show.
        bool canSkill = AppCC.instance.myPlayerController.isSysOpen(config.getSys());
        bool canShow = AppCC.instance.myPlayerController.isSysCanShow(config.getSys());

        if (!canSkill || !canShow)
        {
            return false;
        }

        // No config for the next level means max level, so no badge.
        CharSkillLevelConfigData skillLevel = ConfigDataManagerCenter.getSkillLevelConfig(skillINfo.id, skillINfo.level + 1);
        if (skillLevel != null)
        {
            // The next level can require a player level: needing level 40 at level 38 gives false.
            int needLevel = skillLevel.getNeedRoleLv();
            int curLevel = roleData.getLevel();
            if (curLevel < needLevel)
            {
                return false;
            }
            bool canNext = ConsumeUtility.isConsumeSatisfy(skillLevel.getConsmue().m_key, skillLevel.getConsmue().m_value);            
            if (canNext)
            {
                return true;
            }
        }
       
        return false;
    }
    //装备胚
    public bool canNPetDoSomeThingBy(string uid)
    {
        bool favorOpen = AppCC.instance.myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_NPet);
        if (!favorOpen)
        {
            return false;
        }
        // Enhance is checked before rank-up for this one pet.
        bool canNext = canNPetEnhanceBy(uid);
        if (canNext)
        {
            return true;
        }
        canNext = this.canNPetRankUpBy(uid);
        if (canNext)
        {
            return true;
        }

        return false;
    }
 
    public bool canNPetDoSomeThing()
    {
        // Enhance across slots, then rank-up, then combine, in that order.
        bool canNext = this.canNPetEnhance();
        if (canNext)
        {
            return true;
        }
        canNext = this.canNPetRankUp();
        if (canNext)
        {
            return true;
        }
        canNext = this.canNPetCompose();
        return canNext;
    }
    //--------
    public bool canAvatarHasBetterStoneOrCanEquipStoneBy(string uid)
    {
        com.bridano.v2.item.ClientItem curNPet = AppCC.instance.itemController.getItem(uid);
        if (curNPet == null)
        {
            return false;
        }
        // The socket count comes from the cloth row's stone type list.
        RoleClothConfigData equipConfig = CDMC.instance.getData(ConfigDataType.AVATAR, curNPet.base_id) as RoleClothConfigData;
        for (int i = 0; i < equipConfig.getStoneTypeList().Count; i ++)
        {
            bool hasBetter = this.canAvatarHasBetterStoneOrCanEquipStone(uid, i);
            if (hasBetter)
            {
                return true;
            }
        }
        return false;
        
    }
    public bool canNPetHasBetterStoneOrCanEquipStoneBy(string uid)
    {
        com.bridano.v2.item.ClientItem curNPet = AppCC.instance.itemController.getItem(uid);
        if (curNPet == null)
        {
            return false;
        }
       
        NPetConfigData equipConfig = CDMC.instance.getData(ConfigDataType.NPET , curNPet.base_id) as NPetConfigData;
        // The socket count comes from the pet row's stone count.
        for (int i = 0; i < equipConfig.getStoneCount() ; i ++)
        {
            bool hasBetter = this.canNPetHasBetterStoneOrCanEquipStone(uid, i);
            if (hasBetter)
            {
                return true;
            }
        }
        return false;
    }
    //--------
    public bool canNPetEnhance()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_NPet);
        if (!canNext)
        {
            return false;
        }
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        // Checks the pet in each slot with canNPetEnhanceBy.
        for (int i = 0; i < NPetSlotConfigData.MAX_SLOT; i ++)
        {
            string uid = roleData.getEquipPetUID(i);
            bool canNPet = canNPetEnhanceBy(uid);
            if (canNPet)
            {
                return true;
            }
        }
        return false;
    }
    //玩家是否否身上穿了品阶最高 或 次高的装备 需要判断进阶和强化
    public bool hasBsetQualityNPet(string curPetUID)
    {
        com.bridano.v2.item.ClientItem curPetInfo = AppCC.instance.itemController.getItem(curPetUID);
        if (curPetInfo == null)
        {
            return false;
        }
        // The worn pet's item row gives its quality, and its pet row gives its slot and attribute
        // type.
        ItemConfigData curPetItem = ConfigDataManagerCenter.getItemConfig(curPetInfo.base_id);
        NPetConfigData curPetEquip = CDMC.instance.getData(ConfigDataType.NPET , curPetInfo.base_id) as NPetConfigData;

        int equipSlot = curPetEquip.getEquipSlot();
        int curPetQuality = curPetItem.getQuality();
        int attrType = curPetEquip.getAttrType();

        // Every pet in the sorted bag list is compared against the worn one.
        List<com.bridano.v2.item.ClientItem> totleBagPets = AppCC.instance.itemController.getPetSortList(1);
        foreach (com.bridano.v2.item.ClientItem petInstance in totleBagPets)
        {
            ItemConfigData petItem = ConfigDataManagerCenter.getItemConfig(petInstance.base_id);
            NPetConfigData petEquip = CDMC.instance.getData(ConfigDataType.NPET , petInstance.base_id) as NPetConfigData;

            int curSlot = petEquip.getEquipSlot();
            if (equipSlot != curSlot)
            {
                continue;
            }
            int totleQuality = petItem.getQuality();
            // Only bag pets in the same slot, with the same attribute type and higher quality
            // count as better.
            if (totleQuality < curPetQuality)
            {
                continue;
            }
            int totleType = petEquip.getAttrType();
            if (attrType != totleType)
            {
                continue;
            }
            // Equal quality does not count; only a strictly higher quality returns true.
            if (totleQuality > curPetQuality)
            {
                return true;
            }
        }
        return false;
    }
    //让玩家穿上同部位最好的裳衣, 如果最好的在背包里的话, 红点一直存在
    public bool isCurPetBestThanEquipPet(string curPetUID, string equipPetUID)
    {
        com.bridano.v2.item.ClientItem curEquipInfo = AppCC.instance.itemController.getItem(curPetUID);
        if (curEquipInfo == null)
        {
            return false;
        }
        ItemConfigData curEquipItem = ConfigDataManagerCenter.getItemConfig(curEquipInfo.base_id);
        NPetConfigData curEquip = CDMC.instance.getData(ConfigDataType.NPET , curEquipInfo.base_id) as NPetConfigData;


        com.bridano.v2.item.ClientItem equipPetInfo = AppCC.instance.itemController.getItem(equipPetUID);
        if (equipPetInfo == null)
        {
            return false;
        }
        ItemConfigData equipPetItem = ConfigDataManagerCenter.getItemConfig(equipPetInfo.base_id);
        NPetConfigData equipPetEquip = CDMC.instance.getData(ConfigDataType.NPET , equipPetInfo.base_id) as NPetConfigData;
        int slot1 = equipPetEquip.getEquipSlot();
        int slot2 = curEquip.getEquipSlot();
        // Pets for different slots are never compared.
        if (slot1 != slot2)
        {
            return false;
        }
        // Better means a higher quality with the same attribute type.
        if (curEquipItem.getQuality() > equipPetItem.getQuality() && curEquip.getAttrType() == equipPetEquip.getAttrType())
        {
            return true;
        }
        return false;
    }
    public bool isEquipPetHasBestQuality()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(161);
        if (!canNext)
        {
            return false;
        }
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        // Walks the worn slots and returns true at the first one that has a better pet in the bag.
        for (int i = 0; i < NPetSlotConfigData.MAX_SLOT; i ++)
        {
            string curUID = roleData.getEquipPetUID(i);
            // Empty slots are skipped here; hasCanEquipPet covers equipping into them.
            if (curUID.Equals(string.Empty))//不为空才判断身上的穿戴的裳衣，为空判断背包里裳衣
            {
                continue;
            }
            bool hasBestPet = hasBsetQualityNPet(curUID);
            if (hasBestPet)
            {
                return true;
            }
        }
        return false;
    }
    //背包中有可以装备的裳衣
    public bool hasCanEquipPeBy(int curSlot)
    {
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

        // Only an empty slot can have something to equip.
        string curUID = roleData.getEquipPetUID(curSlot);
        if (!curUID.Equals(string.Empty))
        {

            return false;
        }
        int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
        NPetSlotConfigData openConig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET_SLOT, curSlot) as NPetSlotConfigData;
        List<com.bridano.v2.item.ClientItem> totleBagPets = AppCC.instance.itemController.getPetSortList(1);
        // The slot row gives the player level that unlocks the slot.
        if (level < openConig.getOpenLv())
        {
            return false;
        }
        foreach (com.bridano.v2.item.ClientItem vo in totleBagPets)
        {
            int slot = roleData.getEquipPetSlot(vo.item_id);
            // A slot of 0 or more means the item is already worn.
            if (slot >= 0)//has been in equiping
            {
                continue;
            }
            NPetConfigData equipData = CDMC.instance.getData(ConfigDataType.NPET , vo.base_id) as NPetConfigData;
            // Any unworn bag pet whose slot matches is enough.
            if (equipData.getEquipSlot() == curSlot)
            {
                return true;
            }
        }
        return false;
    }
    public bool hasCanEquipPet()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(161);
        if (!canNext)
        {
            return false;
        }
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

        int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
        List<com.bridano.v2.item.ClientItem> totleBagPets = AppCC.instance.itemController.getPetSortList(1);
        // Returns at the first slot that is empty, unlocked and has a fitting bag pet.
        for (int i = 0; i < NPetSlotConfigData.MAX_SLOT; i ++)
        {
            bool isCan = hasCanEquipPeBy(i);
            if (isCan)
            {
                return true;
            }
        }
        return false;
    }
    //agv
    public bool canBoatDoSomeThing()
    {
        if (m_boatConfigList == null)
        {
            m_boatConfigList = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.Boat);
        }
        // Only car-type rows with a non-negative active id are checked.
        foreach (BoatModelConfigData vo in m_boatConfigList.Values)
        {
            if (vo.getType() != BoatModelConfigData.TYPE_CAR)
            {
                continue;
            }
            if (vo.getBoatActiveID() < 0)//active no show in client
            {
                continue;
            }

            bool canNext = canBoatDoSomeThingBy(vo.getId());
            if (canNext)
            {
                return true;
            }

        }
        return false;
    }
    public bool canBoatDoSomeThingBy(int boatID)
    {
        BoatModelConfigData bmConfig = CDMC.instance.getData(ConfigDataType.Boat, boatID) as BoatModelConfigData;
        if (bmConfig == null)
        {
            return false;
        }
        if (bmConfig.getType() != BoatModelConfigData.TYPE_CAR)
        {
            return false;
        }
        if (bmConfig.getBoatActiveID() < 0)//active no show in client
        {
            return false;
        }
        // No transport record leaves the status at None, which is never reported.
        com.bridano.v2.item.kTransportStatus status = com.bridano.v2.item.kTransportStatus.kTransportStatus_None;
        com.bridano.v2.item.ClientTransportInfo transInfo = AppCC.instance.itemController.getTransport(bmConfig.getId());
        if (transInfo != null)
        {
            status = transInfo.status;
        }
        if (status == com.bridano.v2.item.kTransportStatus.kTransportStatus_None)
        {
            return false;
        }
        // Units ready to activate always show the badge. Otherwise the next level's cost decides,
        // unless the unit is already at the top level.
        if (status == com.bridano.v2.item.kTransportStatus.kTransportStatus_CanActive)
        {
            return true;
        }
        // The active row for the current level decides whether the unit is full and what the next
        // step costs.
        BoatActiveConfigData curActiveConfig = ConfigDataManagerCenter.getBoatActiveConfigByLevel(transInfo.level, transInfo.transport_id);
        if (curActiveConfig == null)
        {
            return false;
        }
        if (curActiveConfig.isFull())
        {
            return false;
        }
        bool canNext = ConsumeUtility.isConsumeSatisfy(curActiveConfig.getConsume());
        if (canNext)
        {
            return true;
        }
        return false;
    }
    //n petStrength
    public bool canNPetEnhanceBy(string uid)
    {

        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_NPet);
        if (!canNext)
        {
            return false;
        }
        com.bridano.v2.item.ClientItem curNPet = AppCC.instance.itemController.getItem(uid);
        if (curNPet == null)
        {
            return false;
        }
        NPetConfigData equipConfig = CDMC.instance.getData(ConfigDataType.NPET , curNPet.base_id) as NPetConfigData;
        //level 
        NPetEnhanceConfigData curLevelConfig = ConfigDataManagerCenter.getConfigByExp(equipConfig.getEnhanceID(), curNPet.pet_exp);

        // Pets at the configured max level cannot be enhanced.
        if (curNPet.pet_lv >= equipConfig.getMaxEnhance())
        {
            return false;
        }
        // The next level may require a player level: needing 50 at level 48 gives false.
        NPetEnhanceConfigData nextLevelConfig = ConfigDataManagerCenter.getConfigByLevel(equipConfig.getEnhanceID(), curNPet.pet_lv + 1);
        int needRoleLevel = nextLevelConfig.getNeedRoleLevel();
        int roleLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
        if (roleLevel < needRoleLevel)
        {
            return false;
        }
        NPetEnhanceConfigData nextLevelConfig1 = ConfigDataManagerCenter.getConfigByLevel(equipConfig.getEnhanceID(), curNPet.pet_lv + 1);
        // Exp gap to the next level: a next-level minimum of 1200 with 700 exp gives 500.
        int toExp = nextLevelConfig1.getMinExp();
        int incExp = toExp - curNPet.pet_exp;
        ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(curNPet.base_id);
        int quality = itemConfig.getQuality();
        bool canNext1 = false;
        bool hasEnoughCircleIsNotSimple = false;
        int netAddExp = 0;
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        List<com.bridano.v2.item.ClientItem> totleBagNpetList = AppCC.instance.itemController.getPetSortList(2);
        // Divisor from const config that turns feed exp into a currency need.
        int maxCount = ConfigDataManagerCenter.getConstConfig(ConstConfigData.PET_CIRCLE).getFirstIntValue();
        // The player's coin count, compared with each feed pet's currency need. With a pet giving
        // 300 exp and a const of 100, the need is 3 coins.
        int perCircle = ConsumeUtility.getMyCountBy((int)com.bridano.v2.enm.kValueType.enmValueType_Coin, string.Empty) ;
        bool hasReachModNextLevel = false;
        // Walks the bag from the end, skipping equipped and simple pets, and adds feed exp until
        // the gap to the next level is covered. With a gap of 500, two items of 200 give 400, and
        // one more of 150 reaches 550.
        for (int i = totleBagNpetList.Count - 1; i >= 0; i--)
        {
            com.bridano.v2.item.ClientItem vo = totleBagNpetList[i];
            int occupy = roleData.getEquipPetSlot(vo.item_id);
            if (occupy >= 0)//has been in equiping
            {
                continue;
            }
            NPetConfigData equipData = CDMC.instance.getData(ConfigDataType.NPET , vo.base_id) as NPetConfigData;
            ItemConfigData tempItemConfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            if (equipData.getPetType() == NPetConfigData.NORMAL)
            {
                continue;
            }
            // Each pet's currency need is its exp divided by the const divisor. Owning enough for
            // any one pet sets the flag.
            int needCircle = equipData.getAddExp() / maxCount;
            if (perCircle >= needCircle)
            {
                hasEnoughCircleIsNotSimple = true;
            }
            // A stack counts in full: a pet giving 200 exp with a count of 3 adds 600.
            netAddExp += (equipData.getAddExp() * vo.count);
            hasReachModNextLevel = true;
            if (hasReachModNextLevel && netAddExp >= incExp)
            {
                canNext1 = true;
                break;
            }
          
        }
        int totleAdd = netAddExp + curNPet.pet_exp;
        // Finds the level the summed exp would reach; no row for that exp gives false.
        NPetEnhanceConfigData targetLevel = ConfigDataManagerCenter.getConfigByExp(equipConfig.getEnhanceID(), totleAdd);
        if (targetLevel == null)
        {
            return false;
        }
        int constCount = ConfigDataManagerCenter.getConstConfig(ConstConfigData.PET_EXP_OVER).getFirstIntValue();
        
        int curRoleLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
        int gapSuggest = targetLevel.getLevel() - curRoleLevel;

        // Both enough feed exp and enough currency for at least one pet are needed.
        return canNext1 && hasEnoughCircleIsNotSimple;
    }
    public bool canNPetRankUp(bool ignoreCoin = false)
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_NPet);
        if (!canNext)
        {
            return false;
        }
        // Builds the pet config list on first use.
        initNPet();
        foreach (ItemConfigData vo in m_NPetConfigList)
        {
            List<com.bridano.v2.item.ClientItem> itemList = AppCC.instance.itemController.getItemListBy(com.bridano.v2.item.kPackageType.kPackageType_Pet, vo.getId());
            if (itemList.Count == 0)
            {
                continue;
            }
            // Only the first owned instance of each pet id is tested.
            canNext = canNPetRankUpBy(itemList[0].item_id, false);
            if (canNext)
            {
                return true;
            }
        }
        return false;
    }
    public bool canNPetRankUpBy(string uid, bool ignoreCoin = false)
    {
        bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_NPet);
        if (!sysOpen)
        {
            return false;
        }
        // Both the pet system and its rank system must be open.
        bool optOpen = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_NPetRank);
        if (!optOpen)
        {
            return false;
        }


        com.bridano.v2.item.ClientItem curInstance = AppCC.instance.itemController.getItem(uid);
        if (curInstance == null)
        {
            return false;
        }
        NPetConfigData vo = CDMC.instance.getData(ConfigDataType.NPET , curInstance.base_id) as NPetConfigData;
      
        NPetRankConfigData curConfig = ConfigDataManagerCenter.getNpetConfigBy(vo.getRankID(), curInstance.pet_rank);
        // Row for the next rank, which holds the needed pet level and the cost.
        NPetRankConfigData config = ConfigDataManagerCenter.getNpetConfigBy(vo.getRankID(), curInstance.pet_rank + 1);
        int maxRank = vo.getMaxRank();                   
        // Max rank comes first; then the pet level needed for the next rank; then its cost.
        if (curInstance.pet_rank >= maxRank)//max rank
        {
            return false;
        }
        // Pet level 20 against a need of 25 blocks the rank-up.
        int needLevel = config.getNeedPetLevel();
        if (curInstance.pet_lv < needLevel)
        {
            return false;
        }
        bool canNext = ConsumeUtility.isConsumeSatisfy(config.getConsume());
        return canNext;
    }
  
    //-------
    //npet do strength

    public bool canNPetStarUp(bool ignoreCoin = false)
    {
        return false;
    }
    public bool canNPetStarUpBy(string uid, bool ignoreCoin = false)
    {
        return false;
    }
    //----widget
    //1 get Stone by id
    public string getBestStoneBy(int curStoneID)
    {        
        // Stones in the bag are found by the diamond function type.
        List<com.bridano.v2.item.ClientItem> ccList = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_DIAMOND);

        if (ccList.Count == 0)
        {
            return string.Empty;
        }
        string betterUID = string.Empty;
        // The given stone id sets both the type to match and the level to beat.
        ItemConfigData curItemConfig = ConfigDataManagerCenter.getItemConfig(curStoneID);
        
        int betterStone = curItemConfig.getDiamondLevel(); 

        foreach(com.bridano.v2.item.ClientItem vo in ccList)
        {
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            if (itemConfig == null)
            {
                continue;
            }

            // Stones of another diamond type are skipped.
            int totalType = itemConfig.getDiamondType(); 

            if (totalType != curItemConfig.getDiamondType())
            {
                continue;
            }
            
            int totleStoneLevel = itemConfig.getDiamondLevel();
            
            // Returns the uid of the highest-level stone of the same type that is above the given
            // stone. It returns an empty string when none is higher.
            if (totleStoneLevel > betterStone )
            {
                betterStone  = totleStoneLevel;
                betterUID = vo.item_id;
            }
        }
        return betterUID;
    }






    //---
    //e.  npet
    public bool canStoneDoSomeThing()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Stone);
        if (!canNext)
        {
            return false;
        }
        // Order: worn pets, weapon, LINGSHOU units, then avatar, returning at the first true.
        canNext = this.isEquipNPetBetterOrCanEquipStone();
        if (canNext)
        {
            return true;
        }
        canNext = this.isWeaponBetterOrCanEquipStone();
        if (canNext)
        {
            return true;
        }
        canNext = this.isLingShouBetterOrCanEquipStone();
        if (canNext)
        {
            return true;
        }
        canNext = this.isAvatarBetterOrCanEquipStone();
        if (canNext)
        {
            return true;
        }
        return false;
    }

    public bool hasCanDecorateEquip()
    {
        // Tries every pet slot index with canDecorateCanEquip.
        for (int i = 0; i < NPetSlotConfigData.MAX_SLOT; i ++) {
			bool hasCanW = canDecorateCanEquip(i);
            if (hasCanW)
            {
                return true;
            }
        }
        return false;
    }
    public bool canDecorateCanEquip(int curSlot)
    {
        // Slot -1 means any slot and hands the check to hasCanDecorateEquip.
        if (curSlot == -1)
        {
            return hasCanDecorateEquip();
        }
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

        // Only an empty decorate slot is checked.
        string curUID = roleData.getEquipDecorateUID(curSlot);
        if (!curUID.Equals(string.Empty))
        {
            return false;
        }
        List<com.bridano.v2.item.ClientItem> totleBagItems = AppCC.instance.itemController.getPackageItemList(com.bridano.v2.item.kPackageType.kPackageType_WeaponPack);
        foreach (com.bridano.v2.item.ClientItem vo in totleBagItems)
        {
            ItemConfigData config = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            // Bag items need a config with the FUN_TYPE_WUJIA function type.
            if (config == null || config.getFuncType() != ItemConfigData.FUN_TYPE_WUJIA)
	        {
               
		        continue;	 
	        }            
            int slot = roleData.getEquipDecorateSlot(vo.item_id);
		    if (slot >= 0)//has been in equiping
		    {
		        continue;
		    }

			// The item controller decides whether an unworn item beats what is equipped.
			bool isBetter = AppCC.instance.itemController.isBetterDecorate(vo);
            if (isBetter)
            {
                return true;
            }
           
        }
        return false;
    }

    public bool hasCanDecorateWash()
    {
        // Tries each slot index with canDecorateCanWash.
        for (int i = 0; i < NPetSlotConfigData.MAX_SLOT; i++)
        {
            bool hasCanW = canDecorateCanWash(i);
            if (hasCanW)
            {
                return true;
            }
        }
        return false;
    }
    public bool canDecorateCanWash(int curSlot)
    {
        // Slot -1 hands the check to hasCanDecorateWash, as in the equip check.
        if (curSlot == -1)
        {
            return hasCanDecorateWash();
        }
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

        // As in canDecorateCanEquip, nothing is checked while this slot holds an item.
        string curUID = roleData.getEquipDecorateUID(curSlot);
        if (!curUID.Equals(string.Empty))
        {
            return false;
        }
        List<com.bridano.v2.item.ClientItem> totleBagItems = AppCC.instance.itemController.getPackageItemList(com.bridano.v2.item.kPackageType.kPackageType_WeaponPack);
        foreach (com.bridano.v2.item.ClientItem vo in totleBagItems)
        {
            ItemConfigData config = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            if (config == null || config.getFuncType() != ItemConfigData.FUN_TYPE_WUJIA)
	        {

		        continue;	 
	        }            
            int slot = roleData.getEquipDecorateSlot(vo.item_id);
		    if (slot >= 0)//has been in equiping
		    {
		        continue;
		    }

            // Any unworn decorate item that can be washed is enough.
            bool canBeWash = AppCC.instance.itemController.canItemBeWash(vo);
            if (canBeWash)
            {
                return true;
            }
           
        }
        return false;
    }

    public bool canDecorateDoSomeThing()
    {
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

        // Scans the bag without a slot: any unworn decorate item that is better or can be washed
        // returns true.
        List<com.bridano.v2.item.ClientItem> totleBagItems = AppCC.instance.itemController.getPackageItemList(com.bridano.v2.item.kPackageType.kPackageType_WeaponPack);
        foreach (com.bridano.v2.item.ClientItem vo in totleBagItems)
        {
            ItemConfigData config = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            if (config == null || config.getFuncType() != ItemConfigData.FUN_TYPE_WUJIA)
	        {

		        continue;	 
	        }            
            int slot = roleData.getEquipDecorateSlot(vo.item_id);
		    if (slot >= 0)//has been in equiping
		    {
		        continue;
		    }

			bool isBetter = AppCC.instance.itemController.isBetterDecorate(vo);
            if (isBetter)
            {
                return true;
            }
            bool canBeWash = AppCC.instance.itemController.canItemBeWash(vo);
            if (canBeWash)
            {
                return true;
            }
        }
        return false;
    }

    //-------
    //for is best
    //e.  npet
    public bool isLingShouBetterOrCanEquipStone()
    {
        bool open = AppCC.instance.myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_LingShou);
        if (!open)
        {
            return false;
        }
        if (m_lsDic == null)
        {
            m_lsDic = CDMC.instance.getDataArray(ConfigDataType.LINGSHOU);
        }
        // Only units in the Active state are checked.
        foreach (LingShouConfigData vo in m_lsDic.Values)
        {
            com.bridano.v2.item.ClientLingShouInfo cInstance = AppCC.instance.itemController.getLingShou(vo.getId());
            if (cInstance == null || cInstance.status != com.bridano.v2.item.kLingShouStatus.kLingShouStatus_Active)
            {
                continue;
            }
            bool hasBest = canShouHasBetterStoneOrCanEquipStoneBy(vo.getId());
            if (hasBest)
            {
                return true;
            }
        }
        return false;
    }
    public bool isAvatarBetterOrCanEquipStone()
    {
        bool open = AppCC.instance.myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_AvatarStone);

        if (!open)
        {
            return false;
        }
        // Built once from AVATAR rows of the avatar type and the player's career at that time.
        if (m_avatarConfigList == null)
        {
            m_avatarConfigList = new List<RoleClothConfigData>();
            Dictionary<int, BaseConfigData> config = CDMC.instance.getDataArray(ConfigDataType.AVATAR);
            int career = AppCC.instance.myPlayerController.getRoleData().getCareer();
            foreach (RoleClothConfigData vo in config.Values)
            {
                if (vo.getAvatarType() != RoleClothConfigData.AVATAR)
                {
                    continue;
                }
                if (vo.getCareer() != career)
                {
                    continue;
                }
                m_avatarConfigList.Add(vo);
            }
        }
        foreach (RoleClothConfigData vo in m_avatarConfigList)
        {
            List<com.bridano.v2.item.ClientItem> citemCloth = AppCC.instance.itemController.getItemListBy(com.bridano.v2.item.kPackageType.PACK_TYPE_CLOTH, vo.getId());
            if (citemCloth.Count == 0)
            {
                continue;
            }
            // Only the first owned item of each row is checked.
            com.bridano.v2.item.ClientItem cInstance = citemCloth[0];
            bool hasBest = canAvatarHasBetterStoneOrCanEquipStoneBy(cInstance.item_id);
            if (hasBest)
            {
                return true;
            }
        }
        return false;
    }
    public bool isEquipNPetBetterOrCanEquipStone()
    {
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        // Checks slots 0 to 5 by index.
        for (int i = 0; i < 6; i ++)
        {
            string uid = roleData.getEquipPetUID(i);
            bool hasBest = canNPetHasBetterStoneOrCanEquipStoneBy(uid);
            if (hasBest)
            {
                return true;
            }
        }
        return false;
    }
    public bool isWeaponBetterOrCanEquipStone()
    {
        bool open = AppCC.instance.myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_StoneWeapon);
        if (!open)
        {
            return false;
        }
        com.bridano.v2.item.ClientWeapon cInstance = AppCC.instance.itemController.getCurEquipWeapon();
        if (cInstance == null)
        {
            return false;
        }
        WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON, cInstance.weaponid) as WeaponConfigData;
        // The weapon row's template gives the socket count.
        WeaponTempleteConfigData config = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, weaponConfig.getTemplete()) as WeaponTempleteConfigData;
        for (int i = 0; i < config.getStoneConut() ; i ++)
        {
            bool hasBest = canWeaponBetterStoneOrCanEquipStone(i);
            if (hasBest)
            {
                return true;
            }
        }
        return false;
    }
    
    //3. weapon 
    public bool canWeaponBetterStoneOrCanEquipStone(int slot)
    {
        // The scratch list is reset before any early return, so it never holds stones from an
        // earlier call.
        if (m_weaponStoneList == null)
        {
            m_weaponStoneList = new List<com.bridano.v2.item.ClientItem>();
        }
        else
        {
            m_weaponStoneList.Clear();
        }
        bool open = AppCC.instance.myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_StoneWeapon);
        if (!open)
        {
            return false;
        }
        if (m_equipDiamondTypeList == null)
        {
            m_equipDiamondTypeList = new List<int>();
        }
        else
        {
            m_equipDiamondTypeList.Clear();
        }

        com.bridano.v2.item.ClientWeapon cInstance = AppCC.instance.itemController.getCurEquipWeapon();
        if (cInstance == null)
        {
            return false;
        }
        // A slot past the weapon's socket array has nothing to check.
        if (slot >= cInstance.vStone.Count)
        {
            return false;
        }
        // A negative entry means the socket is locked, so nothing can go there.
        if (cInstance.vStone[slot] < 0)
        {
            return false;
        }

        List<com.bridano.v2.item.ClientItem> ccList = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_DIAMOND);

        if (ccList.Count == 0)
        {
            return false;
        }


        WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON , cInstance.weaponid) as WeaponConfigData;
        WeaponTempleteConfigData weaponTempelte = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, weaponConfig.getTemplete()) as WeaponTempleteConfigData;
        // Bag stones are kept only when their type matches this socket's type in the template.
        foreach (com.bridano.v2.item.ClientItem vo in ccList)
        {
            ItemConfigData ccconfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            int straintype = weaponTempelte.getStoneType(slot);
            if (straintype != ccconfig.getDiamondType())
            {
                continue;
            }

            m_weaponStoneList.Add(vo);
        }
        int totle = weaponTempelte.getStoneConut();
        int should = slot + 1;
        if (should > totle)//slot wrong 
        {
            return false;
        }
        


        int equipType = 0;
        int equipLevel = 0;
        int instanceID = 0;
        // Finds what sits in this socket. Entries with no item row are skipped, which leaves the
        // type at 0.
        for (int i = 0; i < cInstance.vStone.Count; i ++)
        {
            ItemConfigData curStone = ConfigDataManagerCenter.getItemConfig(cInstance.vStone[i]);
            if (curStone == null)
            {
                continue;
            }
            if (i == slot)//is this position
            {
                equipType = curStone.getDiamondType();
                equipLevel = curStone.getDiamondLevel();
                instanceID = curStone.getId();
            }
            else
            {
                m_equipDiamondTypeList.Add(curStone.getDiamondType()); 
            }
            
        }
        // Type 0 means the socket is empty, so any matching stone that fits the template lights
        // the badge.
        if (equipType == 0)
        {
            foreach (com.bridano.v2.item.ClientItem vo in m_weaponStoneList)
            {
                 

                ItemConfigData wearConfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
                if (wearConfig == null)
                {
                    
                    continue;
                }
                // The stone type must also be one the template allows.
                if (!weaponTempelte.isStoneType(wearConfig.getDiamondType()))
                {
                   
                    continue;
                }
                int has = wearConfig.getDiamondType();
                return true;//
            }
        }
        else
        {

            // A filled socket first checks whether its stone can be combined into the next level,
            // and then whether a higher stone of the same type is in the bag.
            showVo.m_key = CommonTipData.AVTIVE_TYPE_DIAMOND;
            showVo.m_value = instanceID;
            bool isUp = canUpgradeCompose(showVo);
            if (isUp)
            {
                return true;
            }
            // Then any bag stone of the same type at a higher level than the socketed one counts;
            // level 3 against 2 returns true.
            foreach (com.bridano.v2.item.ClientItem vo in m_weaponStoneList)
            {
              

                ItemConfigData wearConfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
                if (wearConfig == null)
                {
                    continue;
                }
                if (wearConfig.getDiamondLevel() > equipLevel  && wearConfig.getDiamondType() == equipType)
                {
                    return true;
                }

            }

        }
        
        
        return false;
    }
    //5 lingshou
    public bool canShouHasBetterStoneOrCanEquipStoneBy(int uid)
    {
        bool open = AppCC.instance.myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_LingShou);
        if (!open)
        {
            return false;
        }
        com.bridano.v2.item.ClientLingShouInfo cInstance = AppCC.instance.itemController.getLingShou(uid);
        if (cInstance == null || cInstance.status != com.bridano.v2.item.kLingShouStatus.kLingShouStatus_Active)
        {
            return false;
        }

        // The socket count comes from the unit's config row.
        LingShouConfigData config = CDMC.instance.getData(ConfigDataType.LINGSHOU, uid) as LingShouConfigData;
        for (int i = 0 ; i < config.getStoneCount(); i ++)
        {
            bool canNext = canShouHasBetterStoneOrCanEquipStone(uid, i);
            if (canNext)
            {
                return true;
            }
        }
        return false;
    }
    public bool canShouHasBetterStoneOrCanEquipStone(int uid, int slot)
    {
        bool open = AppCC.instance.myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_LingShou);
        if (!open)
        {
            return false;
        }
        if (m_shouStoneList == null)
        {
            m_shouStoneList = new List<com.bridano.v2.item.ClientItem>();
        }
        else
        {
            m_shouStoneList.Clear();
        }

        // Only units in the Active state have their sockets checked.
        com.bridano.v2.item.ClientLingShouInfo cInstance = AppCC.instance.itemController.getLingShou(uid);
        if (cInstance == null || cInstance.status != com.bridano.v2.item.kLingShouStatus.kLingShouStatus_Active)
        {
            return false;
        }
        LingShouConfigData config = CDMC.instance.getData(ConfigDataType.LINGSHOU, uid) as LingShouConfigData;
        // The socket index must lie inside the unit's stone array, and a negative stone entry
        // stops the check.
        if (slot >= cInstance.stones.Count)
        {
            return false;
        }
        if (cInstance.stones[slot] < 0)
        {
            return false;
        }

   
        List<com.bridano.v2.item.ClientItem> ccList = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_DIAMOND);

        if (ccList.Count == 0)
        {
            return false;
        }

        foreach (com.bridano.v2.item.ClientItem vo in ccList)
        {
            ItemConfigData ccconfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            int straintype = config.getStoneType(slot);
            if (straintype != ccconfig.getDiamondType())
            {
                continue;
            }
            m_shouStoneList.Add(vo);
        }
        // With no bag stone of this socket's type, there is nothing to fit or swap.
        if (m_shouStoneList.Count == 0)
        {
            return false;
        }
        int totle = config.getStoneCount();
        int should = slot + 1;
        if (should > totle)//slot wrong 
        {
            return false;
        }
        NPetSlotConfigData openConfig = CDMC.instance.getData(ConfigDataType.NPET_SLOT, slot) as NPetSlotConfigData;
        // Stone sockets on this unit open by its level, using the slot's config row.
        if (cInstance.level < openConfig.getShouSlotOpenLv())
        {
            return false;
        }
        int equipType = 0;
        int equipLevel = 0;
        int instanceID = 0;
        for (int i = 0; i < cInstance.stones.Count; i ++)
        {
            ItemConfigData curStone = ConfigDataManagerCenter.getItemConfig(cInstance.stones[i]);
            if (curStone == null)
            {
                continue;
            }
            if (i == slot)//is this position
            {
                equipType = curStone.getDiamondType();
                equipLevel = curStone.getDiamondLevel();
                instanceID = curStone.getId();
            }

        }
        // An empty socket with any matching stone in the bag returns true.
        if (equipType == 0)
        {
            foreach (com.bridano.v2.item.ClientItem vo in m_shouStoneList)
            {
                ItemConfigData wearConfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
                if (wearConfig == null)
                {
                    continue;
                }
                return true;//
            }
        }
        else
        {

            // A filled socket tries a combine-up first, with this unit's key, and then a higher
            // stone of the same type.
            showVo.m_key = CommonTipData.AVTIVE_TYPE_DIAMOND_SHOU;
            showVo.m_value = instanceID;
            bool isUp = canUpgradeCompose(showVo);
            if (isUp)
            {
                return true;
            }
            foreach (com.bridano.v2.item.ClientItem vo in m_shouStoneList)
            {
                ItemConfigData wearConfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
                if (wearConfig == null)
                {
                    continue;
                }
                if (wearConfig.getDiamondLevel() > equipLevel && wearConfig.getDiamondType() == equipType)
                {
                    return true;
                }

            }

        }


        return false;
    }
    //6 avatar
    public bool canAvatarHasBetterStoneOrCanEquipStone(string uid , int slot)
    {
        if (m_equipDiamondTypeList == null)
        {
            m_equipDiamondTypeList = new List<int>();
        }
        else
        {
            m_equipDiamondTypeList.Clear();
        }
        if (m_petStoneList == null)
        {
            m_petStoneList = new List<com.bridano.v2.item.ClientItem>();
        }
        else
        {
            m_petStoneList.Clear();
        }
        com.bridano.v2.item.ClientItem cInstance = AppCC.instance.itemController.getItem(uid);
        if (cInstance == null)
        {
            return false;
        }
        // The socket index must lie inside the item's stone array, and a negative entry ends the
        // check.
        if (slot >= cInstance.vStone.Count)
        {
            return false;
        }
        if (cInstance.vStone[slot] < 0)
        {
            return false;
        }

        List<com.bridano.v2.item.ClientItem> ccList = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_DIAMOND);

        if (ccList.Count == 0)
        {
            return false;
        }
        
        RoleClothConfigData equipConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.AVATAR , cInstance.base_id) as RoleClothConfigData;
        foreach (com.bridano.v2.item.ClientItem vo in ccList)
        {
            ItemConfigData ccconfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            // The socket type comes from the cloth row.
            int straintype = equipConfig.getStoneType(slot);
            if (straintype != ccconfig.getDiamondType())
            {
                continue;
            }
            m_petStoneList.Add(vo);
        }
        if (m_petStoneList.Count == 0)
        {
            return false;
        }
        int totle = equipConfig.getStoneTypeList().Count;
        int should = slot + 1;
       
        if (should > totle)//slot wrong 
        {
            return false;
        }
        int needOpen = equipConfig.getStoneOpenLv(slot);
        // Cloth sockets open by rank, not by level.
        if (cInstance.pet_rank < needOpen)
        { 
            return false;
        }
        int equipType = 0;
        int equipLevel = 0;
        int instanceID = 0;
        for (int i = 0; i < cInstance.vStone.Count; i++)
        {
            ItemConfigData curStone = ConfigDataManagerCenter.getItemConfig(cInstance.vStone[i]);
            if (curStone == null)
            {
                continue;
            }
            if (i == slot)//is this position
            {
                equipType = curStone.getDiamondType();
                equipLevel = curStone.getDiamondLevel();
                instanceID = curStone.getId();
            }
            else
            {
                m_equipDiamondTypeList.Add(curStone.getDiamondType()); 
            }

        }
        // An empty socket with any matching bag stone returns true.
        if (equipType == 0)
        {
            foreach (com.bridano.v2.item.ClientItem vo in m_petStoneList)
            {

                ItemConfigData wearConfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
                if (wearConfig == null)
                {                    
                    continue;
                }
                int has = wearConfig.getDiamondType();
                return true;//
            }
        }
        else
        {
            // A filled socket tries a combine-up, then a higher bag stone of the same type.
            showVo.m_key = CommonTipData.AVTIVE_TYPE_DIAMOND_CLOTH;
            showVo.m_value = instanceID;
            bool isUp = canUpgradeCompose(showVo);
            if (isUp)
            {
                return true;
            }
            foreach (com.bridano.v2.item.ClientItem vo in m_petStoneList)
            {


                ItemConfigData wearConfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
                if (wearConfig == null)
                {
                    continue;
                }
                if (wearConfig.getDiamondLevel() > equipLevel && wearConfig.getDiamondType() == equipType)
                {
                    return true;
                }

            }

        }


        return false;
    }
    //4 npet
    public bool canNPetHasBetterStoneOrCanEquipStone(string uid, int slot)
    {
        if (m_equipDiamondTypeList == null)
        {
            m_equipDiamondTypeList = new List<int>();
        }
        else
        {
            m_equipDiamondTypeList.Clear();
        }
        if (m_petStoneList == null)
        {
            m_petStoneList = new List<com.bridano.v2.item.ClientItem>();
        }
        else
        {
            m_petStoneList.Clear();
        }
        com.bridano.v2.item.ClientItem cInstance = AppCC.instance.itemController.getItem(uid);
        if (cInstance == null)
        {
            return false;
        }
        if (slot >= cInstance.vStone.Count)
        {
            return false;
        }
        if (cInstance.vStone[slot] < 0)
        {
            return false;
        }

        List<com.bridano.v2.item.ClientItem> ccList = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_DIAMOND);

        if (ccList.Count == 0)
        {
            return false;
        }

        NPetConfigData wearConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET , cInstance.base_id) as NPetConfigData;
        foreach (com.bridano.v2.item.ClientItem vo in ccList)
        {
            ItemConfigData ccconfig = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            // The socket type comes from the pet row.
            int straintype = wearConfig.getStoneType(slot);
            if (straintype != ccconfig.getDiamondType())
            {
                continue;
            }
            m_petStoneList.Add(vo);
        }
        if (m_petStoneList.Count == 0)
        {
            return false;
        }
        int totle = wearConfig.getStoneCount();
        int should = slot + 1;

        if (should > totle)//slot wrong 
        {
            return false;
        }
        // The slot row is chosen by the socket index.
        NPetSlotConfigData openConfig = CDMC.instance.getData(ConfigDataType.NPET_SLOT, slot) as NPetSlotConfigData;
        // Pet sockets open by pet level, using the slot's config row.
        if (cInstance.pet_lv < openConfig.getStoneOpenLv())
        {
            return false;
        }
        int equipType = 0;
        int equipLevel = 0;
        int instanceID = 0;
        for (int i = 0; i < cInstance.vStone.Count; i++)
        {
            ItemConfigData curStone = ConfigDataManagerCenter.getItemConfig(cInstance.vStone[i]);
            if (curStone == null)
            {
                continue;
            }
            if (i == slot)//is this position
            {
                equipType = curStone.getDiamondType();
                equipLevel = curStone.getDiamondLevel();
                instanceID = curStone.getId();
            }
            else
            {
                m_equipDiamondTypeList.Add(curStone.getDiamondType());
            }

        }
        if (equipType == 0)
        {
            foreach (com.bridano.v2.item.ClientItem vo in m_petStoneList)
            {

                ItemConfigData wearConfig1 = ConfigDataManagerCenter.getItemConfig(vo.base_id);
                if (wearConfig1 == null)
                {
                    continue;
                }
                int has = wearConfig1.getDiamondType();
                return true;//
            }
        }
        else
        {
            // Pets use the same compose key as cloth here.
            showVo.m_key = CommonTipData.AVTIVE_TYPE_DIAMOND_CLOTH;
            showVo.m_value = instanceID;
            bool isUp = canUpgradeCompose(showVo);
            if (isUp)
            {
                return true;
            }
            foreach (com.bridano.v2.item.ClientItem vo in m_petStoneList)
            {


                ItemConfigData wearConfig1 = ConfigDataManagerCenter.getItemConfig(vo.base_id);
                if (wearConfig1 == null)
                {
                    continue;
                }
                if (wearConfig1.getDiamondLevel() > equipLevel && wearConfig1.getDiamondType() == equipType)
                {
                    return true;
                }

            }
        }
       

        return false;
    }
    public bool canPetDoSomeThing()
    {
        return false;
    }
    //1. petRank
    public bool canPetRankUp(bool ignoreCoin = false)
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(146);
        if (!canNext)
        {
            return false;
        }
        // Four equip types are checked in order, returning at the first one that can rank up.
        canNext = this.canPetRankUpBy((int)com.bridano.v2.item.kEquipType.kEquipType_Cloth, ignoreCoin);
        if (canNext)
        {
            return true;
        }
        canNext = this.canPetRankUpBy((int)com.bridano.v2.item.kEquipType.kEquipType_Shoe, ignoreCoin);
        if (canNext)
        {
            return true;
        }
        canNext = this.canPetRankUpBy((int)com.bridano.v2.item.kEquipType.kEquipType_Hat, ignoreCoin);
        if (canNext)
        {
            return true;
        }
        canNext = this.canPetRankUpBy((int)com.bridano.v2.item.kEquipType.kEquipType_Bangle, ignoreCoin);
        if (canNext)
        {
            return true;
        }
        return false;
    }
    public bool canPetRankUpBy(int equipType, bool ignoreCoin = false)
    {
        bool isOpen = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Equip);
        if (!isOpen)
        {
            return false;
        }
       
        com.bridano.v2.item.ClientEquip curEquip = ApplicationControllerCenter.getInstance().itemController.getEquip((com.bridano.v2.item.kEquipType)equipType);
        // Row for the next rank of this equip; no row means it is at the top rank.
        EquipRankConfigData config = ConfigDataManagerCenter.getEquipRankConfig(curEquip.type, curEquip.rank + 1);
        if (config != null)
        {
            // Without ignoreCoin, the whole cost, currency included, must be met.
            if (!ignoreCoin)
            {
                bool canNext = ConsumeUtility.isConsumeSatisfy(config.getConsmue().m_key, config.getConsmue().m_value);
                if (canNext)
                {
                    return true;
                }
            }
            else
            {
                bool isCanAdvanced = true;
                // With ignoreCoin set, each cost is checked by itself and the currency in the skip
                // check below is left out.
                List<KeyValueVO> waitToConsume = ConsumeUtility.getComsumeList(config.getConsmue().m_key, config.getConsmue().m_value);
                int index = 0;
                foreach (KeyValueVO vo in waitToConsume)
                {
                    
                    // Each listed cost is compared with what the player owns. The loop continues
                    // after a shortfall, but the result stays false.
                    int curCount = ConsumeUtility.getMyCountBy(vo.m_key, string.Empty);
                    if (vo.m_key == (int)com.bridano.v2.enm.kValueType.enmValueType_Coin)
                    {
                        continue;
                    }
                    if (curCount < vo.m_value)
                    {
                        isCanAdvanced = false;
                    }
                    index++;
                }
                return isCanAdvanced;
            }
            
        }
        return false;
    }

    //2 petFoster
    public bool canPetBeFeed()
    {
        bool isOpen = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Equip);
        if (!isOpen)
        {
            return false;
        }
        // Daily limit: with 5 total and 3 done, 2 feeds are left.
        LimitInfo curLimit = AppCC.instance.myPlayerApplicationController().getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WineBuyCount);
        int totle = curLimit.totleCount;
        int done = curLimit.doneCount;
        if (done >= totle)
        {
            return false;
        }        
        int leftCanFeed = totle - done;
        List<com.bridano.v2.item.ClientItem> totleFood = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_PET_FOOD);
        foreach (com.bridano.v2.item.ClientItem vo in totleFood)
        {
            ItemConfigData config = ConfigDataManagerCenter.getItemConfig(vo.base_id);
            int petType = config.getPetAddAttriType();
            // Food whose fill value is above the feeds left is skipped, for example 3 against 2
            // left.
            int petAddLength = config.getPetAddBaoShiDu();
            // Food is only counted if its fill value fits the feeds left today.
            if (petAddLength > leftCanFeed)
            {
                continue;
            }

            // The food's attribute type names the equip type it feeds; a missing equip skips that
            // food.
            com.bridano.v2.item.ClientEquip curEquip = AppCC.instance.itemController.getEquip((com.bridano.v2.item.kEquipType)petType);
            if (curEquip == null)
            {
                continue;
            }
            EquipConfigData equipConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.EQUIP, curEquip.type) as EquipConfigData;
            // An equip at its max enhance level cannot be fed.
            int maxLevel = equipConfig.getMaxEnLv();
            if (curEquip.client_enhanelv >= maxLevel)
            {
                continue;
            }
            return true;
        }
        return false;
    }

    //1 weapon
    public bool canWeaponDoSomeThing()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_WeaponEnter);
        if (!canNext)
        {
            return false;
        }
        canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Weapon);
        if (!canNext)
        {
            return false;
        }
       
        // A new better weapon is checked first, then refine rank-up, then enhance, returning at
        // the first true.
        bool hasNew = this.hasNewHighWeapon();
        if (hasNew)
        {
            return true;
        }
        bool hasUp = this.canWeaponRankUp();
        if (hasUp)
        {
            return true;
        }
        bool hasDuan = this.canWeaponLevelUp();
        if (hasDuan)
        {
            return true;
        }
        return false;
    }
    //weapon advanced
    public bool canWeaponRankUp()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_WeaponEnter);
        if (!canNext)
        {
            return false;
        }
        canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Weapon);
        if (!canNext)
        {
            return false;
        }
       
        com.bridano.v2.item.ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (curWeapon == null)
        {
            UnityEngine.Debug.LogError("Miss Equip Weapon");
            return false;
        }
        WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON , curWeapon.weaponid) as WeaponConfigData;
        WeaponTempleteConfigData templeteConfig = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, weaponConfig.getTemplete()) as WeaponTempleteConfigData;

        // Checks each refine attribute index of the equipped weapon.
        for (int i = 0; i < curWeapon.refine_attr.Count; i ++)
        {
            bool canNext1 = this.canWeaponAttrRankUp(i);
            if (canNext1)
            {
                return true;
            }
        }
        return false;
    }
    //weapon attr [index] rank up
    public bool canWeaponAttrRankUp(int attrIndex)
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Weapon);
        if (!canNext)
        {
            return false;
        }
        com.bridano.v2.item.ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (curWeapon == null)
        {
            UnityEngine.Debug.LogError("Miss Equip Weapon");
            return false;
        }
        WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON , curWeapon.weaponid) as WeaponConfigData;
        WeaponTempleteConfigData templeteConfig = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, weaponConfig.getTemplete()) as WeaponTempleteConfigData;


        int maxJinglian = weaponConfig.getMaxJingLian();
        // Current refine level of this attribute index, used for both config lookups and the max
        // check.
        int curRank = curWeapon.refine_attr_lv[attrIndex].value;
        com.bridano.v2.character.AttrKeyValue curValueAndType = curWeapon.refine_attr[attrIndex];
        // Refine row for the current level from the template's refine group; no row gives false.
        WeaponRefineConfigData curConfig = ConfigDataManagerCenter.getWeaponRefConfigBy(templeteConfig.getRefineTemplete(), curRank);
        if (curConfig == null)
        {
            return false;
        }
        if (curRank >= maxJinglian)
        {
            return false;
        }
        // his_enhance must meet the current level's enhance need.
        if (curWeapon.his_enhance < curConfig.getNeedEnhanceLv())
        {
            return false;
        }
        WeaponRefineConfigData nextConfig = ConfigDataManagerCenter.getWeaponRefConfigBy(templeteConfig.getRefineTemplete(), curRank + 1);
        int needCount = 0;
        if (nextConfig != null)
        {
            // The next row gives the minimum value this attribute needs to step up, or 0 when
            // there is no next row.
            needCount = nextConfig.getAttrMinValue(curValueAndType.key);
        }
        // One more point reaching the next tier's minimum means the next tier's enhance
        // requirement applies.
        int curAdd = curValueAndType.value + 1;
        if (needCount != 0 && curAdd >= needCount)
        {
            if (curWeapon.his_enhance < nextConfig.getNeedEnhanceLv())
            {
                return false;
            }
        }
        
       
       
        // Any weapon that can be fed into this attribute is enough.
        Dictionary<string, com.bridano.v2.item.ClientWeapon> wList = AppCC.instance.itemController.getWeaponList();
        foreach (com.bridano.v2.item.ClientWeapon vo in wList.Values)
        {
            bool canEat = AppCC.instance.itemController.canWeaponBeEat(vo, attrIndex);
            if (canEat)
            {
                return true;
            }
        }
        // Otherwise any refine stone that can be fed is enough.
        List<com.bridano.v2.item.ClientItem> stoneList = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_REFINE_STONE);
        foreach (com.bridano.v2.item.ClientItem vo in stoneList)
        {
            bool canEat = AppCC.instance.itemController.canStoneBeEat(vo.base_id, attrIndex);
            if (canEat)
            {
                return true;
            }
        }
        return false;
    }
    //weapon levelup
    public bool canWeaponLevelUp()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_WeaponEnter);
        if (!canNext)
        {
            return false;
        }
        canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Weapon);
        if (!canNext)
        {
            return false;
        }
        com.bridano.v2.item.ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (curWeapon == null)
        {
            UnityEngine.Debug.LogError("Miss Equip Weapon");
            return false;
        }
        int curLevel = curWeapon.enhance_level;
        WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON , curWeapon.weaponid) as WeaponConfigData;
        WeaponTempleteConfigData templeteConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON_TEMPLETE , weaponConfig.getTemplete()) as WeaponTempleteConfigData;
        // Enhance row for the current level from the template's enhance group.
        WeaponDuanZaoConfigData config = ConfigDataManagerCenter.getWeaponDuanConfigBy(templeteConfig.getEnhanceTemplete(), curLevel);
        int maxLevel = weaponConfig.getMaxLevel();
        // A weapon at its max level cannot be enhanced.
        if (maxLevel == curLevel)
        {
            return false;
        }
        if (config == null)
        {
            return false;
        }
        // The current level's row holds the cost of the next enhance.
        bool canNext1 = ConsumeUtility.isConsumeSatisfy(config.getConsmue());
        return canNext1;
    }

    //---weapon 
    public bool isBetterWeapon(string uid)
    {
        com.bridano.v2.item.ClientWeapon targetWeapon = AppCC.instance.itemController.getWeaponInfo(uid);
        if (targetWeapon == null)
        {
            return false;
        }
        com.bridano.v2.item.ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (curWeapon == null)
        {
            return false;
        }
        WeaponConfigData targetConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON , targetWeapon.weaponid) as WeaponConfigData ;
        WeaponConfigData curConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON , curWeapon.weaponid) as WeaponConfigData ;
        WeaponTempleteConfigData targetGroup = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON_TEMPLETE , targetConfig.getTemplete()) as WeaponTempleteConfigData;
        WeaponTempleteConfigData curGroup = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON_TEMPLETE , curConfig.getTemplete()) as WeaponTempleteConfigData;
        int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
        // Weapons above the player's level are never better: template level 60 at player level 55
        // gives false.
        if (level < targetGroup.getLevel())
        {
            return false;
        }
        // A weapon is better if it is usable at the player's level and has a higher template
        // level, then a higher quality, then a higher enhance, checked in that order.
        if (targetGroup.getLevel() > curGroup.getLevel())//highest level
        {
            return true;
        }
        if (targetConfig.getQuality() > curConfig.getQuality())
        {
            return true;
        }
        if (targetWeapon.enhance > curWeapon.enhance)//advanced max
        {
            return true;
        }
      

        return false;
    }
    public bool hasNewHighWeapon()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_WeaponEnter);
        if (!canNext)
        {
            return false;
        }
        com.bridano.v2.item.ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
        if (curWeapon == null)
        {
            UnityEngine.Debug.LogError("Miss Equip Weapon");
            return false;
        }
        
        // Every weapon in the full list is compared with the equipped one through isBetterWeapon.
        List<com.bridano.v2.item.ClientWeapon> totleBagWeapons = AppCC.instance.itemController.getALLWeaponList();
        foreach(com.bridano.v2.item.ClientWeapon vo in totleBagWeapons)
        {
            if (vo.uniqueid.Equals(curWeapon.weaponid))
            {
                continue;
            }
            bool isNext = isBetterWeapon(vo.uniqueid);
            if (isNext)
            {
                return true;
            }
        }

        return false;
    }
    //-----compose
    private void initWeaponList()
    {
        // The list is created before the early returns, so canWeaponCompose can iterate it even
        // when role data or config is missing.
        m_WeaponConfigList = new List<ItemConfigData>();
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        if (roleData == null)
        {
            return;
        }
         int roleCareer = roleData.getCareer();
        Dictionary<int, BaseConfigData> itemConfigDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.ITEM);
        if (itemConfigDic == null)
        {
            return;
        }
        foreach (int k in itemConfigDic.Keys)
        {
            ItemConfigData vo = (ItemConfigData)itemConfigDic[k];
            if (vo.getFuncType() != ItemConfigData.FUN_TYPE_WEAPON)
            {
                continue;
            }
            // Weapon rows share their ids with their item rows.
            WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON, k) as WeaponConfigData ;
            if (weaponConfig == null)
            {
                UnityEngine.Debug.LogError("miss weapon config:" + k);
                continue;
            }
            // Only weapons of the player's career are listed, as it was when the list was built.
            if (weaponConfig.getCareer() != roleCareer)
            {
                continue;
            }
            // Weapons with extra 0 are left out of the combine list.
            if (vo.getExtra() == 0)//不能合成的界面
            {
                continue;
            }
            m_WeaponConfigList.Add(vo);
        }
    }
    private void initNPet()
    {
        // Built once. If the item table is missing, the list is left empty.
        if (m_NPetConfigList == null)
        {
            m_NPetConfigList = new List<ItemConfigData>();
            Dictionary<int, BaseConfigData> itemConfigDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.ITEM);
            if (itemConfigDic == null)
            {
                return;
            }
            foreach (int k in itemConfigDic.Keys)
            {
                ItemConfigData vo = (ItemConfigData)itemConfigDic[k];
                if (vo.getFuncType() != ItemConfigData.FUN_TYPE_PET)
                {
                    continue;
                }
                // Only pets that have a combine recipe are listed.
                if (vo.getDiamondComposeConsume() == 0 )
                {
                    continue;
                }
                m_NPetConfigList.Add(vo);
            }
        }
    }
    //component
    public bool canNPetCompose()
    {
        initNPet();
        // Returns at the first listed pet that can be combined.
        foreach (ItemConfigData vo in m_NPetConfigList)
        {
            bool isSatisfy = canNPetComposeBy(vo.getId());
            if (isSatisfy)
            {
                return true;
            }
            
        }
        return false;
    }
    public bool canNPetComposeByAttrType(int attrType)
    {
        initNPet();
        foreach (ItemConfigData vo in m_NPetConfigList)
        {
           
            NPetConfigData npetconfig = CDMC.instance.getData(ConfigDataType.NPET, vo.getId()) as NPetConfigData;
            if (npetconfig == null)
            {
                continue;
            }
            // An attrType of 0 matches every pet; otherwise only pets of that attribute type are
            // checked.
            if (npetconfig.getAttrType() != attrType && attrType != 0)
            {
                continue;
            }
            bool isSatisfy = canNPetComposeBy(vo.getId());
            if (isSatisfy)
            {
                return true;
            }

            // Besides combining, a rank-up of the first owned instance also counts here.
            List<com.bridano.v2.item.ClientItem> itemList = AppCC.instance.itemController.getItemListBy(com.bridano.v2.item.kPackageType.kPackageType_Pet, vo.getId());
            if (itemList.Count == 0)
            {
                continue;
            }
           bool canNext = canNPetRankUpBy(itemList[0].item_id, false);
                if (canNext)
                {
                    return true;
                }
           
        }
        return false;
    }
    public bool canNPetComposeBy(int weaponID)
    {
        int total = AppCC.instance.itemController.getTotalItemCount(weaponID);
		// A pet that is already owned is never offered for combining.
		if(total > 0){
			return false;//has own weapon
		}
        initNPet();        
        ItemConfigData itemconfig = ConfigDataManagerCenter.getItemConfig(weaponID);
        if (itemconfig == null)
        {
            return false;
        }
        // The item's combine consume id is checked for one combine.
        bool isSatisfy = ConsumeUtility.isConsumeSatisfy(itemconfig.getDiamondComposeConsume(), 1);
        return isSatisfy;
    }
    //========weapn
    public bool canWeaponCompose()
    {

        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Compose);
        if (!canNext)
        {
            return false;
        }
        canNext = AppCC.instance.myPlayerController.isSysOpen(165);
        if (!canNext)
        {
            return false;
        }
        // Built on first use.
        if (m_WeaponConfigList == null)
        {
            initWeaponList();
        }
        // Returns at the first weapon whose combine cost can be paid.
        foreach (ItemConfigData vo in m_WeaponConfigList)
        {
            bool isSatisfy = canWeaponComposeBy(vo.getId());
            if (isSatisfy)
            {
                return true;
            }
        }
        return false;
    }
    public bool canWeaponComposeBy(int weaponID)
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Compose);
        if (!canNext)
        {
            return false;
        }
        if (m_WeaponConfigList == null)
        {
            initWeaponList();
        }
        ItemConfigData  itemconfig = ConfigDataManagerCenter.getItemConfig(weaponID);
        // Combine cost for one unit, read from the item row.
        bool isSatisfy = ConsumeUtility.isConsumeSatisfy(itemconfig.getDiamondComposeConsume(), 1);

        return isSatisfy;
    }
    //==============stone

    private void initStoneList()
    {
        m_stoneList = new List<ItemConfigData>();
        Dictionary<int, BaseConfigData> itemConfigDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.ITEM);
        if (itemConfigDic == null)
        {
            return;
        }
        foreach (int k in itemConfigDic.Keys)
        {
            ItemConfigData vo = (ItemConfigData)itemConfigDic[k];
            if (vo.getFuncType() != ItemConfigData.FUN_TYPE_DIAMOND)
            {
                continue;
            }
            // Only stones with a combine cost are listed.
            if (vo.getDiamondComposeConsume() > 0)
            {
                m_stoneList.Add(vo);
            }
        }
    }
    private void initFoodList()
    {
        m_foodList = new List<ItemConfigData>();
        Dictionary<int, BaseConfigData> itemConfigDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.ITEM);
        if (itemConfigDic == null)
        {
            return;
        }
        foreach (int k in itemConfigDic.Keys)
        {
            ItemConfigData vo = (ItemConfigData)itemConfigDic[k];
            if (vo.getFuncType() != ItemConfigData.FUN_TYPE_PET_FOOD)
            {
                continue;
            }
			// Only food with a combine cost is listed.
			if(vo.getDiamondComposeConsume() > 0){
            	m_foodList.Add(vo);
			}
        }
    }
    
    public bool canCompose()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Compose);
        if (!canNext)
        {
            return false;
        }
        // Food, weapon, pet, then stone combine, returning at the first true.
        bool has = this.canFoodCompose();
        if (has)
        {
            return true;
        }
        has = this.canWeaponCompose();
        if (has)
        {
            return true;
        }
        has = this.canNPetCompose();
        if (has)
        {
            return true;
        }
        has = this.canStoneCompose();
        if (has)
        {
            return true;
        }
        return false;
    }
    public bool canFoodCompose()
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Compose);
        if (!canNext)
        {
            return false;
        }
        if (m_foodList == null)
        {
            initFoodList();
        }
        // Returns at the first food whose combine cost can be paid.
        foreach (ItemConfigData vo in m_foodList)
        {
            bool isSatisfy = canFoodComposeBy(vo.getId());
            if (isSatisfy)
            {
                return true;
            }
        }
        return false;
    }

    public bool canFoodComposeBy(int itemid)
    {
        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Compose);
        if (!canNext)
        {
            return false;
        }
        if (m_foodList == null)
        {
            initFoodList();
        }
        ItemConfigData itemconfig = ConfigDataManagerCenter.getItemConfig(itemid);
        bool isSatisfy = ConsumeUtility.isConsumeSatisfy(itemconfig.getDiamondComposeConsume(), 1);
        return isSatisfy;
    }
    //
    public bool canStoneCompose()
    {

        bool canNext = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Compose);
        if (!canNext)
        {
            return false;
        }
        canNext = AppCC.instance.myPlayerController.isSysOpen(166);
        if (!canNext)
        {
            return false;
        }
        // The max combine level comes from const config.
        ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.COMPOSUE_STONE_MAX_LEVEL);
        int maxStone = constConfig.getFirstIntValue();
        if (m_stoneList == null)
        {
            initStoneList();
        }
        foreach (ItemConfigData vo in m_stoneList)
        {
            // Stones above the configured max combine level are skipped.
            if (vo.getDiamondLevel() > maxStone)//
            {
                continue;
            }


            bool isSatisfy = this.canStoneComposeBy(vo.getId());
            if (isSatisfy)
            {
                return true;
            }
            
        }
        return false;
    }
    //select
    public bool canStoneTypeCompose(int attrtype)
    {
        if (m_stoneList == null)
        {
            initStoneList();
        }
        foreach (ItemConfigData vo in m_stoneList)
        {
            // Only stones of the given diamond type; this check has no max-level cut.
            if (vo.getDiamondType() != attrtype)
            {
                continue;
            }


            bool isSatisfy = this.canStoneComposeBy(vo.getId());
            if (isSatisfy)
            {
                return true;
            }

        }
        return false;
    }

    public bool canUpgradeCompose(KeyValueVO showVO)
    {
        // m_value holds the socketed stone's item id; m_key is not read here.
        int cllt = showVO.m_value;
        
        // The next stone level is taken to have the item id right after the current one.
        int next = cllt + 1;
        ItemConfigData configNext = ConfigDataManagerCenter.getItemConfig(next);
        if (configNext == null)
        {
            return false;
        }
        // The next stone's cost for one combine, split below into this stone's count and a coin
        // amount.
        List<KeyValueVO> nextConsume = ConsumeUtility.getComsumeList(configNext.getDiamondComposeConsume(), 1);
        int selfValue = 0;
        int moneyValue = 0;
        foreach (KeyValueVO vo in nextConsume)
        {
            if (vo.m_key == cllt)
            {
                selfValue = vo.m_value;
            }
            else if (vo.m_key == (int)com.bridano.v2.enm.kValueType.enmValueType_Coin)
            {
                moneyValue = vo.m_value;
            }
        }
        
        // The stone already in the socket counts toward its own combine cost, hence the +1. If two
        // are needed, one in the bag is enough.
        int hasSelf = ConsumeUtility.getMyCountBy(cllt, string.Empty) + 1;
        int hasMoney = ConsumeUtility.getMyCountBy((int)com.bridano.v2.enm.kValueType.enmValueType_Coin, string.Empty);
        // With a cost of 3 of this stone and 1000 coin, and 2 in the bag and 1500 coin, 2 + 1 = 3
        // meets it, so the result is true.
        if (hasSelf >= selfValue && hasMoney >= moneyValue)
        {
            return true;
        }
        return false;
    }
    public bool canStoneComposeBy(int itemid)
    {
        if (m_stoneList == null)
        {
            initStoneList();
        }

        // A missing item row gives false.
        ItemConfigData config = ConfigDataManagerCenter.getItemConfig(itemid);
        if (config == null)
        {
            return false;
        }
        bool result = ConsumeUtility.isConsumeSatisfy(config.getDiamondComposeConsume(), 1);
        return result;
    }
    //星座
    public bool canIslandStarAwardGet(int islandbag, int star)
    {
        int result = AppCC.instance.copyController.getStarAwardState(islandbag ,star);
        // Only CAN_DRAW counts as ready.
        if (result == IsLandBagConfigData.CAN_DRAW)
        {
            return true;
        }
        return false;
    }
    //星座副本
    public bool canWipeCurOpenCopy()
    {
        CopyDetailsMediator med = ApplicationFacade.getInstance().RetrieveMediator(WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR) as CopyDetailsMediator;
        // Answers only while the copy details window is visible.
        if (!med.isWindowVisibled())
        {
            return false;
        }

        int copyid = med.getCurCopyID();
        CopyConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY , copyid) as CopyConfigData;
        if (config == null)
        {
            return false;
        }
       
        int totle = AppCC.instance.copyApplicationController().getCopyStar(config.getID());
        // Copies below 3 stars cannot be wiped; 2 stars gives false.
        if (totle < 3)
        {
            return false;
        }
        return true;
    }
    //魔坊
    public bool canMagicCoinDo()
    {
        MagicConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MAGIC, MagicConfigData.mg_buycoin) as MagicConfigData;
        // The system id comes from the buy-coin magic row.
        bool open = AppCC.instance.myPlayerController.isSysOpen(config.getSystemID());
        if (!open)
        {
            return false;
        }
        int viplevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getVipLevel();
        VipConfigData vipConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.VIP , viplevel) as VipConfigData;
        int curUsed = AppCC.instance.myPlayerController.getMagicUseTime(MagicConfigData.mg_buycoin);
        int totle = vipConfig.getBuyCoinCount();
        // Buys left today: 5 allowed by the VIP row with 3 used leaves 2.
        int left = totle - curUsed;
        int buyCD = 0;
        // A running special-buy cooldown blocks the buy even when buys are left.
        com.bridano.v2.character.ClientCDInfo cinfo = AppCC.instance.myPlayerController.getCDInfo((int)com.bridano.v2.character.kRoleActionCD.CD_TEJIA);
        if (cinfo != null)
        {
            buyCD = cinfo.lefttime;
        }
        if (left > 0 && buyCD <= 0)
        {
            return true;
        }
        return false;
    }
   

    //灵器
    #region  
    public bool canLingQiDoSomeThing()
    {
        if (m_lsDic == null)
        {
            m_lsDic = CDMC.instance.getDataArray(ConfigDataType.LINGSHOU);
        }
        bool allHas = true;
        // Looks for any LINGQI unit that is not yet Active.
        foreach (LingShouConfigData config in m_lsDic.Values)
        {
            if (config.getActiveType() != LingShouConfigData.LINGQI)
            {
                continue;
            }
            com.bridano.v2.item.ClientLingShouInfo cshou = AppCC.instance.itemController.getLingShou(config.getId());
            if (cshou == null || cshou.status != com.bridano.v2.item.kLingShouStatus.kLingShouStatus_Active)
            {
                allHas = false;
                break;
            }
        }
        // Once every unit of this activation type is in use, nothing remains to show here.
        if (allHas)
        {
            return false;
        }

        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        int lingqiLv = roleData.getLingQiLevel();
        int lingqiExp = roleData.getLingQiExp();
        int lingqiSlot = roleData.getLingQiSlot();

        LingQLvConfigData curLingQLvConfig = CDMC.instance.getData(ConfigDataType.LINGQI_LEVEL, lingqiLv) as LingQLvConfigData;
        
        // No row for the next level means the top level.
        LingQLvConfigData nextLingQLvConfig = CDMC.instance.getData(ConfigDataType.LINGQI_LEVEL, lingqiLv + 1) as LingQLvConfigData;
        if (nextLingQLvConfig == null)
        {
            return false;
        }
        bool isRankUp = false;
        int nextSlot = nextLingQLvConfig.getRank();
        int curSlot = curLingQLvConfig.getRank();
        List<KeyValueVO> needConsume = null;
        // A rank step applies when the next level raises the rank and the current exp bar is full.
        // Then the rank cost is used instead of the normal cost.
        if (nextSlot > curSlot && lingqiExp >= curLingQLvConfig.getExpRange().m_value)
        {
            isRankUp = true;
        }
        if (isRankUp)
        {
            needConsume = curLingQLvConfig.getRankConsume();
        }
        else
        {
            // Coin is read as a float and compared with whole-number needs.
            float curCoin = roleData.getCoin();
            int curReput = roleData.getReputation();
            int curLevel = roleData.getLevel();
            ConstConfigData con = CDMC.instance.getData(ConfigDataType.CONST , ConstConfigData.LINGQI_JINGJIE) as ConstConfigData;

            int needCoin = 0;
            int needRep = 0;
            int restriLevel = 0;
            if (con != null)
            {
                // Const values by index: 0 is reputation, 1 is coin, and 2 is the level from which
                // both apply.
                needCoin = con.getValueBy(1);
                needRep = con.getValueBy(0);
                restriLevel = con.getValueBy(2);
            }
            // Below the configured level, the extra coin and reputation check is skipped. Missing
            // const config makes all three limits 0.
            if (curLevel >= restriLevel)
            {
                if (curCoin < needCoin || curReput < needRep)
                {
                    return false;
                }
            }           
            needConsume = curLingQLvConfig.getConsumeBy();
        }
        // Every entry of the chosen cost list must be met.
        bool result = ConsumeUtility.isConsumeListSatisfy(needConsume);
        return result;
    }

    public bool canLingShouDoSomeThing()
    {
        if (m_lsDic == null)
        {
            m_lsDic = CDMC.instance.getDataArray(ConfigDataType.LINGSHOU);
        }

        // Any unit with an action ready returns true; skill setting is checked last.
        foreach (LingShouConfigData vo in m_lsDic.Values)
        {
            bool canNext = this.canLingQiDoSomeThingBy(vo.getId());
            if (canNext)
            {
                return true;
            }
        }
        bool canNext1 = this.canLingShouSetSkill();
        if (canNext1)
        {
            return true;
        }
        return false;
    }
    public bool canLingShouSetSkill()
    {
        Dictionary<int, com.bridano.v2.item.ClientLingShouInfo> shouDic = AppCC.instance.itemController.getLingShouDic();
        RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
        // Each unit skill slot that the player's level unlocks and that has no skill yet is a
        // candidate.
        for (int i = 0; i < NPetSlotConfigData.MAX_LINGSHOU_SLOT; i ++)
        {
            NPetSlotConfigData slotData = CDMC.instance.getData(ConfigDataType.NPET_SLOT, i) as NPetSlotConfigData;
            if (roleData.getLevel() < slotData.getShouSkillSetOpenLv())
            {
                continue;
            }
            com.bridano.v2.skill.ClientLingShouSkillInfo curSkill = roleData.getSlotShouSkillDataBy(i);
            if (curSkill != null)
            {
                continue;
            }
            foreach (com.bridano.v2.item.ClientLingShouInfo cshou in shouDic.Values)
            {
                if (cshou.status != com.bridano.v2.item.kLingShouStatus.kLingShouStatus_Active)
                {
                    continue;
                }
                int curSlot = roleData.getShouSkillSetSlot(cshou.lingshou_id);
                // A free unlocked slot plus any in-use unit not yet assigned to a slot lights the
                // badge.
                if (curSlot < 0)
                {
                    return true;
                }

            }
        }
        return false;
    }

    public bool canLingQiDoSomeThingBy(int lingshouid)
    {
        // Id of the next unit not yet active, from the item controller.
        int needid = AppCC.instance.itemController.getCurUnAcitveLingShou();

        // Only the next inactive unit is checked for the shared activation path.
        if (needid == lingshouid)
        {
            com.bridano.v2.item.ClientLingShouInfo cshou = AppCC.instance.itemController.getLingShou(lingshouid);
            if (cshou == null || cshou.status == com.bridano.v2.item.kLingShouStatus.LS_NOT_ACTIVE)
            {
                LingShouConfigData config = CDMC.instance.getData(ConfigDataType.LINGSHOU, lingshouid) as LingShouConfigData;
                if (config.getActiveType() == LingShouConfigData.LINGQI)
                {
                    bool isok = canLingQiDoSomeThing();
                    if (isok)
                    {
                        return true;
                    }
                }
            }
        }
        // Then activation by cost, rank-up, level-up and part fitting are tried, returning at the
        // first true.
        bool result = canLingShouBeActiveBy(lingshouid);
        if (result)
        {
            return true;
        }
        result = canLingShouRankUpBy(lingshouid);
        if (result)
        {
            return true;
        }
        result = canLingShouLevelUpBy(lingshouid);
        if (result)
        {
            return true;
        }
        result = canLingShouEquipStoneBy(lingshouid);
        if (result)
        {
            return true;
        }
        return false;
    }

    public bool canLingShouBeActiveBy(int lingshouid)
    {
        com.bridano.v2.item.ClientLingShouInfo vo = AppCC.instance.itemController.getLingShou(lingshouid);
        // Units already owned cannot be activated again.
        if (vo != null)
        {
            return false;
        }

        LingShouConfigData config = CDMC.instance.getData(ConfigDataType.LINGSHOU, lingshouid) as LingShouConfigData;
        // Only cost-activated units are handled here; LINGQI ones go through canLingQiDoSomeThing.
        if (config.getActiveType() == LingShouConfigData.CONSUME)
        {
            int consumeID = config.getConsumeID();
            bool result = ConsumeUtility.isConsumeSatisfy(consumeID, 1);
            if (result)
            {
                return true;
            }
        }
        return false;
    }
    public bool canLingShouRankUpBy(int lingshouid)
    {
        com.bridano.v2.item.ClientLingShouInfo vo = AppCC.instance.itemController.getLingShou(lingshouid);
        if (vo == null || vo.status != com.bridano.v2.item.kLingShouStatus.kLingShouStatus_Active)
        {
            return false;
        }
        LingShouConfigData config = CDMC.instance.getData(ConfigDataType.LINGSHOU, lingshouid) as LingShouConfigData;
        // The row for the current rank holds the cost of the next rank.
        LingShouRankConfigData rankCofig = ConfigDataManagerCenter.getLSRankConfigBy(lingshouid, vo.rank);

        if (vo.rank >= config.getMaxRank())
        {
            return false;
        }
        bool result = ConsumeUtility.isConsumeSatisfy(rankCofig.getConsume());
        return result;
    }
    public bool canLingShouEquipStoneBy(int lingshouid)
    {
        com.bridano.v2.item.ClientLingShouInfo vo = AppCC.instance.itemController.getLingShou(lingshouid);
        if (vo == null || vo.status != com.bridano.v2.item.kLingShouStatus.kLingShouStatus_Active)
        {
            return false;
        }
        LingShouConfigData shouConfig = CDMC.instance.getData(ConfigDataType.LINGSHOU, lingshouid) as LingShouConfigData;

        LingShouLvConfigData DaojiaConfig = ConfigDataManagerCenter.getLSLvConfigBy(lingshouid, vo.level);
        // The current level row lists the required part for each index.
        List<int> needItemS = DaojiaConfig.getItemList();
        bool hasAdvanceLeftNotEquip = false;
        for (int i = 0; i < needItemS.Count; i ++)
        {
            int curNeed = needItemS[i];
            int equip = 0;
            // Fitted parts are key-value pairs of part index and fitted item. An index that is not
            // found counts as 0.
            foreach (com.bridano.v2.character.AttrKeyValue vv in vo.equip_infos)
            {
                if (vv.key == i)
                {
                    equip = vv.value;
                    break;
                }
            }
            // A part differing from the required one lights the badge if it is owned, or if it can
            // be obtained through a cost.
            if (curNeed != equip)
            {
                int totle = AppCC.instance.itemController.getTotalItemCount(curNeed);
                if (totle > 0)
                {
                    hasAdvanceLeftNotEquip = true;
                    break;
                }
                else
                {
                    // LingShouView.canGetItem decides whether the missing part can be obtained
                    // through a cost.
                    int needtype = LingShouView.canGetItem(curNeed);
                   
                    if (needtype == LingShouView.CAN_CONSUME)
                    {
                        return true;
                    }
        
                }
            }
        }
        return hasAdvanceLeftNotEquip;
    }
    
    public bool canLingShouLevelUpBy(int lingshouid)
    {
        com.bridano.v2.item.ClientLingShouInfo vo = AppCC.instance.itemController.getLingShou(lingshouid);
        if (vo == null || vo.status != com.bridano.v2.item.kLingShouStatus.kLingShouStatus_Active)
        {
            return false;
        }
        LingShouConfigData hujiaoConfig = CDMC.instance.getData(ConfigDataType.LINGSHOU, lingshouid) as LingShouConfigData;

        
        LingShouLvConfigData DaojiaConfig = ConfigDataManagerCenter.getLSLvConfigBy(lingshouid, vo.level);
        // Units at max level cannot level up.
        if (vo.level >= hujiaoConfig.getMaxLevel())
        {
            
            return false;
        }
        List<int> needItemS = DaojiaConfig.getItemList();
        bool canLevelUp = true;
        for (int i = 0; i < needItemS.Count; i ++)
        {
            int curNeed = needItemS[i];
            int equip = 0;
            foreach (com.bridano.v2.character.AttrKeyValue vv in vo.equip_infos)
            {
                if (vv.key == i)
                {
                    equip = vv.value;
                    break;
                }
            }
            // Level up needs every required part fitted exactly as listed for the current level.
            if (curNeed != equip)
            {
                canLevelUp = false;
                break;
            }
        }
        // True only when every required part is fitted exactly as listed.
        return canLevelUp;
    }
    #endregion
    

    public bool isInEditorMode()
    {
        return GameCommonInfo.bGameEditor;
    }

    public UIRoot getRoot() {
        // When UIRootWrapper is absent, null is returned here and in the panel getters below.
        if (UIRootWrapper.instance != null) {
            return UIRootWrapper.instance.uiRoot;
        }
        return null;
    }

    public UIPanel getRootPanel() {
        if (UIRootWrapper.instance != null) {
            return UIRootWrapper.instance.uiRootPanel;
        }
        return null;
    }

    public UIPanel getGuidePanel() {
        if (UIRootWrapper.instance != null) {
            return UIRootWrapper.instance.getGuidePanel();
        }
        return null;
    }

    public UIPanel getPromptPanel() {
        if (UIRootWrapper.instance != null) {
            return UIRootWrapper.instance.getPromptPanel();
        }
        return null;
    }

    public UIPanel getFloatPromptPanel() {
        if (UIRootWrapper.instance != null) {
            return UIRootWrapper.instance.getFloatPromptPanel();
        }
        return null;
    }

    public UIPanel getBackgroundPanel() {
        if (UIRootWrapper.instance != null) {
            return UIRootWrapper.instance.getBackgroundPanel();
        }
        return null;
    }
    //---

    public UICamera getMainCamera() {
        // The camera comes from a global, not from the UI root.
        return GameCommonInfo.mainUICamera;
    }
    //---
    public int getUIWidth(){
        return GameCommonInfo.GAME_UI_WIDTH;
    }
    
    public int getUIHeight(){
        return GameCommonInfo.GAME_UI_HEIGHT;
    }
    
    public int getUIProtectedWidth(){
        return GameCommonInfo.GAME_UI_WIDTH_PROTECT;
    }
    
    public int getUIProtectedHeight(){
        return GameCommonInfo.GAME_UI_HEIGHT_PROTECT;
    }
    
    public int getUIDefaultWidth(){
        return GameCommonInfo.DEFAULT_GAME_WINDOW_WIDTH;
    }
    
    public int getUIDefaultHeight(){
        return GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT;
    }

    public void loadAtlas(string url, UIStatic.UIDelegate<UIAtlas> callback) {
        
        // Callbacks are grouped by url so several requests for the same atlas all get the single
        // loaded result. A null callback still starts the load.
        if (callback != null) {
            List<UIStatic.UIDelegate<UIAtlas>> curList = null;
            if (m_atlasLoadMap.ContainsKey(url)) {
                curList = m_atlasLoadMap[url];
            }
            else {
                curList = new List<UIStatic.UIDelegate<UIAtlas>>();
                m_atlasLoadMap.Add(url, curList);
            }
            curList.Add(callback);
        }
        // The load starts on every call, even while one for the url is pending. This object is the
        // listener, so onLoadAssetComplete receives the result.
        ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(
            LoadApplicationController.LoadAssetType.Image,
            url,
            url,
            this
        );
    }
    
    public void unloadAtlas(string url) {
        // Asks the loader to cancel before clearing the callbacks.
        ApplicationControllerCenter.getInstance().loadApplicationController().cancelBackgroundLoad(
            LoadApplicationController.LoadAssetType.Image,
            url
        );
        // Cancelling empties the callbacks but keeps the map key. If the load still completes,
        // nothing is invoked and the key is then removed.
        if (m_atlasLoadMap.ContainsKey(url)) {
            m_atlasLoadMap[url].Clear();
        }
    }

    public string filterHookUrl(string url, string spriteName) {
        //massage item icon
        if (url.Equals(ResourcePath.ITEM_ICON_ATLAS))
        {
            // The sprite name must be a numeric item id for this atlas; int.Parse throws on any
            // other text.
            int iid = int.Parse(spriteName);
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(iid);
            if (itemConfig != null)
            {
                // Avatar function items are sent to another atlas.
                if (itemConfig.getFuncType() == ItemConfigData.FUN_TYPE_AVATAR)
                {
                    // The AVATAR row is found by the item id.
                    RoleClothConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.AVATAR, itemConfig.getId()) as RoleClothConfigData;

                    // Avatar items are sent to the career's avatar atlas, while mount-type items
                    // are sent to an atlas per boat type.
                    if (config.getAvatarType() == RoleClothConfigData.AVATAR)
                    {
                        //avatar 
                        url = ResourcePath.getAvatarIconAtlasPath(config.getCareer());
                    }
                    else if (config.getAvatarType() == RoleClothConfigData.TRION || config.getAvatarType() == RoleClothConfigData.CAR || config.getAvatarType() == RoleClothConfigData.FLY)
                    {
                        //boat
                        BoatModelConfigData boatconf = ConfigDataManagerCenter.getBoatModelConfg(iid);
                        int boattype = boatconf.getType();
                        url = string.Format(ResourcePath.BOAT_ICON_TYPE_ATLAS_PATH, boattype);
                    }
                }
                else if (itemConfig.getFuncType() == ItemConfigData.FUN_TYPE_WEAPON_CHIP)//weapon chip
                {
                    // Weapon chips go to a per-career chip atlas; the career comes from the item's
                    // sub type.
                    url =ResourcePath.getWeaponChipIconAtlasPath(ConfigDataManagerCenter.getWeaponCareer(itemConfig.getFunSubType()));
                }
            }            
        }
        else if (url.Equals("Icon/weapon/WeaponIconCareer"))//weapon icon in golbal
        {
            // The generic weapon icon atlas is resolved by the local player's career; without role
            // data the url stays as it is.
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            if (roleData == null)
            {
                return url;
            }
            int roleCareer = roleData.getCareer();
            url = ResourcePath.getWeaponBigIconAtlasPath(roleCareer);
        }
        else if (url.Equals("Icon/boat/BoatType"))
        {
            // Boat sprite names are boat model ids, used here to pick the per-type atlas.
            int iid = int.Parse(spriteName);
            BoatModelConfigData boatconf = ConfigDataManagerCenter.getBoatModelConfg(iid);

            int boattype = boatconf.getType();
            url = string.Format(ResourcePath.BOAT_ICON_TYPE_ATLAS_PATH, boattype);
        }
        // Urls that match no branch come back unchanged.
        return url;
    }
    
    public string filterHookSpriteName(string url, string spriteName, int pet_rank = 1) {
        // For item, avatar and weapon-chip atlases, the sprite name becomes the item's icon id. An
        // item with no config keeps its id as the name.
        if (url.Equals(ResourcePath.ITEM_ICON_ATLAS) ||
            ResourcePath.isAvatarIconAtlasPath(url) ||
            ResourcePath.isWeaponChipIconAtlas(url))
        {
            int iid = int.Parse(spriteName);
            
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(iid);
            if (itemConfig != null) {
                spriteName = itemConfig.getIconID ().ToString ();
            }
        }
        else if (url.Equals(ResourcePath.NPET_ICON_ATLAS))
        {
            // Pet icons use the pet row when there is one, and otherwise the item icon.
            int iid = int.Parse(spriteName);
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(iid);
            NPetConfigData npetConfig = CDMC.instance.getData(ConfigDataType.NPET, iid) as NPetConfigData;
            if (npetConfig != null)
            {
                // Pet icons change with pet_rank, and 1 is used when the caller gives none.
                spriteName = npetConfig.getICoinID(pet_rank, itemConfig).ToString();
            }
            else
            {
                spriteName = itemConfig.getIconID().ToString();
            }
            
        }
        else if (url.Contains("Icon/boat/BoatType")){
            // Contains is used here, so the per-type boat atlas urls produced by filterHookUrl
            // also match.
            int iid = int.Parse(spriteName);
            BoatModelConfigData boatconf = ConfigDataManagerCenter.getBoatModelConfg(iid);
            int modelid = boatconf.getModel();
            spriteName = modelid.ToString();
        }
        else if (url.Equals(ResourcePath.LING_ICON_SHOU_ATLAS))
        {
            // LINGSHOU icons use the row's config id.
            int isid = int.Parse(spriteName);
            LingShouConfigData config = CDMC.instance.getData(ConfigDataType.LINGSHOU, isid) as LingShouConfigData;
            int iconid = config.getConfigID();
            spriteName = iconid.ToString();
        }
        else if (url.Equals(ResourcePath.LING_SHOU_SKILL_ICON_ATLAS))
        {
            int isid = int.Parse(spriteName);
            ShouSkillConfigData config = CDMC.instance.getData(ConfigDataType.SHOU_SKILL, isid) as ShouSkillConfigData;
            int iconid = config.getIconID();
            spriteName = iconid.ToString();
        }
        else if (url.Equals(ResourcePath.MG_SKILL_ICON_ATLAS))
        {
            // Parsing and printing back normalises the text, so "007" becomes "7", and non-numeric
            // names throw.
            int sid = int.Parse(spriteName);
            spriteName = sid.ToString();
        }
        else if (ResourcePath.isWeaponSmallIconAtlasPath(url))
        {
            // Weapon icons use the weapon's resource id; unknown ids keep their name.
            int iid = int.Parse(spriteName);
            WeaponConfigData boatconf = ConfigDataManagerCenter.getWeaponConfig(iid);
            if (boatconf != null)
            {
                 spriteName = boatconf.getResID().ToString();
            }
        }
        else if (url.Contains("Icon/weapon/WeaponIconCareer"))
        {
            int iid = int.Parse(spriteName);
            WeaponConfigData boatconf = ConfigDataManagerCenter.getWeaponConfig(iid);
            if (boatconf != null)
            {
                spriteName = boatconf.getResID().ToString();
            }
        }
        else if (url.Equals(ResourcePath.BUFF_ICON_ATLAS) || url.Equals(ResourcePath.BUFF_ICON_SAMLL_ATLAS))
        {
            // Both buff atlases map the buff id to its icon id.
            int iid = int.Parse(spriteName);
            BuffConfigData config = ConfigDataManagerCenter.getBuffConfig(iid);
            if (config != null)
            {
                spriteName = config.getIconID().ToString();
            }
           

        }

        // Names for any other atlas are returned untouched.
        return spriteName;
    }

    //---
	public void setDragData (UIAtlas atlas,string spriteName,int width,int height){
        // Does nothing without a UI root.
        if (UIRootWrapper.instance != null)
        {
            UIRootWrapper.instance.setDragData(atlas, spriteName, width, height);
        }
	}

    /// <summary>
    /// Returns null without a UI root.
    /// </summary>
    public Transform setDragData(GameObject go, bool clone)
    {
        if (UIRootWrapper.instance != null)
        {
            return UIRootWrapper.instance.setDragData(go, clone);
        }
        return null;
    }

    public void destroyDragData(){
        if (UIRootWrapper.instance != null)
        {
            UIRootWrapper.instance.destroyDragData();
        }
    }

    public float getButtonScalePercent()
    {
        if (UIRootWrapper.instance != null)
        {
            return UIRootWrapper.instance.getButtonScalePercent();
        }
        // Fallback values used when the UI root is not present.
        return 0.83f;
    }
    
    public float getButtonScaleDuration()
    {
        if (UIRootWrapper.instance != null)
        {
            return UIRootWrapper.instance.getButtonScaleDuration();
        }
        // A duration of 0 is the fallback without a UI root.
        return 0f;
    }

    public void enableGlobalEvent(object user)
    {
        if (UIRootWrapper.instance != null)
        {
            // The user object is passed through unchanged.
            UIRootWrapper.instance.enableGlobalEvent(user);
        }
    }
    
    public void disableGlobalEvent(object user)
    {
        if (UIRootWrapper.instance != null)
        {
            UIRootWrapper.instance.disableGlobalEvent(user);
        }
    }

    public void addNextFrameExecute(EventDelegate.Callback callback)
    {
        // Delegates to GlobalTimer, which owns the next-frame queue.
        GlobalTimer.getInstance().addNextFrameExecute(callback);
    }

    public bool isMouseDown()
    {
        if (UIRootWrapper.instance != null)
        {
            return UIRootWrapper.instance.isMouseDown();
        }
        return false;
    }
    
    public bool getCachedMouseWorldPosition(ref Vector3 pos)
    {
        if (UIRootWrapper.instance != null)
        {
            return UIRootWrapper.instance.getCachedMouseWorldPosition(ref pos);
        }
        // Returns false and leaves pos as it was passed in.
        return false;
    }

    public int getFrameCount()
    {
        return GlobalTimer.frameCount;
    }
	//--------interface 
	
	public void addGlobalTimer(UIStatic.UIDelegate<float> callback) {
		// While callbacks are running, the callback list must not change, so additions are queued.
		// Adding again also cancels a queued removal of the same callback.
		if (m_timerExecuting) {
			if(m_timerRemoveCallbacks.Contains(callback)){
				m_timerRemoveCallbacks.Remove(callback);
			}
			if (!m_timerAddCallbacks.Contains(callback)) {
				m_timerAddCallbacks.Add(callback);
				this.addGlobalListen();
			}
		}
		else {
			// Outside execution, a callback is added only once.
			if (!m_timerCallbacks.Contains(callback)) {
				m_timerCallbacks.Add(callback);
				this.addGlobalListen();
			}
		}
	}

	public void removeGlobalTimer(UIStatic.UIDelegate<float> callback) {
		// Removal during execution is queued and done after the loop. Otherwise the list would
		// shift under the running index.
		if (m_timerExecuting) {
			if (!m_timerRemoveCallbacks.Contains(callback)) {
				m_timerRemoveCallbacks.Add(callback);
			}
		}
		else {
		    // Removing an absent callback does nothing. The listener stays registered until the
		    // next frame's empty check.
		    int indexTemp = m_timerCallbacks.IndexOf(callback);
		    if (indexTemp != -1) {
		        m_timerCallbacks.RemoveAt(indexTemp);
		    }
		}
	}

	public string getLanguageText (int lanId)
	{
		return LanguageConfig.instance.getCommonString (lanId);
	}
	//help
	public string getLanguageHelpSimpleText(int helpId)
	{
        LanguageHelpConfigData helpData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.LANGUAGE_HELP, helpId) as LanguageHelpConfigData;
		// A missing help row gives empty text.
		if(helpData!=null)
		{
			return helpData.getSimple();
		}
		return string.Empty;
	}
	public void openWindowHelp(string key)
	{
		// The key is sent as the notification body.
		ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_WINDOW_HELP,key);
	}
	public void executeCMD(string cmd, object value){
        // Only "trigger" is handled, and only with a string value; everything else is ignored.
        if (cmd.Equals("trigger"))
        {
            if (value is string)
            {
                TriggerManager.instance.startSceneTrigger((string)value);
            }
        }
	}
	public int randomInt(int min, int max){
        // Uses the battle random source, so calls here advance the same sequence as battle.
        return ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn(min, max);
	}
    //ILoadAssetEventListener---
    public void onLoadAssetStart(ILoadAsset asset) 
    {
    }
    public void onLoadAssetProgress(ILoadAsset asset, float progress)
	{
    }

    /// <summary>
    /// Errors are ignored, and any callbacks stay in m_atlasLoadMap under that url.
    /// </summary>
    public void onLoadAssetError(ILoadAsset asset)
    {
    }
	//-------interface ILoadAssetEventListener
	public void onLoadAssetComplete(ILoadAsset item) {
		// Only ILoadAssetItem results carry a url that can be matched.
		if (item is ILoadAssetItem) {
			string curUrlKey = (item as ILoadAssetItem).url;
			// A url with no entry, such as one loaded only with a null callback, is ignored.
			if (m_atlasLoadMap.ContainsKey(curUrlKey)) {
				List<UIStatic.UIDelegate<UIAtlas>> curList = m_atlasLoadMap[curUrlKey];
				// Each callback runs once. The list is cleared and the url removed afterwards, so
				// a later loadAtlas starts fresh.
				int curlen = curList.Count;
				for (int i = 0; i < curlen; ++i) {
					// Null entries in the list are skipped.
					if (curList[i] == null) {
						continue;
					}
                    curList[i].Invoke((item as ILoadAssetItem).getAssetData<UIAtlas>(false));
				}
				curList.Clear();
				m_atlasLoadMap.Remove(curUrlKey);
			}
		}
	}
	//------------------------------//
	//tool method
	//-------
	
	protected void addGlobalListen() {
		// Keeps one registration with the global timer no matter how many callbacks are added.
		if (m_listening) {
			return;
		}
		m_listening = true;
		GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
	}
	
	protected void removeGlobalListen() {
		// Does nothing when not registered, so it can be called more than once.
		if (! m_listening) {
			return;
		}
		m_listening = false;
		GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
	}

	public bool onGlobalTimerLocal(GlobalTimerParam param) {
		// While this flag is set, add and remove calls go to the queues.
		m_timerExecuting = true;
		int i = 0;
		// The count is taken before the loop, so callbacks added during it wait for the next
		// frame.
		int curlen = m_timerCallbacks.Count;
		for (i = 0; i < curlen; ++i) {
			// A null callback passed to addGlobalTimer is stored and skipped here. A callback
			// queued for removal during the loop still runs this frame if its turn comes later.
			if (m_timerCallbacks[i] == null) {
				continue;
			}
			m_timerCallbacks[i] (param.deltaTime);
		}
		// The flag is cleared first so the queued removals and additions below change the list
		// directly instead of queueing again.
		m_timerExecuting = false;
		// Removals run before additions, so a callback that was removed and then added in the same
		// frame ends up registered.
		if (m_timerRemoveCallbacks.Count > 0) {
			curlen = m_timerRemoveCallbacks.Count;
			for (i = 0; i < curlen; ++i) {
				// Each queued removal changes the list directly now, because the flag is already
				// false.
				this.removeGlobalTimer(m_timerRemoveCallbacks[i]);
			}
			m_timerRemoveCallbacks.Clear();
		}
		if (m_timerAddCallbacks.Count > 0) {
			curlen = m_timerAddCallbacks.Count;
			for (i = 0; i < curlen; ++i) {
				// Queued additions enter the list now and first run on the next frame.
				this.addGlobalTimer(m_timerAddCallbacks[i]);
			}
			m_timerAddCallbacks.Clear();
		}
        // The listener is detached once no callbacks remain, and the next addGlobalTimer attaches
        // it again.
        if (m_timerCallbacks.Count <= 0)
        {
			this.removeGlobalListen();
        }
		// Always returns false to the global timer after each run.
		return false;
    }
}
}
