/*
 * Describes one simulated opponent loaded from an XML row: identity and combat stats, a weapon
 * with buffs, equipment, talents, skills, lingshou skills, pet, avatar, MP and an attribute list.
 * initData reads the scalar attributes directly and passes each composite attribute to its own
 * parse method. That method splits the attribute into entries, then splits each entry into
 * integers and maps their positions to fields. Composite fields stay null when their attribute is
 * missing or empty, except m_attr, which initData always creates.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    public class SimulateNPCConfigData : BaseXmlConfigData
    {
        public const int TYPE_NONE = -1;        //用于服务器通知客户端时的默认类型
        public const int TYPE_PK_MATCH = 0;     //竞技场
        public const int TYPE_EXPEDITION = 1;    //远征NPC
        public const int TYPE_PK_SCORE = 2;     //天梯NPC

        private int m_rank;
        private string m_name;
        private int m_career;
        private int m_level;
        private int m_pkPower;
        private int m_quality;
        /// <summary>
        /// Starts at -1, but initData overwrites it with whatever getIntXmlAttribute yields for
        /// pet_id.
        /// </summary>
        private int m_petId = -1;
        private int m_weaponId;
        private int m_weaponLv;
        private int m_weaponAdvance;
        private int m_avatarId;
        /// <summary>
        /// Key/value pairs taken from the weapon attribute after its first two numbers.
        /// </summary>
        private List<KeyValuePair> m_weaponBuffs;
        /// <summary>
        /// One entry per usable equip item, holding up to four numbers in key, value, value2 and
        /// rate.
        /// </summary>
        private List<KeyValueVO> m_equips;
        private List<KeyValuePair> m_talents;
        private List<com.bridano.v2.skill.ClientSkillInfo> m_skills;
        private List<com.bridano.v2.skill.ClientLingShouSkillInfo> m_lingShouSkills;
        private List<KeyValuePair> m_attr;
        private int m_mp;


        public SimulateNPCConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // id, rank, career, level, pk_power, quality and weapon_advance go through int.Parse
            // and must be present and numeric. name may be absent and is then stored as null.
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_rank = int.Parse(xmlObj.Attribute("rank"));
            m_name = xmlObj.Attribute("name");
            m_career = int.Parse(xmlObj.Attribute("career"));
            m_level = int.Parse(xmlObj.Attribute("level"));
            m_pkPower = int.Parse(xmlObj.Attribute("pk_power"));
            m_quality = int.Parse(xmlObj.Attribute("quality"));
            m_weaponAdvance = int.Parse(xmlObj.Attribute("weapon_advance"));
            // These attributes are read with xmlObj.Attribute, which returns null when the
            // attribute is absent. Each parse method returns early on null or empty text and
            // leaves its field unset.
            parseWeapons(xmlObj.Attribute("weapon"));
            parseEquips(xmlObj.Attribute("equip"));
            parseTalents(xmlObj.Attribute("talent"));
            parseSkills(xmlObj.Attribute("skill"));
            parseLingShouSkills(xmlObj.Attribute("lingshou_skill"));
            m_avatarId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "avatar_id");
            m_petId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "pet_id");
            m_mp = ConfigDataUtility.getIntXmlAttribute(xmlObj, "mp");

            // Created before parsing, so getAttrList returns a list whenever initData has run. ','
            // and '|' are passed as the two separator arguments.
            m_attr = new List<KeyValuePair>();
            ConfigDataUtility.parseKeyValuePairList(ConfigDataUtility.getXmlAttribute(xmlObj, "attr"), ref m_attr, ',', '|');
        }

        protected void parseWeapons(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            // Weapon layout is weapon id, weapon level, then buff key/value pairs. Example: [1001,
            // 5, 3, 100, 4] gives id 1001, level 5 and one buff (3, 100).
            List<int> tempList = new List<int>();
            ConfigDataUtility.parseMultiKeyInt(value, ref tempList);
            if (tempList.Count > 0)
            {
                m_weaponId = tempList[0];
            }
            if (tempList.Count > 1)
            {
                m_weaponLv = tempList[1];
            }
            if (tempList.Count > 2)
            {
                // With exactly three numbers the list exists but stays empty. With two or fewer it
                // is never created, and getWeaponBuffs returns null.
                m_weaponBuffs = new List<KeyValuePair>();
                int len = tempList.Count;
                KeyValuePair tempKV = null;
                // Steps by two from index 2. The guard below stops at an unpaired trailing number,
                // which is why 4 in the example is dropped.
                for (int i = 2; i < len; i += 2)
                {
                    if (i + 1 >= tempList.Count)
                    {
                        break;
                    }
                    tempKV = new KeyValuePair();
                    tempKV.key = tempList[i];
                    tempKV.value = tempList[i + 1];
                    m_weaponBuffs.Add(tempKV);
                }
            }
        }

        protected void parseEquips(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            // Equip text is first split into entries and then each entry into integers.
            List<string> strList = new List<string>();
            ConfigDataUtility.parseMultiValue(value, ref strList);
            if (strList.Count <= 0)
            {
                return;
            }
            int len = strList.Count;
            List<int> tempList = null;
            KeyValueVO tempKV = null;
            // Created before the loop, so a non-empty attribute whose entries are all skipped
            // still yields an empty list rather than null.
            m_equips = new List<KeyValueVO>();
            for (int i = 0; i < len; i++)
            {
                // Empty entries, and entries that yield no integers, are skipped instead of adding
                // a zeroed item.
                if (string.IsNullOrEmpty(strList[i]))
                {
                    continue;
                }
                tempList = new List<int>();
                ConfigDataUtility.parseMultiKeyInt(strList[i], ref tempList);
                if (tempList.Count <= 0)
                {
                    continue;
                }
                // Positions missing from an entry keep what the KeyValueVO(0, 0) constructor set.
                // For example, [7, 2] fills only key 7 and value 2.
                tempKV = new KeyValueVO(0, 0);
                if (tempList.Count > 0)
                {
                    tempKV.m_key = tempList[0];
                }
                if (tempList.Count > 1)
                {
                    tempKV.m_value = tempList[1];
                }
                if (tempList.Count > 2)
                {
                    tempKV.m_value2 = tempList[2];
                }
                if (tempList.Count > 3)
                {
                    tempKV.m_rate = tempList[3];
                }
                m_equips.Add(tempKV);
            }
        }

        protected void parseTalents(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            List<string> strList = new List<string>();
            ConfigDataUtility.parseMultiValue(value, ref strList);
            if (strList.Count <= 0)
            {
                return;
            }
            int len = strList.Count;
            List<int> tempList = null;
            KeyValuePair tempKV = null;
            // Like m_equips, the list exists once the attribute is non-empty, even if every entry
            // is skipped.
            m_talents = new List<KeyValuePair>();
            for (int i = 0; i < len; i++)
            {
                if (string.IsNullOrEmpty(strList[i]))
                {
                    continue;
                }
                tempList = new List<int>();
                ConfigDataUtility.parseMultiKeyInt(strList[i], ref tempList);
                if (tempList.Count <= 0)
                {
                    continue;
                }
                // Only the first two integers of a talent entry are used, as key and value. Extra
                // integers are ignored, and a single integer leaves value at its default.
                tempKV = new KeyValuePair();
                if (tempList.Count > 0)
                {
                    tempKV.key = tempList[0];
                }
                if (tempList.Count > 1)
                {
                    tempKV.value = tempList[1];
                }
                m_talents.Add(tempKV);
            }
        }

        protected void parseSkills(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            List<string> strList = new List<string>();
            ConfigDataUtility.parseMultiValue(value, ref strList);
            if (strList.Count <= 0)
            {
                return;
            }
            int len = strList.Count;
            List<int> tempList = null;
            com.bridano.v2.skill.ClientSkillInfo tempKV = null;
            // Entry handling matches parseEquips: split into entries, skip empty ones, then map
            // integer positions.
            m_skills = new List<com.bridano.v2.skill.ClientSkillInfo>();
            for (int i = 0; i < len; i++)
            {
                if (string.IsNullOrEmpty(strList[i]))
                {
                    continue;
                }
                tempList = new List<int>();
                ConfigDataUtility.parseMultiKeyInt(strList[i], ref tempList);
                if (tempList.Count <= 0)
                {
                    continue;
                }
                // Position order is id, real skill id, level, rank level. Each Specified flag is
                // set only when its position exists, so [101, 2] marks realSkillID as set while
                // level and ranklevel stay unset.
                tempKV = new com.bridano.v2.skill.ClientSkillInfo();
                if (tempList.Count > 0)
                {
                    tempKV.id = tempList[0];
                }
                if (tempList.Count > 1)
                {
                    tempKV.realSkillID = tempList[1];
                    tempKV.realSkillIDSpecified = true;
                }
                if (tempList.Count > 2)
                {
                    tempKV.level = tempList[2];
                    tempKV.levelSpecified = true;
                }
                if (tempList.Count > 3)
                {
                    tempKV.ranklevel = tempList[3];
                    tempKV.ranklevelSpecified = true;
                }
                m_skills.Add(tempKV);
            }
        }

        /// <summary>
        /// 解析灵兽技能数据
        /// 模拟NPC上阵灵兽技能，0表示没上
        /// </summary>
        /// <param name="value"></param>
        protected void parseLingShouSkills(string value)
        {
            // Entry handling matches parseSkills, but the order is lingshou id, level, rank level,
            // skill id. lingshouid is assigned without setting any flag.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            List<string> strList = new List<string>();
            ConfigDataUtility.parseMultiValue(value, ref strList);
            if (strList.Count <= 0)
            {
                return;
            }
            int len = strList.Count;
            List<int> tempList = null;
            com.bridano.v2.skill.ClientLingShouSkillInfo tempKV = null;
            m_lingShouSkills = new List<com.bridano.v2.skill.ClientLingShouSkillInfo>();
            for (int i = 0; i < len; i++)
            {
                if (string.IsNullOrEmpty(strList[i]))
                {
                    continue;
                }
                tempList = new List<int>();
                ConfigDataUtility.parseMultiKeyInt(strList[i], ref tempList);
                if (tempList.Count <= 0)
                {
                    continue;
                }
                tempKV = new com.bridano.v2.skill.ClientLingShouSkillInfo();
                if (tempList.Count > 0)
                {
                    tempKV.lingshouid = tempList[0];
                }
                if (tempList.Count > 1)
                {
                    tempKV.level = tempList[1];
                    tempKV.levelSpecified = true;
                }
                if (tempList.Count > 2)
                {
                    tempKV.ranklevel = tempList[2];
                    tempKV.ranklevelSpecified = true;
                }
                if (tempList.Count > 3)
                {
                    // Example: [3, 10, 2, 55] sets lingshouid 3, level 10, ranklevel 2 and
                    // skill_id 55, with all three flags true.
                    tempKV.skill_id = tempList[3];
                    tempKV.skill_idSpecified = true;
                }
                m_lingShouSkills.Add(tempKV);
            }
        }

        public string getName()
        {
            return m_name;
        }

        public List<KeyValuePair> getAttrList()
        {
            // Always non-null after initData, unlike the other list getters.
            return m_attr;
        }

        public int getRank()
        {
            return m_rank;
        }

        public int getCareer()
        {
            return m_career;
        }

        public int getLevel()
        {
            return m_level;
        }

        public int getPkPower()
        {
            return m_pkPower;
        }

        public int getQuality()
        {
            return m_quality;
        }

        public int getWeaponId()
        {
            return m_weaponId;
        }

        public int getWeaponLv()
        {
            return m_weaponLv;
        }

        public int getWeaponAdvance()
        {
            return m_weaponAdvance;
        }

        public List<KeyValuePair> getWeaponBuffs()
        {
            // Null unless the weapon attribute held more than two numbers.
            return m_weaponBuffs;
        }

        public List<KeyValueVO> getEquips()
        {
            // Null when the equip attribute was missing or empty.
            return m_equips;
        }

        public List<KeyValuePair> getTalents()
        {
            // Null when the talent attribute was missing or empty.
            return m_talents;
        }

        public List<com.bridano.v2.skill.ClientSkillInfo> getSkills()
        {
            // Null when the skill attribute was missing or empty.
            return m_skills;
        }

        /// <summary>
        /// 获取灵兽技能数据
        /// </summary>
        /// <returns></returns>
        public List<com.bridano.v2.skill.ClientLingShouSkillInfo> getLingShouSkills()
        {
            // Null when lingshou_skill was missing or empty.
            return m_lingShouSkills;
        }

        public int getAvatarID()
        {
            return m_avatarId;
        }

        public int getPetID()
        {
            return m_petId;
        }

        public int getMP()
        {
            return m_mp;
        }
    }
}
