/*
 * PopupDataVo is a plain holder of four strings and is not used in this file. ShakeInfoConfig
 * turns its list attribute into a sequence of shake steps, each with an offset and a duration
 * scaled by 0.001, and it sums the durations into a total as it parses.
 */
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
public class PopupDataVo
{
	public string sContent;
	public string sTitle;
	public string nDelaySecond;
	public string nDailyLoop;
}

public class ShakeInfoConfig : BaseXmlConfigData
{
	protected List< ShakeItemInfo > m_vShakeList;
	protected float m_vTotalShakeTime;
	
	public ShakeInfoConfig( SecurityElement xmlObj )
	: base( xmlObj )
	{
		m_vShakeList = new List<ShakeItemInfo>();
		m_vTotalShakeTime = 0.0f;
		
		List<string> shakeList = new List<string>();
		CUtility.ParseStringList( xmlObj.Attribute( "list" ), ',', ref shakeList );
		foreach( string shakeItem in shakeList )
		{
			List<int> shakeInfoList = new List<int>();

			CUtility.ParseIntList( shakeItem, '|', ref shakeInfoList );
			
			// Items with fewer than four integers are dropped silently, and any integers after the
			// fourth are ignored. Example: "100|-50|0|200" gives offset (0.1, -0.05, 0) and nTime
			// 0.2, which adds 0.2 to the total.
			if( shakeInfoList.Count > 3 )
			{
				ShakeItemInfo item = new ShakeItemInfo();
				item.offset.x = shakeInfoList[0] * 0.001f;
				item.offset.y = shakeInfoList[1] * 0.001f;
				item.offset.z = shakeInfoList[2] * 0.001f;
				item.nTime = shakeInfoList[3] * 0.001f;
				
				m_vShakeList.Add( item );
				m_vTotalShakeTime += item.nTime;
			}
		}
		
	}
	
	public List< ShakeItemInfo > getShakeList()
	{
		return m_vShakeList;
	}
	
	public float getTotalShakeTime()
	{
		return m_vTotalShakeTime;
	}
}

public class ShakeItemInfo
{
	public Vector3 offset;
	public float nTime;
	
	public ShakeItemInfo()
	{
		
	}
}
}
