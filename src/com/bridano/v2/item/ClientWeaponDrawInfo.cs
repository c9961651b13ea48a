/*
 * Holds one weapon draw record as a protobuf-net message with three required integers and one
 * optional one. It has no message kind id of its own and is carried as an element of the infos
 * list in MessageWeaponDrawInfoNoti.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ClientWeaponDrawInfo")]
  public class ClientWeaponDrawInfo : global::ProtoBuf.IExtensible
  {
    
    private int _type;
    private int _index;
    private int _cdlong;
    /// <summary>
    /// Nullable so that a luck that was never sent can be told apart from a sent 0. The luck getter
    /// hides the null by returning 0.
    /// </summary>
    private int? _luck;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// IsRequired makes protobuf-net write this field even when it is 0. TwosComplement is plain
    /// varint encoding, so a negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="cdlong", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cdlong
    {
      get { return _cdlong; }
      set { _cdlong = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="luck", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
      // The setter acts only when the requested presence differs from the current one. Setting
      // true on an unset field stores 0, setting false clears it to null, and setting true on a
      // field that holds 7 keeps 7.
      set { if (value == (_luck == null)) _luck = value ? this.luck : (int?)null; }
    }
    private bool ShouldSerializeluck() { return luckSpecified; }
    private void Resetluck() { luckSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
