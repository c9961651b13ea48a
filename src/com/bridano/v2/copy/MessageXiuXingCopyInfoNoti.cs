/*
 * Notification contract holding the state of a copy: two AttrKeyValue lists, copy_list and
 * copy_lemmas; optional current_gate and field_id values; and four repeated int lists,
 * monster_count, boss_show_count, boss_count and random. Scalars are nullable internally and are
 * sent only when set. The lists are created empty with the object, have no setters, and are filled
 * in place. Tags 2 through 9 do not follow the order in which the fields are declared, so the
 * ProtoMember numbers alone define the wire layout, and the optional kCopy id falls back to
 * kMessageCopy_XiuXingCopyInfoNoti_S.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageXiuXingCopyInfoNoti")]
  public class MessageXiuXingCopyInfoNoti : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_XiuXingCopyInfoNoti_S;
    
    public MessageXiuXingCopyInfoNoti() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    /// <summary>
    /// current_gate and field_id read as 0 while unset; use their Specified flags to tell a
    /// received 0 from an absent field.
    /// </summary>
    private int? _current_gate;
    private int? _field_id;
    /// <summary>
    /// These are nested-message lists, written as one length-prefixed AttrKeyValue per element;
    /// because the fields are readonly, the getters never return null.
    /// </summary>
    private readonly System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _copy_list = new System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    private readonly System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _copy_lemmas = new System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    /// <summary>
    /// The four int lists are independent repeated fields; nothing in this class ties their lengths
    /// to each other or to copy_list.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _monster_count = new System.Collections.Generic.List<int>();
    private readonly System.Collections.Generic.List<int> _boss_show_count = new System.Collections.Generic.List<int>();
    private readonly System.Collections.Generic.List<int> _boss_count = new System.Collections.Generic.List<int>();
    private readonly System.Collections.Generic.List<int> _random = new System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_XiuXingCopyInfoNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    [global::ProtoBuf.ProtoMember(2, Name=@"copy_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<com.bridano.v2.character.AttrKeyValue> copy_list
    {
      get { return _copy_list; }
    }
    
    [global::ProtoBuf.ProtoMember(3, Name=@"copy_lemmas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<com.bridano.v2.character.AttrKeyValue> copy_lemmas
    {
      get { return _copy_lemmas; }
    }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"current_gate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int current_gate
    {
      get { return _current_gate ?? default(int); }
      set { _current_gate = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool current_gateSpecified
    {
      get { return _current_gate != null; }
      // Setting the flag true on a null current_gate stores 0, and setting it false drops the
      // value; Resetcurrent_gate does the same through this setter.
      set { if (value == (_current_gate == null)) _current_gate = value ? this.current_gate : (int?)null; }
    }
    private bool ShouldSerializecurrent_gate() { return current_gateSpecified; }
    private void Resetcurrent_gate() { current_gateSpecified = false; }
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"field_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int field_id
    {
      get { return _field_id ?? default(int); }
      set { _field_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool field_idSpecified
    {
      get { return _field_id != null; }
      set { if (value == (_field_id == null)) _field_id = value ? this.field_id : (int?)null; }
    }
    private bool ShouldSerializefield_id() { return field_idSpecified; }
    private void Resetfield_id() { field_idSpecified = false; }
    
    /// <summary>
    /// Since IsPacked is not set, the list is written unpacked, as one varint field-6 entry per
    /// element.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"monster_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> monster_count
    {
      get { return _monster_count; }
    }
    
    [global::ProtoBuf.ProtoMember(7, Name=@"boss_show_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> boss_show_count
    {
      get { return _boss_show_count; }
    }
    
    [global::ProtoBuf.ProtoMember(8, Name=@"boss_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> boss_count
    {
      get { return _boss_count; }
    }
    
    /// <summary>
    /// Like the other int lists, random starts empty, and an empty list adds nothing to the
    /// serialized message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"random", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> random
    {
      get { return _random; }
    }
  
    /// <summary>
    /// Returns to protobuf-net the lazily created store for unknown fields; when createIfMissing is
    /// false, it may return null if no extension data was read.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
