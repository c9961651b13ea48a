/*
 * Compares the player's role rank and total talent with suggested values for the player's level.
 * setDetails looks up the rank config for the current rank to fill the player's star widgets, then
 * reads a level-keyed suggestion config for the suggested rank and talent and fills the suggestion
 * stars and both talent texts. onDispose releases the widgets.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class RoleStrongWrapper  : UIWrapper 
	{
		public UIImageButtonWrapper m_btnClose;
		
		//天书部分;
		public UIWrapper m_rankCon;
		public List<SkillStarWrapper> m_starMyList;
		public List<SkillStarWrapper> m_starSuggestList;
		
		public UIWrapper m_talantCon;
		public TextFieldWrapper m_myTalTxt;
		public TextFieldWrapper m_suggestTalTxt;
		
		public RoleStrongWrapper() : base()
		{
		}
		
		//UIWrapper.onDispose方法重写
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			//卸载的时候才进行DISPOSE操作
			UIWrapperHelper.instance.dispose(m_btnClose , false , destroy, true);
			m_btnClose = null;
			
			UIWrapperHelper.instance.dispose(m_talantCon , false , destroy, true);
			m_talantCon = null;
			
			UIWrapperHelper.instance.dispose(m_myTalTxt , false , destroy, true);
			m_myTalTxt = null;
			
			UIWrapperHelper.instance.dispose(m_suggestTalTxt , false , destroy, true);
			m_suggestTalTxt = null;
			
			UIWrapperHelper.instance.dispose(m_rankCon , false , destroy, true);
			m_rankCon = null;
			
			UIWrapperHelper.instance.dispose(m_starMyList , false , destroy, true);
			m_starMyList = null;
			
			UIWrapperHelper.instance.dispose(m_starSuggestList , false , destroy, true);
			m_starSuggestList = null;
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

			//拿到我现在的等级;
			int rank = data.getRoleRankLevel();
			//对应的星数列表
			RoleRankConfigData mycoreConfig = ConfigDataManagerCenter.getInstance().getData(26 , rank ) as RoleRankConfigData;
			// With no config for the current rank, the method returns before anything is written,
			// so the previous values stay on screen.
			if( mycoreConfig == null )
			{
				return ;
			}

			int starNum = mycoreConfig.getRank();
			for(int i = 0 ; i < m_starMyList.Count ; i ++)
			{
				SkillStarWrapper starWrapper = m_starMyList[i];
				// Every widget in the list gets the same star count and icon scale.
				starWrapper.setDetails(starNum , mycoreConfig.geticonScale() , false );
			}
	
			int level = data.getLevel();
			//建议的星数列表
			JianCeComputeConfigData suggestConfig = ConfigDataManagerCenter.getInstance().getData(193 , level ) as JianCeComputeConfigData;
			int suggestRank = suggestConfig.getRoleRank();
			// A suggested rank of 0 is looked up and shown as rank 1.
			if( suggestRank == 0 )
			{
				suggestRank = 1;
			}
			RoleRankConfigData sugConf = ConfigDataManagerCenter.getInstance().getData(26 , suggestRank ) as RoleRankConfigData;
			int suggestStarNum = sugConf.getRank();

			for(int i = 0 ; i < m_starSuggestList.Count ; i ++)
			{
				SkillStarWrapper starWrapper = m_starSuggestList[i];
				starWrapper.setDetails(suggestStarNum , sugConf.geticonScale() , false );
			}
			
			int mytalant = getTotleTalantLevel();
			int suggestTalant = suggestConfig.getRoleGift();
			// A suggested talent of 0 or less is shown as 1.
			if( suggestTalant <= 0 )
			{
				suggestTalant = 1;
			}

			m_myTalTxt.m_content.text = mytalant.ToString();
			m_suggestTalTxt.m_content.text = suggestTalant.ToString() ;
		}
		
		/// <summary>
		/// Adds every value in the talent dictionary, so {1:3, 2:5} gives 8 and an empty dictionary
		/// gives 0.
		/// </summary>
		public int getTotleTalantLevel()
		{
			int totleTal = 0;
			RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			Dictionary<int , int> talDic = data.getTalantDic();
			foreach(int key in talDic.Keys)
			{
				int value = talDic[key];
				totleTal += value;
			}
			return totleTal;
		}

	}
}
