/*
 * Parses one cabin level row into a min/max pair, a cabin job, a level, two drop ids and a
 * parameter, all read with int.Parse. The two drops are kept apart: getDrop returns the "dropid"
 * value and getMeDrop the "dropid_me" value, so callers choose which one applies.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 舱室配表格式解析类.
	/// </summary>
	public class RoleCabinLvConfigData : BaseXmlConfigData
	{
		private int m_min;
		private int m_max;
		private int m_job;
		private int m_level;
		
		private int m_dropid;
		private int m_dropidme;
		
		private int m_param;
		
		public RoleCabinLvConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.m_min = int.Parse(xmlObj.Attribute("min"));
			this.m_max = int.Parse(xmlObj.Attribute("max"));
			this.m_job = int.Parse(xmlObj.Attribute("cabin_job"));
			this.m_level = int.Parse(xmlObj.Attribute("level"));
			this.m_dropid = int.Parse(xmlObj.Attribute("dropid"));
			this.m_dropidme= int.Parse(xmlObj.Attribute("dropid_me"));
			// A missing or non-numeric "param" attribute throws here, as with every other field in
			// this row.
			this.m_param = int.Parse(xmlObj.Attribute("param"));
		}

		public int getParam()
		{
			return this.m_param;
		}

		public int getMeDrop()
		{
			return this.m_dropidme;
		}

		public int getJob()
		{
			return this.m_job;
		}

		public int getDrop()
		{
			return this.m_dropid;
		}	
		public int getLevel()
		{
			return this.m_level;
		}
		public int getMin()
		{
			return this.m_min;
		}
		public int getMax()
		{
			return this.m_max;
		}
	}
}
