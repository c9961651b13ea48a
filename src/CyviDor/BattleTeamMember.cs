/*
 * Drives one member row of the battle team panel. setMemberInfo fills the head icon, name, level
 * and captain marker from a TeamMemberInfo and keeps it, and clearData blanks those widgets.
 * updateMemberData and updateMemberNetState act only when the kept info's charid matches the given
 * id, and return true so a caller scanning rows can stop there. Until info is set, both return
 * false. onDispose releases every child widget and drops the kept references.
 */
using UnityEngine;
using com.bridano.v2.copy;

namespace CyviDor
{
	public class BattleTeamMember : UIWrapper
	{
		public UISpriteWrapper headIcon;
		public UISpriteWrapper netIcon;
		public UILabelWrapper nameLabel;
		public UIProgressBarWrapper hpBar;
		public UIProgressBarWrapper mpBar;
		public UISpriteWrapper captainIcon;
		public UILabelWrapper lvLabel;

		private RoleData m_memberData;
		private TeamMemberInfo m_memberInfo;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(headIcon, false, destroy, true);
			headIcon = null;

			UIWrapperHelper.instance.dispose(netIcon, false, destroy, true);
			netIcon = null;

			UIWrapperHelper.instance.dispose(nameLabel, false, destroy, true);
			nameLabel = null;

			UIWrapperHelper.instance.dispose(hpBar, false, destroy, true);
			hpBar = null;

			UIWrapperHelper.instance.dispose(mpBar, false, destroy, true);
			mpBar = null;

			UIWrapperHelper.instance.dispose(captainIcon, false, destroy, true);
			captainIcon = null;

			UIWrapperHelper.instance.dispose(lvLabel, false, destroy, true);
			lvLabel = null;

			m_memberData = null;
			m_memberInfo = null;
		}

		public void initView()
		{
			clearData();
		}

		public void setMemberInfo(TeamMemberInfo teamMember)
		{
			// The info is stored before the null check, so passing null also forgets the old info,
			// and later updates return false.
			m_memberInfo = teamMember;
			if (m_memberInfo != null)
			{	
				headIcon.spriteName = StringUtils.combine("CareerHead",m_memberInfo.career);
				
				nameLabel.setText(m_memberInfo.name);
				// The level text is a language config string with the level passed in.
				lvLabel.setText(LanguageConfig.instance.getCommonString(873, m_memberInfo.level));
				if(m_memberInfo.isCaptain == true)
				{
					captainIcon.show();
				}else{
					captainIcon.hide();
				}
			}
			else
			{
				clearData();
			}
		}

		public bool updateMemberData(RoleData roleData)
		{
			if (m_memberInfo == null)
			{
				return false;
			}

			// Matches on charid against uniqueID; the caller stops at the first true.
			if (m_memberInfo.charid != roleData.uniqueID)
			{
				return false;
			}
			
			// The bars take the current value, a minimum of 0 and the maximum. The current values
			// are cast to int first.
			hpBar.setValue((int)roleData.getCurrentHP(), 0, roleData.getHP(), false);
			mpBar.setValue((int)roleData.getCurrentMP(), 0, roleData.getMP(), false);
			// A negative uniqueID resets the net icon to state 0.
			if(roleData.uniqueID < 0)
			{
				UIUtility.applyNetStateIcon(netIcon,0);
			}
			return true;
		}

		public bool updateMemberNetState(int charid, int state)
		{
			if (m_memberInfo == null)
			{
				return false;
			}
			
			if (m_memberInfo.charid != charid)
			{
				return false;
			}

			UIUtility.applyNetStateIcon(netIcon,state);
			return true;
		}
		
		/// <summary>
		/// The kept m_memberInfo is not reset here, so a cleared row can still match its charid in
		/// updates.
		/// </summary>
		public void clearData()
		{

			headIcon.spriteName = string.Empty;
			nameLabel.clearText();
			lvLabel.clearText();
			hpBar.clearValue();
			mpBar.clearValue();
			captainIcon.hide();
			
			// -1 is the state used for an empty slot.
			UIUtility.applyNetStateIcon(netIcon,-1);
		}
	}
}
