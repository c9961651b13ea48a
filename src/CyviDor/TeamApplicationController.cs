/*
 * Keeps client-side team state: a dictionary of known teams, the player's own team message, fight
 * info for the player and for everyone, and secret-team floors resolved to battle IDs through
 * config. The add and create methods store or merge server messages, and the getters read them
 * back; getTeamList reuses one list for every call. createMyTeam also detects a newly joined
 * member and copies the player's group into RoleData. destoryMyTeam leaves the voice channels
 * before dropping the team.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.copy;

namespace CyviDor
{
	/// <summary>
	/// Team application controller. 队伍线程
	/// </summary>
	public class TeamApplicationController : IApplicationController, ITeamApplicationController
	{
		private Dictionary<int, TeamSimpleInfo> m_TeamDic;
		private List<TeamSimpleInfo> m_tempList;
		private MessageMyTeamInfoChangeNoti m_myTeamInfo;

		private MessageMyBattleFightInfoNoti m_myFightMsg;
		private MessageBattleFightInfoNoti m_battleFightMsg;

		/// <summary>
		/// cur_battleid and hitory_battleid here hold resolved battle IDs, not raw server values.
		/// </summary>
		private com.bridano.v2.copy.MessageSecretTeamNoti m_teamSecretMsg;

		private List<int> m_tempCharIDList;

		public TeamApplicationController()
		{
		}

		#region IApplicationController Members
		public bool doInitialize()
		{
			m_tempList = new List<TeamSimpleInfo>();
			m_TeamDic = new Dictionary<int, TeamSimpleInfo>();
			
			// Starts with current battle -1 and history 0, the same values addTeamSecret falls
			// back to when no config matches.
			m_teamSecretMsg = new com.bridano.v2.copy.MessageSecretTeamNoti();
			m_teamSecretMsg.cur_battleid = -1;
			m_teamSecretMsg.hitory_battleid = 0;
			
			return true;
		}

		public void doResetController()
		{
			// Re-running doInitialize recreates the team dictionary and the secret data. It leaves
			// the own-team message, the fight messages and the charid cache untouched.
			this.doInitialize();
		}
		#endregion

		#region ITeamApplicationController Members
		public void addTeamSecret(MessageSecretTeamNoti msg)
		{
			// Each floor updates only when its Specified flag is set. With no config for the
			// floor, a negative floor gives -1 and any other floor gives 0. Example: floor -1
			// gives -1, while floor 99 without config gives 0.
			if(msg.cur_floorSpecified){
				m_teamSecretMsg.cur_floor = msg.cur_floor;
				BattleConfigData data = ConfigDataManagerCenter.getSecretTeamConfigBy(msg.cur_floor);
				if(data != null){
					m_teamSecretMsg.cur_battleid = data.getId();
				}else{
					if(msg.cur_floor < 0){
						m_teamSecretMsg.cur_battleid = -1; //-1无数据，0有数据不匹配
					}else{
						m_teamSecretMsg.cur_battleid = 0;
					}
				}
			}
			
			if(msg.hitory_floorSpecified){
				m_teamSecretMsg.hitory_floor = msg.hitory_floor;
				BattleConfigData data = ConfigDataManagerCenter.getSecretTeamConfigBy(msg.hitory_floor);
				if(data != null){
					m_teamSecretMsg.hitory_battleid = data.getId();
				}else{
					// History has no -1 case: any unmatched floor gives 0.
					m_teamSecretMsg.hitory_battleid = 0;
				}
			}
		}

		public int getCurTeamSecretBattleID()
		{
			return m_teamSecretMsg.cur_battleid;
		}

		public int getHistoryTeamSecretBattleID()
		{
			return m_teamSecretMsg.hitory_battleid;
		}

		public void removeAllTeam()
		{
			m_TeamDic.Clear();
		}

		public void addTeamList(List<TeamSimpleInfo> list)
		{
			foreach(TeamSimpleInfo info in list)
			{
				// Existing entries are updated in place, so references handed out earlier see the
				// change. Optional fields are copied only when specified. New teams are stored by
				// reference.
				if(m_TeamDic.ContainsKey(info.teamid))
				{
					TeamSimpleInfo tsInfo = this.getTeamSimpleInfo(info.teamid);
					
					//如果全部刷新的话不需要这么复杂的判断判断了。客户端后面有根据队伍ID获取最新的队伍信息的接口
					tsInfo.battleid = info.battleid;
					tsInfo.teamid = info.teamid;
					tsInfo.captainid = info.captainid;
					tsInfo.captainname = info.captainname;
					tsInfo.membercount = info.membercount;
					if(info.averagefightSpecified )
					{
						tsInfo.averagefight = info.averagefight;	
					}
					if(info.statusSpecified)
					{
						tsInfo.status = info.status;
					}
					if(info.copyidSpecified )
					{
						tsInfo.copyid = info.copyid;
					}
				}
				else
				{
					m_TeamDic[info.teamid] = info;
				}
			}
		}
		
		public TeamSimpleInfo getTeamSimpleInfo(int teamid)
		{
			if(m_TeamDic.ContainsKey(teamid))
			{
				return m_TeamDic[teamid];
			}
			return null;
		}

		
		public void addMyBattleFightInfo(com.bridano.v2.copy.MessageMyBattleFightInfoNoti msg){
			m_myFightMsg = msg;
		}


		public com.bridano.v2.copy.MessageBattleFightInfoNoti getBattleFightInfo()
		{
			return m_battleFightMsg;
		}


		public List<ClientBattleFightPlayerInfo> getBattleFighterList()
		{
			if(m_battleFightMsg == null){
				// Returns a fresh empty list instead of null when no fight info has arrived.
				return new List<ClientBattleFightPlayerInfo>();
			}
			return m_battleFightMsg.players;
		}
		
		
		public List<ClientBattleFightPlayerInfo> getBattleKillFighterList()
		{
			if(m_battleFightMsg == null){
				return new List<ClientBattleFightPlayerInfo>();
			}
			return m_battleFightMsg.kill_players;
		}

		public void addBattleFightInfo(MessageBattleFightInfoNoti msg){
			m_battleFightMsg = msg;
		}

		public com.bridano.v2.copy.ClientBattleFightPlayerInfo getFighterInfo(int charid)
		{
			// The player's own UID is answered from the personal fight message. Other players are
			// searched only in players, not in kill_players.
			if(charid == GameCommonInfo.MY_UID && m_myFightMsg != null){
				return m_myFightMsg.my;
			}
			
			if(m_battleFightMsg == null){
				return null;
			}

			foreach (ClientBattleFightPlayerInfo info in m_battleFightMsg.players){
				if(charid == info.playerid){
					return info;
				}
			}
			return null;
		}

		public void clearBattleFightInfo(){
			m_myFightMsg = null;
			m_battleFightMsg = null;
		}
		
		public List<TeamSimpleInfo> getTeamList()
		{
			// The same list object is cleared and refilled on each call, so a list from an earlier
			// call changes as well.
			m_tempList.Clear();
			foreach(int k in m_TeamDic.Keys)
			{
				m_tempList.Add(m_TeamDic[k]);
			}
			return m_tempList;
		}
		
		public void removeTeam(int teamid)
		{
			if(m_TeamDic.ContainsKey(teamid))
			{
				m_TeamDic.Remove(teamid);
			}
		}

		/// <summary>
		/// 创建我的队伍
		/// </summary>
		/// <param name="msg"></param>
		/// <returns> >0,有新入队玩家 返回玩家ID </returns>
		public int createMyTeam(MessageMyTeamInfoChangeNoti msg)
		{
			int joinTeamCharID = 0;
			
			// A newcomer is looked for only when an old team exists and changeAction is 2.
			// Example: old members 101 and 102, new members 101, 102 and 205, gives 205. Only the
			// first newcomer in msg order is returned, and 0 means none.
			if(m_myTeamInfo != null && msg.changeAction == 2)
			{
				//组队列表有刷新
				if(m_tempCharIDList == null)
				{
					m_tempCharIDList = new List<int>();
				}
				else
				{
					m_tempCharIDList.Clear();	
				}

				//先把旧的队伍CharID缓存起来
				foreach(TeamMemberInfo memberInfo in m_myTeamInfo.mems)
				{
					m_tempCharIDList.Add(memberInfo.charid);
				}

				//对比获取新的队伍CharID
				foreach(TeamMemberInfo memberInfo in msg.mems)
				{
					if(!m_tempCharIDList.Contains(memberInfo.charid))
					{
						//找到新的组队角色
						joinTeamCharID = memberInfo.charid;
						break;
					}
				}
			}

			//更新缓存队伍信息
			m_myTeamInfo = msg;
			
			//如果队伍变化，获取其队伍分组(阵营)信息
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			// This runs on every call, not only on changes: the player's groupid is copied into
			// RoleData and subGroupID is reset to -1.
			if(roleData != null){
				TeamMemberInfo memberInfo = this.getMyTeamMember(roleData.getUID());
				if(memberInfo != null){
					roleData.groupID = memberInfo.groupid;
					roleData.subGroupID = -1;	//重置阵营分队
				}
			}
			
			return joinTeamCharID;
		}

		public void destoryMyTeam()
		{
			//销毁组队时要关闭语音房间
			RongyunFactory.rongyunHelper.EndRuntimeVoice();
			
			// The team channel is left only if a team was stored, using the session id kept in
			// global state. EndRuntimeVoice above runs either way.
			if(m_myTeamInfo != null){
				string teamVoiceSession = (string)GlobalStateCenter.getInstance().getGlobalStateObject(GlobalStateCenter.StateType.TEAM_VOICE_SESSION);
				UnityEngine.Debug.LogWarning("destoryMyTeam QuitTeamChannel:" + teamVoiceSession );
				RongyunFactory.rongyunHelper.QuitTeamChannel(teamVoiceSession);
			}
			
			m_myTeamInfo = null;
			
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.TEAM_SECRET_BEI,1);

		}

		public MessageMyTeamInfoChangeNoti getMyTeam()
		{
			return m_myTeamInfo;
		}

		public int getMyTeamID()
		{
			if(m_myTeamInfo == null){
				return 0;
			}
			return m_myTeamInfo.teamid;
		}

		public int getMyTeamMemberCount()
		{
			if(m_myTeamInfo != null && m_myTeamInfo.mems != null){
				return m_myTeamInfo.mems.Count;
			}
			return 0;
		}

		public List<TeamMemberInfo> getMyTeamMemberList()
		{
			if(m_myTeamInfo == null) {
				return null;
			}
			return m_myTeamInfo.mems;
		}

		public TeamMemberInfo getMyTeamMember(int charid)
		{
			if(m_myTeamInfo == null){
				return null;
			}
			
			foreach (TeamMemberInfo info in m_myTeamInfo.mems){
				if(info.charid == charid)
					return info;
			}
			return null;
		}

		public void removeTeamMember(int charid)
		{
			if(m_myTeamInfo == null){
				return;
			}
			
			foreach (TeamMemberInfo info in m_myTeamInfo.mems){
				if(info.charid == charid){
					// The loop breaks right after Remove, so the enumerator is never advanced over
					// the changed list.
					m_myTeamInfo.mems.Remove(info);
					break;
				}
			}
		}

		public void changeTeamCaptain(int captianCharID)
		{
			if(m_myTeamInfo == null){
				return;
			}
			
			// Every member is rewritten, which clears the flag on the old captain. An unknown id
			// leaves the team with no captain.
			foreach (TeamMemberInfo info in m_myTeamInfo.mems){
				if(info.charid == captianCharID){
					info.isCaptain = true;
				}else{
					info.isCaptain = false;
				}
			}
		}
		
		public int getTeamCaptain()
		{
			if(m_myTeamInfo == null){
				return 0;
			}
			// The first member flagged as captain wins. 0 means there is no team or no captain.
			foreach (TeamMemberInfo info in m_myTeamInfo.mems){
				if(info.isCaptain){
					return info.charid;
				}
			}
			return 0;
		}

		public bool isMeCaptain()
		{
			// Goes through the controller center's teamController rather than this instance.
			int charid = ApplicationControllerCenter.instance.teamController.getTeamCaptain();
			if(charid == GameCommonInfo.MY_UID){
				return true;
			}
			return false;
		}
		
		public bool isMyTeamMember(int charId)
		{
			if(m_myTeamInfo != null){
				int teamLenth = m_myTeamInfo.mems.Count;
				for(int i = 0; i < teamLenth; ++i){
					if(m_myTeamInfo.mems[i].charid == charId){
						return true;
					}
				}
			}
			return false;
		}
		
		public void getMyTeamMemberGroups(int charId,ref int charGroupID,ref int charSubGroupID,ref bool charFaceRight)
		{
			// The ref arguments stay unchanged when the team is empty or charId is not a member.
			if(m_myTeamInfo == null || m_myTeamInfo.mems == null || m_myTeamInfo.mems.Count <= 0){
				return;
			}
			bool needSet = false;
			TeamMemberInfo memberInfo = null;
			int count = m_myTeamInfo.mems.Count;
			for(int i = 0; i < count; ++i){
				memberInfo = m_myTeamInfo.mems[i];
				if(memberInfo.charid == charId){
					charGroupID = memberInfo.groupid;
					// charFaceRight is false only for group 2.
					charFaceRight = (charGroupID != 2);
					if(memberInfo.isCaptain){
						charSubGroupID = 0;
					}else{
						needSet = true;
					}
					break;
				}
			}
			if(needSet){
				// A non-captain's sub-group is the 1-based rank of its charid among the
				// non-captain members of the same group, sorted by charid. Example: non-captains
				// 305, 120 and 210 in group 1 sort to 120, 210, 305, so 210 gets 2. A captain gets
				// 0.
				List<int> charIDList = new List<int>();
				for(int i = 0; i < count; ++i){
					memberInfo = m_myTeamInfo.mems[i];
					if(memberInfo.groupid == charGroupID && !memberInfo.isCaptain){
						charIDList.Add(memberInfo.charid);
					}
				}
				if(charIDList.Count > 0){
					charIDList.Sort();
					int index = charIDList.IndexOf(charId);
					if(index != -1){
						charSubGroupID = index + 1;
					}
				}
			}
		}
		
		#endregion	
			
	}
}
