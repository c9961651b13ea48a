/*
 * Parses one growth-attribute row: three MP recovery values, four elemental defense values, an
 * attribute type, a level range and two tables keyed 1 to 38. Every parsed instance also appends
 * itself to the static cachedGrowAttriConfigList, which keeps it until clear() is called, so
 * parsing the same data twice leaves duplicate entries. Lookups by attribute key go through
 * getGrowValueBy and getConstValueBy, which return 0 for unknown keys.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
  /// <summary>
  /// 成长属性配置
  /// </summary>
  public class GrowAttriConfigData : BaseXmlConfigData
  {
    public const int COLUMN_HP = 1;
    public const int COLUMN_MP = 2;

    /// <summary>
    /// 回蓝
    /// </summary>
    private float m_mprecover;

    /// <summary>
    /// 主动生效时的回蓝
    /// </summary>
    private float m_attackRecover;

    /// <summary>
    /// 被动生效时的回蓝
    /// </summary>
    private float m_beattackRecover;

    /// <summary>
    /// 地防御
    /// </summary>
    private int m_elementEarthDef;

    /// <summary>
    /// 水防御
    /// </summary>
    private int m_elementWaterDef;

    /// <summary>
    /// 火防御
    /// </summary>
    private int m_elementFireDef;

    /// <summary>
    /// 风防御
    /// </summary>
    private int m_elementWindDef;

    /// <summary>
    /// 该条成长属性影响的属性种类
    /// </summary>
    private int m_type;

    /// <summary>
    /// 该成长属性生效的等级区间
    /// </summary>
    private Range2 m_levelRange;

    /// <summary>
    /// 各属性成长值
    /// </summary>
    private Dictionary<int, float> m_growValueMap;

    /// <summary>
    /// 各属性的加成值
    /// </summary>
    private Dictionary<int, int> m_constValueMap;

    public GrowAttriConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }
    /// <summary>
    /// Public and static, so it outlives any single instance; only initData adds to it and only
    /// clear() removes from it.
    /// </summary>
    public static List<GrowAttriConfigData> cachedGrowAttriConfigList = new List<GrowAttriConfigData>();
    public override void initData(SecurityElement xmlObj)
    {
      // The id, recover, element and type attributes are required: a missing one passes null to
      // Parse, which throws.
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_mprecover = float.Parse(xmlObj.Attribute("mprecover"));
      this.m_attackRecover = float.Parse(xmlObj.Attribute("attack_mprecover"));
      this.m_beattackRecover = float.Parse(xmlObj.Attribute("beattack_mprecover"));
      this.m_elementEarthDef = int.Parse(xmlObj.Attribute("element_earth_def"));
      this.m_elementWaterDef = int.Parse(xmlObj.Attribute("element_water_def"));
      this.m_elementFireDef = int.Parse(xmlObj.Attribute("element_fire_def"));
      this.m_elementWindDef = int.Parse(xmlObj.Attribute("element_wind_def"));
      this.m_type = int.Parse(xmlObj.Attribute("type"));
      this.m_levelRange = new Range2();
      // parseRange2 writes the min and max parsed from level_range into this Range2 through ref.
      ConfigDataUtility.parseRange2(xmlObj.Attribute("level_range"), ref this.m_levelRange);
      this.m_growValueMap = new Dictionary<int, float>();
      this.m_constValueMap = new Dictionary<int, int>();
      string attrName = string.Empty;
      float growValue = 0f;
      int constValue = 0;
      // Keys 1 through 38 are always added to both maps, so each map holds exactly 38 entries, and
      // an absent grow_i or const_i becomes 0. For example, grow_5="1.5" with no const_5 stores
      // 1.5 under key 5 in the grow map and 0 under key 5 in the const map.
      for (int i = 1; i < 39; i++)
      {
        attrName = StringUtils.combine("grow_", i);
        if (xmlObj.Attribute(attrName) == null)
        {
          growValue = 0f;
        }
        else
        {
          growValue = float.Parse(xmlObj.Attribute(attrName));
        }
        this.m_growValueMap.Add(i, growValue);
        attrName = StringUtils.combine("const_", i);
        if (xmlObj.Attribute(attrName) == null)
        {
          constValue = 0;
        }
        else
        {
          constValue = int.Parse(xmlObj.Attribute(attrName));
        }
        this.m_constValueMap.Add(i, constValue);
      }
      cachedGrowAttriConfigList.Add(this);
    }

    /// <summary>
    /// 获取各属性成长值
    /// </summary>
    public float getGrowValueBy(int pkAttriType)
    {
      // Returns 0 for keys outside 1 to 38, the same as for an attribute left out of the XML, so
      // callers can't tell the two cases apart.
      if (this.m_growValueMap.ContainsKey(pkAttriType))
      {
        return this.m_growValueMap[pkAttriType];
      }
      return 0f;
    }

    /// <summary>
    /// 获取各属性的附加值
    /// </summary>
    public int getConstValueBy(int pkAttriType)
    {
      // Follows the same rule as getGrowValueBy: 0 for any key that was absent or is out of range.
      if (this.m_constValueMap.ContainsKey(pkAttriType))
      {
        return this.m_constValueMap[pkAttriType];
      }
      return 0;
    }

    public float getMPRecover()
    {
      return this.m_mprecover;
    }

    public float getAttackMPRecover()
    {
      return this.m_attackRecover;
    }

    public float getBeAttackMPRecover()
    {
      return this.m_beattackRecover;
    }

    public int getElementEarthDef()
    {
      return this.m_elementEarthDef;
    }

    public int getElementWaterDef()
    {
      return this.m_elementWaterDef;
    }

    public int getElementFireDef()
    {
      return this.m_elementFireDef;
    }

    public int getElementWindDef()
    {
      return this.m_elementWindDef;
    }

    public Range2 getLevelRange()
    {
      return this.m_levelRange;
    }

    public int getGrowType()
    {
      return this.m_type;
    }

    public static void clear()
    {
      // Empties the shared list; instances already handed out keep their own data.
      cachedGrowAttriConfigList.Clear();
    }
  }
}
