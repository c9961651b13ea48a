/*
 * Builds one guide trigger record from an XML row entirely in the constructor: scalar attributes
 * go through ConfigDataUtility readers, and func_guide and type_ex are parsed into lists of
 * KeyValuePair. Nothing is computed after loading, except that getIntValue1 and getIntValue2 parse
 * their strings on every call. Getters hand back the stored fields themselves, including the list
 * instances, and m_type and m_value1 are also public, writable fields.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using System.Security;

    /// <summary>
    /// One row of the guide trigger table, linking a trigger type and its values to a guide id.
    /// </summary>
    public class GuideTriggerConfigData : BaseXmlConfigData
    {
        private int m_guideId;
        private int m_judgeLv;
        /// <summary>
        /// Public and writable, so code outside the class can change what getType returns after
        /// loading.
        /// </summary>
        public int m_type;
        /// <summary>
        /// Public as well; getIntValue1 parses this field on each call, so assigning it later
        /// changes that method's result or makes it throw.
        /// </summary>
        public string m_value1 = string.Empty;
        private string m_value2 = string.Empty;
        /// <summary>
        /// Both lists exist before the constructor body runs, and are then passed by ref to
        /// parseKeyValuePairList, which can fill them or replace them.
        /// </summary>
        private List<KeyValuePair> m_funcGuides = new List<KeyValuePair>();
        private List<KeyValuePair> m_extraConditions = new List<KeyValuePair>();
        /// <summary>
        /// Trigger codes are plain ints with no enum, so nothing here stops m_type from holding a
        /// value outside this set.
        /// </summary>
        public const int TRIGGER_TYPE_MEDIATOR = 500;
        public const int TRIGGER_TYPE_MEDIATOR_CLOSE = 499;
        public const int TRIGGER_TYPE_SYSTEM = 501;
        public const int TRIGGER_TYPE_ENTERSCENE = 502;
        public const int TRIGGER_TYPE_SCENETRIGGER = 503;
        public const int TRIGGER_TYPE_PREGUIDE = 504;
        public const int TRIGGER_TYPE_PREPARELOADSCENE = 505;
        public const int TRIGGER_TYPE_FIRST_ENTER_SCENE_1 = 0x22b;
        public const int TRIGGER_TYPE_COPY_END = 506;
        public const int TRIGGER_TYPE_KILL_BOSS = 507;
        public const int TRIGGER_TYPE_LANDING_ISLAND_END = 600;
        public const int TRIGGER_TYPE_LEAVE_ISLAND_END = 601;
        public const int TRIGGER_TYPE_OPEN_BOX_END = 700;
        public const int TRIGGER_TYPE_ACCEPT_TASK_PROMPT_OVER = 55;
        public const int TRIGGER_TYPE_COMMIT_TASK_PROMPT_OVER = 66;
        public const int TRIGGER_TYPE_COMPLETE_TASK_PROMPT_OVER = 77;
        public const int TRIGGER_TYPE_PROGRESS_TASK_PROMPT_OVER = 88;
        public const int TRIGGER_TYPE_CAN_ACCEPT_TASK = 1;
        public const int TRIGGER_TYPE_CAN_OP_SYS = 800;
        public const int TRIGGER_TYPE_ISLAND_AWARD = 900;
        public const int TRIGGER_TYPE_WIPE_COPY = 901;
        /// <summary>
        /// These value codes sit in their own list of constants, apart from the trigger type codes
        /// above.
        /// </summary>
        public const int TRIGGER_VALUE_OP_SYS_ROLE_TALENT = 11;
        public const int TRIGGER_VALUE_OP_SYS_ROLE_RANKUP = 12;
        public const int TRIGGER_VALUE_OP_SYS_SKILL_LEVELUP = 0x15;
        public const int TRIGGER_VALUE_OP_SYS_SKILL_RANKUP = 0x16;
        public const int TRIGGER_VALUE_OP_SYS_SKILL_NEW = 0x17;
        public const int TRIGGER_VALUE_OP_SYS_SKILL_RANKUP_AOYI = 0x18;
        public const int TRIGGER_VALUE_OP_SYS_WEAPON_LEVELUP = 0x1f;
        public const int TRIGGER_VALUE_OP_SYS_WEAPON_RANKUP = 0x20;
        public const int TRIGGER_VALUE_OP_SYS_WEAPON_BUF_FILL = 0x21;
        public const int TRIGGER_VALUE_OP_SYS_WEAPON_CHANGE = 0x22;
        public const int TRIGGER_VALUE_OP_SYS_PET_FEED = 0x29;
        public const int TRIGGER_VALUE_OP_SYS_PET_RANKUP = 0x2a;
        public const int TRIGGER_VALUE_OP_SYS_SPRITE_CALL = 0x2b;
        public const int TRIGGER_VALUE_OP_SYS_ACTIVITY_REACH = 0x51;
        public const int TRIGGER_VALUE_OP_SYS_COMPOSE_WEAPON = 0x5b;
        public const int TRIGGER_VALUE_OP_SYS_COMPOSE_FOOD = 0x5c;
        public const int TRIGGER_VALUE_OP_HAS_GANG = 0x5d;
        public const int TRIGGER_VALUE_OP_CAN_EQUIP_DECORATE_FULL = 0x5e;
        public const int TRIGGER_VALUE_OP_CAN_EQUIP_DECORATE_0 = 0x5f;
        public const int TRIGGER_VALUE_OP_CAN_EQUIP_DECORATE_1 = 0x60;
        public const int TRIGGER_VALUE_OP_CAN_EQUIP_DECORATE_2 = 0x61;
        public const int TRIGGER_VALUE_OP_CAN_EQUIP_DECORATE_3 = 0x62;
        public const int TRIGGER_VALUE_OP_CAN_EQUIP_DECORATE_4 = 0x63;
        public const int TRIGGER_VALUE_OP_CAN_EQUIP_DECORATE_5 = 100;
        public const int TRIGGER_VALUE_OP_CAN_WASH_DECORATE_FULL = 0x65;
        public const int TRIGGER_VALUE_OP_CAN_WASH_DECORATE_0 = 0x66;
        public const int TRIGGER_VALUE_OP_CAN_WASH_DECORATE_1 = 0x67;
        public const int TRIGGER_VALUE_OP_CAN_WASH_DECORATE_2 = 0x68;
        public const int TRIGGER_VALUE_OP_CAN_WASH_DECORATE_3 = 0x69;
        public const int TRIGGER_VALUE_OP_CAN_WASH_DECORATE_4 = 0x6a;
        public const int TRIGGER_VALUE_OP_CAN_WASH_DECORATE_5 = 0x6b;
        public const int TRIGGER_VALUE_OP_LINGSHOU_1_CAN_ACTIVE = 0x6c;
        public const int TRIGGER_VALUE_OP_LINGSHOU_UNEQUIP = 0x6d;
        public const int TRIGGER_VALUE_OP_LINGSHI_UNEQUIP_1_3 = 110;
        public const int TRIGGER_VALUE_OP_NPET_CAN_EQUIP = 0x6f;
        public const int TRIGGER_VALUE_OP_LINGQI_UNDER_LEVEL_2 = 0x70;
        public const int TRIGGER_VALUE_OP_STONE_CAN_BE_EQUIP = 0x71;
        public const int TRIGGER_VALUE_OP_PET_COPY_DONE = 0x72;

        public GuideTriggerConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
            this.m_id = ConfigDataUtility.getIntXmlAttribute(xmlObj, "id");
            this.m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
            // value_1 and value_2 are kept as raw strings; numeric conversion is left to the
            // getIntValue methods, so a non-numeric value loads without error.
            this.m_value1 = ConfigDataUtility.getXmlAttribute(xmlObj, "value_1");
            this.m_value2 = ConfigDataUtility.getXmlAttribute(xmlObj, "value_2");
            this.m_guideId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "guide_id");
            this.m_judgeLv = ConfigDataUtility.getIntXmlAttribute(xmlObj, "judge_lv");
            // Trim runs on the returned string directly, so this relies on getXmlAttribute giving
            // a non-null string for a missing func_guide or type_ex.
            string attrText = ConfigDataUtility.getXmlAttribute(xmlObj, "func_guide").Trim();
            // Pairs are separated by '|' and key from value by ','.
            ConfigDataUtility.parseKeyValuePairList(attrText, ref this.m_funcGuides, '|', ',');
            // type_ex reuses attrText and the same separators, so it follows the func_guide
            // format, e.g. "3,1|4,2" is meant to give the pairs (3,1) and (4,2).
            attrText = ConfigDataUtility.getXmlAttribute(xmlObj, "type_ex").Trim();
            ConfigDataUtility.parseKeyValuePairList(attrText, ref this.m_extraConditions, '|', ',');
        }

        /// <summary>
        /// Returns the list this row owns, not a copy, so a caller that edits it changes what every
        /// later reader of this row sees.
        /// </summary>
        public List<KeyValuePair> getExtraConditions()
        {
            return this.m_extraConditions;
        }

        public List<KeyValuePair> getFuncGuides()
        {
            return this.m_funcGuides;
        }

        public int getGuideId()
        {
            return this.m_guideId;
        }

        /// <summary>
        /// int.Parse runs on every call and throws if value_1 is empty or not a number; only call
        /// this for trigger types whose value is numeric.
        /// </summary>
        public int getIntValue1()
        {
            // Parsing on every call means repeated reads redo the work and a failure shows up at
            // the call site, not at load time.
            return int.Parse(this.m_value1);
        }

        /// <summary>
        /// Same as getIntValue1: throws on an empty or non-numeric value_2.
        /// </summary>
        public int getIntValue2()
        {
            return int.Parse(this.m_value2);
        }

        public int getJudgeLv()
        {
            return this.m_judgeLv;
        }

        /// <summary>
        /// Reads the same public field that m_type exposes, so any outside assignment is reflected
        /// here.
        /// </summary>
        public int getType()
        {
            return this.m_type;
        }

        public string getValue1()
        {
            // Returns the raw attribute text, which suits trigger types whose value is not
            // numeric; use getIntValue1 only when it is.
            return this.m_value1;
        }

        public string getValue2()
        {
            return this.m_value2;
        }
    }
}
