/*
 * Turns the info attribute into a string-to-string skin map, splitting entries on ',' and each
 * entry on ':'.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
	public class SkinInfoConfigData : BaseXmlConfigData
	{
		protected Dictionary<String, String> m_dicSkin;

		public SkinInfoConfigData(SecurityElement xmlObj):base(xmlObj){
			m_dicSkin = new Dictionary<String, String>();
		}

		public override void initData(SecurityElement xmlObj){
			m_dicSkin.Clear();
			List<String> infoList = new List<String>();
			List<String> kvList = new List<String>();
			ConfigDataUtility.split(ConfigDataUtility.getXmlAttribute(xmlObj,"info"),',',ref infoList);
			foreach(String entry in infoList){
				kvList.Clear();
				ConfigDataUtility.split(entry,':',ref kvList);
				// Entries with fewer than two parts are skipped, pieces past the second are
				// ignored, and a repeated key makes Dictionary.Add throw.
				if(kvList.Count > 1 )
					m_dicSkin.Add(kvList[0],kvList[1]);
			}
		}

		public Dictionary<String, String> getSkinInfo(){
			return m_dicSkin;
		}
	}
}
