/*
 * Caches the gang state the client receives from the server and answers queries about it. It holds
 * lists of gangs, the player's own gang detail, a parallel "band" detail, join applications, kick
 * votes and member avatars. Server data enters through the add methods and through
 * updateMyGangInfo/updateMyBandInfo. These merge partial updates into the held detail objects,
 * copy ids and names onto the player's role data, show prompts or notices, and return a KeyValueVO
 * whose m_param names the notification for the caller to raise. doInitialize must run before any
 * add or get call, because it creates every collection. Most getters hand back the stored lists
 * themselves, so callers see later changes.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gang;
using com.bridano.v2.character;

namespace CyviDor
{
    /// <summary>
    /// Implements both controller interfaces. Every collection field stays null until doInitialize
    /// runs, so a freshly constructed instance cannot yet take add or get calls.
    /// </summary>
    public class GangApplicationController : IApplicationController, IGangApplicationController
    {
        
        /// <summary>
        /// Filled by addAutoGangList, which also computes boat_level for each entry. removeAutoGang
        /// deletes entries one at a time.
        /// </summary>
        private List<ClientGangGeneralInfo> m_auto_gangList;
        /// <summary>
        /// Replaced wholesale by addGangList and searched linearly by gang_id in getGangInfo.
        /// </summary>
        private List<ClientGangGeneralInfo> m_gangList;
        /// <summary>
        /// Applicants to the player's gang. getApplyMemberList copies this list into
        /// m_tempApplyList instead of returning it directly.
        /// </summary>
        private List<ClientApplyMemberInfo> m_ApplyList;
        /// <summary>
        /// Gang ids the player has applied to. addMyApply does not check for duplicates, and
        /// removeMyApply (List.Remove) drops only the first matching id.
        /// </summary>
        private List<int> m_myApplyList;
        /// <summary>
        /// Keyed by the role id of the member being voted out. The value's apply_roles holds the
        /// role ids of the members who voted for that kick.
        /// </summary>
        private Dictionary<int, ClientBeKickedMemeberInfo> m_beKickListDic;

        /// <summary>
        /// Null means no gang is held. It is created on the first addMyGangInfo and reset to null
        /// by detoryMyGang. getMemeberList, getCaptainID, getGangTech, getGangTechLv,
        /// removeGangMember and the donation percent methods read it without a null check, so they
        /// need a gang to be loaded first.
        /// </summary>
        private ClientGangDetailInfo m_myGangInfo;
        /// <summary>
        /// Maps house id to level, filled from vhouse_lv in addMyGangInfo. Keys are only added or
        /// overwritten, never removed, except when doInitialize replaces the whole dictionary.
        /// </summary>
        private Dictionary<int, int> m_houseDic;
        /// <summary>
        /// Maps role_id to avatar data. addMemeberAvatarList rebuilds it wholesale, and
        /// getTopAvatarMember reads it.
        /// </summary>
        private Dictionary<int, ClientGangMemberAvatarInfos> m_avatarDic;

        private MessageSendGangBussinessInfoNoti m_busMsg;

        #region 方派的数据
        /// <summary>
        /// Band counterpart of m_gangList, replaced wholesale by addBandList and returned as-is by
        /// getBandList.
        /// </summary>
        private List<ClientGangGeneralInfo> m_bandList;
        /// <summary>
        /// Band counterpart of m_myGangInfo. Null means no band. It is reset to null by
        /// detoryMyBand and by doInitialize.
        /// </summary>
        private ClientGangDetailInfo m_myBandInfo;
        #endregion

        #region 我的个人GB数据

        /// <summary>
        /// Set and read only through addMyGBInfo/getMyGBInfo. doInitialize does not clear it, so it
        /// survives a controller reset.
        /// </summary>
        private ClientGangMemberContestPKInfo m_myGB;

        #endregion

        private List<ClientGangMemberAvatarInfos> m_avatarReturnList;
        /// <summary>
        /// Result buffer for getTopAvatarMember. It is created lazily and cleared on every call, so
        /// a list returned earlier changes contents when the method runs again.
        /// </summary>
        private List<KeyValueVO> m_topMemberList;
        /// <summary>
        /// Reused result buffer for getApplyMemberList, with the same lazy creation and per-call
        /// clearing as m_topMemberList.
        /// </summary>
        private List<ClientApplyMemberInfo> m_tempApplyList;
        /// <summary>
        /// Reused result buffer for getCaptainTanHeMembers. It is cleared on each call before the
        /// captain's voter ids are copied in.
        /// </summary>
        private List<int> m_capinTanheList;
        private List<int> m_tempCabinList;

        public GangApplicationController()
        {
        }


        /// <summary>
        /// Allocates fresh collections, dropping any previous contents, and sets both detail
        /// objects to null. It returns true unconditionally. It does not touch m_myGB or the lazily
        /// created result buffers.
        /// </summary>
        public bool doInitialize()
        {
            m_houseDic      = new Dictionary<int, int>();
            m_gangList      = new List<ClientGangGeneralInfo>();
            m_auto_gangList = new System.Collections.Generic.List<com.bridano.v2.gang.ClientGangGeneralInfo>();
            m_ApplyList = new System.Collections.Generic.List<com.bridano.v2.gang.ClientApplyMemberInfo>();
            m_myApplyList = new List<int>();
            m_beKickListDic = new Dictionary<int, com.bridano.v2.gang.ClientBeKickedMemeberInfo>();
            m_avatarDic = new Dictionary<int, com.bridano.v2.gang.ClientGangMemberAvatarInfos>();
            m_myGangInfo = null;

            // 方派的数据
            m_bandList = new List<ClientGangGeneralInfo>();
            m_myBandInfo = null;
            return true;
        }

        /// <summary>
        /// Replaces any previous value. A null argument is stored as-is and later returned by
        /// getMyGBInfo.
        /// </summary>
        public void addMyGBInfo(ClientGangMemberContestPKInfo member)
        {
            m_myGB = member;
        }

        public ClientGangMemberContestPKInfo getMyGBInfo()
        {
            return m_myGB;
        }

        /// <summary>
        /// Resets by rerunning doInitialize, so every cache gets a new instance. Lists that callers
        /// obtained earlier keep their old contents and are no longer the ones this controller
        /// updates.
        /// </summary>
        public void doResetController()
        {
            doInitialize();
        }

        /// <summary>
        /// Clears the index and then keys each entry by role_id. If two entries share a role_id,
        /// the later one wins. A null list throws inside foreach after the clear, leaving the
        /// dictionary empty.
        /// </summary>
        public void addMemeberAvatarList(List<ClientGangMemberAvatarInfos> list)
        {
            m_avatarDic.Clear();
            foreach (ClientGangMemberAvatarInfos avatarInfo in list)
            {
                m_avatarDic[avatarInfo.role_id] = avatarInfo;
            }
        }

        /// <summary>
        /// Returns null both for unknown ids and when the dictionary holds no entry yet.
        /// </summary>
        public ClientGangMemberAvatarInfos getMemberAvatarListBy(int charid)
        {
            if(m_avatarDic.ContainsKey(charid))
            {
                return m_avatarDic[charid];
            }
            return null;
        }

        /// <summary>
        /// Builds one entry per gang member who wears a piece whose avatar type matches avatarType.
        /// Each entry's key is the role id, its value is the avatar id and its param is the display
        /// name. Members without avatar data or without a match are skipped. For example, if member
        /// 101 has avatars [5, 9], cloth 5 has type 2 and cloth 9 has type 1, then avatarType 1
        /// yields (101, 9).
        /// </summary>
        public List<KeyValueVO> getTopAvatarMember(int avatarType)
        {
            if (m_topMemberList == null)
            {
                m_topMemberList = new List<KeyValueVO>();
            }
            else
            {
                m_topMemberList.Clear();
            }

            // Without a gang, the buffer is returned already cleared, so callers get an empty list
            // rather than null.
            if (m_myGangInfo == null)
            {
                return m_topMemberList;
            }
            // Sorts the stored member_list in place by active, so every other reader of the member
            // list sees the new order. The direction comes from UtilityFunction.compareInt.
            m_myGangInfo.member_list.Sort(memberCompare);

            for (int i = 0; i < m_myGangInfo.member_list.Count; ++i)
            {
                ClientGangMemberInfo info = m_myGangInfo.member_list[i];
                ClientGangMemberAvatarInfos avatar = getMemberAvatarListBy(info.role_id);
                if (avatar == null)
                {
                    continue;
                }
                foreach (int avatarId in avatar.avatarids)
                {
                    // The `as` cast yields null both for a missing config row and for a row of
                    // another type. The next check skips both cases.
                    RoleClothConfigData cloth = CDMC.instance.getData(57, avatarId) as RoleClothConfigData;
                    if (cloth == null)
                    {
                        continue;
                    }
                    if (cloth.getAvatarType() == avatarType)
                    {
                        KeyValueVO kv = new KeyValueVO(0, 0);
                        kv.m_key   = info.role_id;
                        kv.m_value = avatarId;
                        kv.m_param = GameFunction.getServerMergeName(info.role_name, info.role_id);
                        m_topMemberList.Add(kv);
                        // Stops at the first matching avatar, so each member contributes at most
                        // one entry. The order of avatarids decides which one is picked.
                        break;
                    }
                }
            }
            return m_topMemberList;
        }
        /// <summary>
        /// Orders members only by their active value and delegates the comparison to
        /// UtilityFunction.compareInt. Members with equal active values have no tie-break.
        /// </summary>
        private int memberCompare(ClientGangMemberInfo kvX, ClientGangMemberInfo kvY)
        {
            return UtilityFunction.compareInt(kvX.active, kvY.active);
        }

        #region 方派
        /// <summary>
        /// Replaces the whole band list with the given entries. Unlike addGangList, it does not
        /// compute boat_level.
        /// </summary>
        public void addBandList(List<ClientGangGeneralInfo> list)
        {
            m_bandList.Clear();
            foreach (ClientGangGeneralInfo info in list)
            {
                m_bandList.Add(info);
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry with a matching gang_id, or null when none
        /// matches.
        /// </summary>
        public ClientGangGeneralInfo getBandInfo(int gangid)
        {
            foreach (ClientGangGeneralInfo info in m_bandList)
            {
                if (gangid == info.gang_id)
                {
                    return info;
                }
            }
            return null;
        }

        public List<ClientGangGeneralInfo> getBandList()
        {
            return m_bandList;
        }
        #endregion

        #region 我的帮派 
        /// <summary>
        /// Merges a possibly partial server detail into m_myBandInfo. A null argument is ignored
        /// before anything is created, so it leaves no band in place. Apart from the two
        /// update-flagged lists, a field is copied only when its Specified flag is set, so fields
        /// the message omits keep their earlier values.
        /// </summary>
        public void addMyBandInfo(ClientGangDetailInfo myGangInfo)
        {
            if (myGangInfo == null)
            {
                return;
            }

            // Creates an empty shell with general_info on the first call, so the field writes
            // below never dereference null.
            if (m_myBandInfo == null)
            {
                m_myBandInfo = new ClientGangDetailInfo();
                m_myBandInfo.general_info = new ClientGangGeneralInfo();
            }
            if (myGangInfo.general_info != null)
            {
                // Accepts only a positive gang_id and mirrors it into the role data's band id. A
                // zero or negative id logs an error and keeps the previous id.
                if (myGangInfo.general_info.gang_id > 0)
                {
                    m_myBandInfo.general_info.gang_id = myGangInfo.general_info.gang_id;
                    AppCC.instance.myPlayerController.getRoleData().setBandID(myGangInfo.general_info.gang_id);
                }
                else
                {
                    Debug.LogError("addMyGangInfo GangID is 0");
                }

                if (myGangInfo.general_info.gang_nameSpecified)
                {
                    AppCC.instance.myPlayerController.getRoleData().setBandName(myGangInfo.general_info.gang_name);
                    m_myBandInfo.general_info.gang_name = myGangInfo.general_info.gang_name;
                }

                if (myGangInfo.general_info.gang_expSpecified)
                {
                    m_myBandInfo.general_info.gang_exp = myGangInfo.general_info.gang_exp;
                    // Derives boat_level from exp through the config lookup whenever exp arrives,
                    // so the two stay consistent.
                    int lv = ConfigDataManagerCenter.getBoatLevel(myGangInfo.general_info.gang_exp);
                    m_myBandInfo.general_info.boat_level = lv;
                }

                if (myGangInfo.general_info.gang_bulletinSpecified)
                {
                    m_myBandInfo.general_info.gang_bulletin = myGangInfo.general_info.gang_bulletin;
                }
                if (myGangInfo.general_info.invitationSpecified)
                {
                    m_myBandInfo.general_info.invitation = myGangInfo.general_info.invitation;
                }
                // Copied even when false, so the stored flag always reflects the latest message.
                m_myBandInfo.general_info.is_update_modellist = myGangInfo.general_info.is_update_modellist;
                if (myGangInfo.general_info.usemodelSpecified)
                {
                    m_myBandInfo.general_info.usemodel = myGangInfo.general_info.usemodel;
                }
                // The model list merge only adds: ids already present are skipped, and ids absent
                // from the update are never removed. For example, stored [3, 7] merged with [7, 8]
                // becomes [3, 7, 8].
                if (myGangInfo.general_info.is_update_modellist)
                {
                    foreach (int item in myGangInfo.general_info.modellist)
                    {
                        if (m_myBandInfo.general_info.modellist.Contains(item))
                        {
                            continue;
                        }
                        m_myBandInfo.general_info.modellist.Add(item);
                    }
                }

                if (myGangInfo.general_info.member_amountSpecified)
                {
                    m_myBandInfo.general_info.member_amount = myGangInfo.general_info.member_amount;
                }

                if (myGangInfo.general_info.captain_nameSpecified)
                {
                    m_myBandInfo.general_info.captain_name = myGangInfo.general_info.captain_name;
                }
                if (myGangInfo.general_info.rankSpecified)
                {
                    m_myBandInfo.general_info.rank = myGangInfo.general_info.rank;
                }
                if (myGangInfo.general_info.pk_powerSpecified)
                {
                    m_myBandInfo.general_info.pk_power = myGangInfo.general_info.pk_power;
                }

                if (myGangInfo.general_info.captain_idSpecified)
                {
                    m_myBandInfo.general_info.captain_id = myGangInfo.general_info.captain_id;
                }

                if (myGangInfo.general_info.gang_typeSpecified)
                {
                    m_myBandInfo.general_info.gang_type = myGangInfo.general_info.gang_type;
                }
            }
            
            // When the flag is set, each incoming member goes through addBandMember, which updates
            // a matching role_id or appends a new one. Members missing from the update stay in the
            // list.
            m_myBandInfo.is_update_memeber = myGangInfo.is_update_memeber;
            if (myGangInfo.is_update_memeber)
            {
                foreach (ClientGangMemberInfo gangMember in myGangInfo.member_list)
                {
                    addBandMember(gangMember);
                }
            }

            #region 免贡献值 原来的出贡献 改为公会经费 
            // Fund is overwritten only when marked present in the message.
            if (myGangInfo.fundSpecified)
            {
               m_myBandInfo.fund = myGangInfo.fund;
            }

            #endregion

            #region 会中仓库的数据初始化
            // Unlike modellist, the warehouse is replaced wholesale when flagged: it is cleared
            // and then refilled from the message.
            m_myBandInfo.is_update_warehouse = myGangInfo.is_update_warehouse;
            if (myGangInfo.is_update_warehouse)
            {
                m_myBandInfo.warehouse.Clear();
                foreach (AttrKeyValue val in myGangInfo.warehouse)
                {
                    m_myBandInfo.warehouse.Add(val);
                }
            }
            #endregion

        }

        public ClientGangDetailInfo getMyBandInfo()
        {
            return m_myBandInfo;
        }

        /// <summary>
        /// Does nothing when no band is held. For a role_id already present, only the Specified
        /// fields are copied, while gang_id is overwritten unconditionally. An unknown role_id
        /// appends the incoming object itself to the list.
        /// </summary>
        public void addBandMember(ClientGangMemberInfo member)
        {
            if (m_myBandInfo == null)
            {
                return;
            }

            ClientGangMemberInfo gangmember = getBandMember(member.role_id);
            if (gangmember != null)
            {
                if (member.role_nameSpecified)
                {
                    gangmember.role_name = member.role_name;
                }
                if (member.role_levelSpecified)
                {
                    gangmember.role_level = member.role_level;
                }

                if (member.role_modelSpecified)
                {
                    gangmember.role_model = member.role_model;
                }

                if (member.jobSpecified)
                {
                    gangmember.job = member.job;
                }

                if (member.gang_positionSpecified)
                {
                    gangmember.gang_position = member.gang_position;
                }
                
                if (member.join_dateSpecified)
                {
                    gangmember.join_date = member.join_date;
                }

                if (member.logout_dateSpecified)
                {
                    gangmember.logout_date = member.logout_date;
                }

                if (member.vip_levelSpecified)
                {
                    gangmember.vip_level = member.vip_level;
                }

                if(member.pk_powerSpecified)
                {
                    gangmember.pk_power = member.pk_power;
                }
                gangmember.gang_id = member.gang_id;
            }
            else
            {
                m_myBandInfo.member_list.Add(member);
            }
        }

        /// <summary>
        /// Linear scan by role_id. It returns null when there is no band or no match.
        /// </summary>
        public ClientGangMemberInfo getBandMember(int charid)
        {
            if (m_myBandInfo == null)
            {
                return null;
            }
            foreach (ClientGangMemberInfo info in m_myBandInfo.member_list)
            {
                if (info.role_id == charid)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the first member with that id. The break after Remove is required, because
        /// changing a List during foreach makes the next enumerator step throw.
        /// </summary>
        public void removeBandMember(int charid)
        {
            if (m_myBandInfo == null)
            {
                return;
            }
            foreach (ClientGangMemberInfo info in m_myBandInfo.member_list)
            {
                if (info.role_id == charid)
                {
                    m_myBandInfo.member_list.Remove(info);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself and needs a band to be loaded, since m_myBandInfo is not
        /// null-checked here.
        /// </summary>
        public List<ClientGangMemberInfo> getBandMemeberList()
        {
            return m_myBandInfo.member_list;
        }

        /// <summary>
        /// Finds the captain by the job value on member records, not by general_info.captain_id. It
        /// returns 0 when no band is held or no member has the captain job.
        /// </summary>
        public int getBandCaptainID()
        {
            if (m_myBandInfo == null)
            {
                return 0;
            }
            foreach (ClientGangMemberInfo info in m_myBandInfo.member_list)
            {
                if (info.job == kGangJobType.GangJobType_Captain)
                {
                    return info.role_id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Drops the band detail, clears the band id and name on role data, then raises the destroy
        /// notification. The band list and other caches are left untouched.
        /// </summary>
        public void detoryMyBand()
        {
            m_myBandInfo = null;
            AppCC.instance.myPlayerController.getRoleData().setBandID(0);
            AppCC.instance.myPlayerController.getRoleData().setBandName(string.Empty);
            ApplicationFacade.getInstance().SendNotification("DESTORY_MY_BAND_NOTI");
        }

        #endregion

        /// <summary>
        /// Replaces the list contents and writes boat_level into each incoming object, so the
        /// caller's objects are changed too.
        /// </summary>
        public void addAutoGangList(List<ClientGangGeneralInfo> list)
        {
            m_auto_gangList.Clear();
            foreach (ClientGangGeneralInfo info in list)
            {
                int lv = ConfigDataManagerCenter.getBoatLevel(info.gang_exp);
                info.boat_level = lv;
                m_auto_gangList.Add(info);
            }
        }

        /// <summary>
        /// Linear scan by gang_id over the auto list. It returns null when no entry matches.
        /// </summary>
        public ClientGangGeneralInfo getAutoGangInfo(int gangid)
        {
            foreach (ClientGangGeneralInfo info in m_auto_gangList)
            {
                if (gangid == info.gang_id)
                {
                    return info;
                }
            }
            return null;
        }

        public List<ClientGangGeneralInfo> getAutoGangList()
        {
            return m_auto_gangList;
        }


        /// <summary>
        /// Removes the first entry with the given gang_id. The break keeps the foreach from
        /// advancing over a modified list.
        /// </summary>
        public void removeAutoGang(int gangid)
        {
            foreach (ClientGangGeneralInfo info in m_auto_gangList)
            {
                if (gangid == info.gang_id)
                {
                    m_auto_gangList.Remove(info);
                    break;
                }
            }
        }

        /// <summary>
        /// Same replacement as addAutoGangList but for m_gangList, including the boat_level
        /// computed from gang_exp.
        /// </summary>
        public void addGangList(List<ClientGangGeneralInfo> list)
        {
            m_gangList.Clear();
            foreach (ClientGangGeneralInfo info in list)
            {
                int lv = ConfigDataManagerCenter.getBoatLevel(info.gang_exp);
                info.boat_level = lv;
                m_gangList.Add(info);
            }
        }
        

        /// <summary>
        /// Linear scan by gang_id over m_gangList. It returns null when no entry matches.
        /// </summary>
        public ClientGangGeneralInfo getGangInfo(int gangid)
        {
            foreach (ClientGangGeneralInfo info in m_gangList)
            {
                if (gangid == info.gang_id)
                {
                    return info;
                }
            }
            return null;
        }

        public List<ClientGangGeneralInfo> getGangList()
        {
            return m_gangList;
        }
        

        /// 添加帮派申请列表
        public void addApplyMemberList(List<ClientApplyMemberInfo> list)
        {
            // Replaces the stored applicants with the given list. Entries are added without any
            // duplicate check.
            m_ApplyList.Clear();
            foreach (ClientApplyMemberInfo info in list)
            {
                m_ApplyList.Add(info);
            }
        }

        /// <summary>
        /// Removes the first applicant with that role id and breaks immediately so the enumerator
        /// is not advanced over the changed list.
        /// </summary>
        public void removeApplyMember(int charid)
        {
            foreach (ClientApplyMemberInfo info in m_ApplyList)
            {
                if (info.role_id == charid)
                {
                    m_ApplyList.Remove(info);
                    break;
                }
            }
        }

        /// <summary>
        /// Copies applicants in stored order into the reused buffer, stopping once `count` entries
        /// have been taken. With three applicants the buffer holds those three. The returned list
        /// is the shared buffer, not m_ApplyList.
        /// </summary>
        public List<ClientApplyMemberInfo> getApplyMemberList()
        {
            GangConstConfigData gangconfig = ConfigDataManagerCenter.getInstance().getData(136, 4) as GangConstConfigData;
            int count = 9999;
            if (m_tempApplyList == null)
            {
                m_tempApplyList = new List<ClientApplyMemberInfo>();
            }
            else
            {
                m_tempApplyList.Clear();
            }
            for (int i = 0; i < m_ApplyList.Count; ++i)
            {
                if (i >= count)
                {
                    break;
                }
                ClientApplyMemberInfo info = m_ApplyList[i];
                m_tempApplyList.Add(info);
            }
            return m_tempApplyList;
        }

        /// <summary>
        /// Replaces the player's applied gang ids with the given ones, in order and duplicates
        /// included.
        /// </summary>
        public void addMyApplyList(List<int> list)
        {
            m_myApplyList.Clear();
            foreach (int gangid in list)
            {
                m_myApplyList.Add(gangid);
            }
        }

        public void addMyApply(int gangid)
        {
            m_myApplyList.Add(gangid);
        }

        public void removeMyApply(int gangid)
        {
            m_myApplyList.Remove(gangid);
        }

        /// <summary>
        /// True when at least one stored entry equals gangid.
        /// </summary>
        public bool isGangApply(int gangid)
        {
            if (m_myApplyList.Contains(gangid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when all of the following hold: role data has a positive gang id, a
        /// boss message exists, its boss_index is above 1, and the player's member record has the
        /// captain or ChanglaoIdentify job. Each failed check returns false at once.
        /// </summary>
        public bool canBossReset()
        {
            int gangid = AppCC.instance.myPlayerController.getRoleData().getGangID();
            if (gangid <= 0)
            {
                return false;
            }
            MessageGangBossInfoNoti msg = GangProxy.getGangBossMsg();
            if (msg == null)
            {
                return false;
            }

            // A boss_index of 0 or 1 rules out a reset.
            if (msg.boss_index <= 1)
            {
                return false;
            }
            
            // The player's own record comes from m_myGangInfo. When no gang detail is held,
            // getGangMember returns null and the method answers false.
            ClientGangMemberInfo member = getGangMember(GameCommonInfo.MY_UID);
            if (member == null)
            {
                return false;
            }
            if (member.job == kGangJobType.GangJobType_Captain || member.job == kGangJobType.ChanglaoIdentify)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// An empty list clears all kick entries. Otherwise, each incoming entry is handled by
        /// role_id: an existing key with empty apply_roles is deleted, an existing key with voters
        /// has its stored voter list replaced, and a new key stores the incoming object. For
        /// example, stored {5: [1, 2]} with input {5: [3]} becomes {5: [3]}. Keys that are not
        /// mentioned stay as they were.
        /// </summary>
        public void addBeKickList(List<ClientBeKickedMemeberInfo> list)
        {           
            if (list.Count == 0)
            {
                m_beKickListDic.Clear();
                return;
            }

            foreach (ClientBeKickedMemeberInfo kickinfo in list)
            {
                if (m_beKickListDic.ContainsKey(kickinfo.role_id))
                {
                    ClientBeKickedMemeberInfo info = m_beKickListDic[kickinfo.role_id];
                    if (kickinfo.apply_roles.Count == 0)
                    {
                        m_beKickListDic.Remove(kickinfo.role_id);
                    }
                    else
                    {
                        info.apply_roles.Clear();
                        foreach (int id in kickinfo.apply_roles)
                        {
                            info.apply_roles.Add(id);
                        }
                        // Writes back the same stored object. The voter list was already updated
                        // in place above.
                        m_beKickListDic[kickinfo.role_id] = info;
                    }
                    continue;
                }
                m_beKickListDic[kickinfo.role_id] = kickinfo;
            }
        }

        /// <summary>
        /// Removes only the player's own id from the target's voter list. The entry itself stays,
        /// even when its voter list becomes empty.
        /// </summary>
        public void removeBeKick(int charid)
        {
            if (m_beKickListDic.ContainsKey(charid))
            {
                ClientBeKickedMemeberInfo info = m_beKickListDic[charid];
                foreach (int id in info.apply_roles)
                {
                    if (id == GameCommonInfo.MY_UID)
                    {
                        info.apply_roles.Remove(id);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates an entry for charid when none exists, then adds the player's id once. Repeated
        /// calls do not add duplicate votes.
        /// </summary>
        public void addBeKick(int charid)
        {
            ClientBeKickedMemeberInfo info = null;
            if (!m_beKickListDic.ContainsKey(charid))
            {
                info = new ClientBeKickedMemeberInfo();
                info.role_id = charid;
            }
            else
            {
                info = m_beKickListDic[charid];
            }
            if (!info.apply_roles.Contains(GameCommonInfo.MY_UID))
            {
                info.apply_roles.Add(GameCommonInfo.MY_UID);
            }
            m_beKickListDic[charid] = info;
        }

        /// <summary>
        /// Looks up the captain by job in m_myGangInfo, which must be loaded. It returns 0 when no
        /// member has the captain job.
        /// </summary>
        public int getCaptainID()
        {
            foreach (ClientGangMemberInfo info in m_myGangInfo.member_list)
            {
                if (info.job == kGangJobType.GangJobType_Captain)
                {
                    return info.role_id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sums the donation of each voter against charid who is still found in the gang. Voters
        /// who are no longer members are skipped. For example, voters 11 and 12 with donations 300
        /// and 200 give 500, and a target without an entry gives 0.
        /// </summary>
        public int getBeKickTotleGold(int charid)
        {
            if (!m_beKickListDic.ContainsKey(charid))
            {
                return 0;
            }
            int donation = 0;
            ClientBeKickedMemeberInfo info = m_beKickListDic[charid];
            foreach (int id in info.apply_roles)
            {
                ClientGangMemberInfo member = getGangMember(id);
                if (member == null)
                {
                    continue;
                }
                donation += member.donation;
            }
            return donation;
        }

        /// <summary>
        /// Copies the ids of members voting against the captain into the reused buffer. When no
        /// captain is found, the lookup uses key 0 and normally yields an empty list.
        /// </summary>
        public List<int> getCaptainTanHeMembers()
        {
            int captianid = getCaptainID();
            if (m_capinTanheList == null)
            {
                m_capinTanheList = new List<int>();
            }
            else
            {
                m_capinTanheList.Clear();
            }
            if (m_beKickListDic.ContainsKey(captianid))
            {
                ClientBeKickedMemeberInfo info = m_beKickListDic[captianid];

                foreach (int id in info.apply_roles)
                {
                    m_capinTanheList.Add(id);
                }
            }
            return m_capinTanheList;
        }

        /// <summary>
        /// True only if the target has a kick entry and the player's id is among its voters.
        /// </summary>
        public bool isMeApplyKickYet(int charid)
        {
            if (!m_beKickListDic.ContainsKey(charid))
            {
                return false;
            }
            ClientBeKickedMemeberInfo info = m_beKickListDic[charid];

            foreach (int id in info.apply_roles)
            {
                if (id == GameCommonInfo.MY_UID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the value of the first setting whose key equals the enum's integer value. It
        /// returns 0 when no gang is held or the key is absent, so a stored 0 cannot be told apart
        /// from a missing setting.
        /// </summary>
        public int getGangSetValue(kGangSetting key)
        {
            if(m_myGangInfo == null)
            {
                return 0;
            }
            foreach (AttrKeyValue val in m_myGangInfo.general_info.gang_setting)
            {
                if (val.key == (int)key)
                {
                    return val.value;
                }
            }
            return 0;
        }

        /// 设置我的帮派信息
        public void addMyGangInfo(ClientGangDetailInfo myGangInfo)
        {
            // The empty shell is created before the null-argument check. Calling this with null
            // therefore still leaves m_myGangInfo non-null, which null-checking methods then treat
            // as a held gang.
            if (m_myGangInfo == null)
            {
                m_myGangInfo = new ClientGangDetailInfo();
                m_myGangInfo.general_info = new ClientGangGeneralInfo();
            }
            if (myGangInfo == null)
            {
                return;
            }
            if (myGangInfo.general_info != null)
            {
                if (myGangInfo.general_info.gang_id > 0)
                {
                    m_myGangInfo.general_info.gang_id = myGangInfo.general_info.gang_id;
                    // Mirrors the accepted gang id into the role data's gang id. The band path
                    // uses the separate band id instead.
                    AppCC.instance.myPlayerController.getRoleData().setGangID(myGangInfo.general_info.gang_id);
                }
                else
                {
                    Debug.LogError("addMyGangInfo GangID is 0");
                }

                if (myGangInfo.general_info.gang_nameSpecified)
                {
                    AppCC.instance.myPlayerController.getRoleData().setGangName(myGangInfo.general_info.gang_name);
                    m_myGangInfo.general_info.gang_name = myGangInfo.general_info.gang_name;
                }
                // Settings are replaced only when the update carries at least one entry. An empty
                // list keeps the previous settings instead of clearing them.
                if (myGangInfo.general_info.gang_setting.Count > 0)
                {
                    m_myGangInfo.general_info.gang_setting.Clear();
                    m_myGangInfo.general_info.gang_setting.AddRange(myGangInfo.general_info.gang_setting);
                }
                // Merges house levels by key into m_houseDic. Houses missing from this update keep
                // their earlier level.
                foreach (AttrKeyValue val in myGangInfo.general_info.vhouse_lv)
                {
                    m_houseDic[val.key] = val.value;
                }

                if (myGangInfo.general_info.gang_expSpecified)
                {
                    m_myGangInfo.general_info.gang_exp = myGangInfo.general_info.gang_exp;
                    int lv = ConfigDataManagerCenter.getBoatLevel(myGangInfo.general_info.gang_exp);
                    m_myGangInfo.general_info.boat_level = lv;
                }

                if (myGangInfo.general_info.gang_bulletinSpecified)
                {
                    m_myGangInfo.general_info.gang_bulletin = myGangInfo.general_info.gang_bulletin;
                }
                if (myGangInfo.general_info.invitationSpecified)
                {
                    m_myGangInfo.general_info.invitation = myGangInfo.general_info.invitation;
                }

                m_myGangInfo.general_info.is_update_modellist = myGangInfo.general_info.is_update_modellist;

                if (myGangInfo.general_info.gang_typeSpecified)
                {
                    m_myGangInfo.general_info.gang_type = myGangInfo.general_info.gang_type;
                }

                if (myGangInfo.general_info.usemodelSpecified)
                {
                    m_myGangInfo.general_info.usemodel = myGangInfo.general_info.usemodel;
                }
                // Same add-only merge as the band model list: existing ids are skipped and none
                // are removed.
                if (myGangInfo.general_info.is_update_modellist)
                {
                    foreach (int item in myGangInfo.general_info.modellist)
                    {
                        if (m_myGangInfo.general_info.modellist.Contains(item))
                        {
                            continue;
                        }
                        m_myGangInfo.general_info.modellist.Add(item);
                    }
                }
                if (myGangInfo.general_info.member_amountSpecified)
                {
                    m_myGangInfo.general_info.member_amount = myGangInfo.general_info.member_amount;
                }
                
                if (myGangInfo.general_info.rankSpecified)
                {
                    m_myGangInfo.general_info.rank = myGangInfo.general_info.rank;
                }
                if (myGangInfo.general_info.pk_powerSpecified)
                {
                    m_myGangInfo.general_info.pk_power = myGangInfo.general_info.pk_power;
                }               
                if (myGangInfo.general_info.captain_nameSpecified)
                {
                    m_myGangInfo.general_info.captain_name = myGangInfo.general_info.captain_name;
                }

                if (myGangInfo.general_info.captain_idSpecified)
                {
                    m_myGangInfo.general_info.captain_id = myGangInfo.general_info.captain_id;
                }

                if (myGangInfo.general_info.usemodelSpecified)
                {
                    m_myGangInfo.general_info.usemodel = myGangInfo.general_info.usemodel;
                }
            }
            // Members are merged through addGangMember by role_id. Members absent from the message
            // are not removed here; they are removed only by exit and kick handling.
            m_myGangInfo.is_update_memeber = myGangInfo.is_update_memeber;
            if (myGangInfo.is_update_memeber)
            {
                foreach (ClientGangMemberInfo gangMember in myGangInfo.member_list)
                {
                    addGangMember(gangMember);
                }
            }
            // Tech entries are merged by key through addGangTech, which updates an existing value
            // or appends a new entry.
            m_myGangInfo.is_update_tech = myGangInfo.is_update_tech;
            if (myGangInfo.is_update_tech)
            {
                foreach (AttrKeyValue gangTech in myGangInfo.gang_tech)
                {
                    addGangTech(gangTech);
                }
            }

            #region 原来的出贡献 改为公会经费 
            if (myGangInfo.fundSpecified)
            {
                m_myGangInfo.fund = myGangInfo.fund;
            }
            
            #endregion

            #region 会中仓库的数据初始化
            // When flagged, the warehouse is cleared and refilled, so it matches the message
            // exactly.
            m_myGangInfo.is_update_warehouse = myGangInfo.is_update_warehouse;
            if (myGangInfo.is_update_warehouse)
            {
                m_myGangInfo.warehouse.Clear();
                foreach (AttrKeyValue val in myGangInfo.warehouse)
                {
                    m_myGangInfo.warehouse.Add(val);
                }
            }
            #endregion
        }
        
        public ClientGangDetailInfo MyGangInfo()
        {
            return m_myGangInfo;
        }

        /// <summary>
        /// Houses without a stored level report level 1, not 0.
        /// </summary>
        public int getHouseLv(int houseid)
        {
            if (m_houseDic.ContainsKey(houseid))
            {
                return m_houseDic[houseid];
            }
            return 1;
        }

        #region 方派
        /// <summary>
        /// Applies a band change message and returns a KeyValueVO whose m_param names the
        /// notification to raise. Kicked, Exit, Demission and Update return null when no band is
        /// held. Create and Join run regardless. m_key is set to the player's id only when the
        /// player was kicked; otherwise it stays 0.
        /// </summary>
        public KeyValueVO updateMyBandInfo(MessageChangeInfoNoti msg)
        {
            if (msg.changetype == kGangChangeType.GangChangeType_Kicked || 
                msg.changetype == kGangChangeType.GangChangeType_Exit || 
                msg.changetype == kGangChangeType.GangChangeType_Demission || 
                msg.changetype == kGangChangeType.GangChangeType_Update)
            {
                if (m_myBandInfo == null)
                {
                    return null;
                }
            }
            KeyValueVO info = new KeyValueVO(0, 0);
            if (msg.changetype == kGangChangeType.GangChangeType_Create)
            {
                info.m_param = "CREATE_BAND_NOTI";
                addMyBandInfo(msg.own_gang_detail_info);
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2094), true, PromptDefine.AudioStyle.Common);
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiCreateRole);
                AppCC.instance.myPlayerApplicationController().getPlayer().updateHeadGangInfo();
            }
            else if (msg.changetype == kGangChangeType.GangChangeType_Join)
            {
                // The player counts as newly joining only if their id appears in the detail's
                // member list while no band is held yet. Any other Join is treated as other
                // players joining, handled through newersInfo.
                bool isMeJoinBand = false;
                if (msg.own_gang_detail_info != null)
                {
                    foreach (ClientGangMemberInfo member in msg.own_gang_detail_info.member_list)
                    {
                        if (member.role_id == GameCommonInfo.MY_UID)
                        {
                            if (m_myBandInfo == null)
                            {
                                isMeJoinBand = true;
                                break;
                            }
                        }
                    }
                }

                if (isMeJoinBand)
                {
                    info.m_param = "PLAYER_ME_JOIN_BAND_NOTI";
                    addMyBandInfo(msg.own_gang_detail_info);
                    // Dereferencing own_gang_detail_info here is reached only when isMeJoinBand is
                    // true, and that requires the detail to be non-null.
                    string gangName = ConfigDataManagerCenter.getServerMergeGangName(msg.own_gang_detail_info.general_info.gang_name, msg.own_gang_detail_info.general_info.gang_id);
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2095, gangName), true, PromptDefine.AudioStyle.Common);
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiCreateRole);
                    AppCC.instance.myPlayerApplicationController().getPlayer().updateHeadGangInfo();
                }
                else
                {
                    info.m_param = "PLAYER_JOIN_BAND_NOTI";
                    // Each newcomer is merged into the band and announced by name, one prompt per
                    // member.
                    foreach (ClientGangMemberInfo member in msg.newersInfo)
                    {
                        addBandMember(member);
                        string roleName = GameFunction.getServerMergeName(member.role_name, member.role_id);
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2096, roleName), true, PromptDefine.AudioStyle.Common);
                    }
                }
            }
            else if (msg.changetype == kGangChangeType.GangChangeType_Kicked)
            {
                info.m_param = "PLAYER_BE_KICK_BAND_NOTI";
                foreach (int charid in msg.exitlist)
                {
                    // The display name is captured before removeBandMember, because the record is
                    // gone afterwards and the prompt would have no name.
                    ClientGangMemberInfo member = getBandMember(charid);
                    string playerName = string.Empty;
                    if (member != null)
                    {
                        playerName = GameFunction.getServerMergeName(member.role_name, member.role_id);
                    }
                    removeBandMember(charid);
                    // When the player is among those kicked, the band is destroyed and the loop
                    // stops. The remaining ids need no handling since the whole band detail is
                    // dropped.
                    if (charid == GameCommonInfo.MY_UID)
                    {
                        info.m_key = charid;
                        detoryMyBand();
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2098), true, PromptDefine.AudioStyle.Common);
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                        break;
                    }
                    else
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2097, playerName), true, PromptDefine.AudioStyle.Common);
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                    }
                }
            }
            else if (msg.changetype == kGangChangeType.GangChangeType_Exit)
            {
                info.m_param = "PLAYER_EXIT_BAND_NOTI";
                foreach (int charid in msg.exitlist)
                {
                    ClientGangMemberInfo member = getBandMember(charid);
                    string playerName = string.Empty;
                    if (member != null)
                    {
                        playerName = GameFunction.getServerMergeName(member.role_name, member.role_id);
                    }
                    removeBandMember(charid);
                    // Same handling as a kick, except that m_key is not set, so callers can tell
                    // an exit from a kick by the key as well as by m_param.
                    if (charid == GameCommonInfo.MY_UID)
                    {
                        detoryMyBand();
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2100), true, PromptDefine.AudioStyle.Common);
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                        break;
                    }
                    else
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2099, playerName), true, PromptDefine.AudioStyle.Common);
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                    }
                }
            }
            else if (msg.changetype == kGangChangeType.GangChangeType_Demission)
            {
                // Dissolution drops the band without using any of the message's member lists.
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                info.m_param = "DISMISS_BAND_NOTI";
                detoryMyBand();
            }
            else if (msg.changetype == kGangChangeType.GangChangeType_Update)
            {
                // Update merges the detail only when one is present. An Update without a detail
                // still returns the details notification name.
                info.m_param = "MY_BAND_DETAILS_NOTI";
                if (msg.own_gang_detail_info != null)
                {
                    addMyBandInfo(msg.own_gang_detail_info);
                }
            }
            return info;
        }
        #endregion

        /// <summary>
        /// Gang counterpart of updateMyBandInfo, with the same null return for Kicked, Exit,
        /// Demission and Update without a gang. Messages go out as center notices via the
        /// ADD_NOTICE_SHOW notification, and only when getFakeGangCenterVO returns a non-null
        /// notice.
        /// </summary>
        public KeyValueVO updateMyGangInfo(MessageChangeInfoNoti msg)
        {
            if (msg.changetype == kGangChangeType.GangChangeType_Kicked || msg.changetype == kGangChangeType.GangChangeType_Exit || msg.changetype == kGangChangeType.GangChangeType_Demission || msg.changetype == kGangChangeType.GangChangeType_Update)
            {
                if (m_myGangInfo == null)
                {
                    return null;
                }
            }
            KeyValueVO info = new KeyValueVO(0, 0);
            if (msg.changetype == kGangChangeType.GangChangeType_Create)
            {
                info.m_param = "CREATE_GANG_NOTI";
                addMyGangInfo(msg.own_gang_detail_info);
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(405), true, PromptDefine.AudioStyle.Common);
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiCreateRole);
                AppCC.instance.myPlayerApplicationController().getPlayer().updateHeadGangInfo();
            }

            else if (msg.changetype == kGangChangeType.GangChangeType_Join)
            {
                // Same rule as for bands: the player has joined only if their id is in the member
                // list while no gang is held.
                bool isMeJoinGang = false;
                if (msg.own_gang_detail_info != null)
                {
                    foreach (ClientGangMemberInfo member in msg.own_gang_detail_info.member_list)
                    {
                        if (member.role_id == GameCommonInfo.MY_UID)
                        {
                            if (m_myGangInfo == null)
                            {
                                isMeJoinGang = true;
                                break;
                            }
                        }
                    }
                }

                if (isMeJoinGang)
                {
	                info.m_param = "PLAYER_ME_JOIN_GANG_NOTI";
                    addMyGangInfo(msg.own_gang_detail_info);
                    //发送自己加入新帮派的跑马灯
                    string gangName = ConfigDataManagerCenter.getServerMergeGangName(msg.own_gang_detail_info.general_info.gang_name, msg.own_gang_detail_info.general_info.gang_id);
                    CenterNoticeVO noticeVO = GameFunction.getFakeGangCenterVO(LanguageConfig.instance.getCommonString(406, gangName));
				    if (noticeVO != null)
				    {
					    ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", noticeVO);
                    }
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiCreateRole);
                    AppCC.instance.myPlayerApplicationController().getPlayer().updateHeadGangInfo();
                }
                else
                {
	                info.m_param = "PLAYER_JOIN_GANG_NOTI";
                    // Each newcomer from newersInfo is merged through addGangMember and announced
                    // by name in its own center notice.
                    foreach (ClientGangMemberInfo member in msg.newersInfo)
                    {
                        addGangMember(member);
                        string roleName = GameFunction.getServerMergeName(member.role_name, member.role_id);
                        CenterNoticeVO noticeVO = GameFunction.getFakeGangCenterVO(LanguageConfig.instance.getCommonString(407, roleName));
					    if (noticeVO != null)
					    {
						    ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", noticeVO);
					    }
                    }
                }
            }

            else if (msg.changetype == kGangChangeType.GangChangeType_Kicked)
            {
	            info.m_param = "PLAYER_BE_KICK_GANG_NOTI";
                foreach (int charid in msg.exitlist)
                {
                    // The name is read before removeGangMember so the notice can still show it
                    // after the record is deleted.
                    ClientGangMemberInfo member = getGangMember(charid);
                    string playerName = string.Empty;
                    if (member != null)
                    {
                        playerName = GameFunction.getServerMergeName(member.role_name, member.role_id);                        
                    }
                    removeGangMember(charid);
                    // When the player is among those kicked, m_key carries the player's id, the
                    // gang is destroyed, and later ids are skipped.
                    if (charid == GameCommonInfo.MY_UID)
                    {
                        info.m_key = charid;
                        detoryMyGang();
                        CenterNoticeVO noticeVO = GameFunction.getFakeGangCenterVO(LanguageConfig.instance.getCommonString(409));
                        if (noticeVO != null)
                        {
                            ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", noticeVO);
                        }
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                        break;
                    }
                    else
                    {
                        CenterNoticeVO noticeVO = GameFunction.getFakeGangCenterVO(LanguageConfig.instance.getCommonString(408, playerName));
                        if (noticeVO != null)
                        {
                            ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", noticeVO);
                        }
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                    }
                }
            }

            else if (msg.changetype == kGangChangeType.GangChangeType_Exit)
            {
	            info.m_param = "PLAYER_EXIT_GANG_NOTI";
                foreach (int charid in msg.exitlist)
                {
                    ClientGangMemberInfo member = getGangMember(charid);
                    string playerName = string.Empty;
                    if (member != null)
                    {
                        playerName = GameFunction.getServerMergeName(member.role_name, member.role_id);                        
                    }
                    removeGangMember(charid);

                    // The player leaving destroys the gang and ends the loop. Other leavers each
                    // get their own named notice.
                    if (charid == GameCommonInfo.MY_UID)
                    {
                        detoryMyGang();
                        CenterNoticeVO noticeVO = GameFunction.getFakeGangCenterVO(LanguageConfig.instance.getCommonString(411));
                        if (noticeVO != null)
                        {
                            ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", noticeVO);
                        }
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                        break;
                    }
                    else
                    {
                        CenterNoticeVO noticeVO = GameFunction.getFakeGangCenterVO(LanguageConfig.instance.getCommonString(410, playerName));
                        if (noticeVO != null)
                        {
                            ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", noticeVO);
                        }
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                    }
                }
            }

            else if (msg.changetype == kGangChangeType.GangChangeType_Demission)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiDeleteRole);
                info.m_param = "DISMISS_GANG_NOTI";
                detoryMyGang();
            }

            else if (msg.changetype == kGangChangeType.GangChangeType_Update)
            {
	            // Update merges the detail only when present. The details notification name is
	            // returned in either case.
	            info.m_param = "MY_GANG_DETAILS_NOTI";
                if (msg.own_gang_detail_info != null)
                {
                    addMyGangInfo(msg.own_gang_detail_info);
                }
            }
            return info;
        }

        /// <summary>
        /// Unlike detoryMyBand, this also refreshes the player's head gang display after the
        /// notification.
        /// </summary>
        public void detoryMyGang()
        {
            m_myGangInfo = null;
            AppCC.instance.myPlayerController.getRoleData().setGangID(0);
            AppCC.instance.myPlayerController.getRoleData().setGangName(string.Empty);
            ApplicationFacade.getInstance().SendNotification("MY_GANG_DESTORY_NOTI");
            AppCC.instance.myPlayerApplicationController().getPlayer().updateHeadGangInfo();
        }

        /// <summary>
        /// Returns the stored member list itself and needs m_myGangInfo to be loaded.
        /// </summary>
        public List<ClientGangMemberInfo> getMemeberList()
        {
            return m_myGangInfo.member_list;
        }

        /// <summary>
        /// Returns the member's share of all donations in units of 1/10000, truncated toward zero.
        /// For example, 250 out of a total of 1000 gives 0.25, which becomes 2500. The member must
        /// exist in the loaded gang, because info is dereferenced without a check.
        /// </summary>
        public int getPercentIntBy(int charid)
        {
            
            int totleGold = 0;
            foreach (ClientGangMemberInfo member in m_myGangInfo.member_list)
            {
                totleGold += member.donation;
            }
            ClientGangMemberInfo info = getGangMember(charid);
            int mygold = info.donation;
            float result = (float)mygold / (float)totleGold;
            int a = (int)(result * 10000);
            return a;
        }

        /// <summary>
        /// Sums donation over every member of the loaded gang. Members without data contribute
        /// their default donation.
        /// </summary>
        public int getTotleVoteGold()
        {
            int totleGold = 0;
            foreach (ClientGangMemberInfo member in m_myGangInfo.member_list)
            {
                totleGold += member.donation;
            }

            return totleGold; 
        }

        /// <summary>
        /// Formats the member's donation share as a percentage with one decimal followed by "%".
        /// For example, 250 out of 1000 gives "25.0%". "f1" formats with the current culture, so
        /// the decimal separator follows it.
        /// </summary>
        public string getPercentBy(int charid)
        {
            int totleGold = 0;
            foreach (ClientGangMemberInfo member in m_myGangInfo.member_list)
            {
                totleGold += member.donation;
            }
            ClientGangMemberInfo info = getGangMember(charid);
            int mygold = info.donation;
            float result = (float)mygold / (float)totleGold;
            float a = result * 100;
            string s = a.ToString("f1");            
            return StringUtils.combine(s, "%");
        }

        /// <summary>
        /// Does nothing when no gang is held. An existing tech with the same key gets its value
        /// overwritten; otherwise the incoming entry is appended.
        /// </summary>
        public void addGangTech(AttrKeyValue kv)
        {
            if (m_myGangInfo == null)
            {
                return;
            }

            AttrKeyValue tech = getGangTech(kv.key);
            if (tech != null)
            {
                tech.value = kv.value;
            }
            else
            {
                m_myGangInfo.gang_tech.Add(kv);
            }
        }

        /// <summary>
        /// Linear scan by key. It needs a loaded gang and returns null when the tech is absent.
        /// </summary>
        public AttrKeyValue getGangTech(int techID)
        {
            foreach (AttrKeyValue tech in m_myGangInfo.gang_tech)
            {
                if (tech.key == techID)
                {
                    return tech;
                }
            }
            return null;
        }


        /// <summary>
        /// Differs from addBandMember: gang_id, donation, active and pk_power are overwritten
        /// unconditionally, and cabinskilllist is replaced only when the update carries entries.
        /// Join and logout dates are not merged here. Unknown role ids are appended as-is.
        /// </summary>
        public void addGangMember(ClientGangMemberInfo member)
        {
            if (m_myGangInfo == null)
            {
                return;
            }

            ClientGangMemberInfo gangmember = getGangMember(member.role_id);
            if (gangmember != null)
            {
                if (member.role_nameSpecified)
                {
                    gangmember.role_name = member.role_name;
                }
                if (member.role_levelSpecified)
                {
                    gangmember.role_level = member.role_level;
                }
                if (member.vip_levelSpecified)
                {
                    gangmember.vip_level = member.vip_level;
                }
                if (member.role_modelSpecified)
                {
                    gangmember.role_model = member.role_model;
                }

                if (member.jobSpecified)
                {
                    gangmember.job = member.job;
                }

                if (member.gang_positionSpecified)
                {
                    gangmember.gang_position = member.gang_position;
                }
                // An empty skill list in the update keeps the previous skills rather than clearing
                // them.
                if (member.cabinskilllist.Count > 0)
                {
                    gangmember.cabinskilllist.Clear();
                    foreach (AttrKeyValue val in member.cabinskilllist)
                    {
                        gangmember.cabinskilllist.Add(val);
                    }
                }
                gangmember.gang_id = member.gang_id;
                gangmember.donation = member.donation;
                gangmember.active = member.active;
                if (member.week_activeSpecified)
                {
                    gangmember.week_active = member.week_active;
                }
                gangmember.pk_power = member.pk_power;
            }
            else
            {
                m_myGangInfo.member_list.Add(member);
            }
        }

        /// <summary>
        /// Orders key/value pairs by value and breaks ties by key. For example, (2, 5) sorts
        /// against (1, 5) by key because the values are equal.
        /// </summary>
        private int Compare(AttrKeyValue kvX, AttrKeyValue kvY)
        {
            int result = UtilityFunction.compareInt(kvX.value, kvY.value);
            if (result == 0)
            {
                return UtilityFunction.compareInt(kvX.key, kvY.key);
            }
            return result;
        }

        public int getEmptyCabinID()
        {           
            return 0;
        }


        /// <summary>
        /// Null-safe lookup by role_id. It returns null without a gang or without a match.
        /// </summary>
        public ClientGangMemberInfo getGangMember(int charid)
        {
            if (m_myGangInfo == null)
            {
                return null;
            }
            foreach (ClientGangMemberInfo info in m_myGangInfo.member_list)
            {
                if (info.role_id == charid)
                {
                    return info;
                }
            }
            return null;
        }


        /// <summary>
        /// Needs a loaded gang. It removes the first match and breaks so the enumerator never
        /// advances over the modified list.
        /// </summary>
        public void removeGangMember(int charid)
        {
            foreach (ClientGangMemberInfo info in m_myGangInfo.member_list)
            {
                if (info.role_id == charid)
                {
                    m_myGangInfo.member_list.Remove(info);
                    break;
                }
            }
        }


        /// <summary>
        /// Returns the stored level for the tech id, or 0 when the gang has no entry for it.
        /// </summary>
        public int getGangTechLv(int techid)
        {
            foreach (AttrKeyValue val in m_myGangInfo.gang_tech)
            {
                if (val.key == techid)
                {
                    return val.value;
                }
            }
            return 0;
        }
    }
}
