/*
 * Reads one dig entry from XML: the item granted and its count, the VIP level required, and a
 * consume pair parsed from the consume attribute with '|' as separator. The getters return these
 * values unchanged.
 */
using System.Security;
using UnityEngine;
namespace CyviDor 
{
	public class DigConfigData : BaseXmlConfigData
	{
		private int itemid;  //道具Id
		private int count;   //获取的数量
		private KeyValueVO consume;    //元宝消费
		private int vip_need;   //VIP需求

		public DigConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}

		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			itemid=int.Parse(xmlObj.Attribute("itemid"));
			count=int.Parse(xmlObj.Attribute("count"));
			vip_need=int.Parse(xmlObj.Attribute("vip_need"));
			consume=new KeyValueVO(0,0);
			consume.setKeyValue(xmlObj.Attribute("consume"),'|');


		}



		public int getCount()
		{
			return count;
		}

		

		public int getVipNeed()
		{
			return vip_need;
		}

		public KeyValueVO getConsume()
		{
			return consume;
		}

		public int getItemID()
		{
			return itemid;
		}


	}
}
