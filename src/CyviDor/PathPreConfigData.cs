/*
 * Parses a pathfinding precondition record, made of a list of condition pairs, a list of path ids
 * and a type. The constructor appends the new record to one of two static lists chosen by that
 * type. Both lists grow with every record built and are only emptied by clear().
 */
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
/** 寻路前置条件。 */
public class PathPreConfigData : BaseXmlConfigData
{
	public const int PRE_TYPE_TARGET_LANDING_ID = 1;
	public const int PRE_TYPE_SELF_LANDING_ID	= 2;

	public const int PRE_COND_TARGET_SCENE_TYPE = 3;
	public const int PRE_COND_TARGET_SCENE_ID	= 4;	
	public const int PRE_COND_SELF_SCENE_TYPE	= 5;
	public const int PRE_COND_SELF_SCENE_ID		= 6;
	public const int PRE_COND_SELF_NOT_SCENE_TYPE = 7;
	public const int PRE_COND_SELF_NOT_SCENE_ID = 8;
	public const int PRE_COND_TARGET_NOT_SCENE_TYPE = 9;
	public const int PRE_COND_TARGET_NOT_SCENE_ID = 10;
	public const int PRE_COND_SEA_BAG_ID = 11;

	public const int TYPE_COMMON = 0;
	public const int TYPE_STEP = 1;
	
	/// <summary>
	/// These lists are public and static, so any code can change them, and records built again
	/// without clear() are added twice.
	/// </summary>
	public static List< PathPreConfigData > commonPrePaths = new List< PathPreConfigData >();
	public static List< PathPreConfigData > stepPrePaths = new List< PathPreConfigData >();
	
	public static void clear()
	{
		commonPrePaths.Clear();
		stepPrePaths.Clear();
	}
	
	private int m_type;
	private	List< KeyValueVO > m_conditions = new List< KeyValueVO >();
	private List< int > m_pathIds = new List< int >();
	
	public List< KeyValueVO > getConditions()
	{
		return m_conditions;
	}
	
	public List<int> getPathIds()
	{
		return m_pathIds;
	}
	
	public int getType()
	{
		return m_type;
	}
	
	public PathPreConfigData( SecurityElement xmlObj )
	:base( xmlObj )
	{
		List< string > valueList = new List< string >();
		// Each condition item is split at '|' into a KeyValueVO that starts as (0,0) before
		// setKeyValue runs.
		ConfigDataUtility.parseMultiValue( xmlObj.Attribute( "condition" ), ref valueList );
		
		foreach( string value in valueList )
		{
			KeyValueVO cond = new KeyValueVO( 0, 0 );
			cond.setKeyValue( value, '|' );
			m_conditions.Add( cond );
		}
		
		CUtility.ParseIntList( ConfigDataUtility.getXmlAttribute( xmlObj, "path" ), ',', ref m_pathIds );
		m_type = ConfigDataUtility.getIntXmlAttribute( xmlObj, "type" );
		
		// Only TYPE_STEP goes to stepPrePaths; TYPE_COMMON and any other value fall through to
		// commonPrePaths.
		if( m_type == TYPE_STEP )
		{
			stepPrePaths.Add( this );
		}
		else
		{
			commonPrePaths.Add( this );
		}
	}
}
}
