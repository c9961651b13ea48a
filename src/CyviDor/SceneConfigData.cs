/*
 * Reads a scene's type, value and name, and copies the type into the inherited m_nType. It works
 * out a move mode only for scenes of type 4, by looking up a sea-bag config through the scene
 * value.
 */
using System.Security;

namespace CyviDor
{

public class SceneConfigData : BaseCopyConfigData
{
	public static int CITY_SCENE_ID = 1;
	public static int SEA_SCENE_ID	= 100001;
	// 海域移动方式 (getSceneMoveType): 0 船, 1 车, 2 飞艇
	public const int MOVE_MODE_BOAT = 0;
	public const int MOVE_MODE_AIRBOAT = 2;
	public const int NPC_ENUM_WITH_NAME_CITY_DOOR = 1;
	public const int NPC_ENUM_WITH_NAME_NORTH_CANNON = 2;
	public const int NPC_ENUM_WITH_NAME_COPY_EXIT = 3;
	
	protected int m_nSceneType;
	protected int m_nSceneValue;
	protected string m_sSceneName;
	
	public SceneConfigData( SecurityElement xmlObj )
	: base( xmlObj )
	{
		m_nSceneType = int.Parse( xmlObj.Attribute( "type" ) );
		m_nSceneValue = int.Parse( xmlObj.Attribute( "value" ) );
		m_sSceneName = xmlObj.Attribute( "name" );
		m_nType = m_nSceneType;
	}
	
	/// <summary>
	/// Returns string.Empty for every scene; no description is stored.
	/// </summary>
	public string getSceneDesc()
	{
		return string.Empty;
	}

	public int getSceneType()
	{
		return m_nSceneType;
	}
	
	public int getSceneValue() 
	{
		return m_nSceneValue;
	}
	
	public string getName()
	{
		return m_sSceneName;
	}
	
	public int getSceneMoveType()
	{
		if( m_nSceneType == 4 )
		{
			// Example: type 4 with value 7 fetches getData(19, 7); a null result, or one that is
			// not a SeaBagConfigData, falls through to 0.
			SeaBagConfigData config = ConfigDataManagerCenter.getInstance().getData( 19, getSceneValue() ) as SeaBagConfigData;
					
			if( config != null )
			{
				return config.getType();
			}
		}
		
		// 0 is returned both for scenes that are not type 4 and for failed lookups, and it equals
		// MOVE_MODE_BOAT.
		return 0;
	}
}
}
