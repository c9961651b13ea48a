/*
 * One reward row in a ranked contest list, used in two modes. setRankDetails describes a rank
 * range and setScoreDetails a score range. Each first resets the row, writes the range text from
 * its config, and fills reward slots from the config's drop id. Rank mode also stores its config
 * as m_rankTxt's param. updateRankGang reads that param back to show the entry currently at that
 * rank from CopyProxy.getGbMsg, so it does nothing until setRankDetails has run.
 */
using UnityEngine;
using com.bridano.v2;
using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.shop;
using com.bridano.v2.social;
using com.bridano.v2.gang;
using PureMVC.Interfaces;
using com.bridano.v2.copy;
using System.Collections.Generic;

namespace CyviDor {
	public class GBAwardItemWrapper : UIParamWrapper {
		public TextFieldWrapper m_rankTxt;
		public TextFieldWrapper m_scoreTxt;
		public List<ButtonHookWrapper> m_HeadList;

		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy, true); m_rankTxt = null;
			UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true); m_scoreTxt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_HeadList, false, destroy, true); m_HeadList = null;
		}

		protected override void onInitWrapper() {	
			base.onInitWrapper();
			
		}
		
		/// <summary>
		/// Clears every reward slot, hides both texts and blanks the rank content fields, so a
		/// reused row shows nothing from its previous mode.
		/// </summary>
		public void reset(){
			foreach(ButtonHookWrapper btnHook in m_HeadList){
				btnHook.reset();
			};
			m_rankTxt.hide();
			m_scoreTxt.hide();
			m_rankTxt.m_content.text=string.Empty;
			m_rankTxt.m_content2.text=string.Empty;
		}

		public void updateRankGang(){
			GBRankConfigData cfg = (GBRankConfigData)m_rankTxt.getParam();
			
			if(cfg == null){
				return;
			};
			
			List<ClientContestSingleInfo> infos = CopyProxy.getGbMsg();
			
			// Configs whose range upper bound is 999 or more return here, leaving the row as
			// setRankDetails left it.
			if( cfg.getRange().m_value >= 999){
				return;
			};

			// The range's lower bound is a 1-based rank: a key of 1 reads infos[0]. An index
			// outside the list hides the rank text.
			int queueid = cfg.getRange().m_key-1;
			ClientContestSingleInfo info = null;
			if(queueid >=0 && queueid < infos.Count){
				info =  infos[queueid];
			};
			
			if(info == null){
				m_rankTxt.hide();
				return;
			};
			m_rankTxt.show();
			m_rankTxt.m_label.text=ConfigDataManagerCenter.getServerMergeGangName(info.single_name, info.single_id, info.single_zoneid);
			m_rankTxt.m_content.text=info.single_score.ToString();
			
			
		}

		public void setScoreDetails(int id){
			reset();
			m_scoreTxt.show();
			GBScoreConfigData cfg = CDMC.instance.getData(ConfigDataType.GB_SCORE, (id)) as GBScoreConfigData;
			
			// An upper bound of 99999 or more uses a string given only the lower bound; otherwise
			// both bounds are passed.
			if(cfg.getRange().m_value >= 99999){
				m_scoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2481,new object[]{cfg.getRange().m_key.ToString()});
			}else{
				m_scoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2480,new object[]{cfg.getRange().m_key,cfg.getRange().m_value});
			}
			
			setAward(cfg.getDrop());
		}

		public void setRankDetails(int id){
			reset();
			m_rankTxt.show();
			GBRankConfigData cfg = CDMC.instance.getData(ConfigDataType.GB_RANK, (id)) as GBRankConfigData;
			// Equal bounds (a single rank) choose one string and a true range chooses another;
			// both receive only the lower bound.
			if(cfg.getRange().m_key == cfg.getRange().m_value){
				m_rankTxt.m_label.text = LanguageConfig.instance.getCommonString(2478,cfg.getRange().m_key.ToString());
			}else{
				m_rankTxt.m_label.text = LanguageConfig.instance.getCommonString(2477,cfg.getRange().m_key.ToString());
			};
			
			m_rankTxt.setParam(cfg);
			setAward(cfg.getDrop());
		}
		
		/// <summary>
		/// Fills slots in drop-list order and stops at m_HeadList.Count, so extra drops are dropped
		/// from view. With fewer drops, the remaining slots stay as reset left them.
		/// </summary>
		private void setAward(int dropid){
			List<KeyValueVO> toplist = ConsumeUtility.getDropList(dropid);
			int j=0;
			foreach(KeyValueVO topAward in toplist){
				if(j>=m_HeadList.Count){
					break;
				}
				ButtonHookWrapper btnHook = m_HeadList[j];
				UIUtility.hookLazyObjectWithWords(topAward.m_key,topAward.m_value.ToString(),btnHook);
				j++;
			}
		}
		
	}
}
