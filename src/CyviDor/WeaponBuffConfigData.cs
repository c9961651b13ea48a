/*
 * Describes one weapon buff. initData reads its name, description, keyword, icon and types, then
 * decodes two compact attributes: 'effect' fills up to four effect slots, each with a name, a
 * display anchor and an active flag, and 'release' yields the target, the release type and the
 * interval. The getters expose these values. hasEffectAt guards the per-index effect lookups, and
 * getBuffDesc formats the description with caller arguments.
 */
using System;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    public class WeaponBuffConfigData : BaseXmlConfigData
    {
        // 表现效果定位点
        public const int BUFF_LOC_NONE = 0;
        public const int BUFF_LOC_BODY = 1;
        public const int BUFF_LOC_HEAD = 2;
        public const int BUFF_LOC_FOOT = 3;

        // 目标选择
        public const int BUFF_RELEASE_TARGET_SELF = 0;
        public const int BUFF_RELEASE_TARGET_ENEMY = 1;

        // 释放方式
        public const int BUFF_RELEASE_TYPE_TRIGGER = 0;
        public const int BUFF_RELEASE_TYPE_INTERVAL = 1;

        public const int BUFF_EFFECT_INDEX_START = 0;  // 起始效果(技能目标受击前)
        public const int BUFF_EFFECT_INDEX_ING = 1;    // 运行效果(技能目标受击时)
        public const int BUFF_EFFECT_INDEX_END = 2;    // 结束效果(技能目标受击后)
        public const int BUFF_EFFECT_INDEX_EXECUTE = 3; // 持续效果


        private string m_name;
        private string m_desc;
        private string m_keyWord;
        /// <summary>
        /// Indexed by the BUFF_EFFECT_INDEX_ constants. Slot i corresponds to the i-th '|' segment
        /// of the effect attribute.
        /// </summary>
        private bool[] m_effectStates;  // 效果是否生效
        private string[] m_effects;
        private int[] m_effectLocs;  // 效果定位点
        private int m_releaseTarget;  // 目标选择
        private int m_releaseType;   // 释放方式
        private float m_releaseInterval;
        private int m_actType;
        private int m_buffType;
        private int icon;
        //================================================================
        public WeaponBuffConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }


//读取
        public override void initData(SecurityElement xmlObj)
        {
            // 基本属性
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_name = xmlObj.Attribute("name");
            m_desc = xmlObj.Attribute("desc");
            m_keyWord = xmlObj.Attribute("key_word");
            icon = int.Parse(xmlObj.Attribute("icon"));
            m_buffType = int.Parse(xmlObj.Attribute("buff_type"));
            m_actType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "act_type");
            // 效果
            // <effect> ::= <actName> | <actName> '|' <actName> | <actName> '|' <actName> '|' <actName> | <actName> '|' <actName> '|' <actName> '|' <actName>
            // <actName> ::= "act0" | "act1" | "act2" | "act4"
            m_effectStates = new bool[4];
            int pos = 0;
            String value = ConfigDataUtility.getXmlAttribute(xmlObj, "effect");
            // When the attribute is empty, m_effects and m_effectLocs stay null. m_effectStates
            // was already allocated, so hasEffectAt still returns false for every index and the
            // name and location lookups never touch the null arrays.
            if (!string.IsNullOrEmpty(value))
            {
                string[] strs = value.Split(new char[] { '|' });
                if (strs != null && strs.Length > 0)
                {
                    this.m_effects = new string[4];
                    this.m_effectLocs = new int[4];
                    pos = 0;
                    int location = 1;
                    String eff = string.Empty;
                    for (int i = 0, len = strs.Length; i < len; ++i)
                    {
                        eff = strs[i];
                        // Each segment is 'name' or 'name,location', and the location defaults to
                        // body when it is absent or not an integer. For example, 'act1,2' gives
                        // name act1 at location 2, and 'act2' gives act2 at body.
                        location = BUFF_LOC_BODY;
                        pos = eff.IndexOf(',');
                        if (pos != -1)
                        {
                            m_effects[i] = eff.Substring(0, pos);
                            eff = eff.Substring(pos + 1);
                            if (!int.TryParse(eff, out location))
                            {
                                location = BUFF_LOC_BODY;
                            }
                        }
                        else
                        {
                            m_effects[i] = eff;
                        }
                        m_effectLocs[i] = location;
                        // The flag tests eff after any cut, so for 'act1,2' it checks the text '2'
                        // and for a bare 'act2' it checks the name. An empty segment, or 'act1,'
                        // with nothing after the comma, leaves that slot inactive.
                        m_effectStates[i] = !string.IsNullOrEmpty(eff);
                    }
                }
            }

            // 释放类型
            // [AAA|]BBB[|CCC]
            // AAA 选择目标：0自己，1敌人。默认0
            // BBB 释放类型：0技能，1间隔。默认0
            // CCC 释放间隔，默认0
            String astrBuff = ConfigDataUtility.getXmlAttribute(xmlObj, "release");
            if (!string.IsNullOrEmpty(astrBuff))
            {
                // With a '|', the first field is the target and the remainder holds the type and
                // an optional interval. For example, '1|1|2.5' gives target 1, type 1 and interval
                // 2.5, while '1|0' gives target 1, type 0 and leaves the interval at 0. A field
                // that does not parse falls back to self, trigger or 0.
                pos = astrBuff.IndexOf('|');
                if (pos != -1)
                {
                    if (!int.TryParse(astrBuff.Substring(0, pos), out this.m_releaseTarget))
                    {
                        this.m_releaseTarget = BUFF_RELEASE_TARGET_SELF;
                    }

                    astrBuff = astrBuff.Substring(pos + 1);
                    pos = astrBuff.IndexOf('|');
                    // The interval is cut off the end before the type is parsed, so astrBuff holds
                    // only the type text when it reaches the TryParse below.
                    if (pos != -1)
                    {
                        if (!float.TryParse(astrBuff.Substring(pos + 1), out this.m_releaseInterval))
                        {
                            this.m_releaseInterval = 0.0f;
                        }
                        astrBuff = astrBuff.Substring(0, pos);
                    }
                    if (!int.TryParse(astrBuff, out this.m_releaseType))
                    {
                        this.m_releaseType = BUFF_RELEASE_TYPE_TRIGGER;
                    }
                }
                else if (!int.TryParse(astrBuff, out this.m_releaseTarget))
                {
                    this.m_releaseTarget = BUFF_RELEASE_TARGET_SELF;
                }
            }
        }

        public int getBuffType()
        {
            return m_buffType;
        }

        public int getIcon()
        {
            return icon;
        }

        public string getName()
        {
            return m_name;
        }

        public string getBuffDesc(params object[] paramName)
        {
            // A null params array (an explicit null argument) or an empty one returns the raw
            // description. Otherwise the placeholders are filled with string.Format; for example,
            // 'Attack +{0}%' with 5 gives 'Attack +5%'.
            string value = m_desc;

            if (paramName == null)
            {
                return value;
            }

            if (paramName.Length > 0)
            {
                try
                {
                    // If Format throws, the assignment never happens and value still holds the
                    // unformatted description, which the handler returns.
                    value = string.Format(value, paramName);
                }
                catch (Exception)
                {
                    string nowvalue = value;
                    char[] chars = nowvalue.ToCharArray();
                    int i = 0;
                    foreach (char c in chars)
                    {
                        String charStr = c.ToString();
                        if (charStr.Equals("{"))
                        {
                            i++;
                        }
                    }
                    return value;
                }
            }
            return value;
        }

        public string getKeyWord()
        {
            return m_keyWord;
        }

        public string getDesc()
        {
            return m_desc;
        }

        [Obsolete("old version")]
        public int getMaxLevel()
        {
            return 0;
        }

        [Obsolete("old version")]
        public int getTemplete()
        {
            return 0;
        }

        public int getActType()
        {
            return m_actType;
        }

        public int getReleaseTarget()
        {
            return m_releaseTarget;
        }

        public int getReleaseType()
        {
            return m_releaseType;
        }

        public float getReleaseInterval()
        {
            return m_releaseInterval;
        }

        public bool hasEffectAt(int index)
        {
            // An index outside the four effect slots reports false instead of throwing.
            if (index < 0 || index >= m_effectStates.Length)
            {
                return false;
            }
            return m_effectStates[index];
        }

        public string getEffectNameAt(int index)
        {
            // Checking the flag first means a slot that was never parsed, or whose text was empty,
            // yields an empty name and never reads m_effects.
            if (this.hasEffectAt(index))
            {
                return m_effects[index];
            }
            return string.Empty;
        }

        public int getEffectLocAt(int index)
        {
            if (this.hasEffectAt(index))
            {
                return m_effectLocs[index];
            }
            // An inactive or out-of-range slot falls back to the body anchor, which is the same
            // default used while parsing.
            return BUFF_LOC_BODY;
        }
    }
}
