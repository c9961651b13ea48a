/*
 * Loads one pathfinding target record from XML and, as a side effect of construction, registers
 * copy-bag and island records in two static tables keyed by param1. These tables are shared by
 * every instance and keep their entries until clear() runs, so a reload that does not call clear
 * first mixes old and new records. A fixed rule based on trans_path and id decides which record
 * keeps a key when several records share it. The static lookups return null for keys that were
 * never registered.
 */
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{

public class PathConfigData : BaseXmlConfigData
{
    public const int    MAX_SINGLE_COPY_PATD_ID = 999999;
    public const int    MAX_ELITE_COPY_PATD_ID = 999998;
    public const int	TYPE_NPC     	= 1;
	[System.Obsolete("Use 'TYPE_COPY_BAG' instead")]
	public const int	TYPE_COPY    	= 2;
	public const int	TYPE_COPY_BAG	= 3;
	public const int	TYPE_ISLAND  	= 4;
	public const int	TYPE_CITY		= 5;
	public const int	TYPE_MEDIATOR	= 6;
	public const int	TYPE_NOTIFY		= 7;
    public const int    TYPE_BUILDING   = 8;
    public const int    TYPE_LANDING    = 9;
    
    public const int    TYPE_MAX_COPY_BAG = 10;
    public const int    TYPE_OFFICIAL = 11;
    public const int    FIND_TYPE_TRANSPORT_VO = 12;

    public static int ID_SEA_ENTER = 5097001;
    public static int ID_CITY_ENTER = 5098003;
    public static int ID_RISK_BOARD = 5005001;
    
    public const int COND_TYPE_SYSTEM_ID = 1;		//	条件类型，系统ID
    public const int COND_TYPE_SCENE_ID = 2;		//	条件类型，场景ID
    public const int COND_TYPE_SCENE_TYPE = 3;		//	条件类型，场景类型
    public const int COND_TYPE_PRE_TASK = 4;		//	条件类型，依赖任务
    public const int COND_TYPE_PASS_COPY = 5;		//	条件类型，通关副本
    public const int COND_TYPE_COMPLETE_GUIDE = 6;	//	条件类型，完成功能引导
	
	public const int CHUAN_SONG_ZHUCHENG = 1;
	public const int CHUAN_SONG_HAIDAO = 2;
	public const int CHUAN_SONG_FUBENDAO = 3;
	
	public const int VISUAL_COND_TYPE_LAND_ISLAND = 1;
	
	private static Dictionary< int, PathConfigData > m_copyBagPathMap = new Dictionary< int, PathConfigData >();
	
	private static Dictionary< int, PathConfigData > m_islandPathMap = new Dictionary< int, PathConfigData >();
	
	private int		m_type;
	private int		m_sceneId;
	private int		m_sysid;
	private	int		m_buildingType;
	private int		m_param1;
	private int		m_param2;
	private int		m_chuansongType;
	private int		m_landingId;
	
	private List<KeyValuePair>	m_conditions;
	private int		m_conditionLanguageID;
	private int		m_transPath;
	
	private string m_name = string.Empty;
	private string m_desc = string.Empty;
	private string m_notify = string.Empty;
	private string m_notifyParam = string.Empty;
	
	public PathConfigData( SecurityElement xmlObj ) 
	: base( xmlObj )
	{
		// m_id is read from the id attribute here, before any of the registration checks run.
		m_id = ConfigDataUtility.getIntXmlAttribute( xmlObj, "id" );
		
		m_name = ConfigDataUtility.getXmlAttribute( xmlObj, "name" );
		m_type = ConfigDataUtility.getIntXmlAttribute( xmlObj, "type" );
		m_sceneId = ConfigDataUtility.getIntXmlAttribute( xmlObj, "scene_id" );
		m_sysid = ConfigDataUtility.getIntXmlAttribute( xmlObj, "sysid" );
		m_buildingType = ConfigDataUtility.getIntXmlAttribute( xmlObj, "building" );
		m_param1 = ConfigDataUtility.getIntXmlAttribute( xmlObj, "param1" );
		m_param2 = ConfigDataUtility.getIntXmlAttribute( xmlObj, "param2" );
		m_desc = ConfigDataUtility.getXmlAttribute( xmlObj, "desc" );
		m_notify = ConfigDataUtility.getXmlAttribute( xmlObj, "notify" );
		m_notifyParam = ConfigDataUtility.getXmlAttribute(xmlObj, "noti_param");
		m_landingId = ConfigDataUtility.getIntXmlAttribute (xmlObj, "landingId");
		
		// m_conditions is filled only by this call, with ',' and '|' as the two separators, so its
		// contents on an empty cond attribute depend on parseKeyValuePairList.
		ConfigDataUtility.parseKeyValuePairList( ConfigDataUtility.getXmlAttribute( xmlObj, "cond" ), ref m_conditions, ',', '|' );
		m_conditionLanguageID = ConfigDataUtility.getIntXmlAttribute( xmlObj, "cond_lan" );
		m_transPath = ConfigDataUtility.getIntXmlAttribute( xmlObj, "trans_path" );
		m_chuansongType = ConfigDataUtility.getIntXmlAttribute( xmlObj, "chuansong_type" );
		
		
		// Registration must stay last: it reads type, param1 and trans_path, which would still be
		// zero if it ran before those attributes were read.
		tryAddCopyBagPath( this );
		tryAddIslandPath( this );
	}
	
	/// <summary>
	/// getMediatorName and getNotification return the same field, m_notify.
	/// </summary>
	public string getMediatorName()
	{
		return m_notify;
	}
	
	public string getNotification()
	{
		return m_notify;
	}
	
	public string getNotifyParam()
	{
		return m_notifyParam;
	}
	
	public string getName()
	{
		return m_name;
	}
	
	public int getType()
	{
		return m_type;
	}
	
	public int getSysID()
	{
		return m_sysid;
	}
	
	public int getSceneId()
	{
		return m_sceneId;
	}
	
	public int getBuildingType()
	{
		return m_buildingType;
	}
	
	public int getChuanSongType()
	{
		return m_chuansongType;
	}
	
	public int getLandingId()
	{
		return m_landingId;	
	}
	
	public int getParam1()
	{
		return m_param1;
	}
	
	public int getParam2()
	{
		return m_param2;
	}
	
	public string getDesc()
	{
		return m_desc;
	}
    /// <summary>
    /// These three getters return param1 only when the type matches and return 0 otherwise, so 0
    /// also means "not this kind of path".
    /// </summary>
    public int getParamNPCId()
	{
		if( m_type == TYPE_NPC )
		{
			return m_param1;
		}
		
		return 0;
	}
	
	public int getParamCopyBagId()
	{
		if( m_type == TYPE_COPY_BAG )
		{
			return m_param1;
		}
		
		return 0;
	}
	
    public int getParamIslandId()
	{
		if( m_type == TYPE_ISLAND )
		{
			return m_param1;
		}
		
		return 0;
	}
	
	public List<KeyValuePair> getConditions()
	{
		return m_conditions;
	}
	
	public int getConditionLanguageID()
	{
		return m_conditionLanguageID;
	}
	
	public int getTransPath()
	{
		return m_transPath;
	}
	
	/// <summary>
	/// Empties both static tables; records already built keep their data, but the lookups then
	/// return null until new records are constructed.
	/// </summary>
	public static void clear()
	{	
		m_copyBagPathMap.Clear();
		m_islandPathMap.Clear();
	}
	
	protected static void tryAddCopyBagPath( PathConfigData config )
	{
		if( config.getType() != PathConfigData.TYPE_COPY_BAG )
		{
			return;
		}
		
		// Rule when the key already exists: if the saved record's trans_path is 0 or less, the new
		// record replaces it. If the saved trans_path is positive but differs from its own id, the
		// saved record is kept. If the saved trans_path equals its own id, it is kept only when
		// the new record's trans_path is also positive and equal to the new id. Example: saved id
		// 10 with trans_path 10, new id 11 with trans_path 0, and record 11 takes the key.
		if( m_copyBagPathMap.ContainsKey( config.getParamCopyBagId() ) )
		{
			PathConfigData savedConfig = m_copyBagPathMap[ config.getParamCopyBagId() ];
			
			// 如果已经保存的特征传送点存在，且当前传送点是非特征传送点时，拒绝登记
			if ( savedConfig.getTransPath() > 0 )
			{
				if ( savedConfig.getTransPath() != savedConfig.getId() )
				{
					return;
				}
				if ( config.getTransPath() > 0 && config.getTransPath() == config.getId() )
				{
					return;
				}
			}
			m_copyBagPathMap[ config.getParamCopyBagId() ] = config;
		}
		else
		{
			m_copyBagPathMap.Add( config.getParamCopyBagId(), config );
		}
	}
	
	/// <summary>
	/// Applies the same keep-or-replace rule as tryAddCopyBagPath, but to island records keyed by
	/// getParamIslandId.
	/// </summary>
	protected static void tryAddIslandPath( PathConfigData config )
	{
		if( config.getType() != PathConfigData.TYPE_ISLAND )
		{
			return;
		}
		
		if( m_islandPathMap.ContainsKey( config.getParamIslandId() ) )
		{
			PathConfigData savedConfig = m_islandPathMap[ config.getParamIslandId() ];
			
			// 如果已经保存的特征传送点存在，且当前传送点是非特征传送点时，拒绝登记
			if ( savedConfig.getTransPath() > 0 )
			{
				if ( savedConfig.getTransPath() != savedConfig.getId() )
				{
					return;
				}
				if ( config.getTransPath() > 0 && config.getTransPath() == config.getId() )
				{
					return;
				}
			}
			m_islandPathMap[ config.getParamIslandId() ] = config;
		}
		else
		{
			m_islandPathMap.Add( config.getParamIslandId(), config );
		}
	}
	
	/// <summary>
	/// Returns the record that won registration for this key, or null if none was registered since
	/// the last clear().
	/// </summary>
	public static PathConfigData getCopyBagPathByID( int copyBagID )
	{
		if( m_copyBagPathMap.ContainsKey( copyBagID ) )
		{
			return m_copyBagPathMap[ copyBagID ];
		}
		
		return null;
	}
	
	public static PathConfigData getIslandPathByID( int islandID )
	{
		if( m_islandPathMap.ContainsKey( islandID ) )
		{
			return m_islandPathMap[ islandID ];
		}
		
		return null;
	}
}
}
