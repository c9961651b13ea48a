/*
 * Holds one magic box entry from an XML element: drop id, box type, map NPC, open condition, drop
 * icon split into atlas path and sprite, drop description and role id. initData assigns m_id
 * itself and does not call base.initData. The id, dropid, type and map_npc attributes use
 * int.Parse, so a missing or non-numeric value throws; the later attributes go through
 * ConfigDataUtility.
 */
using System;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class MagicBoxConfigData : BaseXmlConfigData
	{
		public const int TYPE_MAGIC = 1;
		public const int TYPE_COMMON = 2;
		public const int TYPE_ONCE = 3;
		public const int BOX_TYPE_COPY_BULIN_CASTLE = 4;
		
		public MagicBoxConfigData(SecurityElement xmlObj)
		: base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.m_dropID = int.Parse(xmlObj.Attribute("dropid"));
			this.m_boxType = int.Parse(xmlObj.Attribute("type"));
			this.m_mapNpc = int.Parse(xmlObj.Attribute("map_npc"));

			string open = xmlObj.Attribute("open_condition");
			m_openCondition = new KeyValueVO(0,0);
			// The open_condition string is handed to setKeyValue with '|' as separator, and
			// getOpen returns this same object.
			this.m_openCondition.setKeyValue(open,'|');

			string dropIcon = ConfigDataUtility.getXmlAttribute(xmlObj, "drop_icon");
			if (!string.IsNullOrEmpty(dropIcon))
			{
				// Splits at the first '|'. For example, "common|box_01" gives atlas
				// getUIIconPath("common") and sprite "box_01". With no '|', both stay empty; an
				// empty part before the '|' leaves the atlas empty and skips the path lookup.
				int index = dropIcon.IndexOf('|');

				if (index != -1)
				{
					this.m_dropAtlas = dropIcon.Substring(0, index);
					this.m_dropSprite = dropIcon.Substring(index + 1);
					if (!string.IsNullOrEmpty(this.m_dropAtlas))
					{
						this.m_dropAtlas = ResourcePath.getUIIconPath(this.m_dropAtlas);
					}
				}
			}
			this.m_dropDesc = ConfigDataUtility.getXmlAttribute(xmlObj, "drop_desc");
			m_nRoleID = ConfigDataUtility.getIntXmlAttribute(xmlObj, "role_id");
		}
		
		public KeyValueVO getOpen()
		{
			return m_openCondition;
		}
		
		public int getDropID()
		{
			return this.m_dropID;
		}

		public int getBoxType()
		{
			return this.m_boxType;
		}

		public int getMapNpc()
		{
			return this.m_mapNpc;
		}

		public string getDropAtlas()
		{
			return this.m_dropAtlas;
		}

		public string getDropSprite()
		{
			return this.m_dropSprite;
		}

		public string getDropDesc()
		{
			return this.m_dropDesc;
		}

		public int getRoleConfigID()
		{
			return this.m_nRoleID;
		}

		int m_dropID;
		int m_boxType;
		int m_mapNpc = 0;
		int m_nRoleID = 0;
		string m_dropAtlas = string.Empty;
		string m_dropSprite = string.Empty;
		string m_dropDesc = string.Empty;
		
		KeyValueVO m_openCondition;
	}
}
