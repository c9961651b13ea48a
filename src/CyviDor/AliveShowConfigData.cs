/*
 * Builds one entry from an XML element: id, icon, system id, task id, button name and a
 * recommended flag, each exposed through a getter. initData parses id, icon, sysid and task_id
 * with Int32.Parse, so a missing or non-numeric value throws.
 */
using System;
using CyviDor;
using System.Security; 

namespace CyviDor
{
public class AliveShowConfigData : BaseXmlConfigData
{
	private int icon;
	private String btnname;
	private int sysid;
	private int taskid;
	private bool isRecommad;
	public AliveShowConfigData(SecurityElement obj):base(obj)
	{		
	}
	
	public static int EVENT_MEDIATOR = 1;
	public static int EVENT_NOTIFICATION = 2;
	
	public override void initData(SecurityElement xmlObj){
		m_id = Int32.Parse(xmlObj.Attribute("id"));
		icon = Int32.Parse(xmlObj.Attribute("icon"));
		sysid = Int32.Parse(xmlObj.Attribute("sysid"));
		taskid = Int32.Parse(xmlObj.Attribute("task_id"));
		// SecurityElement.Attribute returns null when btn_name is absent, so getBtnName can return
		// null.
		btnname = xmlObj.Attribute("btn_name");
		isRecommad = false;
		// Only an exact value of 1 marks the entry as recommended. Any other number means not
		// recommended, but a missing attribute throws.
		int recommend = Int32.Parse(xmlObj.Attribute("recommand"));
		if(recommend == 1)
		{	
			isRecommad = true;
		}
	}
	
	public bool isRecommand()
	{
		return isRecommad;	
	}
	
	public int getIcon()
	{
		return icon;	
	}	
	
	public int getSys()
	{
		return sysid;
	}	
	
	public int getTask()
	{
		return taskid;
	}
	
	public String getBtnName()
	{
		return btnname;	
	}	
}
}
