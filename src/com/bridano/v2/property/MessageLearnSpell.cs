/*
 * Defines a request and a response protobuf-net message for learning a spell, each holding an id
 * tag and one spell number. Both use tag 1 for id and tag 2 for spell, and differ only in id's
 * fallback: kMessageProp_LearnSpell_C for the request and kMessageProp_LearnSpell_S for the
 * response. The default is returned without being stored, so a message whose id was never assigned
 * is sent without tag 1. A reader of that type then gets the type's own default.
 */
#pragma warning disable CS0612, CS0618, CS1591, CS1573
#region Designer generated code

namespace com.bridano.v2.property {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageLearnSpellRequest")]
  public class MessageLearnSpellRequest : global::ProtoBuf.IExtensible {

    #region Constructors and field accessors
    public MessageLearnSpellRequest() {}
    private kProp? _id;
    /// <summary>
    /// Nullable, so an unset spell is left off the wire while spell still reads 0.
    /// </summary>
    private int? _spell;
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

    #region Properties
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kProp id {
      get { return _id ?? kProp.kMessageProp_LearnSpell_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return this._id != null; }
      // Setting true on an unset id stores kMessageProp_LearnSpell_C, so the tag is written
      // explicitly; setting false clears it, and other calls do nothing.
      set { if (value == (this._id == null)) this._id = value ? this.id : (kProp?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"spell", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell {
      get { return _spell ?? 0; }
      set { _spell = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool spellSpecified {
      get { return this._spell != null; }
      // Presence follows the field: after spellSpecified = false, the getter returns 0 again and
      // ShouldSerializespell reports false.
      set { if (value == (this._spell == null)) this._spell = value ? this.spell : (int?)null; }
    }
    private bool ShouldSerializespell() { return spellSpecified; }
    private void Resetspell() { spellSpecified = false; }

    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageLearnSpellResponse")]
  public class MessageLearnSpellResponse : global::ProtoBuf.IExtensible {

    #region Constructors and field accessors
    public MessageLearnSpellResponse() {}
    private kProp? _id;
    /// <summary>
    /// Same shape as the request's field; a spell of 0 can be told apart from an absent one only
    /// through spellSpecified.
    /// </summary>
    private int? _spell;
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

    #region Properties
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kProp id {
      get { return _id ?? kProp.kMessageProp_LearnSpell_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return this._id != null; }
      // Setting true on an unset id stores kMessageProp_LearnSpell_S, so it is written even though
      // it equals the default.
      set { if (value == (this._id == null)) this._id = value ? this.id : (kProp?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"spell", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell {
      get { return _spell ?? 0; }
      set { _spell = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool spellSpecified {
      get { return this._spell != null; }
      set { if (value == (this._spell == null)) this._spell = value ? this.spell : (int?)null; }
    }
    private bool ShouldSerializespell() { return spellSpecified; }
    private void Resetspell() { spellSpecified = false; }

    #endregion
  }

  #endregion
}

#endregion Designer generated code
