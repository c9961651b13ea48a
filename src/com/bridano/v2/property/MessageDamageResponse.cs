/*
 * Carries the outcome of a spell as a protobuf-net message with the id tag, the acting entity's
 * type and id, the spell id and index, and a list of AttackResult entries. It reuses
 * MessageAttack's tags 1 to 6, with results taking tag 5 where that message has entities, and it
 * has no channel field. Scalars live in nullable fields whose getters fall back to 0, or to
 * kMessageProp_Damage_S for id. Only fields that were assigned or flagged Specified are written.
 */
#pragma warning disable CS0612, CS0618, CS1591, CS1573
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace com.bridano.v2.property {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageDamageResponse")]
  public class MessageDamageResponse : global::ProtoBuf.IExtensible {

    #region Constructors and field accessors
    public MessageDamageResponse() {}
    private kProp? _id;
    private int? _entity_type;
    private int? _entity_id;
    private int? _spell_id;
    private int? _spell_index;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Read-only and allocated up front, so results is never null; fill it in place. An empty list
    /// writes no tag 5 entries.
    /// </summary>
    private readonly scg::List<AttackResult> _results = new scg::List<AttackResult>();
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

    #region Properties
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kProp id {
      // An unset id reads as kMessageProp_Damage_S but idSpecified stays false, so the tag is not
      // sent unless assigned.
      get { return _id ?? kProp.kMessageProp_Damage_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return this._id != null; }
      // Setting true when unset copies the getter's default into the field, setting false when set
      // nulls it, and matching states leave it untouched.
      set { if (value == (this._id == null)) this._id = value ? this.id : (kProp?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"entity_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int entity_type {
      get { return _entity_type ?? 0; }
      set { _entity_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool entity_typeSpecified {
      get { return this._entity_type != null; }
      // Example: on a fresh message, entity_typeSpecified = true stores 0, and the serializer then
      // writes tag 2 with value 0.
      set { if (value == (this._entity_type == null)) this._entity_type = value ? this.entity_type : (int?)null; }
    }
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
      // Setting entity_idSpecified to false discards any stored id, and the getter goes back to
      // returning 0.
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
    /// Each AttackResult is written as a nested message under tag 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"results", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<AttackResult> results {
      get { return _results; }
    }
    
    /// <summary>
    /// spell_index keeps tag 6 even though it is declared after the list; renumbering it would
    /// change the wire layout that readers decode.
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

    #endregion
  }

  #endregion
}

#endregion Designer generated code
