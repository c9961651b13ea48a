//副本配置表
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
    public class BaseCopyConfigData : BaseXmlConfigData
    {
        //-- 类型
        //unknow = 0;
        //cityPrefab = 1;
        //copyPrefab = 2;
        //copyIsland = 3;
        //seaSelect = 4;
        //campus = 5;
        //expeditionPrefab = 6;
        //jjc = 7;
        //secret = 8;
        //ship = 9;
        public static bool isFreeWalkCity(int type)
        {
            // True only for TYPE_CITY (1), TYPE_SEA (4) and TYPE_GANG (11). Every other type,
            // including TYPE_COPY (2) and TYPE_CAMPUS (5), gives false.
            return type == TYPE_CITY
                || type == TYPE_SEA
                || type == TYPE_GANG;
        }

        /// <summary>
        /// Copy type values. The comment list above stops at 9, so the values from 11 upward are
        /// listed only here.
        /// </summary>
        public const int TYPE_NONE = 0;
        public const int TYPE_CITY = 1;
        public const int TYPE_COPY = 2;
        public const int TYPE_COPY_ISLAND = 3;
        public const int TYPE_SEA = 4;
        public const int TYPE_CAMPUS = 5;
        public const int TYPE_EXPEDITION = 6;
        public const int TYPE_JJC = 7;
        [System.Obsolete("no use")]
        public const int TYPE_SECRET = 8;
        public const int TYPE_SHIP = 9;
        public const int TYPE_GANG = 11;
        public const int TYPE_BUILDING = 12;
        public const int TYPE_DIRECT = 13;
        public const int TYPE_CAMP_FIRES = 14;
        public const int TYPE_COPY_JUMP = 15;
        public const int TYPE_SCORE_PK = 16;

        /// <summary>
        /// Enter-style values. The enter_style attribute is parsed into m_enterStyle, and
        /// getEnterStyle() returns it.
        /// </summary>
        public const int STYLE_DEFAULT = 0;//主城进入
        public const int STYLE_GLASSES = 1;//镜头拉远再近 -->最多
        public const int STYLE_BLACK = 2;//镜头先执行其他动画再变黑，进入地图之后再镜头拉近
        public const int STYLE_ABSORB = 3;//倒着飞到大地图
        public const int STYLE_WHIRLPOOL = 4;//飞 + 漩涡效果

        protected bool m_loadGrowID; //成长武器进入UI
        protected int m_nResID;
        protected int m_nType;
        protected int m_nSubType;
        protected int m_copyLimitTime;//副本试用时间
        protected List<int> m_copyGateList;//小关卡列表
        private int m_bossID;
        private List<int> m_buildingList;
        private int m_enterStyle;
        /// <summary>
        /// Starts as string.Empty, then initData replaces it with whatever getXmlAttribute returns
        /// for footstep.
        /// </summary>
        private string m_footStep = string.Empty;

        public BaseCopyConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
            // Created after the base constructor has run. This class never adds to the list, so
            // getCopyGateList returns an empty list unless a subclass fills it.
            m_copyGateList = new List<int>();
        }


        /// <summary>
        /// Reads res_id, buildings, enter_style, footstep and boss_id, and does not call
        /// base.initData. CopyBossConfigData and CopyAnimationConfig call this method first, then
        /// read their own attributes.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_nResID = IntUtils.parse(xmlObj.Attribute("res_id"));
            m_buildingList = new List<int>();
            // buildings is a ','-separated list of ints, so "3,5" gives [3, 5].
            ConfigDataUtility.splitInt(xmlObj.Attribute("buildings"), ',', ref m_buildingList);
            m_enterStyle = IntUtils.parse(xmlObj.Attribute("enter_style"));
            m_footStep = ConfigDataUtility.getXmlAttribute(xmlObj,"footstep");
            m_bossID = IntUtils.parse(xmlObj.Attribute("boss_id"));
        }


        public void SetInfoConfig(SecurityElement xmlObj)
        {

        }

        public int resID()
        {
            return m_nResID;
        }

        public bool loadGrowID()
        {
            return m_loadGrowID;
        }

        public int getType()
        {
            return m_nType;
        }

        public int getSubType()
        {
            return m_nSubType;
        }

        public int getCopyLimitTime()
        {
            return m_copyLimitTime;
        }

        public List<int> getCopyGateList()
        {
            return m_copyGateList;
        }

        public int getBossID()
        {
            return m_bossID;
        }

        public List<int> getBuildings()
        {
            return m_buildingList;
        }

        public int getEnterStyle()
        {
            return m_enterStyle;
        }

        /// <summary>
        /// The base version ignores configData and returns the stored footstep value. The parameter
        /// exists so that overrides can use it.
        /// </summary>
        public virtual string getFootStep(BaseCopyConfigData configData = null)
        {
            return m_footStep;
        }

    }

}
