/*
 * Turns one XML element into a monster's AI settings and answers the AI's runtime questions from
 * them. initData reads scalar attributes, converts them from percent and milliseconds, and parses
 * comma-separated lists of '|'-separated integers into skill weights, air-wall settings, reverse
 * attacks, attack and view areas, and patrol bounds. While parsing, it adds each skill's weight
 * into a running total. The weighted pickers later roll against that total and walk the same
 * lists, so both pickers need the parsed data. GetWarningTimeByVoidType and the think-time and
 * lock getters read the converted values that initData leaves in the fields.
 */
using System;
using System.Collections.Generic;
using System.Security;
using CyviDor;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Integer codes for m_unlock_wait_ai. initData stores the raw unlock_waitai value without
    /// checking it against these codes.
    /// </summary>
    public class UnLockWaitAICondType
    {
        //怪物受击解除停止AI的条件
        public const int BEATTACK_UNLOCK = 1;

        //玩家攻击解除停止AI的条件
        public const int ATTACK_UNLOCK = 2;

        //玩家受击和攻击均可解除停止AI的条件
        public const int ATTACK_OR_BEATTACK_UNLOCK = 3;
    }

    /// <summary>
    /// Monster AI settings from one XML row. The constructor creates the lists before the base
    /// constructor's data loading adds to them, and the rate totals start at zero and accumulate as
    /// skills are parsed.
    /// </summary>
    public class RoleMonsterAIConfigData : BaseXmlConfigData
    {
        public const int AI_THINK_TIME = 1;                                 //AI思考的时间常量

        // Monster Ai ***********
        public float m_angry_attack_addi;                                   // 狂暴状态下攻击力提升系数
        public int m_move_way;                                              // 移动方式.按照策划的枚举值来
        public AttackArea m_attack_distance = default(AttackArea);    // 攻击范围设置
        public AttackArea m_view_distance =  default(AttackArea);     // 视野范围
        public List<SkillRateChose> m_angry_skills;                    // 狂暴时释放的技能和概率
        /// <summary>
        /// The upper end of the angry roll. Only initData adds to it, one kept entry at a time.
        /// </summary>
        public int m_max_angry_rate;                                        // 狂暴概率总和
        public List<SkillRateChose> m_common_skills;                   // 一般情况下释放的技能和概率
        public int m_max_common_rate;                                       // 一般概率总和
        public LeftRightPatrolArea m_lr_patrol;                             // 左右走位.坐标
        public RandomPatrolArea m_rdm_patrol;                               // 地面走位.坐标
        /// <summary>
        /// Holds milliseconds after parsing and seconds after the conversion loop in initData.
        /// Index 0 serves void type 10, and index 1 serves every other type.
        /// </summary>
        public List<float> m_void_warning_time;                             // 空气墙警告距离
        public List<KeyValuePair> m_voidtype;                               // 空气墙类型
        public int m_interl_attack_rate;                                    // 长跑攻击释放概率
        public int m_wait_radius;                                           //待机张望范围
        public int m_unlock_wait_ai;                                       // 解除停止AI条件  1:怪物受击解除。 2:角色攻击解除停止AI
        public List<ReverseAttackInfo> m_sky_reverse_attack_list;           //天空中的反击列表
        public List<ReverseAttackInfo> m_floor_reverse_attack_list;         //地面的反击列表
        public List<VoidWarningRate> m_void;                                //生成空气墙的几率和类型
        public List<int> m_angryHPRateList;                                 //当前怪物的血量达到此处的时候变成狂暴
        public float m_angry_time;                                          //狂暴持续的时间

        public bool m_needShowAngryState; //是否需要显示p3动作, 0或者没有这个属性为否

        /// <summary>
        /// In seconds. It is 1 when think_time is absent.
        /// </summary>
        private float m_thinkTime;

        private bool m_lockTurn;         //锁定转身  true:锁定转身 false:不锁
        private bool m_lockMove;         //锁定移动  true:锁定移动 false:不锁

        /// <summary>
        /// These assignments run after the base constructor has returned. They reset the two areas
        /// to default and install new empty lists, replacing whatever the fields held at that
        /// point. m_angryHPRateList is not among them, because initData creates it itself.
        /// </summary>
        public RoleMonsterAIConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
            
            m_attack_distance = default(AttackArea);
            m_view_distance = default(AttackArea);
            m_angry_skills = new List<SkillRateChose>();
            m_common_skills = new List<SkillRateChose>();
            m_sky_reverse_attack_list = new List<ReverseAttackInfo>();
            m_floor_reverse_attack_list = new List<ReverseAttackInfo>();
            m_void = new List<VoidWarningRate>();
            m_void_warning_time = new List<float>();
        }

		/// <summary>
		/// The skill, air-wall and reverse-attack lists and the two rate totals are appended to,
		/// not replaced, so the lists must exist beforehand. Running this twice on one object would
		/// duplicate entries and double the totals.
		/// </summary>
		public override void initData(SecurityElement xmlObj)
        {
            // Attributes read with int.Parse are required. SecurityElement.Attribute returns null
            // for a missing attribute, and int.Parse then throws, as it does for non-integer text.
            m_id = int.Parse(xmlObj.Attribute("id"));
            // The multiplier is stored as a percentage, so 120 becomes 1.2.
            m_angry_attack_addi = int.Parse(xmlObj.Attribute("angry_attack_addi")) * 0.01f;
            m_move_way = int.Parse(xmlObj.Attribute("move_way"));

            // Created fresh here and filled by reference from the angry_hp attribute.
            m_angryHPRateList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("angry_hp"), ref m_angryHPRateList);
            // Milliseconds are converted to seconds, so 5000 becomes 5.
            m_angry_time = int.Parse(xmlObj.Attribute("angry_time")) * 0.001f;
            m_interl_attack_rate = int.Parse(xmlObj.Attribute("interl_attack_rate"));
            m_wait_radius = IntUtils.parse(xmlObj.Attribute("wait_radius"));
            m_unlock_wait_ai = IntUtils.parse(xmlObj.Attribute("unlock_waitai"));

            // The attribute name is spelled as it is in the data. Raw millisecond values are
            // stored here and converted further down.
            ConfigDataUtility.parseMultiValueFloat(xmlObj.Attribute("void_warnning"),ref m_void_warning_time);
            // Any non-zero value turns the state display on.
            m_needShowAngryState = IntUtils.parse(xmlObj.Attribute("show_angry_state")) != 0;

            // Without a think_time attribute the default is one second; otherwise milliseconds are
            // converted, so 1500 becomes 1.5.
            string thinkTimeStr = ConfigDataUtility.getXmlAttribute(xmlObj, "think_time");
            if (string.IsNullOrEmpty(thinkTimeStr))
            {
                this.m_thinkTime = 1;
            }
            else
            {
                this.m_thinkTime = ConfigDataUtility.getIntXmlAttribute(xmlObj, "think_time") * 0.001f;
            }
            // Only exactly 1 turns a lock on. For example, 2 gives false, unlike show_angry_state,
            // where any non-zero value counts.
            this.m_lockTurn = (ConfigDataUtility.getIntXmlAttribute(xmlObj, "lock_turn") == 1);
            this.m_lockMove = (ConfigDataUtility.getIntXmlAttribute(xmlObj, "lock_move") == 1);

            // Entries are converted from milliseconds to seconds in place. A zero anywhere empties
            // the whole list, which makes GetWarningTimeByVoidType return 0 for every type.
            int count = this.m_void_warning_time.Count;
            if (this.m_void_warning_time.Count > 0)
            {
                bool clear = false;
                for (int i = 0; i < count; i++)
                {
                    if (this.m_void_warning_time[i] == 0)
                    {
                        clear = true;
                        break;
                    }
                    this.m_void_warning_time[i] = this.m_void_warning_time[i]  * 0.001f;
                }

                if (clear)
                {
                    this.m_void_warning_time.Clear();
                }
            }

            // 狂暴释放技能的解析
            List<string> ls1 = new List<string>();
            List<int> li1 = new List<int>();
            // Entries have the form rate|skillId. For example, "30|1001,70|1002" yields two skills
            // and adds 100 to the angry total. An entry with fewer than two integers is skipped,
            // and a third field is ignored.
            string str1 = xmlObj.Attribute("angry_skills_chose");
            ConfigDataUtility.split(str1, ',', ref ls1);
            string va1 = string.Empty;
            int c1 = ls1.Count;
            for (int i = 0; i < c1; i++)
            {
                va1 = ls1[i];
                // li1 is reused for every entry, so it is emptied before each split to keep one
                // entry's fields out of the next.
                li1.Clear();
                ConfigDataUtility.splitIntLite(va1, '|', ref li1);
                if (li1.Count >= 2)
                {
                    SkillRateChose va = new SkillRateChose();
                    va.nChoseRate = li1[0];
                    va.nSkillID = li1[1];
                    // Each kept weight raises the bound that GetRandomAngryAttackSkillID rolls
                    // against.
                    m_max_angry_rate += va.nChoseRate;
                    m_angry_skills.Add(va);
                }
            }

            ls1.Clear();
            li1.Clear();
            // 攻击技能的解析
            str1 = xmlObj.Attribute("common_attack_chose");
            ConfigDataUtility.split(str1, ',', ref ls1);
            va1 = string.Empty;
            c1 = ls1.Count;
            for (int i = 0; i < c1; ++i)
            {
                va1 = ls1[i];
                li1.Clear();
                ConfigDataUtility.splitIntLite(va1, '|', ref li1);
                if (li1.Count >= 2)
                {
                    SkillRateChose va = new SkillRateChose();
                    va.nChoseRate = li1[0];
                    va.nSkillID = li1[1];
                    m_max_common_rate += va.nChoseRate;
                    m_common_skills.Add(va);
                }
            }

            // 空气墙类型
            ls1.Clear();
            li1.Clear();
            // Entries have the form type|rate and fill m_void. An entry with fewer than two
            // integers is skipped.
            str1 = xmlObj.Attribute("void_type");
            ConfigDataUtility.split(str1, ',', ref ls1);
            va1 = string.Empty;
            c1 = ls1.Count;
            for (int i = 0; i < c1; i++)
            {
                va1 = ls1[i];
                li1.Clear();
                ConfigDataUtility.splitIntLite(va1, '|', ref li1);
                if (li1.Count >= 2)
                {
                    VoidWarningRate v = new VoidWarningRate();
                    v.type = li1[0];
                    v.rate = li1[1];
                    m_void.Add(v);
                }
            }

            ls1.Clear();
            li1.Clear();
            // 攻击距离的设置
            str1 = xmlObj.Attribute("attack_distance");
            ConfigDataUtility.splitLite(str1, ',', ref ls1);
            if (ls1.Count >= 2)
            {
                li1.Clear();
                ConfigDataUtility.splitIntLite(ls1[0], '|', ref li1);
                if (li1.Count >= 3)
                {
                    m_attack_distance.center_pos.x = (float)li1[0] / 100f;
                    m_attack_distance.center_pos.y = (float)li1[1] / 100f;
                    m_attack_distance.center_pos.z = (float)li1[2] / 100f;
                }

                li1.Clear();
                ConfigDataUtility.splitIntLite(ls1[1], '|', ref li1);
                if (li1.Count >= 3)
                {
                    // The size group is read in reverse, so its first number is z and its last is
                    // x.
                    m_attack_distance.area_size.z = (float)li1[0] / 100f;
                    m_attack_distance.area_size.y = (float)li1[1] / 100f;
                    m_attack_distance.area_size.x = (float)li1[2] / 100f;
                }
            }

            // 视野范围的设置
            ls1.Clear();
            li1.Clear();
            // Same two-group layout and hundredths scaling as attack_distance.
            str1 = xmlObj.Attribute("view_distance");
            ConfigDataUtility.splitLite(str1, ',', ref ls1);
            if (ls1.Count >= 2)
            {
                li1.Clear();
                ConfigDataUtility.splitIntLite(ls1[0], '|', ref li1);
                if (li1.Count >= 3)
                {
                    m_view_distance.center_pos.x = (float)li1[0] / 100f;
                    m_view_distance.center_pos.y = (float)li1[1] / 100f;
                    m_view_distance.center_pos.z = (float)li1[2] / 100f;
                }

                li1.Clear();
                ConfigDataUtility.splitIntLite(ls1[1], '|', ref li1);
                if (li1.Count >= 3)
                {
                    m_view_distance.area_size.z = (float)li1[0] / 100f;
                    m_view_distance.area_size.y = (float)li1[1] / 100f;
                    m_view_distance.area_size.x = (float)li1[2] / 100f;
                }
            }
            li1.Clear();
            ls1.Clear();
            // 左右走位的最大距离
            string str2 = xmlObj.Attribute("lr_patrol");
            ConfigDataUtility.splitLite(str2, ',', ref ls1);
            if (ls1.Count >= 2)
            {
                m_lr_patrol = default(LeftRightPatrolArea);
                m_lr_patrol.x1 = int.Parse(ls1[0]);
                m_lr_patrol.x2 = int.Parse(ls1[1]);
            }

            ls1.Clear();
            // 随机走位的最大距离
            string str3 = xmlObj.Attribute("random_patrol");
            ConfigDataUtility.splitLite(str3, ',', ref ls1);
            if (ls1.Count >= 4)
            {
                m_rdm_patrol = default(RandomPatrolArea);
                m_rdm_patrol.x1 = int.Parse(ls1[0]);
                m_rdm_patrol.x2 = int.Parse(ls1[1]);
                m_rdm_patrol.y1 = int.Parse(ls1[2]);
                m_rdm_patrol.y2 = int.Parse(ls1[3]);
            }

            // 怪物的反击操作
            ls1.Clear();
            li1.Clear();
            // Entries have the form combo|rate|skillId. An entry with fewer than three integers is
            // skipped.
            str3 = xmlObj.Attribute("sky_reverse_attack");
            ConfigDataUtility.split(str3, ',', ref ls1);
            va1 = string.Empty;
            c1 = ls1.Count;
            for (int i = 0; i < c1; ++i)
            {
                va1 = ls1[i];
                li1.Clear();
                ConfigDataUtility.splitIntLite(va1, '|', ref li1);
                if (li1.Count >= 3)
                {
                    var re =  new ReverseAttackInfo();
                    re.combo = li1[0];
                    re.rate = li1[1];
                    re.skillid = li1[2];
                    m_sky_reverse_attack_list.Add(re);
                }
            }

            // 怪物的反击操作
            ls1.Clear();
            li1.Clear();
            // Same combo|rate|skillId layout as the sky list, stored in the floor list.
            str3 = xmlObj.Attribute("floor_reverse_attack");
            ConfigDataUtility.split(str3, ',', ref ls1);
            va1 = string.Empty;
            c1 = ls1.Count;
            for (int i = 0; i < c1; ++i)
            {
                va1 = ls1[i];
                li1.Clear();
                ConfigDataUtility.splitIntLite(va1, '|', ref li1);
                if (li1.Count >= 3)
                {
                    var re = new ReverseAttackInfo();
                    re.combo = li1[0];
                    re.rate = li1[1];
                    re.skillid = li1[2];
                    m_floor_reverse_attack_list.Add(re);
                }
            }
        }

        /// <summary>
        /// Weighted pick over the angry skills. With a seed in 0..100 the roll is seed% of
        /// (total+1); for example, seed 50 with total 9 gives roll 5. With no seed, Unity's integer
        /// Range, which excludes its upper bound, gives 0..total. The first skill whose running sum
        /// reaches the roll wins, so a roll of 0 always selects the first entry. Returns 0 when the
        /// list is empty or no entry matches.
        /// </summary>
        public int GetRandomAngryAttackSkillID(int rndSeed = -1) {
            int chose = 0;
            if (rndSeed >= 0) {
                float f2 = this.m_max_angry_rate + 1;
                float roll = ((float)rndSeed) * 0.01f;
                roll *= f2;
                // The cast truncates. Seed 99 with total 9 gives 9.9, so 9. A seed above 100 can
                // push the roll past the total, so no entry matches and 0 is returned.
                chose = (int)roll;
            }
            else {
                chose = UnityEngine.Random.Range(0, this.m_max_angry_rate + 1);
            }

            
            int total = 0;
            int count = this.m_angry_skills.Count;
            for (int i = 0; i < count; i++)
            {
                SkillRateChose rate = this.m_angry_skills[i];
                total += rate.nChoseRate;

                // Because the test is <=, each entry covers the rolls from just above the previous
                // sum up to its own sum. With rates 3 and 7 and rolls 0..10, the first skill takes
                // 0..3 (four rolls) and the second takes 4..10 (seven rolls).
                if (chose <= total)
                {
                    return rate.nSkillID;
                }
            }
            

            return 0;
        }

        /// <summary>
        /// Same weighted pick as the angry version, over the common skills and their total.
        /// </summary>
        public int GetRandomNormalAttackSkillID(int rndSeed = -1) {
            int chose = 0;
            if (rndSeed >= 0) {
                float f2 = this.m_max_common_rate + 1;
                float roll = ((float)rndSeed) * 0.01f;
                roll *= f2;
                // The same truncation as the angry picker applies: seed 50 with total 19 gives 10.
                chose = (int)roll;
            }
            else {
                // Unity's integer Range excludes its upper bound, so the roll spans 0 through the
                // common total inclusive.
                chose = UnityEngine.Random.Range(0, this.m_max_common_rate + 1);
            }

            
            int total = 0;
            int count = this.m_common_skills.Count;
            for (int i = 0; i < count; i++)
            {
                SkillRateChose rate = this.m_common_skills[i];
                total += rate.nChoseRate;

                if (chose <= total)
                {
                    return rate.nSkillID;
                }
            }
            
            return 0;
        }

        // ***********************************
        // 根据空气墙的类型获取空气墙的警告距离.
        // ***********************************
		public float GetWarningTimeByVoidType(int type)
        {
            if (m_void_warning_time.Count <= 0)
            {
                return 0;
            }
            // Type 10 reads index 0, and every other type reads index 1. With a single entry, any
            // type other than 10 falls through to 0.
            if (type == 10)
            {
                if (m_void_warning_time.Count > 0)
                {
                    return m_void_warning_time[0];
                }
            }
            else
            {
                if (m_void_warning_time.Count > 1)
                {
                    return m_void_warning_time[1];
                }

            }
            return 0;
        }

        /// <summary>
        /// Already converted to seconds by initData, or 1 when think_time was absent.
        /// </summary>
        public float getThinkTime()
        {
            return this.m_thinkTime;
        }

        public bool isLockTurn()
        {
            return this.m_lockTurn;
        }

        public bool isLockMove()
        {
            return this.m_lockMove;
        }
    }	// end of RoleMonsterAIConfigData
}
