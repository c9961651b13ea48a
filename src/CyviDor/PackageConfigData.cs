/*
 * Holds one package type row: its id, maximum size and initial count. All three are parsed with
 * int.Parse, so each attribute must be present and numeric. The constants name the package type
 * ids 1 to 7 and 12.
 */
using System;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    //背包类型数据
    public class PackageConfigData : BaseXmlConfigData
    {
        public const int MAIN = 1;

        public const int EQUIP = 2;

        public const int ROLE = 3;

        public const int SKILL = 4;

        public const int WEAPON = 5;

        public const int PET_FOOD = 6;

        public const int BUSINESS = 7;  // 交易包裹

        // Package of the boat items (the first pack type the protocol leaves unnamed, kPackageType_OtherPack12).
        public const int PackageTypeBoatConfigData = 12;

        private int m_maxSize;
        private int m_initCount;

        //================================================================
        public PackageConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }


//读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_maxSize = int.Parse(xmlObj.Attribute("maxsize"));
            m_initCount = int.Parse(xmlObj.Attribute("init_count"));
        }

        public int getMaxSize()
        {
            return m_maxSize;
        }

        /// <summary>
        /// Returns the init_count attribute as loaded, without checking it against getMaxSize.
        /// </summary>
        public int getinitCount()
        {
            return m_initCount;
        }
    }
}
