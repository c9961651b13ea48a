/*
 * Holds one level of a weapon buff: its buff id, level, attribute bonus pair, duration and trigger
 * rate. Each initData call also registers the instance in a static two-level map from buff id to
 * level, which the static lookups read. Those lookups therefore find only records that have been
 * loaded, and clear empties the map before a reload. getWeaponBuffLvConfigBy walks from a weapon
 * id through its weapon, template and forging configs to the buff level the weapon uses.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    // 武器淬炼显示属性
    public class WeaponBuffLvConfigData : BaseXmlConfigData
    {
        public const int BUFF_KEY_OPP = 1;
        public const int BUFF_KEY_DEF = 2;
        public const int BUFF_KEY_HP = 3;
        public const int BUFF_KEY_SUD = 4;      //辅助速度
        public const int BUFF_KEY_CRI = 5;  // 暴击率
        public const int BUFF_KEY_HIT = 6;
        public const int BUFF_KEY_EVD = 7;

        /*******
         * 神器最新修改加入的属性
         * */
        /// <summary>
        /// 增加攻击力的万分比，百分之2表示200
        /// </summary>
        public const int BUFF_KEY_ATTACK_INCREASE = 101;

        /// <summary>
        /// 增加的攻击力为固定值的增加，比如＋36攻击力
        /// </summary>
        public const int BUFF_KEY_ATTACK_DIRECT_VALUE = 106;


        /// <summary>
        /// 增加物理穿透，魔法穿透，每次伤将提高攻击伤害的万分比
        /// </summary>
        public const int BUFF_KEY_ATTACK_HIT_RATE_INCREASE = 107;


        /// <summary>
        /// 击杀怪物符石奖励，击杀一个怪物，奖励生命回复值
        /// </summary>
        public const int BUFF_KEY_ATTACK_RECORVER = 108;


        /// <summary>
        /// 反弹伤害的万分比
        /// </summary>
        public const int BUFF_KEY_BEATTACK_REBOUND = 109;

        /// <summary>
        /// 额外增加一定比例的暴击几率
        /// </summary>
        public const int BUFF_KEY_CRITICAL_RATE_INCREASE = 110;

        /// <summary>
        /// 受到的伤害减少的比例万分比
        /// </summary>
        public const int BUFF_KEY_BEATTACK_REDUCTION = 111;

        private int m_buffID;
        private int m_level;
        private KeyValueVO m_buffAttr;  // 增益属性Key:增益类别,value:增益百分比

        // 持续时间
        private float m_time;

        // 发动率
        private int m_rate;
        //================================================================
        public WeaponBuffLvConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        /// <summary>
        /// The outer key is the buff id and the inner key is the level. The map is shared by all
        /// instances and kept until clear is called.
        /// </summary>
        private static Dictionary<int, Dictionary<int, WeaponBuffLvConfigData>> sLvConfigs
            = new Dictionary<int, Dictionary<int, WeaponBuffLvConfigData>>();

//读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_buffID = int.Parse(xmlObj.Attribute("buffid"));
            m_level = int.Parse(xmlObj.Attribute("level"));
            m_buffAttr = new KeyValueVO(0, 0);
            m_buffAttr.setKeyValue(xmlObj.Attribute("buff_attr"), '|');

            // time and rate are read through ConfigDataUtility helpers. id, buffid and level go
            // through int.Parse, which requires them to be present and numeric.
            m_time = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "time");

            m_rate = ConfigDataUtility.getIntXmlAttribute(xmlObj, "rate");

            Dictionary<int, WeaponBuffLvConfigData> buffLvConfigs = null;
            if (!sLvConfigs.TryGetValue(m_buffID, out buffLvConfigs))
            {
                buffLvConfigs = new Dictionary<int, WeaponBuffLvConfigData>();
                sLvConfigs.Add(m_buffID, buffLvConfigs);
            }

            WeaponBuffLvConfigData lvConfig = null;
            // The first record loaded for a given buff id and level stays registered. A later
            // duplicate still loads but cannot be reached through the map.
            if (!buffLvConfigs.TryGetValue(m_level, out lvConfig))
            {
                buffLvConfigs.Add(m_level, this);
            }
        }

        public static WeaponBuffLvConfigData getWeaponBuffLvConfigBy(int buffid, int level, int quality, int weaponid)
        {
            // Each step of the chain returns null as soon as a config is missing: first the weapon
            // config for weaponid, then its template, then the forging row for the template's
            // enhance template at this level.
            WeaponConfigData weaponConfig = (ConfigDataManagerCenter.getInstance().getData(48, weaponid)) as WeaponConfigData;
            if (weaponConfig == null)
            {
                return null;
            }

            WeaponTempleteConfigData templeteConfig = (CDMC.instance.getData(246, weaponConfig.getTemplete())) as WeaponTempleteConfigData;
             if (templeteConfig == null)
            {
                return null;
            }

            WeaponDuanZaoConfigData weaponDuanConfig = ConfigDataManagerCenter.getWeaponDuanConfigBy(templeteConfig.getEnhanceTemplete(), level);
            if (weaponDuanConfig == null)
            {
                return null;
            }
            // The buff level comes from the forging row, not from the level argument. For example,
            // buffid 7 at forging level 10, whose row has buff level 3, returns the record
            // registered for (7, 3).
            return getWeaponBuffLvConfigByIDLevel(buffid, weaponDuanConfig.getBuffLevel());
       
        }
   
        public static void clear()
        {
            sLvConfigs.Clear();
        }

        public static WeaponBuffLvConfigData getWeaponBuffLvConfigByIDLevel(int buffid, int level)
        {
            Dictionary<int, WeaponBuffLvConfigData> buffLvConfigs = null;
            // Returns null when either the buff id or the level is not registered.
            if (sLvConfigs.TryGetValue(buffid, out buffLvConfigs))
            {
                WeaponBuffLvConfigData lvConfig = null;
                if (buffLvConfigs.TryGetValue(level, out lvConfig))
                {
                    return lvConfig;
                }
            }
            return null;
        }

        public string getDesc()
        {
            return string.Empty;
        }

        [Obsolete("old version")]
        public int getLevel()
        {
            return m_level;
        }

        public int getBuffID()
        {
            return m_buffID;
        }

        public KeyValueVO getBuffAttr()
        {
            return m_buffAttr;
        }

        public float getTime()
        {
            return m_time;
        }

        public int getRate()
        {
            return m_rate;
        }
    }
}
