/*
 * Wraps a weapon forging table record. initData reads only its id attribute, parsed with
 * int.Parse, so that attribute must be present and numeric. None of the getters or the static
 * getConfig reads a stored value.
 */
using System;
using System.Security;
using UnityEngine;


namespace CyviDor
{
    // 武器锻造配表
    public class WeaponBuffLvTemplete4ConfigData : BaseXmlConfigData
    {
        //================================================================
        public WeaponBuffLvTemplete4ConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public static WeaponBuffLvTemplete4ConfigData getConfig(int templete, int level)
        {
            return null;
        }

//读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
        }

        public int getTemplete()
        {
            return 0;
        }

        public int getLevel()
        {
            return 0;
        }

        public int getBless()
        {
            return 0;
        }
    }
}
