/*
 * Loads and caches each role's behavior configuration from XML. When the updater is on, the text
 * comes from an encrypted .kcfg file or a plain .xml file under persistentDataPath/Assets.
 * Otherwise it comes from the asset loader. The text is parsed in two passes. The first pass
 * collects behavior nodes into a RoleConfigXMLData, and the second attaches events and transform
 * or attack-region curves to those behaviors by behaviorId. Curve numbers are stored as scaled
 * integers and turned into AnimationCurve keyframes. Results are read back per roleId.
 */
using UnityEngine;
using System.Security;
using System.Collections.Generic;
using CyviDor;
using Eltania;

/**
 * 角色XML配置
 * */
public class RoleConfigManager
{
	public const string ROLE_NODE_NAME = "role";
	public const string ROLE_EVENT_NODE_NAME = "event";
	public const string ROLE_BEHAVIOR_NODE_NAME = "behavior";
	public const string ROLE_TRANSFORM_CURVE_NODE_NAME = "trans_c";
	public const string ROLE_ATTACK_REGION_CURVE_NODE_NAME = "attack_c";
	public const int CURVE_OWNER_MAIN = 0;
	public const int CURVE_OWNER_ATTACK_REGION = 1;
	/// <summary>
	/// In a curve node, the "type" attribute picks position, scale or rotation, and "loc" picks the
	/// component. W is only stored for rotation.
	/// </summary>
	public const int CURVE_TYPE_POSITION = 0;
	public const int CURVE_TYPE_SCALE = 1;
	public const int CURVE_TYPE_ROTATION = 2;
	public const int CURVE_LOC_X = 0;
	public const int CURVE_LOC_Y = 1;
	public const int CURVE_LOC_Z = 2;
	public const int CURVE_LOC_W = 3;
	/// <summary>
	/// Fixed-point scales for curve numbers. Position values are stored in thousandths and read
	/// with SAVE_VAL_SMALL_F. Times, other values and tangents are stored in millionths and read
	/// with SAVE_VAL_F.
	/// </summary>
	public const int SAVE_VAL_SMALL = 1000;
	public const int SAVE_VAL = 1000000;
	public const float SAVE_VAL_SMALL_F = 0.001f;
	public const float SAVE_VAL_F = 1e-06f;
	// roleId->Data
	private Dictionary<int, RoleConfigXMLData> m_roleDatas = new Dictionary<int, RoleConfigXMLData>();
	// instance
	private static RoleConfigManager m_instance = null;
	public static RoleConfigManager instance
	{
		get
		{
			if ( m_instance == null )
			{
				m_instance = new RoleConfigManager();
			}
			return m_instance;
		}
	}
	/** 加载XML数据 */
	public void loadRoleXml( int roleId )
	{
		// Loaded roles return at once. A role whose text is empty or whose behavior pass fails is
		// not cached, so a later call tries again.
		if ( m_roleDatas.ContainsKey( roleId ) )
		{
			return;
		}
		string path = CyviDor.ResourcePath.getRoleXMLConfigPath( roleId );
		string updatePath = PathUtils.combine(Application.persistentDataPath, "Assets");
		string encodePath = PathUtils.combine(updatePath, StringUtils.combine(path, ".kcfg"));
		string decodePath = PathUtils.combine(updatePath, StringUtils.combine(path, ".xml"));

		string xml = string.Empty;
		// An encrypted .kcfg takes precedence over a plain .xml, and both are used only when the
		// updater is on. Otherwise the role's bundled asset is loaded.
		if (CyviDor.GameCommonInfo.turn_on_updater && System.IO.File.Exists(encodePath))
		{
			string filePath = encodePath;
			xml = System.IO.File.ReadAllText(filePath);
			xml = EncryptUtil.DecryptString(xml, CyviDor.DebugInfo.DEBUG);
		}
		else if (CyviDor.GameCommonInfo.turn_on_updater && System.IO.File.Exists(decodePath))
		{
			string filePath = decodePath;
			xml = System.IO.File.ReadAllText(filePath);
		}
		else
		{
			// The loaded object may be a TextAsset, whose text is used. For any other object,
			// ToString is used.
			object roleConfigData = CyviDor.ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow( CyviDor.LoadApplicationController.LoadAssetType.GameObject, path, path, false, false, true );
			if (roleConfigData != null)
			{
				if (roleConfigData is TextAsset) {
					xml = (roleConfigData as TextAsset).text;
				}
				else {
					xml = roleConfigData.ToString();
				}
			}
		}
		if (!string.IsNullOrEmpty(xml)) {
			RoleConfigXMLData roleData = new RoleConfigXMLData();
			// Events and curves are parsed only after the behavior pass succeeds. The add and read
			// methods of RoleConfigXMLData drop data whose behaviorId is not already known, so the
			// two passes cannot swap order.
			if ( XmlReader.ReadXmlNodes( xml, this.onParserRoleBehaviorNode, roleData ) )
			{
				XmlReader.ReadXmlNodes( xml, this.onParserRoleEventNode, roleData );
				// cache
				m_roleDatas.Add( roleId, roleData );
			}
		}
	}
	/** xml节点回调 */
	protected void onParserRoleBehaviorNode( string nodeName, SecurityElement xmlElement, object param = null )
	{
		// param carries the RoleConfigXMLData being filled. Other node names, or any other param
		// type, are ignored.
		RoleConfigXMLData roleData = param as RoleConfigXMLData;
		if ( roleData != null )
		{
			if ( nodeName.Equals( ROLE_BEHAVIOR_NODE_NAME ) )
			{
				RoleBehaviorXMLData roleBehaviorData = new RoleBehaviorXMLData ();
				roleBehaviorData.readXML( xmlElement );
				roleData.addBehavior( roleBehaviorData );
			}
		}
	}
	protected void onParserRoleEventNode( string nodeName, SecurityElement xmlElement, object param = null )
	{
		RoleConfigXMLData roleData = param as RoleConfigXMLData;
		if ( roleData != null )
		{
			if ( nodeName.Equals( ROLE_EVENT_NODE_NAME ) )
			{
				// Nodes with a negative behaviorId are skipped.
				int behaviorId = ConfigDataUtility.getIntXmlAttribute( xmlElement, "behaviorId" );
				if ( behaviorId >= 0 )
				{
					RoleEventXMLData roleBehaviorEventData = new RoleEventXMLData();
					roleBehaviorEventData.readXML( xmlElement );
					roleData.addEvent( behaviorId, roleBehaviorEventData );
				}
			}
			else if ( nodeName.Equals( ROLE_ATTACK_REGION_CURVE_NODE_NAME ) )
			{
				int behaviorId = ConfigDataUtility.getIntXmlAttribute( xmlElement, "behaviorId" );
				if ( behaviorId >= 0 )
				{
					roleData.readAttackRegion( behaviorId, nodeName, xmlElement );
				}
			}
			else if ( nodeName.Equals( ROLE_TRANSFORM_CURVE_NODE_NAME ) )
			{
				int behaviorId = ConfigDataUtility.getIntXmlAttribute( xmlElement, "behaviorId" );
				if ( behaviorId >= 0 )
				{
					roleData.readTransform( behaviorId, nodeName, xmlElement );
				}
			}
		}
	}
	/** 获取roleId的第一个动作数据 */
	public RoleBehaviorXMLData getFirstRoleBehavior( int roleId )
	{
		// Returns the first behavior in document order, or null when the role is not loaded or has
		// no behaviors.
		if ( m_roleDatas.ContainsKey( roleId ) )
		{
			return m_roleDatas[roleId].getBehaviorAt( 0 );
		}
		return null;
	}
	/** 获取roleId的特效轨道数据 */
	public Dictionary<int, RoleBehaviorXMLData> getRoleEvents( int roleId )
	{
		// Returns the cached behaviors dictionary itself, keyed by behaviorId, with each
		// behavior's events inside it. It returns null for a role that is not loaded.
		if ( m_roleDatas.ContainsKey( roleId ) )
		{
			return m_roleDatas[roleId].behaviors;
		}
		return null;
	}
}
/** 角色配置XML行为数据 */
public class RoleConfigXMLData
{
	/// <summary>
	/// behaviorIds records first-seen order so that getBehaviorAt can index behaviors by position.
	/// </summary>
	public List<int> behaviorIds = new List<int>();
	public Dictionary<int, RoleBehaviorXMLData> behaviors = new Dictionary<int, RoleBehaviorXMLData>();
	public void addBehavior( RoleBehaviorXMLData data )
	{
		// A duplicate behaviorId is ignored, so the first node with that id wins.
		if ( !behaviors.ContainsKey( data.behaviorId) )
		{
			behaviors.Add( data.behaviorId, data );
			behaviorIds.Add( data.behaviorId );
		}
	}
	public RoleBehaviorXMLData getBehaviorAt( int index )
	{
		// An out-of-range index returns null instead of throwing.
		if ( index >= 0 && index < behaviorIds.Count && behaviors.ContainsKey( behaviorIds[index] ) )
		{
			return behaviors[behaviorIds[index]];
		}
		return null;
	}
	public void addEvent( int behaviorId, RoleEventXMLData data )
	{
		// Events for an unknown behaviorId are dropped without notice, and so are the curves
		// handled by the two read methods below.
		if ( behaviors.ContainsKey( behaviorId ) )
		{
			behaviors[behaviorId].addEvent( data );
		}
	}
	public void readAttackRegion( int behaviorId, string node, SecurityElement xmlElement )
	{
		if ( behaviors.ContainsKey( behaviorId ) )
		{
			behaviors[behaviorId].attackRegion.readXML( xmlElement );
		}
	}
	public void readTransform( int behaviorId, string node, SecurityElement xmlElement )
	{
		if ( behaviors.ContainsKey( behaviorId ) )
		{
			behaviors[behaviorId].transform.readXML( xmlElement );
		}
	}
}
/** 角色XML行为数据 */
public class RoleBehaviorXMLData
{
	public int behaviorId;
	public int time;
	public bool loop;
	public List<RoleEventXMLData> events = new List<RoleEventXMLData>();
	//位置，缩放，旋转曲线
	public RoleTransformXMLData transform = new RoleTransformXMLData();
	public RoleTransformXMLData attackRegion = new RoleTransformXMLData();
	public void addEvent( RoleEventXMLData data )
	{
		// RoleEventXMLData does not override Equals, so this check only skips adding the same
		// instance twice.
		if ( !events.Contains( data ) )
		{
			events.Add( data );
		}
	}
	public void readXML( SecurityElement xmlElement )
	{
		behaviorId = ConfigDataUtility.getIntXmlAttribute( xmlElement, "behaviorId" );
		time = ConfigDataUtility.getIntXmlAttribute( xmlElement, "time" );
		// loop is true only when the attribute equals 1.
		loop = ConfigDataUtility.getIntXmlAttribute( xmlElement, "loop" ) == 1;
	}
}
/** 角色XML特效轨道数据 */
public class RoleEventXMLData
{
	public int time;
	public AnimationFrame.FrameType type;
	public int param1;
	public float param2;
	public string param3 = string.Empty;
	public void readXML( SecurityElement xmlElement )
	{
		time = ConfigDataUtility.getIntXmlAttribute( xmlElement, "time" );
		// The integer is cast to FrameType without a range check.
		type = (AnimationFrame.FrameType)ConfigDataUtility.getIntXmlAttribute( xmlElement, "type" );
		param1 = ConfigDataUtility.getIntXmlAttribute( xmlElement, "param1" );
		param2 = ConfigDataUtility.getFloatXmlAttribute( xmlElement, "param2" );
		param3 = ConfigDataUtility.getXmlAttribute( xmlElement, "param3" );
	}
}
/** 曲线配置数据 */
public class RoleCurveXMLData
{
	public AnimationCurve curve;
	public RoleCurveXMLData()
	{
	}
	public RoleCurveXMLData( AnimationCurve vCurve )
	{
		curve = vCurve;
	}
	/// <summary>
	/// "kfs" holds comma-separated keyframes, each in the form
	/// time|value|tangentMode|inTangent|outTangent. For example, position item "500000|1500|0|0|0"
	/// gives time 0.5 and value 1.5. If the attribute is missing or empty, curve is left unchanged,
	/// which is null for a new instance.
	/// </summary>
	public void readXML( int type, int loc, SecurityElement xmlElement )
	{
		string kfs = ConfigDataUtility.getXmlAttribute( xmlElement, "kfs" );
		if ( string.IsNullOrEmpty( kfs ) )
		{
			return;
		}
		string[] kfsArray = kfs.Split( ',' );
		if ( kfsArray == null || kfsArray.Length <= 0 )
		{
			return;
		}
		string kfsItem = string.Empty;
		string[] kfArray = null;
		List<Keyframe> kfList = new List<Keyframe>();
		Keyframe kf;
		int j = kfsArray.Length;
		for ( int i = 0; i < j; i++ )
		{
			// Blank items, such as one after a trailing comma, are skipped.
			kfsItem = kfsArray[i].Trim();
			if ( string.IsNullOrEmpty( kfsItem ) )
			{
				continue;
			}
			kfArray = kfsItem.Split( '|' );
			if ( kfArray == null || kfArray.Length <= 0 )
			{
				continue;
			}
			kf = new Keyframe();
			this.readKeyFrame( type, ref kf, ref kfArray );
			kfList.Add( kf );
		}
		curve = new AnimationCurve();
		curve.keys = kfList.ToArray();
		j = curve.keys.Length;
	}
	/** 读取关键帧 */
	protected void readKeyFrame( int type, ref Keyframe kf, ref string[] kfArr )
	{
		int j = 0;
		// Each field is read only if present, so a short item like "500000|1500" leaves
		// tangentMode and the tangents at Keyframe's default of zero.
		if ( kfArr.Length > j )
		{
			kf.time = this.readKeyFrameValueFloat( kfArr[j], RoleConfigManager.SAVE_VAL_F );
		}
		j++;
		if ( kfArr.Length > j )
		{
			kf.value = this.readKeyFrameValueFloat( kfArr[j], type == RoleConfigManager.CURVE_TYPE_POSITION ? RoleConfigManager.SAVE_VAL_SMALL_F : RoleConfigManager.SAVE_VAL_F );
		}
		j++;
		if ( kfArr.Length > j )
		{
			kf.tangentMode = this.readKeyFrameValueInt( kfArr[j] );
		}
		j++;
		if ( kfArr.Length > j )
		{
			kf.inTangent = this.readKeyFrameValueFloat( kfArr[j], RoleConfigManager.SAVE_VAL_F );
		}
		j++;
		if ( kfArr.Length > j )
		{
			kf.outTangent = this.readKeyFrameValueFloat( kfArr[j], RoleConfigManager.SAVE_VAL_F );
		}
		j++;
	}
	/** 读取关键帧值整形 */
	protected int readKeyFrameValueInt( string value )
	{
		// Text that is not an integer, such as "1.5", reads as 0.
		int parsed = 0;
		if ( int.TryParse( value, out parsed ) )
		{
			return parsed;
		}
		return 0;
	}
	/** 读取关键帧值浮点 */
	protected float readKeyFrameValueFloat( string value, float val )
	{
		// The stored integer is scaled back, for example 1500 * 0.001 = 1.5.
		int parsed = readKeyFrameValueInt( value );
		return parsed * val;
	}
}
/**
 * 角色曲线数据
 * */
public class RoleTransformXMLData
{
	//Position->loc
	public RoleCurveXMLData px;
	public RoleCurveXMLData py;
	public RoleCurveXMLData pz;
	//Scale
	public RoleCurveXMLData sx;
	public RoleCurveXMLData sy;
	public RoleCurveXMLData sz;
	//Rotation
	public RoleCurveXMLData rx;
	public RoleCurveXMLData ry;
	public RoleCurveXMLData rz;
	public RoleCurveXMLData rw;
	/// <summary>
	/// Each curve node fills one slot chosen by type and loc. A later node with the same pair
	/// replaces the earlier curve, and an unmatched pair discards the parsed curve.
	/// </summary>
	public void readXML( SecurityElement xmlElement )
	{
		int type = ConfigDataUtility.getIntXmlAttribute( xmlElement, "type" );
		int loc = ConfigDataUtility.getIntXmlAttribute( xmlElement, "loc" );
		RoleCurveXMLData data = new RoleCurveXMLData();
		data.readXML( type, loc, xmlElement );
		if ( type == RoleConfigManager.CURVE_TYPE_POSITION )
		{
			if ( loc == RoleConfigManager.CURVE_LOC_X )
				px = data;
			if ( loc == RoleConfigManager.CURVE_LOC_Y )
				py = data;
			if ( loc == RoleConfigManager.CURVE_LOC_Z )
				pz = data;
		}
		else if ( type == RoleConfigManager.CURVE_TYPE_SCALE )
		{
			if ( loc == RoleConfigManager.CURVE_LOC_X )
				sx = data;
			if ( loc == RoleConfigManager.CURVE_LOC_Y )
				sy = data;
			if ( loc == RoleConfigManager.CURVE_LOC_Z )
				sz = data;
		}
		else if ( type == RoleConfigManager.CURVE_TYPE_ROTATION )
		{
			if ( loc == RoleConfigManager.CURVE_LOC_X )
				rx = data;
			if ( loc == RoleConfigManager.CURVE_LOC_Y )
				ry = data;
			if ( loc == RoleConfigManager.CURVE_LOC_Z )
				rz = data;
			if ( loc == RoleConfigManager.CURVE_LOC_W )
				rw = data;
		}
	}
}
