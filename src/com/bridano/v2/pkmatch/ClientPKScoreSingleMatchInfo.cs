/*
 * Records one fight in a band's PK score history. It holds a home value, the opponent's character
 * id and name, waves won, score gained or lost, the other team's score change, a fight time and
 * the opponent's character roster. Every scalar is optional and backed by a nullable field, and
 * the null state drives both its Specified flag and its ShouldSerialize method. An unset value is
 * left off the wire, while its getter still reads 0 or an empty string. A list of these forms
 * MessagePKScoreMatchInfoNoti.infos.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"ClientPKScoreSingleMatchInfo")]
  public class ClientPKScoreSingleMatchInfo : IExtensible
  {
    public ClientPKScoreSingleMatchInfo() {}
    
    private int? _home;
    [ProtoMember(1, IsRequired = false, Name=@"home", DataFormat = DataFormat.TwosComplement)]
    public int home
    {
      // An absent home reads as 0; homeSpecified is what separates that from a 0 that was sent.
      get { return _home ?? default(int); }
      set { _home = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool homeSpecified
    {
      get { return _home != null; }
      // For example, with _home null, homeSpecified = true stores 0 and makes field 1 serialize,
      // and a later homeSpecified = false puts null back. Setting the flag to the state it already
      // has changes nothing.
      set { if (value == (_home == null)) _home = value ? home : (int?)null; }
    }
    private bool ShouldSerializehome() { return homeSpecified; }
    /// <summary>
    /// Resets through the flag, which clears the field only if a value was present.
    /// </summary>
    private void Resethome() { homeSpecified = false; }
    private int? _pk_charid;
    [ProtoMember(2, IsRequired = false, Name=@"pk_charid", DataFormat = DataFormat.TwosComplement)]
    public int pk_charid
    {
      get { return _pk_charid ?? default(int); }
      set { _pk_charid = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool pk_charidSpecified
    {
      get { return _pk_charid != null; }
      set { if (value == (_pk_charid == null)) _pk_charid = value ? pk_charid : (int?)null; }
    }
    /// <summary>
    /// The serializer finds this method by its name to decide whether to write pk_charid, so an id
    /// that was never assigned is left out rather than sent as 0.
    /// </summary>
    private bool ShouldSerializepk_charid() { return pk_charidSpecified; }
    private void Resetpk_charid() { pk_charidSpecified = false; }
    private string _pk_name;
    [ProtoMember(3, IsRequired = false, Name=@"pk_name", DataFormat = DataFormat.Default)]
    public string pk_name
    {
      // An absent opponent name reads as an empty string, so pk_nameSpecified must be checked
      // before treating "" as a real name.
      get { return _pk_name ?? ""; }
      set { _pk_name = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool pk_nameSpecified
    {
      get { return _pk_name != null; }
      set { if (value == (_pk_name == null)) _pk_name = value ? pk_name : (string)null; }
    }
    private bool ShouldSerializepk_name() { return pk_nameSpecified; }
    private void Resetpk_name() { pk_nameSpecified = false; }
    // <summary>
    ///胜利波数
    // </summary>
    private int? _win;
    [ProtoMember(4, IsRequired = false, Name=@"win", DataFormat = DataFormat.TwosComplement)]
    public int win
    {
      // Unset reads as 0, so a fight with no win count sent looks the same as zero waves won
      // unless winSpecified is checked.
      get { return _win ?? default(int); }
      set { _win = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool winSpecified
    {
      get { return _win != null; }
      set { if (value == (_win == null)) _win = value ? win : (int?)null; }
    }
    private bool ShouldSerializewin() { return winSpecified; }
    private void Resetwin() { winSpecified = false; }
    // <summary>
    ///获得的积分, 正为加，负为扣减
    // </summary>
    private int? _score;
    [ProtoMember(5, IsRequired = false, Name=@"score", DataFormat = DataFormat.TwosComplement)]
    public int score
    {
      // A deduction is a negative int, and with TwosComplement it is written as a ten-byte varint.
      // An absent score reads as 0, the same as no change.
      get { return _score ?? default(int); }
      set { _score = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool scoreSpecified
    {
      get { return _score != null; }
      set { if (value == (_score == null)) _score = value ? score : (int?)null; }
    }
    private bool ShouldSerializescore() { return scoreSpecified; }
    private void Resetscore() { scoreSpecified = false; }
    // <summary>
    ///对方队伍分数变动
    // </summary>
    private int? _alter;
    [ProtoMember(6, IsRequired = false, Name=@"alter", DataFormat = DataFormat.TwosComplement)]
    public int alter
    {
      // Like score, this can be negative and reads as 0 when it was not sent.
      get { return _alter ?? default(int); }
      set { _alter = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool alterSpecified
    {
      get { return _alter != null; }
      set { if (value == (_alter == null)) _alter = value ? alter : (int?)null; }
    }
    private bool ShouldSerializealter() { return alterSpecified; }
    private void Resetalter() { alterSpecified = false; }
    // <summary>
    ///战斗时间
    // </summary>
    private int? _time;
    [ProtoMember(7, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
    public int time
    {
      // Passed through as a raw int with no conversion in this class; an absent time reads as 0.
      get { return _time ?? default(int); }
      set { _time = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool timeSpecified
    {
      get { return _time != null; }
      set { if (value == (_time == null)) _time = value ? time : (int?)null; }
    }
    private bool ShouldSerializetime() { return timeSpecified; }
    private void Resettime() { timeSpecified = false; }
    // <summary>
    /// 对手玩家信息
    // </summary>
    private readonly List<ClientBandRoleInfo> _roles = new List<ClientBandRoleInfo>();
    /// <summary>
    /// The list is get-only and created with the instance, so it is never null. Deserialized roles
    /// are appended to it, and an empty list writes nothing for field 8.
    /// </summary>
    [ProtoMember(8, DataFormat = DataFormat.Default, Name=@"roles")]
    public List<ClientBandRoleInfo> roles
    {
      get { return _roles; }
    }
  
    private IExtension extensionObject;
    /// <summary>
    /// Keeps wire fields this class does not declare so they are written out again; the holder
    /// exists only after a call with createIfMissing true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
   }
 }
