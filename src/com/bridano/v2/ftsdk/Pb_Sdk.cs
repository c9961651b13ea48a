/*
 * Defines two protobuf-net message contracts with the same shape. Each has a kftsdk id as field 1,
 * which is optional on the wire but reads back as a per-class default. Each also has a required
 * string as field 2: signSrc on the request and md5sign on the notify message. A nullable backing
 * field lets "never set" be told apart from "set to the default" when serializing, and each class
 * carries a protobuf-net extension object for fields it does not declare.
 */
using System;
namespace com.bridano.v2.ftsdk
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSdkAliPayRequest")]
  public class MessageSdkAliPayRequest : global::ProtoBuf.IExtensible
  {
    public MessageSdkAliPayRequest() {}
    
    /// <summary>
    /// Null means the id was never set or was cleared. The getter then falls back to
    /// kMessagesdk_ali_pay_C, and ShouldSerializeid returns false, so the field is left off the
    /// wire.
    /// </summary>
    private kftsdk? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kftsdk id
    {
      get { return _id ?? kftsdk.kMessagesdk_ali_pay_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set
      {
        bool hasValue = value;
        // This acts only when the requested state differs from the current one. Setting true on an
        // unset id stores the current default, so it will now be written; setting false clears it.
        // Repeating either value changes nothing.
        if (hasValue == (_id == null))
            _id = hasValue ? id : (kftsdk?)null;
      }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private string _signSrc;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"signSrc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string signSrc
    {
      get { return _signSrc; }
      set { _signSrc = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSdkAliPayNotiy")]
  public class MessageSdkAliPayNotiy : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same enum value as the fallback the id getter below returns when _id is null.
    /// </summary>
    public const int msgIdentifity = (int)kftsdk.kMessagesdk_ali_pay_S;
    public MessageSdkAliPayNotiy() {}
    
    private kftsdk? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kftsdk id
    {
      get { return _id ?? kftsdk.kMessagesdk_ali_pay_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_id == null))
            _id = hasValue ? id : (kftsdk?)null;
      }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private string _md5sign;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"md5sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string md5sign
    {
      get { return _md5sign; }
      set { _md5sign = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#pragma warning restore CS1591, CS0612, CS3021
