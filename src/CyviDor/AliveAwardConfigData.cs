/*
 * Holds an award entry whose XML id doubles as its points value and whose drop attribute names the
 * drop to grant.
 */
using System;
using CyviDor;
using System.Security; 

namespace CyviDor
{
public class AliveAwardConfigData : BaseXmlConfigData
{
	private int  m_dropID;
	
	public AliveAwardConfigData(SecurityElement obj):base(obj){
	}
	
	public static int STATE_NOT_OPEN = 0;
	public static int STATE_CAN_ACCEPT = 1;
	public static int STATE_ACCEPT_YET = 2;
	
	public override void initData(SecurityElement xmlObj){
		m_id = Int32.Parse(xmlObj.Attribute("id"));
		m_dropID = Int32.Parse(xmlObj.Attribute("drop"));
	}
	
	/// <summary>
	/// The points value is the record id itself.
	/// </summary>
	public int getPoints()
	{
		return m_id;
	}
	
	public int getDrop()
	{
		return m_dropID;
	}
}
}
