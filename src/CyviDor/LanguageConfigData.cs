/*
 * Holds one language entry's text, copied in initData from the element's "value" attribute and
 * returned unchanged by getValue.
 */
using UnityEngine;
using System.Security;

namespace CyviDor
{
public class LanguageConfigData : CyviDor.BaseXmlConfigData 
{    
	private string m_value = string.Empty;

    public LanguageConfigData(SecurityElement xmlObj):base(xmlObj)
    {
        
    }

	public override void initData(SecurityElement xmlObj)
	{
        m_value = ConfigDataUtility.getXmlAttribute(xmlObj, "value");
	}

	public string getValue()
	{
		return m_value;
	}
}
}
