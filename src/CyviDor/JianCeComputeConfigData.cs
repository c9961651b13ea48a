/*
 * Holds one row of the power-rating table: a set of per-system numbers and a ladder of grade
 * thresholds. initData builds the ladder from power_rank first, then reads id and every other
 * attribute with int.Parse, so a missing or non-numeric attribute throws out of initData.
 * getPingJi maps a power value to a grade by walking that ladder. The remaining methods only
 * return the parsed numbers.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
  /// <summary>
  /// Power rating row: per-system targets plus a power_rank ladder used by getPingJi.
  /// </summary>
  public class JianCeComputeConfigData : BaseXmlConfigData
  {
    private int role_gift;

    private int role_rank;

    private int skill_level;

    private int skill_lv_req;

    private int skill_rank;

    private int skill_rank_req;

    private int weapon_level;

    private int weapon_rank;

    private int weapon_buff_lv;

    private int weapon_buff_lv_req;

    private int pet_lv;

    private int pet_lv_req;

    private int pet_rank;

    private int pet_rank_req;

    private int npet_level;

    private int npet_rank;

    private int npet_star;

    private int gang_skill_level;

    private int suggest_power;

    private int avatar;

    private int boat;

    private int car;

    private int fly;

    /// <summary>
    /// The entries stay in the order they appear in power_rank; nothing here sorts them.
    /// </summary>
    private List<KeyValueVO> m_subList;

    public JianCeComputeConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public int getNpetLevel()
    {
      return this.npet_level;
    }

    public int getNpetRank()
    {
      return this.npet_rank;
    }

    public int getNpetStar()
    {
      return this.npet_star;
    }

    public int getGangSkillLevel()
    {
      return this.gang_skill_level;
    }

    public int getSuggestPower()
    {
      return this.suggest_power;
    }

    /// <summary>
    /// Scans the ladder from the end and returns the key of the last entry whose value is at or
    /// below power, so entries must be in ascending order of value. With entries 1|0, 2|1000 and
    /// 3|5000, a power of 3000 gives 2.
    /// </summary>
    public int getPingJi(int power)
    {
      // m_subList is assigned only in initData, so calling getPingJi before initData has run
      // throws on Count.
      for (int i = this.m_subList.Count - 1; i >= 0; i--)
      {
        KeyValueVO keyValueVO = this.m_subList[i];
        // Because the scan runs from the end, the first hit is the highest threshold at or below
        // power, and equality counts: with 2|1000 and a power of exactly 1000, the result is 2. If
        // the ladder is out of order, such as 1|0, 3|5000, 2|1000, a power of 6000 returns 2,
        // because 2|1000 comes last.
        if (keyValueVO.m_value <= power)
        {
          return keyValueVO.m_key;
        }
      }
      // When power is below every threshold, or the ladder is empty, the grade is 1.
      return 1;
    }

    public override void initData(SecurityElement xmlObj)
    {
      // The ladder is built before any int.Parse, so even if a later attribute throws, m_subList
      // is already set.
      this.m_subList = new List<KeyValueVO>();
      List<string> rankPairs = new List<string>();
      // power_rank holds several key|value pairs, each parsed into a pair.
      ConfigDataUtility.parseMultiValue(xmlObj.Attribute("power_rank"), ref rankPairs);
      using (List<string>.Enumerator pairEnumerator = rankPairs.GetEnumerator())
      {
        while (pairEnumerator.MoveNext())
        {
          string pairStr = pairEnumerator.Current;
          // Starting from 0,0 and then splitting on '|' turns a pair such as 2|1000 into key 2 and
          // value 1000.
          KeyValueVO item = new KeyValueVO(0, 0);
          item.setKeyValue(pairStr, '|');
          this.m_subList.Add(item);
        }
      }
      // id is parsed after the ladder, so a row whose ladder parsed but whose id failed still
      // keeps its ladder.
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      // Each int.Parse throws on a missing attribute or non-numeric text. This field and every
      // field after it then keep their earlier values, which are 0 on a new object.
      this.role_gift = int.Parse(xmlObj.Attribute("role_gift"));
      this.role_rank = int.Parse(xmlObj.Attribute("role_rank"));
      this.skill_level = int.Parse(xmlObj.Attribute("skill_level"));
      this.skill_lv_req = int.Parse(xmlObj.Attribute("skill_lv_req"));
      this.suggest_power = int.Parse(xmlObj.Attribute("suggest_power"));
      this.npet_level = int.Parse(xmlObj.Attribute("npet_level"));
      this.npet_rank = int.Parse(xmlObj.Attribute("npet_rank"));
      this.npet_star = int.Parse(xmlObj.Attribute("npet_star"));
      this.gang_skill_level = int.Parse(xmlObj.Attribute("gang_skill_level"));
      this.skill_rank = int.Parse(xmlObj.Attribute("skill_rank"));
      this.skill_rank_req = int.Parse(xmlObj.Attribute("skill_rank_req"));
      this.weapon_level = int.Parse(xmlObj.Attribute("weapon_level"));
      this.weapon_rank = int.Parse(xmlObj.Attribute("weapon_rank"));
      this.weapon_buff_lv = int.Parse(xmlObj.Attribute("weapon_buff_lv"));
      this.weapon_buff_lv_req = int.Parse(xmlObj.Attribute("weapon_buff_lv_req"));
      this.pet_lv = int.Parse(xmlObj.Attribute("pet_lv"));
      this.pet_lv_req = int.Parse(xmlObj.Attribute("pet_lv_req"));
      this.pet_rank = int.Parse(xmlObj.Attribute("pet_rank"));
      this.pet_rank_req = int.Parse(xmlObj.Attribute("pet_rank_req"));
      this.avatar = int.Parse(xmlObj.Attribute("avatar"));
      this.boat = int.Parse(xmlObj.Attribute("boat"));
      this.car = int.Parse(xmlObj.Attribute("car"));
      this.fly = int.Parse(xmlObj.Attribute("fly"));
    }

    public int getFly()
    {
      return this.fly;
    }

    public int getCar()
    {
      return this.car;
    }

    public int getBoat()
    {
      return this.boat;
    }

    public int getAvatar()
    {
      return this.avatar;
    }

    /// <summary>
    /// The _req getters return their own columns, which are parsed separately from the plain
    /// counterparts such as pet_rank.
    /// </summary>
    public int getPetRankRequire()
    {
      return this.pet_rank_req;
    }

    public int getPetRank()
    {
      return this.pet_rank;
    }

    public int getPetLvRequire()
    {
      return this.pet_lv_req;
    }

    public int getPetLv()
    {
      return this.pet_lv;
    }

    public int getWeaponBuffLvRequir()
    {
      return this.weapon_buff_lv_req;
    }

    public int getWeaponBuffLv()
    {
      return this.weapon_buff_lv;
    }

    public int getWeaponRank()
    {
      return this.weapon_rank;
    }

    public int getWeaponLv()
    {
      return this.weapon_level;
    }

    public int getSkillRank()
    {
      return this.skill_rank;
    }

    public int getSkillRankRequire()
    {
      return this.skill_rank_req;
    }

    public int getSkillLvRequire()
    {
      return this.skill_lv_req;
    }

    public int getSkillLv()
    {
      return this.skill_level;
    }

    public int getRoleRank()
    {
      return this.role_rank;
    }

    public int getRoleGift()
    {
      return this.role_gift;
    }
  }
}
