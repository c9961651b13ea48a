/*
 * Holds a protobuf record with a required copyid, a list of AttrKeyValue stars, optional donecount
 * and totalcount counters, and a list of int openboxes. Only the two counters track presence,
 * through nullable fields and their Specified and ShouldSerialize members. The two lists are
 * created with the object, are never replaced, and are filled in place. Fields read with unknown
 * tags are kept in the extension object.
 */
namespace com.bridano.v2.copy {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientCopyDetail")]
  public class ClientCopyDetail : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This is marked required and has no presence flag, so it is written even when it is 0.
    /// </summary>
    private int _copyid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid {
      get { return _copyid; }
      set { _copyid = value; }
    }
    /// <summary>
    /// The list is readonly and the property has no setter. Callers and the deserializer add items
    /// to this same instance, and a message with no stars leaves it empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _stars = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(2, Name=@"stars", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> stars {
      get { return _stars; }
    }
  
    private int? _donecount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"donecount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int donecount {
      // An unset count reads as 0. Check donecountSpecified before treating 0 as a real value.
      get { return _donecount ?? default(int); }
      set { _donecount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool donecountSpecified {
      get { return _donecount != null; }
      set { if (value == (_donecount == null)) _donecount = value ? this.donecount : (int?)null; }
    }
    private bool ShouldSerializedonecount() { return donecountSpecified; }
    private void Resetdonecount() { donecountSpecified = false; }
    
    private int? _totalcount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"totalcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalcount {
      get { return _totalcount ?? default(int); }
      set { _totalcount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool totalcountSpecified {
      get { return _totalcount != null; }
      // For example, setting true on an unset field stores 0, so 0 is then written. Setting false
      // afterwards clears it back to null.
      set { if (value == (_totalcount == null)) _totalcount = value ? this.totalcount : (int?)null; }
    }
    private bool ShouldSerializetotalcount() { return totalcountSpecified; }
    private void Resettotalcount() { totalcountSpecified = false; }
    
    private readonly global::System.Collections.Generic.List<int> _openboxes = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The ints are written with TwosComplement, so any negative entry takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"openboxes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> openboxes {
      get { return _openboxes; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
