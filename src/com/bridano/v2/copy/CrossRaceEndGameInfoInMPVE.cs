/*
 * Holds a protobuf record whose single field is a repeated list of AttrKeyValue stars under tag 1.
 * Anything else read from the wire is kept in the extension object.
 */
namespace com.bridano.v2.copy {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CrossRaceEndGameInfoInMPVE")]
  public class CrossRaceEndGameInfoInMPVE : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The list is readonly and created with the object, so it is empty rather than null when no
    /// stars were read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _stars = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(1, Name=@"stars", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> stars {
      get { return _stars; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
