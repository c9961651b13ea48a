/*
 * Turns one skill's XML element into per-frame lookup tables and scalar settings, and exposes them
 * through small query methods used while the skill plays. initData reads the attributes in a fixed
 * order: frame_setting must come first, because damage_value and effect_time later look up the
 * AttackFrameData entries it creates, and beEffect must be parsed before m_lBeEffects is built
 * from its values. Most per-frame lists are filled by repeating the previous entry up to a
 * configured frame, so that a list index equals a frame number. Readers clamp out-of-range frames
 * to a fallback entry. Two static dictionaries are shared by every instance and are emptied only
 * by clear().
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class SkillInfoConfigData : BaseXmlConfigData
	{
		/// <summary>
		/// Maps each release skill ID listed in keep_release_skill to the ID of the charging skill
		/// that lists it. An ID already present is skipped, so the first skill parsed keeps the
		/// entry.
		/// </summary>
		public static Dictionary<int, int> sKeepSkillDict = new Dictionary<int, int>();
		/// <summary>
		/// Maps a summon ID to getId() of the first skill whose frame_setting referenced it. Filled
		/// by addSummonID, and later skills with the same summon do not overwrite it.
		/// </summary>
		public static Dictionary<int, int> sSummonSkillDict = new Dictionary<int, int>();
		
		/// <summary>
		/// Both static maps only gain keys that are absent, so without this call a reload would
		/// keep the owners recorded by the previous load.
		/// </summary>
		public static void clear()
		{
			sKeepSkillDict.Clear();
			sSummonSkillDict.Clear();
		}
		
		protected SkillInfoConfigData m_startSkillInfoConfigData = null;
		/// <summary>
		/// The getter recurses through the stored link, so it returns the last object in the chain.
		/// For example, with A to B to C and C unset, A returns C, and C itself returns null.
		/// </summary>
		public SkillInfoConfigData startSkillInfoConfigData
		{
			get 
			{
				if(m_startSkillInfoConfigData != null
				&& m_startSkillInfoConfigData.startSkillInfoConfigData != null)
				{
					return m_startSkillInfoConfigData.startSkillInfoConfigData;
				}
				return m_startSkillInfoConfigData;
			}
			set 
			{
				m_startSkillInfoConfigData = value;
			}
		}

		//可以运动
		public bool m_canMoveFront = false;
		public bool m_canMoveBack = false;
		public bool m_canMoveUpDown = false;
		/// <summary>
		/// Set from the second can_move section, scaled by 0.01. It is reset to zero when can_move
		/// has only one section and left untouched when can_move is absent.
		/// </summary>
		public Vector2 m_canMoveSpeed = new Vector2();
		
		// 在被攻击的时候会 滑动多少速度
		protected void parseBeAttackSpeed(string info,
			ref List<Vector2> beAttackList, ref List<Vector2> beAttackInFlyList,
			ref List<Vector2> beAttackInDownList)
		{
			// Parses one section, written as "frame:v0,v1,v2" or just "v0,v1,v2", into the ground,
			// fly and down lists. Each value is a point divided by 100.
			List<string> pvList = new List<string>();
			ConfigDataUtility.splitLite(info, ':', ref pvList);
			string szValues = string.Empty;
			int nFrame = 0;
			// With a colon, the first part is the frame at which these values start. Without one,
			// nFrame stays 0, no padding happens and the values are simply appended at the current
			// end.
			if(pvList.Count > 1) // 锁定帧
			{
				nFrame = int.Parse(pvList[0]);
				szValues = pvList[1];
			}
			else if(pvList.Count > 0) // 不锁定帧
			{
				szValues = pvList[0];
			}
			
			List<string> spList = new List<string>();
			ConfigDataUtility.splitLite(szValues, ',', ref spList);
			Vector2 _beAttackSpeed = new Vector2();
			Vector2 _beAttackInFlySpeed = new Vector2();
			Vector2 _beAttackInDownSpeed = new Vector2();
			if(spList.Count > 0)
			{
				ConfigDataUtility.parsePoint(spList[0], ref _beAttackSpeed);
				_beAttackSpeed = _beAttackSpeed * 0.01f;
			}
			if(spList.Count > 1)
			{
				ConfigDataUtility.parsePoint(spList[1], ref _beAttackInFlySpeed);
				_beAttackInFlySpeed = _beAttackInFlySpeed * 0.01f;
				
				// A missing third value makes the down speed copy the ground speed.
				if(spList.Count > 2)
				{
					ConfigDataUtility.parsePoint(spList[2], ref _beAttackInDownSpeed);
					_beAttackInDownSpeed = _beAttackInDownSpeed * 0.01f;
				}
				else
				{
					_beAttackInDownSpeed.x = _beAttackSpeed.x;
					_beAttackInDownSpeed.y = _beAttackSpeed.y;
				}
			}
			else
			{
				// With only one value, the fly and down speeds both copy the ground speed. For
				// example, "200|0" yields (2,0) in all three lists.
				_beAttackInFlySpeed.x = _beAttackSpeed.x;
				_beAttackInFlySpeed.y = _beAttackSpeed.y;
				_beAttackInDownSpeed.x = _beAttackSpeed.x;
				_beAttackInDownSpeed.y = _beAttackSpeed.y;
			}
			
			// Pads each list by repeating its last entry until it holds nFrame entries, so the new
			// values land at index nFrame. For example, with 1 entry and nFrame 3, indices 1 and 2
			// copy index 0 and the new value goes to index 3. The first section must have no frame
			// or frame 0, because padding reads index i-1. A frame at or below the current count
			// adds no padding and just appends.
			for (int i = beAttackList.Count; i <= nFrame - 1; i++)
			{
				beAttackList.Add(beAttackList[i - 1]);
				beAttackInFlyList.Add(beAttackInFlyList[i - 1]);
				beAttackInDownList.Add(beAttackInDownList[i - 1]);
			}
			// 当前技能的 滑动速度
			beAttackList.Add(_beAttackSpeed);
			beAttackInFlyList.Add(_beAttackInFlySpeed);
			beAttackInDownList.Add(_beAttackInDownSpeed);
		}
		//被击速度
		public List<Vector2> m_beAttackSpeedList = new List<Vector2>();
		public List<Vector2> m_beAttackSpeedInFlyList = new List<Vector2>();
		public List<Vector2> m_beAttackSpeedInDownList = new List<Vector2>();
		/// <summary>
		/// Filled from bafly_speed through parseBeAttackSpeed, in the same frame-indexed way as the
		/// lists above.
		/// </summary>
		public List<Vector2> m_beAttackFlySpeedList = new List<Vector2>();
		public List<Vector2> m_beAttackFlySpeedInFlyList = new List<Vector2>();
		public List<Vector2> m_beAttackFlySpeedInDownList = new List<Vector2>();
		/// <summary>
		/// Filled from bafall_speed through parseBeAttackSpeed.
		/// </summary>
		public List<Vector2> m_beAttackFallSpeedList = new List<Vector2>();
		public List<Vector2> m_beAttackFallSpeedInFlyList = new List<Vector2>();
		public List<Vector2> m_beAttackFallSpeedInDownList = new List<Vector2>();
		/// <summary>
		/// Read from babounce_speed and divided by 100.
		/// </summary>
		public Vector3 m_beAttackBounceSpeed = new Vector3();

		//被打之后行为
		public Dictionary<int, int> m_beattackBehaviorDict = new Dictionary<int, int>();
		public Dictionary<int, int> m_beattackBackBehaviorDict = new Dictionary<int, int>();
		public Dictionary<int, int> m_beattackInSkyBehaviorDict = new Dictionary<int, int>();
		public Dictionary<int, int> m_beattackInSkyBackBehaviorDict = new Dictionary<int, int>();
		public Dictionary<int, int> m_beattackFlyBehaviorDict = new Dictionary<int, int>();
		public Dictionary<int, int> m_beattackFlyBackBehaviorDict = new Dictionary<int, int>();
		public Dictionary<int, int> m_beattackFallBehaviorDict = new Dictionary<int, int>();
		public Dictionary<int, int> m_beattackFallBackBehaviorDict = new Dictionary<int, int>();
		//被打之后特效ID
		protected Dictionary<int, int> m_dicBeattackEffect = new Dictionary<int, int>();
		//被打之后行为-们
		public Dictionary<int, AttackFrameData> m_frameStateDict = new Dictionary<int, AttackFrameData>();
		/// <summary>
		/// Holds the frames that have a frame_setting entry, one per distinct frame, kept
		/// ascending. isFirstAttackFrame compares against its first element.
		/// </summary>
		public List<int> m_lnFrams = new List<int>();
		//移动速度
		public List<Vector3> m_moveSpeedList = new List<Vector3>();
		/// <summary>
		/// Holds the frames at which each move_speed section starts, in config order.
		/// m_settedTurnFaceList receives the same frames.
		/// </summary>
		public List<int> m_settedMoveSpeedList = new List<int>();
		//偏移
		public List<Vector3> m_offsetPositionList = new List<Vector3>();
		public List<int> m_settedOffsetPositionList = new List<int>();
		//空中滑翔
		public List<bool> m_isFlyingList = new List<bool>();
		/// <summary>
		/// Holds the start frames of is_flying entries, with 0 inserted first when the first entry
		/// starts later.
		/// </summary>
		public List<int> m_settedFlyingList = new List<int>();
		//空中缓停
		public List<bool> m_inSkyList = new List<bool>();
		//翻身
		public List<bool> m_turnFaceList = new List<bool>();
		public List<int> m_settedTurnFaceList = new List<int>();
		//伤害帧
		public Dictionary<int, float> m_hitPercentDict = new Dictionary<int, float>();
		/// <summary>
		/// Stores frame to damage from damage_value. Add throws if a frame repeats.
		/// </summary>
		public Dictionary<int, int> m_damageValueDict = new Dictionary<int, int>();
		
		public int m_windFrame = -1;
		public float m_nWindLevel;
		public int m_windTime;
		
		//技能动作
		public int m_actionID = 0;
		public int m_actionWalkID = 0;
		public int m_actionIdleID = 0;
		//cd时间
		public int m_nCdTime;
		//消耗点
		public int m_nMpCost;
		//跑步动作速度
		public float m_runMultiply = 0f;
		//跑步动作速度
		public float m_walkMultiply = 0f;
		//技能攻击范围
		public AttackArea nAttackArea;
		//技能投射类型
		public const int MISSILE_TYPE_SKILL = 0;
		public const int MISSILE_TYPE_UNIQUE = 1;
		public const int MISSILE_TYPE_COMMON = 2;
		/// <summary>
		/// In initData a be-attack type of -100 or below is negated and registered as a summon ID,
		/// which matches this threshold in magnitude.
		/// </summary>
		public const int SKILL_INFO_BASE_SKILL_ID = 100;  // 小于该值的受击类型不是子弹id
		public int m_nMissileType;
		//技能伤害系数
		public float m_skillFactor;
		//浮空你停留时间：取得责任人身上的时间，然后最后特效播放此时间
		public float m_skyKeepTime;
		//是不是大技能
		public bool m_bBigSkill = false;

		//重力设置
		public float m_gravity = 0f;
		//收集距离
		protected Vector2 m_gatherSpeed = new Vector2();//: "获取距离",
		/// <summary>
		/// The radius is parsed as a Vector2 from the second gather_setting section, and the Z
		/// overshoot comes from the third through float.Parse. Both are left as they were when
		/// their section is absent.
		/// </summary>
		protected Vector2 m_gatherRadius = new Vector2();//: "|范围/100", 
		protected float m_gatherBeyondZ = 0f;//: "纵向超出值",
		//扩散距离
		protected Vector2 m_spreadSpeed = new Vector2();//: "获取距离",
		protected Vector2 m_spreadRadius = new Vector2();//: "|范围/100", 
		protected float m_spreadBeyondZ = 0f;//: "纵向超出值",
		
		//下一个技能
		public int m_nextSkill = 0;
		//连击Index
		public int m_nRepeat = 0;
		
		//连招重复的
		public int m_nAutoRepeat = 0;
		
		//攻击预警范围
		public int m_attack_warning = 0;
		
		//预警时长
		public float m_warning_time = 0.0f;
		
		//不可攻击概率
		public int m_no_attack_rate = 0;
		
		//收集小怪持续时间
		protected float m_stayTime;
		//是目标锁定（横向）
		protected bool m_aimTarget;
		
		//攻击预警贴图
		protected bool m_hasAttackHint;
		/// <summary>
		/// The attack hint fields come from the comma-separated attack_hint attribute, in order:
		/// resource, scale x, y and z, follow flag, ground flag, and lifetime in milliseconds.
		/// </summary>
		protected int m_attackHintRes;
		protected Vector3 m_attackHintScale = Vector3.zero;
		protected bool m_attackHintFollow;
		protected bool m_attackHintGround;
		protected int m_attackHintLeftTime;
		
		//伤害不受角色纵向影响
		protected bool m_ignoreRoleHit;
		
		//技能特效们（包括飘顶，或是在mesh上挂的，与指定好的持有者无关的）
		protected List<int> m_lEffects = new List<int>();
		/// <summary>
		/// Built in initData from the beEffect dictionary values followed by append_beeffects, so
		/// it may contain duplicates.
		/// </summary>
		protected List<int> m_lBeEffects;
		protected List<int> m_lAudios = new List<int>();
		
		//蓄力Key
		public int m_keepFullReleaseSkillID;
		/// <summary>
		/// The charge fields below are only read when keep_time is positive. Otherwise they keep
		/// their defaults.
		/// </summary>
		public int m_keepLeakReleaseSkillID;
	    public int m_keepFullEffectID;
		public int m_keepLeakEffectID;
	    public string m_keepEffectHoldName;
	    public float m_keepSkillTime;
		
		//忽略重力
		protected bool m_ignoreGravity;
		
		//需不需要行为结束时技能结束的标志
		protected bool m_endOnBehaviorEnd = false;
		
		//是否需要跟随对象
		protected bool m_needFollowTarget = false;
		
		//追踪敌人Z位置Speed
		protected float m_fTrackZSpeed;

		//召唤技能物体们
		protected List<int> m_summons = null;

		/// <summary>
		/// All parsing lives in initData; this constructor only passes the element to the base
		/// class.
		/// </summary>
		public SkillInfoConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}

		public float trackZSpeed
		{
			get {return m_fTrackZSpeed;}
		}

		/// <summary>
		/// The section argument is not used. A frame without a hit_percent entry yields 0.
		/// </summary>
		public float getHitPercent(int frameIndex, int section = 0)
		{
			if(m_hitPercentDict.ContainsKey(frameIndex))
			{
				return m_hitPercentDict[frameIndex];
			}
			return 0f;
		}

		/// <summary>
		/// The section argument is ignored here too. A frame missing from damage_value yields 0.
		/// </summary>
		public int getDamageValue(int frameIndex, int section = 0)
		{
			if(m_damageValueDict.ContainsKey(frameIndex))
			{
				return m_damageValueDict[frameIndex];
			}
			return 0;
		}

		//paser出伤害帧
		protected void parseHitPercent(List<string> vs, ref Dictionary<int, float> hitPercentDict)
		{
			// Each entry is "frame|percent" and is stored as percent/100. For example, "12|50"
			// stores 0.5 at frame 12. Entries with only one number are skipped.
			List<int> utils = new List<int>();
			string s = string.Empty;
			for (int i = 0, endi = vs.Count; i < endi; i++)
			{
				s = vs[i];
				utils.Clear();
				ConfigDataUtility.splitIntLite(s, '|', ref utils);
				if(utils.Count > 0)
				{
					int id = utils[0];
					if(utils.Count > 1)
					{
						//for debug
						if(DebugInfo.DEBUG)
						{
							if(hitPercentDict.ContainsKey(id))
							{
								DebugInfo.LogError(string.Format("小王看一下,技能:{0}伤害帧重复了,frame:{1}", getSkillID(), id));
							}
						}
						// A repeated frame makes Dictionary.Add throw. The debug log above is
						// written first, but only when DebugInfo.DEBUG is set.
						hitPercentDict.Add(id, utils[1] * 0.01f);
					}
				}
			}
		}

		//解析属性（当前类型属性）
		public override void initData(SecurityElement xmlObj)
		{
			//战斗相关======
			m_nCdTime = ConfigDataUtility.getIntXmlAttribute(xmlObj, "cdTime");
			// The cost and cooldown are stored as raw integers with no unit conversion.
			m_nMpCost = ConfigDataUtility.getIntXmlAttribute(xmlObj, "mpCost");
			//技能乘数========
			m_runMultiply = ConfigDataUtility.getIntXmlAttribute(xmlObj, "run_multiply") * 0.01f;
			m_walkMultiply = ConfigDataUtility.getIntXmlAttribute(xmlObj, "walk_multiply") * 0.01f;
			//投射行为行为
			m_nMissileType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "missile_type");
			//技能伤害系数
			m_skillFactor = ConfigDataUtility.getIntXmlAttribute(xmlObj, "skill_factor") * 0.01f;
			
			// Gravity is read as a float and not scaled, unlike track just below, which is divided
			// by 100.
			m_gravity = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "gravity");	//Gravity

			m_fTrackZSpeed = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "track") * 0.01f;

			// frame_setting is a '*'-separated list. Each entry is
			// "frame:beAttackType:attackPause:beAttackPause:buffID", and trailing fields are
			// optional. Pauses are milliseconds converted to seconds, so "5:2:100" gives frame 5,
			// type 2 and an attack pause of 0.1s.
			string szFrame = xmlObj.Attribute("frame_setting");//帧
			int nTotal = 0;
			List<string> splits = new List<string>();
			List<int> subValues = new List<int>();
			ConfigDataUtility.split(szFrame, '*', ref splits);//读取带*数组
			AttackFrameData lastAttackFrameData = null;
			string s = string.Empty;
			int endi = splits.Count;
			for (int i = 0; i < endi; i++) 
			{
				s = splits[i];
				subValues.Clear();
				ConfigDataUtility.splitIntLite(s, ':', ref subValues);//读取冒号数组
				AttackFrameData attackFrameData = new AttackFrameData();
				// Entries with fewer than two numbers set no fields and keep the new object's
				// defaults.
				if ( subValues.Count > 4) 
				{
					attackFrameData.nAttackFrame = subValues[0];
					attackFrameData.nBeAttackType = subValues[1];
					attackFrameData.nAttackPauseTime = subValues[2] * 0.001f;
					attackFrameData.nBeAttackPauseTime = subValues[3] * 0.001f;
					attackFrameData.nAttackBuffID = subValues[4];
				} 
				else if (subValues.Count > 3)
				{
					attackFrameData.nAttackFrame = subValues[0];
					attackFrameData.nBeAttackType = subValues[1];
					attackFrameData.nAttackPauseTime = subValues[2] * 0.001f;
					attackFrameData.nBeAttackPauseTime = subValues[3] * 0.001f;
				} 
				else if (subValues.Count > 2) 
				{
					attackFrameData.nAttackFrame = subValues[0];
					attackFrameData.nBeAttackType = subValues[1];
					attackFrameData.nAttackPauseTime = subValues[2] * 0.001f;
				} 
				else if(subValues.Count > 1)
				{
					attackFrameData.nAttackFrame = subValues[0];
					attackFrameData.nBeAttackType = subValues[1];
				}
				// The effect pause starts equal to the attack pause. effect_time may override it
				// later.
				attackFrameData.nAttackEffectPauseTime = attackFrameData.nAttackPauseTime;
				// Remembers the last entry in string order with a nonzero pause, not necessarily
				// the highest frame. It is flagged bLastAttackPause after the loop.
				if(attackFrameData.nAttackPauseTime != 0f)
				{
					lastAttackFrameData = attackFrameData;
				}
				// When a frame repeats, the first entry stays in the dictionary and later ones are
				// not added.
				if(!m_frameStateDict.ContainsKey(attackFrameData.nAttackFrame))
				{
					m_frameStateDict.Add(attackFrameData.nAttackFrame, attackFrameData);
					m_lnFrams.Add(attackFrameData.nAttackFrame);
					if(attackFrameData.nBeAttackType < -99)
					{
						addSummonID(-attackFrameData.nBeAttackType);
					}
				}
				// Sorting inside the loop keeps m_lnFrams ascending even when the config lists
				// frames out of order.
				m_lnFrams.Sort();
				nTotal++;
			}
			if(lastAttackFrameData != null)
			{
				lastAttackFrameData.bLastAttackPause = true;
			}
			
			// 伤害帧百分比
			splits.Clear();
			// This must run before any reads of getHitPercent. Entry format and duplicate handling
			// are in parseHitPercent.
			ConfigDataUtility.split(ConfigDataUtility.getXmlAttribute(xmlObj, "hit_percent"),'*',ref splits);
			parseHitPercent(splits, ref m_hitPercentDict);

			// 攻击区域
			splits.Clear();
			// attack_distance is "z|y|x,z|y|x", giving the center and then the size, each divided
			// by 100. For example, "100|0|50" sets center z=1, y=0, x=0.5. At least two comma
			// parts are needed, and each part needs three numbers or it is ignored.
			ConfigDataUtility.splitLite(ConfigDataUtility.getXmlAttribute(xmlObj, "attack_distance"), ',', ref splits);
			if(splits.Count >= 2)
			{
				subValues.Clear();
				ConfigDataUtility.splitIntLite(splits[0], '|', ref subValues);
				if(subValues.Count >= 3)//不知道看不看得懂以下仅仅为猜测
				{
					nAttackArea.center_pos.z = subValues[0] / 100.0f;	//z是翻转【翻转所以值要改变】
					nAttackArea.center_pos.y = subValues[1] / 100.0f;	//y是左右【左右所以值要改变】
					nAttackArea.center_pos.x = subValues[2] / 100.0f;	//x是上下 【上下父类基础】
				}
				
				subValues.Clear();
				ConfigDataUtility.splitIntLite(splits[1], '|', ref subValues);
				if(subValues.Count >= 3)
				{
					nAttackArea.area_size.z = subValues[0] / 100.0f;
					nAttackArea.area_size.y = subValues[1] / 100.0f;
					nAttackArea.area_size.x = subValues[2] / 100.0f;
				}
			}
			
			// 创伤值
			splits.Clear();
			// Each "frame|value" entry is copied onto the matching AttackFrameData if
			// frame_setting had that frame, and is always added to m_damageValueDict, where a
			// repeated frame throws.
			ConfigDataUtility.split(ConfigDataUtility.getXmlAttribute(xmlObj, "damage_value"), '*', ref splits);
			endi = splits.Count;
			int nFrame;
			AttackFrameData afd;
			for (int i = 0; i < endi; i++) 
			{
				s = splits[i];
				subValues.Clear();
				ConfigDataUtility.splitIntLite(s, '|', ref subValues);//读取|数组
				if ( subValues.Count > 1) 
				{
					nFrame = subValues[0];
					afd = getAttackFrame(nFrame);
					if(afd != null)
					{
						afd.damageValue = subValues[1];
					}
					m_damageValueDict.Add(nFrame, subValues[1]);
				}
			}
			// 飞
			splits.Clear();
			// Entries are "frame|flag" or just "flag", which means frame 0. Any nonzero flag means
			// true.
			ConfigDataUtility.parseMultiValue(ConfigDataUtility.getXmlAttribute(xmlObj, "is_flying"), ref splits);
			int nCount = 0;
			endi = splits.Count;
			for(int i = 0; i < endi; i++)
			{
				s = splits[i];
				subValues.Clear();
				ConfigDataUtility.splitIntLite(s, '|', ref subValues);
				
				// 帧
				int _2 = 0;
				bool _1 = false;
				if(subValues.Count >= 2)
				{
					_2 = subValues[0];
					_1 = subValues[1] == 0? false: true;
				}
				else if(subValues.Count > 0)
				{
					_2 = 0;
					_1 = subValues[0] == 0? false: true;
				}
				// When the first entry starts after frame 0, a false entry for frame 0 is inserted
				// so the padding loop has a previous value. For example, "3|1" gives
				// m_settedFlyingList [0,3] and m_isFlyingList [false,false,false,true].
				if(m_isFlyingList.Count == 0 && _2 > 0)
				{
					m_settedFlyingList.Add(0);
					m_isFlyingList.Add(false);
				}
				m_settedFlyingList.Add(_2);
				for (int j = m_isFlyingList.Count; j <= _2 - 1; j++)
				{
					m_isFlyingList.Add(m_isFlyingList[j - 1]);
				}
				m_isFlyingList.Add(_1 == false? false: true);
				
			}

			// 可以移动
			splits.Clear();
			// The first section is "front,back,updown", where only 1 means true. A missing back or
			// updown copies front, so "1" enables all three. The optional second section is the
			// speed, divided by 100.
			ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "can_move"), ref splits);
			if(splits.Count > 0)
			{
				subValues.Clear();
				ConfigDataUtility.splitIntLite(splits[0], ',', ref subValues);
				if(subValues.Count == 0)
				{
					m_canMoveFront = false;
					m_canMoveBack = false;
					m_canMoveUpDown = false;
				}
				else
				{
					m_canMoveFront = subValues[0] == 1;
					if(subValues.Count > 1)
					{
						m_canMoveBack = subValues[1] == 1;
					}
					else
					{
						m_canMoveBack = m_canMoveFront;
					}
					if(subValues.Count > 2)
					{
						m_canMoveUpDown = subValues[2] == 1;
					}
					else
					{
						m_canMoveUpDown = m_canMoveFront;
					}
				}
				if(splits.Count > 1)
				{
					ConfigDataUtility.parseVector2(splits[1], ref m_canMoveSpeed);
					m_canMoveSpeed.x *= 0.01f;
					m_canMoveSpeed.y *= 0.01f;
				}
				else
				{
					m_canMoveSpeed.x = 0f;
					m_canMoveSpeed.y = 0f;
				}
			}
			
			// 滑动速度  
			splits.Clear();
			// ba_speed, bafly_speed and bafall_speed each hold sections that are appended in order
			// by parseBeAttackSpeed into their own three lists.
			ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "ba_speed"), ref splits);
			endi = splits.Count;
			for(int i = 0; i < endi; i++)
			{
				s = splits[i];
				parseBeAttackSpeed(s, ref m_beAttackSpeedList, ref m_beAttackSpeedInFlyList, ref m_beAttackSpeedInDownList);
			}

			// 飞
			splits.Clear();
			ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "bafly_speed"), ref splits);
			endi = splits.Count;
			for(int i = 0; i < endi; i++)
			{
				s = splits[i];
				parseBeAttackSpeed(s, ref m_beAttackFlySpeedList, ref m_beAttackFlySpeedInFlyList, ref m_beAttackFlySpeedInDownList);
			}
			
			// 滑动速度  
			splits.Clear();
			ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "bafall_speed"), ref splits);
			endi = splits.Count;
			for(int i = 0; i < endi; i++)
			{
				s = splits[i];
				parseBeAttackSpeed(s, ref m_beAttackFallSpeedList, ref m_beAttackFallSpeedInFlyList, ref m_beAttackFallSpeedInDownList);
			}
			
			//parse一个被打之后要滑动多少速度
			ConfigDataUtility.parseVector3(ConfigDataUtility.getXmlAttribute(xmlObj, "babounce_speed"), ref m_beAttackBounceSpeed);
			// The bounce speed is scaled like the other be-attack speeds, so 100 becomes 1.
			m_beAttackBounceSpeed = m_beAttackBounceSpeed * 0.01f;
			
			// 特效时间
			splits.Clear();
			// Each "frame|ms" entry overrides the effect pause in seconds, but only for frames
			// that frame_setting created. Other frames are ignored.
			ConfigDataUtility.split(ConfigDataUtility.getXmlAttribute(xmlObj, "effect_time"), '*', ref splits);
			endi = splits.Count;
			for (int i = 0; i < endi; i++) 
			{
				s = splits[i];
				subValues.Clear();
				ConfigDataUtility.splitIntLite(s, '|', ref subValues);//读取|数组
				if (subValues.Count > 1) 
				{
					AttackFrameData value;
					if(m_frameStateDict.TryGetValue(subValues[0], out value))
					{
						value.nAttackEffectPauseTime = subValues[1] * 0.001f;
					}
				}
			}
			
			// 帧读取
			parseMoveSpeed(xmlObj);
			// 身体行为（一段带*组合）
			parseFrameBehavior(xmlObj, ref m_dicBeattackEffect, "beEffect");
			
			// The action name is also reused below to look up the "_walk" and "_idle" actions of
			// charging skills.
			string szActionName = ConfigDataUtility.getXmlAttribute(xmlObj, "action_name");
			m_actionID = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(szActionName);

			// The time values here and below are milliseconds converted to seconds.
			m_skyKeepTime = ConfigDataUtility.getIntXmlAttribute(xmlObj, "sky_keep_time") * 0.001f;
			m_bBigSkill = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "big_skill");
			
			m_nRepeat = ConfigDataUtility.getIntXmlAttribute(xmlObj, "repeat");
			m_nAutoRepeat = ConfigDataUtility.getIntXmlAttribute(xmlObj, "auto_repeat");
			m_nextSkill = ConfigDataUtility.getIntXmlAttribute(xmlObj, "next_skill");
			m_attack_warning = ConfigDataUtility.getIntXmlAttribute(xmlObj, "attack_warning");
			m_warning_time = ConfigDataUtility.getIntXmlAttribute(xmlObj, "warning_time") * 0.001f;
			m_no_attack_rate = ConfigDataUtility.getIntXmlAttribute(xmlObj, "no_attack_rate");
			
			splits.Clear();
			// Sections are speed, radius and Z overshoot. The speed resets to zero when absent,
			// while the radius and overshoot keep their previous values. None of them is scaled by
			// 0.01.
			ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "spread_setting"), ref splits);
			if(splits.Count > 0)
			{
				ConfigDataUtility.parseVector2(splits[0], ref m_spreadSpeed);
			}
			else
			{
				m_spreadSpeed = new Vector2();
			}
			if(splits.Count > 1)
			{
				ConfigDataUtility.parseVector2(splits[1], ref m_spreadRadius);
			}
			if(splits.Count > 2)
			{
				m_spreadBeyondZ = float.Parse(splits[2]);
			}
			
			splits.Clear();
			ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "gather_setting"), ref splits);
			if(splits.Count > 0)
			{
				ConfigDataUtility.parseVector2(splits[0], ref m_gatherSpeed);
			}
			else
			{
				m_gatherSpeed = new Vector2();
			}
			if(splits.Count > 1)
			{
				ConfigDataUtility.parseVector2(splits[1], ref m_gatherRadius);
			}
			if(splits.Count > 2)
			{
				m_gatherBeyondZ = float.Parse(splits[2]);
			}
			
			m_stayTime = ConfigDataUtility.getIntXmlAttribute(xmlObj, "stay_time") * 0.001f;
			// Only the value 1 counts as true. getAimTarget also becomes true when a follow type
			// is set.
			m_aimTarget = ConfigDataUtility.getIntXmlAttribute(xmlObj, "aim_target") == 1;
			
			//xxx,0|0|0|1,1,0|-1.0|-1.0|-1.0
			//--------大小|X|Y|Z  不吃凹点偏移 吃偏移
			string szHint = ConfigDataUtility.getXmlAttribute(xmlObj, "attack_hint");
			// The hint string is split on commas and parsed piece by piece with int.Parse and
			// float.Parse, so a non-numeric piece throws. Missing trailing pieces keep their
			// current values.
			m_hasAttackHint = string.IsNullOrEmpty(szHint) == false;
			if(m_hasAttackHint)
			{
				string[] hintSplits = szHint.Split(new char[]{','});
				if(hintSplits != null)
				{
					if(hintSplits.Length > 0)
					{
						m_attackHintRes = int.Parse(hintSplits[0]);
					}
					if(hintSplits.Length > 1)
					{
						m_attackHintScale.x = float.Parse(hintSplits[1]);
					}
					if(hintSplits.Length > 2)
					{
						m_attackHintScale.y = float.Parse(hintSplits[2]);
					}
					if(hintSplits.Length > 3)
					{
						m_attackHintScale.z = float.Parse(hintSplits[3]);
					}
					if(hintSplits.Length > 4)
					{
						m_attackHintFollow = int.Parse(hintSplits[4]) == 1;
					}
					if(hintSplits.Length > 5)
					{
						m_attackHintGround = int.Parse(hintSplits[5]) == 1;
					}
					if(hintSplits.Length > 6)
					{
						m_attackHintLeftTime = int.Parse(hintSplits[6]);
					}
				}
			}
			
			splits.Clear();
			// Effect and audio IDs are parsed with int.Parse and appended in config order.
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("effects"), ref splits);
			endi = splits.Count;
			for(int i = 0; i < endi; i++)
			{
				m_lEffects.Add(int.Parse(splits[i]));
			}

			splits.Clear();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("audios"), ref splits);
			endi = splits.Count;
			for(int i = 0; i < endi; i++)
			{
				m_lAudios.Add(int.Parse(splits[i]));
			}
			
			splits.Clear();
			// Rebuilt on every initData call. The beEffect values come first, in dictionary
			// enumeration order, followed by append_beeffects.
			m_lBeEffects = new List<int>();
			foreach(int beEffectID in m_dicBeattackEffect.Values)
			{
				m_lBeEffects.Add(beEffectID);
			}
			
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("append_beeffects"), ref splits);
			endi = splits.Count;
			for(int i = 0; i < endi; i++)
			{
				m_lBeEffects.Add(int.Parse(splits[i]));
			}
			
			m_ignoreRoleHit = ConfigDataUtility.getIntXmlAttribute(xmlObj, "no_role_hit") == 1;
			
			// keep_time is milliseconds. When positive, keep_effect and keep_release_skill must
			// each hold at least two integers, leak first and full second, otherwise indexing them
			// throws.
			m_keepSkillTime = ConfigDataUtility.getIntXmlAttribute(xmlObj, "keep_time") * 0.001f;
			if(m_keepSkillTime > 0f)
			{
				m_keepEffectHoldName = ConfigDataUtility.getXmlAttribute(xmlObj, "keep_hold");
				List<int> keepInfo = new List<int>();
				ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "keep_effect"), ref keepInfo);
				m_keepLeakEffectID = keepInfo[0];
				m_keepFullEffectID = keepInfo[1];
				keepInfo.Clear();
				ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "keep_release_skill"), ref keepInfo);
				for(int i = 0; i < keepInfo.Count; i++)
				{
					// Each release skill is registered to this skill in the shared map unless
					// another skill already claimed it.
					if(!sKeepSkillDict.ContainsKey(keepInfo[i]))
					{
						sKeepSkillDict.Add(keepInfo[i], getSkillID());
					}
				}
				m_keepLeakReleaseSkillID = keepInfo[0];
				m_keepFullReleaseSkillID = keepInfo[1];
				
				// Charging skills resolve extra walk and idle actions from the base action name
				// plus a suffix.
				string szActionName1 = szActionName + "_walk";
				string szActionName2 = szActionName + "_idle";
				m_actionWalkID = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(szActionName1);
				m_actionIdleID = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(szActionName2);
			}
			m_ignoreGravity = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "ignore_gravity");
			m_endOnBehaviorEnd = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "behavior_end");
			
			// When isVector3Zero does not judge follow_type to be zero, the skill needs a follow
			// target and follow_speed is read. Otherwise m_followSpeed keeps its default of zero.
			ConfigDataUtility.parseVector3(ConfigDataUtility.getXmlAttribute(xmlObj, "follow_type"), ref m_followType);
			m_needFollowTarget = !UtilityFunction.isVector3Zero(m_followType);
			if(m_needFollowTarget)
			{
				ConfigDataUtility.parseVector3(ConfigDataUtility.getXmlAttribute(xmlObj, "follow_speed"), ref m_followSpeed);
			}
		}
		
		protected Vector3 m_followType = Vector3.zero;
		protected Vector3 m_followSpeed = Vector3.zero;

		/// <summary>
		/// Creates the list on first use and ignores repeats, so each summon ID appears once, in
		/// order of discovery. The shared map records only the first owning skill.
		/// </summary>
		protected void addSummonID(int summonID)
		{
			if(m_summons == null)
			{
				m_summons = new List<int>();
			}
			int index = m_summons.IndexOf(summonID);
			if(index == -1)
			{
				m_summons.Add(summonID);
			}
			if(!sSummonSkillDict.ContainsKey(summonID))
			{
				sSummonSkillDict.Add(summonID, getId());
			}
		}

		public int getBehaviorName()
		{
			return m_actionID;
		}
		//依赖外部的接口.........
		public UnityEngine.Vector2 getCanMoveSpeed()
		{
			return m_canMoveSpeed;
		}
		
		public bool canMoveFront()
		{
			return m_canMoveFront;
		}
		
		public bool canMoveBack()
		{
			return m_canMoveBack;
		}
		
		public bool canMoveUpDown()
		{
			return m_canMoveUpDown;
		}
		
		/// <summary>
		/// An empty list yields zero. A negative or too-large frame yields the last entry, so the
		/// final speed holds after the configured frames end.
		/// </summary>
		public UnityEngine.Vector3 moveSpeed(int fromFrame)
		{
			if(m_moveSpeedList.Count == 0)
			{
				return UnityEngine.Vector3.zero;
			}
			if(fromFrame >= m_moveSpeedList.Count || fromFrame < 0)
			{
				return m_moveSpeedList[m_moveSpeedList.Count - 1];
			}
			return m_moveSpeedList[fromFrame];
		}
		
		/// <summary>
		/// Scans from the end and returns the last recorded start frame at or below frame. With
		/// [0,5,10] and frame 7 it returns 5. The scan assumes move_speed sections are listed in
		/// ascending frame order. A single entry or no match yields 0.
		/// </summary>
		public int getSettedMoveSpeedFrameNear(int frame)
		{
			if(m_settedMoveSpeedList.Count == 1)
			{
				return 0;
			}
			for(int i = m_settedMoveSpeedList.Count - 1; i >= 0; i--)
			{
				if(m_settedMoveSpeedList[i] <= frame)
				{
					return m_settedMoveSpeedList[i];
				}
			}
			return 0;
		}
		
		public UnityEngine.Vector3 offsetPosition(int fromFrame)
		{
			if(fromFrame >= m_offsetPositionList.Count || fromFrame < 0)
			{
				return m_offsetPositionList[m_offsetPositionList.Count - 1];
			}
			return m_offsetPositionList[fromFrame];
		}
		
		public int getSettedOffsetPositionFrameNear(int frame)
		{
			if(m_settedOffsetPositionList.Count == 1)
			{
				return 0;
			}
			for(int i = m_settedOffsetPositionList.Count - 1; i >= 0; i--)
			{
				if(m_settedOffsetPositionList[i] <= frame)
				{
					return m_settedOffsetPositionList[i];
				}
			}
			return 0;
		}
		
		public bool inSky(int fromFrame)
		{
			if(m_inSkyList.Count == 0)
			{
				return false;
			}
			if(fromFrame >= m_inSkyList.Count || fromFrame < 0)
			{
				return m_inSkyList[m_inSkyList.Count - 1];
			}
			return m_inSkyList[fromFrame];
		}
		
		//翻面不靠谱
		public bool turnFace(int fromFrame)
		{
			if(m_turnFaceList.Count == 0)
			{
				return false;
			}
			if(fromFrame >= m_turnFaceList.Count || fromFrame < 0)
			{
				return m_turnFaceList[m_turnFaceList.Count - 1];
			}
			return m_turnFaceList[fromFrame];
		}
		//翻面不靠谱
		public int getSettedTurnFaceFrameNear(int frame)
		{
			if(m_settedTurnFaceList.Count == 1)
			{
				return 0;
			}
			for(int i = m_settedTurnFaceList.Count - 1; i >= 0; i--)
			{
				if(m_settedTurnFaceList[i] <= frame)
				{
					return m_settedTurnFaceList[i];
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Unlike moveSpeed, a frame past the end falls back to the first entry. This needs at
		/// least one ba_speed section and a non-negative frame. The eight methods below follow the
		/// same rule with their own lists.
		/// </summary>
		public UnityEngine.Vector2 beAttackSpeed(int frame)
		{
			if(frame >= m_beAttackSpeedList.Count)
			{
				return m_beAttackSpeedList[0];
			}
			return m_beAttackSpeedList[frame];
		}
		
		public UnityEngine.Vector2 beAttackSpeedInFly(int frame)
		{
			if(frame >= m_beAttackSpeedInFlyList.Count)
			{
				return m_beAttackSpeedInFlyList[0];
			}
			return m_beAttackSpeedInFlyList[frame];
		}
		
		public UnityEngine.Vector2 beAttackSpeedInDown(int frame)
		{
			if(frame >= m_beAttackSpeedInDownList.Count)
			{
				return m_beAttackSpeedInDownList[0];
			}
			return m_beAttackSpeedInDownList[frame];
		}
		
		public UnityEngine.Vector2 beAttackFlySpeed(int frame)
		{
			if(frame >= m_beAttackFlySpeedList.Count)
			{
				return m_beAttackFlySpeedList[0];
			}
			return m_beAttackFlySpeedList[frame];
		}
		
		public UnityEngine.Vector2 beAttackFlySpeedInFly(int frame)
		{
			if(frame >= m_beAttackFlySpeedInFlyList.Count)
			{
				return m_beAttackFlySpeedInFlyList[0];
			}
			return m_beAttackFlySpeedInFlyList[frame];
		}
		
		public UnityEngine.Vector2 beAttackFlySpeedInDown(int frame)
		{
			if(frame >= m_beAttackFlySpeedInDownList.Count)
			{
				return m_beAttackFlySpeedInDownList[0];
			}
			return m_beAttackFlySpeedInDownList[frame];
		}
		
		public UnityEngine.Vector2 beAttackFallSpeed(int frame)
		{
			if(frame >= m_beAttackFallSpeedList.Count)
			{
				return m_beAttackFallSpeedList[0];
			}
			return m_beAttackFallSpeedList[frame];
		}
		
		public UnityEngine.Vector2 beAttackFallSpeedInFly(int frame)
		{
			if(frame >= m_beAttackFallSpeedInFlyList.Count)
			{
				return m_beAttackFallSpeedInFlyList[0];
			}
			return m_beAttackFallSpeedInFlyList[frame];
		}
		
		public UnityEngine.Vector2 beAttackFallSpeedInDown(int frame)
		{
			if(frame >= m_beAttackFallSpeedInDownList.Count)
			{
				return m_beAttackFallSpeedInDownList[0];
			}
			return m_beAttackFallSpeedInDownList[frame];
		}
		
		public UnityEngine.Vector3 beAttackBounceSpeed()
		{
			return m_beAttackBounceSpeed;
		}
		
		public Dictionary<int, AttackFrameData> frameStateDictionary()
		{
			return m_frameStateDict;
		}
		
		/// <summary>
		/// Emptiness is tested on m_settedFlyingList, which is filled together with m_isFlyingList,
		/// so both are empty or both are not.
		/// </summary>
		public bool isFlying(int fromFrame)
		{
			if(m_settedFlyingList.Count == 0)
			{
				return false;
			}
			if(fromFrame >= m_isFlyingList.Count || fromFrame < 0)
			{
				return m_isFlyingList[m_isFlyingList.Count - 1];
			}
			return m_isFlyingList[fromFrame];
		}
		
		/// <summary>
		/// Works like getSettedMoveSpeedFrameNear: it returns the latest is_flying start frame at
		/// or below frame, or 0.
		/// </summary>
		public int getSettedFlyingFrameNear(int frame)
		{
			if(m_settedFlyingList.Count == 0 || m_settedFlyingList.Count == 1)
			{
				return 0;
			}
			for(int i = m_settedFlyingList.Count - 1; i >= 0; i--)
			{
				if(m_settedFlyingList[i] <= frame)
				{
					return m_settedFlyingList[i];
				}
			}
			return 0;
		}

		public int cdTime()
		{
			return m_nCdTime;
		}
		public int mpCost()
		{
			return m_nMpCost;
		}
		
		public float getRunMultiply()
		{
			return m_runMultiply;
		}
		
		public float getWalkMultiply()
		{
			return m_walkMultiply;
		}
		
		public int getAttackDistance()
		{
			return 0;
		}
		
		public int getMissileType()
		{
			return m_nMissileType;
		}
		
		public int getSkillID()
		{
			return getId();
		}
		
		public float getSkillFactor()
		{
			return m_skillFactor;
		}
		
		public int getShake(int nFrame)
		{
			return -1;
		}
		
		/// <summary>
		/// This is a field rather than a local, so the out value stays in the instance between
		/// calls.
		/// </summary>
		int nBeAttactBeh;
		/// <summary>
		/// Frames without an entry yield 0.
		/// </summary>
		public int beAttackBehaviorByFrame(int frame)
		{
			if(m_beattackBehaviorDict.TryGetValue(frame, out nBeAttactBeh))
			{
				return nBeAttactBeh;
			}
			return 0;
		}
		
		int nBeEffect;
		/// <summary>
		/// Looks up the beEffect map parsed by parseFrameBehavior. Missing frames yield 0.
		/// </summary>
		public int getHitEffect(int frame)
		{
			if(m_dicBeattackEffect.TryGetValue(frame, out nBeEffect))
			{
				return nBeEffect;
			}
			return 0;
		}
		
		/// <summary>
		/// Returns the list object itself, so changes made by the caller affect this instance.
		/// </summary>
		public List<int> getHitEffects()
		{
			return m_lBeEffects;
		}

		public List<int> getAttackEffects()
		{
			return m_lEffects;
		}

		public List<int> getAudioEffects()
		{
			return m_lAudios;
		}
		
		public int beAttackBackBehaviorByFrame(int frame)
		{
			if(m_beattackBackBehaviorDict.ContainsKey(frame))
			{
				return m_beattackBackBehaviorDict[frame];
			}
			return 0;
		}
		
		public int beAttackInSkyBehaviorByFrame(int frame)
		{
			if(m_beattackInSkyBehaviorDict.ContainsKey(frame))
			{
				return m_beattackInSkyBehaviorDict[frame];
			}
			return 0;
		}
		
		public int beAttackInSkyBackBehaviorByFrame(int frame)
		{
			if(m_beattackInSkyBackBehaviorDict.ContainsKey(frame))
			{
				return m_beattackInSkyBackBehaviorDict[frame];
			}
			return 0;
		}
		
		public int beAttackFlyBehaviorByFrame(int frame)
		{
			if(m_beattackFlyBehaviorDict.ContainsKey(frame))
			{
				return m_beattackFlyBehaviorDict[frame];
			}
			return 0;
		}
		
		public int beAttackFlyBackBehaviorByFrame(int frame)
		{
			if(m_beattackFlyBackBehaviorDict.ContainsKey(frame))
			{
				return m_beattackFlyBackBehaviorDict[frame];
			}
			return 0;
		}
		
		public int beAttackFallBehaviorByFrame(int frame)
		{
			if(m_beattackFallBehaviorDict.ContainsKey(frame))
			{
				return m_beattackFallBehaviorDict[frame];
			}
			return 0;
		}
		
		public int beAttackFallBackBehaviorByFrame(int frame)
		{
			if(m_beattackFallBackBehaviorDict.ContainsKey(frame))
			{
				return m_beattackFallBackBehaviorDict[frame];
			}
			return 0;
		}
		
		public float skyKeepTime()
		{
			return m_skyKeepTime;
		}
		
		public bool isBigSkill()
		{
			return m_bBigSkill;
		}

		/// <summary>
		/// Returns null when frame_setting had no entry for that frame. initData relies on this
		/// when applying damage_value.
		/// </summary>
		public AttackFrameData getAttackFrame(int nFrame)
		{
			if(m_frameStateDict.ContainsKey(nFrame))
			{
				return m_frameStateDict[nFrame];
			}
			return null;
		}

		/// <summary>
		/// m_lnFrams is sorted, so this checks against the smallest frame_setting frame. An empty
		/// list yields false.
		/// </summary>
		public bool isFirstAttackFrame(int nFrame)
		{
			if(m_lnFrams.Count == 0)
			{
				return false;
			}
			return nFrame == m_lnFrams[0];
		}

		/// <summary>
		/// Each move_speed section is "frame:vector:turnFlag". Components exactly equal to 1 become
		/// 0 before the 0.01 scale, so 150 becomes 1.5 and 1 becomes 0. A section without a colon
		/// is frame 0 with an unscaled vector, and it reuses the previous section's turnFace.
		/// </summary>
		protected void parseMoveSpeed(SecurityElement xmlObj)
		{
			List<string> sectionList = new List<string>();
			ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "move_speed"), ref sectionList);
			int nFrame = 0;
			Vector3 speed = new Vector3();
			bool turnFace = false;
			string s = string.Empty;
			int endi = sectionList.Count;
			for(int i = 0; i < endi; i++)
			{
				s = sectionList[i];
				List<string> splits = new List<string>();
				ConfigDataUtility.splitLite(s, ':', ref splits);
				if(splits.Count >= 2)
				{
					nFrame = int.Parse(splits[0]);
					ConfigDataUtility.parseVector3(splits[1], ref speed);
					if(speed.x == 1)
					{
						speed.x = 0f;
					}
					if(speed.y == 1)
					{
						speed.y = 0f;
					}
					if(speed.z == 1)
					{
						speed.z = 0f;
					}
					speed = speed * 0.01f;
					if(splits.Count >= 3)
					{
						turnFace = int.Parse(splits[2]) == 1;
					}
				}
				else
				{
					nFrame = 0;
					if(splits.Count > 0)
					{
						ConfigDataUtility.parseVector3(splits[0], ref speed);
					}
					else
					{
						speed.Set(0f, 0f, 0f);
					}
				}
				// Both start-frame lists get the same frame, so move speed and turn face share
				// their breakpoints.
				m_settedMoveSpeedList.Add(nFrame);
				m_settedTurnFaceList.Add(nFrame);
				// Pads like parseBeAttackSpeed, repeating the previous entry up to nFrame. The
				// first section must start at frame 0 because padding reads index k-1.
				for (int k = m_moveSpeedList.Count; k <= nFrame - 1; k++)
				{
					m_moveSpeedList.Add(m_moveSpeedList[k - 1]);
					m_turnFaceList.Add(m_turnFaceList[k - 1]);
				}
				m_moveSpeedList.Add(speed);
				m_turnFaceList.Add(turnFace);
			}
		}

		/// <summary>
		/// Each value of the attribute named by str must be "key|value". A missing second part or a
		/// repeated key throws.
		/// </summary>
		protected void parseFrameBehavior(SecurityElement xmlObj, ref Dictionary<int, int> dict, string str)
		{
			List<string> sectionList = new List<string>();
			string s1 = ConfigDataUtility.getXmlAttribute(xmlObj, str);
			ConfigDataUtility.parseMultiValue(s1, ref sectionList);
			List<string> splits = new List<string>();
			string s = string.Empty;
			int endi = sectionList.Count;
			for(int i = 0; i < endi; i++)
			{
				s = sectionList[i];
				splits.Clear();
				ConfigDataUtility.splitLite(s, '|', ref splits);
				dict.Add(int.Parse(splits[0]), int.Parse(splits[1]));
			}
		}

		public float getGravity()
		{
			return m_gravity;
		}
		
		public UnityEngine.Vector2 getSpreadSpeed()
		{
			return m_spreadSpeed;
		}
		
		public UnityEngine.Vector2 getSpreadRadius()
		{
			return m_spreadRadius;
		}
		
		public float getSpreadBeyondZ()
		{
			return m_spreadBeyondZ;
		}
		
		public UnityEngine.Vector2 getGatherSpeed()
		{
			return m_gatherSpeed;
		}
		
		public UnityEngine.Vector2 getGatherRadius()
		{
			return m_gatherRadius;
		}
		
		public float getGatherBeyondZ()
		{
			return m_gatherBeyondZ;
		}
		
		public float getStayTime()
		{
			return m_stayTime;
		}
		
		/// <summary>
		/// Either aim_target=1 or a non-zero follow_type makes the skill aim at a target.
		/// </summary>
		public bool getAimTarget()
		{
			return m_aimTarget || m_needFollowTarget;
		}
		
		public bool hasAttackHint()
		{
			return m_hasAttackHint;
		}
		
		public Vector3 getAttackHintScale()
		{
			return m_attackHintScale;
		}
		
		public int getAttackHintRes()
		{
			return m_attackHintRes;
		}
		
		public bool getAttackHintFollow()
		{
			return m_attackHintFollow;
		}
		
		public bool getAttackHintGround()
		{
			return m_attackHintGround;
		}
		
		/// <summary>
		/// Stored in milliseconds and returned in seconds, so 1500 becomes 1.5.
		/// </summary>
		public float getAttackHintLeftTime()
		{
			return m_attackHintLeftTime * 0.001f;
		}

		public bool getIgnoreRoleHit()
		{
			return m_ignoreRoleHit;
		}

		public bool getIgnoreGravity()
		{
			return m_ignoreGravity;
		}

		public bool getEndOnBehaviorEnd()
		{
			return m_endOnBehaviorEnd;
		}
		
		public bool getNeedFollowTarget()
		{
			return m_needFollowTarget;
		}
		
		public Vector3 getFollowType()
		{
			return m_followType;
		}
		
		public Vector3 getFollowSpeed()
		{
			return m_followSpeed;
		}

		/// <summary>
		/// Returns the first summon found in frame_setting order, or 0 when there is none.
		/// </summary>
		public int getSummonID()
		{
			if(m_summons == null)
			{
				return 0;
			}
			if(m_summons.Count <= 0)
			{
				return 0;
			}
			return m_summons[0];
		}

		/// <summary>
		/// Returns null when frame_setting referenced no summon, because the list is only created
		/// by addSummonID.
		/// </summary>
		public List<int> getSummonIDs()
		{
			return m_summons;
		}
	}
}
