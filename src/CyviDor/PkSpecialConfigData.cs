/*
 * Defines PK-related config rows: match rooms, match weeks, score buy and refresh entries, and
 * score levels and rankings in Pk and Single variants. Each class reads one XML element in
 * initData, sets the base-class m_id plus its own fields, and exposes them through getters. Pairs
 * of values are kept in KeyValueVO objects built as (0, 0) and then filled by setKeyValue with a
 * separator character, or in a Range2 filled by parseRange2. Attributes read through int.Parse
 * must be present, or parsing throws.
 */
using System.Security;

namespace CyviDor
{
  public class PkMatchRoomConfigData : BaseXmlConfigData
  {
    private int m_roomSeq;

    private Range2 m_rankRange;

    public PkMatchRoomConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_rankRange = new Range2();
      // isInRankRange compares against the min and max that parseRange2 fills here.
      ConfigDataUtility.parseRange2(xmlObj.Attribute("rank_range"), ref this.m_rankRange);
      this.m_roomSeq = int.Parse(xmlObj.Attribute("room_seq"));
    }

    public int getRoomSeq()
    {
      return this.m_roomSeq;
    }

    public bool isInRankRange(int rank)
    {
      bool inRange;
      // Both ends are inclusive: with min 1 and max 10, ranks 1 and 10 give true, while 0 and 11
      // give false.
      if (rank >= this.m_rankRange.min && rank <= this.m_rankRange.max)
      {
        inRange = true;
      }
      else
      {
        inRange = false;
      }
      return inRange;
    }
  }


  public class PkMatchWeekConfigData : BaseXmlConfigData
  {

    private KeyValueVO m_specialTimeVO;

    /// <summary>
    /// This flag is the only sign that m_specialTimeVO holds parsed data; without it the VO stays
    /// at (0, 0).
    /// </summary>
    private bool m_hasSpecialTime;

    public PkMatchWeekConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_specialTimeVO = new KeyValueVO(0, 0);
      this.m_hasSpecialTime = false;
      string rankRangeText = xmlObj.Attribute("rank_range");
      // Only this class treats rank_range as optional: when it is absent or empty, the flag stays
      // false and the VO stays (0, 0), so check hasSpecialTime before using getSpecialTime.
      if (!string.IsNullOrEmpty(rankRangeText))
      {
        this.m_specialTimeVO.setKeyValue(rankRangeText, '|');
        this.m_hasSpecialTime = true;
      }
    }

    public bool hasSpecialTime()
    {
      return this.m_hasSpecialTime;
    }

    public KeyValueVO getSpecialTime()
    {
      return this.m_specialTimeVO;
    }
  }


  public class PkScoreBuyConfigData : BaseXmlConfigData
  {

    private KeyValueVO m_Range;

    private KeyValueVO m_consume;

    public PkScoreBuyConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_Range = new KeyValueVO(0, 0);
      // value is given to setKeyValue with ',', while consume_id on the following lines uses '|',
      // and the XML must use the matching separator for each.
      this.m_Range.setKeyValue(xmlObj.Attribute("value"), ',');
      this.m_consume = new KeyValueVO(0, 0);
      this.m_consume.setKeyValue(xmlObj.Attribute("consume_id"), '|');
    }

    public KeyValueVO getRange()
    {
      return this.m_Range;
    }

    public KeyValueVO getConsume()
    {
      return this.m_consume;
    }
  }


  public class PkScoreRankConfigData : BaseXmlConfigData
  {

    private string m_rankName;

    private int m_dayDrop;

    /// <summary>
    /// Despite its name, this field holds the value parsed from rank_range, which getRankRange
    /// returns.
    /// </summary>
    private KeyValueVO m_scoreRange;

    public PkScoreRankConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_dayDrop = int.Parse(xmlObj.Attribute("day_drop"));
      this.m_rankName = xmlObj.Attribute("name");
      this.m_scoreRange = new KeyValueVO(0, 0);
      this.m_scoreRange.setKeyValue(xmlObj.Attribute("rank_range"), '|');
    }

    public int getDrop()
    {
      return this.m_dayDrop;
    }

    public string getRankName()
    {
      return this.m_rankName;
    }

    public KeyValueVO getRankRange()
    {
      return this.m_scoreRange;
    }
  }


  public class PkScoreRefreshConfigData : BaseXmlConfigData
  {

    private KeyValueVO m_Range;

    private KeyValueVO m_consume;

    public PkScoreRefreshConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    /// <summary>
    /// Parses the same way as PkScoreBuyConfigData: value with ',' and consume_id with '|'.
    /// </summary>
    public override void initData(SecurityElement xmlObj)
    {
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_Range = new KeyValueVO(0, 0);
      this.m_Range.setKeyValue(xmlObj.Attribute("value"), ',');
      this.m_consume = new KeyValueVO(0, 0);
      this.m_consume.setKeyValue(xmlObj.Attribute("consume_id"), '|');
    }

    public KeyValueVO getRange()
    {
      return this.m_Range;
    }

    public KeyValueVO getConsume()
    {
      return this.m_consume;
    }
  }


  public class SingleScoreLvConfigData : BaseXmlConfigData
  {

    private int m_winScore;

    private int m_loseScore;

    private int m_dropid;

    private int m_quitScore;

    private string m_name;

    private int m_bigIcon;

    private int m_smallIcon;

    private int m_powerBase;

    private KeyValueVO m_scoreRange;

    public SingleScoreLvConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      // Seven integers are required here (id, win_score, lose_score, drop_id, power_base, big_icon
      // and small_icon), and score_need goes into m_scoreRange with '|'.
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_winScore = int.Parse(xmlObj.Attribute("win_score"));
      this.m_loseScore = int.Parse(xmlObj.Attribute("lose_score"));
      this.m_dropid = int.Parse(xmlObj.Attribute("drop_id"));
      this.m_powerBase = int.Parse(xmlObj.Attribute("power_base"));
      this.m_bigIcon = int.Parse(xmlObj.Attribute("big_icon"));
      this.m_smallIcon = int.Parse(xmlObj.Attribute("small_icon"));
      this.m_name = xmlObj.Attribute("name");
      this.m_scoreRange = new KeyValueVO(0, 0);
      this.m_scoreRange.setKeyValue(xmlObj.Attribute("score_need"), '|');
    }

    public int getBigIcon()
    {
      return this.m_bigIcon;
    }

    public int getSmallIcon()
    {
      return this.m_smallIcon;
    }

    public string getName()
    {
      return this.m_name;
    }

    public int getDrop()
    {
      return this.m_dropid;
    }

    public int getPowerBase()
    {
      return this.m_powerBase;
    }

    public int getWinScore()
    {
      return this.m_winScore;
    }

    public int getLoseScore()
    {
      return this.m_loseScore;
    }

    public KeyValueVO getScoreRange()
    {
      return this.m_scoreRange;
    }
  }


  /// <summary>
  /// 单挑天梯排行榜配置
  /// </summary>
  public class SingleScoreRankConfigData : BaseXmlConfigData
  {

    private string m_rankName;

    private int m_dayDrop;

    /// <summary>
    /// 代表排行位置的范围，即排行名次
    /// </summary>
    private KeyValueVO m_scoreRange;

    public SingleScoreRankConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      // Parses like PkScoreRankConfigData: id and day_drop are required, and rank_range goes into
      // m_scoreRange with '|'.
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_dayDrop = int.Parse(xmlObj.Attribute("day_drop"));
      this.m_rankName = xmlObj.Attribute("name");
      this.m_scoreRange = new KeyValueVO(0, 0);
      this.m_scoreRange.setKeyValue(xmlObj.Attribute("rank_range"), '|');
    }

    public int getDrop()
    {
      return this.m_dayDrop;
    }

    public string getRankName()
    {
      return this.m_rankName;
    }

    public KeyValueVO getRankRange()
    {
      return this.m_scoreRange;
    }
  }
  public class PkScoreLvConfigData : BaseXmlConfigData
  {

    private int m_winScore;

    private int m_loseScore;

    private int m_dropid;

    private int m_quitScore;

    private string m_name;

    private int m_bigIcon;

    private int m_smallIcon;

    private int m_powerBase;

    private KeyValueVO m_scoreRange;

    public PkScoreLvConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      // Eight integers are required here, quit_score among them, and score_need goes into
      // m_scoreRange with '|'.
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_winScore = int.Parse(xmlObj.Attribute("win_score"));
      this.m_loseScore = int.Parse(xmlObj.Attribute("lose_score"));
      this.m_dropid = int.Parse(xmlObj.Attribute("drop_id"));
      this.m_powerBase = int.Parse(xmlObj.Attribute("power_base"));
      this.m_quitScore = int.Parse(xmlObj.Attribute("quit_score"));
      this.m_bigIcon = int.Parse(xmlObj.Attribute("big_icon"));
      this.m_smallIcon = int.Parse(xmlObj.Attribute("small_icon"));
      this.m_name = xmlObj.Attribute("name");
      this.m_scoreRange = new KeyValueVO(0, 0);
      this.m_scoreRange.setKeyValue(xmlObj.Attribute("score_need"), '|');
    }

    /// <summary>
    /// 获取玩家退出战斗，要扣的分数
    /// </summary>
    public int getQuitScore()
    {
      return this.m_quitScore;
    }

    public int getBigIcon()
    {
      return this.m_bigIcon;
    }

    public int getSmallIcon()
    {
      return this.m_smallIcon;
    }

    public string getName()
    {
      return this.m_name;
    }

    public int getDrop()
    {
      return this.m_dropid;
    }

    public int getPowerBase()
    {
      return this.m_powerBase;
    }

    public int getWinScore()
    {
      return this.m_winScore;
    }

    public int getLoseScore()
    {
      return this.m_loseScore;
    }

    /// <summary>
    /// Returns the pair built from score_need, not from a rank attribute.
    /// </summary>
    public KeyValueVO getScoreRange()
    {
      return this.m_scoreRange;
    }
  }
}
