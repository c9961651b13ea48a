/*
 * Fills one reusable row of a PK score reward panel in one of two modes: a rank row keyed by a
 * rank id, or a level row keyed by a score-level config, each in a Single* form and a plain form.
 * Every public setter first calls reset, shows its own container, reads config, and fills the
 * reward heads through setAward. It then compares the row with the local player's score data to
 * pick which label or marker to show. A refilled row keeps whatever a setter does not rewrite.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	public class PkScoreRankAwardItemWrapper : UIParamWrapper 
	{
		public UIWrapper m_rankCon;
		public UILabelWrapper m_rankTxt;
		public UILabelWrapper m_rankMyTxt;

		public UIWrapper m_levelCon;
		public UILabelWrapper m_levelNameTxt;
		public UILabelWrapper m_levelMyNameTxt;
		public UISpriteWrapper m_bigSP;
		public UISpriteWrapper m_smallSP;


		public UILabelWrapper m_scoreTxt;
		public UILabelWrapper m_finishTxt;
		 
		
		public UIWrapper m_awardCon;
		public List<ButtonHookWrapper> m_HeadList;

		protected override void onDispose(bool destroy) 
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_finishTxt, false, destroy, true);
			m_finishTxt = null;

			UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy, true);
			m_rankTxt = null;

			UIWrapperHelper.instance.dispose(m_awardCon, false, destroy, true);
			m_awardCon = null;

			UIWrapperHelper.instance.dispose(m_bigSP, false, destroy, true);
			m_bigSP = null;
			UIWrapperHelper.instance.dispose(m_smallSP, false, destroy, true);
			m_smallSP = null;
			UIWrapperHelper.instance.dispose(m_rankCon, false, destroy, true);
			m_rankCon = null;


			
			UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true);
			m_scoreTxt = null;
			UIWrapperHelper.instance.dispose(m_levelNameTxt, false, destroy, true);
			m_levelNameTxt = null;
			UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
			m_HeadList = null;

			
			
		}

		protected override void onInitWrapper() 
		{
			base.onInitWrapper();
		}

		/// <summary>
		/// Clears every head button and hides the three mode containers and the finished marker,
		/// which is null-checked wherever it is used. Rank and level labels are not touched here
		/// and keep their last visibility until a setter changes them.
		/// </summary>
		public void reset()
		{
			foreach(ButtonHookWrapper wrapper in m_HeadList)
			{
				wrapper.reset();
			}
			m_rankCon.hide();
			m_levelCon.hide();
			m_awardCon.hide();
			if(m_finishTxt != null)
			{
				m_finishTxt.hide();
			}
		}

		public void setSingleRankDetails(int id)
		{
			//设置排行榜信息奖励数据
			reset();
			m_rankCon.show();	
			
			// With no config for this rank id, both rank labels get common string 1724 and the
			// method returns early, so the award container stays hidden and no reward heads are
			// filled.
			SingleScoreRankConfigData config = CDMC.instance.getData(271,id) as SingleScoreRankConfigData;
			if (config == null)
			{
				m_rankTxt.text = LanguageConfig.instance.getCommonString(1724);
				m_rankMyTxt.text = LanguageConfig.instance.getCommonString(1724);
				return;
			}
			m_awardCon.show();
			//显示信息
			m_rankTxt.text = config.getRankName();
			m_rankMyTxt.text = config.getRankName();
			
			//奖励
			setAward(config.getDrop());
			
			// Rank stays 0 when there is no score info. The player's label replaces the plain one
			// only when the player's rank equals this row's id, e.g. rank 5 on the row with id 5.
			int rank = 0;
			ClientSinglePKScorePlayerInfo myScoreData = PkMatchProxy.getMySingleScoreInfoHelper();
			
			if (myScoreData!=null)
			{
				rank = myScoreData.rank;
			}
			//设置底板
			if (rank == id)
			{
				m_rankMyTxt.show();
				m_rankTxt.hide();
			}
			else
			{
				m_rankMyTxt.hide();
				m_rankTxt.show();
			}			
		}
		
		public void setRankDetails(int id)
		{
			//设置排行榜信息奖励数据
			reset();
			m_rankCon.show();	
			
			PkScoreRankConfigData config = CDMC.instance.getData(266,id) as PkScoreRankConfigData;
			if (config == null)
			{
				m_rankTxt.text = LanguageConfig.instance.getCommonString(1724);
				m_rankMyTxt.text = LanguageConfig.instance.getCommonString(1724);
				return;
			}
			m_awardCon.show();
			//显示信息
			m_rankTxt.text = config.getRankName();
			m_rankMyTxt.text = config.getRankName();
			
			//奖励
			setAward(config.getDrop());
			
			int rank = 0;
			ClientPKScorePlayerInfo myScoreData = PkMatchProxy.getMyPKScoreInfoHelper();
			
			if (myScoreData!=null)
			{
				rank = myScoreData.rank;
			}
			//设置底板
			if (rank == id)
			{
				m_rankMyTxt.show();
				m_rankTxt.hide();
			}
			else
			{
				m_rankMyTxt.hide();
				m_rankTxt.show();
			}			
		}


        public void setSingleLevelDetails(SingleScoreLvConfigData configLv)
		{
			//设置评级数据
			reset();
			m_levelCon.show();

			//设置积分范围
			m_scoreTxt.text = LanguageConfig.instance.getCommonString(2315, configLv.getScoreRange().m_key, configLv.getScoreRange().m_value);
			m_awardCon.show();
			// An upper bound of 99999 or more replaces the two-bound text with format 2338 and the
			// lower bound only. For example, (3000, 99999) shows 2338 with 3000, while (1000,
			// 2999) keeps 2315 with both bounds.
			if(configLv.getScoreRange().m_value >= 99999)
			{
				m_scoreTxt.text = LanguageConfig.instance.getCommonString(2338, configLv.getScoreRange().m_key);
			}
			m_levelNameTxt.text = configLv.getName();
			m_levelMyNameTxt.text = configLv.getName();
			m_bigSP.spriteName = StringUtils.combine("band",configLv.getBigIcon());
			m_smallSP.spriteName = StringUtils.combine("small_",configLv.getSmallIcon());
			m_bigSP.snap();
			m_smallSP.snap();

			//奖励
			setAward(configLv.getDrop());
			
			int score = 0;
			int largestScore = 0;
            ClientSinglePKScorePlayerInfo myScoreData = PkMatchProxy.getMySingleScoreInfoHelper();
			
			if (myScoreData!=null)
			{
				score = myScoreData.score;
                largestScore = myScoreData.bestscore;
			}
			
			SingleScoreLvConfigData myLv = ConfigDataManagerCenter.getSingleScoreLvConfig(score);
			// The finished marker follows the level reached by the best score, not the current
			// one. It shows when that level's id is at or above this row's id, e.g. best-score
			// level id 4 marks rows with ids 4 and below; the player's name label never shows in
			// this form.
			SingleScoreLvConfigData largestMyLv = ConfigDataManagerCenter.getSingleScoreLvConfig(largestScore);
			m_levelMyNameTxt.hide();
			m_levelNameTxt.show();
			if(m_finishTxt != null)
			{
				if(largestMyLv != null && largestMyLv.getId() >= configLv.getId())
				{
					m_finishTxt.show();
				}
			}
		}

		public void setLevelDetails(PkScoreLvConfigData configLv)
		{
			//设置评级数据
			reset();
			m_levelCon.show();

			//设置积分范围
			m_scoreTxt.text = LanguageConfig.instance.getCommonString(2315, configLv.getScoreRange().m_key, configLv.getScoreRange().m_value);
			m_awardCon.show();
			if(configLv.getScoreRange().m_value >= 99999)
			{
				m_scoreTxt.text = LanguageConfig.instance.getCommonString(2338, configLv.getScoreRange().m_key);
			}
			m_levelNameTxt.text = configLv.getName();
			m_levelMyNameTxt.text = configLv.getName();
			m_bigSP.spriteName = StringUtils.combine("band",configLv.getBigIcon());
			m_smallSP.spriteName = StringUtils.combine("small_",configLv.getSmallIcon());
			m_bigSP.snap();
			m_smallSP.snap();

			//奖励
			setAward(configLv.getDrop());
			
			int score = 0;
			ClientPKScorePlayerInfo myScoreData = PkMatchProxy.getMyPKScoreInfoHelper();
			
			if (myScoreData!=null)
			{
				score = myScoreData.score;
			}
			
			// Here the current score's level decides the highlight: only the row whose id equals
			// that level's id shows the player's name label.
			PkScoreLvConfigData myLv = ConfigDataManagerCenter.getPkScoreLvConfig(score);
			if (myLv != null && myLv.getId() == configLv.getId())
			{
				m_levelMyNameTxt.show();
				m_levelNameTxt.hide();
			}
			else
			{
				m_levelMyNameTxt.hide();
				m_levelNameTxt.show();
			}
		}
		
		/// <summary>
		/// Fills head buttons in drop-list order, passing each entry's key and its value as text.
		/// Drops beyond m_HeadList are not shown, e.g. 5 drops and 4 heads fill all 4 heads and
		/// skip the fifth. Buttons past the last drop stay as reset left them.
		/// </summary>
		void setAward(int dropid)
		{
			//奖励物品
			List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropid);		
			int count = 0;
			foreach (KeyValueVO category in dropList)
			{
				if (count>=m_HeadList.Count)
				{
					break;
				}
				ButtonHookWrapper btn = m_HeadList[count];
				
				UIUtility.hookLazyObjectWithWords(category.m_key,category.m_value.ToString(),btn);
				count++;
			}
		}
	}
}
