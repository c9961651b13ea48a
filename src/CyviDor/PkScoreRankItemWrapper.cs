/*
 * Fills one reusable leaderboard row from a player's score entry, in a Single* form and a plain
 * form that differ in the entry type, the name helper and the level table used. Each setter hides
 * all member buttons, stores the entry as the row's parameter, and writes score, name and rank. It
 * then fills member buttons from the entry's roles while summing their pkpower into the animated
 * power number, and last picks level icons from the score.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	public class PkScoreRankItemWrapper : UIParamWrapper 
	{
		public UISpriteWrapper m_bgSp;
		public UILabelWrapper m_NameTxt;
		public UILabelWrapper m_rankTxt;


		public UILabelWrapper m_scoreTxt;
		//战力比武
		public AnimationNumberWrapper m_powerNumberWrapper;
		public List<UIImageButtonWrapper> m_memberList;

		public UISpriteWrapper m_bigSP;
		public UISpriteWrapper m_smallSP;
		
		public UISpriteWrapper m_rankSP;
		
		protected override void onDispose(bool destroy) 
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy, true);
			m_rankTxt = null;

			UIWrapperHelper.instance.dispose(m_bigSP, false, destroy, true);
			m_bigSP = null;
			UIWrapperHelper.instance.dispose(m_smallSP, false, destroy, true);
			m_smallSP = null;

			UIWrapperHelper.instance.dispose(m_bgSp, false, destroy, true);
			m_bgSp = null;

			UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true);
			m_scoreTxt = null;
			UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy, true);
			m_powerNumberWrapper = null;
			UIWrapperHelper.instance.dispose(m_memberList, false, destroy, true);
			m_memberList = null;
			UIWrapperHelper.instance.dispose(m_NameTxt, false, destroy, true);
			m_NameTxt = null;
		}

		protected override void onInitWrapper() 
		{
			base.onInitWrapper();
		}

		/// <summary>
		/// Only member buttons are hidden here; the rank sprite and text are set by each setter.
		/// </summary>
		public void reset()
		{
			foreach(UIImageButtonWrapper wrapper in m_memberList)
			{
				wrapper.hide();
			}

		}

		public void setSingleDetails(ClientSinglePKScorePlayerInfo member)
		{
			reset();
			setParam(member);
			m_scoreTxt.text = LanguageConfig.instance.getCommonString(2316, member.score);
			m_NameTxt.text = GameFunction.getServerMergeName(member.name, member.charid, -1);
			m_rankTxt.text = member.rank.ToString();
			// Ranks 1 to 3 show a sprite named from "rank" and the rank instead of the number.
			// Rank 0, negative ranks and ranks above 3 show the number text.
			if ( member.rank <= 3 && member.rank > 0)
			{
				m_rankTxt.hide();
				m_rankSP.show();
				m_rankSP.spriteName = StringUtils.combine("rank", member.rank);
			}
			else
			{
				m_rankTxt.show();
				m_rankSP.hide();
			}
			// Power counts only roles that got a button: with 5 roles and 3 buttons the total is
			// the pkpower of the first 3. setNum then receives the same value twice.
			int power = 0;
			for (int i = 0; i<member.roles.Count;i++)
			{
				if (i>=m_memberList.Count)
				{
					break;
				}
				UIImageButtonWrapper btn = m_memberList[i];
				ClientSingleRoleInfo info = member.roles[i];
				power += info.pkpower;
				setSingleMemberInfo(btn,info);
				btn.show ();
			}
			m_powerNumberWrapper.setNum(power, power);

			// When the score maps to no level config, the icons are not rewritten and keep the
			// previous entry's sprites.
			SingleScoreLvConfigData singleScoreConfig = ConfigDataManagerCenter.getSingleScoreLvConfig(member.score);
			if (singleScoreConfig != null)
			{
				m_bigSP.spriteName = StringUtils.combine("band",singleScoreConfig.getBigIcon());
				m_smallSP.spriteName = StringUtils.combine("small_",singleScoreConfig.getSmallIcon());

				m_bigSP.snap();
				m_smallSP.snap();
			}
		}

		 
		/// <summary>
		/// Shows the career head icon and the level, through common string 873, on a member button,
		/// and stores the role as the button's parameter.
		/// </summary>
		void setSingleMemberInfo(UIImageButtonWrapper btn, ClientSingleRoleInfo member)
		{
			btn.setParam(member);
			btn.m_btnIconSP.spriteName = RoleData.getCareerHeadStr(member.career);
			btn.m_imageLabel.text =LanguageConfig.instance.getCommonString(873, member.level);
		}

        public void setDetails( ClientPKScorePlayerInfo member)
		{
			reset();
			setParam(member);
			m_scoreTxt.text = LanguageConfig.instance.getCommonString(2316, member.score);
			// Plain entries are named through the gang-name helper with bandid, where the single
			// form uses getServerMergeName with charid.
			m_NameTxt.text = ConfigDataManagerCenter.getServerMergeGangName(member.name, member.bandid, -1);
			m_rankTxt.text = member.rank.ToString();
			if ( member.rank <= 3 && member.rank > 0)
			{
				m_rankTxt.hide();
				m_rankSP.show();
				m_rankSP.spriteName = StringUtils.combine("rank", member.rank);
			}
			else
			{
				m_rankTxt.show();
				m_rankSP.hide();
			}
			int power = 0;
			for (int i = 0; i<member.roles.Count;i++)
			{
				if (i>=m_memberList.Count)
				{
					break;
				}
				UIImageButtonWrapper btn = m_memberList[i];
				ClientBandRoleInfo info = member.roles[i];
				power += info.pkpower;
				setMemberInfo(btn,info);
				btn.show ();
			}
			m_powerNumberWrapper.setNum(power, power);

			PkScoreLvConfigData scoreConfig = ConfigDataManagerCenter.getPkScoreLvConfig(member.score);
			if (scoreConfig != null)
			{
				m_bigSP.spriteName = StringUtils.combine("band",scoreConfig.getBigIcon());
				m_smallSP.spriteName = StringUtils.combine("small_",scoreConfig.getSmallIcon());

				m_bigSP.snap();
				m_smallSP.snap();
			}
		}
		
		void setMemberInfo(UIImageButtonWrapper btn, ClientBandRoleInfo member)
		{
			btn.setParam(member);
			btn.m_btnIconSP.spriteName = RoleData.getCareerHeadStr(member.career);
			btn.m_imageLabel.text =LanguageConfig.instance.getCommonString(873, member.level);		
		}
		
	}
}
