/*
 * Reads one activity entry from XML: system and path ids, name, icon, two description texts, a
 * type, an opened flag, the awards to show and a use_for list. The getters return the stored
 * values and the lists themselves.
 */
using System.Collections.Generic;
using System.Security;
namespace CyviDor 
{
	public class HuoDongConfigData : BaseXmlConfigData
	{
		private string m_icon;
		private string m_name;
		private string m_desc;
		private string m_not_open_desc;
		private int m_sysid;
		private int m_pathid;
		private List<KeyValueVO> m_showAwardList;
		private List<string> m_userForList;
		private bool m_open;
		private int m_type;

		/// <summary>
		/// TYPE_HUODONG and TYPE_JINGJI are static fields rather than constants, so any code can
		/// reassign them.
		/// </summary>
		public static int TYPE_HUODONG=1;
		public static int TYPE_JINGJI=2;

		public HuoDongConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}

		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			m_sysid=int.Parse(xmlObj.Attribute("sysid"));
			m_pathid=int.Parse(xmlObj.Attribute("pathid"));
			m_name=xmlObj.Attribute("name");
			m_icon=xmlObj.Attribute("icon");
			m_not_open_desc=xmlObj.Attribute("not_open_desc");
			m_desc=xmlObj.Attribute("desc");
			m_type=int.Parse(xmlObj.Attribute("type"));
			// opened above zero marks the activity open; zero or negative leaves it closed.
			int open=int.Parse(xmlObj.Attribute("opened"));
			if(open>0)
			{
				m_open=true;
			}
			else
			{
				m_open=false;
			}
			m_showAwardList=new List<KeyValueVO>();
			string key="award_show";
			List<string> list=new List<string>();
			// award_show entries become key/value pairs split on '|', while use_for below stays as
			// plain strings with no further parsing.
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute(key),ref list);
			foreach(string info in list)
			{
				KeyValueVO kv=new KeyValueVO(0,0);
				kv.setKeyValue(info,'|');
				m_showAwardList.Add(kv);
			}
			m_userForList=new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("use_for"),ref m_userForList);

		}

		/// <summary>
		/// Returns the live list, so changes made by callers alter this record.
		/// </summary>
		public List<string> getuserFor()
		{
			return m_userForList;
		}

		public List<KeyValueVO> getAwards()
		{
			return m_showAwardList;
		}

		public bool isOpen()
		{
			return m_open;
		}

		public int getType()
		{
			return m_type;
		}
	
		public int getSys()
		{
			return m_sysid;
		}
		
		public int getPathID()
		{
			return m_pathid;
		}
		
		public string getName()
		{
			return m_name;
		}
		
		public string getDesc()
		{
			return m_desc;
		}
		
		public string getIcon()
		{
			return m_icon;
		}

		public string getNotOpenDesc()
		{
			return m_not_open_desc;
		}
		
	}
}
