/*
 * Formats a skill's attribute bonuses as display text and fills four text fields with a
 * strength-based total. The static helpers look up the character skill config and its level config
 * by the skill's id and level. They turn the level's addon percent, stored in hundredths of a
 * percent, and its flat addon value into strings, and pick the output by the config's type.
 * getShouAttrStr does the same from the shou-skill level and rank configs and can color one part.
 * setDetails is the instance path: it scales the player's real strength by the percent, adds the
 * value, and writes each step to its own field.
 */
using UnityEngine;
using com.bridano.v2.enm;
using com.bridano.v2.skill;

namespace CyviDor
{
    class SkillAttriWrapper:UIWrapper
    {
        /// <summary>
        /// Values for getShouAttrStr's showType: RANK colors the percent part, LEVEL colors the
        /// added value, and NORMAL or any other number leaves both parts uncolored.
        /// </summary>
        public static int NORMAL = 1;
        public static int RANK = 2;
        public static int LEVEL = 3;

        /// <summary>
        /// Filled by setDetails in order: base strength, percent multiplier, flat added value, and
        /// the final total.
        /// </summary>
        public TextFieldWrapper m_baseTxt;
        public TextFieldWrapper m_rankTxt;
        public TextFieldWrapper m_levelTxt;
        public TextFieldWrapper m_totleTxt;

        /// <summary>
        /// Each field is disposed through UIWrapperHelper with the caller's destroy flag and then
        /// nulled, so setDetails must not run after disposal.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_baseTxt,false,destroy,true);
            m_baseTxt=null;
            UIWrapperHelper.instance.dispose(m_rankTxt,false,destroy,true);
            m_rankTxt=null;
            UIWrapperHelper.instance.dispose(m_levelTxt,false,destroy,true);
            m_levelTxt=null;
            UIWrapperHelper.instance.dispose(m_totleTxt,false,destroy,true);
            m_totleTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Returns the level's flat addon value with a "+" prefix, e.g. addon 30 gives "+30", but
        /// only when the skill config's type is 1; every other type gives an empty string. Both
        /// configs must exist for the skill's id and level, since their members are read directly.
        /// </summary>
        public static string getExrAddAtrriStr(ClientSkillInfo curSkillInfo)
        {
            CharSkillConfigData curConfig = ConfigDataManagerCenter.getInstance().getData(45, curSkillInfo.id) as CharSkillConfigData;
            CharSkillLevelConfigData levelConfig = ConfigDataManagerCenter.getSkillLevelConfig(curSkillInfo.id, curSkillInfo.level);
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int strengthe=roleData.getRealPkAttr(kPKAttr.STRENGHT);
            if (curConfig.getType() == 1)
            {
                int addValue=levelConfig.getAddonValue();
                return StringUtils.combine("+",addValue.ToString());
            }
            return string.Empty;
        }
        

        /// <summary>
        /// Divides the level's addon percent by 100 and appends "%", so 1500 becomes "15%" and 1250
        /// becomes "12.5%". The skill type is not consulted here.
        /// </summary>
        public static string getPercentAtrriStr(ClientSkillInfo curSkillInfo)
        {
            CharSkillConfigData curConfig = ConfigDataManagerCenter.getInstance().getData(45, curSkillInfo.id) as CharSkillConfigData;
            CharSkillLevelConfigData levelConfig = ConfigDataManagerCenter.getSkillLevelConfig(curSkillInfo.id, curSkillInfo.level);
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

            int addPercent = levelConfig.getAddonPercent();
            float addPercentFloat = addPercent / 100.0f;
            string addPercentStr = StringUtils.combine(string.Empty , addPercentFloat.ToString(), "%");
            return addPercentStr;
        }

        /// <summary>
        /// Joins a percent part from the rank config with a "+value" part from the level config,
        /// e.g. rank percent 500 and level value 20 give "5%+20". A missing rank config drops the
        /// percent part, leaving "+20". A missing level config logs an error and shows "+0". The
        /// part chosen by showType is wrapped in the next-attribute color before the join.
        /// </summary>
        public static string getShouAttrStr(int skillid, int level, int rank,int showType)
        {
            ShouSkillConfigData shouConfig = CDMC.instance.getData(242, skillid) as ShouSkillConfigData;
            ShouSkillLevelConfigData levelConfig = ConfigDataManagerCenter.getShouSkillLevelConfig(skillid, level);
            ShouSkillRankConfigData rankConfig = ConfigDataManagerCenter.getShouSkillRankConfig(skillid, rank);
            string addPercentStr = string.Empty;
            if (rankConfig != null)
            {
                int addPercent = rankConfig.getAddonPercent();
                float addPercentFloat = addPercent / 100.0f;
                addPercentStr = StringUtils.combine(string.Empty, addPercentFloat.ToString(), "%");
                if (showType == RANK)
                {
                    addPercentStr = ConfigDataUtility.getColorText(addPercentStr, UIUtility.getNextAttriColor());
                }
            }
            int addValue = 0;
            if (levelConfig != null)
            {
                addValue = levelConfig.getAddonValue();
            }
            else
            {
                Debug.LogError("Miss ShouSKillLvConfig id:" + skillid + " level:" + level);
            }
            string addValueStr = StringUtils.combine("+", addValue);
            if (showType == LEVEL)
            {
                addValueStr = ConfigDataUtility.getColorText(addValueStr, UIUtility.getNextAttriColor());
            }
            addPercentStr = StringUtils.combine(addPercentStr, addValueStr);
            return addPercentStr;
        }

        /// <summary>
        /// Type 1 returns the percent and then the flat value, e.g. "15%+30". Type 4 builds the
        /// same text and passes it, with the cooldown, to the config's getDesc template. Other
        /// types return an empty string.
        /// </summary>
        public static string getAtrriStr(ClientSkillInfo curSkillInfo)
        {
            CharSkillConfigData curConfig = ConfigDataManagerCenter.getInstance().getData(45, curSkillInfo.id) as CharSkillConfigData;
            CharSkillLevelConfigData levelConfig = ConfigDataManagerCenter.getSkillLevelConfig(curSkillInfo.id, curSkillInfo.level);
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

            int addPercent=levelConfig.getAddonPercent();
            float addPercentFloat = addPercent / 100.0f;
            string addPercentStr=StringUtils.combine(string.Empty ,addPercentFloat.ToString(),"%");
            if (curConfig.getType() == 1)
            {
                int addValue=levelConfig.getAddonValue();
                string retStr=StringUtils.combine(addPercentStr,"+",addValue.ToString());
                return retStr;
            }
            else if (curConfig.getType() == 4)
            {
                int addValue = levelConfig.getAddonValue();
                addPercentStr = StringUtils.combine(addPercentStr,"+",addValue.ToString());
                // The cooldown is divided by 10000 and formatted to one decimal, so 25000 becomes
                // "2.5".
                float cdF = levelConfig.getCD() / 10000.0f;
                string cdStr = cdF.ToString("f1");
                string descStr = curConfig.getDesc(addPercentStr, cdStr);
                return descStr;
            }
            return string.Empty;
        }

        /// <summary>
        /// Shows how the bonus total is built: the player's real strength goes into the base field
        /// and is scaled by the addon percent, and for type 1 the flat value is added. For strength
        /// 200, percent 1500 and value 30, the scaled part is 200*1500/10000 = 30, and the total
        /// field reads "=60".
        /// </summary>
        public void setDetails(ClientSkillInfo curSkillInfo)
        {
            CharSkillConfigData curConfig = ConfigDataManagerCenter.getInstance().getData(45, curSkillInfo.id) as CharSkillConfigData;
            CharSkillLevelConfigData levelConfig = ConfigDataManagerCenter.getSkillLevelConfig(curSkillInfo.id,curSkillInfo.level);
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

            int baseValue = 0;

            int strengthe=roleData.getRealPkAttr(kPKAttr.STRENGHT);
            baseValue = strengthe;
            m_baseTxt.m_content.text = strengthe.ToString();

            int addPercent=levelConfig.getAddonPercent();
            float addPercentFloat = addPercent / 100.0f;
            // Integer math multiplies before dividing, so small percents are not lost to
            // truncation, but the product is still truncated, e.g. 7*1500/10000 = 1.
            baseValue = baseValue*addPercent/10000;
            string addPercentStr = addPercentFloat.ToString();
            // The percent is shown as a multiplier such as "X15%", matching the fraction 0.15
            // applied to the base above.
            m_rankTxt.m_content.text = StringUtils.combine("X", addPercentStr, "%");

            // The flat value is added to the total only when the level field is assigned, so
            // panels without that field show only the scaled strength.
            if (curConfig.getType() == 1&&(m_levelTxt!=null))
            {
                int addValue=levelConfig.getAddonValue();
                m_levelTxt.m_content.text = StringUtils.combine("+", addValue.ToString());
                baseValue += addValue;
            }

            m_totleTxt.m_content.text = StringUtils.combine("=", baseValue);
        }
    }
}
