/*
 * Reads an equipment definition from XML. It holds caps for enhance, rank and star levels, a jewel
 * count and the allowed jewel types, the rank values from star_need_rank and jewel_need_rank, a
 * name, and a color count table keyed by quality. getColorCount and isNeedTypeDiamond scan the
 * parsed lists linearly, while getJewTypeBy indexes directly by position.
 */
using System.Collections.Generic;
using System.Security;
namespace CyviDor 
{
public class EquipConfigData : BaseXmlConfigData
{
		private int m_maxEnhanceLv;
		private int m_maxRankLv;
		private int m_maxStarLv;
		private int m_maxJewelCount;
		private int m_starNeedRank;
		private string m_name;
		private int m_jewelNeedRank;
		private List<int> m_jewelTypeList;
		private List<KeyValueVO> m_colorCountList;

		public EquipConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}

		/// <summary>
		/// Returns the first color_count entry whose key equals quality, or null when no entry
		/// matches, so callers must check for null.
		/// </summary>
		public KeyValueVO getColorCount(int quality)
		{
			foreach(KeyValueVO info in m_colorCountList)
			{
				if(info.m_key==quality)
				{
					return info;
				}
			}
			return null;
		}

		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			m_maxEnhanceLv=int.Parse(xmlObj.Attribute("max_enhance_lv"));
			m_maxRankLv=int.Parse(xmlObj.Attribute("max_rank_lv"));
			m_maxStarLv=int.Parse(xmlObj.Attribute("max_star_lv"));
			m_maxJewelCount=int.Parse(xmlObj.Attribute("max_jewel"));
			m_jewelTypeList=new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("jewl_type"),ref m_jewelTypeList);
			m_starNeedRank=int.Parse(xmlObj.Attribute("star_need_rank"));
			m_jewelNeedRank=int.Parse(xmlObj.Attribute("jewel_need_rank"));
			m_name=xmlObj.Attribute("name");
			string colorKey="color_count";
			m_colorCountList=new List<KeyValueVO>();
			List<string> colorList=new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute(colorKey),ref colorList);
			foreach(string info in colorList)
			{
				KeyValueVO kv=new KeyValueVO(0,0);
				kv.setKeyValue(info,'|');
				m_colorCountList.Add(kv);
			}
		}

		public int getID()
		{
			return m_id;
		}

		public int getMaxEnLv()
		{
			return m_maxEnhanceLv;
		}

		public int getMaxRankLv()
		{
			return m_maxRankLv;
		}

		public int getMaxStarLv()
		{
			return m_maxStarLv;
		}

		public int getMaxJewelCount()
		{
			return m_maxJewelCount;
		}

		public int getStarNeedRank()
		{
			return m_starNeedRank;
		}

		public string getName()
		{
			return m_name;
		}

		public int getJewelNeedRank()
		{
			return m_jewelNeedRank;
		}

		public List<int> getJewTypeList()
		{
			return m_jewelTypeList;
		}

		/// <summary>
		/// True when type appears anywhere in the jewl_type list; duplicates in that list make no
		/// difference.
		/// </summary>
		public bool isNeedTypeDiamond(int type)
		{
			int index=m_jewelTypeList.IndexOf(type);
			if(index!=-1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// pos indexes the jewl_type list in file order; a pos outside 0 to Count-1 throws.
		/// </summary>
		public int getJewTypeBy(int pos)
		{
			return m_jewelTypeList[pos];
		}





}
}
