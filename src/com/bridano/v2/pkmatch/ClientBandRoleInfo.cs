/*
 * Carries one character's entry for the PK match messages. Character id, power, career and level
 * are always written, while the name and player type are optional. Each optional member keeps a
 * nullable backing field, so the serializer can tell a value that was never set from a real zero
 * or empty string. The Specified flag and the ShouldSerialize method both read that null test.
 * Instances sit in the roles lists of ClientPKScorePlayerInfo and ClientPKScoreSingleMatchInfo.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"ClientBandRoleInfo")]
  public class ClientBandRoleInfo : IExtensible
  {
    public ClientBandRoleInfo() {}
    
    private int _charid;
    /// <summary>
    /// Required fields have no Specified flag, so a charid of 0 is still written and cannot be told
    /// apart from an unassigned one.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
    public int charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    // <summary>
    ///帮派战力
    // </summary>
    private int _pkpower;
    [ProtoMember(2, IsRequired = true, Name=@"pkpower", DataFormat = DataFormat.TwosComplement)]
    public int pkpower
    {
      get { return _pkpower; }
      set { _pkpower = value; }
    }
    // <summary>
    ///门派
    // </summary>
    private int _career;
    [ProtoMember(3, IsRequired = true, Name=@"career", DataFormat = DataFormat.TwosComplement)]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    // <summary>
    ///等级
    // </summary>
    private int _level;
    [ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    // <summary>
    ///姓名
    // </summary>
    private string _name;
    [ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
    public string name
    {
      // Reading an unset name gives an empty string, not null; only nameSpecified tells an absent
      // name from an empty one that was sent.
      get { return _name ?? ""; }
      set { _name = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool nameSpecified
    {
      get { return _name != null; }
      // This setter only acts when the flag changes. Setting it true while unset stores the
      // getter's current value (""), so an empty name will be written. Setting it false while set
      // puts null back.
      set { if (value == (_name == null)) _name = value ? name : (string)null; }
    }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }
    // <summary>
    /// 玩家类型    0:登陆玩家   1.NPC
    // </summary>
    private int? _playertype;
    [ProtoMember(6, IsRequired = false, Name=@"playertype", DataFormat = DataFormat.TwosComplement)]
    public int playertype
    {
      // An unset playertype reads as 0, the same as a 0 that was sent, so playertypeSpecified is
      // the only way to tell them apart.
      get { return _playertype ?? default(int); }
      set { _playertype = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool playertypeSpecified
    {
      get { return _playertype != null; }
      set { if (value == (_playertype == null)) _playertype = value ? playertype : (int?)null; }
    }
    private bool ShouldSerializeplayertype() { return playertypeSpecified; }
    private void Resetplayertype() { playertypeSpecified = false; }
  
    private IExtension extensionObject;
    /// <summary>
    /// Holds wire fields this class does not declare, so they survive a read and write round trip;
    /// the library creates the holder only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
