/*
 * Describes one band's row in the PK score list. Band id, player type, score, win streak and rank
 * are always written, the band name is optional, and roles holds the character entries attached to
 * the band. The same shape serves each entry of MessagePKScoreListNoti.players and that message's
 * own my_player. An optional string falls back to empty text on read and is written only when it
 * was set.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"ClientPKScorePlayerInfo")]
  public class ClientPKScorePlayerInfo : IExtensible
  {
    public ClientPKScorePlayerInfo() {}
    
    private int _bandid;
    [ProtoMember(1, IsRequired = true, Name=@"bandid", DataFormat = DataFormat.TwosComplement)]
    public int bandid
    {
      get { return _bandid; }
      set { _bandid = value; }
    }
    // <summary>
    /// 玩家类型, 0登录玩家, 1机器人
    // </summary>
    private int _playertype;
    [ProtoMember(2, IsRequired = true, Name=@"playertype", DataFormat = DataFormat.TwosComplement)]
    public int playertype
    {
      get { return _playertype; }
      set { _playertype = value; }
    }
    // <summary>
    /// 比赛得分, 排名在前的可见
    // </summary>
    private int _score;
    [ProtoMember(3, IsRequired = true, Name=@"score", DataFormat = DataFormat.TwosComplement)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    // <summary>
    /// 连胜胜数
    // </summary>
    private int _conwincount;
    [ProtoMember(4, IsRequired = true, Name=@"conwincount", DataFormat = DataFormat.TwosComplement)]
    public int conwincount
    {
      get { return _conwincount; }
      set { _conwincount = value; }
    }
    // <summary>
    /// 排名, 未开赛时为0
    // </summary>
    private int _rank;
    /// <summary>
    /// Rank is required and has no Specified flag, so a rank of 0 is an ordinary written value, not
    /// a sign that the field is absent.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    // <summary>
    ///帮派名
    // </summary>
    private string _name;
    [ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
    public string name
    {
      // An unset band name reads as an empty string; check nameSpecified to know whether one was
      // actually received.
      get { return _name ?? ""; }
      set { _name = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool nameSpecified
    {
      get { return _name != null; }
      // Does nothing unless the flag flips. Setting it true on an unset name stores "" so an empty
      // name is written, and setting it false clears it back to null.
      set { if (value == (_name == null)) _name = value ? name : (string)null; }
    }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }
    // <summary>
    /// 玩家信息, 只有排名前20的玩家才拥有此信息（上限是帮规定的20，不是前20，一般玩家机器人就对应一个角色信息。）. 需要查询玩家, 请求MessagePKScoreRequest
    // </summary>
    private readonly List<ClientBandRoleInfo> _roles = new List<ClientBandRoleInfo>();
    /// <summary>
    /// The list is created with the instance and has no setter, so it is never null.
    /// Deserialization appends entries into it, and an empty list writes no field 7 at all.
    /// </summary>
    [ProtoMember(7, DataFormat = DataFormat.Default, Name=@"roles")]
    public List<ClientBandRoleInfo> roles
    {
      get { return _roles; }
    }
  
    private IExtension extensionObject;
    /// <summary>
    /// Keeps fields from the wire that this class does not declare, so they are written out again.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
