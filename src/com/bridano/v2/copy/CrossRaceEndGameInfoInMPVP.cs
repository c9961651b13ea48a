/*
 * Holds a protobuf record with an optional win_group and battle_id, and several repeated fields.
 * These are a players list of ClientBattleFightPlayerInfo, the group_hurt, group_behurt and
 * group_kill lists of AttrKeyValue, and a win_charids list of ints. The optional ints keep
 * presence in nullable fields and are written only when set. The lists are created with the object
 * and are filled by adding to them. Fields with unknown tags are kept in the extension object.
 */
namespace com.bridano.v2.copy {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CrossRaceEndGameInfoInMPVP")]
  public class CrossRaceEndGameInfoInMPVP : global::ProtoBuf.IExtensible {
    private int? _win_group;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"win_group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int win_group {
      // If no win_group arrived, this reads as 0. That is indistinguishable from a real group 0
      // unless win_groupSpecified is checked.
      get { return _win_group ?? default(int); }
      set { _win_group = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool win_groupSpecified {
      get { return _win_group != null; }
      // Setting true over an unset value stores 0 from the getter, so 0 is then written. Setting
      // false stores null, and setting the state it already has does nothing.
      set { if (value == (_win_group == null)) _win_group = value ? this.win_group : (int?)null; }
    }
    private bool ShouldSerializewin_group() { return win_groupSpecified; }
    private void Resetwin_group() { win_groupSpecified = false; }
    
    private readonly global::System.Collections.Generic.List<ClientBattleFightPlayerInfo> _players = new global::System.Collections.Generic.List<ClientBattleFightPlayerInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientBattleFightPlayerInfo> players {
      get { return _players; }
    }
  
    /// <summary>
    /// This list and the next two share the AttrKeyValue type under tags 3, 4 and 5. What each
    /// entry's key and value hold is set by the sender, and nothing here links entries across the
    /// lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _group_hurt = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(3, Name=@"group_hurt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> group_hurt {
      get { return _group_hurt; }
    }
  
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _group_behurt = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(4, Name=@"group_behurt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> group_behurt {
      get { return _group_behurt; }
    }
  
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _group_kill = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(5, Name=@"group_kill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> group_kill {
      get { return _group_kill; }
    }
  
    /// <summary>
    /// This holds plain ints written with TwosComplement. An empty list writes nothing, so a
    /// receiver cannot tell an empty list from an absent one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _win_charids = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"win_charids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> win_charids {
      get { return _win_charids; }
    }
  
    private int? _battle_id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battle_id {
      // An unset battle_id reads as 0. Check battle_idSpecified before using it as an id.
      get { return _battle_id ?? default(int); }
      set { _battle_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool battle_idSpecified {
      get { return _battle_id != null; }
      set { if (value == (_battle_id == null)) _battle_id = value ? this.battle_id : (int?)null; }
    }
    private bool ShouldSerializebattle_id() { return battle_idSpecified; }
    /// <summary>
    /// Resetting goes through the Specified setter, so the value is nulled and left out of the next
    /// write.
    /// </summary>
    private void Resetbattle_id() { battle_idSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
