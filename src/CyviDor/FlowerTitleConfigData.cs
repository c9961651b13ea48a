/*
 * Parses a flower title: its name, the active_condition threshold, the activation cost as a
 * key/value pair, and a list of attribute bonuses.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using System.Security;

namespace CyviDor
{
public class FlowerTitleConfigData : BaseXmlConfigData
{
	private KeyValueVO m_consume;
	private int m_needXiangQi;
	private String m_name;
	private List<KeyValueVO> m_attriList;
	public FlowerTitleConfigData(SecurityElement xmlObj):base(xmlObj)
	{
		
	}
	
	public override void initData(System.Security.SecurityElement xmlObj)
	{
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_needXiangQi = int.Parse(xmlObj.Attribute("active_condition"));
		m_consume = new KeyValueVO(0, 0);
		m_consume.setKeyValue(xmlObj.Attribute("active_consume"), '|');
		m_name = xmlObj.Attribute("name");
		string attri = "attr";
		m_attriList = new List<KeyValueVO>();
		List<string> tempAttriList = new List<string>();
		// The attr attribute is broken into strings by parseMultiValue; each string then becomes
		// its own KeyValueVO, read with '|' as separator, in the same order.
		ConfigDataUtility.parseMultiValue(xmlObj.Attribute(attri), ref tempAttriList);
		foreach (string tempAttri in tempAttriList)
		{
			KeyValueVO vo = new KeyValueVO(0,0);
			vo.setKeyValue(tempAttri, '|');
			m_attriList.Add(vo);
		}
	}
	
	public String getName()
	{
		return m_name;
	}
	
	/// <summary>
	/// Returns the active_condition value read in initData.
	/// </summary>
	public int getNeedXiangQi()
	{
		return m_needXiangQi;
	}
	
	public KeyValueVO getConsmue()
	{
		return m_consume;
	}
	
	public List<KeyValueVO> getAttriList()
	{
		return m_attriList;
	}
}
}
