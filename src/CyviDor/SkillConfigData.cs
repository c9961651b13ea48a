/*
 * AttackFrameData is a mutable per-frame attack record whose fields all start at zero or false.
 * CharSkillConfigData reads a skill record in initData, which covers basic numbers, a default
 * skill list of pairs matched against a career, and an active list parsed as three-part entries.
 * getDefaultSkillBy searches the default list, and getDesc fills the description's format
 * placeholders with the arguments it is given.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
public class AttackFrameData
{
	public const int BEATTACK_TYPE_NORMAL = 1;                /* 普通受击演出*/
	public const int BEATTACK_TYPE_BACK = 2;                  /* 受击后退*/
	public const int BEATTACK_TYPE_UP = 3;                    /* 被击冲天*/
	public const int BEATTACK_TYPE_STOP = 4;                  /* 硬直*/
	public const int BEATTACK_TYPE_HURT = 5;                  /* 浑身僵直,不受被击属性影响*/
	public const int BEATTACK_TYPE_GATHER = 6;                /* 受击聚拢*/
	public const int BEATTACK_TYPE_SPREAD = 7;                /* 受击弹开*/
	public const int BEATTACK_TYPE_BOUNCE = 8;                /* 受击弹飞*/
	
	public int nAttackFrame;
	public int nBeAttackType;
	public float nAttackPauseTime;
	public float nAttackEffectPauseTime;                	  /* 攻击效果暂停时间，时间比攻击暂停大来实现夸张效果*/

	public int nAttackBuffID;
	public float nBeAttackPauseTime;
	public int damageValue;
	public float hitPercent;
	
	/* 本帧攻击有效,受击帧信息在对应攻击帧中,取得时间最大值计算攻击暂停时间*/
	public bool bLastAttackPause;

	/// <summary>
	/// These assignments repeat the values C# already gives the fields by default, so removing them
	/// would not change any result.
	/// </summary>
	public AttackFrameData()
	{
		nAttackPauseTime = 0.0f;
		nAttackEffectPauseTime = 0.0f;
		nBeAttackPauseTime = 0.0f;
		nAttackBuffID = 0;
		damageValue = 0;
		hitPercent = 0.0f;
		
		nAttackFrame = 0;
		nBeAttackType = 0;
		bLastAttackPause = false;
	}
	
}


/**
 * 技能配置数据
 */
public class CharSkillConfigData : BaseXmlConfigData
{
	public const int TYPE_NORMAL = 1;
	public const int TYPE_AOYI = 2;
	public const int TYPE_BIANSHEN = 3;
	public const int TYPE_MAGIC = 4;
	public const int MING_GE = 5;

	private int m_activeType = 0;
	private string m_name;
	private string m_desc;
	private int m_type;
	private int m_mp;
	private int m_sysid;
	private List< KeyValueVO > m_defaultSkillList;
	private List< KeyValueVO > m_activeList;
	private int m_buffID;
	
	public static int ACTIVE_NPET = 1;
	public static int ACTIVE_CONSUME = 2;

	public CharSkillConfigData( SecurityElement xmlObj )
		: base( xmlObj )
	{
	}

	public override void initData( SecurityElement xmlObj )
	{
		m_id = int.Parse( xmlObj.Attribute( "id" ) );
		m_name = xmlObj.Attribute( "name" );
		m_desc = xmlObj.Attribute( "desc" );
		m_type = int.Parse( xmlObj.Attribute( "type" ) );
		m_mp = int.Parse( xmlObj.Attribute( "mp" ) );
		m_sysid = int.Parse( xmlObj.Attribute( "sysid" ) );
		m_buffID = int.Parse( xmlObj.Attribute( "buff_id" ) );
		
		m_defaultSkillList = new List< KeyValueVO >();
		List< string > value = new List< string >();
		
		ConfigDataUtility.parseMultiValue( xmlObj.Attribute( "default_skill" ), ref value );
		
		// Each default_skill item is split at '|' into one pair; getDefaultSkillBy later matches
		// its key against a career.
		foreach( string v in value )
		{
			KeyValueVO kvClass = new KeyValueVO( 0, 0 );
			kvClass.setKeyValue( v, '|' );
			m_defaultSkillList.Add( kvClass );
		}
		
		m_activeList = new List< KeyValueVO >();
		
		value = new List< string >();
		ConfigDataUtility.parseMultiValue( xmlObj.Attribute( "active" ), ref value );
		foreach( string item in value )
		{
			KeyValueVO kvClass = new KeyValueVO( 0, 0 );
			kvClass.setThreeKeyValue( item, '|' );
			m_activeList.Add( kvClass );
			// This is overwritten on every pass, so the key of the last active entry wins. With
			// entries A then B, getActiveType returns B's key, and it stays 0 when active has no
			// items.
			m_activeType = kvClass.m_key;
		}
	}
	
	public List<KeyValueVO> getActiveList()
	{
		return m_activeList;	
	}

	/// <summary>
	/// The first pair whose key equals the career wins. 0 is returned when none matches, which
	/// cannot be told apart from a stored value of 0.
	/// </summary>
	public int getDefaultSkillBy( int career )
	{
		foreach( KeyValueVO kv in m_defaultSkillList )
		{
			if( kv.m_key == career )
			{
				return kv.m_value;
			}
		}
		
		return 0;
	}

	public string getName()
	{
		return m_name;
	}

	/// <summary>
	/// Without arguments the raw text is returned, placeholders included. A format error, such as
	/// an index beyond the arguments given, is caught and also leaves the raw text.
	/// </summary>
	public string getDesc( params object[] paramName )
	{
		string desc = m_desc;
		
		if( paramName.Length > 0 )
		{
			try
			{
				desc = string.Format( m_desc, paramName );
			}
			catch( Exception )
			{
				
			}
		}

		return desc;
	}

	public int getType()
	{
		return m_type;
	}
	
	public int getActiveType()
	{
		return m_activeType;	
	}
	
	public int getSys()
	{
		return m_sysid;
	}
	
	public int getMP()
	{
		return m_mp;
	}
	
	public int getBuffID()
	{
		return m_buffID;
	}
}
}
