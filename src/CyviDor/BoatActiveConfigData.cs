/*
 * Parses one XML row of a boat activity-level table: boat id, level, enhance count, an exp range
 * pair, two consume pairs, an attribute map and two reward lists. The multi-value attributes attr,
 * gain and advance_gain are split by ConfigDataUtility.parseMultiValue, and each piece is read as
 * a KeyValueVO with '|'. isNormalBestGet and isAdvanceBestGet compare an exp value against the
 * first entry of the matching reward list.
 */
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
	// 解读战船的活跃数值表
	public class BoatActiveConfigData : BaseXmlConfigData
	{
		// ============ private var =============
		private int boat_id;
		private int level;
		private int enhance_count;		// 强化次数
		
		private bool isfull;				// 是否满级
		private KeyValueVO lingqi_exp;		// 灵气点与活跃点
		private KeyValueVO consume;			// 蓝升级消耗	
		private KeyValueVO advance_consume;	// 橙升级消耗	
	
		private Dictionary<int,int> m_atrDic;	// 属性加成
		private List<int> m_normalGetList;		// 普通升级，满灵气奖励	
		private List<int> m_advanceGetList;		// 橙色升级，满灵气奖励	
		
		public BoatActiveConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			boat_id = int.Parse(xmlObj.Attribute("boat_id"));
			level = int.Parse(xmlObj.Attribute("level"));
			enhance_count = int.Parse(xmlObj.Attribute("enhance_count"));
			lingqi_exp = new KeyValueVO(0, 0);
			lingqi_exp.setKeyValue(xmlObj.Attribute("exp_range"),'|');
			// isfull is true only when the key and value of exp_range are equal, for example when
			// both are 100.
			isfull = false;
			if (lingqi_exp.m_key == lingqi_exp.m_value)
				isfull = true;
			
			consume = new KeyValueVO(0, 0);
			consume.setKeyValue(xmlObj.Attribute("consume"),'|');
			
			advance_consume = new KeyValueVO(0, 0);
			advance_consume.setKeyValue(xmlObj.Attribute("advance_consume"),'|');
			
			m_atrDic = new Dictionary<int, int>();
			
			List<string> atrStr = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("attr"), ref atrStr);
			foreach (string item in atrStr)
			{
				KeyValueVO vo = new KeyValueVO(0, 0);
				vo.setKeyValue(item,'|');
				// Indexer assignment means a repeated attribute key keeps the last value instead
				// of throwing.
				m_atrDic[vo.m_key] = vo.m_value;
			}

			List<string> gainStr = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("gain"), ref gainStr);
			m_normalGetList = new List<int>();
			foreach (string item in gainStr)
			{
				KeyValueVO vo = new KeyValueVO(0, 0);
				vo.setKeyValue(item, '|');
				// Only the key of each gain entry is kept; its value is discarded.
				m_normalGetList.Add(vo.m_key);
			}
			
			gainStr = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("advance_gain"), ref gainStr);
			m_advanceGetList = new List<int>();
			foreach (string item in gainStr)
			{
				KeyValueVO vo = new KeyValueVO(0, 0);
				vo.setKeyValue(item, '|');
				m_advanceGetList.Add(vo.m_key);
			}
		}
		
		// 判断普通奖励是否可以领取了
		public bool isNormalBestGet(int exp)
		{
			int size = 0;
			if (m_normalGetList.Count > 0)
				size = m_normalGetList[0];
			// Rewards count as claimable only when exp exceeds the first normal gain key. With an
			// empty list the threshold is 0, so any positive exp returns true. With a first key of
			// 50, exp 50 gives false and 51 gives true.
			if (exp <= size)
				return false;
			return true;
		}
		
		public bool isAdvanceBestGet(int exp)
		{
			// Same rule as isNormalBestGet, applied against the first advance_gain key.
			int size = 0;
			if (m_advanceGetList.Count > 0)
				size = m_advanceGetList[0];
			if (exp <= size)
				return false;
			return true;
		}
		
		// 取属性
		public Dictionary<int, int> getAttrDic()
		{
			return m_atrDic;
		}
		public int getAttrValueBy(int attrType)
		{
			// Attribute types that are not in the map read as 0.
			if (m_atrDic.ContainsKey(attrType))
				return m_atrDic[attrType];
			return 0;
		}
		
		//------------------- 属性函数列表 ------------------- 
		
		public bool isFull()
		{
			return isfull;
		}
		
		public KeyValueVO getConsume()
		{
			return consume;
		}
		
		public KeyValueVO getAdvConsume()
		{
			return advance_consume;
		}
		
		public KeyValueVO getExpRange()
		{
			return lingqi_exp;
		}
				
		public int getBoatID()
		{
			return boat_id;
		}
		
		public int getLevel()
		{
			return level;
		}
		
		public int getEnhanceCount()
		{
			return enhance_count;
		}
	}
}
