/*
 * Maps one record id to a rank type read from the 'ranktype' attribute. int.Parse requires that
 * attribute to be present and numeric.
 */
using System;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    public class NPetRankNameConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// These rank values are static fields rather than constants, so they cannot serve as case
        /// labels in a switch.
        /// </summary>
        public static int RANK_1 = 1;
        public static int RANK_2 = 2;
        public static int RANK_3 = 3;
        public static int RANK_4 = 4;

        int rankType;

        //================================================================
        public NPetRankNameConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
            rankType = int.Parse(xmlObj.Attribute("ranktype"));
        }

        public string getTitle()
        {
            return string.Empty;
        }

        public int getRankType()
        {
            return rankType;
        }
    }
}
