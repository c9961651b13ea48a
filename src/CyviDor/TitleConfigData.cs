/*
 * Parses one title: type, quality, name, descriptions, a free-form param string, attribute bonuses
 * and display resources. The res attribute may carry an asset bundle flag after a '|', which
 * initData strips off into isAssetbundle.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using System.Security;

namespace CyviDor
{
	public class TitleConfigData : BaseXmlConfigData
	{
		private int m_type;
		private int m_quality;
		private String m_name;
		private String m_desc;
		private String m_sendTimeStr;
		private String m_param;
		private int m_resType;
		private bool m_isAssetbundle;
		
		private List<KeyValueVO> m_attriList;
		
		private String m_res = String.Empty;
		private String m_uiRes = String.Empty;
		
		public const int RES_TYPE_HEAD = 0;
		public const int RES_TYPE_NAME = 1;
		
		public TitleConfigData(SecurityElement xmlObj):base(xmlObj){
		}

		public static int TYPE_1 = 1;
		public static int TYPE_2 = 2;
		public override void initData(SecurityElement xmlObj){
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_type = int.Parse(xmlObj.Attribute("type"));
			m_quality =  int.Parse(xmlObj.Attribute("quality"));
			m_name = xmlObj.Attribute("name");
			m_desc = xmlObj.Attribute("desc");
			m_param = xmlObj.Attribute("param");
			m_sendTimeStr = xmlObj.Attribute("send_desc");
			string attri = "addon_attri";
			m_attriList = new List<KeyValueVO>();
			List<string> tempAttriList = new List<string>();
			// addon_attri is split into strings by parseMultiValue, and each string becomes a
			// KeyValueVO read with '|' as separator, keeping the same order.
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute(attri), ref tempAttriList);
			foreach (string tempAttri in tempAttriList)
			{
				KeyValueVO vo = new KeyValueVO(0,0);
				vo.setKeyValue(tempAttri, '|');
				m_attriList.Add(vo);
			}
			
			// Reset before parsing so that a res value without a valid flag leaves it false.
			m_isAssetbundle = false;
			m_resType = ConfigDataUtility.getIntXmlAttribute(xmlObj,"res_type");
			m_res = ConfigDataUtility.getXmlAttribute(xmlObj,"res");
			if(!String.IsNullOrEmpty(m_res))
			{
				string tmpRes = m_res;
				// Only the first '|' splits: "abc|1" gives res "abc" and true, "abc|0" gives "abc"
				// and false, and "a|b|1" gives "a" but fails to parse "b|1", leaving false.
				int idx = tmpRes.IndexOf("|");
				if(idx != -1)
				{
					m_res = tmpRes.Substring(0,idx);
					tmpRes = tmpRes.Substring(idx+1);
					int tag = 0;
					if(int.TryParse(tmpRes,out tag))
					{
						m_isAssetbundle = tag==1;
					}
				}
			}
			// ui_res is stored as read, with no flag stripping.
			m_uiRes = ConfigDataUtility.getXmlAttribute(xmlObj,"ui_res");
		}

		public String getName(){
			return m_name;
		}

		public String getSendDesc(){
			return m_sendTimeStr;
		}

		public String getDesc()
		{
			return m_desc;
		}
		
		public String getparam()
		{
			return m_param;
		}
		


		public int getTitleType()
		{
			return m_type;
		}

		public int getQuality()
		{
			return m_quality;
		}

		public List<KeyValueVO> getAttriList()
		{
			return m_attriList;
		}

		public int getResType()
		{
			return m_resType;
		}
		
		public String getRes()
		{
			return m_res;
		}
		
		public String getUIRes()
		{
			return m_uiRes;
		}
		
		public bool isAssetbundle()
		{
			return m_isAssetbundle;
		}
	}
}
