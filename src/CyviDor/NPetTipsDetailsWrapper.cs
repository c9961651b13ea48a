/*
 * Lists a pet's attribute add-ons, looked up by its item id, with one row per attribute showing an
 * icon, a name and a formatted value. reset hides every row first, so rows from an earlier pet do
 * not linger.
 */
namespace CyviDor
{
	using com.bridano.v2.item;

	using UnityEngine;
	using System;
	using System.Collections.Generic;

	public class NPetTipsDetailsWrapper : UIWrapper
	{
        public List<TextFieldWrapper> m_attrList;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attrList, false,destroy, true);
			this.m_attrList = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}
		
		public void reset()
		{
			foreach (TextFieldWrapper wrapper in m_attrList)
			{
				wrapper.hide();
			}
		}
		
		public void setDetails(ClientItem info)
		{
			reset();
			ItemConfigData petItem = ConfigDataManagerCenter.getItemConfig(info.base_id);
			NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, info.base_id) as NPetConfigData;
			NPetRankConfigData rankData = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank);
            
            int index = 0;
            Dictionary<int, int> dict = AppCC.instance.itemController.getNPetAddOn(info.item_id);
			
			// Rows fill in the dictionary's order and stop when rows run out; for example, 5
			// attributes with 4 rows shows the first 4.
			foreach(int key in dict.Keys)
			{
			    if(index>=m_attrList.Count)
			    {
					break;
			    }
			    int value = dict[key];
			    string strValue = ConfigDataUtility.getPkAttrValueStrWithouTitle(key,value,"f1");
			    TextFieldWrapper valueText = m_attrList[index];
				
				// The icon sprite name is built from the attribute key, so each key needs a
				// matching "icon_pkAttr_" sprite.
				valueText.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",key);
			    valueText.m_label.text = ConfigDataManagerCenter.getPkAttriName(key);
			    valueText.m_content.text = strValue;
			    valueText.show();
			    index++;
			}
		}
	}
}
