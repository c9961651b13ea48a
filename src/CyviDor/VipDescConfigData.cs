/*
 * Holds one VIP description row: initData parses id, vip and is_light with int.Parse, which throws
 * if any is missing or non-numeric, and keeps the title text for getDesc.
 */
using UnityEngine;
using System;
using System.Security;

namespace CyviDor
{
public class VipDescConfigData : CyviDor.BaseXmlConfigData 
{
	private int m_vip;
	private int m_light;
	private string m_desc;

    public VipDescConfigData(SecurityElement xmlObj)
        : base(xmlObj)
    {

    }

	public override void initData(SecurityElement xmlObj)
	{
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_vip = int.Parse(xmlObj.Attribute("vip"));
		m_light = int.Parse(xmlObj.Attribute("is_light"));
		m_desc = xmlObj.Attribute("title");
	}

	public string getDesc()
	{
		return m_desc;
	}

	public int getVip()
	{
		return m_vip;
	}

	public int getLight()
	{
		return m_light;
	}
}
}
