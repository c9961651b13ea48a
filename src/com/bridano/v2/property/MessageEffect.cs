/*
 * Reports one effect as a protobuf-net message with an id tag, an effect_id and a left_time. Each
 * field sits in a nullable backing value, so the getters return kMessageProp_Effect_S or 0 when
 * nothing was set. The paired Specified flag, ShouldSerialize and Reset methods let the serializer
 * write only the fields that were assigned.
 */
#pragma warning disable CS0612, CS0618, CS1591, CS1573
#region Designer generated code

namespace com.bridano.v2.property {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageEffect")]
  public class MessageEffect : global::ProtoBuf.IExtensible {

    #region Constructors and field accessors
    public MessageEffect() {}
    private kProp? _id;
    private int? _effect_id;
    /// <summary>
    /// Null means left_time was never set; a stored 0 is still sent, which the getter alone cannot
    /// show.
    /// </summary>
    private int? _left_time;
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

    #region Properties
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kProp id {
      get { return _id ?? kProp.kMessageProp_Effect_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return this._id != null; }
      set { if (value == (this._id == null)) this._id = value ? this.id : (kProp?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"effect_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int effect_id {
      get { return _effect_id ?? 0; }
      set { _effect_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool effect_idSpecified {
      get { return this._effect_id != null; }
      // Changes state only on a real flip: true on an unset effect_id stores 0, and false on a set
      // one clears it.
      set { if (value == (this._effect_id == null)) this._effect_id = value ? this.effect_id : (int?)null; }
    }
    private bool ShouldSerializeeffect_id() { return effect_idSpecified; }
    private void Reseteffect_id() { effect_idSpecified = false; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_time {
      get { return _left_time ?? 0; }
      // Assigning any value, negative included, marks the field present; TwosComplement writes
      // negatives as ten-byte varints.
      set { _left_time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool left_timeSpecified {
      get { return this._left_time != null; }
      set { if (value == (this._left_time == null)) this._left_time = value ? this.left_time : (int?)null; }
    }
    private bool ShouldSerializeleft_time() { return left_timeSpecified; }
    /// <summary>
    /// Called by protobuf-net through the Reset naming pattern to return left_time to the unset
    /// state.
    /// </summary>
    private void Resetleft_time() { left_timeSpecified = false; }

    #endregion
  }

  #endregion
}

#endregion Designer generated code
