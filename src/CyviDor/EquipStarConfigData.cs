/*
 * Reads one equipment star row from XML: type, level, star and star level, and a success rate with
 * a separate rate for display. It also holds lucky values for failure and for full lucky, an inner
 * star cap, an icon scale, a consume pair and a list of added attributes. The getters return the
 * parsed values and the live list.
 */
using System.Collections.Generic;
using System.Security;
namespace CyviDor 
{
	public class EquipStarConfigData : BaseXmlConfigData
	{
		private int m_equipType;
		private int m_level;
		private int m_star;
		private int m_starLevel;
		private int m_rate;
		private int m_rateShow;
		private int m_failLucky;
		private int m_fullLucy;
		private int m_iconScale;

		private int m_maxInnerStar;
		private List<KeyValueVO> m_attriList;
		private KeyValueVO m_consume;
		
		public EquipStarConfigData (SecurityElement xmlObj) : base(xmlObj)
		{
			
		}
		
		/// <summary>
		/// Each int.Parse here throws if its attribute is missing or is not an integer.
		/// </summary>
		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			m_equipType=int.Parse(xmlObj.Attribute("equip_type"));
			m_level=int.Parse(xmlObj.Attribute("level"));
			m_star=int.Parse(xmlObj.Attribute("star"));
			m_starLevel=int.Parse(xmlObj.Attribute("star_level"));
			// rate and rate_show are separate attributes, so the rate shown can differ from
			// m_rate.
			m_rate=int.Parse(xmlObj.Attribute("rate"));
			m_rateShow=int.Parse(xmlObj.Attribute("rate_show"));
			m_failLucky=int.Parse(xmlObj.Attribute("fail_add_lucky"));
			m_fullLucy=int.Parse(xmlObj.Attribute("full_lucky"));
			m_consume=new KeyValueVO(0,0);
			m_consume.setKeyValue(xmlObj.Attribute("consume"),'|');
			m_maxInnerStar=int.Parse(xmlObj.Attribute("max_inner_star"));
			m_iconScale=int.Parse(xmlObj.Attribute("icon_scale"));
			// Each add_attr entry is parsed with '|' into a KeyValueVO. The list keeps file order
			// and getAttriList returns it directly, so edits by callers change this record.
			m_attriList=new List<KeyValueVO>();
			string addKey="add_attr";
			List<string> addList=new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute(addKey),ref addList);
			foreach(string info in addList)
			{
				KeyValueVO kv=new KeyValueVO(0,0);
				kv.setKeyValue(info,'|');
				m_attriList.Add(kv);
			}
		}

		public int getType()
		{
			return m_equipType;
		}
	
		public int getLv()
		{
			return m_level;
		}
		
		public int getStar()
		{
			return m_star;
		}

		public int getStarLevel()
		{
			return m_starLevel;
		}

		public int geticonScale()
		{
			return m_iconScale;
		}

		public int getMaxInnerStar()
		{
			return m_maxInnerStar;
		}
		
		public int getRate()
		{
			return m_rate;
		}

		public int getRateShow()
		{
			return m_rateShow;
		}

		public int getFailAdd()
		{
			return m_failLucky;
		}

		public int getFullLucky()
		{
			return m_fullLucy;
		}

		public KeyValueVO getConsmue()
		{
			return m_consume;
		}

		public List<KeyValueVO> getAttriList()
		{
			return m_attriList;
		}
}
}
