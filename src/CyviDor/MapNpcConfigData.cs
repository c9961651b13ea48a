/*
 * Reads one map NPC marker from XML: a name, a 2D coordinate and six integer attributes, each
 * parsed with int.Parse so a missing or non-numeric value makes construction throw. Whether the
 * icon shows on the map is decided only by the raw coordinate text.
 */
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
public class MapNpcConfigData : BaseXmlConfigData
{
	/// <summary>
	/// TRIGGER_NONE/TRIGGER_FIND_PATH and NONE/FIND_PATH hold the same values, 0 and 1.
	/// </summary>
	public static int TRIGGER_NONE = 0;
	public static int TRIGGER_FIND_PATH = 1;
	
	public static int TYPE_NORMAL = 1;
	public static int TYPE_SEATAP = 2;
	public static int TYPE_MAGIC_BOX = 3;
	
	public static int NONE = 0;
	public static int FIND_PATH = 1;
	
	protected string m_name;
	protected Vector2 m_codinate; 
	protected int iconid;
	protected int triggerType;
	protected int pathid; 
	protected int sceneid;
	protected int type;
	protected int sysid;
	protected bool isShowinMap;
	
	public MapNpcConfigData( SecurityElement xmlObj )
		: base( xmlObj )
	{
		m_name = xmlObj.Attribute( "name" );
		
		List<float> lefts = new List<float>();
		
		string coStr = xmlObj.Attribute( "codinate" );
		
		//如果坐标为0,0时隐藏
		if( coStr.Equals( "0,0" ) )
		{
			isShowinMap = false;
		}
		else
		{
			isShowinMap = true;	
		}
		
		// The coordinate is parsed even when hidden, so a hidden marker still reports (0,0). Only
		// the exact text "0,0" hides it, so "0, 0" or "0.0,0" stay visible.
		ConfigDataUtility.parseMultiValueFloat( coStr, ref lefts );
		
		//坐标
		m_codinate.x = lefts[ 0 ];
		m_codinate.y = lefts[ 1 ];
		
		pathid = int.Parse( xmlObj.Attribute( "path_id" ) );
		sysid = int.Parse( xmlObj.Attribute( "sys_id" ) );
		sceneid = int.Parse( xmlObj.Attribute( "sceneid" ) );
		type = int.Parse( xmlObj.Attribute( "type" ) );
		iconid = int.Parse( xmlObj.Attribute( "icon_id" ) );
		triggerType = int.Parse( xmlObj.Attribute( "trigger_type" ) );
	}
	
	public string getName()
	{
		return m_name;
	}
	
	public bool isIconShowInMap()
	{
		return isShowinMap;
	}
	
	public int getPathID()
	{
		return pathid;
	}
		
	public int getMapNpcType()
	{
		return type;	
	}
	
	public int getSysID()
	{
		return sysid;
	}
	
	public int getSceneID()
	{
		return sceneid;	
	}
	
	public int getIcon()
	{
		return iconid;	
	}
	
	public int getTriggerType()
	{
		return triggerType;	
	}
	
	public Vector2 getCodinate()
	{
		return m_codinate;	
	}
}
}
