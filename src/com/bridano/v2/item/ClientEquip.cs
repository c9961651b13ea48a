/*
 * Defines a protobuf-net message holding an equipment item's integer attributes, a required flag,
 * a list of integers and a holder for undeclared fields. Each optional integer keeps a nullable
 * backing field so that "unset" stays distinct from zero. The getter reads unset as 0, any
 * assignment marks the field set, and a matching Specified property, ShouldSerialize method and
 * Reset method let the serializer skip unset fields and let callers clear them. The required flag
 * and the list have no such tracking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace com.bridano.v2.item
{
  [ProtoContract(Name=@"ClientEquip")]
  [global::System.Serializable]
  public class ClientEquip : IExtensible
  {
    /// <summary>
    /// A null backing value means the field was never set or was cleared; the same pattern repeats
    /// for each optional integer below.
    /// </summary>
    private int? _type;
    private int? _enhance;
    private int? _rank;
    private int? _star;
    private int? _luck;
    private bool _hasEmbeds;
    private readonly List<int> _embeds = new List<int>();
    private int? _client_enhanelv;
    private IExtension extensionObject;
    /// <summary>
    /// TwosComplement writes the value as a plain varint, so a negative value such as -1 takes ten
    /// bytes on the wire.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public int type
    {
      get { return _type ?? default(int); }
      set { _type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool typeSpecified
    {
      get { return _type != null; }
      // Acts only when the requested state differs from the current one: with _type null, setting
      // true stores the getter's 0; with _type 5, setting false clears it, while setting true
      // again leaves 5 untouched.
      set { if (value == (_type== null)) _type = value ? this.type : (int?)null; }
    }
    /// <summary>
    /// protobuf-net finds ShouldSerialize and Reset methods by name, so this field is written only
    /// when set, and Reset returns it to unset.
    /// </summary>
    private bool ShouldSerializetype() { return typeSpecified; }
    private void Resettype() { typeSpecified = false; }

    [ProtoMember(2, IsRequired = false, Name=@"enhance", DataFormat = DataFormat.TwosComplement)]
    public int enhance
    {
      get { return _enhance ?? default(int); }
      set { _enhance = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool enhanceSpecified
    {
      get { return _enhance != null; }
      set { if (value == (_enhance== null)) _enhance = value ? this.enhance : (int?)null; }
    }
    private bool ShouldSerializeenhance() { return enhanceSpecified; }
    private void Resetenhance() { enhanceSpecified = false; }

    [ProtoMember(3, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank ?? default(int); }
      set { _rank = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rankSpecified
    {
      get { return _rank != null; }
      set { if (value == (_rank== null)) _rank = value ? this.rank : (int?)null; }
    }
    private bool ShouldSerializerank() { return rankSpecified; }
    private void Resetrank() { rankSpecified = false; }

    [ProtoMember(4, IsRequired = false, Name=@"star", DataFormat = DataFormat.TwosComplement)]
    public int star
    {
      get { return _star ?? default(int); }
      set { _star = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool starSpecified
    {
      get { return _star != null; }
      set { if (value == (_star== null)) _star = value ? this.star : (int?)null; }
    }
    private bool ShouldSerializestar() { return starSpecified; }
    private void Resetstar() { starSpecified = false; }

    [ProtoMember(5, IsRequired = false, Name=@"luck", DataFormat = DataFormat.TwosComplement)]
    public int luck
    {
      get { return _luck ?? default(int); }
      set { _luck = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool luckSpecified
    {
      get { return _luck != null; }
      set { if (value == (_luck== null)) _luck = value ? this.luck : (int?)null; }
    }
    private bool ShouldSerializeluck() { return luckSpecified; }
    private void Resetluck() { luckSpecified = false; }

    /// <summary>
    /// Required and not nullable, so the flag is always written, false included.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name=@"hasEmbeds", DataFormat = DataFormat.Default)]
    public bool hasEmbeds
    {
      get { return _hasEmbeds; }
      set { _hasEmbeds = value; }
    }
    /// <summary>
    /// The list has no setter, so it is filled and emptied in place; it starts empty rather than
    /// null.
    /// </summary>
    [ProtoMember(7, Name=@"embeds", DataFormat = DataFormat.TwosComplement)]
    public List<int> embeds
    {
      get { return _embeds; }
    }
  
    [ProtoMember(8, IsRequired = false, Name=@"client_enhanelv", DataFormat = DataFormat.TwosComplement)]
    public int client_enhanelv
    {
      get { return _client_enhanelv ?? default(int); }
      set { _client_enhanelv = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool client_enhanelvSpecified
    {
      get { return _client_enhanelv != null; }
      set { if (value == (_client_enhanelv== null)) _client_enhanelv = value ? this.client_enhanelv : (int?)null; }
    }
    private bool ShouldSerializeclient_enhanelv() { return client_enhanelvSpecified; }
    private void Resetclient_enhanelv() { client_enhanelvSpecified = false; }

    /// <summary>
    /// Returns the holder for fields not declared here, creating it on first request only when
    /// createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
