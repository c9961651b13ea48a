/*
 * One clickable row for a gang member. It shows the name, level, VIP badge, job, activity, weekly
 * activity, power, a state icon, and either the last logout time or an online label. setDetails
 * stores the member's role_id as this row's param and as the job button's param, and the list
 * reads these back on clicks. The job shows as an editable button only when the local player is
 * captain and this member is not.
 */
using System;
using UnityEngine;
using com.bridano.v2.gang;

namespace CyviDor
{
	public class GangMemberItemWrapper : UIImageButtonWrapper
	{
		public UISpriteWrapper m_bgSp;
		public UILabelWrapper m_NameTxt;
		public UILabelWrapper m_LvTxt;
		public UILabelWrapper m_jobTxt;
		public UILabelWrapper m_donateTxt;
		public UILabelWrapper m_weekTxt;
		public UILabelWrapper m_powerTxt;
		public UILabelWrapper m_logoutDateTxt;
		public AnimationNumberWrapper m_VIPTxt;
		public UIImageButtonWrapper m_btnJob;
		public UISpriteWrapper m_headMC;
		public UISpriteWrapper m_stateSP;
		
		/// <summary>
		/// The role id this row shows; updateState reads it to pick the state icon.
		/// </summary>
		[HideInInspector]
		public int m_charid;
		
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_stateSP,false,destroy,true);
			m_stateSP=null;
			UIWrapperHelper.instance.dispose(m_headMC,false,destroy,true);
			m_headMC=null;
			UIWrapperHelper.instance.dispose(m_btnJob,false,destroy,true);
			m_btnJob=null;
			UIWrapperHelper.instance.dispose(m_VIPTxt,false,destroy,true);
			m_VIPTxt=null;
			UIWrapperHelper.instance.dispose(m_weekTxt,false,destroy,true);
			m_weekTxt=null;
			UIWrapperHelper.instance.dispose(m_bgSp,false,destroy,true);
			m_bgSp=null;
			UIWrapperHelper.instance.dispose(m_logoutDateTxt,false,destroy,true);
			m_logoutDateTxt=null;
			UIWrapperHelper.instance.dispose(m_powerTxt,false,destroy,true);
			m_powerTxt=null;
			UIWrapperHelper.instance.dispose(m_btnJob,false,destroy,true);
			m_btnJob=null;
			UIWrapperHelper.instance.dispose(m_LvTxt,false,destroy,true);
			m_LvTxt=null;
			UIWrapperHelper.instance.dispose(m_NameTxt,false,destroy,true);
			m_NameTxt=null;
			UIWrapperHelper.instance.dispose(m_jobTxt,false,destroy,true);
			m_jobTxt=null;
			UIWrapperHelper.instance.dispose(m_donateTxt,false,destroy,true);
			m_donateTxt=null;
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper();
			this.enableDefaultScale=false;
		}
		
		public void reset()
		{
		}
		
		/// <summary>
		/// Can be called alone to refresh just the icon. An empty icon name hides the sprite, and a
		/// missing sprite is skipped.
		/// </summary>
		public void updateState()
		{
			int charid=m_charid;
			if(m_stateSP!=null)
			{
				string iconName=RoleUtility.getNameIconSpriteName(charid);	
				if(!iconName.Equals(string.Empty))
				{
					m_stateSP.spriteName=iconName;
					m_stateSP.show();
				}
				else
				{
					m_stateSP.hide();
				}
			}
		}
		
		public void setDetails(ClientGangMemberInfo member)
		{
			// If the local player is not found among the gang members, the method returns early
			// and the row keeps whatever it showed before.
			ClientGangMemberInfo info=AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);
			if(info==null)
				return;
			
			reset();
			m_charid=member.role_id;
			m_btnJob.setParam(m_charid);
			setParam(m_charid);
			updateState();
				
			m_headMC.spriteName=RoleData.getCareerHeadStr(member.role_model);
			m_VIPTxt.setNum(member.vip_level,member.vip_level,0);
			// The VIP badge is hidden at level 0.
			if(member.vip_level>0)
				m_VIPTxt.show();
			else
				m_VIPTxt.hide();
			m_LvTxt.text=member.role_level.ToString();
			m_NameTxt.text=GameFunction.getServerMergeName(member.role_name,member.role_id,-1);
			m_donateTxt.text=member.active.ToString();
			CabinJobDescConfigData jobCfg=ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CABIN_JOB_DESC,(int)member.job) as CabinJobDescConfigData;
			m_jobTxt.text=jobCfg.getName();
			m_btnJob.m_imageLabel.text=jobCfg.getName();
			
			// The captain, and only the captain, gets the job button on other members' rows; the
			// captain's own row, and every row for anyone else, shows plain job text.
			if(info.job==kGangJobType.GangJobType_Captain && member.job!=kGangJobType.GangJobType_Captain)
			{
				m_btnJob.show();
				m_jobTxt.hide();
			}
			else
			{
				m_btnJob.hide();
				m_jobTxt.show();
			}
			m_weekTxt.text=member.week_active.ToString();
			m_powerTxt.text=member.pk_power.ToString();
			// The logout date is written first, then replaced by string 712 when the friend
			// controller reports this member online.
			m_logoutDateTxt.text=GameFunction.getDateFromNowOn(member.logout_date);
			bool isOnline=AppCC.instance.friendController.isCharOnLine(member.role_id);
			if(isOnline)
				m_logoutDateTxt.text=LanguageConfig.instance.getCommonString(712);//在线!
		}
	}
}
