/*
 * Shows a battle team panel: member entries, team star texts with check sprites, a countdown and a
 * time container. Member updates walk the list, skip null and hidden entries, and stop at the
 * first member that reports it took the data; onDispose disposes every part and nulls the fields.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.copy;

namespace CyviDor
{
	public class BattleTeam : UIWrapper
	{
		public UIWrapper teamStarContainer; //队伍评分容器
		public List<TextFieldWrapper> m_teamStarList; //队伍评分列表
		public CountDownWrapper countDown;
		public List<BattleTeamMember> members = new List<BattleTeamMember>();
		public UIWrapper timeContainer;


		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(members, false, destroy, true);
			members = null;

			UIWrapperHelper.instance.dispose(m_teamStarList, false, destroy, true);
			m_teamStarList = null;

			UIWrapperHelper.instance.dispose(countDown, false, destroy, true);
			countDown = null;

			UIWrapperHelper.instance.dispose(teamStarContainer, false, destroy, true);
			teamStarContainer = null;
			
			UIWrapperHelper.instance.dispose(timeContainer, false, destroy, true);
			timeContainer = null;
		}
		
		/// <summary>
		/// Writes the pass text looked up from key and value into the star entry at index, and
		/// shows its sprite only when ok is true; out-of-range indexes are ignored.
		/// </summary>
		public void setTeamCopyStarAt(int copyId, int index,int key, int value,bool ok)
		{
			if (index < 0 || index >= m_teamStarList.Count){
				return;
			}
			
			TextFieldWrapper item = m_teamStarList[index];
			string passText = ConfigDataManagerCenter.getPassStrBy(key, value);
			item.m_label.text = passText;
			
			if(!ok){
				item.m_SP.hide();
			}
			else{
				item.m_SP.show();
			}
		}

		public void updateTimeCount(int secs)
		{
			countDown.setCountDownMC(secs);
		}

		/// <summary>
		/// Resets every member view and hides it; setMemberInfoAt shows members again.
		/// </summary>
		public void initView()
		{
			uint memberCount = (uint)members.Count;
			for (uint i = 0; i < memberCount; ++i)
			{
				if (members[(int)i] == null)
				{
					continue;
				}
				members[(int)i].initView();
				members[(int)i].hide();
			}
		}

		public void clearDatas()
		{
			uint memberCount = (uint)members.Count;
			for (uint i = 0; i < memberCount; ++i)
			{
				if (members[(int)i] == null)
				{
					continue;
				}
				members[(int)i].clearData();
				members[(int)i].hide();
			}
		}

		/// <summary>
		/// Out-of-range indexes are ignored; role data is applied only when provided, and the
		/// member is shown either way.
		/// </summary>
		public void setMemberInfoAt(int index, TeamMemberInfo memberInfo,RoleData roleData)
		{
			if (index >= 0 && index < members.Count)
			{
				members[index].setMemberInfo(memberInfo);
				if(roleData != null)
				{
					members[index].updateMemberData(roleData);
				}
				members[index].show();
			}
		}

		public void updateMemberData(RoleData roleData)
		{

			uint memberCount = (uint)members.Count;
			for (uint i = 0; i < memberCount; ++i)
			{
				if (members[(int)i] == null)
				{
					continue;
				}

				if (members[(int)i].visible == false)
				{
					continue;
				}

				// Stops at the first visible member whose update returns true, so later members
				// are not asked.
				if (members[(int)i].updateMemberData(roleData))
				{
					break;
				}
			}
		}
		public void updateMemberNetState(int charid, int state)
		{
			
			uint memberCount = (uint)members.Count;
			for (uint i = 0; i < memberCount; ++i)
			{
				if (members[(int)i] == null)
				{
					continue;
				}
				
				if (members[(int)i].visible == false)
				{
					continue;
				}
				
				if (members[(int)i].updateMemberNetState(charid,state))
				{
					break;
				}
			}
		}
	}
}
