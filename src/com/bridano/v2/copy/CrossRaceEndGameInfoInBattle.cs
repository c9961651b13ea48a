/*
 * Holds a protobuf record with three repeated fields: AttrKeyValue stars, plus players and
 * kill_players, both lists of ClientBattleFightPlayerInfo. It also has two optional ints,
 * total_hurt and left_time. The lists start empty, are filled in place, and are written out only
 * for the entries they hold. The optional ints use nullable backing fields, so they are written
 * only when set, and unknown tags are kept in the extension object.
 */
namespace com.bridano.v2.copy {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CrossRaceEndGameInfoInBattle")]
  public class CrossRaceEndGameInfoInBattle : global::ProtoBuf.IExtensible {
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _stars = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(1, Name=@"stars", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> stars {
      get { return _stars; }
    }
  
    private readonly global::System.Collections.Generic.List<ClientBattleFightPlayerInfo> _players = new global::System.Collections.Generic.List<ClientBattleFightPlayerInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientBattleFightPlayerInfo> players {
      get { return _players; }
    }
  
    /// <summary>
    /// This uses the same element type as players under a different tag. Items land in one list or
    /// the other by tag, and neither list is filled from the other.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientBattleFightPlayerInfo> _kill_players = new global::System.Collections.Generic.List<ClientBattleFightPlayerInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"kill_players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientBattleFightPlayerInfo> kill_players {
      get { return _kill_players; }
    }
  
    private int? _total_hurt;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"total_hurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_hurt {
      // An unset total reads as 0. Use total_hurtSpecified to tell whether a 0 was actually
      // received.
      get { return _total_hurt ?? default(int); }
      set { _total_hurt = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool total_hurtSpecified {
      get { return _total_hurt != null; }
      // The setter changes state only on a real transition: true over null stores the getter's 0,
      // and false over a value stores null. Otherwise the call leaves the field as it was.
      set { if (value == (_total_hurt == null)) _total_hurt = value ? this.total_hurt : (int?)null; }
    }
    private bool ShouldSerializetotal_hurt() { return total_hurtSpecified; }
    /// <summary>
    /// Clearing through the flag makes ShouldSerializetotal_hurt return false, so the field is left
    /// out of the next write.
    /// </summary>
    private void Resettotal_hurt() { total_hurtSpecified = false; }
    
    private int? _left_time;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_time {
      // Like total_hurt, this reads as 0 when unset. Negative values are legal but cost ten bytes
      // with TwosComplement.
      get { return _left_time ?? default(int); }
      set { _left_time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool left_timeSpecified {
      get { return _left_time != null; }
      set { if (value == (_left_time == null)) _left_time = value ? this.left_time : (int?)null; }
    }
    private bool ShouldSerializeleft_time() { return left_timeSpecified; }
    private void Resetleft_time() { left_timeSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
