/*
 * Holds one set-bonus record read from XML: the item ids that form the set and bonus entries keyed
 * by a required count. initData fills both lists. getAttr then filters the bonuses by how many set
 * items are owned, writing into a scratch list that the object reuses across calls.
 */
using System.Collections.Generic;
using System.Security;
namespace CyviDor 
{
	public class DecorateTaoZhuangConfigData : BaseXmlConfigData
	{
		private List<int> m_itemList;
		private List<KeyValueVO> m_attrList;
		private List<KeyValueVO> m_tempList;

		public DecorateTaoZhuangConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}

		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			string key="items";
			m_itemList=new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute(key),ref m_itemList);
			m_attrList=new List<KeyValueVO>();
			string attrKey="attrs";
			List<string> attrList=new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute(attrKey),ref attrList);
			foreach(string info in attrList)
			{
				KeyValueVO attrKeyValue=new KeyValueVO(0,0);
				attrKeyValue.setThreeKeyValue(info,'|');
				m_attrList.Add(attrKeyValue);
			}
		}

		public bool isTaoZhuangItem(int itemid)
		{
			if(m_itemList.Contains(itemid))
			{
				return true;
			}
			return false;
		}

		public List<int> getItemList()
		{
			return m_itemList;
		}

		public List<KeyValueVO> getAttrList()
		{
			return m_attrList;
		}

		/// <summary>
		/// Returns every bonus whose m_key is at most ownCount, in file order; for keys 2, 4 and 6
		/// with ownCount 4, the first two come back. The result is the shared m_tempList, which the
		/// next call clears, so copy it before calling again.
		/// </summary>
		public List<KeyValueVO> getAttr(int ownCount)
		{
			if(m_tempList==null)
			{
				m_tempList=new List<KeyValueVO>();
			}
			else
			{
				m_tempList.Clear();
			}
			foreach(KeyValueVO info in m_attrList)
			{
				if(ownCount>=info.m_key)
				{
					m_tempList.Add(info);
				}
			}
			return m_tempList;
		}
	}
}
