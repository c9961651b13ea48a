// Part of the project's config-table store (ConfigDataManagerCenter): the display texts callers build from table rows (names, key-value lists, mail and open-condition texts).
using System;
using System.Collections.Generic;
using System.Text;

namespace CyviDor
{
	public partial class ConfigDataManagerCenter
	{
		private const string COLOR_NOT_OPEN = "[ff0000]";

		/// <summary>
		/// Name of a key: an item's name for item ids, else the name of the numeric attribute
		/// (gold, diamonds, energy, ...) from the attribute language table; html gives the
		/// quality-coloured item name.
		/// </summary>
		public static string getKeyName(int key, bool html = false)
		{
			if (ItemConfigData.isItemRange(key))
			{
				return html ? getItemHtmlName(key) : getItemName(key);
			}
			return getNumAttriName(key);
		}

		public static string getKeyHtmName(int key)
		{
			return getKeyName(key, true);
		}

		/// <summary>
		/// "name x count", e.g. "Gold x100".
		/// </summary>
		public static string getKeyValueStr(int key, int value, bool html = false)
		{
			string format = lan(LAN_KEY_VALUE_FORMAT);
			if (string.IsNullOrEmpty(format))
			{
				format = "{0}x{1}";
			}
			return string.Format(format, getKeyName(key, html), value);
		}

		public static string getKeyValueVOListStr(List<KeyValueVO> list, string split, bool html = false)
		{
			StringBuilder sb = new StringBuilder();
			if (list == null)
			{
				return string.Empty;
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(split);
				}
				sb.Append(getKeyValueStr(list[i].m_key, list[i].m_value, html));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Attribute key-values as "name+value" joined by split.
		/// </summary>
		public static string getAttrKeyValueListStr(List<com.bridano.v2.character.AttrKeyValue> list, string split)
		{
			StringBuilder sb = new StringBuilder();
			if (list == null)
			{
				return string.Empty;
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(split);
				}
				sb.Append(getPkAttriName(list[i].key));
				sb.Append(ConfigDataUtility.getPkAttrValueStrWithouTitle(list[i].key, list[i].value));
			}
			return sb.ToString();
		}

		public static string getPKAttriValueStrPecentBy(int attrType, int percent)
		{
			return StringUtils.combine(getPkAttriName(attrType), "+", percent, "%");
		}

		/// <summary>
		/// The attribute a gem item adds, as "name+value".
		/// </summary>
		public static string getTotleDiamondAttrStr(int itemId, int count)
		{
			ItemConfigData config = getItemConfig(itemId);
			if (config == null || config.getDiamondKeyValue() == null)
			{
				return string.Empty;
			}
			KeyValueVO kv = config.getDiamondKeyValue();
			return StringUtils.combine(getPkAttriName(kv.m_key), ConfigDataUtility.getPkAttrValueStrWithouTitle(kv.m_key, kv.m_value * Math.Max(1, count)));
		}

		public static string getNumAttriName(int key)
		{
			LanguageNumAttriConfigData config = getInstance().getData(38, key) as LanguageNumAttriConfigData;
			return config != null ? config.getValue() : string.Empty;
		}

		public static string getPkAttriName(int attrType)
		{
			LanguagePKAttriConfigData config = getInstance().getData(39, attrType) as LanguagePKAttriConfigData;
			return config != null ? config.getValue() : string.Empty;
		}

		private static string getItemName(int itemId)
		{
			ItemConfigData config = getItemConfig(itemId);
			return config != null ? config.getName() : string.Empty;
		}

		public static string getItemHtmlName(int itemId)
		{
			ItemConfigData config = getItemConfig(itemId);
			return config != null ? config.getHtmlName() : string.Empty;
		}

		/// <summary>
		/// Background sprite of an item slot by the item's quality ("item_bg_&lt;quality&gt;");
		/// id 0 or an unknown item gives the empty slot "item_bg_0".
		/// </summary>
		public static string getItemBgSpriteName(int itemId)
		{
			ItemConfigData config = itemId != 0 ? getItemConfig(itemId) : null;
			return StringUtils.combine("item_bg_", config != null ? config.getQuality() : 0);
		}

		public static string getQualityName(int quality)
		{
			return QualityDefine.getColorChineseName(quality);
		}

		public static string getStringColorBy(int r, int g, int b)
		{
			return string.Format("[{0:x2}{1:x2}{2:x2}]", r & 0xff, g & 0xff, b & 0xff);
		}

		public static string getTalantName(int talantId)
		{
			RoleTalantConfigData config = getInstance().getData(27, talantId) as RoleTalantConfigData;
			return config != null ? config.getName() : string.Empty;
		}

		public static string getRankName(int rankType)
		{
			RankNameConfigData config = getInstance().getData(215, rankType) as RankNameConfigData;
			return config != null ? config.getName() : string.Empty;
		}

		public static string getRankPathDesc(int rankType)
		{
			return lan(LAN_RANK_PATH_BASE + rankType);
		}

		public static string getCopyTypeName(int copyType)
		{
			return lan(LAN_COPY_TYPE_BASE + copyType);
		}

		public static string getTypeName(int attrType)
		{
			return lan(LAN_PET_TYPE_BASE + attrType);
		}

		public static string getTypeTapName(int tap)
		{
			return lan(LAN_PET_TAP_BASE + tap);
		}

		public static string getSpeBoatAttrName(int speType)
		{
			return lan(LAN_BOAT_ATTR_BASE + speType);
		}

		/// <summary>
		/// Chinese numeral for 0 to 99 (e.g. 12 gives 十二); larger numbers stay in digits.
		/// </summary>
		public static string getChinaNum(int num)
		{
			string[] digits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
			if (num < 0 || num > 99)
			{
				return num.ToString();
			}
			if (num < 10)
			{
				return digits[num];
			}
			int tens = num / 10;
			int ones = num % 10;
			string tensText = tens == 1 ? "十" : digits[tens] + "十";
			return ones == 0 ? tensText : tensText + digits[ones];
		}

		/// <summary>
		/// A gang (band) or player name as shown after server merges: names from another zone get
		/// the zone appended ("name.S12"); an unknown zone (0 or -1) or the player's own zone
		/// leaves the name plain. The id is the gang's id and does not change the text.
		/// </summary>
		public static string getServerMergeGangName(string name, long gangId, int zoneId = -1)
		{
			if (zoneId <= 0 || zoneId == GameCommonInfo.MY_ZONE_ID)
			{
				return name;
			}
			return StringUtils.combine(name, ".", ConfigDataUtility.getZoneName(zoneId));
		}

		// ---------------------------------------------------------------- mail

		private static LanguageMailConfigData getMailConfig(int mailType)
		{
			return getInstance().getData(80, mailType) as LanguageMailConfigData;
		}

		public static string getMailContent(int mailType, params object[] args)
		{
			LanguageMailConfigData config = getMailConfig(mailType);
			return config != null ? LanguageConfig.instance.getStringFormatValue(config.getContent(), args) : string.Empty;
		}

		public static string getMailTitle(int mailType, params object[] args)
		{
			LanguageMailConfigData config = getMailConfig(mailType);
			return config != null ? LanguageConfig.instance.getStringFormatValue(config.getTitle(), args) : string.Empty;
		}

		public static string getMailSender(int mailType)
		{
			LanguageMailConfigData config = getMailConfig(mailType);
			return config != null ? config.getSender() : string.Empty;
		}

		// ---------------------------------------------------------------- open conditions

		private static string getConditionStr(int condition, int value)
		{
			return lan(LAN_OPEN_CONDITION_BASE + condition, value);
		}

		/// <summary>
		/// The condition alone, e.g. "opens at level 20": the system's own open text when it has
		/// one, else the text of its condition type, formatted with the condition value.
		/// </summary>
		public static string getOpenConditonShortStr(int sysId)
		{
			OpenSysConfigData config = getOpenSysConfig(sysId);
			if (config == null)
			{
				return string.Empty;
			}
			if (!string.IsNullOrEmpty(config.getOpenDesc()))
			{
				return LanguageConfig.instance.getStringFormatValue(config.getOpenDesc(), config.getValue());
			}
			return getConditionStr(config.getCondition(), config.getValue());
		}

		/// <summary>
		/// System name followed by its open condition; color marks it as not open (red).
		/// </summary>
		public static string getOpenConditonStr(int sysId, bool color = false)
		{
			OpenSysConfigData config = getOpenSysConfig(sysId);
			if (config == null)
			{
				return string.Empty;
			}
			string openText = StringUtils.combine(config.getSysName(), getOpenConditonShortStr(sysId));
			return color ? ConfigDataUtility.getColorText(openText, COLOR_NOT_OPEN) : openText;
		}

		public static string getOpenConditonStrWithoutColor(int sysId)
		{
			return getOpenConditonStr(sysId, false);
		}

		public static string getOpenStrWithoutSystemName(int sysId, bool color = false)
		{
			string conditionText = getOpenConditonShortStr(sysId);
			return color && conditionText.Length > 0 ? ConfigDataUtility.getColorText(conditionText, COLOR_NOT_OPEN) : conditionText;
		}

		/// <summary>
		/// The open condition of a replacement skill (condition type and value from its row).
		/// </summary>
		public static string getReplaceSkillOpenStr(int replaceSkillId)
		{
			ReplaceSkillConfigData config = getInstance().getData(137, replaceSkillId) as ReplaceSkillConfigData;
			if (config == null || config.getOpenCondition() == null)
			{
				return string.Empty;
			}
			return getConditionStr(config.getOpenCondition().m_key, config.getOpenCondition().m_value);
		}

		// ---------------------------------------------------------------- copy pass conditions

		/// <summary>
		/// Text of a copy's pass (star) condition: the condition's language row formatted with
		/// its value.
		/// </summary>
		public static string getPassStrBy(int key, int value)
		{
			return lan(LAN_PASS_CONDITION_BASE + key, value);
		}

		/// <summary>
		/// Text of one pass condition of a copy, with the value the copy sets for it.
		/// </summary>
		public static string getPassStrValueBy(int key, CopyConfigData copy)
		{
			int value = 0;
			if (copy != null && copy.getPassConditionList() != null)
			{
				foreach (KeyValueVO kv in copy.getPassConditionList())
				{
					if (kv.m_key == key)
					{
						value = kv.m_value;
						break;
					}
				}
			}
			return getPassStrBy(key, value);
		}

		public const int LAN_PASS_CONDITION_BASE = 9600;    // + pass condition key, formatted with the value
	}
}
