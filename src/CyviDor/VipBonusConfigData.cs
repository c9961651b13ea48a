/*
 * Holds one VIP bonus: a drop bag id, a count and a duration taken from keep_time, all parsed as
 * integers along with the record id.
 */
using System;
using CyviDor;
using System.Security;

namespace CyviDor
{
public class VipBonusConfigData : BaseXmlConfigData
{
		private int dropbag;
		private int count;
		private int time;
		
		public VipBonusConfigData(SecurityElement xmlObj):base(xmlObj){
		}

		public static int TYPE_1 = 1;
		
		public override void initData(SecurityElement xmlObj){
			m_id = int.Parse(xmlObj.Attribute("id"));
			dropbag = int.Parse(xmlObj.Attribute("dropbag"));
			count = int.Parse(xmlObj.Attribute("count"));
			// The keep_time attribute is stored as time and returned by getTime.
			time = int.Parse(xmlObj.Attribute("keep_time"));
		}
		public int getDrop()
		{
			return dropbag;	
		}
		public int getCount()
		{
			return count;	
		}
		public int getTime()
		{
			return time;	
		}
}
}
