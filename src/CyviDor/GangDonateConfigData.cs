/*
 * Pairs a quality-to-color-tag lookup with the parser for the donation table.
 * QualityDefinePlugin.getQualityColorTap maps qualities 1 to 7 to bracketed hex color tags.
 * GangDonateConfigData uses it while loading to build a colored copy of each row's name, derived
 * from the row id. ShipConfigData reuses the same lookup for ship names.
 */
using System;
using System.Security;
namespace CyviDor
{
	public class QualityDefinePlugin
	{
		public const int QUALITY_1 = 1;
		public const int QUALITY_2 = 2;
		public const int QUALITY_3 = 3;
		public const int QUALITY_4 = 4;
		public const int QUALITY_5 = 5;
		public const int QUALITY_6 = 6;
		public const int QUALITY_7 = 7;
		
		public QualityDefinePlugin(){}
		
		/// <summary>
		/// Any quality outside 1 to 7 keeps the starting tag, which matches the tag for quality 1.
		/// Qualities 6 and 7 share one tag.
		/// </summary>
		public static string getQualityColorTap(int  quality)
        {
            string color = "[ffffff]";
            switch (quality)
            {
                case QUALITY_1:
                    color = "[ffffff]";
                    break;
                case QUALITY_2:
                    color = "[00ff00]";
                    break;
                case QUALITY_3:
                    color = "[00ccff]";
                    break;
                case QUALITY_4:
                    color = "[cc00ff]";
                    break;
                case QUALITY_5:
                    color = "[ff9900]";
                    break;
                case QUALITY_6:
                    color = "[fff100]";
                    break;
                case QUALITY_7:
                    color = "[fff100]";
                    break;
            }
            return color;
        }
	}

	/// <summary>
	/// 捐献配表格式解析类.
	/// </summary>
	public class GangDonateConfigData : BaseXmlConfigData
	{
		public const int TYPE_1 = 1;
		public const int TYPE_2 = 1;
		public const int TYPE_3 = 1;

		private int type;
		private KeyValueVO consume;
		private String name;
		private String nameHtm;
		public GangDonateConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.type = int.Parse(xmlObj.Attribute("type"));
			this.name = xmlObj.Attribute("name");
			// The raw consume text is split on '|' into the 0/0 pair created on the next line.
			string cost = xmlObj.Attribute("consume");
			this.consume = new KeyValueVO(0,0);
			this.consume.setKeyValue(cost,'|');
			// The color comes from the row id plus one, not from a quality attribute. Id 1 picks
			// the quality 2 tag, and an id below 0 or above 6 falls back to the default tag. The
			// colored name is built once here and then returned by getNameHtm.
			string color = QualityDefinePlugin.getQualityColorTap(this.m_id+1);
			this.nameHtm = ConfigDataUtility.getColorText(name,color);
		}

		public String getName()
		{
			return this.name;
		}
		public String getNameHtm()
		{
			return this.nameHtm;
		}
		public int getDnoateType()
		{
			return this.type;
		}
		/// <summary>
		/// getDrop, getDoneCount and getGangGold return 0 for every row, because nothing is read
		/// from the element for them.
		/// </summary>
		public int getDrop()
		{
			return 0;
		}

		public int getDoneCount()
		{
			return 0;
		}

		public int getGangGold()
		{
			return 0;
		}

		public KeyValueVO getConsume()
		{
			return this.consume;
		} 
	}
}
