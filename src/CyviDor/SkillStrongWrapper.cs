/*
 * Shows the player's summed skill levels and skill ranks next to suggested values for the player's
 * level. setDetails walks every entry of the skill config table and counts only the skills the
 * player has. Skills of type 1 add their level and all other skills add their rank level, and the
 * two sums and the suggestions are written to four text fields.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class SkillStrongWrapper  : UIWrapper 
	{

		public UIImageButtonWrapper m_btnClose;

		public UIWrapper m_levCon;
		public TextFieldWrapper m_myLvTxt;
		public TextFieldWrapper m_suggestLvTxt;
		
		public UIWrapper m_rankCon;
		public TextFieldWrapper m_myRankTxt;
		public TextFieldWrapper m_suggestRankTxt;

		public SkillStrongWrapper() : base()
		{
		}
		
		//UIWrapper.onDispose方法重写
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			//卸载的时候才进行DISPOSE操作
			UIWrapperHelper.instance.dispose(m_btnClose , false , destroy, true);
			m_btnClose = null;
			
			UIWrapperHelper.instance.dispose(m_levCon , false , destroy, true);
			m_levCon = null;
			
			UIWrapperHelper.instance.dispose(m_myLvTxt , false , destroy, true);
			m_myLvTxt = null;
			
			UIWrapperHelper.instance.dispose(m_suggestLvTxt , false , destroy, true);
			m_suggestLvTxt = null;
			
			UIWrapperHelper.instance.dispose(m_myRankTxt , false , destroy, true);
			m_myRankTxt = null;
			
			UIWrapperHelper.instance.dispose(m_suggestRankTxt , false , destroy, true);
			m_suggestRankTxt = null;
		}
		
		//方法IUIWrapperInitable.onInitWrapper实现
		protected override void onInitWrapper()
		{
			
		}

		public void reset()
		{
		}
		
		public void setDetails()
		{
			RoleData data = AppCC.instance.myPlayerController.getRoleData();
			int level = data.getLevel();

			int level_sum = 0;
			int rank_sum = 0;
			Dictionary<int , BaseConfigData> perDic = ConfigDataManagerCenter.getInstance().getDataArray(45);			//遍历技能表，获取等级;
			// Skills the player lacks are skipped; for example, owned type 1 skills at levels 4
			// and 6 plus one other skill at rank 2 give level_sum 10 and rank_sum 2.
			foreach(CharSkillConfigData perData in perDic.Values)
			{
				com.bridano.v2.skill.ClientSkillInfo skillInfo = data.getSkillBy(perData.getId());				//从数据中提取有用的技能列表;
				if( skillInfo == null )
				{
					continue;
				}

				if( perData.getType() == 1 )
				{
					level_sum += skillInfo.level;						//技能真实等级;
				}
				else
				{
					rank_sum += skillInfo.ranklevel;					//技能真实品阶;
				}
			}


			// The suggestion row is keyed by the player's level, not by the sums above.
			JianCeComputeConfigData suggestConfig = ConfigDataManagerCenter.getInstance().getData(193 , level ) as JianCeComputeConfigData;		//建议阶级;
			int suggestSkillLevel = suggestConfig.getSkillLv();
			int suggestSkillRank = suggestConfig.getSkillRank();

			m_myLvTxt.m_content.text = level_sum.ToString();
			m_suggestLvTxt.m_content.text = suggestSkillLevel.ToString() ;
			
			m_myRankTxt.m_content.text = rank_sum.ToString();
			m_suggestRankTxt.m_content.text = suggestSkillRank.ToString() ;
		}
	}
}
