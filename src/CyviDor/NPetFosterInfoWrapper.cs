/*
 * Shows a preview panel for a pet upgrade: one of three modes (star up, rank up, or enhance by
 * experience) with the current and predicted values and a list of attribute rows. Each public set
 * method calls reset, shows one section, and stores the caller's item as m_curPet. It then copies
 * that item into m_fatePet with the single upgraded field replaced. The attribute update then
 * looks up config data for both pets and passes the two attribute lists to updateShow, which
 * writes the rows. onInitWrapper must run before any set method, because it creates m_fatePet.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.item;
using com.bridano.v2.character;
namespace CyviDor
{
	public class NPetFosterInfoWrapper : UIWrapper
	{
		/// <summary>
		/// Pooled rows for attribute lines; if a config has more attributes than rows, the extra
		/// attributes are not shown.
		/// </summary>
		public List<TextFieldWrapper> m_attrList;
		public TextFieldWrapper m_levelTxt;
		
		public UILabelWrapper m_titleTxt;
		public UIWrapper m_rankContain;
		public PlusNumWrapper m_rankCurWrapper;
		public PlusNumWrapper m_rankNextWrapper;
		public UIWrapper m_starContain;
		public TextFieldWrapper m_starCurTxt;
		public TextFieldWrapper m_starNextTxt;
		
		/// <summary>
		/// Predicted pet after the upgrade; the same instance is reused and overwritten field by
		/// field on every set call.
		/// </summary>
		private ClientItem m_fatePet;
		private ClientItem m_curPet;
		
		
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);			
			UIWrapperHelper.instance.dispose(m_starContain,false,destroy);
			m_starContain = null;
			UIWrapperHelper.instance.dispose(m_starCurTxt,false,destroy);
			m_starCurTxt = null;
			UIWrapperHelper.instance.dispose(m_starNextTxt,false,destroy);
			m_starNextTxt = null;
			
			UIWrapperHelper.instance.dispose(m_attrList,false,destroy);
			m_attrList = null;
			UIWrapperHelper.instance.dispose(m_levelTxt,false,destroy);
			m_levelTxt = null;
			UIWrapperHelper.instance.dispose(m_rankContain,false,destroy);
			m_rankContain = null;
			UIWrapperHelper.instance.dispose(m_rankContain,false,destroy);
			m_rankContain = null;
			UIWrapperHelper.instance.dispose(m_rankCurWrapper,false,destroy);
			m_rankCurWrapper = null;
			UIWrapperHelper.instance.dispose(m_rankNextWrapper,false,destroy);
			m_rankNextWrapper = null;
		}
		
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			m_fatePet = new ClientItem();
		}
		
		/// <summary>
		/// Hides the level, rank and star sections; each set method calls this first and then shows
		/// only its own section.
		/// </summary>
		public void reset()
		{
			m_levelTxt.hide();
			m_rankContain.hide();
			m_starContain.hide();
		}
		
		/// <summary>
		/// attrNow and attrTarget are paired by position, so attrTarget needs at least as many
		/// entries as attrNow and both lists must list attributes in the same order.
		/// </summary>
		private void updateShow(List<KeyValueVO> attrNow,List<KeyValueVO> attrTarget)
		{
			foreach(TextFieldWrapper one in m_attrList)
			{
				one.hide();
			}
			
			string norAttriColor = UIUtility.getNorAttriColor();			
			
			// Counts filled rows; it advances in step with i, and the loop stops once every row in
			// m_attrList is used.
			int index = 0;
			for(int i = 0 ; i < attrNow.Count ; i++)
			{
				if(index >= m_attrList.Count){
					break;
				}
				
				KeyValueVO vo = attrNow[i];
				KeyValueVO next = attrTarget[i];
				
				int curValue = vo.m_value;
				int nextValue = next.m_value;
				// Example: current 120 and target 150 give an addon of 30, shown as current plus
				// "+30"; an addon of zero or less shows only the current value in the normal
				// attribute colour.
				int addonValue = nextValue - curValue;
				
				TextFieldWrapper attrField = m_attrList[index];
				attrField.m_SP.spriteName = "icon_pkAttr_"+vo.m_key;
				attrField.m_label.text = ConfigDataManagerCenter.getPkAttriName(vo.m_key);
				string curValueStr = ConfigDataUtility.getPkAttrValueStrWithouTitle(vo.m_key,curValue,"f1");
				string addonStr = ConfigDataUtility.getPkAttrValueStrWithouTitle(vo.m_key,addonValue,"f1");
				if(addonValue > 0)
				{
					attrField.m_content.text = UIUtility.getCurAndAddonStrBy(curValueStr,addonStr,false,"+");
				}					
				else
				{
					attrField.m_content.text = ConfigDataUtility.getColorText(curValueStr,norAttriColor);
				}					
				attrField.show();
				index++;
			}
			
		}
		
		private void updateShowRankAttr()
		{
			// Both rank lookups use the same rank table id from the pet config; only the rank
			// number differs between current and predicted pet.
			NPetConfigData configData = ConfigDataManagerCenter.getInstance().getData(194,m_curPet.base_id) as NPetConfigData;
			int rankNow = m_curPet.pet_rank;
			int rankTarget = m_fatePet.pet_rank;
			NPetRankConfigData rankCOnfigNow = ConfigDataManagerCenter.getNpetConfigBy(configData.getRankID(),rankNow);
			NPetRankConfigData rankConfigTarget = ConfigDataManagerCenter.getNpetConfigBy(configData.getRankID(),rankTarget);
			
			List<KeyValueVO> attrNow = rankCOnfigNow.getAttriList();
			List<KeyValueVO> attrTarget = rankConfigTarget.getAttriList();			
			updateShow(attrNow,attrTarget);
		}
		
		/// <summary>
		/// Same flow as the rank view, but current and target configs are found by enhance level
		/// instead of rank.
		/// </summary>
		private void updateShowEnhanceAttr()
		{
			foreach(TextFieldWrapper one in m_attrList)
			{
				one.hide();
			}
			
			NPetConfigData configData = ConfigDataManagerCenter.getInstance().getData(194,m_curPet.base_id) as NPetConfigData;
			int levelNow = m_curPet.pet_lv;
			int levelTarget = m_fatePet.pet_lv;
			NPetEnhanceConfigData enhanceNow = ConfigDataManagerCenter.getConfigByLevel(configData.getEnhanceID(),levelNow);
			NPetEnhanceConfigData enhanceTarget = ConfigDataManagerCenter.getConfigByLevel(configData.getEnhanceID(),levelTarget);
			
			string norAttriColor = UIUtility.getNorAttriColor();			
			
			List<KeyValueVO> attrNow = enhanceNow.getAttriList();
			List<KeyValueVO> attrTarget = enhanceTarget.getAttriList();
			
			updateShow(attrNow,attrTarget);
			
		}
		
		/// <summary>
		/// Hides every attribute row, so the star view shows only the current and next star
		/// numbers.
		/// </summary>
		private void updateShowStarAttr()
		{
			foreach(TextFieldWrapper one in m_attrList)
			{
				one.hide();
			}
			NPetConfigData configData = ConfigDataManagerCenter.getInstance().getData(194,m_curPet.base_id) as NPetConfigData;
			int starNow = m_curPet.pet_star;
			int starTarget = m_fatePet.pet_star;
			
			
		}
		
		
		/// <summary>
		/// Previews a star upgrade to targetStar; every other field of the predicted pet comes from
		/// info.
		/// </summary>
		public void setStarUp(ClientItem info, int targetStar)
		{
			reset();
			m_titleTxt.text = LanguageConfig.instance.getCommonString(1471, new object[0]);
			m_starContain.show();
			m_curPet = info;
			m_fatePet.item_id = info.item_id;
			m_fatePet.base_id = info.base_id;
			m_fatePet.positon = info.positon;
			m_fatePet.count = info.count;
			m_fatePet.selltime = info.selltime;
			m_fatePet.expiretime = info.expiretime;			
			m_fatePet.pet_exp = info.pet_exp;
			m_fatePet.pet_lv = info.pet_lv;
			m_fatePet.pet_rank = info.pet_rank;
			m_fatePet.pet_star = targetStar;
			m_fatePet.pet_luck = info.pet_luck;
			
			m_starCurTxt.m_label.text = info.pet_star.ToString();
			m_starNextTxt.m_label.text = targetStar.ToString();
			
			NPetConfigData configData = ConfigDataManagerCenter.getInstance().getData(194,info.base_id) as NPetConfigData;
			int levelMax = configData.getMaxStar();
			// At or above the config's max star, the current-star text is hidden and the next text
			// falls back to the current star. Example: max 5 and star 5 shows a single 5.
			if(info.pet_star >= levelMax)
			{
				m_starCurTxt.hide();
				m_starNextTxt.m_label.text = info.pet_star.ToString();
				m_fatePet.pet_star = info.pet_star;
			}			
			else
				m_starCurTxt.show();
			
			updateShowStarAttr();
		}
		
		
		/// <summary>
		/// Previews a rank upgrade to targetRank; every other field of the predicted pet comes from
		/// info.
		/// </summary>
		public void setRankUp(ClientItem info, int targetRank)
		{
			reset();
			m_titleTxt.text = LanguageConfig.instance.getCommonString(1470, new object[0]);
			m_rankContain.show();
			m_curPet = info;		
			m_fatePet.item_id = info.item_id; //因为会修改item_id 所以要新建一个clientitem
			m_fatePet.base_id = info.base_id;
			m_fatePet.positon = info.positon;
			m_fatePet.count = info.count;
			m_fatePet.selltime = info.selltime;
			m_fatePet.expiretime = info.expiretime;			
			m_fatePet.pet_exp = info.pet_exp;
			m_fatePet.pet_lv = info.pet_lv;
			m_fatePet.pet_rank = targetRank;
			m_fatePet.pet_star = info.pet_star;
			m_fatePet.pet_luck = info.pet_luck;
			
			// The plus number shown is the rank minus one, so rank 3 is displayed as plus 2.
			m_rankCurWrapper.setPlusNum(info.pet_rank - 1);
			m_rankNextWrapper.setPlusNum(targetRank - 1);
			
			NPetConfigData configData = ConfigDataManagerCenter.getInstance().getData(194,info.base_id) as NPetConfigData;
			int levelMax = configData.getMaxRank();
			// At max rank the predicted rank is reset to the current rank, so updateShow sees a
			// zero addon and prints plain current values.
			if(info.pet_rank >= levelMax)
			{				
				m_rankCurWrapper.hide();
				m_rankNextWrapper.setPlusNum(info.pet_rank - 1);
				m_fatePet.pet_rank = info.pet_rank;
			}			
			else
				m_rankCurWrapper.show();
			
			updateShowRankAttr();			
		}
		
		/// <summary>
		/// targetExp is an experience total, not a level; the predicted level is the level of the
		/// enhance config that this experience reaches.
		/// </summary>
		public void setEnhance(ClientItem info,int targetExp)
		{
			reset();
			m_titleTxt.text = LanguageConfig.instance.getCommonString(1469, new object[0]);
			m_levelTxt.show();
			m_curPet = info;
			NPetConfigData configData = ConfigDataManagerCenter.getInstance().getData(194,info.base_id) as NPetConfigData;
			NPetEnhanceConfigData enhanceConfigTarget = ConfigDataManagerCenter.getConfigByExp(configData.getEnhanceID(),targetExp);
			m_fatePet.item_id = info.item_id;
			m_fatePet.base_id = info.base_id;
			m_fatePet.positon = info.positon;
			m_fatePet.count = info.count;
			m_fatePet.selltime = info.selltime;
			m_fatePet.expiretime = info.expiretime;			
			m_fatePet.pet_exp = targetExp;
			m_fatePet.pet_lv = enhanceConfigTarget.getLevel();
			m_fatePet.pet_rank = info.pet_rank;
			m_fatePet.pet_star = info.pet_star;
			m_fatePet.pet_luck = info.pet_luck;
			
			// By default the text shows "current level → predicted level"; the checks below
			// replace it with a single level.
			m_levelTxt.m_content.text = UIUtility.getCurAndNextStr(LanguageConfig.instance.getCommonString(873, new object[]{info.pet_lv}),
					LanguageConfig.instance.getCommonString(873, new object[]{m_fatePet.pet_lv}),false);
			
			// A single level is shown either when the pet is already at max enhance or when
			// targetExp does not reach a new level.
			if(info.pet_lv >= configData.getMaxEnhance())
			{
				m_levelTxt.m_content.text = LanguageConfig.instance.getCommonString(873, new object[]{info.pet_lv});
			}
			else if(info.pet_lv == enhanceConfigTarget.getLevel())
			{
				m_levelTxt.m_content.text = LanguageConfig.instance.getCommonString(873, new object[]{info.pet_lv});
			}
			
			updateShowEnhanceAttr();	
		}
		
	}
}
