/*
 * Reads one decoration template from XML: type, level, default and maximum counts, a wash flag, a
 * per-attribute cap table, a base attribute and four consume pairs. getAttrQualityBy grades an
 * attribute value into quality 1 to 5. It does this by comparing the value with the cap that
 * getMaxAttrValueBy finds for its type, against thresholds supplied by a ConstConfigData.
 */
using System.Collections.Generic;
using System.Security;
namespace CyviDor 
{
public class DecorateTempleteConfigData : BaseXmlConfigData
{
		private int m_type;
		private int m_level;
		private int m_defaultCount;
		private int m_maxCount;
		private bool m_canWash;
		private List<KeyValueVO> m_maxAddAttrList;
		private KeyValueVO m_baseAttrKeyValue;
		private KeyValueVO m_washConsume;
		private KeyValueVO m_transferConsume;
		private KeyValueVO m_recoverConsume;
		private KeyValueVO m_lockConsume;

		public static int MAX_SLOT=6;

		public DecorateTempleteConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}

		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			m_level=int.Parse(xmlObj.Attribute("level"));
			m_type=int.Parse(xmlObj.Attribute("type"));
			m_defaultCount=int.Parse(xmlObj.Attribute("default_count"));
			m_maxCount=int.Parse(xmlObj.Attribute("attr_count"));
			// can_wash is read as an integer; any value above zero enables washing, and zero or
			// negative leaves it false.
			m_canWash=false;
			int wash=int.Parse(xmlObj.Attribute("can_wash"));
			if(wash>0)
			{
				m_canWash=true;
			}
			string maxKey="attr_max";
			// attr_max entries become key/value pairs whose key getMaxAttrValueBy matches against
			// an attribute type.
			m_maxAddAttrList=new List<KeyValueVO>();
			List<string> maxList=new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute(maxKey),ref maxList);
			foreach(string info in maxList)
			{
				KeyValueVO attrVo=new KeyValueVO(0,0);
				attrVo.setKeyValue(info,'|');
				m_maxAddAttrList.Add(attrVo);
			}
			string selfKey=xmlObj.Attribute("attr_self");
			m_baseAttrKeyValue=new KeyValueVO(0,0);
			m_baseAttrKeyValue.setKeyValue(selfKey,'|');

			string washKey=xmlObj.Attribute("refined_consume");
			m_washConsume=new KeyValueVO(0,0);
			m_washConsume.setKeyValue(washKey,'|');

			string transKey=xmlObj.Attribute("transfer_consume");
			m_transferConsume=new KeyValueVO(0,0);
			m_transferConsume.setKeyValue(transKey,'|');

			string recoverKey=xmlObj.Attribute("keep_consume");
			m_recoverConsume=new KeyValueVO(0,0);
			m_recoverConsume.setKeyValue(recoverKey,'|');

			string lockKey=xmlObj.Attribute("lock_consume");
			m_lockConsume=new KeyValueVO(0,0);
			m_lockConsume.setKeyValue(lockKey,'|');


		}

		public bool canWash()
		{
			return m_canWash;
		}
		
		public int getDeType()
		{
			return m_type;
		}

		public int getLevel()
		{
			return m_level;
		}
		
		public int getDefaultCount()
		{
			return m_defaultCount;
		}
		
		public int getMaxCount()
		{
			return m_maxCount;
		}
		
		public KeyValueVO getSelfAttr()
		{
			return m_baseAttrKeyValue;
		}

		public KeyValueVO getWashConsume()
		{
			return m_washConsume;
		}
		
		public KeyValueVO getTransConsume()
		{
			return m_transferConsume;
		}
		
		public KeyValueVO getRecoverConsuem()
		{
			return m_recoverConsume;
		}

		public KeyValueVO getLockConsume()
		{
			return m_lockConsume;
		}

		/// <summary>
		/// The value is scaled to ten-thousandths of the cap and compared with the first four
		/// thresholds times 100, so the thresholds act as percents. Example: cap 200 and value 150
		/// give dis 7500; with thresholds 20, 50, 80 and 95 the bands end at 2000, 5000, 8000 and
		/// 9500, so the result is 3. Negative values count as 0 and score 1, fewer than four
		/// thresholds always yields 1, and anything past the fourth band is 5.
		/// </summary>
		public int getAttrQualityBy(int value,int attrType,ConstConfigData config)
		{
			int max=getMaxAttrValueBy(attrType);
			List<int> valueList=config.getValueList();
			if(value<0)
			{
				value=0;
			}
			if(valueList.Count<4)
			{
				return 1;
			}
			int dis=value*10000/max;
			if(dis>=0 && dis<=(valueList[0]*100))
			{
				return 1;
			}
			else if(dis>(valueList[0]*100) && dis<=(valueList[1]*100))
			{
				return 2;
			}
			else if(dis>(valueList[1]*100) && dis<=(valueList[2]*100))
			{
				return 3;
			}
			else if(dis>(valueList[2]*100) && dis<=(valueList[3]*100))
			{
				return 4;
			}
			else
			{
				return 5;
			}

		}

		/// <summary>
		/// Returns the value of the first attr_max entry whose key equals attrType; when none
		/// matches it returns 1, so getAttrQualityBy still has a nonzero divisor for unknown types.
		/// </summary>
		public int getMaxAttrValueBy(int attrType)
		{
			foreach(KeyValueVO info in m_maxAddAttrList)
			{
				if(info.m_key==attrType)
				{
					return info.m_value;
				}
			}
			return 1;
		}




}
}
