/*
 * Defines five shop-related config records. Each leaves its constructor body empty and reads its
 * attributes in an initData override that also sets m_id. Most numbers go through int.Parse, which
 * throws on a missing or non-numeric attribute. The item-list record uses IntUtils.parse instead.
 * The shop record also splits its refresh times into two parallel lists that are read by index.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
//神秘商店
public class MagicItemSellConfigData : BaseXmlConfigData
{
	private int itemID;
	private int m_npcid;
	private KeyValueVO m_range;
	public MagicItemSellConfigData( SecurityElement xmlObj )
		: base( xmlObj )
	{
	}
		
	/// <summary>
	/// Each call replaces m_range with a new KeyValueVO(0,0) filled from prize_range split at '|'.
	/// </summary>
	public override void initData( SecurityElement xmlObj )
	{
		m_id = int.Parse(xmlObj.Attribute("id"));
		itemID = int.Parse(xmlObj.Attribute("item_info_id"));
		m_npcid = int.Parse(xmlObj.Attribute("npc_id"));
		m_range = new KeyValueVO(0,0);
		m_range.setKeyValue(xmlObj.Attribute("prize_range"), '|');
	}

	public int getItemID()
	{
		return itemID;
	}
	
	public int getNpcID()
	{
		return m_npcid;
	}
	
	public KeyValueVO getRange()
	{
		return m_range;
	}
}


public class MagicShopConfigData : BaseXmlConfigData
{
	private int m_limitCount;
	private int m_normalCount;
	private int m_refreshCountDown;
	private int m_refreshMaxCount;
	private string m_name;
	private List<string> m_fuhaoList;
	private List<string> m_hourList;
	private int m_showSysID;
	private int m_dayLimit;
	private int m_attrType;
	private int m_needVip;
	private int m_showVip;
	private int m_refreshLimit;
	
	public MagicShopConfigData( SecurityElement xmlObj )
		: base( xmlObj )
	{
	}
		
	/// <summary>
	/// All twelve numeric attributes are required here, because any failed int.Parse stops the
	/// method before the refresh times are read.
	/// </summary>
	public override void initData( SecurityElement xmlObj )	
	{
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_limitCount = int.Parse(xmlObj.Attribute("item_count_limit"));
		m_normalCount = int.Parse(xmlObj.Attribute("item_count_noraml"));
		m_refreshCountDown = int.Parse(xmlObj.Attribute("refresh_interval"));
		m_refreshMaxCount = int.Parse(xmlObj.Attribute("refresh_max_count"));
		m_name = xmlObj.Attribute("name");
		m_showSysID = int.Parse(xmlObj.Attribute("show_sys_id"));
		m_dayLimit = int.Parse(xmlObj.Attribute("daylimittype"));
		m_attrType = int.Parse(xmlObj.Attribute("attrtype"));
		m_needVip = int.Parse(xmlObj.Attribute("vip_need"));
		m_showVip = int.Parse(xmlObj.Attribute("show_vip"));
		m_refreshLimit = int.Parse(xmlObj.Attribute("refresh_day_limit"));
		
		// Each refresh time item is split at ':' and needs at least two pieces, or the index read
		// throws. Example: for "10:30", the hour list gets "10" and StringUtils.combine is given
		// "10", ":" and "30".
		string sTime = ConfigDataUtility.getXmlAttribute( xmlObj, "refresh_time" );
		List< string > timeList = new List< string >();
		ConfigDataUtility.parseMultiValue( sTime, ref timeList );

		// Both lists are filled in the same loop, so index i in each refers to the same refresh
		// entry, and getHourStr and getTimeStr depend on that.
		m_fuhaoList = new List<string>();
		m_hourList = new List<string>();
		
		foreach( string timeItem in timeList )
		{
			List< string > tempList = new List< string >();
			
			ConfigDataUtility.splitLite( timeItem, ':', ref tempList );
			string strTime = StringUtils.combine( tempList[0], ":", tempList[1] );
			m_fuhaoList.Add( strTime );
			m_hourList.Add( tempList[0] );
		}
		
	}
	
	public List<string> getHourList()
	{
		return m_hourList;
	}
	
	/// <summary>
	/// An index outside the list returns string.Empty instead of throwing, and so does any index
	/// when refresh_time gave no items.
	/// </summary>
	public string getHourStr( int index )
	{
		if( index >= 0 && index < m_hourList.Count ) 
		{
			return m_hourList[ index ];	
		}
		
		return string.Empty;
	}

	public string getTimeStr( int index )
	{
		if( index >= 0 && index < m_fuhaoList.Count )
		{
			return m_fuhaoList[ index ];
		}
		
		return string.Empty;
	}
	
	public string getName()
	{
		return m_name;	
	}
	
	public int getRefreshLimit()
	{
		return m_refreshLimit;		
	}
	
	public int getShowSys()
	{
		return m_showSysID;	
	}
	
	public int getDayLimit()
	{
		return m_dayLimit;	
	}
	
	public int getAttrType()
	{
		return m_attrType;	
	}
	
	public int getNeedVip()
	{
		return m_needVip;	
	}
	
	public int getShowVIp()
	{
		return m_showVip;	
	}
	
	public int getLimitCount()
	{
		return m_limitCount;
	}
	
	public int getNormalCount()
	{
		return m_normalCount;
	}
	
	public int getRefreshCountDown()
	{
		return m_refreshCountDown;
	}
	
	public int getMaxRefreshCount()
	{
		return m_refreshMaxCount;		
	}
}

public class MagicShopItemInfoConfigData : BaseXmlConfigData
{
	private int m_itemID;
	private int m_count;
	private int m_limitCount;
	private KeyValueVO m_consume;
	private KeyValueVO m_disConsume;
	private int m_career;
	private int m_npcID;
	private int m_campusGrade;
	private int m_vipNeed;
	
	public MagicShopItemInfoConfigData( SecurityElement xmlObj )
		: base( xmlObj )
	{
	}
		
	public override void initData( SecurityElement xmlObj )	
	{
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_itemID = int.Parse(xmlObj.Attribute("item_id"));
		m_count = int.Parse(xmlObj.Attribute("item_count"));
		m_limitCount = int.Parse(xmlObj.Attribute("limit_count"));
		m_career = int.Parse(xmlObj.Attribute("career"));
		m_vipNeed = int.Parse(xmlObj.Attribute("need_vip"));
		// consume and consume_discount are each split at '|' into a new KeyValueVO that starts as
		// (0,0).
		m_consume = new KeyValueVO(0,0);
		m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');
		m_npcID = int.Parse(xmlObj.Attribute("npc_id"));
		m_campusGrade = int.Parse(xmlObj.Attribute("campus_grade"));
		m_disConsume = new KeyValueVO(0,0);
		m_disConsume.setKeyValue(xmlObj.Attribute("consume_discount"), '|');
	}
	
	public int getNeedVip()	
	{
		return m_vipNeed;
	}
	public int getCampusGrade()
	{
		return m_campusGrade;
	}
	
	public int getNPC()
	{
		return m_npcID;
	}
	
	public int getItemID()
	{
		return m_itemID;
	}
	
	public int getCareer()
	{
		return m_career;
	}
	
	public int getCount()	
	{
		return m_count;
	}
	
	public int getLimitCount()
	{
		return m_limitCount;
	}

	public KeyValueVO getConsume()
	{
		return m_consume;
	}
	
	public KeyValueVO getDisConsume()
	{
		return m_disConsume;
	}
}

public class MagicShopItemListConfigData : BaseXmlConfigData
{
	private int m_type;
	private int m_min;
	private int m_max;

	public MagicShopItemListConfigData( SecurityElement xmlObj )
		: base( xmlObj )
	{
	}
		
	public override void initData( SecurityElement xmlObj )	
	{
		m_id = int.Parse(xmlObj.Attribute("id"));
		// m_type is read from the item_id attribute, and these three values use IntUtils.parse
		// rather than int.Parse.
		m_type = IntUtils.parse(xmlObj.Attribute("item_id"));
		m_min = IntUtils.parse(xmlObj.Attribute("min_level"));
		m_max = IntUtils.parse(xmlObj.Attribute("max_level"));
	}
	
	public int getType()
	{
		return m_type;
	}
	
	public int getMin()
	{
		return m_min;
	} 
	
	public int getMax()	
	{
		return m_max;
	}
}

public class MagicShopRefreshConfigData : BaseXmlConfigData
{
	private int m_type;
	private int m_min;
	private int m_max;
	private KeyValueVO m_consume;
	
	public MagicShopRefreshConfigData( SecurityElement xmlObj )
		: base( xmlObj )
	{
	}
		
	public override void initData( SecurityElement xmlObj )	
	{
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_type = int.Parse(xmlObj.Attribute("type"));
		m_min = int.Parse(xmlObj.Attribute("min_count"));
		m_max = int.Parse(xmlObj.Attribute("max_count"));
		// The refresh cost comes from consume split at '|' into a fresh KeyValueVO.
		m_consume = new KeyValueVO(0,0);
		m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');
	}
	
	public int getType()
	{
		return m_type;
	}
	
	public int getMin()
	{
		return m_min;
	}
	
	public int getMax()
	{
		return m_max;
	}
	
	public KeyValueVO getConsume()
	{
		return m_consume;
	}
}
}
