/*
 * Parses one flower gift definition: name, cost, VIP requirement, separate drops for sender and
 * receiver, and whether it may be repeated. It also prebuilds a colored display name for ids 1, 2
 * and 3.
 */
using System;
using System.Security;
using CyviDor;

namespace CyviDor
{
public class FlowerConfigData : BaseXmlConfigData
{
	public const int FUN_TYPE1 	= 1; //送给自己
	public const int FUN_TYPE2 	= 2; //送给好友
	public const int FUN_TYPE3 	= 3; //送给所有玩家

	private String m_name;
	private String m_nameHtml;
	private int  m_vipNeed;
	private KeyValueVO m_consume;
	private int m_dropID; 	//致送花者
	private int m_friend_dropID; //花的接受者
	private bool m_bCanRepeat;
 
	public FlowerConfigData(SecurityElement xmlObj):base(xmlObj){
	}

	public override void initData(SecurityElement xmlObj){
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_name = xmlObj.Attribute("name");
		m_consume = new KeyValueVO(0, 0);
		// The consume attribute is handed to KeyValueVO.setKeyValue with '|' as separator,
		// starting from a 0,0 pair.
		m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');
		m_vipNeed = int.Parse(xmlObj.Attribute("vip_need"));
		m_dropID = int.Parse(xmlObj.Attribute("myself_drop"));
		m_friend_dropID = int.Parse(xmlObj.Attribute("other_drop"));
		// Any positive repeat value allows repeats; zero or below forbids them.
		int canRep = int.Parse(xmlObj.Attribute("repeat"));
		if(canRep > 0)
		{
			m_bCanRepeat = true;
		}else
		{
			m_bCanRepeat = false;
		}
		// Ids 1, 2 and 3 each get their own color tag; any other id keeps an empty tag when
		// getColorText is called.
		String colorStr = String.Empty;
		if(m_id == 1){
			colorStr= "[6688f6]";
		}else if(m_id == 2){
			colorStr= "[fc35a2]";	
		}else if(m_id == 3){
			colorStr= "[e7c959]";	
		}
		m_nameHtml = ConfigDataUtility.getColorText(m_name,colorStr);
	}
	
	public String getHtmName(){
		
		return m_nameHtml;
	}
	
	public String getName(){
		return m_name;
	}

	public KeyValueVO getConsmue(){
		return m_consume;
	}

	public int getVipNeed()
	{
		return m_vipNeed;
	}
	public int getDropBag()
	{
		return m_dropID;
	}

	public int getFriDrop(){
		return m_friend_dropID;
	} 
	public int getFlowerCount()
	{
		return 0;
	}
	
	public bool canRepeat()
	{
		return m_bCanRepeat;
	}
}
}
