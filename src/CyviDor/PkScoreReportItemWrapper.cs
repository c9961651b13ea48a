/*
 * Fills one reusable row of a PK match report from a match entry: side label, relative time,
 * opponent name, win or loss, score change, and the opponent roles with their total pkpower. The
 * Single* form takes name and zone from the first role and swaps in fixed strings for two special
 * ids. The plain form names the opponent through the gang-name helper. For negative opponent ids
 * it also replaces the entry's roles with NPC roles built from config before the member buttons
 * are filled.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.pkmatch;

namespace CyviDor
{

	public class PkScoreReportItemWrapper : UIParamWrapper 
	{
		public TextFieldWrapper m_attOrDefTxt;
		public TextFieldWrapper m_winOrLoseTxt;
		public TextFieldWrapper m_scoreTxt;
		public UILabelWrapper m_timeTxt;
		public UILabelWrapper m_bandTxt;

		public List<UIImageButtonWrapper> m_memberList;
		//战力比武
		public AnimationNumberWrapper m_powerNumberWrapper;
		protected override void onDispose(bool destroy) 
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_timeTxt, false, destroy, true);
			m_timeTxt = null;
			UIWrapperHelper.instance.dispose(m_winOrLoseTxt, false, destroy, true);
			m_winOrLoseTxt = null;
			UIWrapperHelper.instance.dispose(m_attOrDefTxt, false, destroy, true);
			m_attOrDefTxt = null;
			UIWrapperHelper.instance.dispose(m_bandTxt, false, destroy, true);
			m_bandTxt = null;
			UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true);
			m_scoreTxt = null;
			UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy, true);
			m_powerNumberWrapper = null;
			UIWrapperHelper.instance.dispose(m_memberList, false, destroy, true);
			m_memberList = null;
		}

		protected override void onInitWrapper() 
		{
			base.onInitWrapper();
		}

		public void reset()
		{
			foreach(UIImageButtonWrapper wrapper in m_memberList)
			{
				wrapper.hide();
			}
		}

		public void setSingleDetails(ClientSinglePKScoreSingleMatchInfo member)
		{
			reset();
			setParam(member);

			// Each TextFieldWrapper shows either its label or its content child. Here home above 0
			// selects the label, and 0 or below selects the content.
			if (member.home > 0)
			{
				m_attOrDefTxt.m_label.show();
				m_attOrDefTxt.m_content.hide();
			}
			else
			{
				m_attOrDefTxt.m_label.hide();
				m_attOrDefTxt.m_content.show();
			}

			string timeStr = GameFunction.getDateFromNowOn(member.time);
			m_timeTxt.text = timeStr;

			// Zone stays -1 and name stays empty unless a first role exists with zoneidSpecified
			// set.
			int zoneid = -1;
			string name = string.Empty;
			if (member.roles.Count > 0 && member.roles[0].zoneidSpecified)
			{
				zoneid = member.roles[0].zoneid;
				name = member.roles[0].name;
			}
			// These ids override the name with common strings: the negated MY_UID gives 2410 and 0
			// gives 2411.
			if ( member.pk_charid == -GameCommonInfo.MY_UID)
			{
				name = LanguageConfig.instance.getCommonString(2410);
			}
			else if (member.pk_charid == 0)
			{
				name = LanguageConfig.instance.getCommonString(2411);
			}
			m_bandTxt.text = GameFunction.getServerMergeName(name, member.pk_charid, zoneid);



			if (member.win >0)
			{
				m_winOrLoseTxt.m_label.show();
				m_winOrLoseTxt.m_content.hide();
			}
			else
			{
				m_winOrLoseTxt.m_label.hide();
				m_winOrLoseTxt.m_content.show();
			}

			// A positive change goes to the label combined with "+", e.g. 15; zero shows common
			// string 2340 in the label. A negative change goes to the content as its own text,
			// e.g. -8 shows "-8" with its minus sign.
			if (member.alter> 0)
			{
				m_scoreTxt.m_label.text = StringUtils.combine("+",member.alter);
				m_scoreTxt.m_label.show();
				m_scoreTxt.m_content.hide();
			}
			else if (member.alter == 0)
			{
				m_scoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2340);
				m_scoreTxt.m_label.show();
				m_scoreTxt.m_content.hide();
			}
			else
			{
				m_scoreTxt.m_content.text = member.alter.ToString();
				m_scoreTxt.m_content.show();
				m_scoreTxt.m_label.hide();
			}
	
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
		}
		
		/// <summary>
		/// Unlike the plain form, member buttons in single reports show no level text.
		/// </summary>
		void setSingleMemberInfo(UIImageButtonWrapper btn, ClientSingleRoleInfo member)
		{
			btn.setParam(member);
			btn.m_btnIconSP.spriteName = RoleData.getCareerHeadStr(member.career);
			btn.m_imageLabel.text = string.Empty;			
		}

        public void setDetails(ClientPKScoreSingleMatchInfo member)
		{
			reset();
			setParam(member);
			
			if (member.home > 0)
			{
				m_attOrDefTxt.m_label.show();
				m_attOrDefTxt.m_content.hide();
			}
			else
			{
				m_attOrDefTxt.m_label.hide();
				m_attOrDefTxt.m_content.show();
			}
			
			string timeStr = GameFunction.getDateFromNowOn(member.time);
			m_timeTxt.text = timeStr;


			m_bandTxt.text = ConfigDataManagerCenter.getServerMergeGangName(member.pk_name, member.pk_charid, -1);
			// A negative opponent id is looked up as entry -pk_charid in config 268, e.g. -12
			// reads entry 12. If found, its name replaces the merged name and the entry's roles
			// are rebuilt; otherwise the server name and roles are kept.
			if ( member.pk_charid < 0)
			{
				PkScoreBandNpcConfigData bandNpcConfig = CDMC.instance.getData(268,-member.pk_charid) as PkScoreBandNpcConfigData;
				if (bandNpcConfig != null)
				{
					m_bandTxt.text = bandNpcConfig.getName();
					// Clearing first means a repeat call on the same entry rebuilds the roles
					// instead of appending duplicates; the passed entry itself is changed.
					member.roles.Clear();
					for (int j = 0; j < bandNpcConfig.getNpcList().Count; j++)
					{
						int npcId = bandNpcConfig.getNpcList()[j];
						ClientBandRoleInfo clientMemberData = new ClientBandRoleInfo();
						SimulateNPCConfigData config = ConfigDataManagerCenter.getInstance().getData(267, npcId) as SimulateNPCConfigData;
						// NPC ids missing from config 267 are skipped, so the rebuilt list can be
						// shorter than the NPC list.
						if (config == null)
						{
							continue;
						}
						clientMemberData.playertype = 2; //客户端自定义类型-simulate打的
						clientMemberData.charid = config.getId();
						clientMemberData.pkpower = config.getPkPower();
						clientMemberData.career = config.getCareer();
						clientMemberData.level = config.getLevel();
						clientMemberData.name = config.getName();
						member.roles.Add(clientMemberData);
					}
				}
			}
			if (member.win >0)
			{
				m_winOrLoseTxt.m_label.show();
				m_winOrLoseTxt.m_content.hide();
			}
			else
			{
				m_winOrLoseTxt.m_label.hide();
				m_winOrLoseTxt.m_content.show();
			}

			if (member.alter> 0)
			{
				m_scoreTxt.m_label.text = StringUtils.combine("+",member.alter);
				m_scoreTxt.m_label.show();
				m_scoreTxt.m_content.hide();
			}
			else if (member.alter == 0)
			{
				m_scoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2340);
				m_scoreTxt.m_label.show();
				m_scoreTxt.m_content.hide();
			}
			else
			{
				m_scoreTxt.m_content.text = member.alter.ToString();
				m_scoreTxt.m_content.show();
				m_scoreTxt.m_label.hide();
			}
			// Power is summed after the NPC rebuild, so NPC rows count the config pkpower, limited
			// to the available buttons.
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
		}
		
		void setMemberInfo(UIImageButtonWrapper btn, ClientBandRoleInfo member)
		{
			btn.setParam(member);
			btn.m_btnIconSP.spriteName = RoleData.getCareerHeadStr(member.career);
			btn.m_imageLabel.text =LanguageConfig.instance.getCommonString(873, member.level);		
		}
		
	}
}
