/*
 * Maps a flower ranking position, stored as the record id, to the drop bag read from the dropid
 * attribute for that rank.
 */
using System;
using CyviDor;
using System.Security;

namespace CyviDor
{
public class FlowerRankConfigData : BaseXmlConfigData
{
	private int m_dropID;
	public FlowerRankConfigData(SecurityElement xmlObj):base(xmlObj)
	{
	}
	
	public override void initData(System.Security.SecurityElement xmlObj)
	{
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_dropID = int.Parse(xmlObj.Attribute("dropid"));
	}
	
	public int getRank()
	{
		return m_id;
	}
	
	public int getDropBag()
	{
		return m_dropID;
	}
	
}
}
