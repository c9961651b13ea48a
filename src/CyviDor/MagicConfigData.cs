/*
 * Holds one magic skill definition read from an XML element and decodes its packed string
 * attributes. initData parses ids and flags with int.Parse, then splits the effect list, trigger
 * list, UI trigger list and use type on '|'. Effects become MagicEffectData objects by position.
 * The trigger getters pick entries by fixed index: triggers 0, 1 and 2 are container, start and
 * end, and UI triggers 0 and 1 are start and end. Missing entries come back as an empty string, 0
 * or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class MagicConfigData : BaseXmlConfigData
	{
		#region 特效位置类型
		public const int EFFECT_LOC_BODY = 1;
		public const int EFFECT_LOC_HEAD = 2;
		public const int EFFECT_LOC_FOOT = 3;
		public const int EFFECT_LOC_TARGET_BODY = 4;
		public const int EFFECT_LOC_TARGET_HEAD = 5;
		public const int EFFECT_LOC_TARGET_FOOT = 6;
		public const int EFFECT_LOC_SCREEN_CENTER = 7;
		public const int EFFECT_LOC_SCREEN_TOP = 8;
		public const int EFFECT_LOC_SCREEN_BOTTOM = 9;
		#endregion
		
		#region 使用类型
		public const int USE_TYPE_COMMON = 0;
		public const int USE_TYPE_MAGIC_TIME = 1;
		#endregion

		#region 技能的CD类型
		public static int mg_chuansong		= 1; // 传送
		public static int mg_unlock			= 2; // 开锁
		public static int mg_heartTalk		= 3; // 心灵感知
		public static int mg_talk			= 4; // 说服
		public static int mg_findpath		= 5; // 寻路
		public static int mg_fly			= 6; // 飞行
		public static int mg_piece			= 7; // 拼图
		public static int mg_cure			= 8; // 治疗
		public static int mg_treasure_hunt	= 9; // 寻宝
		public static int mg_use_line		= 10; // 破阵
		public static int mg_frozen			= 11; // 冰冻
		public static int mg_dissolve		= 12; // 消融
		public static int mg_buycoin		= 13;
		public static int mg_strong_buycoin = 14;
		public static int mg_buff_exp		= 15;
		public static int mg_buff_coin		= 16;
		public static int mg_cure_normal	= 17; // 普通治疗
		public static int mg_zai_pei		= 18; // 灾沛
		public static int mg_time_back      = 19; // 时光倒流
		public static int mg_chook          = 20; // 偷窃
		public static int mg_juxing         = 21; // 举重
		public static int mg_zhongli        = 22; // 重力运动
		public static int mg_yumao          = 23; // 羽毛
		#endregion

		#region 技能图标前缀
		public const string SMALL_ICON_TITLE = "magic_";
		public const string BIG_ICON_TITLE = "bigmagic_";
		public const string SMALL_ICON_WHY = "magic_why";
		public const string BIG_ICON_WHY = "bigmagic_why";
		#endregion

		#region 技能类型
		public const int TYPE_FUN = 1;
		public const int TYPE_BATTLE = 2;
		#endregion
		
		public MagicConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			// initData sets m_id itself and does not call base.initData. Each int.Parse here
			// throws if its attribute is missing or not an integer.
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			
			this.m_icon = int.Parse(xmlObj.Attribute("icon"));
			this.m_funtype = int.Parse(xmlObj.Attribute("fun_type"));
			this.m_path = int.Parse(xmlObj.Attribute("path"));
			this.m_systemID = int.Parse(xmlObj.Attribute("sys_id"));
			this.m_buffID = int.Parse(xmlObj.Attribute("buff_id"));
			this.m_name = xmlObj.Attribute("magic_name");
			// Calling ToString on the attribute makes desc required: a missing desc throws before
			// the remaining attributes are read.
			this.m_desc = xmlObj.Attribute("desc").ToString();
			// Effects are parsed before the flags below, so a malformed effect number throws
			// before any flag is set.
			this.parseEffectData(xmlObj.Attribute("effect_name"));
			
			string triggerStr = xmlObj.Attribute("trigger");

			this.m_bCanUseInCopy = int.Parse(xmlObj.Attribute("can_useincopy")) == 1;
			this.m_bCanUseInIsland = int.Parse(xmlObj.Attribute("can_useinisland")) == 1;
			this.m_bDirectUse = int.Parse(xmlObj.Attribute("direct_use")) == 1;
			this.m_bShowInList = int.Parse(xmlObj.Attribute("is_show_list")) == 1;

			// Any positive judge_locate enables the flag; 0 and negative values leave it false.
			int value = int.Parse(xmlObj.Attribute("judge_locate"));
			if (value > 0)
			{
				m_judge = true;
			}
			else
			{
				m_judge = false;
			}

			// Triggers stay null when the attribute is empty, and the trigger getters treat null
			// like an empty list.
			if (!string.IsNullOrEmpty(triggerStr))
			{
				this.m_triggers= triggerStr.Split(new char[] { '|' });
			}
			triggerStr = xmlObj.Attribute("uitrigger");
			if(!string.IsNullOrEmpty(triggerStr))
			{
				this.m_uiTriggers = triggerStr.Split(new char[] { '|' });
			}

			// Use type is "type" or "type|param". For example, "2|30" gives type 2 and param 30,
			// while "1" gives type 1 and leaves the param at 0. Everything after the first '|' is
			// passed whole to IntUtils.parse.
			string iUseTypeStr = ConfigDataUtility.getXmlAttribute(xmlObj, "use_type");
			if(!string.IsNullOrEmpty(iUseTypeStr))
			{
				int index = iUseTypeStr.IndexOf('|');
				if(index == -1)
				{
					m_useType = IntUtils.parse(iUseTypeStr);
				}
				else
				{
					
					m_useType = IntUtils.parse(iUseTypeStr.Substring(0, index));
					iUseTypeStr = iUseTypeStr.Substring(index+1);
					m_useParam = IntUtils.parse(iUseTypeStr);
				}
			}
		}
		
		public bool canUseInCopy()
		{
			return this.m_bCanUseInCopy;
		}

		public bool isDirectUse()
		{
			return this.m_bDirectUse;
		}

		public bool isShowInList()
		{
			return this.m_bShowInList;
		}
		public bool canUseInIsland()
		{
			return this.m_bCanUseInIsland;
		}
		public bool judgeMagicCanUseWithoutSpecify()
		{
			return this.m_judge;
		}
		
		public int getIcon()
		{
			return this.m_icon;
		}
		
		public int getPath()
		{
			return this.m_path;
		}

		public int getFunType()
		{
			return this.m_funtype;
		}
		
		public int getSystemID()
		{
			return this.m_systemID;
		}

		public int getBuffID()
		{
			return this.m_buffID;
		}

		public string getName()
		{
			return this.m_name;
		}
		
		public string getDesc()
		{
			return this.m_desc;
		}

		public int getUseType()
		{
			return this.m_useType;
		}

		public int getUseParam()
		{
			return this.m_useParam;
		}

		/// <summary>
		/// Start and end effects are positions 0 and 1 of the parsed effect list; a skill with one
		/// effect has no end effect and gets null.
		/// </summary>
		public MagicEffectData getStartEffectData()
		{
			return this.getEffectData(0);
		}
		
		public MagicEffectData getEndEffectData()
		{
			return this.getEffectData(1);
		}
		
		/// <summary>
		/// Returns null for any index outside the list, which is every index when effect_name was
		/// empty.
		/// </summary>
		public MagicEffectData getEffectData(int index)
		{
			if(index >= 0 && index < this.m_effects.Count)
			{
				return this.m_effects[index];
			}
			return null;
		}
		
		/// <summary>
		/// For trigger "box|begin|finish", this returns "box", getStartTrigger returns "begin" and
		/// getEndTrigger returns "finish". With only "box", the other two return an empty string.
		/// </summary>
		public string getTriggerContainer()
		{
			if( m_triggers !=null && m_triggers.Length > 0)
			{
				return this.m_triggers[0];
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns 0 both when the first UI trigger is absent and when it is not an integer, so a
		/// result of 0 does not tell these cases apart from a real 0.
		/// </summary>
		public int getStartUITrigger()
		{
			if(m_uiTriggers != null && m_uiTriggers.Length > 0)
			{
				int res = 0;
				if(int.TryParse(m_uiTriggers[0],out res))
				{
					return res;
				}
			}
			return 0;
		}
		/// <summary>
		/// Same as getStartUITrigger but reads the second '|' entry.
		/// </summary>
		public int getEndUITrigger()
		{
			if(m_uiTriggers != null && m_uiTriggers.Length > 1)
			{
				int res = 0;
				if(int.TryParse(m_uiTriggers[1],out res))
				{
					return res;
				}
			}
			return 0;
		}
		
		public string getStartTrigger()
		{
			if( m_triggers !=null && m_triggers.Length > 1)
			{
				return this.m_triggers[1];
			}
			return string.Empty;
		}
		
		public string getEndTrigger()
		{
			if( m_triggers !=null && m_triggers.Length > 2)
			{
				return this.m_triggers[2];
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Builds m_effects once: if the list already exists the call returns at once, so a second
		/// initData keeps the first effects. Each '|' segment is a comma list
		/// name,time,locFrom,locTo,moveTime,faceCamera with trailing parts optional. For example,
		/// "fx_hit,1.5,1,4" gives name fx_hit, time 1.5, locFrom 1, locTo 4, move time 0 and no
		/// camera facing. Empty segments are skipped, so "a||b" yields two effects.
		/// </summary>
		protected void parseEffectData(string value)
		{
			if(this.m_effects != null)
			{
				return ;
			}
			
			this.m_effects = new List<MagicEffectData> ();
			
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			
			string[] strEffect = value.Split(new char[]{'|'});
			if( strEffect != null && strEffect.Length > 0 )
			{
				string string_effect = string.Empty;
				int length = strEffect.Length;
				string[] strPars = null;
				MagicEffectData magicEffectData = null;
				for( int i = 0 ; i < length; ++ i)
				{
					string_effect = strEffect[i];
					if(string.IsNullOrEmpty(string_effect))
					{
						continue;
					}
					strPars = string_effect.Split(new char[]{','});
					if(strPars == null || strPars.Length <= 0)
					{
						continue ;
					}
					
					magicEffectData = new MagicEffectData();
					magicEffectData.effectName = strPars[0];
					
					if(strPars.Length > 1)
					{
						// float.Parse and int.Parse throw on malformed numbers, and float.Parse
						// follows the current culture's decimal separator.
						magicEffectData.effectTime =  float.Parse(strPars[1]); 
					}
					if(strPars.Length > 2)
					{
						magicEffectData.effectLocFrom = int.Parse( strPars[2]);
					}
					if(strPars.Length > 3)
					{
						magicEffectData.effectLocTo = int.Parse( strPars[3]);
					}
					if(strPars.Length > 4)
					{
						magicEffectData.effectMoveTime = float.Parse( strPars[4]);
					}
					if(strPars.Length > 5)
					{
						// Only 1 turns camera facing on; any other integer leaves it false.
						magicEffectData.effectFaceCamera = int.Parse(strPars[5]) == 1;
					}

					m_effects.Add(magicEffectData);
				}
			}
		}
		
		/// <summary>
		/// One visual effect of a skill, filled field by field from one comma-separated segment;
		/// fields absent from the segment keep these defaults.
		/// </summary>
		public class MagicEffectData
		{
			public MagicEffectData(){}

			public string effectName = string.Empty;
			public float effectTime = 0;
			public int effectLocFrom;
			public int effectLocTo;
			public float effectMoveTime = 0;
			public bool effectFaceCamera = false;
		}
		
		private int m_funtype;
		private int m_path;
		private int m_icon;
		private string m_name;
		private string m_desc;
		private int m_systemID;
		private int m_buffID;

		string[] m_effectNames;
		/// <summary>
		/// Null until parseEffectData runs; after that it is never null, though it may be empty.
		/// </summary>
		List<MagicEffectData> m_effects;
		string[] m_triggers;
		string[] m_uiTriggers;

		bool m_judge;
		int m_useType;
		int m_useParam;
		bool m_bCanUseInCopy;
		bool m_bCanUseInIsland;
		bool m_bDirectUse;  // 是否一回车立即释放 
		bool m_bShowInList;
	}
}
