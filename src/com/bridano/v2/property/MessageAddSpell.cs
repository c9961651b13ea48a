/*
 * Defines a protobuf-net message that carries an id tag and a list of spell numbers. The id sits
 * in a nullable field, so an unset id reads as kMessageProp_AddSpell_S but is not written. The
 * spells list is read-only, and callers and the deserializer fill it in place.
 */
#pragma warning disable CS0612, CS0618, CS1591, CS1573
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace com.bridano.v2.property {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageAddSpell")]
  public class MessageAddSpell : global::ProtoBuf.IExtensible {

    #region Constructors and field accessors
    public MessageAddSpell() {}
    private kProp? _id;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Readonly and created with the object, so spells never returns null; clear it or add to it
    /// rather than replacing it.
    /// </summary>
    private readonly scg::List<int> _spells = new scg::List<int>();
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

    #region Properties
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kProp id {
      get { return _id ?? kProp.kMessageProp_AddSpell_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return this._id != null; }
      // Acts only when the flag changes: true on a null field stores the current default, so it
      // will be written, and false clears it.
      set { if (value == (this._id == null)) this._id = value ? this.id : (kProp?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, Name=@"spells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> spells {
      get { return _spells; }
    }
    
    #endregion
  }

  #endregion
}

#endregion Designer generated code
