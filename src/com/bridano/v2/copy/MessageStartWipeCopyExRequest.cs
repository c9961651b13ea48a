/*
 * Request contract that names a copy by copyid and carries options for a run: an optional
 * wipecount, an optional target item id and count, and two repeated int lists, use_items and
 * use_items_count. The scalar options are nullable internally, so each is sent only after it is
 * assigned or its Specified flag is set true. The lists always exist as objects and are filled
 * with Add. The id field defaults to kMessageCopy_StartWipeCopyEx_C and is written only when set,
 * while fields the contract does not know are kept in extensionObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageStartWipeCopyExRequest")]
  public class MessageStartWipeCopyExRequest : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_StartWipeCopyEx_C;
    
    public MessageStartWipeCopyExRequest() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    private int _copyid;
    /// <summary>
    /// These three optional ints share one pattern: null means absent, the public getter turns null
    /// into 0, and the setter stores any value, including 0, as present.
    /// </summary>
    private int? _wipecount;
    private int? _target_item_id;
    private int? _target_item_count;
    /// <summary>
    /// Both lists are readonly and have no setters; protobuf-net fills these same instances in
    /// place when deserializing.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _use_items = new System.Collections.Generic.List<int>();
    private readonly System.Collections.Generic.List<int> _use_items_count = new System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_StartWipeCopyEx_C; }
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
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      get { return _copyid; }
      set { _copyid = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wipecount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wipecount
    {
      get { return _wipecount ?? default(int); }
      set { _wipecount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool wipecountSpecified
    {
      get { return _wipecount != null; }
      set { if (value == (_wipecount == null)) _wipecount = value ? this.wipecount : (int?)null; }
    }
    private bool ShouldSerializewipecount() { return wipecountSpecified; }
    private void Resetwipecount() { wipecountSpecified = false; }
    
    /// <summary>
    /// Since IsPacked is not set, each element is written as its own field-4 entry. Nothing here
    /// checks that use_items and use_items_count have the same length.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"use_items", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> use_items
    {
      get { return _use_items; }
    }
    
    [global::ProtoBuf.ProtoMember(5, Name=@"use_items_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> use_items_count
    {
      get { return _use_items_count; }
    }
    
    /// <summary>
    /// target_item_id uses tag 6 even though it is declared after the lists; the tag, not the
    /// declaration position, fixes its identity on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"target_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int target_item_id
    {
      get { return _target_item_id ?? default(int); }
      set { _target_item_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool target_item_idSpecified
    {
      get { return _target_item_id != null; }
      // Setting the flag true on an unset target_item_id stores 0, so the request then carries an
      // explicit 0 in field 6.
      set { if (value == (_target_item_id == null)) _target_item_id = value ? this.target_item_id : (int?)null; }
    }
    private bool ShouldSerializetarget_item_id() { return target_item_idSpecified; }
    private void Resettarget_item_id() { target_item_idSpecified = false; }
    
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"target_item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int target_item_count
    {
      get { return _target_item_count ?? default(int); }
      set { _target_item_count = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool target_item_countSpecified
    {
      get { return _target_item_count != null; }
      set { if (value == (_target_item_count == null)) _target_item_count = value ? this.target_item_count : (int?)null; }
    }
    private bool ShouldSerializetarget_item_count() { return target_item_countSpecified; }
    private void Resettarget_item_count() { target_item_countSpecified = false; }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
