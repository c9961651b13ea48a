/*
 * Keeps the client-side state of the local player's account and drives the host player object plus
 * an optional second player. Buffs live in a dictionary with an ordered id list, and an STTimer
 * built with 1f calls onBuffTimeCount to count down timed buffs. Cooldowns tick through
 * GlobalTimer, which calls onGlobalTimerLocal, then UpdateCD, then onTimeCount once per
 * accumulated second. State changes reach the rest of the client as ApplicationFacade
 * notifications, and appearance changes also go out as EntityMove sync messages. doInitialize must
 * run before any cooldown or day/week limit call, initPlayer before most player-facing calls, and
 * doResetController drops players, buffs, unlocks and limits.
 */
namespace CyviDor
{
    using com.bridano.v2.buff;
    using com.bridano.v2.character;
    using com.bridano.v2.copy;
    using com.bridano.v2.enm;
    using com.bridano.v2.scene;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MyPlayerApplicationController : IApplicationController, IMyPlayerApplicationController, IGlobalTimerLocalListener
    {
        /// <summary>
        /// Characters on the account; filled one at a time by addOneCharInfo and emptied by
        /// clearCharList or a controller reset.
        /// </summary>
        private List<CharInfo> m_RoleList;
        /// <summary>
        /// Set only by addTotleAwardInfo; getLoginDay reads it without a null check, so that call
        /// must come first.
        /// </summary>
        private MessageAccLoginGiftNoti m_totleAward;
        /// <summary>
        /// Unlocked system ids; every stored value is true, so only the presence of a key matters
        /// to isSysOpen.
        /// </summary>
        private Dictionary<int, bool> m_openDic;
        /// <summary>
        /// Magic id to use time, overwritten entry by entry by addMagicUseTimeList; a missing id
        /// reads as 0.
        /// </summary>
        private Dictionary<int, int> m_magicTimeDic;
        /// <summary>
        /// Buff ids in the order they were first added. removeBuff only deletes from m_roleBuffDic,
        /// so this list can hold stale ids until a scanning method prunes them.
        /// </summary>
        public List<int> m_roleBuffList;
        /// <summary>
        /// Current buffs keyed by buff id; this dictionary, not the id list, decides which buffs
        /// exist.
        /// </summary>
        public Dictionary<int, ClientBuffInfo> m_roleBuffDic;
        /// <summary>
        /// Per buff id, whether the expiring-soon flash notification has already been sent; set
        /// back to false whenever the buff is added again.
        /// </summary>
        public Dictionary<int, bool> m_flashBuffDic;
        /// <summary>
        /// Countdown timer for timed buffs, started and stopped by judgeBuffHasLeftTime and stopped
        /// by the reset.
        /// </summary>
        protected STTimer m_buffTimer;
        private List<int> m_magicBoxList;
        private bool m_bShowMagicBoxInMap;
        /// <summary>
        /// Task ids whose follower NPCs were requested before the host player existed; replayed and
        /// emptied by initPlayer.
        /// </summary>
        private List<int> m_cachedFollowNPCs;
        private List<int> m_onceBoxList;
        private bool m_storyFairyMode;
        /// <summary>
        /// Knowledge state merged in place by updateKnowledgeInfo; getKnowledgeInfo hands out this
        /// same instance.
        /// </summary>
        private MessageKnowledgeNoti m_knowMsg;
        private Dictionary<int, int> m_totleKonwAttrDic;
        /// <summary>
        /// Scratch list reused by each buff tick to collect expired ids, so removal happens after
        /// the scan loop finishes.
        /// </summary>
        private List<int> tempRemoveList;
        /// <summary>
        /// Result lists reused across calls; each call clears and refills them, so a caller holding
        /// an earlier result sees it change.
        /// </summary>
        private List<ClientBuffInfo> m_copyTypeShowList;
        private List<ClientBuffInfo> m_otherCopyTypeShowList;
        /// <summary>
        /// Seconds accumulated since the last cooldown tick, compared against f_TriggerTime, which
        /// doInitialize sets to 1.
        /// </summary>
        private float f_CurTime;
        private float f_TriggerTime;
        /// <summary>
        /// Daily and weekly limits keyed by limit type; null until doInitialize creates them.
        /// </summary>
        protected Dictionary<int, LimitInfo> m_dayLimitDic;
        protected Dictionary<int, LimitInfo> m_weekLimitDic;
        /// <summary>
        /// Cooldown entries keyed by CD type; entries are updated in place, so references returned
        /// by getCDInfo stay current.
        /// </summary>
        protected Dictionary<int, ClientCDInfo> m_CDInfoDic;
        /// <summary>
        /// True while cooldown counting is active; judgeStartCDTime registers with GlobalTimer only
        /// on a change from false to true.
        /// </summary>
        protected bool m_timer;
        protected IPlayer m_myPlayer;
        /// <summary>
        /// Second player, set only through initSecondPlayer, initSecondPlayer4Editor or
        /// activeSecondPlayer, and cleared by deactiveSecondPlayer or the reset.
        /// </summary>
        protected IPlayer m_myPlayer2;
        protected RoleData m_myRoleData;
        /// <summary>
        /// Id of the magic marked as in use; -1 until setCurUsedMagic is called.
        /// </summary>
        private int m_curUsedMagicID = -1;
        /// <summary>
        /// Objects currently holding key control locked; keys are enabled again only when this list
        /// empties.
        /// </summary>
        private List<object> m_keyControlUsers = new List<object>();
        /// <summary>
        /// Objects that also asked for the control panel to be hidden; the panel is shown again
        /// only when this list empties.
        /// </summary>
        private List<object> m_keyHideUIUsers = new List<object>();
        /// <summary>
        /// Host position saved by moveToUIScene so moveBackFromUIScene can line the group up there
        /// again.
        /// </summary>
        private Vector3 m_originPlayerPos = Vector3.zero;
        /// <summary>
        /// Single revive buff slot; a key of 0 or less means the slot is empty.
        /// </summary>
        private KeyValuePair m_reviveBuffInfo = new KeyValuePair();

        /// <summary>
        /// Creates the collections up front, so buff, unlock, box and character methods work even
        /// before doInitialize runs.
        /// </summary>
        public MyPlayerApplicationController()
        {
            this.m_magicBoxList = new List<int>();
            this.m_onceBoxList = new List<int>();
            this.m_RoleList = new List<CharInfo>();
            this.m_openDic = new Dictionary<int, bool>();
            this.m_flashBuffDic = new Dictionary<int, bool>();
            this.m_magicTimeDic = new Dictionary<int, int>();
            this.m_roleBuffDic = new Dictionary<int, ClientBuffInfo>();
            this.m_roleBuffList = new List<int>();
            // The timer gets onBuffTimeCount as its handler and is stopped at once;
            // judgeBuffHasLeftTime starts it when a buff with remaining time arrives.
            this.m_buffTimer = new STTimer(1f, new STTimer.EventHandler(this.onBuffTimeCount));
            this.m_buffTimer.Stop();
            this.m_knowMsg = new MessageKnowledgeNoti();
            // rank_level holds -1 until the first updateKnowledgeInfo overwrites it.
            this.m_knowMsg.rank_level = -1;
        }

        /// <summary>
        /// Merges a knowledge notification into m_knowMsg. The level list and the foster attribute
        /// list are replaced only when the incoming list is non-empty, so an empty list in msg
        /// keeps the earlier values. The can-save list is always replaced, so an empty incoming
        /// list clears it. Both rank fields are always overwritten.
        /// </summary>
        public void updateKnowledgeInfo(MessageKnowledgeNoti msg)
        {
            if (msg.vlevel.Count > 0)
            {
                this.m_knowMsg.vlevel.Clear();
                for (int i = 0; i < msg.vlevel.Count; i++)
                {
                    this.m_knowMsg.vlevel.Add(msg.vlevel[i]);
                }
            }
            if (msg.vFosterAttr.Count > 0)
            {
                this.m_knowMsg.vFosterAttr.Clear();
                for (int j = 0; j < msg.vFosterAttr.Count; j++)
                {
                    this.m_knowMsg.vFosterAttr.Add(msg.vFosterAttr[j]);
                }
            }
            this.m_knowMsg.vFosterCanSaveAttr.Clear();
            for (int k = 0; k < msg.vFosterCanSaveAttr.Count; k++)
            {
                this.m_knowMsg.vFosterCanSaveAttr.Add(msg.vFosterCanSaveAttr[k]);
            }
            this.m_knowMsg.rank_level = msg.rank_level;
            this.m_knowMsg.rank_bless = msg.rank_bless;
        }

        public MessageKnowledgeNoti getKnowledgeInfo()
        {
            return this.m_knowMsg;
        }

        /// <summary>
        /// Levels are stored by position: vlevel[0] belongs to type 1, vlevel[1] to type 2, and so
        /// on. For vlevel = [3, 5], type 2 returns 5, while type 3 or type 0 matches no position
        /// and gets the default of 1.
        /// </summary>
        public int getKnowLevel(int type)
        {
            for (int i = 0; i < this.m_knowMsg.vlevel.Count; i++)
            {
                int knowType = i + 1;
                int level = this.m_knowMsg.vlevel[i];
                if (knowType == type)
                {
                    return level;
                }
            }
            return 1;
        }

        /// <summary>
        /// Reuses one dictionary across calls, clearing it first; callers get the same instance
        /// each time and must not keep it across another call.
        /// </summary>
        public Dictionary<int, int> getTotleKnowledgeAddAttr(bool withoutPercent)
        {
            if (this.m_totleKonwAttrDic == null)
            {
                this.m_totleKonwAttrDic = new Dictionary<int, int>();
            }
            else
            {
                this.m_totleKonwAttrDic.Clear();
            }
            return this.m_totleKonwAttrDic;
        }

        /// <summary>
        /// A knowledge type is open when the type before it has reached exactly its configured max
        /// level, and types 1 and below are always open. For type 3 the key is 2, and the level of
        /// type 2 is compared with getMaxLv of config 180, entry 2. A missing config entry means
        /// closed, and so does a level above the max, because the test is equality.
        /// </summary>
        public bool isKnowledgeOpen(int type)
        {
            int key = type - 1;
            if (key <= 0)
            {
                return true;
            }
            int curLv = this.getKnowLevel(key);
            KnowledgeConfigData data = ConfigDataManagerCenter.getInstance().getData(180, key) as KnowledgeConfigData;
            if (data == null)
            {
                return false;
            }
            int maxLv = data.getMaxLv();
            if (curLv == maxLv)
            {
                return true;
            }
            return false;
        }

        public Dictionary<int, int> getMaxFosterAttr()
        {
            return new Dictionary<int, int>();
        }

        /// <summary>
        /// Called by m_buffTimer on each tick. Each timed buff loses one, a buff entering its flash
        /// window is announced once, and buffs that reach zero are removed.
        /// </summary>
        private void onBuffTimeCount()
        {
            if (this.tempRemoveList == null)
            {
                this.tempRemoveList = new List<int>();
            }
            else
            {
                this.tempRemoveList.Clear();
            }
            bool hasCountingBuff = false;
            ClientBuffInfo item = null;
            // Walking backwards lets RemoveAt drop stale ids without shifting the entries still to
            // be visited.
            for (int i = this.m_roleBuffList.Count - 1; i >= 0; i--)
            {
                if (!this.m_roleBuffDic.ContainsKey(this.m_roleBuffList[i]))
                {
                    this.m_roleBuffList.RemoveAt(i);
                    continue;
                }
                item = this.m_roleBuffDic[this.m_roleBuffList[i]];
                // A cdendtime of 0 or less marks a buff without a countdown; it is neither
                // decremented nor removed here.
                if (item.cdendtime <= 0)
                {
                    continue;
                }
                hasCountingBuff = true;
                item.cdendtime--;
                // Expired ids are collected and removed after the loop. Example: cdendtime 5 with
                // flash CD 3 goes 4, then 3 (flash sent), 2, 1, then reaches 0 and is removed.
                if (item.cdendtime == 0)
                {
                    this.tempRemoveList.Add(item.buffid);
                    continue;
                }
                BuffConfigData data = ConfigDataManagerCenter.getBuffConfig(item.buffid);
                int flashCD = data.getFlashCD();
                bool key = false;
                if (this.m_flashBuffDic.ContainsKey(item.buffid))
                {
                    key = this.m_flashBuffDic[item.buffid];
                }
                // The flag in m_flashBuffDic limits the flash notification to once per add of the
                // buff, even though cdendtime stays at or below flashCD on later ticks.
                if (((item.cdendtime <= flashCD) && !key))
                {
                    this.m_flashBuffDic[item.buffid] = true;
                    CyviDor.ApplicationFacade.getInstance().SendNotification("FLASK_BUFF_ICON", item.buffid);
                }
            }
            // removeBuff deletes from the dictionary and notifies; the id left in m_roleBuffList
            // is pruned by a later scan.
            for (int j = 0; j < this.tempRemoveList.Count; j++)
            {
                this.removeBuff(this.tempRemoveList[j]);
            }
            if (!hasCountingBuff)
            {
                this.m_timer = false;
            }
        }

        /// <summary>
        /// Adds or replaces buffs by id. A new id is appended to the order list, while a known id
        /// keeps its position and takes the new ClientBuffInfo. Every buff in the argument gets its
        /// flash flag cleared, so a refreshed duration can flash again. The timer is then started
        /// or stopped to match whether any buff still has time left.
        /// </summary>
        public void addBuffList(List<ClientBuffInfo> buffList)
        {
            if (this.m_roleBuffDic == null)
            {
                this.m_roleBuffDic = new Dictionary<int, ClientBuffInfo>();
                this.m_roleBuffList = new List<int>();
            }
            ClientBuffInfo item = null;
            int count = buffList.Count;
            for (int i = 0; i < count; i++)
            {
                item = buffList[i];
                if (!this.m_roleBuffDic.ContainsKey(item.buffid))
                {
                    this.m_roleBuffList.Add(item.buffid);
                }
                this.m_roleBuffDic[item.buffid] = item;
                this.m_flashBuffDic[item.buffid] = false;
            }
            this.judgeBuffHasLeftTime();
        }

        public Dictionary<int, ClientBuffInfo> getBuffList()
        {
            return this.m_roleBuffDic;
        }

        /// <summary>
        /// Returns the buffs whose config, looked up as BuffConfigData under id 0x75, passes
        /// isShopInCopyType for copyType. Because the scan runs backwards, the result lists the
        /// most recently added buffs first. Stale ids are pruned on the way.
        /// </summary>
        public List<ClientBuffInfo> getCopyShowBuffList(int copyType)
        {
            if (this.m_copyTypeShowList == null)
            {
                this.m_copyTypeShowList = new List<ClientBuffInfo>();
            }
            else
            {
                this.m_copyTypeShowList.Clear();
            }
            ClientBuffInfo item = null;
            for (int i = this.m_roleBuffList.Count - 1; i >= 0; i--)
            {
                if (!this.m_roleBuffDic.ContainsKey(this.m_roleBuffList[i]))
                {
                    this.m_roleBuffList.RemoveAt(i);
                    continue;
                }
                item = this.m_roleBuffDic[this.m_roleBuffList[i]];
                BuffConfigData data = ConfigDataManagerCenter.getInstance().getData(0x75, item.buffid) as BuffConfigData;
                if (data.isShopInCopyType(copyType))
                {
                    this.m_copyTypeShowList.Add(item);
                }
            }
            return this.m_copyTypeShowList;
        }

        /// <summary>
        /// Same filter as getCopyShowBuffList, applied to a caller-supplied list in its own order;
        /// this controller's buff state is neither read nor changed.
        /// </summary>
        public List<ClientBuffInfo> getOtherCopyShowBuffList(int copyType, List<ClientBuffInfo> buffList)
        {
            if (this.m_otherCopyTypeShowList == null)
            {
                this.m_otherCopyTypeShowList = new List<ClientBuffInfo>();
            }
            else
            {
                this.m_otherCopyTypeShowList.Clear();
            }
            ClientBuffInfo item = null;
            int count = buffList.Count;
            for (int i = 0; i < count; i++)
            {
                item = buffList[i];
                BuffConfigData data = ConfigDataManagerCenter.getInstance().getData(0x75, item.buffid) as BuffConfigData;
                if (data.isShopInCopyType(copyType))
                {
                    this.m_otherCopyTypeShowList.Add(item);
                }
            }
            return this.m_otherCopyTypeShowList;
        }

        /// <summary>
        /// Returns null for an unknown id, so callers can test presence and fetch in one call.
        /// </summary>
        public ClientBuffInfo getBuff(int buffID)
        {
            if (!this.m_roleBuffDic.ContainsKey(buffID))
            {
                return null;
            }
            return this.m_roleBuffDic[buffID];
        }

        /// <summary>
        /// Only the dictionary entry is removed before ROLE_BUFF_DELETE_NOTI is sent; an unknown id
        /// returns with no notification.
        /// </summary>
        public void removeBuff(int buffID)
        {
            if (!this.m_roleBuffDic.ContainsKey(buffID))
            {
                return;
            }
            this.m_roleBuffDic.Remove(buffID);
            CyviDor.ApplicationFacade.getInstance().SendNotification("ROLE_BUFF_DELETE_NOTI", buffID);
        }

        /// <summary>
        /// Scans forward in insertion order and reports whether any present buff has the given
        /// function type. Stale ids are removed in place, and i and count are stepped back so the
        /// element that slides into slot i is not skipped.
        /// </summary>
        public bool existEquipBuffByType(kBuffFuncType bufType)
        {
            ClientBuffInfo info = null;
            BuffConfigData data = null;
            int count = this.m_roleBuffList.Count;
            for (int i = 0; i < count; i++)
            {
                info = null;
                if (!this.m_roleBuffDic.TryGetValue(this.m_roleBuffList[i], out info))
                {
                    this.m_roleBuffList.RemoveAt(i);
                    i--;
                    count--;
                    continue;
                }
                data = ConfigDataManagerCenter.getInstance().getData(0x75, info.buffid) as BuffConfigData;
                if ((data != null) && (data.getFunType() == ((int) bufType)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like existEquipBuffByType, but returns getAddParamValue of the first matching buff in
        /// insertion order, or 0 when nothing matches or the list is empty.
        /// </summary>
        public int geEquiptBuffValueByType(kBuffFuncType bufType)
        {
            ClientBuffInfo info = null;
            BuffConfigData data = null;
            int count = this.m_roleBuffList.Count;
            for (int i = 0; i < count; i++)
            {
                info = null;
                if (!this.m_roleBuffDic.TryGetValue(this.m_roleBuffList[i], out info))
                {
                    this.m_roleBuffList.RemoveAt(i);
                    i--;
                    count--;
                    continue;
                }
                data = ConfigDataManagerCenter.getInstance().getData(0x75, info.buffid) as BuffConfigData;
                if ((data != null) && (data.getFunType() == ((int) bufType)))
                {
                    return data.getAddParamValue();
                }
            }
            return 0;
        }

        /// <summary>
        /// Scans backwards, so when several buffs share the function type the most recently added
        /// one is returned.
        /// </summary>
        public ClientBuffInfo getBuffBy(kBuffFuncType bufType)
        {
            ClientBuffInfo info = null;
            BuffConfigData data = null;
            for (int i = this.m_roleBuffList.Count - 1; i >= 0; i--)
            {
                if (!this.m_roleBuffDic.ContainsKey(this.m_roleBuffList[i]))
                {
                    this.m_roleBuffList.RemoveAt(i);
                    continue;
                }
                info = this.m_roleBuffDic[this.m_roleBuffList[i]];
                data = ConfigDataManagerCenter.getInstance().getData(0x75, info.buffid) as BuffConfigData;
                if ((data != null) && (data.getFunType() == ((int) bufType)))
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Among buffs with the function type, newest first, returns the value of the first one
        /// whose add-param key equals attr. A buff of the right type with another key is passed
        /// over and the scan continues; no match gives 0.
        /// </summary>
        public int getBuffVOValueByType(kBuffFuncType bufType, kPKAttr attr)
        {
            ClientBuffInfo info = null;
            BuffConfigData data = null;
            for (int i = this.m_roleBuffList.Count - 1; i >= 0; i--)
            {
                if (!this.m_roleBuffDic.ContainsKey(this.m_roleBuffList[i]))
                {
                    this.m_roleBuffList.RemoveAt(i);
                    continue;
                }
                info = this.m_roleBuffDic[this.m_roleBuffList[i]];
                data = ConfigDataManagerCenter.getInstance().getData(0x75, info.buffid) as BuffConfigData;
                if ((data != null) && (data.getFunType() == ((int) bufType)))
                {
                    KeyValueVO addParamVO = data.getAddParamVO();
                    if (addParamVO.m_key == ((int) attr))
                    {
                        return addParamVO.m_value;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Keeps the buff timer running exactly when some listed buff still has cdendtime above 0.
        /// Stale ids are skipped here rather than pruned, and the timer is toggled only when its
        /// state must change.
        /// </summary>
        private void judgeBuffHasLeftTime()
        {
            bool hasLeftTime = false;
            ClientBuffInfo info = null;
            int count = this.m_roleBuffList.Count;
            for (int i = 0; i < count; i++)
            {
                if (!this.m_roleBuffDic.ContainsKey(this.m_roleBuffList[i]))
                {
                    continue;
                }
                info = this.m_roleBuffDic[this.m_roleBuffList[i]];
                if (info.cdendtime > 0)
                {
                    hasLeftTime = true;
                    break;
                }
            }
            if (hasLeftTime && !this.m_buffTimer.isStart())
            {
                this.m_buffTimer.Start();
            }
            else if (!hasLeftTime && this.m_buffTimer.isStart())
            {
                this.m_buffTimer.Stop();
            }
        }

        /// <summary>
        /// Empties the revive slot, so getReviveBuff returns 0 for every key.
        /// </summary>
        public void resetReviveBuff()
        {
            this.m_reviveBuffInfo.key = 0;
            this.m_reviveBuffInfo.value = 0;
        }

        public void setReviveBuff(int key, int value)
        {
            this.m_reviveBuffInfo.key = key;
            this.m_reviveBuffInfo.value = value;
        }

        /// <summary>
        /// Returns the stored value only for a matching positive key. After setReviveBuff(5, 30),
        /// key 5 gives 30 and key 6 gives 0. After setReviveBuff(0, 30), every key gives 0.
        /// </summary>
        public int getReviveBuff(int key)
        {
            if ((this.m_reviveBuffInfo.key > 0) && (this.m_reviveBuffInfo.key == key))
            {
                return this.m_reviveBuffInfo.value;
            }
            return 0;
        }

        /// <summary>
        /// Each pair overwrites the stored time for its magic id; ids not in the list keep their
        /// previous value.
        /// </summary>
        public void addMagicUseTimeList(List<AttrKeyValue> list)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                this.m_magicTimeDic[list[i].key] = list[i].value;
            }
        }

        /// <summary>
        /// An id never passed to addMagicUseTimeList, or dropped by clearMagicUseTimes, reads as 0.
        /// </summary>
        public int getMagicUseTime(int magicID)
        {
            if (this.m_magicTimeDic.ContainsKey(magicID))
            {
                return this.m_magicTimeDic[magicID];
            }
            return 0;
        }

        public void clearMagicUseTimes()
        {
            this.m_magicTimeDic.Clear();
        }

        /// <summary>
        /// Only one magic can be marked at a time; setCurUsedMagic replaces the earlier mark.
        /// </summary>
        public bool isMagicCurUsed(int magicID)
        {
            if (this.m_curUsedMagicID == magicID)
            {
                return true;
            }
            return false;
        }

        public void setCurUsedMagic(int magicID)
        {
            this.m_curUsedMagicID = magicID;
        }

        public void addOpenID(int sysid)
        {
            this.m_openDic[sysid] = true;
        }

        public void removeOpenID(int sysid)
        {
            this.m_openDic.Remove(sysid);
        }

        public bool isSysOpen(kSysID sysId)
        {
            return this.isSysOpen((int) sysId);
        }

        /// <summary>
        /// The order of checks matters. 0xb0 is reported closed even if it was added to m_openDic,
        /// and id 0 is open without any entry. Any other id is open only between addOpenID and
        /// removeOpenID.
        /// </summary>
        public bool isSysOpen(int sysid)
        {
            if (sysid == 0xb0)
            {
                return false;
            }
            if (sysid == 0)
            {
                return true;
            }
            if (this.m_openDic.ContainsKey(sysid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs only once the player has progressed: experience above 0, level above 1, or guide 1
        /// complete. For each unlocked system whose config (0x58) has a non-zero show condition and
        /// whose show-value guide is not complete, that guide id is recorded on the role data
        /// through setUsedGuideID.
        /// </summary>
        public void fixedSysCanShowCondition()
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            if (((roleData.getCurExp() > 0L) || (roleData.getLevel() > 1)) || ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(1))
            {
                foreach (int sysId in this.m_openDic.Keys)
                {
                    OpenSysConfigData data = ConfigDataManagerCenter.getInstance().getData(0x58, sysId) as OpenSysConfigData;
                    if (((data != null) && (data.getShowCondition() != 0)) && !ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(data.getShowValue()))
                    {
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().setUsedGuideID(data.getShowValue());
                    }
                }
            }
        }

        /// <summary>
        /// A system is hidden only when its config has show condition 1 and the guide named in its
        /// show value is not complete. A missing config, or any other condition value, lets it
        /// show.
        /// </summary>
        public bool isSysCanShow(int sysId)
        {
            OpenSysConfigData data = ConfigDataManagerCenter.getInstance().getData(0x58, sysId) as OpenSysConfigData;
            if (((data != null) && (data.getShowCondition() > 0)) && (data.getShowCondition() == 1))
            {
                return ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(data.getShowValue());
            }
            return true;
        }

        /// <summary>
        /// Reads accdays from the message stored by addTotleAwardInfo; the field starts null, so
        /// calling this first throws a NullReferenceException.
        /// </summary>
        public int getLoginDay()
        {
            return this.m_totleAward.accdays;
        }

        public void addTotleAwardInfo(MessageAccLoginGiftNoti msg)
        {
            this.m_totleAward = msg;
        }

        public int getTotleAwardState(int totleDay)
        {
            return 1;
        }

        /// <summary>
        /// False both when the list is null and when it is empty.
        /// </summary>
        public bool hasChar()
        {
            if (this.m_RoleList != null)
            {
                return (this.m_RoleList.Count > 0);
            }
            return false;
        }

        public List<CharInfo> getCharList()
        {
            return this.m_RoleList;
        }

        public void addOneCharInfo(CharInfo info)
        {
            this.m_RoleList.Add(info);
        }

        /// <summary>
        /// Removes only the first character with the id. The break is required, because removing
        /// from a List inside its own foreach makes the next iteration throw
        /// InvalidOperationException.
        /// </summary>
        public void removeOneCharInfo(int charid)
        {
            foreach (CharInfo info in this.m_RoleList)
            {
                if (info.char_id == charid)
                {
                    this.m_RoleList.Remove(info);
                    break;
                }
            }
        }

        /// <summary>
        /// Matches on model id rather than character id, and returns the first such character or
        /// null.
        /// </summary>
        public CharInfo getOneChar(int model)
        {
            foreach (CharInfo info in this.m_RoleList)
            {
                if (model == info.modelid)
                {
                    return info;
                }
            }
            return null;
        }

        public void clearCharList()
        {
            this.m_RoleList.Clear();
        }

        public int getCharTotal()
        {
            return this.m_RoleList.Count;
        }

        /// <summary>
        /// Uses a strict greater-than, so among characters sharing the top level the earliest in
        /// the list wins. Characters at level 0 or below are never chosen, and an empty list gives
        /// null.
        /// </summary>
        public CharInfo getMaxLvChar()
        {
            CharInfo maxLvChar = null;
            int level = 0;
            foreach (CharInfo role in this.m_RoleList)
            {
                if (role.level > level)
                {
                    maxLvChar = role;
                    level = role.level;
                }
            }
            return maxLvChar;
        }

        /// <summary>
        /// True when uid equals the char_id of any character on the account.
        /// </summary>
        public bool isMyChar(int uid)
        {
            int count = this.m_RoleList.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.m_RoleList[i].char_id == uid)
                {
                    return true;
                }
            }
            return false;
        }

        public IPlayer getPlayer()
        {
            return this.m_myPlayer;
        }

        public IPlayer getSecondPlayer()
        {
            return this.m_myPlayer2;
        }

        public void setMyRoleData(RoleData roleData)
        {
            this.m_myRoleData = roleData;
        }

        /// <summary>
        /// In the editor, the second player is set up first and then the host, both from scene
        /// objects. Otherwise the host is created once from m_myRoleData. Later calls reuse that
        /// object, give it the new scene type and reinitialize it unless the scene is an island
        /// copy. Mouse click is disabled on both paths.
        /// </summary>
        public IPlayer initPlayer(int nSceneType, int nSceneMoveType)
        {
            if (GameCommonInfo.bGameEditor)
            {
                this.initSecondPlayer4Editor();
                return this.initPlayer4Editor();
            }
            if (this.m_myPlayer == null)
            {
                this.m_myPlayer = ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerWithData(this.m_myRoleData, nSceneType, nSceneMoveType, 1);
                this.m_myPlayer.setEnableMouseClick(false);
                // Follow requests made while the host did not exist were queued by addTaskFollows.
                // Replaying them now that m_myPlayer is set reaches the player directly, and the
                // queue is then emptied.
                if ((this.m_cachedFollowNPCs != null) && (this.m_cachedFollowNPCs.Count > 0))
                {
                    int count = this.m_cachedFollowNPCs.Count;
                    for (int i = 0; i < count; i++)
                    {
                        this.addTaskFollows(this.m_cachedFollowNPCs[i]);
                    }
                    this.m_cachedFollowNPCs.Clear();
                }
            }
            else
            {
                this.m_myPlayer.setSceneType(nSceneType);
                if (nSceneType != BaseCopyConfigData.TYPE_COPY_ISLAND)
                {
                    this.m_myPlayer.reInitialize();
                }
                this.m_myPlayer.setEnableMouseClick(false);
            }
            return this.m_myPlayer;
        }

        /// <summary>
        /// Creates a pet as the second player only in a copy of sub type 4 and only when none
        /// exists yet. Every other case, including an already existing second player, returns null.
        /// </summary>
        public IPlayer initSecondPlayer(int nSceneType, int nCopySubType, int nSceneMoveType)
        {
            if (GameCommonInfo.bGameEditor)
            {
                return this.initSecondPlayer4Editor();
            }
            if (((nSceneType == BaseCopyConfigData.TYPE_COPY) && (nCopySubType == 4)) && (this.m_myPlayer2 == null))
            {
                int key = this.m_myRoleData.petid;
                // Pet ids of 1 or less count as no pet and leave the default config 700. Example:
                // petid 1 gives key 0 and config 700. Petid 12 with a matching pet config gives
                // that config's getConfigId; without a matching config it stays 700.
                key = (key <= 1) ? 0 : key;
                int configId = 700;
                if (key > 0)
                {
                    PetConfigData data = ConfigDataManagerCenter.getInstance().getData(0x59, key) as PetConfigData;
                    if (data != null)
                    {
                        configId = data.getConfigId();
                    }
                }
                // The pet gets the negated unique id of the role, and activeSecondPlayer then
                // wires it to the second key listener and the camera.
                this.m_myPlayer2 = ApplicationControllerCenter.getInstance().playerApplicationController().createPet(-this.m_myRoleData.uniqueID, configId, 1, 1, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET);
                this.activeSecondPlayer(this.m_myPlayer2);
                return this.m_myPlayer2;
            }
            return null;
        }

        /// <summary>
        /// Editor path that finds the host object by tag and wraps it once, returning null when no
        /// tagged object exists. MY_UID comes from the object's RoleSpriteConfig, and the player's
        /// own role data is adopted if none was set. Growth attributes from the config's energy
        /// level and grow id are applied as PK attributes.
        /// </summary>
        public IPlayer initPlayer4Editor()
        {
            if (this.m_myPlayer == null)
            {
                GameObject playerObject = GameObject.FindGameObjectWithTag(GameCommonInfo.GAME_TAG_DEFINE_HostPlayer);
                if (null == playerObject)
                {
                    return null;
                }
                global::RoleSpriteConfig data = playerObject.GetComponent<global::RoleSpriteConfig>();
                GameCommonInfo.MY_UID = data.uniqueID;
                this.m_myPlayer = ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerCommonWithGameobject(playerObject, RoleData.RoleType.TYPE_PLAYER, 2, 0, 1, -1);
                this.m_myPlayer.setEnableMouseClick(false);
                if ((this.m_myRoleData == null) && (this.m_myPlayer != null))
                {
                    this.m_myRoleData = this.m_myPlayer.getRoleData();
                }
                this.m_myRoleData.setCurrentScene(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene());
                Dictionary<int, int> growAttriListByEnergyLevel = RoleUtility.getGrowAttriListByEnergyLevel(data.energyLevel, data.growID);
                this.m_myPlayer.getRoleData().setPkAttriByDict(growAttriListByEnergyLevel);
            }
            return this.m_myPlayer;
        }

        /// <summary>
        /// Editor path for the second player; when no object carries the second-player tag, the
        /// field stays null and null is returned.
        /// </summary>
        public IPlayer initSecondPlayer4Editor()
        {
            if (this.m_myPlayer2 == null)
            {
                GameObject playerObject = GameObject.FindGameObjectWithTag(GameCommonInfo.GAME_TAG_DEFINE_SecondPlayer);
                if (null != playerObject)
                {
                    global::RoleSpriteConfig data = playerObject.GetComponent<global::RoleSpriteConfig>();
                    this.m_myPlayer2 = ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerCommonWithGameobject(playerObject, RoleData.RoleType.TYPE_PLAYER, 2, 0, 1, -1);
                    this.m_myPlayer2.setEnableMouseClick(false);
                }
            }
            return this.m_myPlayer2;
        }

        /// <summary>
        /// Makes player the second player. Its fighter becomes the virtual key listener at index 1,
        /// the sub control panel is activated, and the first available camera tracks it as its
        /// second target. Its key control is then set to match the host's. m_myPlayer must be set,
        /// since its fighter is read; a null player does nothing.
        /// </summary>
        public void activeSecondPlayer(IPlayer player)
        {
            if (player != null)
            {
                this.m_myPlayer2 = player;
                IVirtualKeyEventListener listener = this.m_myPlayer2.getFighter() as IVirtualKeyEventListener;
                listener.setKeyIndex(1);
                ApplicationControllerCenter.getInstance().virtualKeyApplicationController().setSecondVirtualKeyEventListener(listener);
                CyviDor.ApplicationFacade.getInstance().SendNotification("ACTIVE_SUB_CONTROLPANEL");
                HostCameraBase firstAvailableCamera = TriggerCamera.instance.getFirstAvailableCamera();
                if (firstAvailableCamera != null)
                {
                    firstAvailableCamera.secondTarget = this.m_myPlayer2.getVisualObject();
                    firstAvailableCamera.secondTargetHeight = this.m_myPlayer2.getPlayerHeight();
                }
                if (this.m_myPlayer.getFighter().isEnableKeyControl())
                {
                    this.m_myPlayer2.getFighter().enableKeyControl(false);
                }
                else
                {
                    this.m_myPlayer2.getFighter().disableKeyControl(false);
                }
            }
        }

        /// <summary>
        /// Detaches the second player: clears its key listener, hides the sub panel, clears the
        /// camera targets and disables its key control. The player is returned, not destroyed, so
        /// the caller decides what becomes of it; the result is null when there was none.
        /// </summary>
        public IPlayer deactiveSecondPlayer()
        {
            if (this.m_myPlayer2 != null)
            {
                ApplicationControllerCenter.getInstance().virtualKeyApplicationController().setSecondVirtualKeyEventListener(null);
                CyviDor.ApplicationFacade.getInstance().SendNotification("DEACTIVE_SUB_CONTROLPANEL");
                IPlayer player = this.m_myPlayer2;
                this.m_myPlayer2 = null;
                HostCameraBase firstAvailableCamera = TriggerCamera.instance.getFirstAvailableCamera();
                if (firstAvailableCamera != null)
                {
                    firstAvailableCamera.secondTarget = null;
                    firstAvailableCamera.secondTargetHeight = 0f;
                }
                player.getFighter().disableKeyControl(false);
                return player;
            }
            return null;
        }

        public RoleData getRoleData()
        {
            return this.m_myRoleData;
        }

        public int getMyCareer()
        {
            if (this.m_myRoleData != null)
            {
                return this.m_myRoleData.getCareer();
            }
            return 0;
        }

        public bool isEnableKeyControl()
        {
            if (this.m_myPlayer != null)
            {
                return this.m_myPlayer.getFighter().isEnableKeyControl();
            }
            return false;
        }

        /// <summary>
        /// Enables keys on the host and the second player; ENABLE_CONTROLPANEL goes out only when
        /// the host exists. This bypasses the lock lists kept by tryEnableOrDisablePlayerControl.
        /// </summary>
        public void enableKeyControl()
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.getFighter().enableKeyControl(false);
                CyviDor.ApplicationFacade.getInstance().SendNotification("ENABLE_CONTROLPANEL");
            }
            if (this.m_myPlayer2 != null)
            {
                this.m_myPlayer2.getFighter().enableKeyControl(false);
            }
        }

        /// <summary>
        /// Counterpart of enableKeyControl, also bypassing the lock lists; DISABLE_CONTROLPANEL is
        /// sent only when the host exists.
        /// </summary>
        public void disableKeyControl()
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.getFighter().disableKeyControl(false);
                CyviDor.ApplicationFacade.getInstance().SendNotification("DISABLE_CONTROLPANEL");
            }
            if (this.m_myPlayer2 != null)
            {
                this.m_myPlayer2.getFighter().disableKeyControl(false);
            }
        }

        /// <summary>
        /// Each existing player sends its own RESET_CONTROLPANEL, so with both present the
        /// notification goes out twice.
        /// </summary>
        public void resetKeyState()
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.getFighter().resetKeyState();
                CyviDor.ApplicationFacade.getInstance().SendNotification("RESET_CONTROLPANEL");
            }
            if (this.m_myPlayer2 != null)
            {
                this.m_myPlayer2.getFighter().resetKeyState();
                CyviDor.ApplicationFacade.getInstance().SendNotification("RESET_CONTROLPANEL");
            }
        }

        /// <summary>
        /// Acts only while in a team (team id above 0). Members with MY_UID are skipped, and
        /// members the battle controller cannot find are ignored. The disable and reset variants
        /// below follow the same rules.
        /// </summary>
        public void enableMemberKeyControl()
        {
            if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0)
            {
                List<TeamMemberInfo> myTeamMemberList = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
                IPlayer player = null;
                int count = myTeamMemberList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (myTeamMemberList[i].charid != GameCommonInfo.MY_UID)
                    {
                        player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(myTeamMemberList[i].charid);
                        if (player != null)
                        {
                            player.getFighter().enableKeyControl(false);
                        }
                    }
                }
            }
        }

        public void disableMemberKeyControl()
        {
            if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0)
            {
                List<TeamMemberInfo> myTeamMemberList = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
                IPlayer player = null;
                int count = myTeamMemberList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (myTeamMemberList[i].charid != GameCommonInfo.MY_UID)
                    {
                        player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(myTeamMemberList[i].charid);
                        if (player != null)
                        {
                            player.getFighter().disableKeyControl(false);
                        }
                    }
                }
            }
        }

        public void resetMemberKeyState()
        {
            if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0)
            {
                List<TeamMemberInfo> myTeamMemberList = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
                IPlayer player = null;
                int count = myTeamMemberList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (myTeamMemberList[i].charid != GameCommonInfo.MY_UID)
                    {
                        player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(myTeamMemberList[i].charid);
                        if (player != null)
                        {
                            player.getFighter().resetKeyState();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the cooldown and limit dictionaries, seeds the fixed cooldown entries and resets
        /// tick state with a one-second trigger. addCDInfo, initDayLimit and the limit getters need
        /// this to have run first. It returns true in every case.
        /// </summary>
        public bool doInitialize()
        {
            this.m_CDInfoDic = new Dictionary<int, ClientCDInfo>();
            this.m_dayLimitDic = new Dictionary<int, LimitInfo>();
            this.m_weekLimitDic = new Dictionary<int, LimitInfo>();
            this.initCDInfo();
            this.m_timer = false;
            this.f_CurTime = 0f;
            this.f_TriggerTime = 1f;
            return true;
        }

        /// <summary>
        /// Clears buffs, unlocks, magic times, boxes, characters and limits, and stops the buff
        /// timer. Both players are destroyed through the player controller, and the role data is
        /// dropped. m_CDInfoDic, the follow task queue, the control lock lists and the story mode
        /// flag keep their contents.
        /// </summary>
        public void doResetController()
        {
            if (this.m_magicBoxList != null)
            {
                this.m_magicBoxList.Clear();
            }
            if (this.m_onceBoxList != null)
            {
                this.m_onceBoxList.Clear();
            }
            if (this.m_RoleList != null)
            {
                this.m_RoleList.Clear();
            }
            if (this.m_openDic != null)
            {
                this.m_openDic.Clear();
            }
            if (this.m_flashBuffDic != null)
            {
                this.m_flashBuffDic.Clear();
            }
            if (this.m_magicTimeDic != null)
            {
                this.m_magicTimeDic.Clear();
            }
            if (this.m_roleBuffDic != null)
            {
                this.m_roleBuffDic.Clear();
            }
            if (this.m_roleBuffList != null)
            {
                this.m_roleBuffList.Clear();
            }
            if (this.m_buffTimer != null)
            {
                this.m_buffTimer.Stop();
            }
            if (this.m_dayLimitDic != null)
            {
                this.m_dayLimitDic.Clear();
            }
            if (this.m_weekLimitDic != null)
            {
                this.m_weekLimitDic.Clear();
            }
            if (this.m_myPlayer != null)
            {
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(this.m_myPlayer, false);
                this.m_myPlayer = null;
            }
            if (this.m_myPlayer2 != null)
            {
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(this.m_myPlayer2, false);
                this.m_myPlayer2 = null;
            }
            this.m_myRoleData = null;
            // A new KeyValuePair empties the revive slot, with the same effect as resetReviveBuff.
            this.m_reviveBuffInfo = new KeyValuePair();
        }

        /// <summary>
        /// Recomputes every day and week entry by calling its init method with its current type and
        /// done count, keeping the same LimitInfo objects. DAY_LIMIT_NOTI is then sent once.
        /// </summary>
        public void refreshDayLimit()
        {
            foreach (int dayType in this.m_dayLimitDic.Keys)
            {
                LimitInfo info = this.m_dayLimitDic[dayType];
                info.initData(info.type, info.doneCount);
            }
            foreach (int weekType in this.m_weekLimitDic.Keys)
            {
                LimitInfo weekInfo = this.m_weekLimitDic[weekType];
                weekInfo.initWeekData(weekInfo.type, weekInfo.doneCount);
            }
            CyviDor.ApplicationFacade.getInstance().SendNotification("DAY_LIMIT_NOTI");
        }

        /// <summary>
        /// Rebuilds the tables with day types 1 to 150 and week types 1 to 10, each with a done
        /// count of 0. Objects handed out by earlier calls are no longer in the tables afterwards.
        /// </summary>
        public void initDayLimit()
        {
            this.m_dayLimitDic.Clear();
            this.m_weekLimitDic.Clear();
            int dayTypeCount = 150;
            for (int i = 1; i <= dayTypeCount; i++)
            {
                LimitInfo info = new LimitInfo(i);
                info.limit_type = LimitInfo.DAY;
                info.initData(info.type, 0);
                this.m_dayLimitDic[info.type] = info;
            }
            int weekTypeCount = 10;
            for (int j = 1; j <= weekTypeCount; j++)
            {
                LimitInfo weekInfo = new LimitInfo(j);
                weekInfo.limit_type = LimitInfo.WEEK;
                weekInfo.initWeekData(weekInfo.type, 0);
                this.m_weekLimitDic[weekInfo.type] = weekInfo;
            }
        }

        /// <summary>
        /// Starts cooldown counting when any listed cooldown has time left and counting is off, by
        /// registering with GlobalTimer and restarting the accumulator. When no time is left it
        /// only turns the flag off and does not unregister. Only types in CD_TYPE_LIST are
        /// considered.
        /// </summary>
        public void judgeStartCDTime()
        {
            bool hasLeftTime = false;
            int length = CDTimeConfigData.CD_TYPE_LIST.Length;
            ClientCDInfo info = null;
            for (int i = 0; i < length; i++)
            {
                if (!this.m_CDInfoDic.ContainsKey(CDTimeConfigData.CD_TYPE_LIST[i]))
                {
                    continue;
                }
                info = this.m_CDInfoDic[CDTimeConfigData.CD_TYPE_LIST[i]];
                if (info.lefttime > 0)
                {
                    hasLeftTime = true;
                    break;
                }
            }
            if (hasLeftTime && !this.m_timer)
            {
                GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
                this.f_CurTime = 0f;
                this.m_timer = true;
            }
            else if (!hasLeftTime && this.m_timer)
            {
                this.f_CurTime = 0f;
                this.m_timer = false;
            }
        }

        /// <summary>
        /// GlobalTimer callback that passes the frame delta to UpdateCD and returns true.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            this.UpdateCD(param.deltaTime);
            return true;
        }

        /// <summary>
        /// Fires onTimeCount once the accumulated time exceeds the trigger, then restarts from 0,
        /// so any excess is dropped. With a 1-second trigger and 0.4-second frames the total goes
        /// 0.4, 0.8, then 1.2 and fires, and the 0.2 over the trigger is not carried into the next
        /// second.
        /// </summary>
        private void UpdateCD(float deltaTime)
        {
            this.f_CurTime += deltaTime;
            if (this.f_CurTime > this.f_TriggerTime)
            {
                this.f_CurTime = 0f;
                this.onTimeCount();
            }
        }

        /// <summary>
        /// One cooldown second. Each cooldown in CD_TYPE_LIST with time left loses one second, and
        /// CD_COUNT_DONW is sent with it. When the energy cooldown reaches 0, it is refilled from
        /// its config total before END_CD_COUNT_DONW is sent, so that notification carries the
        /// refilled time.
        /// </summary>
        protected void onTimeCount()
        {
            bool hasLeftTime = false;
            int[] cD_TYPE_LIST = CDTimeConfigData.CD_TYPE_LIST;
            ClientCDInfo info = null;
            for (int i = 0; i < cD_TYPE_LIST.Length; i++)
            {
                if (!this.m_CDInfoDic.ContainsKey(cD_TYPE_LIST[i]))
                {
                    continue;
                }
                info = this.m_CDInfoDic[cD_TYPE_LIST[i]];
                if (info.lefttime > 0)
                {
                    info.lefttime--;
                    CyviDor.ApplicationFacade.getInstance().SendNotification("CD_COUNT_DONW", info);
                    if (info.lefttime == 0)
                    {
                        if (info.cdtype == CDTimeConfigData.CD_ENERGY)
                        {
                            CDTimeConfigData data = CDMC.instance.getData(0x2c, CDTimeConfigData.CD_ENERGY) as CDTimeConfigData;
                            if (data != null)
                            {
                                info.lefttime = data.getTotleSces();
                            }
                        }
                        CyviDor.ApplicationFacade.getInstance().SendNotification("END_CD_COUNT_DONW", info);
                    }
                }
                // Checked after a possible refill, so a refilled energy cooldown still counts as
                // time left and keeps counting active.
                if (info.lefttime > 0)
                {
                    hasLeftTime = true;
                }
            }
            if (!hasLeftTime && this.m_timer)
            {
                this.m_timer = false;
                this.f_CurTime = 0f;
            }
        }

        /// <summary>
        /// Seeds nine cooldown types with 0 seconds left, so later addCDInfo calls update these
        /// same objects in place.
        /// </summary>
        public void initCDInfo()
        {
            ClientCDInfo aoyiCD = new ClientCDInfo();
            aoyiCD.cdtype = CDTimeConfigData.CD_AOYI;
            aoyiCD.lefttime = 0;
            this.m_CDInfoDic[aoyiCD.cdtype] = aoyiCD;
            ClientCDInfo chatCD = new ClientCDInfo();
            chatCD.cdtype = CDTimeConfigData.CLIENT_CHAT_CD;
            chatCD.lefttime = 0;
            this.m_CDInfoDic[chatCD.cdtype] = chatCD;
            ClientCDInfo voiceCD = new ClientCDInfo();
            voiceCD.cdtype = CDTimeConfigData.VOICE_CD;
            voiceCD.lefttime = 0;
            this.m_CDInfoDic[voiceCD.cdtype] = voiceCD;
            ClientCDInfo stoneCD = new ClientCDInfo();
            stoneCD.cdtype = CDTimeConfigData.CLIENT_STONE_CD;
            stoneCD.lefttime = 0;
            this.m_CDInfoDic[stoneCD.cdtype] = stoneCD;
            ClientCDInfo nearRefreshCD = new ClientCDInfo();
            nearRefreshCD.cdtype = CDTimeConfigData.CLIENT_NEAR_REFHRESH_CD;
            nearRefreshCD.lefttime = 0;
            this.m_CDInfoDic[nearRefreshCD.cdtype] = nearRefreshCD;
            ClientCDInfo cargoRefreshCD = new ClientCDInfo();
            cargoRefreshCD.cdtype = CDTimeConfigData.CLIENT_CARGO_APPLY_REFHRESH_CD;
            cargoRefreshCD.lefttime = 0;
            this.m_CDInfoDic[cargoRefreshCD.cdtype] = cargoRefreshCD;
            ClientCDInfo petNorCD = new ClientCDInfo();
            petNorCD.cdtype = CDTimeConfigData.PET_NOR_CD;
            petNorCD.lefttime = 0;
            this.m_CDInfoDic[petNorCD.cdtype] = petNorCD;
            ClientCDInfo petHigCD = new ClientCDInfo();
            petHigCD.cdtype = CDTimeConfigData.PET_HIG_CD;
            petHigCD.lefttime = 0;
            this.m_CDInfoDic[petHigCD.cdtype] = petHigCD;
            ClientCDInfo singleScoreCD = new ClientCDInfo();
            singleScoreCD.cdtype = CDTimeConfigData.SINGLE_SCORE_CD;
            singleScoreCD.lefttime = 0;
            this.m_CDInfoDic[singleScoreCD.cdtype] = singleScoreCD;
        }

        /// <summary>
        /// The first entry of a type is stored as given and the result is true. For a known type,
        /// the held object keeps its identity and takes the incoming total and done counts, and the
        /// result says whether either differed. Example: held 2 of 5 with incoming 3 of 5 gives
        /// true and becomes 3 of 5; sending 3 of 5 again gives false.
        /// </summary>
        public bool addWeakLimitInfo(LimitInfo kv)
        {
            if (!this.m_weekLimitDic.ContainsKey(kv.type))
            {
                this.m_weekLimitDic[kv.type] = kv;
                return true;
            }
            bool changed = false;
            LimitInfo info = this.m_weekLimitDic[kv.type];
            if (info.doneCount != kv.doneCount)
            {
                changed = true;
            }
            if (info.totleCount != kv.totleCount)
            {
                changed = true;
            }
            info.totleCount = kv.totleCount;
            info.doneCount = kv.doneCount;
            return changed;
        }

        /// <summary>
        /// Null for any type never added and never created by initDayLimit.
        /// </summary>
        public LimitInfo getWeakLimitInfo(int type)
        {
            if (!this.m_weekLimitDic.ContainsKey(type))
            {
                return null;
            }
            return this.m_weekLimitDic[type];
        }

        /// <summary>
        /// Same merge rules as addWeakLimitInfo, applied to the day table.
        /// </summary>
        public bool addDayLimitInfo(LimitInfo kv)
        {
            if (!this.m_dayLimitDic.ContainsKey(kv.type))
            {
                this.m_dayLimitDic[kv.type] = kv;
                return true;
            }
            bool changed = false;
            LimitInfo info = this.m_dayLimitDic[kv.type];
            if (info.doneCount != kv.doneCount)
            {
                changed = true;
            }
            if (info.totleCount != kv.totleCount)
            {
                changed = true;
            }
            info.totleCount = kv.totleCount;
            info.doneCount = kv.doneCount;
            return changed;
        }

        public LimitInfo getDayLimitInfo(int type)
        {
            if (!this.m_dayLimitDic.ContainsKey(type))
            {
                return null;
            }
            return this.m_dayLimitDic[type];
        }

        /// <summary>
        /// Inserts a new cooldown or copies endtime and lefttime into the held one, then rechecks
        /// whether counting must start. A type outside CD_TYPE_LIST is stored but never counted
        /// down.
        /// </summary>
        public void addCDInfo(ClientCDInfo info)
        {
            if (!this.m_CDInfoDic.ContainsKey(info.cdtype))
            {
                this.m_CDInfoDic[info.cdtype] = info;
            }
            else
            {
                ClientCDInfo heldInfo = this.m_CDInfoDic[info.cdtype];
                heldInfo.endtime = info.endtime;
                heldInfo.lefttime = info.lefttime;
            }
            this.judgeStartCDTime();
        }

        public ClientCDInfo getCDInfo(int type)
        {
            if (this.m_CDInfoDic.ContainsKey(type))
            {
                return this.m_CDInfoDic[type];
            }
            return null;
        }

        public List<int> getOnceBoxList()
        {
            return this.m_onceBoxList;
        }

        /// <summary>
        /// Replaces the list contents with a copy of boxList, so later changes to the argument do
        /// not reach the stored list.
        /// </summary>
        public void addOnceBoxList(List<int> boxList)
        {
            this.m_onceBoxList.Clear();
            this.m_onceBoxList.AddRange(boxList);
        }

        /// <summary>
        /// True while the id is still in the list last set by addOnceBoxList.
        /// </summary>
        public bool isOnceNotOpen(int boxid)
        {
            if (this.m_onceBoxList.Contains(boxid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes one occurrence; a duplicated id needs one call per copy.
        /// </summary>
        public void removOnceBox(int boxid)
        {
            if (this.m_onceBoxList.Contains(boxid))
            {
                this.m_onceBoxList.Remove(boxid);
            }
        }

        public List<int> getMagicBoxList()
        {
            return this.m_magicBoxList;
        }

        /// <summary>
        /// Same replace-by-copy rule as addOnceBoxList.
        /// </summary>
        public void addMagicBoxList(List<int> boxList)
        {
            this.m_magicBoxList.Clear();
            this.m_magicBoxList.AddRange(boxList);
        }

        public bool isBoxNotOpen(int boxid)
        {
            if (this.m_magicBoxList.Contains(boxid))
            {
                return true;
            }
            return false;
        }

        public void removMagicBox(int boxid)
        {
            if (this.m_magicBoxList.Contains(boxid))
            {
                this.m_magicBoxList.Remove(boxid);
            }
        }

        /// <summary>
        /// Plain flag, read and written only by this pair of methods and not touched by the reset.
        /// </summary>
        public bool isShowMagicBoxInMap()
        {
            return this.m_bShowMagicBoxInMap;
        }

        public void setShowMagicBoxInMap(bool isShow)
        {
            this.m_bShowMagicBoxInMap = isShow;
        }

        /// <summary>
        /// Drops the cached suit and real model ids so getRealModelIDByScene picks the model
        /// afresh, then rebuilds the host model and sends the change with the current suit as a
        /// parameter.
        /// </summary>
        public void changeModel()
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.getRoleData().clearSuitModel();
                this.m_myPlayer.getRoleData().clearRealModelID();
                this.m_myPlayer.ChangeModel(this.m_myPlayer.getRoleData().getRealModelIDByScene(), true);
                this.syncMyChangeData(14, 1, this.m_myRoleData.getExistSuit(), 0, 0);
            }
        }

        public void changeWeapon(int weaponId)
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.changeWeapon(weaponId, true);
                this.syncMyChangeData(0x17, weaponId, 0, 0, 0);
            }
        }

        /// <summary>
        /// The new pet is taken when the current pet id is 100 or below, or the new id is 100 or
        /// above. Example: current 150 with new 50 is ignored, current 50 with new 60 applies, and
        /// current 150 with new 120 applies. No change message is synced here.
        /// </summary>
        public void changePet(int newPet)
        {
            if (this.m_myRoleData != null)
            {
                int petid = this.m_myRoleData.petid;
                if ((petid <= 100) || (newPet >= 100))
                {
                    this.m_myRoleData.petid = newPet;
                    if (this.m_myPlayer != null)
                    {
                        this.m_myPlayer.changeFollow();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the follow pet on the host and syncs its base id; nothing happens unless both
        /// role data and the host exist.
        /// </summary>
        public void changeFollowPet()
        {
            if (this.m_myRoleData != null)
            {
                if (this.m_myPlayer != null)
                {
                    this.m_myPlayer.updateFollowPet();
                    this.syncMyChangeData(0x16, this.m_myRoleData.getFollowPetBaseID(), 0, 0, 0);
                }
            }
        }

        public void changeFollowLingShou()
        {
            if (this.m_myRoleData != null)
            {
                if (this.m_myPlayer != null)
                {
                    this.m_myPlayer.updateFollowLingShou();
                    this.syncMyChangeData(0x19, this.m_myRoleData.getFollowLingShouBaseID(), 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// For types 2, 3 and 4, only that carrier's cached model is cleared. The player is rebuilt
        /// and the change synced only when it is in the sea scene with the matching move mode,
        /// where car mode is compared with the literal 1. Any other type clears all carrier models
        /// and rebuilds whichever one the current move mode uses. Outside the sea scene only role
        /// data changes.
        /// </summary>
        public void changeCarrier(int avatarType)
        {
            if (this.m_myRoleData != null)
            {
                if (avatarType == 2)
                {
                    this.m_myRoleData.clearBoatModel();
                    if (((this.m_myPlayer != null) && (this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_SEA)) && (this.m_myPlayer.getPlayerSceneMoveType() == SceneConfigData.MOVE_MODE_BOAT))
                    {
                        this.m_myPlayer.changeBoat(-1);
                        this.syncMyChangeData(14, 2, this.m_myRoleData.getExistBoat(), 0, 0);
                    }
                }
                else if (avatarType == 3)
                {
                    this.m_myRoleData.clearCarModel();
                    if (((this.m_myPlayer != null) && (this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_SEA)) && (this.m_myPlayer.getPlayerSceneMoveType() == 1))
                    {
                        this.m_myPlayer.changeCar();
                        this.syncMyChangeData(14, 3, this.m_myRoleData.getExistCar(), 0, 0);
                    }
                }
                else if (avatarType == 4)
                {
                    this.m_myRoleData.clearAirshipModel();
                    if (((this.m_myPlayer != null) && (this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_SEA)) && (this.m_myPlayer.getPlayerSceneMoveType() == SceneConfigData.MOVE_MODE_AIRBOAT))
                    {
                        this.m_myPlayer.changeAirship();
                        this.syncMyChangeData(14, 4, this.m_myRoleData.getExistAirship(), 0, 0);
                    }
                }
                else
                {
                    this.m_myRoleData.clearCarrierModels();
                    if ((this.m_myPlayer != null) && (this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_SEA))
                    {
                        if (this.m_myPlayer.getPlayerSceneMoveType() == SceneConfigData.MOVE_MODE_BOAT)
                        {
                            this.m_myPlayer.changeBoat(-1);
                            this.syncMyChangeData(14, 2, this.m_myRoleData.getExistBoat(), 0, 0);
                        }
                        else if (this.m_myPlayer.getPlayerSceneMoveType() == 1)
                        {
                            this.m_myPlayer.changeCar();
                            this.syncMyChangeData(14, 3, this.m_myRoleData.getExistCar(), 0, 0);
                        }
                        else if (this.m_myPlayer.getPlayerSceneMoveType() == SceneConfigData.MOVE_MODE_AIRBOAT)
                        {
                            this.m_myPlayer.changeAirship();
                            this.syncMyChangeData(14, 4, this.m_myRoleData.getExistAirship(), 0, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the avatar type to a behavior type, clears that behavior on the role data and
        /// rebuilds the host's config. The synced avatar type is mapped back from the behavior
        /// type, so it is the value the config maps to rather than the raw argument.
        /// </summary>
        public void changeBehavior(int avatarType)
        {
            if (this.m_myRoleData != null)
            {
                int behaviorTypeByAvatar = BehaviorConfigData.getBehaviorTypeByAvatar(avatarType);
                this.m_myRoleData.clearBehavior(behaviorTypeByAvatar);
                if (this.m_myPlayer != null)
                {
                    this.m_myPlayer.changeBehaviorConfig(behaviorTypeByAvatar);
                    this.syncMyChangeData(14, BehaviorConfigData.getAvatarTypeByBehavior(behaviorTypeByAvatar), this.m_myRoleData.getExistBehavior(behaviorTypeByAvatar), 0, 0);
                }
            }
        }

        /// <summary>
        /// The head title is refreshed from the player's own data; the sync carries 1 for equip or
        /// 0 for unequip, plus the title id.
        /// </summary>
        public void changeTitle(int titleID, bool equipOrNot)
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.updateHeadTitleInfo();
                int equipValue = equipOrNot ? 1 : 0;
                this.syncMyChangeData(0x15, equipValue, titleID, 0, 0);
            }
        }

        /// <summary>
        /// Sends an EntityMove only in city, sea or gang scenes; elsewhere the change stays local.
        /// m_myPlayer must be non-null, which every caller checks. Zero params are not assigned, so
        /// those fields keep EntityMove's initial values, and a real 0 cannot be told apart from an
        /// absent one.
        /// </summary>
        protected void syncMyChangeData(int movementType, int keycode, int param1 = 0, int param2 = 0, int param3 = 0)
        {
            if (((this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_CITY) || (this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_SEA)) || (this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_GANG))
            {
                EntityMove move = new EntityMove();
                move.entity_id = GameCommonInfo.MY_UID;
                move.move_type = movementType;
                move.random = 0;
                move.keycode = keycode;
                if (param1 != 0)
                {
                    move.param1 = param1;
                }
                if (param2 != 0)
                {
                    move.param2 = param2;
                }
                if (param3 != 0)
                {
                    move.param3 = param3;
                }
                move.framecount = GlobalTimer.frameCount;
                CyviDor.ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", move);
            }
        }

        public void setPositionDirectly(Vector3 position)
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.setPosition3Directly(position, 0, true);
            }
        }

        /// <summary>
        /// Keeps the current height and replaces only x and z.
        /// </summary>
        public void setPositionDirectly(float vx, float vz)
        {
            if (this.m_myPlayer != null)
            {
                Vector3 position = this.m_myPlayer.getPosition3();
                position.x = vx;
                position.z = vz;
                this.m_myPlayer.setPosition3Directly(position, 0, true);
            }
        }

        public Vector3 getPosition()
        {
            if (this.m_myPlayer != null)
            {
                return this.m_myPlayer.getPosition3();
            }
            return Vector3.zero;
        }

        public void turnRealDirectionByRotation(Vector3 rotation)
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.turnRealDirectionByRotation(rotation);
            }
        }

        public void turnRealDirection(Vector3 direction)
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.turnRealDirection(direction);
            }
        }

        public int getMyZoneId()
        {
            if (this.m_myRoleData != null)
            {
                return this.m_myRoleData.getZoneId();
            }
            return 0;
        }

        /// <summary>
        /// Forwards to the host with false as the final argument; does nothing without a host.
        /// </summary>
        public void gotoPosition(Vector3 pos, List<Vector3> path = null, int directions = 2, string behavior = "walk", IPlayerMoveEventListener listener = null, bool isPathMove = false)
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.gotoPosition(pos, path, directions, behavior, listener, isPathMove, false);
            }
        }

        public void stopMove()
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.getFighter().stopMove();
            }
        }

        /// <summary>
        /// Restores control only when no caller still holds a lock. The panel is shown only when no
        /// caller still wants it hidden and the window controller allows it.
        /// </summary>
        public void tryEnablePlayerControl()
        {
            if (this.m_keyControlUsers.Count <= 0)
            {
                this.enableKeyControl();
            }
            if ((this.m_keyHideUIUsers.Count <= 0) && ApplicationControllerCenter.getInstance().windowApplicationController().isControlCanShow())
            {
                CyviDor.ApplicationFacade.getInstance().SendNotification("SHOW_CONTROLPANEL");
            }
        }

        /// <summary>
        /// Reference-counts control locks per user object; with justLock the lists are bypassed and
        /// keys toggle at once. A disable adds the user once, disables keys and, with hideUI, hides
        /// the panel; a repeated disable by the same user does nothing. An enable from a user not
        /// holding a lock does nothing. Example: A and B disable, A enables and keys stay off, then
        /// B enables and keys come back.
        /// </summary>
        public void tryEnableOrDisablePlayerControl(object user, bool enable, bool justLock = false, bool hideUI = true, bool deactiveCurrentState = false)
        {
            if (justLock)
            {
                if (enable)
                {
                    this.enableKeyControl();
                }
                else
                {
                    this.disableKeyControl();
                    if (deactiveCurrentState && (this.m_myPlayer != null))
                    {
                        this.m_myPlayer.getFighter().deactiveCurrentState();
                    }
                }
            }
            else if (enable)
            {
                if (this.m_keyControlUsers.Contains(user))
                {
                    this.m_keyControlUsers.Remove(user);
                    if (this.m_keyControlUsers.Count <= 0)
                    {
                        this.enableKeyControl();
                    }
                    // The hide entry is released only if hideUI is true on enable as well, so a
                    // user that disabled with hideUI and enables without it leaves the panel
                    // hidden.
                    if (hideUI && this.m_keyHideUIUsers.Contains(user))
                    {
                        this.m_keyHideUIUsers.Remove(user);
                        if (this.m_keyHideUIUsers.Count <= 0)
                        {
                            CyviDor.ApplicationFacade.getInstance().SendNotification("SHOW_CONTROLPANEL");
                        }
                    }
                }
            }
            else if (!this.m_keyControlUsers.Contains(user))
            {
                this.m_keyControlUsers.Add(user);
                this.disableKeyControl();
                if (deactiveCurrentState && (this.m_myPlayer != null))
                {
                    this.m_myPlayer.getFighter().deactiveCurrentState();
                }
                if (hideUI && !this.m_keyHideUIUsers.Contains(user))
                {
                    this.m_keyHideUIUsers.Add(user);
                    CyviDor.ApplicationFacade.getInstance().SendNotification("HIDE_CONTROLPANEL");
                }
            }
        }

        /// <summary>
        /// Forgets all holders without changing the current key or panel state.
        /// </summary>
        public void resetPlayerControlUsers()
        {
            this.m_keyControlUsers.Clear();
            this.m_keyHideUIUsers.Clear();
        }

        /// <summary>
        /// Refills HP and MP to their maximum and sets SP to 0.
        /// </summary>
        public void resetMyPlayerProperties()
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.getRoleData().setCurrentHP(this.m_myPlayer.getRoleData().getHP());
                this.m_myPlayer.getRoleData().setCurrentMP(this.m_myPlayer.getRoleData().getMP());
                this.m_myPlayer.getRoleData().setCurrentSP(0f);
            }
        }

        /// <summary>
        /// Falls back to the literal "me" when no host exists.
        /// </summary>
        public string getMyName()
        {
            if (this.m_myPlayer != null)
            {
                return this.m_myPlayer.getRoleData().getName();
            }
            return "me";
        }

        public int getMyLandingId()
        {
            if (this.m_myPlayer != null)
            {
                return this.m_myPlayer.getLandingId();
            }
            return 0;
        }

        public int getMyLandingIndex()
        {
            if (this.m_myPlayer != null)
            {
                return this.m_myPlayer.getLandingIndex();
            }
            return 0;
        }

        public void setMyLandingId(int id, int index = -1)
        {
            if (this.m_myPlayer != null)
            {
                this.m_myPlayer.setLandingId(id, index);
            }
        }

        /// <summary>
        /// Skipped inside a copy, and does nothing without a host; hideMyFollows follows the same
        /// rules.
        /// </summary>
        public void showMyFollows(bool activeAI = false, bool resetStates = false)
        {
            if (this.m_myPlayer != null)
            {
                if (this.m_myPlayer.isInCopy())
                {
                    return;
                }
                this.m_myPlayer.showFollows(activeAI, resetStates);
            }
        }

        public void hideMyFollows(bool deactiveAI = false)
        {
            if (this.m_myPlayer != null)
            {
                if (this.m_myPlayer.isInCopy())
                {
                    return;
                }
                this.m_myPlayer.hideFollows(deactiveAI);
            }
        }

        /// <summary>
        /// With a host, the task's configured followers are added at once, and a task without
        /// config adds nothing. Without a host, the task id is queued once for initPlayer to
        /// replay.
        /// </summary>
        public void addTaskFollows(int taskId)
        {
            if (this.m_myPlayer != null)
            {
                TaskConfigData data = ConfigDataManagerCenter.getInstance().getData(0x35, taskId) as TaskConfigData;
                if (data != null)
                {
                    this.m_myPlayer.addTaskFollows(data.getFollows());
                }
            }
            else
            {
                if (this.m_cachedFollowNPCs == null)
                {
                    this.m_cachedFollowNPCs = new List<int>();
                }
                if (!this.m_cachedFollowNPCs.Contains(taskId))
                {
                    this.m_cachedFollowNPCs.Add(taskId);
                }
            }
        }

        /// <summary>
        /// Mirrors addTaskFollows: removes followers from the live host or, before the host exists,
        /// removes the id from the queue.
        /// </summary>
        public void removeTaskFollows(int taskId)
        {
            if (this.m_myPlayer != null)
            {
                TaskConfigData data = ConfigDataManagerCenter.getInstance().getData(0x35, taskId) as TaskConfigData;
                if (data != null)
                {
                    this.m_myPlayer.removeTaskFollows(data.getFollows(), true);
                }
            }
            else if ((this.m_cachedFollowNPCs != null) && this.m_cachedFollowNPCs.Contains(taskId))
            {
                this.m_cachedFollowNPCs.Remove(taskId);
            }
        }

        /// <summary>
        /// Lines the group up behind bornPos for a UI scene and is skipped in an island copy. The
        /// group is the host, its followers other than the second player, then the second player,
        /// so the second player is never listed twice. The host position is saved first for
        /// moveBackFromUIScene.
        /// </summary>
        public void moveToUIScene(Vector3 bornPos, Vector3 bornDir, bool hideOnStart = false, bool noMove = false)
        {
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
            {
                return;
            }
            List<IPlayer> group = new List<IPlayer>();
            if (this.m_myPlayer != null)
            {
                this.m_originPlayerPos = this.m_myPlayer.getPosition3();
                group.Add(this.m_myPlayer);
                List<IPlayer> followPlayers = this.m_myPlayer.getFollows();
                if (followPlayers != null)
                {
                    int count = followPlayers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (followPlayers[i] != this.m_myPlayer2)
                        {
                            group.Add(followPlayers[i]);
                        }
                    }
                }
            }
            if (this.m_myPlayer2 != null)
            {
                group.Add(this.m_myPlayer2);
            }
            if (group.Count > 0)
            {
                if (hideOnStart)
                {
                    IPlayer member = null;
                    int hideCount = group.Count;
                    for (int j = 0; j < hideCount; j++)
                    {
                        member = group[j];
                        member.hide();
                        member.hideVisual();
                    }
                }
                // Facing is flattened to the ground plane and normalized, so the offsets stay
                // horizontal whatever tilt bornDir has.
                Vector3 facing = bornDir;
                facing.y = 0f;
                facing.Normalize();
                // Sideways axis on the ground plane. Because sideSpread is 0, the sideways offset is
                // always 0 and members line up straight behind.
                Vector3 side = Vector3.Cross(Vector3.up, facing);
                float baseDistance = 0.6f;
                float spacing = 2f;
                float sideSpread = 0f;
                IPlayer walker = null;
                int groupSize = group.Count;
                for (int k = 0; k < groupSize; k++)
                {
                    walker = group[k];
                    walker.playBehavior(PlayerBehaviorDefine.IDLE);
                    // Only the host and the second player walk, while followers just go idle. With
                    // noMove the host stays in place and only the second player walks.
                    if (!(((this.m_myPlayer2 != walker) && noMove) || (walker != this.m_myPlayer && walker != this.m_myPlayer2)))
                    {
                        Vector3 position = bornPos;
                        if (k != 0)
                        {
                            float sideOffset = sideSpread * ((k % 2) - 0.5f);
                            // Member k stands 0.6 + k units behind bornPos, since (2 * k) / 2 is
                            // k. With the host, two followers and a second player, the second
                            // player has k = 3 and goes 3.6 units back.
                            position = position - ((facing * (baseDistance + ((spacing * k) / 2f))) + (side * sideOffset));
                        }
                        walker.gotoPosition(position, null, 2, "walk", null, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reverses moveToUIScene by gathering the same group, optionally showing it, and walking
        /// the host to the saved position with the second player placed along the host's current
        /// yaw. If moveToUIScene never saved a position, m_originPlayerPos is still Vector3.zero.
        /// m_myPlayer must exist, since its visual object supplies the facing.
        /// </summary>
        public void moveBackFromUIScene(bool showOnStart = false, bool noMove = false)
        {
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
            {
                return;
            }
            List<IPlayer> group = new List<IPlayer>();
            if (this.m_myPlayer != null)
            {
                group.Add(this.m_myPlayer);
                List<IPlayer> followPlayers = this.m_myPlayer.getFollows();
                if (followPlayers != null)
                {
                    int count = followPlayers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (followPlayers[i] != this.m_myPlayer2)
                        {
                            group.Add(followPlayers[i]);
                        }
                    }
                }
            }
            if (this.m_myPlayer2 != null)
            {
                group.Add(this.m_myPlayer2);
            }
            if (group.Count > 0)
            {
                if (showOnStart)
                {
                    IPlayer member = null;
                    int showCount = group.Count;
                    for (int j = 0; j < showCount; j++)
                    {
                        member = group[j];
                        member.show();
                        // The second player is shown without showVisual.
                        if (this.m_myPlayer2 != member)
                        {
                            member.showVisual();
                        }
                    }
                }
                Vector3 originPlayerPos = this.m_originPlayerPos;
                Vector3 facing = Quaternion.Euler(0f, this.m_myPlayer.getVisualObject().transform.eulerAngles.y, 0f) * Vector3.forward;
                facing.y = 0f;
                facing.Normalize();
                Vector3 side = Vector3.Cross(Vector3.up, facing);
                float baseDistance = 0.6f;
                float spacing = 2f;
                float sideSpread = 0f;
                IPlayer walker = null;
                int groupSize = group.Count;
                for (int k = 0; k < groupSize; k++)
                {
                    walker = group[k];
                    if (!(((this.m_myPlayer2 != walker) && noMove) || (walker != this.m_myPlayer && walker != this.m_myPlayer2)))
                    {
                        Vector3 position = originPlayerPos;
                        if (k != 0)
                        {
                            float sideOffset = sideSpread * ((k % 2) - 0.5f);
                            // Offsets are added here, so members line up ahead of the saved
                            // position along the facing; k = 1 gives 1.6 units.
                            position = position + ((facing * (baseDistance + ((spacing * k) / 2f))) + (side * sideOffset));
                        }
                        walker.gotoPosition(position, null, 2, "walk", null, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// True only when the host's visual object carries a PlayerAttackAI component that is
        /// enabled.
        /// </summary>
        public bool isHostAIMode()
        {
            if ((this.m_myPlayer != null) && (this.m_myPlayer.getVisualObject() != null))
            {
                PlayerAttackAI attackAI = this.m_myPlayer.getVisualObject().GetComponent<PlayerAttackAI>();
                if (attackAI != null)
                {
                    return attackAI.enabled;
                }
            }
            return false;
        }

        /// <summary>
        /// Switches the role's configured boat to the story boat once, and a repeated call returns
        /// early. The boat on screen changes only when the host is in the sea scene in boat mode;
        /// otherwise only role data changes.
        /// </summary>
        public void enterStoryFairyMode()
        {
            if (this.m_myRoleData != null)
            {
                if (this.m_storyFairyMode)
                {
                    return;
                }
                this.m_storyFairyMode = true;
                this.m_myRoleData.setConfigBoatId(GameCommonInfo.STORY_FAIRY_BOAT_ID);
                if (((this.m_myPlayer != null) && (this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_SEA)) && (this.m_myPlayer.getPlayerSceneMoveType() == SceneConfigData.MOVE_MODE_BOAT))
                {
                    this.m_myPlayer.changeBoat(GameCommonInfo.STORY_FAIRY_BOAT_ID);
                }
            }
        }

        /// <summary>
        /// Undoes enterStoryFairyMode by setting the configured boat back to -1; does nothing when
        /// not in the mode or without role data.
        /// </summary>
        public void leaveStoryFairyMode()
        {
            if (this.m_myRoleData != null)
            {
                if (!this.m_storyFairyMode)
                {
                    return;
                }
                this.m_storyFairyMode = false;
                this.m_myRoleData.setConfigBoatId(-1);
                if (((this.m_myPlayer != null) && (this.m_myPlayer.getPlayerSceneType() == BaseCopyConfigData.TYPE_SEA)) && (this.m_myPlayer.getPlayerSceneMoveType() == SceneConfigData.MOVE_MODE_BOAT))
                {
                    this.m_myPlayer.changeBoat(-1);
                }
            }
        }

        public int getMyLevel()
        {
            if (this.m_myRoleData != null)
            {
                return this.m_myRoleData.getLevel();
            }
            return 0;
        }

        public float getMyBoatFieldAddition()
        {
            if (this.m_myRoleData != null)
            {
                return this.m_myRoleData.getBoatFieldAddition();
            }
            return 0f;
        }

        public bool isSyncHost()
        {
            if (this.m_myPlayer != null)
            {
                return this.m_myPlayer.getFighter().isSyncHost();
            }
            return false;
        }

        /// <summary>
        /// With role data, client setting 10 must equal 1. Without it, other players show unless
        /// the graphic level is LOW.
        /// </summary>
        public bool canShowOtherPlayer()
        {
            if (this.m_myRoleData != null)
            {
                return (this.m_myRoleData.getClientSysSetValue(10) == 1);
            }
            return (GameCommonInfo.nGraphicLevel != GameCommonInfo.MachineLevel.LOW);
        }

        /// <summary>
        /// With role data, client setting 11 decides; without it, titles show.
        /// </summary>
        public bool canShowTitle()
        {
            if (this.m_myRoleData != null)
            {
                return (this.m_myRoleData.getClientSysSetValue(11) == 1);
            }
            return true;
        }

        /// <summary>
        /// Without role data, follow pets show only above MID graphic level.
        /// </summary>
        public bool canShowFollowPet()
        {
            if (this.m_myRoleData != null)
            {
                return (this.m_myRoleData.getClientSysSetValue(12) == 1);
            }
            return (GameCommonInfo.nGraphicLevel > GameCommonInfo.MachineLevel.MID);
        }

        /// <summary>
        /// Without role data, this needs a graphic level above HIGH.
        /// </summary>
        public bool canShowFollowLingShou()
        {
            if (this.m_myRoleData != null)
            {
                return (this.m_myRoleData.getClientSysSetValue(13) == 1);
            }
            return (GameCommonInfo.nGraphicLevel > GameCommonInfo.MachineLevel.HIGH);
        }
    }
}
