/*
 * Turns one gang member log entry into a list row: a relative time label and one localized
 * sentence picked by the log type, with a single action button. setDetails first calls reset to
 * hide the button, stores the log, then builds the sentence from the log's fields and, for some
 * types, from configuration tables. The button is shown only for the ShipAskAssist type, and only
 * when the log's roleid is not the local player. onDispose releases the four child widgets and
 * clears their references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gang;

namespace CyviDor
{
	public class GangLogItemWrapper : UIParamWrapper
	{
		public UISpriteWrapper m_bgSp;
		public UILabelWrapper m_timeTxt;
		public UILabelWrapper m_logTxt;
		public UIImageButtonWrapper m_btnFun;
		
		/// <summary>
		/// The last log passed to setDetails, kept on the row and hidden from the inspector.
		/// </summary>
		[HideInInspector]
		public GangMemberLog m_log;
		
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);
		
			UIWrapperHelper.instance.dispose(m_bgSp,false,destroy,true);
			m_bgSp=null;
			UIWrapperHelper.instance.dispose(m_timeTxt,false,destroy,true);
			m_timeTxt=null;
			UIWrapperHelper.instance.dispose(m_logTxt,false,destroy,true);
			m_logTxt=null;
			UIWrapperHelper.instance.dispose(m_btnFun,false,destroy,true);
			m_btnFun=null;
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper();
		}
		
		protected override void onWrapperInitialized ()
		{
			base.onWrapperInitialized();
		}
		
		public void reset()
		{
			m_btnFun.hide();
		}
		
		public void setDetails(GangMemberLog log)
		{
			// A reused row may still show the button from an earlier log, so it is hidden first;
			// only the ShipAskAssist branch shows it again.
			reset();
			m_log=log;
			m_timeTxt.text=GameFunction.getDateFromNowOn(log.time);
			
			// targetName is built for every log, but only the ShipRob and ShipAssist branches use
			// it.
			string name=GameFunction.getServerMergeName(log.charname,log.roleid,-1);
			string targetName=GameFunction.getServerMergeName(log.target_charname,log.target_roleid,-1);
			// A log type with no matching branch leaves m_logTxt holding the previous row's text,
			// because reset does not clear it.
			if(log.type==kGangLogType.GangLogType_ChangeDuty)//设计转职
			{
				// The new job's display name comes from the CABIN_JOB_DESC table, keyed by
				// log.newjob cast to int.
				CabinJobDescConfigData conf=ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CABIN_JOB_DESC,(int)log.newjob) as CabinJobDescConfigData;					
				m_logTxt.text=LanguageConfig.instance.getCommonString(779,name,conf.getName());
			}
			else if(log.type==kGangLogType.GangLogType_Exit)//退出家园
			{
				m_logTxt.text=LanguageConfig.instance.getCommonString(780,name);
			}
			else if(log.type==kGangLogType.GangLogType_Donation)//进入神坛
			{
				GangDonateConfigData config=CDMC.instance.getData(ConfigDataManagerCenter.GANG_DONATE,log.param1) as GangDonateConfigData;
				GangHouseLvConfigData godCfg=ConfigDataManagerCenter.getGangHouseConfig(GangHouseConfigData.HOUSE_GOD,log.houselevel);
				// param1 is used both as the donation config id and, minus one, as the index into
				// the god house level row; for example, param1=2 reads entry 1 of that row's
				// params and gold.
				int idx=log.param1-1;
				int bangGong=godCfg.getParamBy(idx);
				int goldGang=godCfg.getGoldBy(idx);
				// The loop keeps the first GangContribute entry of the drop list and stops there;
				// if there is none, coinCount stays 0.
				List<KeyValueVO> drops=ConsumeUtility.getDropList(bangGong);
				int coinCount=0;
				foreach(KeyValueVO vo in drops)
				{
					if(vo.m_key==(int)com.bridano.v2.enm.kValueType.enmValueType_GangContribute)
					{
						coinCount=vo.m_value;
						break;
					}
				}
				m_logTxt.text=LanguageConfig.instance.getCommonString(1553,name,config.getNameHtm(),coinCount,goldGang);
			}
			else if(log.type==kGangLogType.GangLogType_Join)
			{
				m_logTxt.text=LanguageConfig.instance.getCommonString(781,name);
			}
			else if(log.type==kGangLogType.GangLogType_ShipCargo)//提升
			{
				m_logTxt.text=LanguageConfig.instance.getCommonString(782,name,log.gang_gold);
			}
			else if(log.type==kGangLogType.GangLogType_ShipRob)//踢
			{
				m_logTxt.text=LanguageConfig.instance.getCommonString(783,name,targetName,log.gang_gold);
			}
			else if(log.type==kGangLogType.GangLogType_ShipAssist)
			{
				// A contribution of zero selects string 809, which has no gold amount; any other
				// value uses 784 with gang_gold.
				if(log.contribution==0)//领取
				{
					m_logTxt.text=LanguageConfig.instance.getCommonString(809,name,targetName);
				}
				else //领取功勋
				{
					m_logTxt.text=LanguageConfig.instance.getCommonString(784,name,targetName,log.gang_gold);
				}
			}
			else if(log.type==kGangLogType.GangLogType_Task)
			{
				TaskConfigData taskCfg=CDMC.instance.getData(ConfigDataManagerCenter.GANG_TASK,log.param1) as TaskConfigData;
				string copyName=string.Empty;
				string speedName=string.Empty;
				int srcCoin=0;
				int addCoin=0;
				// If the task config is missing, string 1709 still formats, with an empty name and
				// both amounts at 0.
				if(taskCfg!=null)
				{
					copyName=taskCfg.getName();
					List<KeyValueVO> drops=ConsumeUtility.getDropList(taskCfg.getDropID());
					// This loop has no break, unlike the donation branch, so the last
					// GangContribute entry wins.
					foreach(KeyValueVO vo in drops)
					{
						if(vo.m_key==(int)com.bridano.v2.enm.kValueType.enmValueType_GangContribute)
						{
							addCoin=vo.m_value;
						}
					}
					srcCoin=taskCfg.getGangGold();
				}
				
				m_logTxt.text=LanguageConfig.instance.getCommonString(1709,
				                                                      name,
				                                                      copyName,
				                                                      addCoin,
				                                                      srcCoin);
			}
			else if(log.type==kGangLogType.GangLogType_ShipAskAssist)//协助踢过人
			{
				m_logTxt.text=LanguageConfig.instance.getCommonString(785,name);
				m_btnFun.show();
				m_btnFun.m_imageLabel.text=LanguageConfig.instance.getCommonString(789);
				// The click handler can read buttonKey "assit" and the log's roleid from the
				// button; the button is hidden again when that roleid is the local player.
				m_btnFun.buttonKey="assit";
				m_btnFun.setParam(log.roleid);
				if(log.roleid==GameCommonInfo.MY_UID)
					m_btnFun.hide();
			}
			else if(log.type==kGangLogType.GangLogType_NewRecord)//排行
			{
				string rankName=ConfigDataManagerCenter.getRankName(log.ranktype);
				// The rank name falls back in two steps: first the title of the COPY_INFO entry
				// with the same ranktype id, then "copyid:" combined with the number.
				if(rankName.Equals(string.Empty))
				{
					CopyConfigData cfg=CDMC.instance.getData(ConfigDataManagerCenter.COPY_INFO,log.ranktype) as CopyConfigData;
					if(cfg!=null)
					{
						rankName=cfg.getTitle();
					}
					else
					{
						rankName=StringUtils.combine("copyid:",log.ranktype);
					}
				}
				
				m_logTxt.text=LanguageConfig.instance.getCommonString(786,name,rankName,log.rank);
			}
			else if(log.type==kGangLogType.GangLogType_NewWeapon)//领取
			{
				WeaponConfigData weaponCfg=ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.WEAPON_INFO,log.weaponid) as WeaponConfigData;
				m_logTxt.text=LanguageConfig.instance.getCommonString(787,name,weaponCfg.getHtmName());
			}
			else if(log.type==kGangLogType.PetHouse)//宠物学习
			{
				m_logTxt.text=LanguageConfig.instance.getCommonString(788,name);
			}
			else if(log.type==kGangLogType.GangLogType_HouseUpgrade)//升级
			{
				GangHouseConfigData config=ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.GANG_HOUSE_CONFIG,log.housetype) as GangHouseConfigData;
				// This sentence has no member name, only the house name and its new level.
				m_logTxt.text=LanguageConfig.instance.getCommonString(1550,config.getName(),log.houselevel);
			}
			else if(log.type==kGangLogType.GangLogType_GangLevelUp)//家族宝箱升级
			{
				m_logTxt.text=LanguageConfig.instance.getCommonString(1551,log.param1);
			}
			else if(log.type==kGangLogType.GangLogType_NewPet)
			{
				ItemConfigData itemCfg=ConfigDataManagerCenter.getItemConfig(log.param1);
				// The pet name is the item config's HTML name, fetched with argument 1.
				m_logTxt.text=LanguageConfig.instance.getCommonString(1552,name,itemCfg.getPetHtmlName(1));
			}
		}
	}
}
