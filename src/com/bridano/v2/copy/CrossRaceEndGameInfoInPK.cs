/*
 * Holds a protobuf record with four optional fields: wincharid and losecharid ints, an escape bool
 * and a contest_id int. Each is kept in a nullable backing field, and its getter returns 0 or
 * false while unset. A matching Specified flag reports presence, and a ShouldSerialize method lets
 * protobuf-net write the field only when set. Unknown fields read from the wire are kept in the
 * extension object.
 */
namespace com.bridano.v2.copy {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CrossRaceEndGameInfoInPK")]
  public class CrossRaceEndGameInfoInPK : global::ProtoBuf.IExtensible {
    private int? _wincharid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wincharid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wincharid {
      // An unset winner reads as 0, the same as a winner id of 0. wincharidSpecified separates the
      // two.
      get { return _wincharid ?? default(int); }
      set { _wincharid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool wincharidSpecified {
      get { return _wincharid != null; }
      // For example, if _wincharid is null and this is set to true, the getter's 0 is stored and
      // written. A later false clears it, and a second true or false in a row changes nothing.
      set { if (value == (_wincharid == null)) _wincharid = value ? this.wincharid : (int?)null; }
    }
    private bool ShouldSerializewincharid() { return wincharidSpecified; }
    private void Resetwincharid() { wincharidSpecified = false; }
    
    private int? _losecharid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"losecharid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int losecharid {
      get { return _losecharid ?? default(int); }
      set { _losecharid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool losecharidSpecified {
      get { return _losecharid != null; }
      set { if (value == (_losecharid == null)) _losecharid = value ? this.losecharid : (int?)null; }
    }
    private bool ShouldSerializelosecharid() { return losecharidSpecified; }
    private void Resetlosecharid() { losecharidSpecified = false; }
    
    private bool? _escape;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"escape", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool escape {
      // An unset escape reads as false. Setting it to false still marks it present, so the false
      // is sent.
      get { return _escape ?? default(bool); }
      set { _escape = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool escapeSpecified {
      get { return _escape != null; }
      // Setting true while unset pins the current false as a sent value. Setting false removes the
      // field from output entirely.
      set { if (value == (_escape == null)) _escape = value ? this.escape : (bool?)null; }
    }
    private bool ShouldSerializeescape() { return escapeSpecified; }
    private void Resetescape() { escapeSpecified = false; }
    
    private int? _contest_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"contest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int contest_id {
      // This defaults to 0 when unset. Values are TwosComplement varints, so a negative contest_id
      // takes ten bytes.
      get { return _contest_id ?? default(int); }
      set { _contest_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool contest_idSpecified {
      get { return _contest_id != null; }
      set { if (value == (_contest_id == null)) _contest_id = value ? this.contest_id : (int?)null; }
    }
    private bool ShouldSerializecontest_id() { return contest_idSpecified; }
    /// <summary>
    /// Reset clears the value to null through the flag, after which ShouldSerializecontest_id
    /// returns false.
    /// </summary>
    private void Resetcontest_id() { contest_idSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
