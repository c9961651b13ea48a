/*
 * Turns one role's XML element into typed settings for movement, attacks, hit reactions, death and
 * audio, and serves them back through getters. The constructor gives every collection an empty
 * starting value. initData then reads each attribute through ConfigDataUtility, splitting
 * multi-section attack strings into one id list per section and pairing ground skills with sky
 * skills. The getters return those values, falling back to section 0, null, -1 or a zero vector
 * when data is missing. Broken-stage data and the multi-role dictionary come in through their own
 * calls. CareerDefine maps career numbers to localized names and indices, and RoleBrokenInfo and
 * RoleProtectedVo hold plain data.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using UnityEngine;

    /// <summary>
    /// Static helpers around career numbers; nothing here holds state.
    /// </summary>
    public class CareerDefine
    {
        /// <summary>
        /// The four career numbers, in the same order as the CAREER_1 to CAREER_4 enum values.
        /// </summary>
        public static readonly int[] careerIdList = new int[] { 1, 2, 3, 4 };

        /// <summary>
        /// Looks up the shared common-string table at a fixed base offset plus the career number,
        /// so consecutive careers read consecutive entries. Career 1 reads entry 0x43 and career 4
        /// reads entry 0x46.
        /// </summary>
        public static string getCareerName(int career)
        {
            return LanguageConfig.instance.getCommonString(0x42 + career, new object[0]);
        }

        /// <summary>
        /// Maps career 1, 2 and 3 to 0, 1 and 2. Every other input, including 4, 0 and negatives,
        /// gives -1, so callers must check for -1 before using the result as an index.
        /// </summary>
        public static int getCareerIndex(int career)
        {
            if (career == 1)
            {
                return 0;
            }
            if (career == 2)
            {
                return 1;
            }
            if (career == 3)
            {
                return 2;
            }
            return -1;
        }

        /// <summary>
        /// CAREER_COUNT shares the value 4 with CAREER_4, so converting the number 4 back to this
        /// enum can yield either name.
        /// </summary>
        public enum CareerType
        {
            CAREER_1 = 1,
            CAREER_2 = 2,
            CAREER_3 = 3,
            CAREER_4 = 4,
            CAREER_COUNT = 4,
        }
    }

    /// <summary>
    /// One damage stage of a role, filled by RoleConfigData.parseMultBroken and chosen by
    /// getBrokenInfo.
    /// </summary>
    public class RoleBrokenInfo
    {
        public int m_nBlood;
        public int m_nMode;
        public int m_nTexture;

        /// <summary>
        /// Every field starts at -1, and each stays -1 unless its part of the mult_broken string is
        /// present.
        /// </summary>
        public RoleBrokenInfo()
        {
            this.m_nBlood = -1;
            this.m_nMode = -1;
            this.m_nTexture = -1;
        }
    }

    /// <summary>
    /// Holds one role's parsed configuration. Most fields are written only by initData and read
    /// through matching getters.
    /// </summary>
    public class RoleConfigData : BaseXmlConfigData
    {
        private Point4 m_behitPoint4;
        /// <summary>
        /// Each of these list-of-lists fields holds one inner id list per section of its attribute.
        /// The index-taking getters choose a section from it.
        /// </summary>
        private List<List<int>> m_commonAttackListList;
        private List<List<int>> m_commonAttackInSkyListList;
        private List<List<int>> m_commonRunAttackInSkyListList;
        private List<List<int>> m_skillAttackListList;
        private List<List<int>> m_skillAttackInSkyListList;
        private List<List<int>> m_remoteAttackListList;
        private List<int> m_lUnskillEffects;
        /// <summary>
        /// Maps each ground skill id in section 0 of skills_attack_list to the sky skill at the
        /// same position. It is created in initData, so GetSkillInSkyBySkill must not run before
        /// initData.
        /// </summary>
        private Dictionary<int, int> m_dicSkill2SkillSky;
        private List<List<int>> m_runAttackListList;
        private List<int> m_jumpAttackList;
        private List<int> m_bigSkillsAttackList;
        private List<int> m_uniqueSkillsAttackList;
        private List<float> m_jumpSpeedList;
        private List<float> m_jumpRunSpeedList;
        public BeAttackScope m_beAttackScope;
        private Vector2 m_walkSpeed;
        private Vector2 m_runSpeed;
        private Vector2 m_cityWalkSpeed;
        private Vector2 m_warningAttackSpeed;
        private List<Vector2> m_warningDefList;
        private KeyValuePair m_protectKeyValue;
        private int m_modelID;
        private float m_gravity;
        private int m_friction;
        private int m_pkAi;
        private float m_bounceScale;
        private int m_energyLevel;
        private int m_growID;
        private int m_nBeattackStart;
        private bool m_bIgnoreBeattackTime;
        private Vector3 m_beAttackMoveSpeed;
        private Vector3 m_beAttackFlyMoveSpeed;
        private Vector3 m_beAttackFallMoveSpeed;
        private int m_nProtectedResume;
        private int m_behitY;
        private int m_autoAi;
        private Point4 m_attackRect;
        private int m_nProtected;
        private string m_name;
        private string m_beattackVocal;
        private string m_beattack2Vocal;
        private string m_jumpVocal;
        private bool m_noShadow;
        private List<int> m_missileModelList;
        private List<int> m_vKillModes;
        /// <summary>
        /// Stages in the order they appear in mult_broken. getBrokenInfo scans them in that order.
        /// </summary>
        private List<RoleBrokenInfo> m_listBreakens;
        protected float m_fAttackTimeGap;
        protected int m_nDeadEffect;
        protected int m_deadBehavior;
        protected string m_deadAudio = string.Empty;
        private Vector2 m_deadFlySpeed;
        private int m_beAttackEffect;
        public int m_nDodgeSkill;
        /// <summary>
        /// Stays null until parseMultiRoleConfigData stores a dictionary in it.
        /// </summary>
        private Dictionary<int, MultiRoleConfigData> m_sectionRoleConfigData;
        public List<int> m_hostInitCharSkillListID;
        private bool m_hasFootStep;
        private string m_defaultFootStep = string.Empty;
        private bool m_isStatic;
        /// <summary>
        /// Set by the first parseMultiRoleConfigData call so that later calls change nothing.
        /// </summary>
        private bool m_hasParseMultiRoleConfigData;
        public const int MODEL_DEFAULT_HEIGHT = 200;
        public const int MODEL_DEFAULT_WIDTH = 80;

        /// <summary>
        /// Creates empty lists and default values so the list getters return empty lists rather
        /// than null before any parsing. m_nBeattackStart starts at 1, but initData overwrites it
        /// from be_attack_count.
        /// </summary>
        public RoleConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
            this.m_behitPoint4 = new Point4();
            this.m_commonAttackListList = new List<List<int>>();
            this.m_commonAttackInSkyListList = new List<List<int>>();
            this.m_commonRunAttackInSkyListList = new List<List<int>>();
            this.m_skillAttackListList = new List<List<int>>();
            this.m_skillAttackInSkyListList = new List<List<int>>();
            this.m_remoteAttackListList = new List<List<int>>();
            this.m_runAttackListList = new List<List<int>>();
            this.m_jumpAttackList = new List<int>();
            this.m_bigSkillsAttackList = new List<int>();
            this.m_uniqueSkillsAttackList = new List<int>();
            this.m_jumpSpeedList = new List<float>();
            this.m_jumpRunSpeedList = new List<float>();
            this.m_walkSpeed = new Vector2();
            this.m_runSpeed = new Vector2();
            this.m_cityWalkSpeed = new Vector2();
            this.m_protectKeyValue = new KeyValuePair();
            this.m_beAttackMoveSpeed = new Vector3();
            this.m_beAttackFlyMoveSpeed = new Vector3();
            this.m_beAttackFallMoveSpeed = new Vector3();
            this.m_attackRect = new Point4();
            this.m_listBreakens = new List<RoleBrokenInfo>();
            this.m_nBeattackStart = 1;
            this.m_beAttackScope = new BeAttackScope();
            this.m_bIgnoreBeattackTime = false;
            this.m_warningDefList = new List<Vector2>();
            this.m_lUnskillEffects = new List<int>();
            this.m_missileModelList = new List<int>();
            this.m_vKillModes = new List<int>();
        }

        /// <summary>
        /// Returns null until parseMultiRoleConfigData has stored a dictionary. It also returns
        /// null when that first call passed false or null. The caller gets the same dictionary
        /// instance that was passed in.
        /// </summary>
        public Dictionary<int, MultiRoleConfigData> getMultiRoleDictionary()
        {
            return this.m_sectionRoleConfigData;
        }

        public Point4 getAttackRect()
        {
            return this.m_attackRect;
        }

        public int getAutoAI()
        {
            return this.m_autoAi;
        }

        public int getBehitY()
        {
            return this.m_behitY;
        }

        public int getBeAttackEffect()
        {
            return this.m_beAttackEffect;
        }

        public Vector3 getBeAttackFallMoveSpeed()
        {
            return this.m_beAttackFallMoveSpeed;
        }

        public Vector3 getBeAttackFlyMoveSpeed()
        {
            return this.m_beAttackFlyMoveSpeed;
        }

        public Vector3 getBeAttackMoveSpeed()
        {
            return this.m_beAttackMoveSpeed;
        }

        public Point4 getBehitPoint4()
        {
            return this.m_behitPoint4;
        }

        public string getBeattackVocal()
        {
            return this.m_beattackVocal;
        }

        public string getBeattack2Vocal()
        {
            return this.m_beattack2Vocal;
        }

        public string getJumpVocal()
        {
            return this.m_jumpVocal;
        }

        public float getBounceScale()
        {
            return this.m_bounceScale;
        }

        public float getAttackTimeGap()
        {
            return this.m_fAttackTimeGap;
        }

        /// <summary>
        /// Returns null when no sections were parsed. An index past the last section falls back to
        /// section 0 instead of throwing. A negative index still throws from the List indexer.
        /// Example: with 2 sections, index 5 returns section 0 and index 1 returns section 1.
        /// getCommonRunAttackInSkyList, getCommonAttackList, getRemoteAttackList, getRunAttackList,
        /// getSkillsAttackInSkyList and getSkillsAttackList follow the same rule.
        /// </summary>
        public List<int> getCommonAttackInSkyList(int index = 0)
        {
            if (this.m_commonAttackInSkyListList.Count == 0)
            {
                return null;
            }
            if (index >= this.m_commonAttackInSkyListList.Count)
            {
                return this.m_commonAttackInSkyListList[0];
            }
            return this.m_commonAttackInSkyListList[index];
        }

        public List<int> getCommonRunAttackInSkyList(int index = 0)
        {
            if (this.m_commonRunAttackInSkyListList.Count == 0)
            {
                return null;
            }
            if (index >= this.m_commonRunAttackInSkyListList.Count)
            {
                return this.m_commonRunAttackInSkyListList[0];
            }
            return this.m_commonRunAttackInSkyListList[index];
        }

        public List<int> getCommonAttackList(int index = 0)
        {
            if (this.m_commonAttackListList.Count == 0)
            {
                return null;
            }
            if (index >= this.m_commonAttackListList.Count)
            {
                return this.m_commonAttackListList[0];
            }
            return this.m_commonAttackListList[index];
        }

        public Vector2 getCityWalkSpeed()
        {
            return this.m_cityWalkSpeed;
        }

        public Vector2 getRunSpeed()
        {
            return this.m_runSpeed;
        }

        public float getGravityFactor()
        {
            return this.m_gravity;
        }

        public int getFrictionFactor()
        {
            return this.m_friction;
        }

        public int getEnergyLevel()
        {
            return this.m_energyLevel;
        }

        public int getGrowID()
        {
            return this.m_growID;
        }

        public List<int> getJumpAttackList()
        {
            return this.m_jumpAttackList;
        }

        public Vector2 getDeadFlySpeed()
        {
            return this.m_deadFlySpeed;
        }

        public int getDeadBehavior()
        {
            return this.m_deadBehavior;
        }

        public string getDeadAudio()
        {
            return this.m_deadAudio;
        }

        public int getDeadEffect()
        {
            return this.m_nDeadEffect;
        }

        /// <summary>
        /// count is 1-based: count 1 reads element 0. A count above the number of parsed values
        /// returns -1f as a "not configured" marker. A count of 0 or less indexes -1 or below and
        /// throws. Example: with jump_run_speed holding two values, count 2 returns the second and
        /// count 3 returns -1f.
        /// </summary>
        public float getJumpRunSpeed(int count = 1)
        {
            if (count > this.m_jumpRunSpeedList.Count)
            {
                return -1f;
            }
            return this.m_jumpRunSpeedList[count - 1];
        }

        /// <summary>
        /// Uses the same 1-based rule and -1f result as getJumpRunSpeed, applied to the jump_speed
        /// values.
        /// </summary>
        public float getJumpSpeed(int count = 1)
        {
            if (count > this.m_jumpSpeedList.Count)
            {
                return -1f;
            }
            return this.m_jumpSpeedList[count - 1];
        }

        public List<int> getKillModeList()
        {
            return this.m_vKillModes;
        }

        public int getModelID()
        {
            return this.m_modelID;
        }

        public List<int> getMissileModelList()
        {
            return this.m_missileModelList;
        }

        public string getName()
        {
            return this.m_name;
        }

        public int getPKAI()
        {
            return this.m_pkAi;
        }

        public KeyValuePair getProtectPair()
        {
            return this.m_protectKeyValue;
        }

        public int getProtectedResume()
        {
            return this.m_nProtectedResume;
        }

        public int getProtectedValue()
        {
            return this.m_nProtected;
        }

        public List<int> getRemoteAttackList(int index = 0)
        {
            if (this.m_remoteAttackListList.Count == 0)
            {
                return null;
            }
            if (index >= this.m_remoteAttackListList.Count)
            {
                return this.m_remoteAttackListList[0];
            }
            return this.m_remoteAttackListList[index];
        }

        public List<int> getRunAttackList(int index = 0)
        {
            if (this.m_runAttackListList.Count == 0)
            {
                return null;
            }
            if (index >= this.m_runAttackListList.Count)
            {
                return this.m_runAttackListList[0];
            }
            return this.m_runAttackListList[index];
        }

        public List<int> getSkillsAttackInSkyList(int index = 0)
        {
            if (this.m_skillAttackInSkyListList.Count == 0)
            {
                return null;
            }
            if (index >= this.m_skillAttackInSkyListList.Count)
            {
                return this.m_skillAttackInSkyListList[0];
            }
            return this.m_skillAttackInSkyListList[index];
        }

        /// <summary>
        /// Reads the ground-to-sky mapping built in initData from section 0 of the two skill lists.
        /// </summary>
        public int GetSkillInSkyBySkill(int skill)
        {
            int skySkill = -1;
            // TryGetValue sets skySkill to default(int) (0) on a miss, which overwrites the -1 set
            // above. A miss therefore also returns 0.
            this.m_dicSkill2SkillSky.TryGetValue(skill, out skySkill);
            return skySkill;
        }

        public List<int> getHostInitSkillList()
        {
            return this.m_hostInitCharSkillListID;
        }

        public List<int> getSkillsAttackList(int index = 0)
        {
            if (this.m_skillAttackListList.Count == 0)
            {
                return null;
            }
            if (index >= this.m_skillAttackListList.Count)
            {
                return this.m_skillAttackListList[0];
            }
            return this.m_skillAttackListList[index];
        }

        public int getSound(int action)
        {
            return 0;
        }

        public List<int> getUnskillEffects()
        {
            return this.m_lUnskillEffects;
        }

        public List<int> getUniqueSkillsAttackList()
        {
            return this.m_uniqueSkillsAttackList;
        }

        public Vector2 getWalkSpeed()
        {
            return this.m_walkSpeed;
        }

        public Vector2 getWarningAttackSpeed()
        {
            return this.m_warningAttackSpeed;
        }

        /// <summary>
        /// Returns the first warning_def_speed entry, or a zero vector when warning_def_speed was
        /// empty or absent.
        /// </summary>
        public Vector2 getWarningDefenceSpeed()
        {
            if (this.m_warningDefList.Count > 0)
            {
                return this.m_warningDefList[0];
            }
            return new Vector2();
        }

        /// <summary>
        /// Prefers the second entry and falls back to the first, so a single-entry config gives the
        /// same value as getWarningDefenceSpeed. With no entries it returns a zero vector.
        /// </summary>
        public Vector2 getWarningDefenceSpeed2()
        {
            if (this.m_warningDefList.Count > 1)
            {
                return this.m_warningDefList[1];
            }
            if (this.m_warningDefList.Count == 1)
            {
                return this.m_warningDefList[0];
            }
            return new Vector2();
        }

        public bool hasFootStep()
        {
            return this.m_hasFootStep;
        }

        public string getDefaultFootStep()
        {
            return this.m_defaultFootStep;
        }

        public bool ifNOShadow()
        {
            return this.m_noShadow;
        }

        public bool isStatic()
        {
            return this.m_isStatic;
        }

        public int GetDodgeSkill()
        {
            return this.m_nDodgeSkill;
        }

        /// <summary>
        /// Fills every field from the role's XML attributes in a fixed order. The skill-to-sky
        /// mapping must be built after skills_attack_list and skills_attack_list_in_sky are parsed,
        /// because it reads both. A missing behit_scope or a non-numeric fx_be_attack or
        /// unskill_effect entry makes this method throw partway through. Fields assigned later then
        /// keep their earlier values.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            this.m_modelID = ConfigDataUtility.getIntXmlAttribute(xmlObj, "model_id");
            ConfigDataUtility.parsePoint(ConfigDataUtility.getXmlAttribute(xmlObj, "walk_speed"), ref this.m_walkSpeed);
            ConfigDataUtility.parsePoint(ConfigDataUtility.getXmlAttribute(xmlObj, "run_speed"), ref this.m_runSpeed);
            ConfigDataUtility.parsePoint(ConfigDataUtility.getXmlAttribute(xmlObj, "city_walk_speed"), ref this.m_cityWalkSpeed);
            ConfigDataUtility.parseMultiSectionFloat(ConfigDataUtility.getXmlAttribute(xmlObj, "jump_speed"), ref this.m_jumpSpeedList);
            ConfigDataUtility.parseMultiSectionFloat(ConfigDataUtility.getXmlAttribute(xmlObj, "jump_run_speed"), ref this.m_jumpRunSpeedList);
            ConfigDataUtility.parsePoint(ConfigDataUtility.getXmlAttribute(xmlObj, "warning_att_speed"), ref this.m_warningAttackSpeed);
            // warning_def_speed is optional: when it is empty, m_warningDefList stays as the
            // constructor left it, and the warning-defence getters return a zero vector.
            string xmlAttribute = ConfigDataUtility.getXmlAttribute(xmlObj, "warning_def_speed");
            if (xmlAttribute.Length > 0)
            {
                ConfigDataUtility.parseKeyValueFloatPairList(xmlAttribute, ref this.m_warningDefList, ',', '|');
            }
            List<float> items = new List<float>();
            // behit_scope must hold at least two values, or the indexing below throws. Both are
            // divided by 100 to get world units. For example, "50*180" gives a radius of 0.5 and a
            // height of 1.8.
            ConfigDataUtility.parseMultiSectionFloat(ConfigDataUtility.getXmlAttribute(xmlObj, "behit_scope"), ref items);
            this.m_beAttackScope.radius = ((float) items[0]) / 100f;
            this.m_beAttackScope.height = ((float) items[1]) / 100f;
            this.m_behitY = ConfigDataUtility.getIntXmlAttribute(xmlObj, "behit_y");
            this.m_hostInitCharSkillListID = new List<int>();
            ConfigDataUtility.splitInt(ConfigDataUtility.getXmlAttribute(xmlObj, "init_char_skill_id_list"), ',', ref this.m_hostInitCharSkillListID);
            // multiStrings is one scratch list reused for every multi-section attribute below, so
            // it is cleared before each parse. Without the clears, sections from the previous
            // attribute would be added again.
            List<string> multiStrings = new List<string>();
            List<int> idList = null;
            multiStrings.Clear();
            ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "common_attack_list"), ref multiStrings);
            this.m_commonAttackListList.Clear();
            // Each section becomes its own new List<int>. Reusing one list would make every stored
            // section share the same contents.
            foreach (string section in multiStrings)
            {
                idList = new List<int>();
                ConfigDataUtility.parseMultiValueInt(section, ref idList);
                this.m_commonAttackListList.Add(idList);
            }
            multiStrings.Clear();
            ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "remote_attack_list"), ref multiStrings);
            this.m_remoteAttackListList.Clear();
            foreach (string section in multiStrings)
            {
                idList = new List<int>();
                ConfigDataUtility.parseMultiValueInt(section, ref idList);
                this.m_remoteAttackListList.Add(idList);
            }
            // The two in-sky common attack lists are optional and are parsed only when their
            // attribute is non-empty. When absent they stay empty, so their getters return null.
            xmlAttribute = ConfigDataUtility.getXmlAttribute(xmlObj, "common_attack_list_in_sky");
            if (xmlAttribute.Length > 0)
            {
                multiStrings.Clear();
                ConfigDataUtility.parseMultiSection(xmlAttribute, ref multiStrings);
                foreach (string section in multiStrings)
                {
                    idList = new List<int>();
                    ConfigDataUtility.parseMultiValueInt(section, ref idList);
                    this.m_commonAttackInSkyListList.Add(idList);
                }
            }
            xmlAttribute = ConfigDataUtility.getXmlAttribute(xmlObj, "common_run_attack_list_in_sky");
            if (xmlAttribute.Length > 0)
            {
                multiStrings.Clear();
                ConfigDataUtility.parseMultiSection(xmlAttribute, ref multiStrings);
                foreach (string section in multiStrings)
                {
                    idList = new List<int>();
                    ConfigDataUtility.parseMultiValueInt(section, ref idList);
                    this.m_commonRunAttackInSkyListList.Add(idList);
                }
            }
            multiStrings.Clear();
            ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "skills_attack_list"), ref multiStrings);
            foreach (string section in multiStrings)
            {
                idList = new List<int>();
                ConfigDataUtility.parseMultiValueInt(section, ref idList);
                this.m_skillAttackListList.Add(idList);
            }
            // Optional like the other sky lists. When it is absent the skill-to-sky mapping below
            // stays empty.
            xmlAttribute = ConfigDataUtility.getXmlAttribute(xmlObj, "skills_attack_list_in_sky");
            if (xmlAttribute.Length > 0)
            {
                multiStrings.Clear();
                ConfigDataUtility.parseMultiSection(xmlAttribute, ref multiStrings);
                foreach (string section in multiStrings)
                {
                    idList = new List<int>();
                    ConfigDataUtility.parseMultiValueInt(section, ref idList);
                    this.m_skillAttackInSkyListList.Add(idList);
                }
            }
            this.m_dicSkill2SkillSky = new Dictionary<int, int>();
            // Pairs entries by position inside section 0 only. Ground skills beyond the end of the
            // sky list map to 0. Example: skills "101,102,103" with sky "201,202" gives 101→201,
            // 102→202 and 103→0. A skill id repeated in section 0 makes Dictionary.Add throw.
            if ((this.m_skillAttackListList.Count > 0) && (this.m_skillAttackInSkyListList.Count > 0))
            {
                int count = this.m_skillAttackListList[0].Count;
                int skyCount = this.m_skillAttackInSkyListList[0].Count;
                for (int i = 0; i < count; i++)
                {
                    if (i < skyCount)
                    {
                        this.m_dicSkill2SkillSky.Add(this.m_skillAttackListList[0][i], this.m_skillAttackInSkyListList[0][i]);
                    }
                    else
                    {
                        this.m_dicSkill2SkillSky.Add(this.m_skillAttackListList[0][i], 0);
                    }
                }
            }
            multiStrings.Clear();
            ConfigDataUtility.parseMultiSection(ConfigDataUtility.getXmlAttribute(xmlObj, "run_attack_list"), ref multiStrings);
            this.m_runAttackListList.Clear();
            foreach (string section in multiStrings)
            {
                idList = new List<int>();
                ConfigDataUtility.parseMultiValueInt(section, ref idList);
                this.m_runAttackListList.Add(idList);
            }
            // jump_attack_list and uni_skills_attack_list hold a single section each, so they are
            // parsed straight into flat lists.
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "jump_attack_list"), ref this.m_jumpAttackList);
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "uni_skills_attack_list"), ref this.m_uniqueSkillsAttackList);
            this.m_protectKeyValue.key = 1;
            List<int> protectValues = new List<int>();
            // protect is read as up to two integers split on '|'. Example: "2|500" sets key 2 and
            // value 500. A single number sets only the key, and an empty attribute sets key 0
            // while value is left unchanged.
            ConfigDataUtility.splitIntLite(ConfigDataUtility.getXmlAttribute(xmlObj, "protect"), '|', ref protectValues);
            if (protectValues.Count > 0)
            {
                this.m_protectKeyValue.key = protectValues[0];
                if (protectValues.Count > 1)
                {
                    this.m_protectKeyValue.value = protectValues[1];
                }
            }
            else
            {
                this.m_protectKeyValue.key = 0;
            }
            this.m_gravity = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "gravity_factor");
            this.m_friction = ConfigDataUtility.getIntXmlAttribute(xmlObj, "friction_factor");
            this.m_autoAi = ConfigDataUtility.getIntXmlAttribute(xmlObj, "auto_ai");
            this.m_pkAi = ConfigDataUtility.getIntXmlAttribute(xmlObj, "pk_ai");
            this.m_growID = ConfigDataUtility.getIntXmlAttribute(xmlObj, "grow_id");
            this.m_energyLevel = ConfigDataUtility.getIntXmlAttribute(xmlObj, "energy_level");
            // bounce_scale is stored as an integer and scaled by 0.01, so 150 gives 1.5.
            this.m_bounceScale = ((float) ConfigDataUtility.getIntXmlAttribute(xmlObj, "bounce_scale")) * 0.01f;
            this.m_nBeattackStart = ConfigDataUtility.getIntXmlAttribute(xmlObj, "be_attack_count");
            this.m_bIgnoreBeattackTime = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "ignore_beattacktime");
            // attack_time_gap is scaled by 0.001, so 500 gives 0.5.
            this.m_fAttackTimeGap = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "attack_time_gap") * 0.001f;
            this.m_nDodgeSkill = ConfigDataUtility.getIntXmlAttribute(xmlObj, "shanbi");
            ConfigDataUtility.parseVector3(ConfigDataUtility.getXmlAttribute(xmlObj, "beattack_speed"), ref this.m_beAttackMoveSpeed);
            ConfigDataUtility.parseVector3(ConfigDataUtility.getXmlAttribute(xmlObj, "beattackfly_speed"), ref this.m_beAttackFlyMoveSpeed);
            ConfigDataUtility.parseVector3(ConfigDataUtility.getXmlAttribute(xmlObj, "beattackfall_speed"), ref this.m_beAttackFallMoveSpeed);
            this.m_nProtected = ConfigDataUtility.getIntXmlAttribute(xmlObj, "protected_value");
            // A zero, including whatever getIntXmlAttribute returns for an absent attribute if
            // that is zero, is replaced by 99999999, so m_nProtected never stays 0.
            if (this.m_nProtected == 0)
            {
                this.m_nProtected = 99999999;
            }
            this.m_nProtectedResume = ConfigDataUtility.getIntXmlAttribute(xmlObj, "protected_resume");
            ConfigDataUtility.parsePoint4(ConfigDataUtility.getXmlAttribute(xmlObj, "attack_rect"), ref this.m_attackRect);
            this.m_noShadow = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "no_shadow");
            string missileModels = ConfigDataUtility.getXmlAttribute(xmlObj, "missile_model_list");
            if (missileModels.Length > 0)
            {
                ConfigDataUtility.parseMultiValueInt(missileModels, ref this.m_missileModelList);
            }
            string killModes = ConfigDataUtility.getXmlAttribute(xmlObj, "killskillske");
            // killskillske is parsed only when present and non-empty, otherwise m_vKillModes stays
            // empty.
            if ((killModes != null) && (killModes.Length > 0))
            {
                ConfigDataUtility.parseMultiValueInt(killModes, ref this.m_vKillModes);
            }
            this.m_nDeadEffect = ConfigDataUtility.getIntXmlAttribute(xmlObj, "dead_effect");
            string deadBehaviorName = ConfigDataUtility.getXmlAttribute(xmlObj, "dead_behavior");
            // dead_behavior holds a behavior name, which is converted to an action id. When it is
            // empty, m_deadBehavior keeps the int default of 0.
            if ((deadBehaviorName != null) && (string.Empty != deadBehaviorName))
            {
                this.m_deadBehavior = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(deadBehaviorName);
            }
            string deadAudio = ConfigDataUtility.getXmlAttribute(xmlObj, "dead_audio");
            // m_deadAudio keeps its string.Empty initializer unless dead_audio has text, so
            // getDeadAudio does not return null from this path.
            if ((deadAudio != null) && (string.Empty != deadAudio))
            {
                this.m_deadAudio = deadAudio;
            }
            string deadSpeed = ConfigDataUtility.getXmlAttribute(xmlObj, "dead_speed");
            // Without dead_speed only x is set, to PositiveInfinity, and y keeps its default. An
            // unset dead fly speed can therefore be told apart from a configured zero speed by
            // checking x.
            if ((deadSpeed != null) && (string.Empty != deadSpeed))
            {
                ConfigDataUtility.parsePoint(deadSpeed, ref this.m_deadFlySpeed);
            }
            else
            {
                this.m_deadFlySpeed.x = float.PositiveInfinity;
            }
            string beAttackEffect = ConfigDataUtility.getXmlAttribute(xmlObj, "fx_be_attack");
            // fx_be_attack must be a plain integer when present, because int.Parse throws on
            // anything else. When it is absent the effect id is -1.
            if ((beAttackEffect != null) && (beAttackEffect.Length > 0))
            {
                this.m_beAttackEffect = int.Parse(beAttackEffect);
            }
            else
            {
                this.m_beAttackEffect = -1;
            }
            this.m_name = ConfigDataUtility.getXmlAttribute(xmlObj, "name");
            multiStrings.Clear();
            // The list is replaced here, not cleared. A caller that kept the list from an earlier
            // getUnskillEffects call keeps the old contents.
            this.m_lUnskillEffects = new List<int>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("unskill_effect"), ref multiStrings);
            foreach (string effectId in multiStrings)
            {
                this.m_lUnskillEffects.Add(int.Parse(effectId));
            }
            this.m_beattackVocal = ConfigDataUtility.getXmlAttribute(xmlObj, "beattack_vocal");
            this.m_beattack2Vocal = ConfigDataUtility.getXmlAttribute(xmlObj, "beattack_vocal");
            if ((string.Empty == this.m_beattack2Vocal) || (this.m_beattack2Vocal == string.Empty))
            {
                this.m_beattack2Vocal = this.m_beattackVocal;
            }
            this.m_jumpVocal = ConfigDataUtility.getXmlAttribute(xmlObj, "jump_vocal");
            this.m_defaultFootStep = ConfigDataUtility.getXmlAttribute(xmlObj, "footstep_audio");
            // The footstep flag is derived from the audio name, so hasFootStep is true exactly
            // when footstep_audio is non-empty.
            this.m_hasFootStep = !string.IsNullOrEmpty(this.m_defaultFootStep);
            this.m_isStatic = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "is_static");
        }

        /// <summary>
        /// Parses mult_broken as comma-separated stages, each shaped "blood|key:value|key:value".
        /// Example: "80|1:5|2:7" gives blood 80, mode 5 (key 1) and texture 7 (any other key). A
        /// stage without '|' is still added but keeps all three values at -1. A pair without ':' is
        /// skipped. Non-numeric numbers make int.Parse throw. Repeated calls append, because
        /// m_listBreakens is never cleared here.
        /// </summary>
        protected void parseMultBroken(SecurityElement xmlObj)
        {
            string xmlAttribute = ConfigDataUtility.getXmlAttribute(xmlObj, "mult_broken");
            List<string> items = new List<string>();
            ConfigDataUtility.split(xmlAttribute, ',', ref items);
            List<string> fields = new List<string>();
            List<string> pair = new List<string>();
            foreach (string stage in items)
            {
                // fields and pair are reused for every stage and pair, so they are cleared before
                // each split.
                fields.Clear();
                ConfigDataUtility.split(stage, '|', ref fields);
                RoleBrokenInfo item = new RoleBrokenInfo();
                int count = fields.Count;
                if (count > 1)
                {
                    item.m_nBlood = int.Parse(fields[0]);
                    for (int i = 1; i < count; i++)
                    {
                        pair.Clear();
                        ConfigDataUtility.split(fields[i], ':', ref pair);
                        if (pair.Count > 1)
                        {
                            if (int.Parse(pair[0]) == 1)
                            {
                                item.m_nMode = int.Parse(pair[1]);
                            }
                            else
                            {
                                item.m_nTexture = int.Parse(pair[1]);
                            }
                        }
                    }
                }
                this.m_listBreakens.Add(item);
            }
        }

        /// <summary>
        /// Returns the first stage, in mult_broken order, whose blood value is at or above hp, and
        /// returns null when none qualifies. The list is not sorted. Example: stages with blood 30
        /// then 60, hp 50 returns the 60 stage and hp 20 returns the 30 stage. With the order 60
        /// then 30, hp 20 returns the 60 stage. Stages left at -1 match only hp of -1 or less.
        /// </summary>
        public RoleBrokenInfo getBrokenInfo(int hp)
        {
            foreach (RoleBrokenInfo info in this.m_listBreakens)
            {
                if (info.m_nBlood >= hp)
                {
                    return info;
                }
            }
            return null;
        }

        public int getBeattackStartNumber()
        {
            return this.m_nBeattackStart;
        }

        public bool isIgnoreBeattackTime()
        {
            return this.m_bIgnoreBeattackTime;
        }

        /// <summary>
        /// Only the first call has any effect, because the flag is set before the field is written.
        /// The dictionary is stored when cantain is true and dic is not null, and null is stored
        /// otherwise. Later calls, even with a different dictionary, leave the stored value as it
        /// is.
        /// </summary>
        public void parseMultiRoleConfigData(bool cantain, Dictionary<int, MultiRoleConfigData> dic)
        {
            if (!this.m_hasParseMultiRoleConfigData)
            {
                this.m_hasParseMultiRoleConfigData = true;
                if (cantain && (dic != null))
                {
                    this.m_sectionRoleConfigData = dic;
                }
                else
                {
                    this.m_sectionRoleConfigData = null;
                }
            }
        }

        /// <summary>
        /// Members have implicit values 0 to 12 in declaration order, so inserting or reordering
        /// members changes the number stored for every later member, including in
        /// RoleProtectedVo.state.
        /// </summary>
        public enum ProtecType
        {
            PROTECT_TYPE_BUBAOHU,
            PROTECT_TYPE_NONE,
            PROTECT_TYPE_BATI,
            PROTECT_TYPE_WUDI,
            PROTECT_TYPE_CD,
            TYPE_FREEZE,
            Recovery,
            Cannot_Be_Hit_By_Action,
            ProtecType_Dogde,
            Hit_Completely,
            Null_Damage,
            PROTEC_MONSTER,
            PROTEC_TYPE_AWE
        }
    }

    /// <summary>
    /// Plain data record pairing a role id with a protection state and a float time. No code here
    /// reads or writes it.
    /// </summary>
    public class RoleProtectedVo
    {
        public int roleid;
        public RoleConfigData.ProtecType state;
        public float time;
    }
}
