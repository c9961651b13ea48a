/*
 * Carries the PK score list. It holds an optional message id that defaults to
 * kMessagePKMatch_PKScoreListNoti_S, an optional fight_charid, the list of bands that can be
 * fought, and the receiving side's own entry in my_player. players and my_player share the
 * ClientPKScorePlayerInfo shape, so one row layout serves both the list of candidates and the
 * player's own standing.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"MessagePKScoreListNoti")]
  public class MessagePKScoreListNoti : IExtensible
  {
    public MessagePKScoreListNoti() {}
    
    private kPKMatch? _id;
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kPKMatch id
    {
      get { return _id ?? kPKMatch.kMessagePKMatch_PKScoreListNoti_S; }
      set { _id = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? id : (kPKMatch?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    private int? _fight_charid;
    [ProtoMember(2, IsRequired = false, Name=@"fight_charid", DataFormat = DataFormat.TwosComplement)]
    public int fight_charid
    {
      // An absent fight_charid reads as 0; fight_charidSpecified is the way to tell that from an
      // id that really is 0.
      get { return _fight_charid ?? default(int); }
      set { _fight_charid = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool fight_charidSpecified
    {
      get { return _fight_charid != null; }
      set { if (value == (_fight_charid == null)) _fight_charid = value ? fight_charid : (int?)null; }
    }
    private bool ShouldSerializefight_charid() { return fight_charidSpecified; }
    private void Resetfight_charid() { fight_charidSpecified = false; }
    // <summary>
    ///可打的玩家
    // </summary>
    private readonly List<ClientPKScorePlayerInfo> _players = new List<ClientPKScorePlayerInfo>();
    /// <summary>
    /// The list is get-only and never null. Entries are appended during deserialization in the
    /// order they were written, and an empty list sends no field 3.
    /// </summary>
    [ProtoMember(3, DataFormat = DataFormat.Default, Name=@"players")]
    public List<ClientPKScorePlayerInfo> players
    {
      get { return _players; }
    }
    
    private ClientPKScorePlayerInfo _my_player;
    /// <summary>
    /// This field is required and reference-typed, and the getter has no fallback, so a fresh
    /// instance returns null here until it is assigned or deserialized.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name=@"my_player", DataFormat = DataFormat.Default)]
    public ClientPKScorePlayerInfo my_player
    {
      get { return _my_player; }
      set { _my_player = value; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
