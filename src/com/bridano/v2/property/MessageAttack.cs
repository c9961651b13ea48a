/*
 * Describes an attack as a protobuf-net message with an id tag, the acting entity by type and id,
 * the spell by id and index, a channel id and a list of EntityPair entries. Each scalar is held in
 * a nullable field, so reading an unset one gives its default (0, or kMessageProp_Attack_CS for
 * id). For such a field the Specified flag and ShouldSerialize method report false, and the
 * serializer leaves it out. Tag numbers, not declaration order, fix the wire layout: entities is
 * tag 5 although spell_index (6) and channelid (7) come after it.
 */
#pragma warning disable CS0612, CS0618, CS1591, CS1573
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace com.bridano.v2.property {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageAttack")]
  public class MessageAttack : global::ProtoBuf.IExtensible {

    #region Constructors and field accessors
    public MessageAttack() {}
    private kProp? _id;
    private int? _entity_type;
    private int? _entity_id;
    private int? _spell_id;
    private int? _spell_index;
    private int? _channelid;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Created with the object and never reassigned, so entities cannot be null; deserialization
    /// adds to this same list instead of replacing it.
    /// </summary>
    private readonly scg::List<EntityPair> _entities = new scg::List<EntityPair>();
    /// <summary>
    /// Explicit IExtensible implementation: protobuf-net keeps fields with unknown tags in
    /// extensionObject, and creates it lazily only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

    #region Properties
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kProp id {
      get { return _id ?? kProp.kMessageProp_Attack_CS; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return this._id != null; }
      // Changes presence only when the flag differs from the current state. Setting true on an
      // unset field stores the default through the getter, so a fresh message with idSpecified =
      // true sends kMessageProp_Attack_CS explicitly. Setting false drops the value.
      set { if (value == (this._id == null)) this._id = value ? this.id : (kProp?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"entity_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int entity_type {
      // Returns 0 both when unset and when set to 0; check entity_typeSpecified to tell the two
      // apart.
      get { return _entity_type ?? 0; }
      // Any assignment, including 0, marks the field present so it is serialized.
      set { _entity_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool entity_typeSpecified {
      get { return this._entity_type != null; }
      set { if (value == (this._entity_type == null)) this._entity_type = value ? this.entity_type : (int?)null; }
    }
    /// <summary>
    /// protobuf-net calls this by name to decide whether tag 2 is written; Resetentity_type below
    /// clears the field the same way.
    /// </summary>
    private bool ShouldSerializeentity_type() { return entity_typeSpecified; }
    private void Resetentity_type() { entity_typeSpecified = false; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int entity_id {
      get { return _entity_id ?? 0; }
      set { _entity_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool entity_idSpecified {
      get { return this._entity_id != null; }
      set { if (value == (this._entity_id == null)) this._entity_id = value ? this.entity_id : (int?)null; }
    }
    private bool ShouldSerializeentity_id() { return entity_idSpecified; }
    private void Resetentity_id() { entity_idSpecified = false; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"spell_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_id {
      get { return _spell_id ?? 0; }
      set { _spell_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool spell_idSpecified {
      get { return this._spell_id != null; }
      set { if (value == (this._spell_id == null)) this._spell_id = value ? this.spell_id : (int?)null; }
    }
    private bool ShouldSerializespell_id() { return spell_idSpecified; }
    private void Resetspell_id() { spell_idSpecified = false; }

    /// <summary>
    /// DataFormat.Default encodes each EntityPair as a nested length-delimited message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"entities", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<EntityPair> entities {
      get { return _entities; }
    }
    
    /// <summary>
    /// TwosComplement gives a plain varint, so a negative spell_index costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"spell_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_index {
      get { return _spell_index ?? 0; }
      set { _spell_index = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool spell_indexSpecified {
      get { return this._spell_index != null; }
      set { if (value == (this._spell_index == null)) this._spell_index = value ? this.spell_index : (int?)null; }
    }
    private bool ShouldSerializespell_index() { return spell_indexSpecified; }
    private void Resetspell_index() { spell_indexSpecified = false; }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"channelid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int channelid {
      get { return _channelid ?? 0; }
      set { _channelid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool channelidSpecified {
      get { return this._channelid != null; }
      set { if (value == (this._channelid == null)) this._channelid = value ? this.channelid : (int?)null; }
    }
    private bool ShouldSerializechannelid() { return channelidSpecified; }
    private void Resetchannelid() { channelidSpecified = false; }

    #endregion
  }

  #endregion
}

#endregion Designer generated code
