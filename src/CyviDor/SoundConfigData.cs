/*
 * Defines the sound configuration records. BaseSoundConfigData reads a file name, derives an audio
 * event name from it through FMSoundGroup, and holds a bank id and a group name with a settable
 * fallback group. SoundConfigData and SoundBackgroundConfigData extend that base with a multi flag
 * or with scene placement and ambient sound fields, while SoundEffectToIDConfigData and
 * SoundFrameConfigData are separate records that link an effect id to a frame key and describe
 * per-frame playback settings.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using System.Security;

namespace CyviDor
{
public class BaseSoundConfigData : BaseXmlConfigData
{
	/// <summary>
	///  停止播放配置 
	/// </summary>
	public const int PLAY_STYLE_STOP = 3;
	
	private String m_fileName;
	private int m_bankId;
	private String m_groupName;
	private String m_defaultGroupName;
	private String m_audioEvent;
	
	public BaseSoundConfigData(SecurityElement xmlobj):base(xmlobj){
	}

	public override void initData(SecurityElement xmlObj){
		m_fileName = xmlObj.Attribute("name");
		// The audio event is computed once here from the name attribute; getAudioEvent returns
		// this cached value.
		m_audioEvent = FMSoundGroup.convertToFMAudioEvt(m_fileName);
		m_bankId = ConfigDataUtility.getIntXmlAttribute(xmlObj,"bank");
		m_groupName = xmlObj.Attribute("group");
	}
	
	public String getFileName()
	{
		return m_fileName;	
	}
	
	public String getAudioEvent()
	{
		return m_audioEvent;	
	}
	
	public int getBankId()
	{
		return m_bankId;
	}
	
	/// <summary>
	/// An empty or missing group attribute falls back to the default group, which stays null until
	/// setDefaultGroupName has been called.
	/// </summary>
	public String getGroupName()
	{
		if(String.IsNullOrEmpty(m_groupName))
		{
			return m_defaultGroupName;
		}
		
		return m_groupName;
	}
	
	/// <summary>
	/// Only affects records whose group attribute is empty; a record with its own group ignores it.
	/// </summary>
	public void setDefaultGroupName(String vName)
	{
		m_defaultGroupName = vName;
	}
}

public class SoundConfigData : BaseSoundConfigData
{
	#region Static Const

	public const String GROUP_NAME_Background 	= "bgm";
	public const String GROUP_NAME_UI 			= "ui"; 
	public const String GROUP_NAME_Environment 	= "env";
	public const String GROUP_NAME_Effect 	 	= "effect";
	
	#endregion

	private bool m_isMultiSound;
	
	public SoundConfigData(SecurityElement xmlobj):base(xmlobj){
	}

	public override void initData(SecurityElement xmlObj){
		// Reuses the base parsing, then adds the multi flag, which is true only for the value 1.
		base.initData(xmlObj);
		m_isMultiSound = ConfigDataUtility.getIntXmlAttribute(xmlObj,"multi") == 1;
	}
	
	/// <summary>
	/// Neither this initData nor the base one assigns m_id, and hasID reports false.
	/// </summary>
	public override bool hasID(){return false;}

	public bool isMultiSound(){return m_isMultiSound;}
}

/// <summary>
/// Marked Obsolete, so the compiler warns wherever it is used; getEffectFileName returns the same
/// value as getFileName.
/// </summary>
[Obsolete]
public class SoundEffectConfigData : SoundConfigData
{
	private String m_group=String.Empty;
	
	public SoundEffectConfigData(SecurityElement xmlobj):base(xmlobj){
	}

	public override void initData(SecurityElement xmlObj){
		base.initData(xmlObj);
		m_group = xmlObj.Attribute("group");
	}
	
	public String getEffectFileName()
	{
		return getFileName();	
	}
}

public class SoundBackgroundConfigData : BaseSoundConfigData
{
	private int m_sceneId;
	
	/// <summary>
	/// 从0开始
	/// </summary>
	private int m_partIndex;
	
	private int m_buildingType;
	private int m_landingId;
	
	private String m_envAudioEvent;
	private int m_envBankId;
	
	public SoundBackgroundConfigData(SecurityElement xmlobj):base(xmlobj){
	}

	public override void initData(SecurityElement xmlObj){
		base.initData(xmlObj);
		m_sceneId 		= ConfigDataUtility.getIntXmlAttribute(xmlObj,"scene_id");
		m_partIndex 	= ConfigDataUtility.getIntXmlAttribute(xmlObj,"part");
		m_buildingType 	= ConfigDataUtility.getIntXmlAttribute(xmlObj,"building");
		m_landingId 	= ConfigDataUtility.getIntXmlAttribute(xmlObj,"landing");
		// The env attribute gets the same FMSoundGroup conversion as the main name, giving a
		// second, ambient event whose bank comes from env_bank.
		m_envAudioEvent	= FMSoundGroup.convertToFMAudioEvt(xmlObj.Attribute("env"));
		m_envBankId 	= ConfigDataUtility.getIntXmlAttribute(xmlObj,"env_bank");
	}
	
	public int getSceneId()
	{
		return m_sceneId;
	}
	
	public int getPartIndex()
	{
		return m_partIndex;
	}
	
	public int getBuildingType()
	{
		return m_buildingType;
	}
	
	public int getLandingId()
	{
		return m_landingId;
	}
	
	public String getEnvAudioEvent()
	{
		return m_envAudioEvent;
	}
	
	public int getEnvBankId()
	{
		return m_envBankId;
	}
}

public class SoundEffectToIDConfigData : BaseXmlConfigData
{
	private String m_frame = String.Empty;
	
	public SoundEffectToIDConfigData(SecurityElement xmlobj):base(xmlobj){
	}

	public override void initData(SecurityElement xmlObj){
		m_frame = ConfigDataUtility.getXmlAttribute(xmlObj, "frame");
	}
	
	public String getFrame()
	{
		return m_frame;
	}
	
	/// <summary>
	/// Looks the effect id up in SOUND_EFFECT_TO_ID and returns its frame, or String.Empty when no
	/// entry of this type exists, so callers get an empty key rather than null.
	/// </summary>
	public static String getFrameKey(int effectId)
	{
		SoundEffectToIDConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SOUND_EFFECT_TO_ID,effectId) as SoundEffectToIDConfigData;
		if(data != null)
		{
			return data.getFrame();
		}
		else
		{
			return String.Empty;
		}
	}
}

public class SoundFrameConfigData : BaseXmlConfigData
{
	public const int TYPE_NONE      = 0;
	public const int TYPE_ACTION    = 1;
	public const int TYPE_LIFE		= 2;
	public const int TYPE_STATE		= 3;
	
	private bool   m_pause;
	private int    m_type;
	private int    m_loop;
	private int    m_playStyle;
	private float  m_playWait;
	private bool   m_endStop;
	private bool   m_static;
	private bool   m_stop;
	private String m_audioId = String.Empty;
	
	public SoundFrameConfigData(SecurityElement xmlobj):base(xmlobj){
	}

	/// <summary>
	/// initData reads no id attribute and never sets m_id, so this record reports hasID as false.
	/// </summary>
	public override bool hasID(){return false;}
	
	public override void initData(SecurityElement xmlObj){
		m_audioId 	= ConfigDataUtility.getXmlAttribute(xmlObj,"audio");
		// Each boolean flag is true only for the integer 1; 0, 2 or any other value reads as
		// false.
		m_pause 	= ConfigDataUtility.getIntXmlAttribute(xmlObj,"pause")==1;
		m_type 	    = ConfigDataUtility.getIntXmlAttribute(xmlObj,"type");
		m_loop  	= ConfigDataUtility.getIntXmlAttribute(xmlObj,"loop");
		m_playStyle = ConfigDataUtility.getIntXmlAttribute(xmlObj,"play_style");
		// play_wait is the only value here read as a float.
		m_playWait	= ConfigDataUtility.getFloatXmlAttribute(xmlObj,"play_wait");
		m_endStop 	= ConfigDataUtility.getIntXmlAttribute(xmlObj,"end_stop")==1;
		m_static 	= ConfigDataUtility.getIntXmlAttribute(xmlObj,"static")==1;
		m_stop 		= ConfigDataUtility.getIntXmlAttribute(xmlObj,"stop") == 1;
	}
	
	public String getAudioId()
	{
		return m_audioId;	
	}
	
	public bool getPause()
	{
		return m_pause;	
	}
	
	public int getType()
	{
		return m_type;	
	}

	public int getLoop()
	{
		return m_loop;	
	}
	
	public int getPlayStyle()
	{
		return m_playStyle;
	}
	
	public float getPlayWait()
	{
		return m_playWait;
	}
	
	public bool getEndStop()
	{
		return m_endStop;	
	}
	
	public bool getStatic()
	{
		return m_static;
	}
	
	public bool getStop()
	{
		return m_stop;
	}
}

public class SoundUIConfigData : SoundConfigData
{
	private List<String> m_resList;
	
	public SoundUIConfigData(SecurityElement xmlobj):base(xmlobj){
	}

	/// <summary>
	/// The res list is built only when the res attribute is non-empty, splitting it on '|';
	/// otherwise m_resList stays null and getResList returns null.
	/// </summary>
	public override void initData(SecurityElement xmlObj){
		base.initData(xmlObj);
		
		String resList 	 = ConfigDataUtility.getXmlAttribute(xmlObj,"res");
		
		if(!String.IsNullOrEmpty(resList))
		{
				m_resList = new List<String>();
				CUtility.ParseStringList(resList,'|',ref m_resList);
		}
	}
	
	public List<String> 	getResList(){return m_resList;}
}
}
