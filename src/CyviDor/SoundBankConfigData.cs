/*
 * Describes one sound bank: its name plus startup and dispose types read as integers, to be
 * matched against the STARTUP_TYPE and DISPOSE_TYPE constants. isMonsterPreloadBank looks a bank
 * up by id in the SOUND_BANK table.
 */
using System;

using System.Security; 

namespace CyviDor
{
public class SoundBankConfigData : BaseXmlConfigData
{
	#region Static Const
	
	public const int STARTUP_TYPE_DEFAULT 	= 0;
	public const int STARTUP_TYPE_STARTUP 	= 1;
	public const int STARTUP_TYPE_BATTLE 	= 2;
	public const int STARTUP_TYPE_MONSTER 	= 3;
	
	public const int DISPOSE_TYPE_NEVER = 0;
	public const int DISPOSE_TYPE_LOAD 	= 1;
	public const int DISPOSE_TYPE_UNUSE = 2;
	public const int DISPOSE_TYPE_BATTLE= 3;
	
	#endregion

	private String m_bankName;
	private int	m_startupType; 
	private int	m_disposeType;
	
	public SoundBankConfigData(SecurityElement xmlobj):base(xmlobj){
	}

	public override void initData(SecurityElement xmlObj){
		m_bankName = xmlObj.Attribute("name");
		m_startupType = ConfigDataUtility.getIntXmlAttribute(xmlObj,"startup");
		m_disposeType = ConfigDataUtility.getIntXmlAttribute(xmlObj,"dispose");
	}
	
	public String getBankName()
	{
		return m_bankName;	
	}
	
	public int getStartupType()
	{
		return m_startupType;
	}
	
	public int getDisposeType()
	{
		return m_disposeType;	
	}
	
		
	/// <summary>
	/// Returns false both when no entry exists for the id and when the entry is not a
	/// SoundBankConfigData, since the as cast then yields null; otherwise true only for startup
	/// type 3.
	/// </summary>
	public static bool isMonsterPreloadBank(int id)
	{
		SoundBankConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SOUND_BANK,id) as SoundBankConfigData;
		if(data == null)
		{
			return false;	
		}
		
		return data.getStartupType() == STARTUP_TYPE_MONSTER;
	}
}
}
