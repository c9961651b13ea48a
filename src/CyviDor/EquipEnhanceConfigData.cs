/*
 * Reads one enhance-level row from XML: equipment type, level, required character level, a consume
 * pair, an experience range, and ten attribute lists, attri_1 to attri_10, stored under their
 * number. getAttriBy and getAttriList pick one of those lists by rank.
 */
using System.Collections.Generic;
using System.Security;
namespace CyviDor 
{
	public class EquipEnhanceConfigData : BaseXmlConfigData
	{
		private int m_equipType;
		private int m_level;
		private int m_needCharLv;
		private Dictionary<int,List<KeyValueVO>> m_attriList;
		private KeyValueVO m_consume;
		private KeyValueVO m_ExpRange;

		public EquipEnhanceConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}
		
		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			m_equipType=int.Parse(xmlObj.Attribute("equip_type"));
			m_level=int.Parse(xmlObj.Attribute("lv"));
			m_needCharLv=int.Parse(xmlObj.Attribute("need_char_level"));
			m_consume=new KeyValueVO(0,0);
			m_consume.setKeyValue(xmlObj.Attribute("comsume"),'|');
			// min_exp goes into m_key and max_exp into m_value, so getExpRankge hands back the
			// range as one key/value pair.
			m_ExpRange=new KeyValueVO(0,0);
			m_ExpRange.m_key=int.Parse(xmlObj.Attribute("min_exp"));
			m_ExpRange.m_value=int.Parse(xmlObj.Attribute("max_exp"));
			
			m_attriList=new Dictionary<int, List<KeyValueVO>>();
			int max=10;
			// Each key from 1 to 10 is assigned a list, so any rank in that range is present in
			// the dictionary.
			for(int i=1;i<=max;i++)
			{
				string attriKey="attri_"+i;
				List<string> attriList=new List<string>();
				ConfigDataUtility.parseMultiValue(xmlObj.Attribute(attriKey),ref attriList);
				List<KeyValueVO> keyValueList=new List<KeyValueVO>();
				foreach(string info in attriList)
				{
					KeyValueVO keyVo=new KeyValueVO(0,0);
					keyVo.setKeyValue(info,'|');
					keyValueList.Add(keyVo);
				}
				m_attriList[i]=keyValueList;
			}
		}

		public KeyValueVO getExpRankge()
		{
			return m_ExpRange;
		}

		public int getType()
		{
			return m_equipType;
		}

		public int getLv()
		{
			return m_level;
		}

		public int getNeedLv()
		{
			return m_needCharLv;
		}

		public KeyValueVO getConsmue()
		{
			return m_consume;
		}

		/// <summary>
		/// A rank outside 1 to 10 throws KeyNotFoundException; an attribute type absent from that
		/// rank's list returns 0.
		/// </summary>
		public int getAttriBy(int rank,int attriType)
		{

			List<KeyValueVO> rankAttris=m_attriList[rank];
			foreach(KeyValueVO info in rankAttris)
			{
				if(info.m_key==attriType)
				{
					
					return info.m_value;
				}
			}

			return 0;
		}

		public List<KeyValueVO> getAttriList(int rank)
		{
			
			return m_attriList[rank];
			
			
		}
	}
}
