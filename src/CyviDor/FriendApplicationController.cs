/*
 * Client-side store for social data: friends and blacklist, recent talks, private chat history
 * with unread flags, likes by type, online ids, gifting records, flower rank, titles, bottle and
 * sign-in state, VIP bonus entries, cargo entries, cargo logs, invite logs and friend logs.
 * doInitialize must run before any other method, since it allocates every collection and both
 * timers; doResetController stops the timers and calls it again to discard all state. The two
 * STTimers count down bonus cd and cargo lefttime on each tick, send notifications through
 * ApplicationFacade, and stop themselves once nothing is counting. Most getters return the
 * internal collections or objects themselves, so callers see, and can change, the live state.
 */
using UnityEngine;
using com.bridano.v2.social;
using com.bridano.v2.chat;
using System.Collections.Generic;
using System;
using com.bridano.v2.character;
using com.bridano.v2.daily;
using com.bridano.v2.copy;

namespace CyviDor
{
    public class FriendApplicationController: IApplicationController, IFriendApplicationController
    {

        /// <summary>
        /// Keyed by charid, so each character has at most one entry; friends and blacklisted
        /// characters share this dictionary and are told apart by status, which getFriendListBy
        /// filters on.
        /// </summary>
        private Dictionary<int, ClientFriendInfo> m_FriendDic;      //好友信息
        /// <summary>
        /// Capped at 20 by addRecent, which evicts index 0, the entry held longest, when a new
        /// charid arrives at the cap.
        /// </summary>
        private List<ClientRecentTalkInfo> m_RecTalkDic;            //最近聊天记录

        /// <summary>
        /// Reusable buffer returned by getFriendListBy for the friend status; each such call clears
        /// and refills it, so a list a caller got earlier changes under them.
        /// </summary>
        private List<ClientFriendInfo> m_tempListFriend;
        /// <summary>
        /// Reusable buffer for the blacklist status, rebuilt the same way as m_tempListFriend.
        /// </summary>
        private List<ClientFriendInfo> m_tempListBlack;
        /// <summary>
        /// Single shared object that getPersonData fills and returns; it keeps its previous values
        /// when no match is found.
        /// </summary>
        private KeyValueVO m_tempPerson;

        /// <summary>
        /// Replaced wholesale by addOnlineList; isCharOnLine only checks membership.
        /// </summary>
        private List<int> m_onLineList;
        /// <summary>
        /// Like records keyed by type, each holding charids with no duplicates; clearZan empties
        /// all types at once.
        /// </summary>
        private Dictionary<int, List<int>> m_zanList; //一天集合
        /// <summary>
        /// Private chat history keyed by the other party's charid, whichever side sent the message.
        /// </summary>
        private Dictionary<int, List<MessageChat>> m_PrivateChatDic;
        /// <summary>
        /// Unread flag per charid; clearing stores false instead of removing the key.
        /// </summary>
        private Dictionary<int, bool> m_NewPrivateChatNoticeDic;

        /// <summary>
        /// Filled by addMySendList (replace) and addOneSendList (append without a duplicate check).
        /// </summary>
        private List<int> m_sendCharList;
        /// <summary>
        /// Replaced as a whole by addMySendRecordList; entries are stored by reference.
        /// </summary>
        List<ClientBeDedicatedInfo> m_mySendRecordList;
        /// <summary>
        /// Replaced by addMyBeSendList or appended to by addOneBeSend.
        /// </summary>
        List<ClientBeDedicatedInfo> m_beSendList;

        List<ClientFlowerRank> m_RankList;
        /// <summary>
        /// Set together with m_RankList in addFlowerRankList and not derived from the list
        /// contents.
        /// </summary>
        int m_myRank;
        /// <summary>
        /// Title ids in arrival order; the last element is what getNewstGetTitle reports.
        /// </summary>
        List<int> m_xiangQititleList;

        private MessageBottleInfoNoti m_bottleInfo;                     //瓶子的数量
        private MessageOpenBottleNoti m_bottleAward;                    //瓶子打开后的奖励


        /// <summary>
        /// Created once in doInitialize and then updated in place by addSignInfo, so the reference
        /// from getSignInfo stays current.
        /// </summary>
        private MessageSignInDataNoti m_signMsg;

        /// <summary>
        /// VIP bonus entries whose cd is set in addHongBao and counted down in onTimeCountVip until
        /// they are removed.
        /// </summary>
        private List<MessageVIPBonusInfoNoti> m_hongBaoList;
        /// <summary>
        /// Drives onTimeCount for cargo lefttime; started and stopped by judgeHasTimeItem and
        /// stopped by its own handler.
        /// </summary>
        protected STTimer m_timer;
        /// <summary>
        /// Drives onTimeCountVip; started by addHongBao and stopped by its handler once no entry is
        /// counting.
        /// </summary>
        protected STTimer m_vipTimer;
        
        /// <summary>
        /// Returns the same instance that addSignInfo overwrites, so callers read whatever data
        /// arrived last.
        /// </summary>
        public MessageSignInDataNoti getSignInfo()
        {
            return m_signMsg;
        }

        /// <summary>
        /// Copies into the existing object rather than keeping msg, clearing each list before
        /// AddRange so the stored lists never alias msg's lists and no old day ids stay behind.
        /// Needs doInitialize first, since m_signMsg must exist.
        /// </summary>
        public void addSignInfo(MessageSignInDataNoti msg)
        {
            m_signMsg.curday = msg.curday;
            m_signMsg.signedid.Clear();
            m_signMsg.resigncount = msg.resigncount;
            m_signMsg.signedid.AddRange(msg.signedid);
            m_signMsg.award_list.Clear();
            m_signMsg.award_list.AddRange(msg.award_list);
        }

        /// <summary>
        /// Membership test on the signed day ids from the last addSignInfo.
        /// </summary>
        public bool isDaySign(int day)
        {
            if (m_signMsg.signedid.Contains(day))
                return true;
            return false;
        }

        public int getCurDay()
        {
            return m_signMsg.curday;

        }

        /// <summary>
        /// Scans days 1 to curday-1 and returns the first one not signed, so today itself is never
        /// offered. Example: curday 5 with signed {1, 2, 4} gives 3; with all of 1 to 4 signed, or
        /// with curday 1 or less, the loop finds nothing and -1 comes back.
        /// </summary>
        public int getResignDay()
        {
            int n = m_signMsg.curday;
            for (int i = 1; i < n; i++)
            {
                bool sign = isDaySign(i);
                if (!sign)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Allocates every collection, the sign and bottle objects and both timers, dropping any
        /// earlier state; doResetController relies on this to reset. m_tempLogList and rmList are
        /// not touched here and are created lazily by their users.
        /// </summary>
        public bool doInitialize()
        {
            m_signMsg = new MessageSignInDataNoti();
            m_bottleInfo = new MessageBottleInfoNoti();
            m_bottleAward = new MessageOpenBottleNoti();
            // Start bottle id and count at 0 so getters return defined values before any server
            // data arrives.
            m_bottleAward.bottleID = 0;
            m_bottleInfo.count = 0;

            m_mySendRecordList = new List<ClientBeDedicatedInfo>();
            m_tempListFriend = new List<ClientFriendInfo>();
            m_tempListBlack = new List<ClientFriendInfo>(); 
            m_FriendDic = new Dictionary<int, ClientFriendInfo>();
            m_RecTalkDic = new List<ClientRecentTalkInfo>();
            m_PrivateChatDic = new Dictionary<int, List<MessageChat>>();
            m_NewPrivateChatNoticeDic = new Dictionary<int, bool>();
            m_tempPerson = new KeyValueVO(0, 0);

            m_onLineList = new List<int>();
            m_zanList = new Dictionary<int, List<int>>();

            m_sendCharList = new List<int>();
            m_beSendList = new List<ClientBeDedicatedInfo>();

            m_RankList = new List<ClientFlowerRank>();
            m_xiangQititleList = new List<int>();
            m_cagroDic = new Dictionary<int, ClientCargoInfo>();
            m_applyList = new List<ClientCargoApplyInfo>();
            // Each timer is created and stopped at once, so it only runs after judgeHasTimeItem or
            // addHongBao finds something to count down.
            m_timer = new STTimer(1, new STTimer.EventHandler(onTimeCount));
            m_timer.Stop();

            m_vipTimer = new STTimer(1, new STTimer.EventHandler(onTimeCountVip));
            m_vipTimer.Stop();
            m_logList = new List<CarlogInfo>();
            m_shipTypeList = new List<AttrKeyValue>();
            m_friendLogList = new List<ClientSocialLog>();
            m_hasNewFriLog = false;
            m_inviteLogList = new List<ClientInviteLog>();
            m_hongBaoList = new List<MessageVIPBonusInfoNoti>();
            return true;
        }

        /// <summary>
        /// Reads the countdown from config data, fetched with 216 and the bonus's vip level, and
        /// writes it into msg.cd, replacing any cd the message carried. msg is stored by reference,
        /// and the VIP timer is started if it is idle, so the countdown begins on the next tick.
        /// </summary>
        public void addHongBao(MessageVIPBonusInfoNoti msg)
        {
            VipBonusConfigData data = CDMC.instance.getData(216, msg.vip) as VipBonusConfigData;
            int cd = data.getTime();
            msg.cd = cd;
            m_hongBaoList.Add(msg);
            if (!m_vipTimer.isStart())
            {
                m_vipTimer.Start();
            }
        }


        /// <summary>
        /// Searches from the end and removes only the first match found, the most recently added
        /// entry with that bonus_id; the break ends the loop right after Remove, so the shifted
        /// indices are never visited.
        /// </summary>
        public void removeHongBao(int bonus_id)
        {
            for (int i = m_hongBaoList.Count - 1; i >= 0; i--)
            {
                MessageVIPBonusInfoNoti msg = m_hongBaoList[i];
                if (msg.bonus_id == bonus_id)
                {
                    m_hongBaoList.Remove(msg);
                    break;
                }
            }
        }

        /// <summary>
        /// Empties the list without stopping m_vipTimer; the next tick finds nothing counting and
        /// stops it.
        /// </summary>
        public void removeAllHongBao()
        {
            m_hongBaoList.Clear();
        }

        public List<MessageVIPBonusInfoNoti> getHongBaoList()
        {
            return m_hongBaoList;
        }

        /// <summary>
        /// Searches from the end, so with duplicate bonus_ids the most recently added entry is
        /// returned; null when absent.
        /// </summary>
        public MessageVIPBonusInfoNoti getHongBaoBy(int bonus_id)
        {
            for (int i = m_hongBaoList.Count - 1; i >= 0; i--)
            {
                MessageVIPBonusInfoNoti msg = m_hongBaoList[i];
                if (msg.bonus_id == bonus_id)
                {
                    return msg;
                }
            }
            return null;
        }

        /// <summary>
        /// Each tick decrements every positive cd and queues the ids whose cd is now at or below
        /// zero, including entries that arrived with cd already 0. Example: cd 2 becomes 1 on the
        /// first tick, then 0 on the second, where it is removed and HONG_BAO_NOTI is sent. The
        /// timer stops on the first tick where no entry had a positive cd.
        /// </summary>
        protected void onTimeCountVip()
        {
            bool hasTimeItem = false;
            // rmList is kept between ticks and cleared at the start of each one rather than
            // reallocated.
            if (rmList == null)
            {
                rmList = new List<int>();
            }
            rmList.Clear();
            foreach (MessageVIPBonusInfoNoti msg in m_hongBaoList)
            {
                if (msg.cd > 0)
                {
                    hasTimeItem = true;
                    msg.cd--;
                }
                if (msg.cd <= 0)
                {
                    rmList.Add(msg.bonus_id);
                }
            }
            // Removal happens after the foreach because changing m_hongBaoList while enumerating
            // it would throw; an id queued twice triggers two removeHongBao calls and removes two
            // entries.
            foreach (int bonus_id in rmList)
            {
                removeHongBao(bonus_id);
            }
            if (rmList.Count > 0)
            {
                // Listeners are notified only on ticks that actually removed entries.
                ApplicationFacade.getInstance().SendNotification("HONG_BAO_NOTI");
            }
            if (!hasTimeItem)
            {
                m_vipTimer.Stop();
            }
        }

        List<int> rmList;

        /// <summary>
        /// Each tick decrements every cargo whose lefttime is specified and positive, and sends
        /// SHIP_MOVE_ON with that cargo's charid, one notification per counting cargo per tick.
        /// Cargos that reach 0 stay in the dictionary; once none is counting the timer stops
        /// itself.
        /// </summary>
        protected void onTimeCount()
        {
            bool hasTimeItem = false;
            foreach (ClientCargoInfo info in m_cagroDic.Values)
            {
                if (info.lefttimeSpecified && info.lefttime > 0)
                {
                    hasTimeItem = true;
                    info.lefttime--;
                    ApplicationFacade.getInstance().SendNotification("SHIP_MOVE_ON", info.charid);
                }             
            }           
            if (!hasTimeItem)
            {
                m_timer.Stop();
            }
        }

        /// <summary>
        /// Brings m_timer in line with the data after addCargoInfo: starts it if any cargo has a
        /// specified positive lefttime and it is idle, stops it if none does and it is running.
        /// Removing cargos does not call this; the timer then stops on its own next tick.
        /// </summary>
        private void judgeHasTimeItem()
        {
            bool hasTimeItem = false;
            foreach (ClientCargoInfo info in m_cagroDic.Values)
            {
                if (info.lefttimeSpecified && info.lefttime>0)
                {
                    hasTimeItem = true;
                    break;
                }
            }
            if (hasTimeItem && !m_timer.isStart())
            {
                m_timer.Start();
            }
            else if (!hasTimeItem && m_timer.isStart())
            {
                m_timer.Stop();
            }
        }

        #region 邀请日志
        /// <summary>
        /// Invite entries; addInivteLog appends or merges, and ordering is only applied by
        /// sortInviteLog or removeInviteLog.
        /// </summary>
        public List<ClientInviteLog> m_inviteLogList;
        /// <summary>
        /// Fills desc and systemid from the log type using config lookups and language strings with
        /// a relative time text, then merges into an existing entry with the same invite_id or
        /// appends cargo itself. Types matching no branch get systemid 0 and keep their incoming
        /// desc. No sorting is done here.
        /// </summary>
        public void addInivteLog(ClientInviteLog cargo)
        {
            string time = GameFunction.getDateFromNowOn(cargo.time);
            // The campus branch builds desc from the copy name looked up by copy_id plus the time
            // text.
            if (cargo.type == kInviteLogType.InviteLogType_Campus)
            {
                CopyConfigData copy = (CopyConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, cargo.copy_id);
                CampusGradeConfigData campusInfo = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CAMPUS_GRADE, cargo.target_campusgrade) as CampusGradeConfigData;
                string campusName = string.Empty;
                if (campusInfo != null)
                {
                    campusName = campusInfo.getName();
                }
                else
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogError("ClientInviteLog target_campusgrade:" + cargo.target_campusgrade);
                    }
                }
                string copyName = copy.getCopyName();
                cargo.desc = LanguageConfig.instance.getCommonString(825, copyName, time);
                cargo.systemid = (int)com.bridano.v2.enm.kSysID.enmSystemID_Campus;
            }
            else if (cargo.type == kInviteLogType.InviteLogType_PVE)
            {
                // PVE logs always get systemid 0; desc is set only for the battle types tested
                // below, and other types leave it as received.
                cargo.systemid = 0;
                BattleConfigData battleInfo = (BattleConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BATTLE, cargo.battle_id);
                if (battleInfo.getBattleType() == (int)kBattleType.BATTLERS_KOF || battleInfo.getBattleType() == 5)
                {

                    cargo.desc = LanguageConfig.instance.getCommonString(920, battleInfo.getBattleName(), time);
                }
                else if (battleInfo.getBattleType() == (int)kBattleType.ACTIVITY_WORLD_BOSS)
                {
                    // World boss logs use the copy name instead of the battle name; a missing copy
                    // is logged and desc is left as received.
                    CopyConfigData copy = (CopyConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, cargo.copy_id);

                    if (copy != null)
                    {
                        cargo.desc = LanguageConfig.instance.getCommonString(920, copy.getCopyName(), time);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Miss Copy:" + cargo.copy_id);
                    }
                }
                else if (battleInfo.getBattleType() == (int)kBattleType.FP_PVP)
                {
                    // FP_PVP follows the same copy-name path as world boss, with the same fallback
                    // when the copy is missing.
                    CopyConfigData copy = (CopyConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, cargo.copy_id);
                    if (copy != null)
                    {
                        cargo.desc = LanguageConfig.instance.getCommonString(920, copy.getCopyName(), time);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Miss Copy:" + cargo.copy_id);
                    }
                }
            }
            else if (cargo.type == kInviteLogType.JoinTeam)
            {
                // Team, Pk, BaiZhan and band invites need no config lookup, only a language string
                // with the time text.
                cargo.systemid = (int)com.bridano.v2.enm.kSysID.enmSystemID_Team;
                cargo.desc = LanguageConfig.instance.getCommonString(826, time);
            }
            else if (cargo.type == kInviteLogType.EnterDialogMode)
            {
                cargo.systemid = (int)com.bridano.v2.enm.kSysID.enmSystemID_Pk;
                cargo.desc = LanguageConfig.instance.getCommonString(827, time);
            }
            else if (cargo.type == kInviteLogType.BaiZhan)
            {
                cargo.systemid = (int)com.bridano.v2.enm.kSysID.enmSystemID_Pk;
                cargo.desc = LanguageConfig.instance.getCommonString(828, time);
            }
            else if (cargo.type == kInviteLogType.InviteLogType_Band)
            {
                cargo.systemid = (int)com.bridano.v2.enm.kSysID.enmSystemID_Band;
                cargo.desc = LanguageConfig.instance.getCommonString(2181, time);
            }
            else
            {
                cargo.systemid = 0;
            }
            // An existing entry is updated in place, so references held elsewhere see the new
            // values, and the incoming object is dropped.
            ClientInviteLog info = getInviteLog(cargo.invite_id);
            if (info != null)
            {
                // Only fields flagged as specified overwrite, so a partial update keeps the older
                // values for everything it leaves out.
                if (cargo.timeSpecified)
                    info.time = cargo.time;
                if (cargo.target_charidSpecified)
                    info.target_charid = cargo.target_charid;
                if (cargo.target_charnameSpecified)
                    info.target_charname = cargo.target_charname;
                if (cargo.target_charcareerSpecified)
                    info.target_charcareer = cargo.target_charcareer;
                if (cargo.target_charlevelSpecified)
                    info.target_charlevel = cargo.target_charlevel;
                if (cargo.target_powerSpecified)
                    info.target_power = cargo.target_power;
                if (cargo.target_campusgradeSpecified)
                    info.target_campusgrade = cargo.target_campusgrade;
                if (cargo.battle_idSpecified)
                    info.battle_id = cargo.battle_id;
                if (cargo.copy_idSpecified)
                    info.copy_id = cargo.copy_id;
                if (cargo.has_acceptSpecified)
                    info.has_accept = cargo.has_accept;
                if (cargo.gangidSpecified)
                    info.gangid = cargo.gangid;
                if (cargo.paramSpecified)
                    info.param = cargo.param;
                if (cargo.teamidSpecified)
                    info.teamid = cargo.teamid;
                if (cargo.gangnameSpecified)
                    info.gangname = cargo.gangname;
                if (cargo.ganglevelSpecified)
                    info.ganglevel = cargo.ganglevel;
                // desc and systemid are copied without a flag check because they were just
                // computed for this message.
                info.desc = cargo.desc;
                info.systemid = cargo.systemid;
            }
            else
            {
                m_inviteLogList.Add(cargo);
            }
        }

        /// <summary>
        /// Linear search returning the first entry with that invite_id, or null.
        /// </summary>
        public ClientInviteLog getInviteLog(int inviteid)
        {
            foreach (ClientInviteLog info in m_inviteLogList)
            {
                if (info.invite_id == inviteid)
                {
                    return info;
                }
            }
            return null;
        }

        public void removeInviteLogAll()
        {
            m_inviteLogList.Clear();
        }

        public List<ClientInviteLog> getInviteLogList()
        {
            return m_inviteLogList;
        }

        /// <summary>
        /// Re-sorts after removal even when no entry matched, so the list comes back ordered either
        /// way.
        /// </summary>
        public void removeInviteLog(int inviteid)
        {
            ClientInviteLog info = getInviteLog(inviteid);
            if (info != null)
            {
                m_inviteLogList.Remove(info);

            }
            sortInviteLog();
        }

        /// <summary>
        /// Counts entries with has_accept false; an empty list gives 0.
        /// </summary>
        public int getNewInviteLogCount()
        {
            int count = 0;
            foreach (ClientInviteLog info in m_inviteLogList)
            {
                if (!info.has_accept)
                {
                    count++;
                }
            }
            return count;
        }

        public void sortInviteLog()
        {
            m_inviteLogList.Sort(compareInvite);
        }

        /// <summary>
        /// Arguments are passed as (y, x), reversing the order compareInt(x, y) gives, so the list
        /// is arranged by time in the opposite direction.
        /// </summary>
        private int compareInvite(ClientInviteLog x, ClientInviteLog y)
        {
            return UtilityFunction.compareInt(y.time, x.time);
        }
        #endregion
        #region 好友日志
        /// <summary>
        /// Appended to by addFriendLog with no de-duplication; order only changes when sortfriLog
        /// runs.
        /// </summary>
        public List<ClientSocialLog> m_friendLogList;
        /// <summary>
        /// Set only through addNewFriendLog; adding or clearing logs does not change it.
        /// </summary>
        public bool m_hasNewFriLog;
        public void sortfriLog()
        {
            m_friendLogList.Sort(compare);
        }
        public void addFriendLog(ClientSocialLog cargo)
        {
            m_friendLogList.Add(cargo);
        }

        /// <summary>
        /// Same reversed-argument comparison as compareInvite, applied to friend logs by time.
        /// </summary>
        private int compare(ClientSocialLog x, ClientSocialLog y)
        {
            return UtilityFunction.compareInt(y.time, x.time);
        }


        public void removeFriendLogAll()
        {
            m_friendLogList.Clear();
        }
        public List<ClientSocialLog> getFriendLogList()
        {
            return m_friendLogList;
        }

        public void addNewFriendLog(bool isNew)
        {
            m_hasNewFriLog = isNew;
        }

        public bool hasNewFriendLog()
        {
            return m_hasNewFriLog;
        }
        #endregion
        /// <summary>
        /// Cargo apply entries matched by playerid.
        /// </summary>
        public List<ClientCargoApplyInfo> m_applyList;
        /// <summary>
        /// Updates level, power and assit_count on every entry with the same playerid, since the
        /// loop does not break, and leaves other fields as they were; a playerid not present is
        /// appended as given.
        /// </summary>
        public void addCargoApplyInfo(ClientCargoApplyInfo cargo)
        {
            bool isAdd = false;
            foreach (ClientCargoApplyInfo info in m_applyList)
            {
                if (info.playerid == cargo.playerid)
                {
                    info.level = cargo.level;
                    info.power = cargo.power;
                    info.assit_count = cargo.assit_count;
                    isAdd = true;
                }
            }
            if (!isAdd)
            {
                m_applyList.Add(cargo);
            }
        }

        /// <summary>
        /// The only clearing method here that sends a notification, CARGO_APPLY_NOTI, after
        /// emptying the list.
        /// </summary>
        public void removeAllCargoApply()
        {
            m_applyList.Clear();
            ApplicationFacade.getInstance().SendNotification("CARGO_APPLY_NOTI");
        }

        /// <summary>
        /// Matches the argument against playerid and returns the first hit, or null.
        /// </summary>
        public ClientCargoApplyInfo getCargoApplyInfo(int charid)
        {
            foreach (ClientCargoApplyInfo info in m_applyList)
            {
                if (info.playerid == charid)
                {
                    return info;
                }
            }
            return null;
        }

        public List<ClientCargoApplyInfo> getCargoApplyList()
        {
            return m_applyList;
        }



        /// <summary>
        /// Keyed by charid, so each character holds one cargo entry; onTimeCount walks its values
        /// every tick.
        /// </summary>
        public Dictionary<int, ClientCargoInfo> m_cagroDic;
        /// <summary>
        /// Names pass through getServerMergeName before being stored or merged, so the dictionary
        /// holds the transformed names. A new charid stores cargo itself; an existing one is merged
        /// field by field. Ends with judgeHasTimeItem so the countdown timer follows the new
        /// lefttime.
        /// </summary>
        public void addCargoInfo(ClientCargoInfo cargo)
        {
            if (cargo.charnameSpecified)
            {
                cargo.charname = GameFunction.getServerMergeName(cargo.charname, cargo.charid);
            }
            if (cargo.xz_charnameSpecified)
            {
                cargo.xz_charname = GameFunction.getServerMergeName(cargo.xz_charname, cargo.xz_charid);
            }
            if (cargo.gangnameSpecified)
            {
                cargo.gangname = GameFunction.getServerMergeName(cargo.gangname, cargo.gangid);
            }
            // A negative lefttime is clamped, e.g. -3 becomes 0, so stored values stay
            // non-negative.
            if (cargo.lefttimeSpecified && cargo.lefttime < 0)
            {
                cargo.lefttime = 0;
            }
            if (!m_cagroDic.ContainsKey(cargo.charid))
            {
                m_cagroDic[cargo.charid] = cargo;
            }
            else
            {
                ClientCargoInfo info = m_cagroDic[cargo.charid] as ClientCargoInfo;
                // cargoid is copied with no specified check, so every update replaces it.
                info.cargoid = cargo.cargoid;
                if (cargo.lefttimeSpecified)
                {
                    info.lefttime = cargo.lefttime;
                }
                if (cargo.foodstypeSpecified)
                {
                    info.foodstype = cargo.foodstype;
                }
                if (cargo.transportidSpecified)
                {
                    info.transportid = cargo.transportid;
                }
                if (cargo.stateSpecified)
                {
                    info.state = cargo.state;
                }
                if (cargo.left_travelSpecified)
                {
                    info.left_travel = cargo.left_travel;
                }
                if (cargo.charnameSpecified)
                {
                    info.charname = cargo.charname;
                }
                if (cargo.charlevelSpecified)
                {
                    info.charlevel = cargo.charlevel;
                }
                if (cargo.powerSpecified)
                {
                    info.power = cargo.power;
                }
                if (cargo.modelidSpecified)
                {
                    info.modelid = cargo.modelid;
                }
                if (cargo.powerSpecified)
                {
                    info.power = cargo.power;
                }
                if (cargo.xz_charidSpecified)
                {
                    info.xz_charid = cargo.xz_charid;
                }
                if (cargo.xz_charnameSpecified)
                {
                    info.xz_charname = cargo.xz_charname;
                }
                if (cargo.xz_charlevelSpecified)
                {
                    info.xz_charlevel = cargo.xz_charlevel;
                }
                if (cargo.xz_powerSpecified)
                {
                    info.xz_power = cargo.xz_power;
                }
                if (cargo.xz_modelidSpecified)
                {
                    info.xz_modelid = cargo.xz_modelid;
                }
                if (cargo.robcountSpecified)
                {
                    info.robcount = cargo.robcount;
                }
                if (cargo.robcountSpecified)
                {
                    info.robcount = cargo.robcount;
                }
                if (cargo.gangnameSpecified)
                {
                    info.gangname = cargo.gangname;
                }
                if (cargo.gangidSpecified)
                {
                    info.gangid = cargo.gangid;
                }
                if (cargo.start_shipping_role_levelSpecified)
                {
                    info.start_shipping_role_level = cargo.start_shipping_role_level;
                }
            }
            judgeHasTimeItem();

        }

        /// <summary>
        /// Removes by the charid of the passed object, whatever its other fields; the timer is not
        /// re-evaluated.
        /// </summary>
        public void removeCargoInfo(ClientCargoInfo cargo)
        {
            if (m_cagroDic.ContainsKey(cargo.charid))
            {
                m_cagroDic.Remove(cargo.charid);
            }
        }

        public void removeAllCargo()
        {
            m_cagroDic.Clear();
        }

        public ClientCargoInfo getCargoInfo(int charid)
        {
            if (m_cagroDic.ContainsKey(charid))
            {
                return m_cagroDic[charid];
            }
            return null;
        }

        /// <summary>
        /// Linear search over the dictionary values by cargoid; the first match in enumeration
        /// order is returned, or null.
        /// </summary>
        public ClientCargoInfo getCargoInfoByCargo(int cargoid)
        {
            foreach (ClientCargoInfo info in m_cagroDic.Values)
            {
                if (info.cargoid == cargoid)
                {
                    return info;
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the live dictionary that onTimeCount decrements on each tick.
        /// </summary>
        public Dictionary<int, ClientCargoInfo> getCargoList()
        {
            return m_cagroDic;

        }



        //源的数据
        private List<CarlogInfo> m_logList;
        /// <summary>
        /// Buffer returned by addCargoLog; each call clears it, so the list from an earlier call is
        /// emptied and refilled.
        /// </summary>
        private List<CarlogInfo> m_tempLogList;
        /// <summary>
        /// First drops every cargo-type entry for this cargoid, so a repeated notification replaces
        /// the start/end entries instead of adding more. For my own cargo it adds a start entry if
        /// starttime is specified, an end entry if endtime is, and one rob entry per vroblogs item;
        /// for anyone else's it adds one assist entry. Returns only the entries built by this call,
        /// while m_logList holds them all, re-sorted.
        /// </summary>
        public List<CarlogInfo> addCargoLog(ClientCargoLog cargoInfoLog)
        {
            if (m_tempLogList == null)
            {
                m_tempLogList = new List<CarlogInfo>();
            }
            else
            {
                m_tempLogList.Clear();
            }
            // Walking backwards keeps Remove from shifting elements the loop has yet to visit.
            for (int i = m_logList.Count - 1; i >= 0; i--)
            {
                CarlogInfo c = m_logList[i];
                if (c.log_type == CarlogInfo.LOG_TYPE_CARGO && c.cargo_id == cargoInfoLog.cargoid)
                {
                    m_logList.Remove(c);
                }
            }
            if (cargoInfoLog.charid == GameCommonInfo.MY_UID)//押镖日志
            {
                if (cargoInfoLog.starttimeSpecified)//出发
                {
                    CarlogInfo infoStart = new CarlogInfo();
                    infoStart.setCargoInfo(cargoInfoLog, true, CarlogInfo.LOG_TYPE_CARGO);
                    m_tempLogList.Add(infoStart);
                    m_logList.Add(infoStart);
                }
                if (cargoInfoLog.endtimeSpecified)
                {
                    CarlogInfo infoEnd = new CarlogInfo();
                    infoEnd.setCargoInfo(cargoInfoLog, false, CarlogInfo.LOG_TYPE_CARGO);
                    m_tempLogList.Add(infoEnd);
                    m_logList.Add(infoEnd);
                }
                foreach (ClientRobLog robLog in cargoInfoLog.vroblogs)//镖车被劫日志
                {
                    CarlogInfo infos = new CarlogInfo();
                    infos.setRobInfo(robLog, cargoInfoLog);
                    // A rob entry counts as the same when cargo_charid, time and rob_charid all
                    // match; only the first match found from the end is removed before the new one
                    // is added.
                    for (int i = m_logList.Count - 1; i >= 0; i--)//去除一样的日志
                    {
                        CarlogInfo c = m_logList[i];
                        if (c.log_type == CarlogInfo.LOG_TYPE_ROB && c.cargo_charid == infos.cargo_charid && c.time == infos.time && c.rob_charid == infos.rob_charid)
                        {
                            m_logList.Remove(c);
                            break;
                        }
                    }
                    m_tempLogList.Add(infos);
                    m_logList.Add(infos);
                }
            }
            else//护送日志
            {
                CarlogInfo infoAssit = new CarlogInfo();
                infoAssit.setCargoInfo(cargoInfoLog, false, CarlogInfo.LOG_TYPE_ASSIT);
                m_tempLogList.Add(infoAssit);
                m_logList.Add(infoAssit);
            }
            m_logList.Sort(compare);

            return m_tempLogList;

        }
        /// <summary>
        /// Writes my uid and role name onto the incoming rob log, changing the caller's object,
        /// then builds a rob entry from it and its nested cargolog. One matching duplicate is
        /// replaced, and the list is re-sorted.
        /// </summary>
        public CarlogInfo addRobCargoLog(ClientRobLog myRobCargoInfoLog)
        {
            CarlogInfo info = new CarlogInfo();
            myRobCargoInfoLog.charid = GameCommonInfo.MY_UID;
            myRobCargoInfoLog.charname = AppCC.instance.myPlayerController.getRoleData().getName();
            info.setRobInfo(myRobCargoInfoLog, myRobCargoInfoLog.cargolog);
            for (int i = m_logList.Count - 1; i >= 0; i--)//去除一样的日志
            {
                CarlogInfo c = m_logList[i];
                if (c.log_type == CarlogInfo.LOG_TYPE_ROB && c.cargo_charid == info.cargo_charid && c.time == info.time && c.rob_charid == info.rob_charid)
                {
                    m_logList.Remove(c);
                    break;
                }
            }
            m_logList.Add(info);
            m_logList.Sort(compare);
            return info;
        }
        public void clearAllCargoLog()
        {
            m_logList.Clear();

        }
        /// <summary>
        /// Orders by time with reversed arguments; ties are broken by isStart, also reversed, so
        /// the start and end entries sharing a time keep a fixed relative order.
        /// </summary>
        private int compare(CarlogInfo xInfo, CarlogInfo yInfo)
        {
            int r = UtilityFunction.compareInt(yInfo.time, xInfo.time);
            if (r != 0)
            {
                return r;
            }
            return UtilityFunction.compareBool(yInfo.isStart, xInfo.isStart);
        }

        /// <summary>
        /// Returns m_logList as is; it is only sorted because both add methods sort after changing
        /// it.
        /// </summary>
        public List<CarlogInfo> getCargoLogListSorted()
        {
            return m_logList;
        }
        /// <summary>
        /// Replaces the contents with the given items, keeping references to the same AttrKeyValue
        /// objects.
        /// </summary>
        public void addShipTypeList(List<AttrKeyValue> typeList)
        {
            m_shipTypeList.Clear();
            m_shipTypeList.AddRange(typeList);
        }
        public List<AttrKeyValue> getShipTypeList()
        {
            return m_shipTypeList;
        }
        private List<AttrKeyValue> m_shipTypeList;
        /// <summary>
        /// Returns the value of the first entry with that key, or 1 when the key is absent or the
        /// list is empty.
        /// </summary>
        public int getShipTypeValue(int key)
        {
            foreach (AttrKeyValue attr in m_shipTypeList)
            {
                if (attr.key == key)
                {
                    return attr.value;
                }
            }
            return 1;
        }

        /// <summary>
        /// Updates the shared m_bottleAward in place: bottleID is always copied, other fields only
        /// when specified, and vitem is cleared and refilled with the incoming items.
        /// </summary>
        public void addBottleAwardInfo(MessageOpenBottleNoti info)
        {
            m_bottleAward.bottleID = info.bottleID;
            if (info.charidSpecified)
            {
                m_bottleAward.charid = info.charid;
            }
            if (info.rolenameSpecified)
            {
                m_bottleAward.rolename = info.rolename;
            }
            if (info.levelSpecified)
            {
                m_bottleAward.level = info.level;
            }
            if (info.modelidSpecified)
            {
                m_bottleAward.modelid = info.modelid;
            }
            if (info.bottle_typeSpecified)
            {
                m_bottleAward.bottle_type = info.bottle_type;
            }
            m_bottleAward.vitem.Clear();
            foreach (AttrKeyValue valu in info.vitem)
            {
                m_bottleAward.vitem.Add(valu);
            }
        }
		
		public MessageOpenBottleNoti getBottleAwardInfo()
        {
            return m_bottleAward;
        }

        /// <summary>
        /// Only count is copied into the existing object.
        /// </summary>
        public void addBottleInfo(MessageBottleInfoNoti info)
        {
            m_bottleInfo.count = info.count;
        }

        public MessageBottleInfoNoti getBottleInfo()
        {
            return m_bottleInfo;
        }
	    /// <summary>
	    /// Stops the current timers before doInitialize replaces them with new stopped ones, so the
	    /// old instances do not keep running; the null checks cover a reset before the first
	    /// initialization.
	    /// </summary>
	    public void doResetController()
        {
            if (m_timer != null)
            {
                m_timer.Stop();
            }
            if (m_vipTimer != null)
            {
                m_vipTimer.Stop();
            }
            doInitialize();
        }

        /// <summary>
        /// Replaces the list with the given charids.
        /// </summary>
        public void addMySendList(List<int> charlist)
        {
            m_sendCharList.Clear();
            foreach (int id in charlist)
            {
                m_sendCharList.Add(id);
            }
        }
        public void addOneSendList(int charid)
        {
            m_sendCharList.Add(charid);
        }
        /// <summary>
        /// Membership test on the charids recorded by addMySendList and addOneSendList.
        /// </summary>
        public bool isCharBeSend(int charid)
        {
            if (m_sendCharList.Contains(charid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the record list, holding the same info objects as the input.
        /// </summary>
        public void addMySendRecordList(List<ClientBeDedicatedInfo> list)
        {
            m_mySendRecordList.Clear();
            foreach (ClientBeDedicatedInfo info in list)
            {
                m_mySendRecordList.Add(info);
            }
        }

        public List<ClientBeDedicatedInfo> getMySendRecordList()
        {
            return m_mySendRecordList;
        }


        /// <summary>
        /// Replaces the received list; addOneBeSend appends to it without a duplicate check.
        /// </summary>
        public void addMyBeSendList(List<ClientBeDedicatedInfo> beSendList)
        {
            m_beSendList.Clear();
            foreach (ClientBeDedicatedInfo info in beSendList)
            {
                m_beSendList.Add(info);
            }
        }

        public void addOneBeSend(ClientBeDedicatedInfo beSendInfo)
        {
            m_beSendList.Add(beSendInfo);
        }

        public List<ClientBeDedicatedInfo> getBeSendList()
        {
            return m_beSendList;
        }

        /// <summary>
        /// Replaces the rank list and stores myRank exactly as given.
        /// </summary>
        public void addFlowerRankList(List<ClientFlowerRank> rankList, int myRank)
        {
            m_RankList.Clear();
            foreach (ClientFlowerRank info in rankList)
            {
                m_RankList.Add(info);
            }
            m_myRank = myRank;
        }

        public List<ClientFlowerRank> getFlowerRankList()
        {
            return m_RankList;
        }

        /// <summary>
        /// First entry with that charid, or null.
        /// </summary>
        public ClientFlowerRank getFlowerRankData(int charid)
        {
            foreach (ClientFlowerRank info in m_RankList)
            {
                if (info.charid == charid)
                {
                    return info;
                }
            }
            return null;
        }

        public int getMyRank()
        {
            return m_myRank;
        }

        /// <summary>
        /// Clears and rebuilds through addOneTitle, so duplicate ids in the input stay duplicated.
        /// </summary>
        public void addTitleList(List<int> beSendLis)
        {
            m_xiangQititleList.Clear();
            foreach (int iTitleID in beSendLis)
            {
                addOneTitle(iTitleID);
            }
        }

        public void addOneTitle(int title)
        {
            m_xiangQititleList.Add(title);
        }

        public List<int> getTitleList()
        {
            return m_xiangQititleList;
        }

        /// <summary>
        /// Returns the last title appended, or 0 when the list is empty.
        /// </summary>
        public int getNewstGetTitle()
        {
            if (m_xiangQititleList.Count > 0)
            {
                return m_xiangQititleList[m_xiangQititleList.Count - 1];
            }
            return 0;
        }

        /// <summary>
        /// Linear membership test over the title ids.
        /// </summary>
        public bool hasTitle(int titleID)
        {
            foreach (int vTitleID in m_xiangQititleList)
            {
                if (vTitleID == titleID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A new charid stores the given object as is; an existing one has only its specified
        /// fields overwritten, so partial updates keep the older values.
        /// </summary>
        public void addFriend(ClientFriendInfo taskInfo)
        {
            ClientFriendInfo info = getFriend(taskInfo.charid);
            if (info == null)//不存在
            {
                m_FriendDic[taskInfo.charid] = taskInfo;
            }
            else//存在
            {
                if (taskInfo.rolenameSpecified)
                {
                    info.rolename = taskInfo.rolename;
                }
                if (taskInfo.levelSpecified)
                {
                    info.level = taskInfo.level;
                }
                if (taskInfo.statusSpecified)
                {
                    info.status = taskInfo.status;
                }
                if (taskInfo.isonlineSpecified)
                {
                    info.isonline = taskInfo.isonline;
                }
                if (taskInfo.modelidSpecified)
                {
                    info.modelid = taskInfo.modelid;
                }
                if (taskInfo.powerSpecified)
                {
                    info.power = taskInfo.power;
                }
                if (taskInfo.vipSpecified)
                {
                    info.vip = taskInfo.vip;
                }
            }
        }
        /// <summary>
        /// Counts only entries whose status is 1, which can differ from the dictionary's size.
        /// </summary>
        public int  getFriendCount()
        {
            int count = 0;
            foreach(int id in m_FriendDic.Keys)
            {
                ClientFriendInfo info = m_FriendDic[id];
                if(info.status==1)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Creates the type's list on first use and adds charid once. The list is written back
        /// every time, which is what stores a newly created list. Example: addZan(7, 2) called
        /// twice leaves m_zanList[2] as [7].
        /// </summary>
        public void addZan(int charid,int type)
        {
            List<int> zanCharIds = null;
            if(!m_zanList.ContainsKey(type))
            {
                zanCharIds=new List<int>();
            }
            else
            {
                zanCharIds =m_zanList[type];
            }
            if(!zanCharIds.Contains(charid))
            {
                zanCharIds.Add(charid);
            }
            m_zanList[type]=zanCharIds;
        }

        /// <summary>
        /// False when the type has never been recorded or the charid is not in its list.
        /// </summary>
        public bool getIsZan(int charid,int type)
        {
            if(!m_zanList.ContainsKey(type))
            {
                return false;
            }
            List<int> zanCharIds =m_zanList[type];
            if(zanCharIds.Contains(charid))
            {
                return true;
            }
            return false;
        }
        public void clearZan()
        {
            m_zanList.Clear();
        }
        /// <summary>
        /// Empties the type's list but keeps its key, so getIsZan still finds the type and returns
        /// false for every charid.
        /// </summary>
        public void removeAllZan(int type)
        {
            if(!m_zanList.ContainsKey(type))
            {
                return ;
            }
            List<int> zanCharIds =m_zanList[type];
            zanCharIds.Clear();
        }

        /// <summary>
        /// Replaces the online set with the given charids.
        /// </summary>
        public void addOnlineList(List<int> onlineList)
        {
            m_onLineList.Clear();
            foreach(int charid in onlineList)
            {
                m_onLineList.Add(charid);
            }
        }
        public bool isCharOnLine(int charid)
        {
            if(m_onLineList.Contains(charid))
            {
                return true;
            }
            return false;
        }

        public ClientFriendInfo getFriend(int charid)
        {
            if (m_FriendDic.ContainsKey(charid))
            {
                return m_FriendDic[charid];
            }
            return null;
        }

        public void removeFriend(int charid)
        {
            if (m_FriendDic.ContainsKey(charid))
            {
                m_FriendDic.Remove(charid);
            }
        }

        /// <summary>
        /// Rebuilds and returns the shared buffer for the friend or blacklist status. For any other
        /// status, neither buffer is cleared or filled, and the friend buffer is returned as the
        /// last call left it.
        /// </summary>
        public List<ClientFriendInfo> getFriendListBy(kTargetStatusType status)
        {
            if (status == kTargetStatusType.enmTargetStatusType_Friend)
            {
                m_tempListFriend.Clear();
            }
            else if (status == kTargetStatusType.enmTargetStatusType_Black)
            {
                m_tempListBlack.Clear();
            }
            foreach (int charid in m_FriendDic.Keys)
            {
                ClientFriendInfo info = m_FriendDic[charid];
                if (info.status == (int)status && status == kTargetStatusType.enmTargetStatusType_Friend)
                {
                    m_tempListFriend.Add(info);
                }
                else if (info.status == (int)status && status == kTargetStatusType.enmTargetStatusType_Black)
                {
                    m_tempListBlack.Add(info);
                }
            }
            if (status == kTargetStatusType.enmTargetStatusType_Friend)
            {
                return m_tempListFriend;
            }
            else if (status == kTargetStatusType.enmTargetStatusType_Black)
            {
                return m_tempListBlack;
            }
            return m_tempListFriend;
        }

        public List<ClientRecentTalkInfo> getRecentTalkInfo()
        {
            return m_RecTalkDic;
        }
        /// <summary>
        /// An existing charid is updated in place and keeps its position; a new charid is appended,
        /// after dropping index 0 if 20 entries are already held. Example: with 20 entries, a new
        /// charid removes the first, and the count stays at 20.
        /// </summary>
        public void addRecent(ClientRecentTalkInfo talkInfo)
        {
            foreach (ClientRecentTalkInfo info in m_RecTalkDic)
            {
                if (info.charid == talkInfo.charid)
                {
                    info.rolename = talkInfo.rolename;
                    info.level = talkInfo.level;
                    info.lasttalktime = talkInfo.lasttalktime;
                    info.isonline = talkInfo.isonline;
                    info.modelid = talkInfo.modelid;
                    return;
                }
            }
            if (m_RecTalkDic.Count >= 20)
            {
                m_RecTalkDic.RemoveAt(0);
            }
            m_RecTalkDic.Add(talkInfo);
        }
        /// <summary>
        /// First recent-talk entry with that charid, or null.
        /// </summary>
        public ClientRecentTalkInfo getTalkInfo(int charid)
        {
            foreach (ClientRecentTalkInfo info in m_RecTalkDic)
            {
                if (info.charid == charid)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Fills the shared m_tempPerson from the friend entry (status in m_value) or, failing
        /// that, from the recent-talk entry (m_value 0). With neither, it returns the previous
        /// contents unchanged, so callers should copy the values if they keep them.
        /// </summary>
        public KeyValueVO getPersonData(int charid)
        {
            ClientFriendInfo info = getFriend(charid);
            if (info != null)
            {
                m_tempPerson.m_key = charid;
                m_tempPerson.m_param = info.rolename;
                m_tempPerson.m_value = info.status;
                m_tempPerson.m_value2 = info.modelid;
            }
            else
            {
                ClientRecentTalkInfo tinfo = getTalkInfo(charid);
                if (tinfo != null)
                {
                    m_tempPerson.m_key = charid;
                    m_tempPerson.m_param = tinfo.rolename;
                    m_tempPerson.m_value = 0;
                    m_tempPerson.m_value2 = tinfo.modelid;
                }
            }
            return m_tempPerson;
        }

        /// <summary>
        /// Marks charid as having an unread private message.
        /// </summary>
        public void addNoticeOneNewPrivateChatMsg(int charid)
        {
            m_NewPrivateChatNoticeDic[charid] = true;
        }
        public void clearNoticeOneNewPrivateChatMsg(int charid)
        {
            m_NewPrivateChatNoticeDic[charid] = false;
        }

        /// <summary>
        /// False for a charid never flagged; otherwise the stored flag.
        /// </summary>
        public bool charHasNewPrivateChatMsg(int charid)
        {
            if (!m_NewPrivateChatNoticeDic.ContainsKey(charid))
            {
                return false;
            }
            return m_NewPrivateChatNoticeDic[charid];
        }

        /// <summary>
        /// True if any charid's flag is true; false when the dictionary is empty or every flag has
        /// been cleared.
        /// </summary>
        public bool hasNewMsg()
        {
            foreach (int charid in m_NewPrivateChatNoticeDic.Keys)
            {
                if (m_NewPrivateChatNoticeDic[charid]) return true;
            }
            return false;
        }



        /// <summary>
        /// Campus-grade messages get time_str stamped with the local hour and minute on arrival,
        /// whatever they carried.
        /// </summary>
        public void addChatMsg(MessageChat msg)
        {
            if (msg.channel == (int)kMessageChatType.CAMPUSGRADE)
            {
                msg.time_str = UtilityFunction.getCurHourAndMinStr();
            }
            List<MessageChat> chatList = null;
            int charid = 0;
            // Private chats are keyed by the other party: the sender for incoming messages and
            // dst_charid for outgoing ones. Messages without dst_charid leave chatList null and are
            // not stored.
            if (msg.dst_charidSpecified && msg.dst_charid == GameCommonInfo.MY_UID)//我被别人私聊
            {
                charid = msg.player_id;
                if (m_PrivateChatDic.ContainsKey(msg.player_id))
                {
                    chatList = m_PrivateChatDic[msg.player_id];
                }
                else
                {
                    chatList = new List<MessageChat>();
                }
            }
            else if (msg.dst_charidSpecified && msg.dst_charid != GameCommonInfo.MY_UID)//我的聊天信息
            {
                charid = msg.dst_charid;
                if (m_PrivateChatDic.ContainsKey(msg.dst_charid))
                {
                    chatList = m_PrivateChatDic[msg.dst_charid];
                }
                else
                {
                    chatList = new List<MessageChat>();
                }
            }
            // The list is written back after Add so a newly created list becomes stored under
            // charid.
            if (chatList != null)
            {
                chatList.Add(msg);
                m_PrivateChatDic[charid] = chatList;
            }
        }
        /// <summary>
        /// A missing charid returns a new empty list that is not stored, so adding to it does not
        /// change the history.
        /// </summary>
        public List<MessageChat> getChatMsg(int charid)
        {
            if (m_PrivateChatDic.ContainsKey(charid))
            {
                return m_PrivateChatDic[charid];
            }
            return new List<MessageChat>();
        }
    }

}
