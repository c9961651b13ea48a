/*
 * Holds one row of system-opening configuration taken from an XML element: the opening condition
 * and value, a VIP threshold, a separate show condition, display strings, a sort index and two
 * flags. initData fills every field from the element's attributes, and the getters return them
 * unchanged, so until initData runs they hold defaults (zero, false or null). Most numeric
 * attributes go through ConfigDataUtility.getIntXmlAttribute, while id and system_notice use
 * int.Parse.
 */
using UnityEngine;
using System;
using System.Security;

namespace CyviDor
{
public class OpenSysConfigData : CyviDor.BaseXmlConfigData 
{
    public const int SHOW_COND_GUIDE = 1;

    public const int WAIT_FOR_OPEN_LV = 999;

	private string m_name;
	private int m_condition;
	private int m_value;
    private int m_openVip;
    private int m_showCondition;
    private int m_showValue;
    private bool m_needPrompt;

    //客户端是否需要展示icon
    private bool m_showNotOpenIcon;
    //系统排序值
    private int sys_index;
    //系统icon
    private string sys_icon;
    //系统描述
    private string sys_desc;

    private string sys_open_desc;

    private bool m_needStatic;

    public OpenSysConfigData(SecurityElement xmlObj)
        : base(xmlObj)
    {

    }

    /// <summary>
    /// These are static fields, not const, so they can be reassigned at runtime and cannot be used
    /// as switch case labels.
    /// </summary>
    public static int LEVEL = 1;
    public static int ACCEPT_TASK = 5;
    public static int COMMIT_TASK = 6;
    public static int FINISH_TASK = 7;
    public static int PASS_COPY = 11;
    public static int MAGIC_PIECE = 31;

	public override void initData(SecurityElement xmlObj)
	{
		// Attribute returns null for a missing attribute, so a row without id or system_notice
		// makes int.Parse throw and stops initData partway.
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_condition = ConfigDataUtility.getIntXmlAttribute(xmlObj, "condition");
		m_value = ConfigDataUtility.getIntXmlAttribute(xmlObj, "value");
        m_openVip = ConfigDataUtility.getIntXmlAttribute(xmlObj, "openvip");
        m_showCondition = ConfigDataUtility.getIntXmlAttribute(xmlObj, "show_cond");
        m_showValue = ConfigDataUtility.getIntXmlAttribute(xmlObj, "show_value");      
		m_name = xmlObj.Attribute("name");

        int need_show = ConfigDataUtility.getIntXmlAttribute(xmlObj, "show_icon_not_open");
        // Any nonzero value turns the flag on, negatives included.
        if (need_show == 0)
        {
            m_showNotOpenIcon = false;
        }
        else
        {
            m_showNotOpenIcon = true;
        }

        int need_static = ConfigDataUtility.getIntXmlAttribute(xmlObj, "static");
        // Unlike the icon flag, only exactly 1 counts here; a value of 2 gives false.
        m_needStatic = (need_static == 1);

         
        sys_icon = xmlObj.Attribute("system_icon");
        sys_desc = xmlObj.Attribute("system_desc");
        sys_open_desc = xmlObj.Attribute("system_open_desc");
        sys_index = int.Parse(xmlObj.Attribute("system_notice"));
	}

    public string getIcon()
    {
        return sys_icon;
    }

    public string getDesc()
    {
        return sys_desc;
    }

    public string getOpenDesc()
    {
        return sys_open_desc;
    }

    public int getSortIndex()
    {
        return sys_index;
    }

    public bool needStatic()
    {
        return m_needStatic;
    }

    public bool isShowNotOpenIcon()
    {
        return m_showNotOpenIcon;
    }

	public string getSysName()
	{
		return m_name;
	}

    public int getSystemID()
    {
        return m_id;
    }
	
	public int getCondition()
	{
		return m_condition;
	}

    public int getValue()
	{
		return m_value;
	}

    public int getOpenVip()
    {
        return m_openVip;
    }

    public int getShowCondition()
    {
        return m_showCondition;
    }

    public int getShowValue()
    {
        return m_showValue;
    }
}
}
